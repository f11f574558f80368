/*
 * Keeps exactly one master-filter value on an item that drills down. A click and SetMasterFilter
 * use only the first tuple, and a double-click drills down. After data loads, a default single
 * filter is applied. Clearing never empties the filter: ClearMasterFilter resets it to the default
 * selection, which GetDefaultSelection limits to the first row. As in the multiple drill-down
 * variant, only the current level's value is used.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.ViewerData;
namespace DevExpress.DashboardCommon.Native {
	public class SingleMasterFilterDrillDownInteractivityBehavior : InteractivityBehavior {
		public override bool IsClearMasterFilterButtonVisible { get { return false; } }
		public override bool IsClearMasterFilterButtonEnabled { get { return false; } }
		public override bool IsMultiSelectButtonVisible { get { return false; } }
		public override bool IsDrillUpButtonVisible { get { return true; } }
		public override bool IsSetMasterFilterEnabled { get { return true; } }
		/// <summary>
		/// Clearing is possible only when exactly one value is set, matching the single-selection
		/// rule.
		/// </summary>
		public override bool CanClearMasterFilter { get { return ItemState.MasterFilterValues.Count == 1; } }
		protected override bool IsDrillDownEnabled { get { return true; } }
		protected override bool IsDrillDownMasterFilterAffectsItems { get { return true; } }
		protected override bool ShouldRequestSingleFilterDefaultValues { get { return true; } }
		public SingleMasterFilterDrillDownInteractivityBehavior(IInteractivityClient interactivityClient, string itemComponentName, string itemName, IList<Dimension> interactivityDimensions, string[] targetAxis, IElementContainer elementContainer)
			: base(interactivityClient, itemComponentName, itemName, interactivityDimensions, targetAxis, elementContainer) {
		}
		public override void ProcessMouseClick(IList<AxisPointTuple> axisPointTuples) {
			// Only the first tuple is used, so callers must pass at least one.
			SetSingleMasterFilter(axisPointTuples[0]);
		}
		public override void ProcessMouseDoubleClick(AxisPointTuple axisPointTuple) {
			DrillDown(axisPointTuple, true);
		}
		public override void OnDataLoaded(MultiDimensionalData mDData) {
			// The base data-load handling runs before the default filter is set. The
			// non-drill-down single variant skips the base call.
			base.OnDataLoaded(mDData);
			SetDefaultSingleMasterFilter(mDData);
		}
		public override void SetMasterFilter(IList<AxisPointTuple> axisPointTuples) {
			SetSingleMasterFilter(axisPointTuples[0]);
		}
		public override string GetActualDimensionId() {
			return CurrentDrillDownDimension.UniqueId;
		}
		public override IList GetActualDimensionValues(AxisPoint axisPoint) {
			return axisPoint == null ? null : new object[] { axisPoint.UniqueValue };
		}
		/// <summary>
		/// Same as the multiple drill-down variant: the last remaining drill tuple, if any, becomes
		/// the default master filter.
		/// </summary>
		protected override void ClearDrillDownFilterValues(List<AxisPointTuple> drillDownValues) {
			base.ClearDrillDownFilterValues(drillDownValues);
			AxisPointTuple lastTuple = drillDownValues.LastOrDefault();
			if (lastTuple != null)
				SetDefaultMasterFilterValue(lastTuple);
		}
		/// <summary>
		/// Resets the filter to the default tuple taken from the client's current data, rather than
		/// emptying it. A null default leaves the filter as it is. If the current values already
		/// equal the default, nothing is cleared or set. Otherwise, for example current [[x]] and
		/// default [[y]], the values are cleared and then [[y]] is set.
		/// </summary>
		public override void ClearMasterFilter() {
			var dfo = GetDefaultMasterFilterValues(InteractivityClient.MultiDimensionalData);
			if (dfo != null) {
				var newFilterValues =  new List<object[]> { ConvertTupleToArray(dfo) };
				if (!ItemState.MasterFilterValues.IsMasterFilterValuesEquals(newFilterValues)) {
					ClearMasterFilterValues();
					SetMasterFilterValues(newFilterValues);
				}
			}
		}
		protected override IEnumerable<DashboardDataRow> GetDefaultSelection(IEnumerable<DashboardDataRow> filterValues) {
			// Narrows the candidate rows to the first one. For example, three rows give an array
			// holding only the first, and no rows give an empty array.
			return filterValues.Count() > 0 ? new DashboardDataRow[1] { filterValues.ToArray()[0] } : new DashboardDataRow[0];
		}
		/// <summary>
		/// Keeps only the last element of the row, the value at the current drill level. [a, b]
		/// gives [b].
		/// </summary>
		protected override object[] GetRowValue(object[] value) {
			return value.Skip(value.Length - 1).ToArray();
		}
	}
}
