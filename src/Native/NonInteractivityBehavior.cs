/*
 * Serves items with no master filter and no drill-down. It reports interactivity as disabled,
 * ignores both click kinds, and suppresses the default-value events. Dimension id and values are
 * still resolved the way the plain multiple-filter behavior does it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.ViewerData;
namespace DevExpress.DashboardCommon.Native {
	public class NonInteractivityBehavior : InteractivityBehavior {
		public override bool IsInteractivityEnabled { get { return false; } }
		public NonInteractivityBehavior(IInteractivityClient interactivityClient, string itemComponentName, string itemName, IList<Dimension> interactivityDimensions, string[] targetAxis, IElementContainer elementContainer)
			: base(interactivityClient, itemComponentName, itemName, interactivityDimensions, targetAxis, elementContainer) {
		}
		/// <summary>
		/// Clicks do nothing, so the item's filter and drill state never change through the mouse.
		/// </summary>
		public override void ProcessMouseClick(IList<AxisPointTuple> axisPointTuples) {
		}
		public override void ProcessMouseDoubleClick(AxisPointTuple axisPointTuple) {
		}
		public override string GetActualDimensionId() {
			return LastInteractivityDimensionId;
		}
		public override IList GetActualDimensionValues(AxisPoint axisPoint) {
			return axisPoint == null ? null : axisPoint.RootPath.Select(ap => ap.UniqueValue).ToArray();
		}
		/// <summary>
		/// Left empty so that loading data never raises SingleFilterDefaultValue or
		/// MasterFilterDefaultValues for this item.
		/// </summary>
		protected override void RaiseDefaultValuesEvents(MultiDimensionalData mDData) {
		}
	}
}
