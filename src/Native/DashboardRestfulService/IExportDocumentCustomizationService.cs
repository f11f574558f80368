/*
 * Defines three export hooks keyed by dashboard id: custom export, document customization and a
 * notification before export, each receiving its own event args.
 */
using DevExpress.DashboardCommon.Printing;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IExportDocumentCustomizationService {
		void OnCustomExport(string dashboardId, CustomExportEventArgs args);
		void OnCustomizeExportDocument(string dashboardId, CustomizeExportDocumentEventArgs args);
		void OnBeforeExportDocument(string dashboardId, BeforeExportDocumentEventArgs args);
	}
}
