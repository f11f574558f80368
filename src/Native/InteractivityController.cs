/*
 * Chooses one interactivity behavior for a data dashboard item and exposes it through the
 * InteractivityControllerBase surface. The item's master-filter mode and drill-down flag decide
 * which of six behavior classes is built. The constructor subscribes to the behavior's drill-down,
 * master-filter and default-value events so that the base class re-raises them. Most members pass
 * straight through to the behavior. A few combine flags: the clear-master-filter button needs
 * interactivity enabled, and drilling in either direction needs the drill-up button visible. The
 * behavior is built once and kept for the controller's lifetime, so Assign copies state into it
 * rather than replacing it.
 */
namespace DevExpress.DashboardCommon.Native {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using DevExpress.DashboardCommon.ViewerData;
	using DevExpress.DashboardCommon.Printing;
	public class InteractivityController : InteractivityControllerBase {
		readonly InteractivityBehavior interactivityBehavior;
		/// <summary>
		/// Held whole for the behavior, but here only its first entry is read, as the dictionary
		/// key in GetDrillDownState.
		/// </summary>
		readonly string[] targetAxis;
		readonly IList<Dimension> interactivityDimensions;
		readonly DataDashboardItem dashboardItem;
		public InteractivityBehavior InteractivityBehavior { get { return interactivityBehavior; } }
		/// <summary>
		/// The state lives on the behavior, so setting it here replaces the master-filter and
		/// drill-down values the behavior works from.
		/// </summary>
		public override DashboardItemState ItemState { get {return interactivityBehavior.ItemState;} set { interactivityBehavior.ItemState = value;} } 
		public override bool IsMultiSelectButtonVisible { get { return interactivityBehavior.IsMultiSelectButtonVisible; } }
		/// <summary>
		/// Both flags must hold, so NonInteractivityBehavior, whose IsInteractivityEnabled is
		/// false, keeps this button hidden whatever the other flag says.
		/// </summary>
		public override bool IsClearMasterFilterButtonVisible { get { return interactivityBehavior.IsClearMasterFilterButtonVisible && interactivityBehavior.IsInteractivityEnabled; } }
		public override bool IsDrillUpButtonVisible { get { return interactivityBehavior.IsDrillUpButtonVisible; } }
		public override bool IsSelectElementButtonVisible { get { return interactivityBehavior.IsSelectElementButtonVisible; } }
		public override bool IsClearMasterFilterButtonEnabled { get { return interactivityBehavior.IsClearMasterFilterButtonEnabled; } }
		public override bool IsDrillUpButtonEnabled { get { return interactivityBehavior.IsDrillUpButtonEnabled; } }
		public override bool IsInteractivityEnabled { get { return interactivityBehavior.IsInteractivityEnabled; } }
		public override bool IsMultiSelectMode { get { return interactivityBehavior.IsMultiSelectMode; } }
		/// <summary>
		/// Drilling down and up are both gated on IsDrillUpButtonVisible.
		/// SingleMasterFilterInteractivityBehavior returns false there, so it reports no drilling
		/// even if its own CanPerformDrillDown is true.
		/// </summary>
		public override bool CanPerformDrillDown { get { return IsDrillUpButtonVisible && interactivityBehavior.CanPerformDrillDown; } }
		public override bool CanPerformDrillUp { get { return IsDrillUpButtonVisible && interactivityBehavior.CanPerformDrillUp; } }
		public override bool CanSetMasterFilter { get { return interactivityBehavior.IsSetMasterFilterEnabled; } }
		public override bool CanClearMasterFilter { get { return interactivityBehavior.CanClearMasterFilter; } }
		protected override DataDashboardItem DashboardItem { get { return dashboardItem; } }
		/// <summary>
		/// The base constructor runs first and sets up InteractivityClient, which
		/// CreateInteractivityBehavior reads. The handlers can only be attached once the behavior
		/// exists.
		/// </summary>
		public InteractivityController(string[] targetAxis, IInteractivityClient interactivityClient, DataDashboardItem dataDashboardItem)
			:base(dataDashboardItem.MasterFilterMode, interactivityClient){
			this.dashboardItem = dataDashboardItem;
			this.interactivityDimensions = dataDashboardItem.SelectionDimensionList;
			this.targetAxis = targetAxis;
			interactivityBehavior = CreateInteractivityBehavior(targetAxis, dataDashboardItem);
			interactivityBehavior.DrillDownPerformed += RaiseDrillDownPerformed;
			// This event goes through OnMasterFilterSet, which drops the sender, because
			// RaiseMasterFilterSet is called with the arguments alone. The other events are wired
			// straight to their raise methods.
			interactivityBehavior.MasterFilterSet += OnMasterFilterSet;
			interactivityBehavior.MasterFilterCleared += RaiseMasterFilterCleared;
			interactivityBehavior.SingleFilterDefaultValue += RaiseSingleFilterDefaultValue;
			interactivityBehavior.MasterFilterDefaultValues += RaiseMasterFilterDefaultValues;
		}
		/// <summary>
		/// Maps mode × drill-down to a class. For example, Multiple with drill-down enabled gives
		/// MultipleMasterFilterDrillDownInteractivityBehavior. Any mode other than Single or
		/// Multiple falls to the default branch, which gives DrillDownInteractivityBehavior or
		/// NonInteractivityBehavior.
		/// </summary>
		InteractivityBehavior CreateInteractivityBehavior(string[] targetAxis, DataDashboardItem dataDashboardItem) {
			string itemComponentName = dataDashboardItem.ComponentName;
			string itemName = dataDashboardItem.Name;
			bool isDrillDownEnabled = dataDashboardItem.IsDrillDownEnabled;
			IElementContainer elementContainer = dataDashboardItem.ElementContainer;
			IList<Dimension> interactivityDimensions = dataDashboardItem.SelectionDimensionList;
			switch (dataDashboardItem.MasterFilterMode) {
				case DashboardItemMasterFilterMode.Single:
					return isDrillDownEnabled ? new SingleMasterFilterDrillDownInteractivityBehavior(InteractivityClient, itemComponentName, itemName,
						interactivityDimensions, targetAxis, elementContainer) : new SingleMasterFilterInteractivityBehavior(InteractivityClient, itemComponentName, itemName,
						interactivityDimensions, targetAxis, elementContainer);
				case DashboardItemMasterFilterMode.Multiple:
					return isDrillDownEnabled ? new MultipleMasterFilterDrillDownInteractivityBehavior(InteractivityClient, itemComponentName, itemName,
						interactivityDimensions, targetAxis, elementContainer) : new MultipleMasterFilterInteractivityBehavior(InteractivityClient, itemComponentName, itemName,
						interactivityDimensions, targetAxis, elementContainer);
				default:
					return isDrillDownEnabled ? new DrillDownInteractivityBehavior(InteractivityClient, itemComponentName, itemName, interactivityDimensions,
						targetAxis, elementContainer) : new NonInteractivityBehavior(InteractivityClient, itemComponentName, itemName,
						interactivityDimensions, targetAxis, elementContainer);
			}
		}
		/// <summary>
		/// Returns at most one entry, keyed by targetAxis[0]. For example, drill-down values [a, b]
		/// with targetAxis ["X"] give {"X": [a, b]}. Null or empty values give an empty dictionary.
		/// The values are copied into a new list, so later changes to ItemState do not alter the
		/// result.
		/// </summary>
		public override Dictionary<string, IList> GetDrillDownState() {
			Dictionary<string, IList> result = new Dictionary<string, IList>();
			IList<object> drillDownValues = this.ItemState.DrillDownValues;
			if (drillDownValues != null && drillDownValues.Count > 0)
				result.Add(targetAxis[0], new List<object>(drillDownValues));
			return result;
		}
		public override string GetActualDimensionId() {
			return interactivityBehavior.GetActualDimensionId();
		}
		public override IList GetActualDimensionValues(AxisPoint axisPoint) {
			return interactivityBehavior.GetActualDimensionValues(axisPoint);
		}
		public override void ProcessMouseClick(IList<AxisPointTuple> axisPointTuples) {
			interactivityBehavior.ProcessMouseClick(axisPointTuples);
		}
		public override void ProcessMouseDoubleClick(AxisPointTuple axisPointTuple) {
			interactivityBehavior.ProcessMouseDoubleClick(axisPointTuple);
		}
		/// <summary>
		/// After the base class clears, the client is told through InteractivityPerformed with
		/// fixed flag values.
		/// </summary>
		public override void ClearMasterFilter() {
			base.ClearMasterFilter();
			InteractivityClient.RaiseInteractivityPerformed(new InteractivityPerformedEventArgs(false, true, true, false));
		}
		/// <summary>
		/// The base values are cleared first, then the behavior's own ClearMasterFilter runs. In
		/// both single-filter behaviors that call re-applies the default value instead of leaving
		/// the filter empty.
		/// </summary>
		public override void ClearMasterFilterValues() {
			base.ClearMasterFilterValues();
			interactivityBehavior.ClearMasterFilter();
		}
		public override List<AxisPointTuple> GetCurrentMasterFilterValues() {
			return interactivityBehavior.GetCurrentMasterFilterTuples();
		}
		public override AxisPointTuple GetCurrentDrillDownValues() {
			return interactivityBehavior.CurrentDrillDownValues;
		}
		public override void DrillUp() {
			interactivityBehavior.DrillUp();
		}
		public override void DrillDown(AxisPointTuple tuple) {
			interactivityBehavior.DrillDown(tuple, true);
		}
		public override void SetMasterFilter(IList<AxisPointTuple> tuples) {
			interactivityBehavior.SetMasterFilter(tuples);
		}
		public override void SelectElement(string elementName) {
			interactivityBehavior.SelectElement(elementName);
		}
		public override void SelectElement(int elementIndex) {
			interactivityBehavior.SelectElement(elementIndex);
		}
		public override void MultiSelect() {
			interactivityBehavior.MultiSelect();
		}
		public override void OnDataLoaded(MultiDimensionalData mDData) {
			interactivityBehavior.OnDataLoaded(mDData);
		}
		public override IList<DimensionFilterValues> GetMasterFilterValues() {
			return interactivityBehavior.GetMasterFilterValues();
		}
		/// <summary>
		/// The argument is cast to InteractivityController, so passing another
		/// InteractivityControllerBase subclass throws InvalidCastException. Behavior state is
		/// copied after the base state.
		/// </summary>
		public override void Assign(InteractivityControllerBase controller){
			base.Assign(controller);
			interactivityBehavior.Assign(((InteractivityController)controller).interactivityBehavior);
		}
		public override IDrillDownParameters GetDrillDownParameters() {
			return interactivityBehavior.GetDrillDownParameters();
		}
		protected override void FillDrillDownFilterValues(List<DimensionFilterValues> filterValues, List<object> drillDownValues) {
			interactivityBehavior.FillDrillDownFilterValues(filterValues, drillDownValues);
		}
		void OnMasterFilterSet(object sender, MasterFilterValuesEventArgs args) {
			RaiseMasterFilterSet(args);
		}
	}
}
