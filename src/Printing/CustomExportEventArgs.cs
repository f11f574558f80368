using System;

namespace DevExpress.DashboardCommon.Printing {
	/// <summary>
	/// Arguments of the export hooks of the data service contracts.
	/// </summary>
	public class CustomExportEventArgs : EventArgs {
	}
	public class CustomizeExportDocumentEventArgs : EventArgs {
	}
	public class BeforeExportDocumentEventArgs : EventArgs {
	}
}
