using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.DashboardCommon.ViewerData {
	public class MultiDimensionalData {
		public IDictionary<string, DataAxis> Axes { get { throw new NotImplementedException(); } }
		public bool IsEmpty { get { throw new NotImplementedException(); } }
		public IEnumerable<AxisPoint> GetAxisPoints(string axisName) {
			throw new NotImplementedException();
		}
		public ReadOnlyCollection<AxisPoint> GetAxisPointsByDimensionId(string dimensionId) {
			throw new NotImplementedException();
		}
		public IEnumerable<DimensionDescriptor> GetDimensions(string axisName) {
			throw new NotImplementedException();
		}
		public IEnumerable<MeasureDescriptor> GetMeasures() {
			throw new NotImplementedException();
		}
		public AxisPointTuple CreateTuple(List<AxisPoint> axisPoints) {
			throw new NotImplementedException();
		}
		public MeasureValue GetValue(AxisPoint axisPoint1, AxisPoint axisPoint2, MeasureDescriptor measure) {
			throw new NotImplementedException();
		}
		public MeasureValue GetValue(AxisPoint axisPoint1, AxisPoint axisPoint2, string measureId) {
			throw new NotImplementedException();
		}
	}
	public class DataAxis {
		public IList<DimensionDescriptor> Dimensions { get { throw new NotImplementedException(); } }
	}
	public class AxisPoint {
		public object UniqueValue { get { throw new NotImplementedException(); } }
		public string DisplayText { get { throw new NotImplementedException(); } }
		public string AxisName { get { throw new NotImplementedException(); } }
		public AxisPoint Parent { get { throw new NotImplementedException(); } }
		public IList<AxisPoint> RootPath { get { throw new NotImplementedException(); } }
		public IList<AxisPoint> GetAxisPoints() {
			throw new NotImplementedException();
		}
		public DimensionValue GetDimensionValue(DimensionDescriptor dimension) {
			throw new NotImplementedException();
		}
	}
	public class AxisPointTuple {
		public AxisPointTuple(AxisPoint axisPoint) {
			throw new NotImplementedException();
		}
		public IList<AxisPoint> AxisPoints { get { throw new NotImplementedException(); } }
		public AxisPoint GetAxisPoint(string axisName) {
			throw new NotImplementedException();
		}
	}
	public class DimensionDescriptor {
		public string ID { get { throw new NotImplementedException(); } }
		public string Name { get { throw new NotImplementedException(); } }
		public string DataMember { get { throw new NotImplementedException(); } }
		public DevExpress.DataAccess.Native.Data.DataFieldType DataType { get { throw new NotImplementedException(); } }
	}
	public class MeasureDescriptor {
		public string ID { get { throw new NotImplementedException(); } }
		public string Name { get { throw new NotImplementedException(); } }
		public string DataMember { get { throw new NotImplementedException(); } }
		public MeasureDescriptorInternal InternalDescriptor { get { throw new NotImplementedException(); } }
	}
	public class MeasureDescriptorInternal {
		public DevExpress.DataAccess.Native.Data.DataFieldType FinalDataType { get { throw new NotImplementedException(); } }
	}
	public class DimensionValue {
		public object Value { get { throw new NotImplementedException(); } }
		public string DisplayText { get { throw new NotImplementedException(); } }
	}
	public class MeasureValue {
		public object Value { get { throw new NotImplementedException(); } }
		public string DisplayText { get { throw new NotImplementedException(); } }
	}
}
