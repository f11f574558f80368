using System.Collections.Generic;
using DevExpress.DashboardCommon.Native;

namespace DevExpress.DashboardCommon {
	/// <summary>
	/// A dashboard item bound to data: its master filter mode, drill-down flag, the dimensions its
	/// selection is made of, and its layers.
	/// </summary>
	public class DataDashboardItem : DashboardItem {
		readonly List<Dimension> selectionDimensionList = new List<Dimension>();
		public DashboardItemMasterFilterMode MasterFilterMode { get; set; }
		public bool IsDrillDownEnabled { get; set; }
		public IList<Dimension> SelectionDimensionList { get { return selectionDimensionList; } }
		public IElementContainer ElementContainer { get; set; }
	}
}
