/*
 * Exposes the two hooks tied to a data source key: a provider that turns a dashboard's parameter
 * list into the list to use, and a consumer that supplies the data session id. IDataEventsProvider
 * inherits this interface.
 */
using DevExpress.Data;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.EntityFramework;
using DevExpress.DataAccess.Excel;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Utils;
using DevExpress.Data.Utils;
using DevExpress.DataProcessing;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDataSourceKeyEventsProvider {
		IServiceCustomParametersProvider CustomParametersProvider { get; }
		IDataSessionConsumer DataSessionConsumer { get; }
	}
}
