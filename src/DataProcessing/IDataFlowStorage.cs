using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DevExpress.DataAccess.Native.DataFederation;

namespace DevExpress.DashboardCommon.DataProcessing {
	/// <summary>
	/// The result of a query kept for the dashboard: its columns, each with a value per row.
	/// </summary>
	public interface IDataFlowStorage : IEnumerable<IDataFlowStorageColumn> {
		int RowCount { get; }
		/// <summary>
		/// Limits the columns to those named, in the given order, or shows all of them for null.
		/// </summary>
		void ApplySchema(string[] columnNames);
	}
	public interface IDataFlowStorageColumn {
		string Name { get; }
		Type Type { get; }
		object GetValue(int rowIndex);
	}
	public class ColumarDataStorage : IDataFlowStorage {
		readonly List<Column> allColumns;
		List<Column> columns;

		ColumarDataStorage(List<Column> columns, int rowCount) {
			this.allColumns = columns;
			this.columns = columns;
			RowCount = rowCount;
		}
		public int RowCount { get; }
		public static IDataFlowStorage Create(ITypedColumnarData data, CancellationToken token) {
			List<Column> columns = new List<Column>();
			foreach(TypedColumn column in data.Columns) {
				token.ThrowIfCancellationRequested();
				columns.Add(new Column(column.Name, column.Info.Type, column.Values));
			}
			return new ColumarDataStorage(columns, data.RowCount);
		}
		/// <summary>
		/// Names that the storage has no column for are skipped.
		/// </summary>
		public void ApplySchema(string[] columnNames) {
			columns = columnNames == null ? allColumns : columnNames.Select(name => allColumns.FirstOrDefault(column => column.Name == name)).Where(column => column != null).ToList();
		}
		public IEnumerator<IDataFlowStorageColumn> GetEnumerator() {
			return columns.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}

		class Column : IDataFlowStorageColumn {
			readonly IList values;
			public Column(string name, Type type, IList values) {
				Name = name;
				Type = type;
				this.values = values;
			}
			public string Name { get; }
			public Type Type { get; }
			public object GetValue(int rowIndex) {
				return values[rowIndex];
			}
		}
	}
	public interface IStorageColumnCreator {
		TypedColumn CreateColumn(IDataFlowStorageColumn column, string name, int rowCount);
	}
	/// <summary>
	/// Copies a storage column into a typed column of T.
	/// </summary>
	public class StorageColumnCreator<T> : IStorageColumnCreator {
		public TypedColumn CreateColumn(IDataFlowStorageColumn column, string name, int rowCount) {
			T[] values = new T[rowCount];
			for(int i = 0; i < rowCount; i++)
				values[i] = (T)column.GetValue(i);
			return TypedColumn.New(name, values);
		}
	}
}
