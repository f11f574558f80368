/*
 * Keeps exactly one master-filter value on an item without drill-down. A click, a double-click and
 * SetMasterFilter all set the single filter from one tuple. The drill-up button is hidden and
 * disabled, so the controller reports no drilling. After data loads, a default single filter is
 * applied. ClearMasterFilter resets to the default selection instead of leaving the filter empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.ViewerData;
namespace DevExpress.DashboardCommon.Native {
	public class SingleMasterFilterInteractivityBehavior : InteractivityBehavior {
		public override bool IsClearMasterFilterButtonVisible { get { return false; } }
		public override bool IsClearMasterFilterButtonEnabled { get { return false; } }
		public override bool IsDrillUpButtonVisible { get { return false; } }
		public override bool IsDrillUpButtonEnabled { get { return false; } }
		public override bool IsMultiSelectButtonVisible { get { return false; } }
		public override bool IsSetMasterFilterEnabled { get { return true; } }
		public override bool CanClearMasterFilter { get { return ItemState.MasterFilterValues.Count == 1; } }
		protected override bool ShouldRequestSingleFilterDefaultValues { get { return true; } }
		public SingleMasterFilterInteractivityBehavior(IInteractivityClient interactivityClient, string itemComponentName, string itemName, IList<Dimension> interactivityDimensions, string[] targetAxis, IElementContainer elementContainer)
			: base(interactivityClient, itemComponentName, itemName, interactivityDimensions, targetAxis, elementContainer) {
		}
		public override void ProcessMouseClick(IList<AxisPointTuple> axisPointTuples) {
			// Only the first tuple is used, so callers must pass at least one.
			SetSingleMasterFilter(axisPointTuples[0]);
		}
		public override void ProcessMouseDoubleClick(AxisPointTuple axisPointTuple) {
			// A double-click behaves the same as a single click here.
			SetSingleMasterFilter(axisPointTuple);
		}
		public override void OnDataLoaded(MultiDimensionalData mDData) {
			// base.OnDataLoaded is not called. Only the default single filter is applied, unlike
			// the drill-down variant.
			SetDefaultSingleMasterFilter(mDData);
		}
		public override void SetMasterFilter(IList<AxisPointTuple> axisPointTuples) {
			SetSingleMasterFilter(axisPointTuples[0]);
		}
		public override IList GetActualDimensionValues(AxisPoint axisPoint) {
			return axisPoint == null ? null : axisPoint.RootPath.Select(ap => ap.UniqueValue).ToArray();
		}
		public override string GetActualDimensionId() {
			return LastInteractivityDimensionId;
		}
		/// <summary>
		/// Same reset-to-default logic as the drill-down variant. There is no change when there is
		/// no default or when it already matches the current values.
		/// </summary>
		public override void ClearMasterFilter() {
			var dfo = GetDefaultMasterFilterValues(InteractivityClient.MultiDimensionalData);
			if (dfo != null) {
				var newFilterValues = new List<object[]> { ConvertTupleToArray(dfo) };
				if (!ItemState.MasterFilterValues.IsMasterFilterValuesEquals(newFilterValues)) {
					ClearMasterFilterValues();
					SetMasterFilterValues(newFilterValues);
				}
			}
		}
		protected override IEnumerable<DashboardDataRow> GetDefaultSelection(IEnumerable<DashboardDataRow> filterValues) {
			// Returns the first row only, or an empty array when there are no rows, so at most one
			// default value is selected.
			return filterValues.Count() > 0 ? new DashboardDataRow[1] { filterValues.ToArray()[0] } : new DashboardDataRow[0];
		}
	}
}
