using System;

namespace DevExpress.DashboardCommon.Native {
	public interface IDataSourceMetadata {
	}
	public static class DataSourceMetadataModel {
		public static IDataSourceMetadata Create(IDashboardDataSource dataSource, string dataMember) {
			throw new NotImplementedException();
		}
	}
}
