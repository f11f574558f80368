/*
 * Two types in the RESTful service namespace that declare no members.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public class DataSourceKey {
	}
	public class AcquireDataSourceResult {
	}
}
