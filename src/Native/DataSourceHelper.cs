using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using DevExpress.Data;
using DevExpress.DashboardCommon.ViewModel;
using DevExpress.DataAccess.DataFederation;
using DevExpress.DataAccess.Extensions;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.Native.DataFederation;
using DevExpress.DataAccess.Native.DataFederation.Joiners;

namespace DevExpress.DashboardCommon.Native {
	public static class DataSourceHelper {
		/// <summary>
		/// Whether the schema has the display member, or the value member where no display member
		/// is given. A missing schema has neither.
		/// </summary>
		public static bool ContainsDisplayMember(IDataSourceSchema schema, string displayMember, string valueMember) {
			return schema != null && schema.GetDataMembers().Contains(GetDisplayMember(displayMember, valueMember));
		}
		/// <summary>
		/// Gives the action a reader over the named fields that the table holds, for the table's
		/// first rowCount rows; a field it does not hold, such as a calculated field, is left out. As
		/// readers do, it gives a null value as DBNull and a nullable field as its underlying type.
		/// The callers pass no reader context, and none is read.
		/// </summary>
		public static void ExecuteReader(Action<IDataReader> action, object readerContext, int rowCount, string[] dataFields, FederationResultTable data) {
			ColumnarDataColumn[] schema = data.Data.Schema;
			int[] indexes = Array.FindAll(Array.ConvertAll(dataFields, field => Array.FindIndex(schema, column => column.Name == field)), index => index >= 0);
			using(DataTable table = new DataTable()) {
				foreach(int index in indexes)
					table.Columns.Add(schema[index].Name, Nullable.GetUnderlyingType(schema[index].Type) ?? schema[index].Type);
				foreach(object[] row in data.Take(rowCount))
					table.Rows.Add(Array.ConvertAll(indexes, index => row[index] ?? DBNull.Value));
				using(DataTableReader reader = table.CreateDataReader())
					action(reader);
			}
		}
		/// <summary>
		/// The type of a field of the data member, or null for a member or field that is not known.
		/// </summary>
		public static Type GetFieldSourceType(IDashboardDataSource dataSource, string name, string dataMember) {
			return dataSource.GetDataSourceInternal().GetPickManager(dataMember)?.GetFieldSourceType(name);
		}
		/// <summary>
		/// Runs the settings' data member with the actual parameters, leaving the filled data as it
		/// is, and gives one value per row with the text of its display member, in the order of
		/// SortByMember when it is set and in the rows' order otherwise. An unknown data member
		/// gives no values.
		/// </summary>
		public static List<ParameterValueViewModel> GetDynamicLookupValues(DashboardFederationDataSource dataSource, DynamicListLookUpSettings lookUpSettings, IActualParametersProvider provider) {
			List<ParameterValueViewModel> values = new List<ParameterValueViewModel>();
			QueryNode query = dataSource.Queries.FirstOrDefault(q => q.ActualName == lookUpSettings.DataMember);
			if(query == null)
				return values;
			IEnumerable<IParameter> parameters = provider.GetActualParameters();
			var sourceDatas = new DashboardSourceDataProvider(new[] { query }, parameters).RetrieveSourceDataByQuery(new[] { query.ActualName }, true, CancellationToken.None);
			ITypedColumnarData data = Joiner.Join(query, sourceDatas[query.ActualName], parameters, CancellationToken.None);
			string displayMember = GetDisplayMember(lookUpSettings.DisplayMember, lookUpSettings.ValueMember);
			string[] fields = new[] { lookUpSettings.ValueMember, displayMember, lookUpSettings.SortByMember }.Where(field => field != null).Distinct().ToArray();
			List<object[]> rows = new List<object[]>();
			ExecuteReader(reader => {
				while(reader.Read())
					rows.Add(new[] { GetValue(reader, lookUpSettings.ValueMember), GetValue(reader, displayMember), lookUpSettings.SortByMember == null ? null : GetValue(reader, lookUpSettings.SortByMember) });
			}, null, int.MaxValue, fields, new FederationResultTable(query.ActualName, data.ToColumnarData()));
			IEnumerable<object[]> orderedRows = rows;
			if(lookUpSettings.SortByMember != null)
				orderedRows = lookUpSettings.SortOrder == ListSortDirection.Ascending ? rows.OrderBy(row => row[2], Comparer<object>.Default) : rows.OrderByDescending(row => row[2], Comparer<object>.Default);
			values.AddRange(orderedRows.Select(row => new ParameterValueViewModel { Value = row[0], DisplayText = row[1]?.ToString() }));
			return values;
		}
		static string GetDisplayMember(string displayMember, string valueMember) {
			return string.IsNullOrEmpty(displayMember) ? valueMember : displayMember;
		}
		static object GetValue(IDataReader reader, string field) {
			object value = reader[field];
			return value is DBNull ? null : value;
		}
	}
}
