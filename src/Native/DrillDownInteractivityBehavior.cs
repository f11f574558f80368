using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// Drill-down without master filtering: a click or a double-click drills into the value, and
	/// nothing is ever filtered, so no default value is requested.
	/// </summary>
	public class DrillDownInteractivityBehavior : InteractivityBehavior {
		public override bool IsDrillUpButtonVisible { get { return true; } }
		protected override bool IsDrillDownEnabled { get { return true; } }
		protected override bool ShouldRequestMasterFilterDefaultValues { get { return false; } }
		public DrillDownInteractivityBehavior(IInteractivityClient interactivityClient, string itemComponentName, string itemName, IList<Dimension> interactivityDimensions, string[] targetAxis, IElementContainer elementContainer)
			: base(interactivityClient, itemComponentName, itemName, interactivityDimensions, targetAxis, elementContainer) {
		}
		/// <summary>
		/// Drills into the first tuple; an empty list drills nowhere.
		/// </summary>
		public override void ProcessMouseClick(IList<AxisPointTuple> axisPointTuples) {
			DrillDown(axisPointTuples.FirstOrDefault(), true);
		}
		public override void ProcessMouseDoubleClick(AxisPointTuple axisPointTuple) {
			DrillDown(axisPointTuple, true);
		}
		public override string GetActualDimensionId() {
			return CurrentDrillDownDimension.UniqueId;
		}
		public override IList GetActualDimensionValues(AxisPoint axisPoint) {
			return axisPoint == null ? null : new object[] { axisPoint.UniqueValue };
		}
	}
}
