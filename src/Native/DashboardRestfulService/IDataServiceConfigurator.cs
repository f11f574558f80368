/*
 * Bundles four customization services as read-only properties: palette, item data calculation,
 * export document and dashboard customization.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDataServiceConfigurator {
		ICustomPaletteProvider CustomPaletteProvider { get; }
		ICustomizeItemDataCalculationService CustomizeItemDataCalculationService { get; }
		IExportDocumentCustomizationService ExportDocumentCustomizationService { get; }
		IDashboardCustomizationService DashboardCustomizationService { get; }
	}
}
