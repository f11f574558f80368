/*
 * Delta colors: no indication, bad, warning or good; NoIndication is the default zero value.
 */
namespace DevExpress.DashboardCommon.Viewer {
	public enum DeltaColorType {
		NoIndication,
		Bad,
		Warning,
		Good,
	}

}
