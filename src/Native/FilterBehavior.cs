/*
 * Master-filter behavior for filter element items, built on the neutral behavior. The
 * clear-master-filter button is always hidden and disabled, and the default selection is every
 * value of the dimensions. Handlers of FilterElementDefaultValues can supply default filter values
 * before the base processing runs. After the master filter values are set, the selection is pushed
 * to the interactivity client. An empty selection is stored as a single excluding-all marker, so
 * "nothing selected" stays distinct from a null state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.DataProcessing;
using DevExpress.DashboardCommon.Native.DashboardRestfulService;
using DevExpress.DashboardCommon.ViewerData;
using DevExpress.DashboardCommon.Viewer;
using DevExpress.DataAccess.Sql;

namespace DevExpress.DashboardCommon.Native {
	public class FilterBehavior : NeutralFilterBehavior {
		public event EventHandler<MasterFilterDefaultValueBackCompatibilityEventArgs> FilterElementDefaultValues;
		readonly string itemComponentName;
		public override bool IsClearMasterFilterButtonEnabled { get { return false; } }
		public override bool IsClearMasterFilterButtonVisible { get { return false; } }
		public override bool CanClearMasterFilter {
			get {
				var mfValues = ItemState.MasterFilterValues;
				// The excluding-all marker counts as one entry, so an item with nothing selected
				// can still be cleared.
				return IsValid && mfValues != null && mfValues.Count > 0;
			}
		}
		readonly string itemName;
		public override bool ShowAllValue {
			get {
				return ActualShowAllValue;
			}
		}
		public FilterBehavior(IInteractivityClient interactivityClient, FilterElementDashboardItem dashboardItem)
			: base(interactivityClient, dashboardItem) {
			this.itemComponentName = dashboardItem.ComponentName;
			this.itemName = dashboardItem.Name;
		}
		protected override IEnumerable<DashboardDataRow> RaiseMasterFilterDefaultValues(DashboardDataSet availableSelection, IEnumerable<ISelectionRow> initialSelected, IEnumerable<DashboardDataRow> filterValues) {
			var args = new MasterFilterDefaultValueBackCompatibilityEventArgs()
			{
				FilterElementArgs = new FilterElementDefaultValuesEventArgs(itemName, itemComponentName, availableSelection, initialSelected),
			};
			if(FilterElementDefaultValues != null)
				FilterElementDefaultValues(this, args);
			// The incoming filterValues argument is replaced by whatever the handlers left in the
			// event args.
			filterValues = args.FilterElementArgs.FilterValues;
			return base.RaiseMasterFilterDefaultValues(availableSelection, initialSelected, filterValues);
		}
		protected override IEnumerable<ISelectionRow> GetInitialSelection(MultiDimensionalData mDData, IEnumerable<string> dimensionIds) {
			// The dimension ids are passed as both arguments, which gives every value of those
			// dimensions as the initial selection.
			return ValuesSetHelper.AsSelectionRows(Helper.GetAllSelectionValues(mDData, dimensionIds, dimensionIds));
		}
		protected override void SetMasterFilterValues(MultiDimensionalData mDData, string[] interactivityAxis, IEnumerable<AxisPointTuple> tuples, List<object[]> mfValues) {
			// The arguments are ignored. The client simply receives the current
			// MasterFilterValues.
			this.InteractivityClient.SetSelection(MasterFilterValues);
		}
		protected override void SetDefaultMasterFilterValues(MultiDimensionalData mDData, string[] interactivityAxis, IEnumerable<AxisPointTuple> tuples) {
			// Defaults apply only when nothing is selected yet. A null state selects all tuples,
			// while an existing state gets the excluding-all marker.
			if(MasterFilterValues.Count == 0) {
				if(ItemState.MasterFilterValues == null) {
					SetFilterValues(tuples.ToArray());
				}
				else
					SetFilterValues(/*excluding all*/);
			}
			this.InteractivityClient.SetSelection(MasterFilterValues);
		}
		protected override void SetFilterValues(params AxisPointTuple[] axisPointTuples) {
			// Each call discards the previous list. Calling with no tuples gives a list holding
			// exactly one excluding-all marker.
			ItemState.MasterFilterValues = new List<object[]>();
			if(axisPointTuples.Length == 0) {
				ItemState.MasterFilterValues.Add(new FilterElementExcludingAllFilter[] { new FilterElementExcludingAllFilter() });
				return;
			}
			ItemState.MasterFilterValues.AddRange(GetValues(axisPointTuples));
		}
	}
}
