using System;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// The server-mode members of a data source, which it implements through its internal interface.
	/// </summary>
	public static class DashboardDataSourceExtensions {
		public static bool IsSqlServerMode(this IDashboardDataSource dataSource, string dataMember) {
			return dataSource.GetDataSourceInternal().IsSqlServerMode(dataMember);
		}
		public static Type ServerGetUnboundExpressionType(this IDashboardDataSource dataSource, string expression, string dataMember) {
			return dataSource.GetDataSourceInternal().ServerGetUnboundExpressionType(expression, dataMember);
		}
	}
}
