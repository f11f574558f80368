using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Native {
	public class DrillDownInteractivityBehavior : InteractivityBehavior {
		public DrillDownInteractivityBehavior(IInteractivityClient interactivityClient, string itemComponentName, string itemName, IList<Dimension> interactivityDimensions, string[] targetAxis, IElementContainer elementContainer)
			: base(interactivityClient, itemComponentName, itemName, interactivityDimensions, targetAxis, elementContainer) {
		}
		public override void ProcessMouseClick(IList<AxisPointTuple> axisPointTuples) {
			throw new NotImplementedException();
		}
		public override void ProcessMouseDoubleClick(AxisPointTuple axisPointTuple) {
			throw new NotImplementedException();
		}
		public override string GetActualDimensionId() {
			throw new NotImplementedException();
		}
		public override IList GetActualDimensionValues(AxisPoint axisPoint) {
			throw new NotImplementedException();
		}
	}
}
