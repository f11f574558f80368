/*
 * Selection modes of none, single or multiple, also used for visual interactivity.
 */
namespace DevExpress.DashboardCommon {
	public enum DashboardItemMasterFilterMode {
		None,
		Single,
		Multiple
	}
}
