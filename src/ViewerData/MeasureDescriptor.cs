/*
 * Describes a measure. Unlike DimensionDescriptor, its data type is not exposed directly but
 * wrapped in a MeasureDescriptorInternal, whose constructor is internal.
 */
using DevExpress.DataAccess.Native.Data;

namespace DevExpress.DashboardCommon.ViewerData {
	public class MeasureDescriptor {
		public MeasureDescriptor(string id, string name, string dataMember, DataFieldType dataType) {
			ID = id;
			Name = name;
			DataMember = dataMember;
			InternalDescriptor = new MeasureDescriptorInternal(dataType);
		}
		public string ID { get; }
		public string Name { get; }
		public string DataMember { get; }
		public MeasureDescriptorInternal InternalDescriptor { get; }
	}
	public class MeasureDescriptorInternal {
		internal MeasureDescriptorInternal(DataFieldType finalDataType) {
			FinalDataType = finalDataType;
		}
		/// <summary>
		/// The type of the measure's aggregated values.
		/// </summary>
		public DataFieldType FinalDataType { get; }
	}
}
