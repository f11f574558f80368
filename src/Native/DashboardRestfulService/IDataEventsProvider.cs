/*
 * Gathers in one interface the services a data source load may draw on: the fill and key event
 * providers it inherits, plus refresh-timeout configuration, connection-string and data-directory
 * patching, Excel, extract and SQL customization, error handling and a wait form.
 */
using DevExpress.DashboardCommon;
using DevExpress.DataAccess;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.EntityFramework;
using DevExpress.DataAccess.Excel;
using DevExpress.DataAccess.Native.Data;
using DevExpress.DataAccess.Sql;
using DevExpress.Data;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Data.Utils;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDataEventsProvider : IFillDataSourceEventsProvider, IDataSourceKeyEventsProvider {
		/// <summary>
		/// IDataServer.AcquireDataSource takes this same type, so one instance of this interface
		/// can supply both of that method's provider arguments.
		/// </summary>
		IDataSourceLifeCycleConfigurator LifeCycleConfigurator { get; }
		IConnectionStringsService AppConfigPatcherService { get; }
		IDataDirectoryPatchingService DataDirectoryPatchingService { get; }
		IDashboardExcelCustomizationService ExcelCustomizationService { get; }
		IDashboardExtractCustomizationService ExtractCustomizationService { get; }
		IDashboardSqlCustomizationService SqlCustomizationService { get; }
		IErrorHandler ErrorHandler { get; }
		IWaitFormActivator WaitFormActivator { get; }
	}
}
