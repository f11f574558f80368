/*
 * Handles several master-filter values on an item without drill-down. A click, a double-click and
 * SetMasterFilter all call SetMultipleMasterFilter with true; a double-click wraps its single
 * tuple in a list. Values are resolved against LastInteractivityDimensionId using each point's
 * full root path.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.ViewerData;
namespace DevExpress.DashboardCommon.Native {
	public class MultipleMasterFilterInteractivityBehavior : InteractivityBehavior {
		public override bool IsMultiSelectButtonVisible { get { return true; } }
		public override bool IsClearMasterFilterButtonVisible { get { return true; } }
		public override bool IsSetMasterFilterEnabled { get { return true; } }
		/// <summary>
		/// Clearing is possible as soon as at least one filter value exists.
		/// </summary>
		public override bool CanClearMasterFilter { get { return ItemState.MasterFilterValues.Count > 0; } }
		public MultipleMasterFilterInteractivityBehavior(IInteractivityClient interactivityClient, string itemComponentName, string itemName, IList<Dimension> interactivityDimensions, string[] targetAxis, IElementContainer elementContainer)
			: base(interactivityClient, itemComponentName, itemName, interactivityDimensions, targetAxis, elementContainer) {
		}
		public override void ProcessMouseClick(IList<AxisPointTuple> axisPointTuples) {
			SetMultipleMasterFilter(axisPointTuples, true);
		}
		public override void ProcessMouseDoubleClick(AxisPointTuple axisPointTuple) {
			SetMultipleMasterFilter(new List<AxisPointTuple>{axisPointTuple}, true);
		}
		public override void SetMasterFilter(IList<AxisPointTuple> axisPointTuples) {
			SetMultipleMasterFilter(axisPointTuples, true);
		}
		public override string GetActualDimensionId() {
			return LastInteractivityDimensionId;
		}
		public override IList GetActualDimensionValues(AxisPoint axisPoint) {
			// Returns one unique value for each point on RootPath, where the drill-down variant
			// returns only the point's own value. A null point gives null.
			return axisPoint == null ? null : axisPoint.RootPath.Select(ap => ap.UniqueValue).ToArray();
		}
	}
}
