/*
 * Provides three hooks, each taking event args: customize a data source or a dashboard item when
 * data is requested, and customize the field list.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDashboardCustomizationService {
		void CustomizeDataSourceOnDataRequest(CustomizeDataSourceEventArgs args);
		void CustomizeFieldList(CustomizeFieldListEventArgs fieldListEventArgs);
		void CustomizeDashboardItemOnDataRequest(CustomizeDashboardItemEventArgs args);
	}
}
