using System;
using DevExpress.DashboardCommon.DataProcessing;
using DevExpress.DataAccess.Native;

namespace DevExpress.DashboardCommon {
	public partial class DashboardFederationDataSource {
		readonly NullableDictionary<string, IDataFlowStorage> storages;

		void EnsureStorageExternalSchema(string dataMember) {
			throw new NotImplementedException();
		}
	}
}
