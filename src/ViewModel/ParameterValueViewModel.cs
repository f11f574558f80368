namespace DevExpress.DashboardCommon.ViewModel {
	/// <summary>
	/// A value that a parameter can take, with the text a viewer shows for it.
	/// </summary>
	public class ParameterValueViewModel {
		public object Value { get; set; }
		public string DisplayText { get; set; }
	}
}
