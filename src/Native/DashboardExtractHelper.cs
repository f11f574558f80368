using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.Data;

namespace DevExpress.DashboardCommon.Native {
	public static class ExtractDataSourceHelper {
		/// <summary>
		/// Null passes, since it asks for every field.
		/// </summary>
		public static void EnsureDataFieldsCollectionNotEmpty(string[] dataFields) {
			if(dataFields != null && dataFields.Length == 0)
				throw new ArgumentException("No data fields are given to export; null exports every field.", nameof(dataFields));
		}
	}
	public static class DashboardExtractHelper {
		/// <summary>
		/// Writes the reader's rows to the file as an XML data table with its schema, so the file
		/// keeps the column names, their types and the values; DataTable.ReadXml reads it back.
		/// </summary>
		public static void Create(IDataReader reader, string fileName, ExtractCreationContext context) {
			using(DataTable table = new DataTable(context.TableName)) {
				table.Load(reader);
				table.WriteXml(fileName, XmlWriteMode.WriteSchema);
			}
		}
	}
	public class ExtractCreationContext {
		public ExtractCreationContext(string tableName) {
			TableName = tableName;
		}
		/// <summary>
		/// The name that the file gives its table.
		/// </summary>
		public string TableName { get; }
	}
	/// <summary>
	/// What an export of a query reads and how it writes: null DataFields exports every field of
	/// the query's schema, and a null RowLimit every row.
	/// </summary>
	public class CreateFileStorageContext {
		public CreateFileStorageContext(string[] dataFields, IEnumerable<IParameter> parameters, ExtractCreationContext extractCreationContext) {
			DataFields = dataFields;
			Parameters = parameters;
			ExtractCreationContext = extractCreationContext;
		}
		public string[] DataFields { get; }
		public IEnumerable<IParameter> Parameters { get; }
		public ExtractCreationContext ExtractCreationContext { get; }
		public int? RowLimit { get; set; }
		public int GetReaderNumberOfRows() {
			return RowLimit ?? int.MaxValue;
		}
	}
}
