/*
 * Event data that is fixed at construction: every value passed in is stored and afterwards only
 * read back.
 */
using System;
using System.Collections.Generic;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon {
	/// <summary>
	/// How an item without master filtering lets the user select its elements.
	/// </summary>
	public class DashboardItemVisualInteractivityBaseEventArgs : EventArgs {
		readonly IEnumerable<AxisPointTuple> defaultSelection;
		public DashboardItemVisualInteractivityBaseEventArgs(string dashboardItemName, DashboardItemMasterFilterMode selectionMode, bool enableHighlighting, IEnumerable<AxisPointTuple> defaultSelection) {
			DashboardItemName = dashboardItemName;
			SelectionMode = selectionMode;
			EnableHighlighting = enableHighlighting;
			this.defaultSelection = defaultSelection;
		}
		public string DashboardItemName { get; }
		public DashboardItemMasterFilterMode SelectionMode { get; }
		public bool EnableHighlighting { get; }
		/// <summary>
		/// Returns the sequence exactly as passed, so null stays null and a lazy sequence is
		/// evaluated again each time the caller enumerates it.
		/// </summary>
		public IEnumerable<AxisPointTuple> GetDefaultSelection() {
			return defaultSelection;
		}
	}
}
