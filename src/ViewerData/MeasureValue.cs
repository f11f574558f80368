/*
 * An immutable measure value paired with its display text.
 */
namespace DevExpress.DashboardCommon.ViewerData {
	public class MeasureValue {
		public MeasureValue(object value, string displayText) {
			Value = value;
			DisplayText = displayText;
		}
		public object Value { get; }
		public string DisplayText { get; }
	}
}
