/*
 * An immutable pair of a dimension's unique ID and display name.
 */
namespace DevExpress.DashboardCommon {
	public class Dimension {
		public Dimension(string uniqueId, string displayName) {
			UniqueId = uniqueId;
			DisplayName = displayName;
		}
		public string UniqueId { get; }
		public string DisplayName { get; }
	}
}
