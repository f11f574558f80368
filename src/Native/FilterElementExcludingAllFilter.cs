namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// Marks a filter element state in which every value is deselected.
	/// </summary>
	public class FilterElementExcludingAllFilter {
	}
}
