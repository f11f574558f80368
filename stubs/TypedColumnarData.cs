// Stand-in for the outside data access library's typed columnar data
// (DevExpress.DataAccess.Native.DataFederation and DevExpress.DataAccess.Extensions): the data that
// sources hand to a federation and that its queries produce, one typed array per column.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DataAccess.Native;

namespace DevExpress.DataAccess.Native.DataFederation {
	public interface ITypedColumnarData {
		IList<TypedColumn> Columns { get; }
		int RowCount { get; }
	}
	public class ResultColumnInfo {
		public Type Type { get; set; }
	}
	/// <summary>
	/// A named column whose values are an array of its type.
	/// </summary>
	public class TypedColumn {
		TypedColumn(string name, Array values, ResultColumnInfo info) {
			Name = name;
			Values = values;
			Info = info;
		}
		public string Name { get; }
		public Type Type { get { return Values.GetType().GetElementType(); } }
		public IList Values { get; }
		public ResultColumnInfo Info { get; }
		/// <summary>
		/// A column with no values is read as null in every row.
		/// </summary>
		public object GetValue(int rowIndex) {
			return rowIndex < Values.Count ? Values[rowIndex] : null;
		}
		public static TypedColumn New<T>(string name, T[] values) {
			return new TypedColumn(name, values, new ResultColumnInfo { Type = typeof(T) });
		}
		public static TypedColumn NewArray(Type type, string name, ResultColumnInfo info) {
			return NewArray(type, name, info, 0);
		}
		public static TypedColumn NewArray(Type type, string name, ResultColumnInfo info, int length) {
			return new TypedColumn(name, Array.CreateInstance(type, length), info);
		}
	}
	public class TypedColumnarData : ITypedColumnarData {
		public TypedColumnarData(IEnumerable<TypedColumn> columns) {
			Columns = columns.ToList();
		}
		public IList<TypedColumn> Columns { get; }
		public int RowCount { get { return Columns.Count == 0 ? 0 : Columns.Max(column => column.Values.Count); } }
	}
}
namespace DevExpress.DataAccess.Extensions {
	using DevExpress.DataAccess.Native.DataFederation;
	public static class TypedColumnarDataExtensions {
		public static ColumnarData ToColumnarData(this ITypedColumnarData data) {
			return new ColumnarData(data.ToColumnarDataSchema(), data.Columns.Select(column => column.Values).ToArray());
		}
		public static ColumnarDataColumn[] ToColumnarDataSchema(this ITypedColumnarData data) {
			return data.Columns.Select(column => new ColumnarDataColumn(column.Name, column.Info.Type)).ToArray();
		}
	}
}
