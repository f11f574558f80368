/*
 * Returns a refresh timeout for a dashboard, data source and query, and receives the default
 * timeout so an implementation can return it unchanged.
 */
using System;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDataSourceLifeCycleConfigurator {
		TimeSpan GetRefreshTimeout(string dashboardId, string dataSourceId, string queryName, TimeSpan defaultRefreshTimeout);
	}
}
