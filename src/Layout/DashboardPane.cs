/*
 * A layout pane type that declares no members.
 */
namespace DevExpress.DashboardCommon.Layout {
	public class DashboardPane {
	}
}
