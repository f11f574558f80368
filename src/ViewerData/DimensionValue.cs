/*
 * An immutable dimension value paired with its display text.
 */
namespace DevExpress.DashboardCommon.ViewerData {
	public class DimensionValue {
		public DimensionValue(object value, string displayText) {
			Value = value;
			DisplayText = displayText;
		}
		public object Value { get; }
		public string DisplayText { get; }
	}
}
