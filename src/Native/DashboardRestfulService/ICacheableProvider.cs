/*
 * Exposes a data connection parameters provider and a custom object data source fill service as
 * read-only properties.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface ICacheableProvider {
		IServiceDataConnectionParametersProvider DataConnectionParametersProvider { get; }
		IObjectDataSourceCustomFillService CustomObjectDataSourceFillService { get; }
	}
}
