using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Viewer {
	public static class FilterElementDisplayTextPropertyDescriptor {
		/// <summary>
		/// The text a filter element shows for a point: the point's own display text.
		/// </summary>
		public static string GetDisplayText(AxisPoint axisPoint) {
			return axisPoint.DisplayText;
		}
	}
}
