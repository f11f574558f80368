/*
 * Places column totals near or far, and sets where the pivot data area sits: none, columns or
 * rows.
 */
namespace DevExpress.DashboardCommon.Viewer {
	public enum DashboardPivotColumnTotalsLocation {
		Near,
		Far
	}
	public enum DashboardPivotDataArea {
		None,
		ColumnArea,
		RowArea
	}
}
