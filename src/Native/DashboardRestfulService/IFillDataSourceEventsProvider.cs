/*
 * Supplies what filling a data source draws on: connection parameter events, custom fill for
 * object data sources and an extended database schema provider. ICacheableProvider declares the
 * first two members with the same types, and ISessionUniqueProvider declares the third, yet this
 * interface inherits neither.
 */
using DevExpress.XtraPrinting;
using DevExpress.Utils;
using DevExpress.DataAccess;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Excel;
using DevExpress.DataProcessing;
using DevExpress.DataAccess.EntityFramework;
using DevExpress.DataAccess.Sql;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IFillDataSourceEventsProvider {
		IServiceDataConnectionParametersProvider DataConnectionParametersProvider { get; }
		IObjectDataSourceCustomFillService CustomObjectDataSourceFillService { get; }
		DevExpress.DataAccess.Sql.IDBSchemaProviderEx DbSchemaProviderEx { get; }
	}
}
