namespace DevExpress.DashboardCommon {
	/// <summary>
	/// A combo box, list box or tree view that filters other items by the values of its "Default"
	/// axis.
	/// </summary>
	public class FilterElementDashboardItem : DataDashboardItem {
		public bool ActualShowAllValue { get; set; }
		public bool UseCriteriaOptimization { get; set; }
	}
}
