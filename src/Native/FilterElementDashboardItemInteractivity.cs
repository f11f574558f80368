/*
 * Tracks the master-filter selection of a filter element dashboard item and keeps an interactivity
 * client in step with it. Selections are stored in a DashboardItemState as one object[] of unique
 * values per selected axis point, and the MasterFilterValues property turns these back into
 * axis-point tuples against the client's current data. After each data load, OnDataLoaded runs. On
 * a first load with empty state, it proposes defaults and lets MasterFilterDefaultValues handlers
 * replace them. It then either validates the stored values or applies a default selection, and
 * pushes the result through SetSelection. User actions rewrite the stored values and raise
 * InteractivityPerformed, while the single-select variants override the default and validation
 * steps so that, without a show-all value, the first loaded point is picked when nothing is
 * stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Printing;
using DevExpress.DashboardCommon.ViewerData;
using System.Collections;

namespace DevExpress.DashboardCommon.Native {
    /// <summary>
    /// Base behaviour, in which nothing chosen leaves the stored list empty. Defaults, validation,
    /// initial selection and selection lookup are virtual steps that derived classes replace.
    /// </summary>
    public class NeutralFilterBehavior {
        readonly FilterElementDashboardItem dashboardItem;
        /// <summary>
        /// GetValues walks every name listed here, and OnDataLoaded reads the first one, so with
        /// one entry each tuple gets a single RootPath walk.
        /// </summary>
        readonly string[] interactivityAxis = new string[] { "Default" };
        /// <summary>
        /// Taken from SelectionDimensionList at construction. When it is null or empty, IsValid is
        /// false and OnDataLoaded does nothing.
        /// </summary>
        readonly IList<Dimension> interactivityDimensions;
        DashboardItemState itemState;
        /// <summary>
        /// Set only on the first-load path of OnDataLoaded. While it is null, GetOptimizedState
        /// returns the held state unchanged.
        /// </summary>
        IEnumerable<ISelectionRow> initialSelected;

        protected bool ActualShowAllValue { get; private set; }
        /// <summary>
        /// Rebuilt on every read from the stored raw values, the drill-down values and the client's
        /// current data. Each caller gets a new list, and editing that list does not change the
        /// store.
        /// </summary>
        protected List<AxisPointTuple> MasterFilterValues {
            get {
                return Helper.ConvertToTuples(
                   itemState.MasterFilterValues,
                   itemState.DrillDownValues,
                   InteractivityClient.MultiDimensionalData,
                    interactivityDimensions.Select(d => d.UniqueId).ToArray()
                  ).ToList();
            }
        }
        protected IInteractivityClient InteractivityClient { get; private set; }
        public DashboardItemState ItemState {
            get { return itemState; }
            set { itemState = value; }
        }
        /// <summary>
        /// Set from the result of ValidateMasterFilterValues and reset by ClearMasterFilterValues.
        /// GetSelection checks it before returning a single item.
        /// </summary>
        public bool MfContainsNotExistedItems { get; protected set; }
        public bool IsInteractivityEnabled { get { return IsValid; } }
        public bool CanSetMasterFilter { get { return IsValid; } }
        public virtual bool IsClearMasterFilterButtonVisible { get { return true; } }
        /// <summary>
        /// A null store counts as nothing stored, so the button is disabled until at least one
        /// value exists and a show-all value is present.
        /// </summary>
        public virtual bool IsClearMasterFilterButtonEnabled {
            get {
                return ActualShowAllValue && itemState.MasterFilterValues != null && itemState.MasterFilterValues.Count > 0;
            }
        }
        /// <summary>
        /// Same test as IsClearMasterFilterButtonEnabled with IsValid added, so an item without
        /// selection dimensions can never be cleared.
        /// </summary>
        public virtual bool CanClearMasterFilter {
            get {
                IList<object[]> masterFiltersValues = itemState.MasterFilterValues;
                return IsValid && ActualShowAllValue && masterFiltersValues != null && masterFiltersValues.Count > 0;
            }
        }
        public virtual bool ShowAllValue { get { return true; } }

        public bool IsValid {
            get { return interactivityDimensions != null && interactivityDimensions.Count > 0; }
        }

        public event EventHandler<MasterFilterDefaultValuesEventArgs> MasterFilterDefaultValues;

        /// <summary>
        /// ActualShowAllValue is read once here. The state starts with a null value list, which
        /// SetDefaultMasterFilterValues treats differently from an empty one.
        /// </summary>
        public NeutralFilterBehavior(IInteractivityClient interactivityClient, FilterElementDashboardItem dashboardItem) {
            InteractivityClient = interactivityClient;
            this.dashboardItem = dashboardItem;
            ActualShowAllValue = dashboardItem.ActualShowAllValue;
            interactivityDimensions = dashboardItem.SelectionDimensionList;
            itemState = new DashboardItemState(dashboardItem.ComponentName) {
                MasterFilterValues = null
            };
        }

        public void OnDataLoaded(MultiDimensionalData mDData) {
            if (IsValid) {
                // The Select is lazy, so the tuples are rebuilt each time the sequence is
                // enumerated.
                IEnumerable<AxisPointTuple> tuples = mDData.GetAxisPoints("Default").Select(p => new AxisPointTuple(p));

                // First-load defaults work in three steps. Every available point becomes a
                // candidate row, rows matching GetInitialSelection form the proposed default, and
                // handlers may replace that proposal before it is stored.
                if (InteractivityClient.IsFirstLoad && itemState.IsEmpty()) {
                    var masterFilterValues = GetValues(tuples);

                    DashboardDataSet availableSelection = InteractivityControllerBase.CreateSelectionDataSet(dashboardItem, masterFilterValues);
                    initialSelected = GetInitialSelection(mDData, interactivityDimensions.Select(d => d.UniqueId));

                    // Matching candidate rows against this set relies on the Equals and
                    // GetHashCode of ISelectionRow.
                    HashSet<ISelectionRow> initialSelection = new HashSet<ISelectionRow>(initialSelected);
                    IEnumerable<DashboardDataRow> defaultValues = availableSelection.Where(dataRow => initialSelection.Contains(dataRow.ToList().Cast<object>().AsSelectionRow()));

                    var setValues = RaiseMasterFilterDefaultValues(availableSelection, initialSelected, defaultValues);
                    // The rows returned by handlers are mapped back onto the Default axis of the
                    // newly loaded data.
                    IEnumerable<AxisPointTuple> tuplesForValuesToSet = Helper.ConvertToTuples(setValues, mDData, interactivityAxis[0]);

                    SetFilterValues(tuplesForValuesToSet.ToArray());
                }
                // This runs after the first-load block, so values it just stored are validated and
                // pushed to the client here. A state holding no values gets the default selection.
                if (!itemState.IsEmpty()) {
                    List<object[]> masterFilterValues = itemState.MasterFilterValues;
                    if(masterFilterValues != null && masterFilterValues.Count > 0) {
                        SetMasterFilterValues(mDData, interactivityAxis, tuples, masterFilterValues);
                        return;
                    }
                }
                SetDefaultMasterFilterValues(mDData, interactivityAxis, tuples);
            }
        }

        /// <summary>
        /// Replaces the stored values with the clicked tuples and raises InteractivityPerformed. It
        /// differs from SetMasterFilter only in passing forceUpdate as false.
        /// </summary>
        public void ProcessMouseClick(IList<AxisPointTuple> axisPointTuples) {
            SetFilterValues(axisPointTuples.ToArray());
            RaiseInteractivityPerformed(false, false);
        }
        /// <summary>
        /// Delegates to the held state's Assign instead of replacing the field, so the held object
        /// keeps its identity.
        /// </summary>
        public void Assign(DashboardItemState itemState) {
            this.itemState.Assign(itemState);
        }
        /// <summary>
        /// Stores an empty list rather than null, so the base SetDefaultMasterFilterValues keeps it
        /// as an explicit empty selection instead of resetting it.
        /// </summary>
        public void ClearMasterFilterValues() {
            if(MfContainsNotExistedItems)
                MfContainsNotExistedItems = false;
            SetFilterValues(new AxisPointTuple[] { });
            InteractivityClient.SetSelection(MasterFilterValues);
        }
        /// <summary>
        /// Clears the stored values through ClearMasterFilterValues, then notifies the viewer.
        /// </summary>
        public void ClearMasterFilter() {
            ClearMasterFilterValues();
            RaiseInteractivityPerformed(true, false);
        }
        /// <summary>
        /// Replaces the stored values and raises InteractivityPerformed with forceUpdate true. It
        /// does not call SetSelection itself.
        /// </summary>
        public void SetMasterFilter(IList<AxisPointTuple> tuples) {
            SetFilterValues(tuples.ToArray());
            RaiseInteractivityPerformed(true, false);
        }
        public List<AxisPointTuple> GetCurrentMasterFilterValues() {
            return MasterFilterValues;
        }

        /// <summary>
        /// Returns null, one FilterElementData or a list of them. With nothing stored, an unchecked
        /// call without a show-all value returns items[0], or an empty list if the not-existed flag
        /// is set. With values stored, a checked call returns every item whose unique value is
        /// stored, and an unchecked call returns the first such item unless the flag is set.
        /// Example: stored A and C, items A, B, C gives [A, C] when checked and A when unchecked.
        /// </summary>
        public virtual object GetSelection(bool isChecked, params FilterElementData[] items) {
            List<AxisPointTuple> masterFilterValues = MasterFilterValues;
            if (masterFilterValues.Count == 0) {
                if (!isChecked && !ActualShowAllValue && items.Length > 0) {
                    if (MfContainsNotExistedItems)
                        return ConvertToSelection(masterFilterValues, items);
                    return items[0];
                }
            } else {
                if (isChecked)
                    return ConvertToSelection(masterFilterValues, items);
                if (!MfContainsNotExistedItems) {
                    IList<FilterElementData> selection = ConvertToSelection(masterFilterValues, items);
                    if (selection.Count > 0)
                        return selection[0];
                }
            }
            return null;
        }
        /// <summary>
        /// Only delegates to the state when values are stored. A null or empty store yields a new
        /// empty list.
        /// </summary>
        public IList<DimensionFilterValues> GetMasterFilterValues() {
            if (itemState.MasterFilterValues != null && itemState.MasterFilterValues.Count > 0)
                return itemState.GetMasterFilterValues(interactivityDimensions, InteractivityClient, false, 0, true);
            return new List<DimensionFilterValues>();
        }
        /// <summary>
        /// Compares only the first axis point's UniqueValue of each tuple, using List.Contains. The
        /// result keeps the order of items, not of the stored values.
        /// </summary>
        protected IList<FilterElementData> ConvertToSelection(List<AxisPointTuple> masterFilterValues, params FilterElementData[] items) {
            List<object> mfUniqueValues = masterFilterValues.Select(mv => mv.AxisPoints[0].UniqueValue).ToList();
            List<FilterElementData> result = new List<FilterElementData>();
            foreach (var item in items) {
                if (mfUniqueValues.Contains(item.UniqueValue))
                    result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// Records the result of ValidateMasterFilterValues for the raw stored values, then pushes
        /// the converted values to the client without rewriting the store.
        /// </summary>
        protected virtual void SetMasterFilterValues(MultiDimensionalData mDData, string[] interactivityAxis, IEnumerable<AxisPointTuple> tuples, List<object[]> mfValues) {
            MfContainsNotExistedItems = InteractivityControllerBase.ValidateMasterFilterValues(interactivityAxis, mfValues, mDData);
            InteractivityClient.SetSelection(MasterFilterValues);
        }
        /// <summary>
        /// Only a null store becomes an empty list. An empty list already stored, for example by
        /// ClearMasterFilterValues, is kept as it is.
        /// </summary>
        protected virtual void SetDefaultMasterFilterValues(MultiDimensionalData mDData, string[] interactivityAxis, IEnumerable<AxisPointTuple> tuples) {
            if (itemState.MasterFilterValues == null)
                SetFilterValues(new AxisPointTuple[] { });
            InteractivityClient.SetSelection(MasterFilterValues);
        }
        /// <summary>
        /// The base has no initial selection, so on first load the proposed default rows are empty
        /// unless a handler supplies some.
        /// </summary>
        protected virtual IEnumerable<ISelectionRow> GetInitialSelection(MultiDimensionalData mDData, IEnumerable<string> dimensionIds) {
            return new ISelectionRow[] { };
        }
        /// <summary>
        /// With no subscribers, the proposed rows come back unchanged. A handler may assign
        /// e.FilterValues to replace them.
        /// </summary>
        protected virtual IEnumerable<DashboardDataRow> RaiseMasterFilterDefaultValues(DashboardDataSet availableSelection, IEnumerable<ISelectionRow> initialSelected, IEnumerable<DashboardDataRow> filterValues) {
            var e = new MasterFilterDefaultValuesEventArgs(dashboardItem.Name, dashboardItem.ComponentName, availableSelection, filterValues);
            MasterFilterDefaultValues?.Invoke(this, e);
            return e.FilterValues;
        }

        /// <summary>
        /// Always replaces the list object rather than appending to it, so a call with no tuples
        /// leaves an empty, non-null store.
        /// </summary>
        protected virtual void SetFilterValues(params AxisPointTuple[] axisPointTuples) {
            itemState.MasterFilterValues = new List<object[]>();
            if (axisPointTuples.Length > 0)
                itemState.MasterFilterValues.AddRange(GetValues(axisPointTuples));
        }
        /// <summary>
        /// Each tuple becomes one object[] holding, for each axis name, the UniqueValue of every
        /// point on its RootPath in that order. Example: a Default-axis RootPath with values X then
        /// Y yields {X, Y}.
        /// </summary>
        protected List<object[]> GetValues(IEnumerable<AxisPointTuple> axisPoints) {
            List<object[]> masterFilterValues = new List<object[]>();
            foreach (AxisPointTuple axisPointTuple in axisPoints) {
                List<object> values = new List<object>();
                foreach(string axis in interactivityAxis) {
                    foreach(AxisPoint axisPoint in axisPointTuple.GetAxisPoint(axis).RootPath) {
                        values.Add(axisPoint.UniqueValue);
                    }
                }
                masterFilterValues.Add(values.ToArray());
            }
            return masterFilterValues;
        }

        /// <summary>
        /// For this class selectMasterFilterItem is always false and selectAffectedItems always
        /// true. Every caller shown passes reloadData as false.
        /// </summary>
        void RaiseInteractivityPerformed(bool forceUpdate, bool reloadData) {
            InteractivityClient.RaiseInteractivityPerformed(new InteractivityPerformedEventArgs(false, true, forceUpdate, reloadData));
        }

        /// <summary>
        /// Returns a copy with an empty value list only when criteria optimization and
        /// ActualShowAllValue are on, the initial selection is at least as large as the stored
        /// values, and Helper.HashSetExcept(initialSelected, stored) is empty. Otherwise it returns
        /// the held state itself, not a copy.
        /// </summary>
        public DashboardItemState GetOptimizedState() {
            if(itemState != null && itemState.MasterFilterValues != null && initialSelected != null) {
                var masterFilterSelected = itemState.MasterFilterValues.Select(v => v.AsSelectionRow());

                if(dashboardItem.UseCriteriaOptimization && ActualShowAllValue && initialSelected.Count() >= masterFilterSelected.Count() && !Helper.HashSetExcept(initialSelected, masterFilterSelected).Any()) {
                    var smallState = new DashboardItemState(itemState.ItemName);
                    smallState.Assign(itemState);
                    smallState.MasterFilterValues = new List<object[]>();
                    return smallState;
                }
            }
            return itemState;
        }
    }
    /// <summary>
    /// Single-select variant whose ShowAllValue is always false. Its defaults still depend on
    /// ActualShowAllValue.
    /// </summary>
    public class SingleNeutralFilterBehavior : NeutralFilterBehavior {
        public override bool ShowAllValue { get { return false; } }
        public SingleNeutralFilterBehavior(IInteractivityClient interactivityClient, FilterElementDashboardItem dashboardItem)
            : base(interactivityClient, dashboardItem) {
        }
        /// <summary>
        /// Without a show-all value, the result is reduced to a one-element array holding the first
        /// row of the base result, or null when that result is empty.
        /// </summary>
        protected override IEnumerable<ISelectionRow> GetInitialSelection(MultiDimensionalData mDData, IEnumerable<string> dimensionIds) {
            IEnumerable<ISelectionRow> baseResult = base.GetInitialSelection(mDData, dimensionIds);
            if(!ActualShowAllValue)
                return new ISelectionRow[] { baseResult.FirstOrDefault() };
            return baseResult;
        }
        /// <summary>
        /// With show-all, the store is cleared to an empty list. Otherwise the stored values are
        /// validated with the last argument true and, if the converted list is non-empty, stored
        /// again. If that list is empty, the first loaded tuple is selected, or nothing when the
        /// data has no points.
        /// </summary>
        protected override void SetDefaultMasterFilterValues(MultiDimensionalData mDData, string[] interactivityAxis, IEnumerable<AxisPointTuple> tuples) {
            if(ActualShowAllValue) {
                SetFilterValues(new AxisPointTuple[] { });
                InteractivityClient.SetSelection(MasterFilterValues);
            } else {
                List<AxisPointTuple> masterFilterValues = MasterFilterValues;
                MfContainsNotExistedItems = InteractivityControllerBase.ValidateMasterFilterValues(interactivityAxis, masterFilterValues, mDData, true);
                if(masterFilterValues.Count > 0) {
                    SetFilterValues(masterFilterValues.ToArray());
                    InteractivityClient.SetSelection(masterFilterValues);
                } else {
                    AxisPointTuple firstTuple = tuples.FirstOrDefault();
                    if(firstTuple != null)
                        SetFilterValues(firstTuple);
                    else
                        SetFilterValues(new AxisPointTuple[] { });

                    InteractivityClient.SetSelection(MasterFilterValues);
                }
            }
        }
    }

    /// <summary>
    /// Single-select behaviour whose ShowAllValue follows ActualShowAllValue and which never allows
    /// clearing.
    /// </summary>
    public class SingleFilterBehavior : FilterBehavior {
        public override bool ShowAllValue { get { return ActualShowAllValue; } }
        public override bool CanClearMasterFilter { get { return false; } }

        public SingleFilterBehavior(IInteractivityClient interactivityClient, FilterElementDashboardItem dashboardItem)
            : base(interactivityClient, dashboardItem) {
        }
        protected override IEnumerable<ISelectionRow> GetInitialSelection(MultiDimensionalData mDData, IEnumerable<string> dimensionIds) {
            IEnumerable<ISelectionRow> baseResult = base.GetInitialSelection(mDData, dimensionIds);
            if (!ActualShowAllValue) 
                return new ISelectionRow[] { baseResult.FirstOrDefault() };
            return baseResult;
        }
        /// <summary>
        /// Runs when values are stored. Without show-all, it revalidates with the last argument
        /// false, unlike the default path, and falls back to the first tuple if conversion yields
        /// nothing. With show-all, the values are pushed as they are, without validation and
        /// without touching the not-existed flag.
        /// </summary>
        protected override void SetMasterFilterValues(MultiDimensionalData mDData, string[] interactivityAxis, IEnumerable<AxisPointTuple> tuples, List<object[]> mfValues) {
            if (!ActualShowAllValue) {
                List<AxisPointTuple> masterFilterValues = MasterFilterValues;
                MfContainsNotExistedItems = InteractivityControllerBase.ValidateMasterFilterValues(interactivityAxis, masterFilterValues, mDData, false);
                if (masterFilterValues.Count > 0) {
                    SetFilterValues(masterFilterValues.ToArray());
                    InteractivityClient.SetSelection(masterFilterValues);
                } else {
                    AxisPointTuple firstTuple = tuples.FirstOrDefault();
                    if (firstTuple != null)
                        SetFilterValues(firstTuple);
                    else
                        SetFilterValues(new AxisPointTuple[] { });

                    InteractivityClient.SetSelection(MasterFilterValues);
                }
            } else {
                InteractivityClient.SetSelection(MasterFilterValues);
            }
        }
        /// <summary>
        /// With show-all, this selects every loaded tuple, whereas SingleNeutralFilterBehavior
        /// clears to empty. The other branch matches that class.
        /// </summary>
        protected override void SetDefaultMasterFilterValues(MultiDimensionalData mDData, string[] interactivityAxis, IEnumerable<AxisPointTuple> tuples) {
            if (ActualShowAllValue) {
                SetFilterValues(tuples.ToArray());
                InteractivityClient.SetSelection(MasterFilterValues);
            } else {
                List<AxisPointTuple> masterFilterValues = MasterFilterValues;
                MfContainsNotExistedItems = InteractivityControllerBase.ValidateMasterFilterValues(interactivityAxis, masterFilterValues, mDData, true);
                if (masterFilterValues.Count > 0) {
                    SetFilterValues(masterFilterValues.ToArray());
                    InteractivityClient.SetSelection(masterFilterValues);
                } else {
                    AxisPointTuple firstTuple = tuples.FirstOrDefault();
                    if (firstTuple != null)
                        SetFilterValues(firstTuple);
                    else
                        SetFilterValues(new AxisPointTuple[] { });

                    InteractivityClient.SetSelection(MasterFilterValues);
                }
            }

        }
        /// <summary>
        /// Both outer branches behave the same. A checked call returns the items whose unique value
        /// is stored, which is an empty list when nothing is stored, and an unchecked call returns
        /// items[0], or null when items is empty.
        /// </summary>
        public override object GetSelection(bool isChecked, params FilterElementData[] items) {
            List<AxisPointTuple> masterFilterValues = MasterFilterValues;
            if (masterFilterValues.Count == 0) {
                if (isChecked) {
                    return ConvertToSelection(masterFilterValues, items);
                } else {
                    if (items.Length > 0)
                        return items[0];
                }
            } else {
                if (isChecked) {
                    return ConvertToSelection(masterFilterValues, items);
                } else {
                    if (items.Length > 0)
                        return items[0];
                }
            }
            return null;
        }
        /// <summary>
        /// Follows the same replace-not-append rule as NeutralFilterBehavior.SetFilterValues, but
        /// through the ItemState property.
        /// </summary>
        protected override void SetFilterValues(params AxisPointTuple[] axisPointTuples) {
            ItemState.MasterFilterValues = new List<object[]>();
            if (axisPointTuples.Length > 0)
                ItemState.MasterFilterValues.AddRange(GetValues(axisPointTuples));
        }
    }

    /// <summary>
    /// Carries the four flags of an InteractivityPerformedEventArgs together with the name of the
    /// item they apply to.
    /// </summary>
    public class ViewModelChangeEventArgs : EventArgs {
        public string ItemName { get; private set; }
        public bool SelectMasterFilterItem { get; private set; }
        public bool SelectAffectedItems { get; private set; }
        public bool ForceUpdate { get; private set; }
        public bool ReloadData { get; private set; }

        public ViewModelChangeEventArgs(string itemName, InteractivityPerformedEventArgs args) {
            ItemName = itemName;
            SelectMasterFilterItem = args.SelectMasterFilterItem;
            SelectAffectedItems = args.SelectAffectedItems;
            ForceUpdate = args.ForceUpdate;
            ReloadData = args.ReloadData;
        }
    }
    /// <summary>
    /// All four flags are fixed in the constructor, and the setters are private.
    /// </summary>
    public class InteractivityPerformedEventArgs : EventArgs {
        public bool SelectMasterFilterItem { get; private set; }
        public bool SelectAffectedItems { get; private set; }
        public bool ForceUpdate { get; private set; }
        public bool ReloadData { get; private set; }

        public InteractivityPerformedEventArgs(bool selectMasterFilterItem, bool selectAffectedItems, bool forceUpdate, bool reloadData) {
            SelectMasterFilterItem = selectMasterFilterItem;
            SelectAffectedItems = selectAffectedItems;
            ForceUpdate = forceUpdate;
            ReloadData = reloadData;
        }
    }
}
