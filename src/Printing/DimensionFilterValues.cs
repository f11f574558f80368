using System;

namespace DevExpress.DashboardCommon.Printing {
	public class DimensionFilterValues {
		public DimensionFilterValues() {
			throw new NotImplementedException();
		}
	}
}
