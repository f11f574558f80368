namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// What the data service sends a viewer for one item.
	/// </summary>
	public class DashboardPaneContent {
	}
	public class MapViewport {
	}
	public class GeoPointEx {
		public GeoPointEx(double latitude, double longitude) {
			Latitude = latitude;
			Longitude = longitude;
		}
		public double Latitude { get; }
		public double Longitude { get; }
	}
}
