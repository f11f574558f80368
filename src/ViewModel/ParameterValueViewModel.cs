namespace DevExpress.DashboardCommon.ViewModel {
	public class ParameterValueViewModel {
	}
}
