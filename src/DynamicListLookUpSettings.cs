namespace DevExpress.DashboardCommon {
	public class DynamicListLookUpSettings {
	}
}
