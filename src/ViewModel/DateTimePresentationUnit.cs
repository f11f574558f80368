/*
 * Units for presenting date-time values, and three kinds of geo point map.
 */
namespace DevExpress.DashboardCommon.ViewModel {
	public enum DateTimePresentationUnit {
		Month,
		Quarter,
		Day,
		Hour,
		Minute,
		Second,
	}
	public enum GeoPointMapKind {
		GeoPoint,
		BubbleMap,
		PieMap
	}
}
