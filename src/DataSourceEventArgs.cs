/*
 * Event data for a data source's name, data, processing mode and filter changes. The name classes
 * carry the old and new name, DataChanged carries a flag, and the last two classes carry nothing
 * beyond EventArgs.
 */
using System;

namespace DevExpress.DashboardCommon {
	public class NameChangingEventArgs : EventArgs {
		public NameChangingEventArgs(string oldName, string newName) {
			OldName = oldName;
			NewName = newName;
		}
		public string OldName { get; }
		public string NewName { get; }
	}
	public class NameChangedEventArgs : EventArgs {
		public NameChangedEventArgs(string oldName, string newName) {
			OldName = oldName;
			NewName = newName;
		}
		public string OldName { get; }
		public string NewName { get; }
	}
	public class DataChangedEventArgs : EventArgs {
		public DataChangedEventArgs(bool dataChanged) {
			DataChanged = dataChanged;
		}
		public bool DataChanged { get; }
	}
	public class DataProcessingModeChangedEventArgs : EventArgs {
	}
	public class DataSourceChangedEventArgs : EventArgs {
	}
}
