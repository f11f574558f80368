using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DataAccess.Native.DataFederation;

namespace DevExpress.DashboardCommon.Native {
	public interface IDataSourceSchema {
		IEnumerable<string> GetDataMembers();
	}
	public interface IPickManager : IDataSourceSchema {
		bool IsCalcField(string name);
		object FindNode(string name);
		Type GetFieldSourceType(string name);
	}
	/// <summary>
	/// A field that a data member's schema gives.
	/// </summary>
	public class DataField {
		public DataField(string name, Type sourceType) {
			Name = name;
			SourceType = sourceType;
		}
		public string Name { get; }
		public Type SourceType { get; }
	}
	/// <summary>
	/// The field list of a data member: the fields of its schema, then its calculated fields, whose
	/// types the calculated fields controller resolves.
	/// </summary>
	public class PickManagerWithCalcFields : IPickManager {
		readonly IDashboardDataSource dataSource;
		readonly List<DataField> dataFields = new List<DataField>();
		readonly List<CalculatedField> calculatedFields = new List<CalculatedField>();

		public PickManagerWithCalcFields(string name, IDashboardDataSource dataSource, string dataMember) {
			Name = name;
			DataMember = dataMember;
			this.dataSource = dataSource;
		}
		public string Name { get; }
		public string DataMember { get; }
		/// <summary>
		/// Builds the field list again from the data member's schema and calculated fields.
		/// </summary>
		public void ConstructTree(string dataMember) {
			dataFields.Clear();
			calculatedFields.Clear();
			FederationResultTable schema = dataSource.GetDataSourceInternal().GetDataSchema(dataMember) as FederationResultTable;
			if(schema != null)
				dataFields.AddRange(schema.Data.Schema.Select(column => new DataField(column.Name, column.Type)));
			calculatedFields.AddRange(dataSource.GetCalculatedFieldsController().CalculatedFields.Where(field => field.DataMember == dataMember));
		}
		public IEnumerable<string> GetDataMembers() {
			return dataFields.Select(field => field.Name).Concat(calculatedFields.Select(field => field.Name));
		}
		public bool IsCalcField(string name) {
			return FindCalculatedField(name) != null;
		}
		/// <summary>
		/// Gives a DataField for a field of the schema and a CalculatedField for a calculated field.
		/// </summary>
		public object FindNode(string name) {
			return (object)FindDataField(name) ?? FindCalculatedField(name);
		}
		public Type GetFieldSourceType(string name) {
			CalculatedField calculatedField = FindCalculatedField(name);
			if(calculatedField != null)
				return dataSource.GetCalculatedFieldsController().GetCalculatedFieldType(calculatedField);
			return FindDataField(name)?.SourceType;
		}
		DataField FindDataField(string name) {
			return dataFields.FirstOrDefault(field => field.Name == name);
		}
		CalculatedField FindCalculatedField(string name) {
			return calculatedFields.FirstOrDefault(field => field.Name == name);
		}
	}
}
