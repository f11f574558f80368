using System;
using System.Collections;
using System.Collections.Generic;
using DevExpress.DashboardCommon.Printing;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// What a viewer asks of an item's interactivity, whichever controller serves it.
	/// </summary>
	public abstract class InteractivityControllerBase {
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
		protected virtual DataDashboardItem DashboardItem { get { return null; } }
		public abstract DashboardItemState ItemState { get; set; }
		public virtual DashboardItemMasterFilterMode MasterFilterMode { get { return masterFilterMode; } }
		public virtual bool IsMultiSelectButtonVisible { get { return false; } }
		public virtual bool IsClearMasterFilterButtonVisible { get { return false; } }
		public virtual bool IsDrillUpButtonVisible { get { return false; } }
		public virtual bool IsSelectElementButtonVisible { get { return false; } }
		public virtual bool IsClearMasterFilterButtonEnabled { get { return false; } }
		public virtual bool IsDrillUpButtonEnabled { get { return false; } }
		public virtual bool IsInteractivityEnabled { get { return false; } }
		public virtual bool IsHighlightEnabled { get { return false; } }
		public virtual bool IsMultiSelectMode { get { return false; } }
		public virtual bool CanPerformDrillDown { get { return false; } }
		public virtual bool CanPerformDrillUp { get { return false; } }
		public virtual bool CanSetMasterFilter { get { return false; } }
		public virtual bool CanClearMasterFilter { get { return false; } }

		public static DashboardDataSet CreateSelectionDataSet(DataDashboardItem dashboardItem, List<object[]> values) {
			throw new NotImplementedException();
		}
		public static bool ValidateMasterFilterValues(string[] axisNames, List<object[]> values, MultiDimensionalData mDData) {
			throw new NotImplementedException();
		}
		public static bool ValidateMasterFilterValues(string[] axisNames, List<AxisPointTuple> tuples, MultiDimensionalData mDData, bool isSingleSelection) {
			throw new NotImplementedException();
		}

		public virtual Dictionary<string, IList> GetDrillDownState() {
			return new Dictionary<string, IList>();
		}
		public virtual string GetActualDimensionId() {
			throw new NotImplementedException();
		}
		public virtual IList GetActualDimensionValues(AxisPoint axisPoint) {
			throw new NotImplementedException();
		}
		public abstract void ProcessMouseClick(IList<AxisPointTuple> axisPointTuples);
		public abstract void ProcessMouseDoubleClick(AxisPointTuple axisPointTuple);
		public virtual void ClearMasterFilter() {
			ClearMasterFilterValues();
		}
		public virtual void ClearMasterFilterValues() {
			throw new NotImplementedException();
		}
		public abstract List<AxisPointTuple> GetCurrentMasterFilterValues();
		public virtual AxisPointTuple GetCurrentDrillDownValues() {
			return null;
		}
		public virtual void DrillUp() {
			throw new NotImplementedException();
		}
		public virtual void DrillDown(AxisPointTuple axisPointTuple) {
			throw new NotImplementedException();
		}
		public virtual void SetMasterFilter(IList<AxisPointTuple> axisPointTuples) {
			throw new NotImplementedException();
		}
		public abstract void SelectElement(string elementName);
		public abstract void SelectElement(int elementIndex);
		public virtual void MultiSelect() {
			throw new NotImplementedException();
		}
		public virtual void OnDataLoaded(MultiDimensionalData mDData) {
			throw new NotImplementedException();
		}
		public virtual IList<DimensionFilterValues> GetMasterFilterValues() {
			throw new NotImplementedException();
		}
		public virtual void Assign(InteractivityControllerBase controller) {
			throw new NotImplementedException();
		}
		public virtual IDrillDownParameters GetDrillDownParameters() {
			return null;
		}
		protected virtual void FillDrillDownFilterValues(List<DimensionFilterValues> filterValues, List<object> drillDownValues) {
			throw new NotImplementedException();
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
