using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.Printing;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// What a viewer asks of an item's interactivity, whichever controller serves it.
	/// </summary>
	public abstract class InteractivityControllerBase {
		const string NoDimensionsMessage = "This controller has no interactivity dimensions.";
		const string NoDrillDownMessage = "This controller does not drill down.";
		const string NoMasterFilterMessage = "This controller does not set a master filter.";
		readonly DashboardItemMasterFilterMode masterFilterMode;
		readonly IInteractivityClient interactivityClient;

		public event EventHandler<DrillDownPerformedEventArgs> DrillDownPerformed;
		public event EventHandler<MasterFilterValuesEventArgs> MasterFilterSet;
		public event EventHandler<MasterFilterClearedEventArgs> MasterFilterCleared;
		public event EventHandler<MasterFilterDefaultValueBackCompatibilityEventArgs> SingleFilterDefaultValue;
		public event EventHandler<MasterFilterDefaultValuesEventArgs> MasterFilterDefaultValues;

		protected InteractivityControllerBase(DashboardItemMasterFilterMode masterFilterMode, IInteractivityClient interactivityClient) {
			this.masterFilterMode = masterFilterMode;
			this.interactivityClient = interactivityClient;
		}
		protected IInteractivityClient InteractivityClient { get { return interactivityClient; } }
		/// <summary>
		/// The data item whose interactivity this is; null for a controller of visual selection.
		/// </summary>
		protected virtual DataDashboardItem DashboardItem { get { return null; } }
		public abstract DashboardItemState ItemState { get; set; }
		public virtual DashboardItemMasterFilterMode MasterFilterMode { get { return masterFilterMode; } }
		public abstract bool IsClearMasterFilterButtonVisible { get; }
		public abstract bool IsSelectElementButtonVisible { get; }
		public abstract bool IsClearMasterFilterButtonEnabled { get; }
		public abstract bool IsInteractivityEnabled { get; }
		public abstract bool CanClearMasterFilter { get; }
		public virtual bool IsMultiSelectButtonVisible { get { return false; } }
		public virtual bool IsDrillUpButtonVisible { get { return false; } }
		public virtual bool IsDrillUpButtonEnabled { get { return false; } }
		public virtual bool IsHighlightEnabled { get { return false; } }
		public virtual bool IsMultiSelectMode { get { return false; } }
		public virtual bool CanPerformDrillDown { get { return false; } }
		public virtual bool CanPerformDrillUp { get { return false; } }
		public virtual bool CanSetMasterFilter { get { return false; } }

		/// <summary>
		/// The rows of values as a data set with one column per selection dimension of the item,
		/// named by the dimension's display name.
		/// </summary>
		public static DashboardDataSet CreateSelectionDataSet(DataDashboardItem dashboardItem, List<object[]> values) {
			DashboardDataSetInternal data = new DashboardDataSetInternal(dashboardItem.SelectionDimensionList.Select(d => d.DisplayName).ToArray());
			foreach(object[] row in values)
				data.AddRow(new DashboardDataRowInternal(data, row));
			return new DashboardDataSet(data);
		}
		/// <summary>
		/// True when a row is not found in the data. Each row holds the root path of a point on each
		/// axis, axis after axis, every axis but the last taking as many values as it has
		/// dimensions. The rows are left as they are.
		/// </summary>
		public static bool ValidateMasterFilterValues(string[] axisNames, List<object[]> values, MultiDimensionalData mDData) {
			IList<(DataAxis Axis, int Depth)> axes = axisNames.Select(name => (mDData.Axes[name], mDData.Axes[name].Dimensions.Count)).ToList();
			return values.Any(row => Helper.FindTuple(mDData, axes, row) == null);
		}
		/// <summary>
		/// Removes the tuples whose point on one of the axes is not found in the data, and returns
		/// true when it removed any. A single selection then keeps only its first tuple.
		/// </summary>
		public static bool ValidateMasterFilterValues(string[] axisNames, List<AxisPointTuple> tuples, MultiDimensionalData mDData, bool isSingleSelection) {
			int removed = tuples.RemoveAll(tuple => axisNames.Any(name => {
				AxisPoint point = tuple.GetAxisPoint(name);
				return point == null || Helper.FindPoint(mDData.Axes[name], point.RootPath.Select(p => p.UniqueValue).ToList()) == null;
			}));
			if(isSingleSelection && tuples.Count > 1)
				tuples.RemoveRange(1, tuples.Count - 1);
			return removed > 0;
		}

		public virtual Dictionary<string, IList> GetDrillDownState() {
			return new Dictionary<string, IList>();
		}
		public virtual string GetActualDimensionId() {
			throw new NotSupportedException(NoDimensionsMessage);
		}
		public virtual IList GetActualDimensionValues(AxisPoint axisPoint) {
			throw new NotSupportedException(NoDimensionsMessage);
		}
		public abstract void ProcessMouseClick(IList<AxisPointTuple> axisPointTuples);
		public abstract void ProcessMouseDoubleClick(AxisPointTuple axisPointTuple);
		/// <summary>
		/// Clears the values through ClearMasterFilterValues; a controller adds its notifications.
		/// </summary>
		public virtual void ClearMasterFilter() {
			ClearMasterFilterValues();
		}
		/// <summary>
		/// The base holds no values: each controller clears its own state or selection, after this
		/// call if it makes one.
		/// </summary>
		public virtual void ClearMasterFilterValues() {
		}
		public abstract List<AxisPointTuple> GetCurrentMasterFilterValues();
		public virtual AxisPointTuple GetCurrentDrillDownValues() {
			return null;
		}
		public virtual void DrillUp() {
			throw new NotSupportedException(NoDrillDownMessage);
		}
		public virtual void DrillDown(AxisPointTuple axisPointTuple) {
			throw new NotSupportedException(NoDrillDownMessage);
		}
		public virtual void SetMasterFilter(IList<AxisPointTuple> axisPointTuples) {
			throw new NotSupportedException(NoMasterFilterMessage);
		}
		public abstract void SelectElement(string elementName);
		public abstract void SelectElement(int elementIndex);
		public virtual void MultiSelect() {
			throw new NotSupportedException(NoMasterFilterMessage);
		}
		/// <summary>
		/// Shows the client its current selection again on the new data.
		/// </summary>
		public virtual void OnDataLoaded(MultiDimensionalData mDData) {
			interactivityClient.SetSelection(GetCurrentMasterFilterValues());
		}
		/// <summary>
		/// Without master filtering the selection filters no other item, so the list is empty.
		/// </summary>
		public virtual IList<DimensionFilterValues> GetMasterFilterValues() {
			return new List<DimensionFilterValues>();
		}
		/// <summary>
		/// Takes over the other controller's item state.
		/// </summary>
		public virtual void Assign(InteractivityControllerBase controller) {
			ItemState.Assign(controller.ItemState);
		}
		public virtual IDrillDownParameters GetDrillDownParameters() {
			return null;
		}
		protected virtual void FillDrillDownFilterValues(List<DimensionFilterValues> filterValues, List<object> drillDownValues) {
			throw new NotSupportedException(NoDrillDownMessage);
		}
		protected void RaiseDrillDownPerformed(object sender, DrillDownPerformedEventArgs e) {
			DrillDownPerformed?.Invoke(this, e);
		}
		protected void RaiseMasterFilterSet(MasterFilterValuesEventArgs e) {
			MasterFilterSet?.Invoke(this, e);
		}
		protected void RaiseMasterFilterCleared(object sender, MasterFilterClearedEventArgs e) {
			MasterFilterCleared?.Invoke(this, e);
		}
		protected void RaiseSingleFilterDefaultValue(object sender, MasterFilterDefaultValueBackCompatibilityEventArgs e) {
			SingleFilterDefaultValue?.Invoke(this, e);
		}
		protected void RaiseMasterFilterDefaultValues(object sender, MasterFilterDefaultValuesEventArgs e) {
			MasterFilterDefaultValues?.Invoke(this, e);
		}
	}
}
