/*
 * Handles several master-filter values on an item that also drills down. A click sets the filter
 * and a double-click drills a level deeper. Filtering works on the current drill level only: the
 * dimension id comes from CurrentDrillDownDimension, GetActualDimensionValues returns just the
 * point's own value, and GetRowValue keeps only the last element of a row. When drill-down filter
 * values are cleared, the last remaining drill tuple becomes the default master filter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.ViewerData;
namespace DevExpress.DashboardCommon.Native {
	public class MultipleMasterFilterDrillDownInteractivityBehavior : InteractivityBehavior {
		public override bool IsMultiSelectButtonVisible { get { return true; } }
		public override bool IsClearMasterFilterButtonVisible { get { return true; } }
		public override bool IsDrillUpButtonVisible { get { return true; } }
		public override bool IsSetMasterFilterEnabled { get { return true; } }
		/// <summary>
		/// Clearing is possible as soon as at least one filter value exists.
		/// </summary>
		public override bool CanClearMasterFilter { get { return ItemState.MasterFilterValues.Count > 0; } }
		protected override bool IsDrillDownEnabled { get { return true; } }
		protected override bool IsDrillDownMasterFilterAffectsItems { get { return true; } }
		public MultipleMasterFilterDrillDownInteractivityBehavior(IInteractivityClient interactivityClient, string itemComponentName, string itemName, IList<Dimension> interactivityDimensions, string[] targetAxis, IElementContainer elementContainer)
			: base(interactivityClient, itemComponentName, itemName, interactivityDimensions, targetAxis, elementContainer) {
		}
		public override void ProcessMouseClick(IList<AxisPointTuple> axisPointTuples) {
			// Clicks pass false as the second argument, while SetMasterFilter passes true. The
			// non-drill-down multiple behavior passes true for both.
			SetMultipleMasterFilter(axisPointTuples, false);
		}
		public override void ProcessMouseDoubleClick(AxisPointTuple axisPointTuple) {
			DrillDown(axisPointTuple, true);
		}
		public override void SetMasterFilter(IList<AxisPointTuple> axisPointTuples) {
			SetMultipleMasterFilter(axisPointTuples, true);
		}
		public override string GetActualDimensionId() {
			return CurrentDrillDownDimension.UniqueId;
		}
		public override IList GetActualDimensionValues(AxisPoint axisPoint) {
			return axisPoint == null ? null : new object[] { axisPoint.UniqueValue };
		}
		/// <summary>
		/// After the base clears, the last tuple still in the list, if any, is set as the default
		/// master filter. An empty list leaves the filter unchanged.
		/// </summary>
		protected override void ClearDrillDownFilterValues(List<AxisPointTuple> drillDownValues) {
			base.ClearDrillDownFilterValues(drillDownValues);
			AxisPointTuple lastTuple = drillDownValues.LastOrDefault();
			if (lastTuple != null)
				SetDefaultMasterFilterValue(lastTuple);
		}
		/// <summary>
		/// Keeps only the last element. For example, [a, b, c] gives [c]. An empty array gives
		/// Skip(-1), which skips nothing and returns an empty array.
		/// </summary>
		protected override object[] GetRowValue(object[] value) {
			return value.Skip(value.Length - 1).ToArray();
		}
	}
}
