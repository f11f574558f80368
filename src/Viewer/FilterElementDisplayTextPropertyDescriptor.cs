using System;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Viewer {
	public class FilterElementDisplayTextPropertyDescriptor {
		public static string GetDisplayText(AxisPoint axisPoint) {
			throw new NotImplementedException();
		}
	}
}
