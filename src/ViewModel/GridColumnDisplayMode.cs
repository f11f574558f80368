/*
 * Grid column enums: how a column is displayed, whether filtering uses the value or the display
 * text, horizontal alignment, column type and delta display mode. GridColumnFilterMode and
 * GridDeltaDisplayMode each have a member named Value.
 */
namespace DevExpress.DashboardCommon.ViewModel {
	using DevExpress.DataAccess.ConnectionParameters;
	using DevExpress.DataAccess.Excel;
	using DevExpress.DataAccess.Sql;
	using DevExpress.DataProcessing;
	public enum GridColumnDisplayMode {
		Value,
		Delta,
		Bar,
		Image,
		Sparkline,
		Hyperlink
	}
	public enum GridColumnFilterMode {
		Value,
		DisplayText
	}
	public enum GridColumnHorzAlignment {
		Left,
		Right
	}
	public enum GridColumnType {
		Dimension,
		Measure,
		Delta,
		Sparkline,
		Hyperlink
	}
	public enum GridDeltaDisplayMode {
		None,
		Value,
		Delta
	}
}
