using System;

namespace DevExpress.DashboardCommon {
	public class NameChangingEventArgs : EventArgs {
	}
	public class NameChangedEventArgs : EventArgs {
	}
	public class DataChangedEventArgs : EventArgs {
		public DataChangedEventArgs(bool dataChanged) {
			throw new NotImplementedException();
		}
	}
	public class DataProcessingModeChangedEventArgs : EventArgs {
	}
	public class DataSourceChangedEventArgs : EventArgs {
	}
}
