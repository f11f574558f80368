using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.DashboardCommon.ViewModel;

namespace DevExpress.DashboardCommon.Native {
	public static class DataSourceHelper {
		public static bool ContainsDisplayMember(IDataSourceSchema schema, string displayMember, string valueMember) {
			throw new NotImplementedException();
		}
		public static void ExecuteReader(Action<IDataReader> action, object readerContext, int rowCount, string[] dataFields, object data) {
			throw new NotImplementedException();
		}
		/// <summary>
		/// The type of a field of the data member, or null for a member or field that is not known.
		/// </summary>
		public static Type GetFieldSourceType(IDashboardDataSource dataSource, string name, string dataMember) {
			return dataSource.GetDataSourceInternal().GetPickManager(dataMember)?.GetFieldSourceType(name);
		}
		public static List<ParameterValueViewModel> GetDynamicLookupValues(IDashboardDataSource dataSource, DynamicListLookUpSettings lookUpSettings, IActualParametersProvider provider) {
			throw new NotImplementedException();
		}
	}
}
