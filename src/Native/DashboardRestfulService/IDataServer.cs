/*
 * Marks the data sources that match a predicate for reload, returning their keys and a long time
 * marker. Then acquires a data source by key and marker, using fill events and a life-cycle
 * configurator.
 */
using System;
using DevExpress.Utils;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDataServer : IDisposable {
		Tuple<DataSourceKey[], long> MarkDataSourcesForReload(Func<DataSourceKey, bool> predicate);
		AcquireDataSourceResult AcquireDataSource(DataSourceKey key, long timeMarker, IFillDataSourceEventsProvider eventProvider, IDataSourceLifeCycleConfigurator lifeCycleConfigurator);
	}
}
