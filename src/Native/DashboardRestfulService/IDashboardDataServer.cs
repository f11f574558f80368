/*
 * Extends IDataServer with access to the dashboard factory and with operations that refresh or
 * reload a named data source and apply an external schema to an item. It lists IDisposable again,
 * although it already inherits it through IDataServer.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.Utils;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDashboardDataServer : IDataServer, IDisposable {
		IDashboardFactory GetDashboardFactory();
		void RefreshDataSource(string dataSourceName, Dictionary<string, List<string>> schema);
		void ReloadDataSource(string dataSourceName, string[] queries, List<IParameter> parameters, IDataEventsProvider dataEventsProvider);
		void ApplyExternalSchema(string itemName, System.Collections.IList untypedColumnNames);
	}
}
