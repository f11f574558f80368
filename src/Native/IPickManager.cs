using System;
using System.Collections.Generic;

namespace DevExpress.DashboardCommon.Native {
	public interface IDataSourceSchema {
		IEnumerable<string> GetDataMembers();
	}
	public interface IPickManager : IDataSourceSchema {
		bool IsCalcField(string name);
		object FindNode(string name);
		Type GetFieldSourceType(string name);
	}
	public class DataField {
	}
	public class PickManagerWithCalcFields : IPickManager {
		public PickManagerWithCalcFields(string name, IDashboardDataSource dataSource, string dataMember) {
			throw new NotImplementedException();
		}
		public void ConstructTree(string dataMember) {
			throw new NotImplementedException();
		}
		public IEnumerable<string> GetDataMembers() {
			throw new NotImplementedException();
		}
		public bool IsCalcField(string name) {
			throw new NotImplementedException();
		}
		public object FindNode(string name) {
			throw new NotImplementedException();
		}
		public Type GetFieldSourceType(string name) {
			throw new NotImplementedException();
		}
	}
}
