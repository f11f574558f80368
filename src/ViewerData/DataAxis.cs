using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.DashboardCommon.ViewerData {
	/// <summary>
	/// A named axis: a tree of points under Root with one level per dimension, in order.
	/// </summary>
	public class DataAxis {
		public DataAxis(string name, params DimensionDescriptor[] dimensions) {
			Name = name;
			Dimensions = new ReadOnlyCollection<DimensionDescriptor>(dimensions);
			Root = new AxisPoint(this, null, null, null);
		}
		public string Name { get; }
		public IList<DimensionDescriptor> Dimensions { get; }
		public AxisPoint Root { get; }
	}
}
