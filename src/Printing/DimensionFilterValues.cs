using System.Collections.Generic;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Printing {
	/// <summary>
	/// The values that one dimension of an item is filtered by, with their display texts.
	/// </summary>
	public class DimensionFilterValues {
		public DimensionFilterValues(Dimension dimension) {
			Dimension = dimension;
		}
		public Dimension Dimension { get; }
		public IList<DimensionValue> Values { get; } = new List<DimensionValue>();
	}
}
