namespace DevExpress.DashboardCommon {
	public class CalculatedFieldCollection {
	}
}
