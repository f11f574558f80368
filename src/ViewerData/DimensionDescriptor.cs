/*
 * An immutable description of a dimension: its ID, name, data member and field type, all set in
 * the constructor.
 */
using DevExpress.DataAccess.Native.Data;

namespace DevExpress.DashboardCommon.ViewerData {
	public class DimensionDescriptor {
		public DimensionDescriptor(string id, string name, string dataMember, DataFieldType dataType) {
			ID = id;
			Name = name;
			DataMember = dataMember;
			DataType = dataType;
		}
		public string ID { get; }
		public string Name { get; }
		public string DataMember { get; }
		public DataFieldType DataType { get; }
	}
}
