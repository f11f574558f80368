/*
 * Maps string IDs to fixed English texts. An ID without a case here falls back to its enum name.
 */
namespace DevExpress.DashboardCommon.Localization {
	public enum DashboardStringId {
		FilterElementShowAllItem,
		SparklineArgumentValueSeparator,
		SparklineValuesSeparator,
		DefaultFederationDataSourceName
	}
	/// <summary>
	/// The default texts of the library's user-visible strings.
	/// </summary>
	public static class DashboardLocalizer {
		public static string GetString(DashboardStringId id) {
			switch(id) {
				case DashboardStringId.FilterElementShowAllItem:
					return "(All)";
				case DashboardStringId.SparklineArgumentValueSeparator:
					return ": ";
				case DashboardStringId.SparklineValuesSeparator:
					return "; ";
				case DashboardStringId.DefaultFederationDataSourceName:
					return "Federation Data Source";
				default:
					// An undefined value, such as one cast from 7, returns "7".
					return id.ToString();
			}
		}
	}
}
