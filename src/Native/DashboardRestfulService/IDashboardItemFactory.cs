/*
 * Builds dashboard items for a dashboard id, either one item by id or all of them, and collects
 * the column names a data source query needs for given parameters.
 */
using System.Collections.Generic;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDashboardItemFactory {
		DashboardItem CreateDashboardItem(string dashboardId, string dashboardItemId);
		IEnumerable<DashboardItem> CreateDashboardItems(string dashboardId);
		IEnumerable<string> CollectColumns(string dashboardId, string dataSourceId, string queryName, IEnumerable<DevExpress.Data.IParameter> parameters);
	}
}
