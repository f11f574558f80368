/*
 * Date-time scale grouping: none, or by month, quarter or year.
 */
namespace DevExpress.DashboardCommon.Viewer {
	public enum DateTimeScaleMode {
		None,
		Month,
		Quarter,
		Year
	}
}
