namespace DevExpress.DashboardCommon {
	/// <summary>
	/// A dashboard and the parts of it that the data service contracts pass around.
	/// </summary>
	public class Dashboard {
	}
	public class DashboardTitle {
	}
	public class DashboardParameterCollection {
	}
	public class DashboardLayoutGroup {
	}
	public class DashboardPalette {
	}
	public class DashboardState {
	}
	public class DashboardUnderlyingDataSet {
	}
}
