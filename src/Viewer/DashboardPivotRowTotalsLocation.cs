/*
 * Places row totals near or far, or in a tree; unlike the column totals enum, this one adds Tree.
 */
namespace DevExpress.DashboardCommon.Viewer {
	public enum DashboardPivotRowTotalsLocation {
		Near,
		Far,
		Tree
	}
}
