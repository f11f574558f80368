/*
 * Receives an IDashboardCustomizationService through a setter method, so the service can be
 * supplied after construction.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDashboardCustomizationProvider {
		void SetDashboardCustomizationService(IDashboardCustomizationService dataSourceCustomizationService);
	}
}
