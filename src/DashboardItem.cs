/*
 * Abstract base of dashboard items, holding a component name and a name.
 */
namespace DevExpress.DashboardCommon {
	public abstract class DashboardItem {
		public string ComponentName { get; set; }
		public string Name { get; set; }
	}
}
