using System;

namespace DevExpress.DashboardCommon {
	/// <summary>
	/// Arguments of the customization hooks of the data service contracts.
	/// </summary>
	public class CustomizeDataSourceEventArgs : EventArgs {
	}
	public class CustomizeFieldListEventArgs : EventArgs {
	}
	public class CustomizeDashboardItemEventArgs : EventArgs {
	}
	public class CustomPaletteEventArgs : EventArgs {
	}
	public class CustomFilterExpressionEventArgs : EventArgs {
	}
	public class DataLoadingErrorEventArgs : EventArgs {
	}
	public class ValidateDashboardCustomSqlQueryEventArgs : EventArgs {
	}
}
