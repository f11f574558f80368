using System;

namespace DevExpress.DashboardCommon.Native {
	public static class DashboardDataSourceExtensions {
		public static bool IsSqlServerMode(this IDashboardDataSource dataSource, string dataMember) {
			throw new NotImplementedException();
		}
		public static Type ServerGetUnboundExpressionType(this IDashboardDataSource dataSource, string expression, string dataMember) {
			throw new NotImplementedException();
		}
	}
}
