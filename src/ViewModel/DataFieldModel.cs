namespace DevExpress.DashboardCommon.ViewModel {
	/// <summary>
	/// Models that the data service contracts exchange with a viewer.
	/// </summary>
	public class DataFieldModel {
	}
	public class StateModel {
	}
}
