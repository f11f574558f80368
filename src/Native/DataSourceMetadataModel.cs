using System.Collections.Generic;
using System.Linq;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// What a data source tells of one of its data members.
	/// </summary>
	public interface IDataSourceMetadata {
		string DataMember { get; }
		IList<DataField> Fields { get; }
	}
	/// <summary>
	/// The fields of a data member's schema, calculated fields included, with their types.
	/// </summary>
	public class DataSourceMetadataModel : IDataSourceMetadata {
		DataSourceMetadataModel(string dataMember, IList<DataField> fields) {
			DataMember = dataMember;
			Fields = fields;
		}
		public string DataMember { get; }
		public IList<DataField> Fields { get; }
		/// <summary>
		/// Null for a data member that the data source gives no schema of.
		/// </summary>
		public static IDataSourceMetadata Create(IDashboardDataSource dataSource, string dataMember) {
			IDataSourceSchema schema = dataSource.GetDataSourceSchema(dataMember);
			if(schema == null)
				return null;
			return new DataSourceMetadataModel(dataMember, schema.GetDataMembers().Select(name => new DataField(name, dataSource.GetFieldSourceType(name, dataMember))).ToList());
		}
	}
}
