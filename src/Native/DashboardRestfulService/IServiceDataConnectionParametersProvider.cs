/*
 * Raises data-access events for a dashboard and returns what handlers produce: a data loading
 * result, connection parameters, a bool for custom assembly loading, or a filter criteria. Every
 * method takes the dashboard id first, and the remaining arguments name the data source, its
 * component or its connection.
 */
using System.Collections.Generic;
using DevExpress.DataAccess;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Excel;
using DevExpress.DataAccess.Sql;
using DevExpress.Data;
using DevExpress.DataAccess.EntityFramework;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IServiceDataConnectionParametersProvider {
		DataLoadingResult RaiseDataLoading(string dashboardId, string dataSourceComponentName, string dataSourceName, IEnumerable<IParameter> parameters);
		void RaiseExcelDataSourceBeforeFill(string dashboardId, string dataSourceComponentName, string dataSourceName, BeforeFillEventArgs e);
		/// <summary>
		/// Takes the current connection parameters and returns a DataConnectionParametersBase, so
		/// an implementation can pass them through or substitute others.
		/// </summary>
		DataConnectionParametersBase RaiseConfigureDataConnection(string dashboardId, string connectionName, string dataSourceName, DataConnectionParametersBase parameters);
		DataConnectionParametersBase RaiseHandleConnectionError(string dashboardId, string dataSourceName, ConnectionErrorEventArgs eventArgs);
		/// <summary>
		/// Argument order differs from RaiseDataLoading and RaiseExcelDataSourceBeforeFill: here
		/// the data source name comes before the component name.
		/// </summary>
		bool RaiseCustomAssemblyLoading(string dashboardId, string dataSourceName, string dataSourceComponentName, BeforeLoadCustomAssemblyEventArgs eventArgs);
		DevExpress.Data.Filtering.CriteriaOperator RaiseCustomFilterExpression(string dashboardId, CustomFilterExpressionEventArgs eventArgs);

		void RaiseDataLoadingError(string dashboardId, DataLoadingErrorEventArgs eventArgs);

		void RaiseValidateCustomSql(string dashboardId, ValidateDashboardCustomSqlQueryEventArgs args);
	}
}
