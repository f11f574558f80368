using System;
using System.Collections.Generic;
using System.Threading;
using DevExpress.DataAccess.Native.DataFederation;

namespace DevExpress.DashboardCommon.DataProcessing {
	public interface IDataFlowStorage : IEnumerable<IDataFlowStorageColumn> {
		int RowCount { get; }
	}
	public interface IDataFlowStorageColumn {
		string Name { get; }
		Type Type { get; }
	}
	public static class ColumarDataStorage {
		public static IDataFlowStorage Create(ITypedColumnarData data, CancellationToken token) {
			throw new NotImplementedException();
		}
	}
	public interface IStorageColumnCreator {
		TypedColumn CreateColumn(IDataFlowStorageColumn column, string name, int rowCount);
	}
	public class StorageColumnCreator<T> : IStorageColumnCreator {
		public TypedColumn CreateColumn(IDataFlowStorageColumn column, string name, int rowCount) {
			throw new NotImplementedException();
		}
	}
}
