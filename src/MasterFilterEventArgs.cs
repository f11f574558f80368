using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.Native;

namespace DevExpress.DashboardCommon {
	public class MasterFilterClearedEventArgs : EventArgs {
		public MasterFilterClearedEventArgs(string itemName) {
			ItemName = itemName;
		}
		public string ItemName { get; }
	}
	/// <summary>
	/// Offers the values an item can filter by; a listener may replace the default FilterValues.
	/// </summary>
	public class MasterFilterDefaultValuesEventArgs : EventArgs {
		public MasterFilterDefaultValuesEventArgs(string itemName, string itemComponentName, DashboardDataSet availableFilterValues, IEnumerable<DashboardDataRow> filterValues) {
			ItemName = itemName;
			ItemComponentName = itemComponentName;
			AvailableFilterValues = availableFilterValues;
			FilterValues = filterValues;
		}
		public string ItemName { get; }
		public string ItemComponentName { get; }
		public DashboardDataSet AvailableFilterValues { get; }
		public IEnumerable<DashboardDataRow> FilterValues { get; set; }
	}
	/// <summary>
	/// The default value of a single master filter; a listener may replace it.
	/// </summary>
	public class SingleFilterDefaultValueEventArgs : EventArgs {
		public SingleFilterDefaultValueEventArgs(string itemName, DashboardDataSet availableFilterValues, DashboardDataRow filterValue) {
			ItemName = itemName;
			AvailableFilterValues = availableFilterValues;
			FilterValue = filterValue == null ? new DashboardDataRow[0] : new[] { filterValue };
		}
		public string ItemName { get; }
		public DashboardDataSet AvailableFilterValues { get; }
		public IEnumerable<DashboardDataRow> FilterValue { get; set; }
	}
	/// <summary>
	/// The default selection of a filter element: FilterValues start as the available rows that
	/// the initial selection holds, and a listener may replace them.
	/// </summary>
	public class FilterElementDefaultValuesEventArgs : EventArgs {
		public FilterElementDefaultValuesEventArgs(string itemName, string itemComponentName, DashboardDataSet availableFilterValues, IEnumerable<ISelectionRow> initialSelected) {
			HashSet<ISelectionRow> selected = new HashSet<ISelectionRow>(initialSelected);
			ItemName = itemName;
			ItemComponentName = itemComponentName;
			AvailableFilterValues = availableFilterValues;
			FilterValues = availableFilterValues.Where(row => selected.Contains(row.AsSelectionRow())).ToList();
		}
		public string ItemName { get; }
		public string ItemComponentName { get; }
		public DashboardDataSet AvailableFilterValues { get; }
		public IEnumerable<DashboardDataRow> FilterValues { get; set; }
	}
	/// <summary>
	/// Carries one of the older default value events, so a listener of either kind can answer.
	/// </summary>
	public class MasterFilterDefaultValueBackCompatibilityEventArgs : EventArgs {
		public FilterElementDefaultValuesEventArgs FilterElementArgs { get; set; }
		public SingleFilterDefaultValueEventArgs SingleFilterArgs { get; set; }
	}
}
