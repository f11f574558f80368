using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardCommon.Printing;

namespace DevExpress.DashboardCommon {
	/// <summary>
	/// The interactivity state of one item: master filter rows, one drill-down value per level, and
	/// the selected layer.
	/// </summary>
	public class DashboardItemState {
		public DashboardItemState(string itemName) {
			ItemName = itemName;
		}
		public string ItemName { get; }
		public List<object[]> MasterFilterValues { get; set; } = new List<object[]>();
		public List<object> DrillDownValues { get; } = new List<object>();
		public int SelectedLayerIndex { get; set; }

		public bool IsEmpty() {
			return (MasterFilterValues == null || MasterFilterValues.Count == 0) && DrillDownValues.Count == 0;
		}
		public void Assign(DashboardItemState state) {
			MasterFilterValues = state.MasterFilterValues == null ? null : new List<object[]>(state.MasterFilterValues);
			DrillDownValues.Clear();
			DrillDownValues.AddRange(state.DrillDownValues);
			SelectedLayerIndex = state.SelectedLayerIndex;
		}
		/// <summary>
		/// Per dimension, the values this state filters other items by; none unless the item sets
		/// a master filter. With drill-down, each drilled level gives its dimension and value, and the
		/// rows, which then hold one value, belong to the dimension of the current level.
		/// </summary>
		public IList<DimensionFilterValues> GetMasterFilterValues(IList<Dimension> dimensions, IInteractivityClient interactivityClient, bool isDrillDownEnabled, int drillDownLevel, bool isSetMasterFilterEnabled) {
			List<DimensionFilterValues> filterValues = new List<DimensionFilterValues>();
			if(isSetMasterFilterEnabled) {
				if(isDrillDownEnabled)
					InteractivityExtensions.FillMasterFilterValues(new List<object[]> { DrillDownValues.ToArray() }, interactivityClient, dimensions, filterValues);
				if(MasterFilterValues != null)
					InteractivityExtensions.FillMasterFilterValues(MasterFilterValues, interactivityClient, isDrillDownEnabled ? dimensions.Skip(drillDownLevel).ToList() : dimensions, filterValues);
			}
			return filterValues;
		}
	}
}
