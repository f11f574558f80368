/*
 * Tracks a dashboard item's interactivity state (master filter rows, drill-down path and selected
 * element layer) and turns user actions into state changes, client selection updates and events.
 * Subclasses switch master filtering, drill-down and the buttons on or off through virtual flags
 * and supply mouse handling. The rows and stored drill values live in DashboardItemState, next to
 * a local list of drill-down tuples and a drill-down level that are kept in step with it. Most
 * changes end with SetClientSelection, which converts the stored rows to tuples and pushes them to
 * the interactivity client. When the client has clusters, the state stores individual points while
 * the client sees cluster coordinates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.DashboardCommon.Printing;
using DevExpress.DashboardCommon.Viewer;
using DevExpress.DashboardCommon.ViewerData;
using DevExpress.Utils.KeyboardHandler;

namespace DevExpress.DashboardCommon.Native {
	public abstract class InteractivityBehavior : IDrillDownParameters {
		/// <summary>
		/// Linear search using Equals that returns the index of the first equal tuple, or -1, so
		/// DrillDown can ignore a tuple already on the path.
		/// </summary>
		static int Contains(IList<AxisPointTuple> tupleList, AxisPointTuple tuple) {
			for(int i = 0; i < tupleList.Count; i++) {
				if(tupleList[i].Equals(tuple)) return i;
			}
			return -1;
		}
		readonly string itemName;
		readonly IList<string> elementNames;
		/// <summary>
		/// Holds the tuple for each drilled level in order: index i matches
		/// itemState.DrillDownValues[i] and interactivityDimensions[i]. It is rebuilt from the
		/// stored values on each data load when drill-down is enabled.
		/// </summary>
		readonly List<AxisPointTuple> drillDownValues = new List<AxisPointTuple>();
		readonly IInteractivityClient interactivityClient;
		readonly IList<Dimension> interactivityDimensions;
		readonly string[] interactivityAxis;
		/// <summary>
		/// Replaced as a whole through the ItemState setter, which also resets or recomputes
		/// drillDownLevel.
		/// </summary>
		DashboardItemState itemState;
		bool allowMultiSelect;
		/// <summary>
		/// Counts the levels drilled into, with 0 meaning the top dimension. CanPerformDrillDown
		/// stops growth below interactivityDimensions.Count - 1, so the level can index the
		/// dimension list in CurrentDrillDownDimension.
		/// </summary>
		int drillDownLevel;

		public event EventHandler<DrillDownPerformedEventArgs> DrillDownPerformed;
		public event EventHandler<MasterFilterValuesEventArgs> MasterFilterSet;
		public event EventHandler<MasterFilterClearedEventArgs> MasterFilterCleared;
		public event EventHandler<MasterFilterDefaultValueBackCompatibilityEventArgs> SingleFilterDefaultValue;
		public event EventHandler<MasterFilterDefaultValuesEventArgs> MasterFilterDefaultValues;
		protected void RaiseDrillDownPerformed(DrillDownPerformedEventArgs args) {
			if(DrillDownPerformed != null) {
				DrillDownPerformed(this, args);
			}
		}
		/// <summary>
		/// Both master filter events are suppressed when the subclass does not enable master
		/// filtering, even if handlers are attached.
		/// </summary>
		protected void RaiseMasterFilterSet(MasterFilterValuesEventArgs args) {
			if(IsSetMasterFilterEnabled && MasterFilterSet != null) {
				MasterFilterSet(this, args);
			}
		}
		protected void RaiseMasterFilterCleared(MasterFilterClearedEventArgs args) {
			if(IsSetMasterFilterEnabled && MasterFilterCleared != null) {
				MasterFilterCleared(this, args);
			}
		}
		protected void RaiseSingleFilterDefaultValue(MasterFilterDefaultValueBackCompatibilityEventArgs args) {
			if(SingleFilterDefaultValue != null) {
				SingleFilterDefaultValue(this, args);
			}
		}
		protected void RaiseMasterFilterDefaultValues(MasterFilterDefaultValuesEventArgs args) {
			if(MasterFilterDefaultValues != null) {
				MasterFilterDefaultValues(this, args);
			}
		}

		/// <summary>
		/// targetAxis lists the axes whose points make up a filter row, and its first entry is also
		/// used to rebuild drill-down tuples. Without an element container, elementNames stays null
		/// and the button stays hidden.
		/// </summary>
		protected InteractivityBehavior(IInteractivityClient interactivityClient, string itemComponentName, string itemName, IList<Dimension> interactivityDimensions, string[] targetAxis, IElementContainer elementContainer) {
			this.itemName = itemName;
			this.interactivityClient = interactivityClient;
			this.itemState = new DashboardItemState(itemComponentName);
			this.interactivityDimensions = interactivityDimensions;
			this.interactivityAxis = targetAxis;
			if(elementContainer != null) {
				this.elementNames = elementContainer.ElementNames;
				// A negative selected index from the container falls back to layer 0.
				this.itemState.SelectedLayerIndex = elementContainer.SelectedElementIndex >= 0 ? elementContainer.SelectedElementIndex : 0;
				this.IsSelectElementButtonVisible = elementContainer.ElementSelectionEnabled;
			}
		}
		/// <summary>
		/// Drill-down tuples are rebuilt first so CurrentDrillDownValues matches the new data.
		/// Defaults are then applied to an empty state, and the client selection finally reflects
		/// the resulting rows.
		/// </summary>
		public virtual void OnDataLoaded(MultiDimensionalData mDData) {
			if(IsDrillDownEnabled) {
				// Reads the client's current data rather than the mDData argument.
				IEnumerable<AxisPointTuple> tupleList = Helper.ConvertToTuples(itemState.DrillDownValues, InteractivityClient.MultiDimensionalData, interactivityAxis[0]);
				drillDownValues.Clear();
				drillDownValues.AddRange(tupleList);
			}
			RaiseDefaultValuesEvents(mDData);
			SetClientSelection();
		}

		/// <summary>
		/// Records whether anything was selected before clearing, so MasterFilterCleared is raised
		/// only on a real change. The client selection is refreshed either way.
		/// </summary>
		public virtual void ClearMasterFilter() {
			bool raiseEvent = ItemState.MasterFilterValues.Count > 0;
			ClearMasterFilterValues();
			if(raiseEvent) {
				RaiseMasterFilterCleared(new MasterFilterClearedEventArgs(ItemState.ItemName));
			}
			SetClientSelection();
		}
		/// <summary>
		/// At level 2 with stored values [A, B], index 1 is removed, leaving [A] and level 1. The
		/// tuple list is trimmed only if it reaches that index, because it can be shorter than the
		/// stored values before data has loaded.
		/// </summary>
		public void DrillUp() {
			if(this.CanPerformDrillUp) {
				// By default this clears the master filter, so a selection made at the deeper
				// level does not survive going up.
				ClearDrillDownFilterValues(drillDownValues);
				int drillDownIndex = drillDownLevel - 1;
				if(drillDownValues.Count > drillDownIndex) drillDownValues.RemoveAt(drillDownIndex);
				itemState.DrillDownValues.RemoveAt(drillDownIndex);
				drillDownLevel = drillDownIndex;
				RaiseInteractivityPerformed(true, IsDrillDownMasterFilterAffectsItems, true, false);
				// The data set is built after the level drops, so its column names cover only the
				// remaining levels.
				RaiseDrillDownPerformed(new DrillDownPerformedEventArgs(itemState.DrillDownValues, GetDrillActionValues(itemState.DrillDownValues, false), true, true));
			}
		}
		public virtual void SetMasterFilter(IList<AxisPointTuple> axisPointTuples) {
		}
		/// <summary>
		/// Flips the mode on every call instead of setting a given value.
		/// </summary>
		public void MultiSelect() {
			allowMultiSelect = !allowMultiSelect;
		}
		public void SelectElement(string elementName) {
			// An unknown name gives -1, which is passed on unchanged as the layer index.
			SelectElement(elementNames.IndexOf(elementName));
		}
		public void SelectElement(int elementIndex) {
			itemState.SelectedLayerIndex = elementIndex;
			RaiseInteractivityPerformed(true, false, true, false);
		}
		/// <summary>
		/// Hands the drill-down level and the enablement flags to the item state, which shapes the
		/// stored rows into per-dimension filter values.
		/// </summary>
		public IList<DimensionFilterValues> GetMasterFilterValues() {
			return itemState.GetMasterFilterValues(interactivityDimensions, interactivityClient, IsDrillDownEnabled, drillDownLevel, IsSetMasterFilterEnabled);
		}
		/// <summary>
		/// On a clustered map each stored row is replaced by the latitude/longitude of the first
		/// cluster holding a point that matches on both of its first two values. Each cluster is
		/// added once, so three rows inside one cluster yield one coordinate pair. Without clusters
		/// the stored rows are returned as they are.
		/// </summary>
		List<object[]> GetCurrentMasterFilterValues() {
			// null marks the case without clusters, as distinct from an empty result list, and the
			// method then falls back to the stored rows.
			List<object[]> masterFilterValues = null;
			if(InteractivityClient.ClustersContent != null) {
				HashSet<ClusterDto> raisedClusters = new HashSet<ClusterDto>();
				masterFilterValues = new List<object[]>();
				foreach(object[] filterRow in ItemState.MasterFilterValues) {
					ClusterDto clusterContent = InteractivityClient.ClustersContent.FirstOrDefault(content =>
						ValuesSetHelper.AsSelectionRows(content.Points).Any(point => object.Equals(point[0], filterRow[0]) && object.Equals(point[1], filterRow[1])));
					if(clusterContent != null && !raisedClusters.Contains(clusterContent)) {
						raisedClusters.Add(clusterContent);
						masterFilterValues.Add(new object[] { clusterContent.Cluster.Latitude, clusterContent.Cluster.Longitude });
					}
				}
			}
			return masterFilterValues ?? ItemState.MasterFilterValues;
		}
		/// <summary>
		/// Converts the current rows (cluster coordinates on a clustered map) into tuples of the
		/// client's data, using the drill-down path and the interactivity dimension ids in order.
		/// </summary>
		public List<AxisPointTuple> GetCurrentMasterFilterTuples() {
			return Helper.ConvertToTuples(GetCurrentMasterFilterValues(), ItemState.DrillDownValues, InteractivityClient.MultiDimensionalData, interactivityDimensions.Select(d => d.UniqueId).ToArray()).ToList();
		}
		/// <summary>
		/// Copies drill-down and selection state from another behavior, refilling this object's own
		/// tuple list instead of taking the other list.
		/// </summary>
		public void Assign(InteractivityBehavior interactivityBehavior) {
			itemState.Assign(interactivityBehavior.itemState);
			this.drillDownLevel = interactivityBehavior.drillDownLevel;
			this.drillDownValues.Clear();
			this.drillDownValues.AddRange(interactivityBehavior.drillDownValues);
			this.allowMultiSelect = interactivityBehavior.IsMultiSelectMode;
		}
		public IDrillDownParameters GetDrillDownParameters() {
			return this;
		}
		/// <summary>
		/// Wraps the drill-down path as a single row so it goes through the same conversion as a
		/// master filter row.
		/// </summary>
		public void FillDrillDownFilterValues(List<DimensionFilterValues> filterValues, List<object> drillDownValues) {
			InteractivityExtensions.FillMasterFilterValues(new List<object[]>() { drillDownValues.ToArray() }, interactivityClient, interactivityDimensions, filterValues);
		}

		#region DrillDown

		/// <summary>
		/// With three dimensions, drill-down is allowed from levels 0 and 1 only, because level 2
		/// already shows the last dimension.
		/// </summary>
		protected internal bool CanPerformDrillDown {
			get { return this.drillDownLevel < interactivityDimensions.Count - 1; }
		}
		protected internal bool CanPerformDrillUp {
			get { return this.drillDownLevel > 0; }
		}

		#endregion

		#region Properties

		public virtual bool IsMultiSelectButtonVisible {
			get {
				return false;
			}
		}
		public virtual bool IsClearMasterFilterButtonVisible {
			get {
				return false;
			}
		}
		public virtual bool IsDrillUpButtonVisible {
			get {
				return false;
			}
		}
		public bool IsSelectElementButtonVisible { get; private set; }
		public virtual bool IsClearMasterFilterButtonEnabled {
			get {
				return (itemState.MasterFilterValues != null) && (itemState.MasterFilterValues.Count > 0);
			}
		}
		/// <summary>
		/// Depends on the stored drill-down values rather than drillDownLevel, so it is true
		/// whenever the state holds a path.
		/// </summary>
		public virtual bool IsDrillUpButtonEnabled {
			get {
				return itemState.DrillDownValues != null && itemState.DrillDownValues.Count > 0;
			}
		}
		public virtual bool IsInteractivityEnabled {
			get {
				return interactivityDimensions.Count > 0;
			}
		}
		public bool IsMultiSelectMode {
			get {
				return allowMultiSelect;
			}
		}
		/// <summary>
		/// Returns null when drill-down is off, at the top level, or when fewer tuples are known
		/// than the level needs. Otherwise it returns the tuple for the deepest drilled level.
		/// </summary>
		public AxisPointTuple CurrentDrillDownValues {
			get {
				if (!IsDrillDownEnabled || this.drillDownLevel <= 0 || drillDownValues.Count < this.drillDownLevel)
					return null;
				return drillDownValues[this.drillDownLevel - 1];
			}
		}
		public virtual bool IsSetMasterFilterEnabled {
			get {
				return false;
			}
		}
		public virtual bool CanClearMasterFilter {
			get {
				return false;
			}
		}
		public DashboardItemState ItemState {
			get {
				return itemState;
			}
			// An empty state resets the drill path and clears the client selection. Otherwise the
			// level is recovered from the length of the stored path, so two stored values give
			// level 2, and the tuple list is left for OnDataLoaded to rebuild.
			set {
				itemState = value;
				if(itemState.IsEmpty()) {
					drillDownLevel = 0;
					drillDownValues.Clear();
					SetClientSelection();
				} else {
					drillDownLevel = itemState.DrillDownValues?.Count ?? 0;
				}
			}
		}

		protected virtual bool IsDrillDownEnabled {
			get {
				return false;
			}
		}
		protected virtual bool IsDrillDownMasterFilterAffectsItems {
			get {
				return false;
			}
		}
		/// <summary>
		/// The level indexes the dimension list directly, so at level 1 the second dimension is
		/// current.
		/// </summary>
		protected Dimension CurrentDrillDownDimension {
			get {
				if(!IsDrillDownEnabled || interactivityDimensions.Count <= 0)
					return null;
				return interactivityDimensions[this.drillDownLevel];
			}
		}
		protected string LastInteractivityDimensionId {
			get {
				if(interactivityDimensions.Count <= 0)
					return null;
				return interactivityDimensions.Last().UniqueId;
			}
		}
		protected int DrillDownLevel {
			get {
				return this.drillDownLevel;
			}
		}
		protected IInteractivityClient InteractivityClient {
			get {
				return interactivityClient;
			}
		}

		#endregion

		protected virtual IEnumerable<DashboardDataRow> GetDefaultSelection(IEnumerable<DashboardDataRow> filterValues) {
			return new DashboardDataRow[0];
		}
		/// <summary>
		/// Runs only on the client's first load with an empty state. It builds a data set of every
		/// value combination of the relevant dimensions, using only the current drill dimension
		/// when drilling and all interactivity dimensions otherwise, and lets handlers pick the
		/// default rows.
		/// </summary>
		protected virtual void RaiseDefaultValuesEvents(MultiDimensionalData mDData) {
			if(this.InteractivityClient.IsFirstLoad && itemState.IsEmpty()) {
				IEnumerable<Dimension> dimensions = IsDrillDownEnabled && CurrentDrillDownDimension != null ? new[] { CurrentDrillDownDimension } : interactivityDimensions;
				string[] dataMembers = dimensions.Select(d => d.UniqueId).ToArray();
				string[] dimensionNames = dimensions.Select(d => d.DisplayName).ToArray();
				var rows = new DashboardDataSetInternal(dimensionNames);
				IValuesSet values = Helper.GetAllSelectionValues(mDData, dataMembers, dataMembers);
				foreach(var item in ValuesSetHelper.AsSelectionRows(values)) {
					rows.AddRow(new DashboardDataRowInternal(rows, item.ToList()));
				}
				var dataSet = new DashboardDataSet(rows);
				var defaultSelection = GetDefaultSelection(dataSet);
				// The back-compatibility event offers the first row as the default. Whatever the
				// handler leaves in FilterValue replaces the subclass default and is passed into
				// the next event.
				if(ShouldRequestSingleFilterDefaultValues) {
					var e = new MasterFilterDefaultValueBackCompatibilityEventArgs() {
						SingleFilterArgs = new SingleFilterDefaultValueEventArgs(itemState.ItemName, dataSet, dataSet.Count() > 0 ? dataSet.ToArray()[0] : null)
					};
					RaiseSingleFilterDefaultValue(e);
					defaultSelection = e.SingleFilterArgs.FilterValue;
				}
				if(ShouldRequestMasterFilterDefaultValues) {
					var e = new MasterFilterDefaultValuesEventArgs(itemName, itemState.ItemName, dataSet, defaultSelection);
					RaiseMasterFilterDefaultValues(e);
					defaultSelection = e.FilterValues;
				}
				// A handler that sets null yields an empty selection.
				var defaultArray = (defaultSelection != null) ? defaultSelection.ToArray() : new DashboardDataRow[0];
				// Writes straight to the state without raising events or updating the client
				// selection, so callers refresh the selection afterwards.
				SetMFToState(ConvertToStateValues(defaultArray));
			}
		}
		protected virtual bool ShouldRequestSingleFilterDefaultValues {
			get {
				return false;
			}
		}
		protected virtual bool ShouldRequestMasterFilterDefaultValues {
			get {
				return true;
			}
		}
		void SetMFToState(IEnumerable<object[]> values) {
			itemState.MasterFilterValues = values.ToList();
		}
		/// <summary>
		/// Lazily copies each row's cells into an array and lets GetRowValue reshape it. It runs
		/// when SetMFToState calls ToList.
		/// </summary>
		IEnumerable<object[]> ConvertToStateValues(DashboardDataRow[] rows) {
			foreach(DashboardDataRow item in rows) {
				var value = new object[item.Length];
				for(int i = 0; i < item.Length; i++) {
					value[i] = item[i];
				}
				yield return GetRowValue(value);
			}
		}
		protected virtual IList<AxisPointTuple> ValidateSelection(IList<AxisPointTuple> tuples) {
			return tuples;
		}
		/// <summary>
		/// Defaults chosen by handlers take priority. Only if they leave the state empty is the
		/// first available axis point used.
		/// </summary>
		protected void SetDefaultSingleMasterFilter(MultiDimensionalData mDData) {
			RaiseDefaultValuesEvents(mDData);
			if(itemState.MasterFilterValues.Count > 0) {
				SetClientSelection();
				return;
			}
			AxisPointTuple tuple = GetDefaultMasterFilterValues(mDData);
			if(tuple != null) SetDefaultMasterFilterValue(tuple);
		}
		/// <summary>
		/// With drill-down, the result uses the first point of the current drill dimension.
		/// Otherwise each target axis contributes the first point of the innermost interactivity
		/// dimension on it. Returns null when no point is found.
		/// </summary>
		protected AxisPointTuple GetDefaultMasterFilterValues(MultiDimensionalData mDData) {
			if(interactivityDimensions.Count > 0 && interactivityAxis.Length > 0) {
				List<AxisPoint> axisPoints = new List<AxisPoint>();
				if(IsDrillDownEnabled) {
					ReadOnlyCollection<AxisPoint> dimensionParts = mDData.GetAxisPointsByDimensionId(CurrentDrillDownDimension.UniqueId);
					if(dimensionParts.Count > 0) axisPoints.Add(dimensionParts[0]);
				} else {
					List<string> interactivityDataMembers = interactivityDimensions.Select(d => d.UniqueId).ToList();
					foreach(string axis in interactivityAxis) {
						// Each target axis must carry at least one interactivity dimension, since
						// Last with a predicate throws when nothing matches.
						string itemId = mDData.GetDimensions(axis).Last(d => interactivityDataMembers.Contains(d.ID)).ID;
						AxisPoint axisPoint = mDData.GetAxisPointsByDimensionId(itemId).FirstOrDefault();
						if(axisPoint != null) axisPoints.Add(axisPoint);
					}
				}
				if(axisPoints.Count > 0) {
					return mDData.CreateTuple(axisPoints);
				}
			}
			return null;
		}

		/// <summary>
		/// Compares against the stored rows first, so repeated clicks on the same point raise no
		/// events.
		/// </summary>
		protected void SetSingleMasterFilter(AxisPointTuple axisPointTuple) {
			var masterFilterValues = new List<object[]>() { ConvertTupleToArray(axisPointTuple) };
			if(!itemState.MasterFilterValues.IsMasterFilterValuesEquals(masterFilterValues)) {
				UpdateMasterFilterState(masterFilterValues);
				SetClientSelection();
				PerformMasterFilter(false);
			}
		}
		protected void SetDefaultMasterFilterValue(AxisPointTuple axisPointTuple) {
			SetMasterFilterValues(new List<object[]>() { ConvertTupleToArray(axisPointTuple) });
		}
		protected void SetMasterFilterValues(List<object[]> masterFilterValues) {
			UpdateMasterFilterState(masterFilterValues);
			SetClientSelection();
		}
		/// <summary>
		/// Toggles each tuple: a row that DataEquals a stored one is removed, and any other row is
		/// appended. Stored [A] with tuples [A, B] leaves [B]. The current values are read again on
		/// each pass, so each toggle sees the result of the previous one, and on clustered maps
		/// UpdateMasterFilterState expands cluster coordinates back into points.
		/// </summary>
		void SetMasterFilterValues(IList<AxisPointTuple> axisPointTuples) {
			foreach(AxisPointTuple axisPointTuple in axisPointTuples) {
				List<object[]> masterFilterValues = GetCurrentMasterFilterValues();
				object[] filterValue = ConvertTupleToArray(axisPointTuple);
				int index = -1;
				for(int i = 0; i < masterFilterValues.Count; i++) {
					if(Helper.DataEquals(masterFilterValues[i], filterValue)) {
						index = i;
						break;
					}
				}
				if(index == -1) {
					masterFilterValues.Add(filterValue);
				} else {
					masterFilterValues.RemoveAt(index);
				}
				UpdateMasterFilterState(masterFilterValues);
			}
			SetClientSelection();
		}
		protected virtual object[] GetRowValue(object[] value) {
			return value;
		}
		/// <summary>
		/// Builds the row by taking, for each target axis in order, the UniqueValue of every point
		/// on that axis point's RootPath, then passing the result through GetRowValue.
		/// </summary>
		protected object[] ConvertTupleToArray(AxisPointTuple tuple) {
			return GetRowValue(interactivityAxis.SelectMany(axisName => tuple.GetAxisPoint(axisName).RootPath.Select(p => p.UniqueValue)).ToArray());
		}
		/// <summary>
		/// Does nothing when the new rows already match the stored ones. Stored rows are cleared
		/// first, replacing the selection instead of toggling it, when more than one tuple is
		/// passed or when neither multi-select mode nor Ctrl or Shift is active. The tuples are
		/// then toggled in.
		/// </summary>
		protected void SetMultipleMasterFilter(IList<AxisPointTuple> axisPointTuples, bool forceUpdate = true) {
			if(axisPointTuples.Count > 0) {
				// Null tuples are skipped in the comparison and in the toggle step.
				var tuples = axisPointTuples.Where(t => t != null).ToList();
				var masterFilterValues = tuples.Select(t => ConvertTupleToArray(t)).ToList();
				if(!itemState.MasterFilterValues.IsMasterFilterValuesEquals(masterFilterValues)) {
					if(!allowMultiSelect && !KeyboardHandler.IsControlPressed && !KeyboardHandler.IsShiftPressed || axisPointTuples.Count > 1) {
						itemState.MasterFilterValues.Clear();
					}
					SetMasterFilterValues(tuples);
					PerformMasterFilter(forceUpdate);
				}
			}
		}

		/// <summary>
		/// Ignores null tuples, tuples already on the path and calls made at the deepest level.
		/// Drilling clears any master filter first, because that selection belonged to the previous
		/// level.
		/// </summary>
		public void DrillDown(AxisPointTuple axisPointTuple, bool forceUpdate = true) {
			if(this.CanPerformDrillDown && axisPointTuple != null) {
				int toDrill = Contains(drillDownValues, axisPointTuple);
				if(toDrill == -1) {
					if(itemState.MasterFilterValues.Count > 0) {
						ClearMasterFilterValues();
						SetClientSelection();
					}
					if(IsSetMasterFilterEnabled) {
						List<object[]> masterFilterValues = new List<object[]>();
						// Only the first axis point's value is reported, which matches the value
						// stored for the drill path.
						masterFilterValues.Add(new object[] { axisPointTuple.AxisPoints[0].UniqueValue });
						RaiseMasterFilterSet(new MasterFilterValuesEventArgs(masterFilterValues));
					}
					drillDownValues.Add(axisPointTuple);
					// The level, the tuple list and the stored values grow together so they stay
					// aligned.
					drillDownLevel++;
					itemState.DrillDownValues.Add(axisPointTuple.AxisPoints[0].UniqueValue);
					RaiseInteractivityPerformed(true, IsDrillDownMasterFilterAffectsItems, forceUpdate, false);
					RaiseDrillDownPerformed(new DrillDownPerformedEventArgs(itemState.DrillDownValues, GetDrillActionValues(itemState.DrillDownValues, true), false, true));
				}
			}
		}
		/// <summary>
		/// Builds a one-row data set whose columns are the display names of the drilled dimensions.
		/// Returns null when the path is empty, as after drilling up to the top level.
		/// </summary>
		DashboardDataSet GetDrillActionValues(List<object> values, bool drillDown) {
			if(values != null && values.Count > 0) {
				string[] dimensionNames = interactivityDimensions.Select(dim => dim.DisplayName).Take(drillDownLevel).ToArray();
				var rows = new DashboardDataSetInternal(dimensionNames);
				rows.AddRow(new DashboardDataRowInternal(rows, values));
				return new DashboardDataSet(rows);
			}
			return null;
		}
		void SetClientSelection() {
			var tuples = GetCurrentMasterFilterTuples();
			interactivityClient.SetSelection(tuples);
		}
		/// <summary>
		/// On a clustered map each incoming row is a latitude/longitude pair, which is replaced by
		/// every point of the cluster at exactly those coordinates; this reverses
		/// GetCurrentMasterFilterValues. The first two cells are cast to double, so such rows must
		/// hold coordinates.
		/// </summary>
		void UpdateMasterFilterState(List<object[]> masterFilterValues) {
			if(interactivityClient.ClustersContent != null) {
				var processValues = new List<object[]>();
				foreach(object[] masterFilterRow in masterFilterValues) {
					var clusterContent = interactivityClient.ClustersContent.FirstOrDefault(content =>
						content.Cluster.Latitude == (double)masterFilterRow[0] && content.Cluster.Longitude == (double)masterFilterRow[1]);
					processValues.AddRange(ValuesSetHelper.AsSelectionRows(clusterContent.Points).Select(row => row.AsEnumerable().ToArray()));
				}
				itemState.MasterFilterValues = processValues;
			} else {
				itemState.MasterFilterValues = masterFilterValues;
			}
		}
		protected void ClearMasterFilterValues() {
			itemState.MasterFilterValues.Clear();
		}
		protected virtual void ClearDrillDownFilterValues(List<AxisPointTuple> drillDownValues) {
			ClearMasterFilter();
		}
		/// <summary>
		/// The event carries the stored rows, which are points even on a clustered map.
		/// </summary>
		void PerformMasterFilter(bool forceUpdate) {
			RaiseInteractivityPerformed(false, true, forceUpdate, false);
			RaiseMasterFilterSet(new MasterFilterValuesEventArgs(ItemState.MasterFilterValues));
		}
		void RaiseInteractivityPerformed(bool selectMasterFilterItem, bool selectAffectedItems, bool forceUpdate, bool reloadData) {
			interactivityClient.RaiseInteractivityPerformed(new InteractivityPerformedEventArgs(selectMasterFilterItem, selectAffectedItems, forceUpdate, reloadData));
		}
		int? IDrillDownParameters.CurrentDrillDownLevel {
			get { return drillDownLevel; }
		}
		Dimension IDrillDownParameters.CurrentDrillDownDimension {
			get { return CurrentDrillDownDimension; }
		}
		/// <summary>
		/// Maps each drilled dimension, in order, to its stored value. Returns null when there is
		/// no current drill dimension.
		/// </summary>
		Dictionary<Dimension, object> IDrillDownParameters.Values {
			get {
				if(CurrentDrillDownDimension != null && itemState != null) {
					var result = new Dictionary<Dimension, object>();
					for(int i = 0; i < itemState.DrillDownValues.Count; i++) {
						result.Add(interactivityDimensions[i], itemState.DrillDownValues[i]);
					}
					return result;
				}
				return null;
			}
		}

		public abstract void ProcessMouseClick(IList<AxisPointTuple> axisPointTuples);
		public abstract void ProcessMouseDoubleClick(AxisPointTuple axisPointTuple);

		public abstract string GetActualDimensionId();
		public abstract IList GetActualDimensionValues(AxisPoint axisPoint);
	}
	/// <summary>
	/// Sent after a drill step, with the stored path, its one-row data set and whether the step
	/// went up.
	/// </summary>
	public class DrillDownPerformedEventArgs : EventArgs {
		public IEnumerable<object> DrillDownValues { get; }
		public DashboardDataSet DrillDownDataSet { get; }
		public bool IsDrillUp { get; }
		public bool RaiseEvent { get; }
		public DrillDownPerformedEventArgs(IEnumerable<object> drillDownValues, DashboardDataSet drillDownDataSet, bool isDrillUp, bool raiseEvent) {
			DrillDownValues = drillDownValues;
			DrillDownDataSet = drillDownDataSet;
			IsDrillUp = isDrillUp;
			RaiseEvent = raiseEvent;
		}
	}
	public class MasterFilterValuesEventArgs : EventArgs {
		public List<object[]> SelectedValues { get; }

		public MasterFilterValuesEventArgs(List<object[]> selectedValues) {
			SelectedValues = selectedValues;
		}
	}
}
