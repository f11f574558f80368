namespace DevExpress.DashboardCommon.Export {
	/// <summary>
	/// What the data service contracts pass to describe an export.
	/// </summary>
	public class ExportInfo {
	}
	public class ClientExportInfoOwner {
	}
}
