/*
 * Tests how the general and visual interactivity controllers turn clicks, double-clicks and state
 * assignments into master-filter rows, drill-down levels, layer choices and raised events. The
 * data is a two-level Year→Quarter axis, and T picks axis-point tuples from it by root path. A
 * recording Client captures every selection and every InteractivityPerformed flag set. WithControl
 * holds the static Control key flag during a click so that additive selection can be tested. Most
 * tests call OnDataLoaded first; the visual controller instead receives its defaults through event
 * arguments.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardCommon.ViewerData;
using DevExpress.DataAccess.Native.Data;
using DevExpress.Utils.KeyboardHandler;
using Xunit;
using static DevExpress.DashboardCommon.Native.InteractivityControllerBase;
using Mode = DevExpress.DashboardCommon.DashboardItemMasterFilterMode;

namespace DashboardCommon.Tests {
	public class InteractivityTests {
		/// <summary>
		/// Unlike the filter-element tests, selections are kept as tuples, and data and clusters
		/// can be swapped per test.
		/// </summary>
		class Client : IInteractivityClient {
			public readonly List<List<AxisPointTuple>> Selections = new List<List<AxisPointTuple>>();
			public readonly List<string> Performed = new List<string>();
			public MultiDimensionalData MultiDimensionalData { get; set; } = data;
			public IList<ClusterDto> ClustersContent { get; set; }
			public bool IsFirstLoad { get; set; } = true;
			public void SetSelection(List<AxisPointTuple> selection) {
				// ToList stores a copy, so each recorded entry is a snapshot of that call.
				Selections.Add(selection.ToList());
			}
			public void RaiseInteractivityPerformed(InteractivityPerformedEventArgs e) {
				Performed.Add($"{e.SelectMasterFilterItem} {e.SelectAffectedItems} {e.ForceUpdate} {e.ReloadData}");
			}
		}
		/// <summary>
		/// Offers two element names and reports no selected index (-1).
		/// </summary>
		class Layers : IElementContainer {
			public IList<string> ElementNames { get; } = new[] { "Map A", "Map B" };
			public int SelectedElementIndex { get { return -1; } }
			public bool ElementSelectionEnabled { get { return true; } }
		}
		static readonly Dimension year = new Dimension("year", "Year"), quarter = new Dimension("quarter", "Quarter");
		static readonly DimensionDescriptor[] descriptors = { new DimensionDescriptor("year", "Year", "Year", DataFieldType.Integer), new DimensionDescriptor("quarter", "Quarter", "Quarter", DataFieldType.String) };
		static readonly MultiDimensionalData data = CreateData();

		// Argument: FY2020 (Q1, Q2), FY2021 (Q1).
		static MultiDimensionalData CreateData() {
			// Q1 exists under both years, so a quarter's unique value alone does not identify its
			// point; this is why T matches the whole root path.
			DataAxis axis = new DataAxis("Argument", descriptors);
			AxisPoint y2020 = axis.Root.AddChild(2020, "FY2020");
			y2020.AddChild("Q1", "Q1");
			y2020.AddChild("Q2", "Q2");
			axis.Root.AddChild(2021, "FY2021").AddChild("Q1", "Q1");
			return new MultiDimensionalData(new[] { axis }, new MeasureDescriptor[0]);
		}
		static AxisPointTuple T(params object[] path) {
			// The path length picks the dimension level, for example T(2020, "Q2"): length 2
			// selects the quarter descriptor, and the point with root path [2020, "Q2"] is taken.
			return new AxisPointTuple(data.GetAxisPointsByDimensionId(descriptors[path.Length - 1].ID).First(p => p.RootPath.Select(x => x.UniqueValue).SequenceEqual(path)));
		}
		static string Rows(IEnumerable<object[]> rows) {
			// Rows [2020,"Q1"] and [2021,"Q1"] render as "2020,Q1;2021,Q1".
			return string.Join(";", rows.Select(row => string.Join(",", row)));
		}
		static string Mf(InteractivityControllerBase controller) {
			return Rows(controller.ItemState.MasterFilterValues);
		}
		static string Filters(InteractivityControllerBase controller) {
			return string.Join("; ", controller.GetMasterFilterValues().Select(v => v.Dimension.DisplayName + ": " + string.Join(",", v.Values.Select(x => x.DisplayText))));
		}
		static DataDashboardItem Item(Mode mode, bool drillDown = false, IElementContainer layers = null, params Dimension[] dimensions) {
			DataDashboardItem item = new DataDashboardItem { ComponentName = "chart1", Name = "Sales", MasterFilterMode = mode, IsDrillDownEnabled = drillDown, ElementContainer = layers };
			// Without explicit dimensions the item selects by year and then by quarter, matching
			// the axis levels.
			foreach(Dimension dimension in dimensions.Length > 0 ? dimensions : new[] { year, quarter })
				item.SelectionDimensionList.Add(dimension);
			return item;
		}
		static InteractivityController Create(Client client, Mode mode, bool drillDown = false, IElementContainer layers = null) {
			return new InteractivityController(new[] { "Argument" }, client, Item(mode, drillDown, layers));
		}
		static VisualInteractivityController Visual(Client client, IElementContainer layers, Mode mode, bool highlight, AxisPointTuple[] defaults) {
			// The visual controller gets its mode, highlight flag and default selection from the
			// event arguments rather than from loaded data.
			return new VisualInteractivityController(client, layers, new DashboardItemVisualInteractivityBaseEventArgs("chart1", mode, highlight, defaults));
		}
		static void WithControl(System.Action action) {
			// The flag is static, and finally resets it so that a failing action cannot leave
			// Control held for later clicks.
			KeyboardHandler.IsControlPressed = true;
			try {
				action();
			} finally {
				KeyboardHandler.IsControlPressed = false;
			}
		}

		[Fact]
		public void SingleMasterFilter() {
			Client client = new Client();
			InteractivityController controller = Create(client, Mode.Single);
			List<string> set = new List<string>();
			controller.MasterFilterSet += (s, e) => set.Add(Rows(e.SelectedValues));
			// Single mode starts with the first leaf, 2020/Q1, stored as one two-value row.
			controller.OnDataLoaded(data);
			Assert.Equal("2020,Q1", Mf(controller));
			Assert.Equal(new[] { T(2020, "Q1") }, client.Selections.Last());
			// The click raises MasterFilterSet once and is reported without ForceUpdate.
			controller.ProcessMouseClick(new[] { T(2021, "Q1") });
			Assert.Equal("2021,Q1", set.Single());
			Assert.Equal(new[] { "False True False False" }, client.Performed);
			int selections = client.Selections.Count;
			// With drill-down disabled, a double-click raises nothing and pushes no selection.
			controller.ProcessMouseDoubleClick(T(2021, "Q1"));
			Assert.Single(set);
			Assert.Single(client.Performed);
			Assert.Equal(selections, client.Selections.Count);
			// Clearing in single mode returns to the first value and forces an update.
			controller.ClearMasterFilter();
			Assert.Equal("2020,Q1", Mf(controller));
			Assert.Equal("False True True False", client.Performed.Last());
		}
		[Fact]
		public void DefaultValueListenersTakeTurns() {
			string Load(bool dropDefault) {
				InteractivityController controller = Create(new Client(), Mode.Single);
				// Skip(2) picks the third leaf, so 2021/Q1 becomes the default.
				controller.SingleFilterDefaultValue += (s, e) => e.SingleFilterArgs.FilterValue = e.SingleFilterArgs.AvailableFilterValues.Skip(2);
				// This handler runs after the single-value one and sees its row; setting
				// FilterValues to null falls back to the first value, 2020/Q1.
				controller.MasterFilterDefaultValues += (s, e) => {
					Assert.Equal(new object[] { 2021, "Q1" }, e.FilterValues.Single());
					Assert.Equal("Sales chart1", e.ItemName + " " + e.ItemComponentName);
					if(dropDefault)
						e.FilterValues = null;
				};
				controller.OnDataLoaded(data);
				return Mf(controller);
			}
			Assert.Equal("2021,Q1", Load(false));
			Assert.Equal("2020,Q1", Load(true));
		}
		[Fact]
		public void MultipleMasterFilter() {
			Client client = new Client();
			InteractivityController controller = Create(client, Mode.Multiple);
			List<MasterFilterClearedEventArgs> cleared = new List<MasterFilterClearedEventArgs>();
			List<string> set = new List<string>();
			controller.MasterFilterCleared += (s, e) => cleared.Add(e);
			controller.MasterFilterSet += (s, e) => set.Add(Rows(e.SelectedValues));
			controller.OnDataLoaded(data);
			// Multiple mode starts with no filter.
			Assert.Empty(controller.ItemState.MasterFilterValues);
			// A click with no tuples raises nothing.
			controller.ProcessMouseClick(new AxisPointTuple[0]);
			Assert.Empty(client.Performed);
			controller.ProcessMouseClick(new[] { T(2020, "Q1") });
			// Without Control each click replaces the filter, so only 2020/Q2 remains.
			controller.ProcessMouseClick(new[] { T(2020, "Q2") });
			Assert.Equal("2020,Q2", Mf(controller));
			WithControl(() => controller.ProcessMouseClick(new[] { T(2021, "Q1") }));
			Assert.Equal("2020,Q2;2021,Q1", Mf(controller));
			// Control-clicking a selected tuple removes it, and MasterFilterSet reports the
			// remaining 2021/Q1.
			WithControl(() => controller.ProcessMouseClick(new[] { T(2020, "Q2") }));
			Assert.Equal("2021,Q1", set.Last());
			// After MultiSelect a plain click adds like a Control-click, appending in click order.
			controller.MultiSelect();
			controller.ProcessMouseClick(new[] { T(2020, "Q1") });
			Assert.Equal("2021,Q1;2020,Q1", Mf(controller));
			controller.SetMasterFilter(new[] { T(2020, "Q2"), T(2020, "Q1") });
			Assert.Equal("2020,Q2;2020,Q1", set.Last());
			int count = set.Count;
			// The same two tuples in another order raise no MasterFilterSet.
			controller.SetMasterFilter(new[] { T(2020, "Q1"), T(2020, "Q2") });
			Assert.Equal(count, set.Count);
			// The null entry is ignored, and the result is only 2021/Q1.
			controller.ProcessMouseClick(new[] { null, T(2021, "Q1") });
			Assert.Equal("2021,Q1", Mf(controller));
			controller.ClearMasterFilter();
			// The second clear finds nothing to clear, so MasterFilterCleared is raised once.
			controller.ClearMasterFilter();
			Assert.Empty(controller.ItemState.MasterFilterValues);
			Assert.Empty(client.Selections.Last());
			Assert.Equal("chart1", cleared.Single().ItemName);
		}
		[Fact]
		public void DrillDownOnly() {
			Client client = new Client();
			// Mode None with drill-down enabled: clicks drill instead of filtering.
			InteractivityController controller = Create(client, Mode.None, true);
			List<DrillDownPerformedEventArgs> drills = new List<DrillDownPerformedEventArgs>();
			controller.DrillDownPerformed += (s, e) => drills.Add(e);
			controller.MasterFilterSet += (s, e) => Assert.Fail("no master filter");
			controller.OnDataLoaded(data);
			controller.ProcessMouseClick(new AxisPointTuple[0]);
			// Clicking a year drills into its quarters, and the drill is reported with
			// SelectMasterFilterItem and ForceUpdate set.
			controller.ProcessMouseClick(new[] { T(2020) });
			Assert.Equal("True False True False", client.Performed.Single());
			Assert.False(drills.Single().IsDrillUp);
			Assert.Equal(new object[] { 2020 }, drills[0].DrillDownDataSet.Single());
			// Captured before drill-up; the assertion near the end shows the list still holds 2020
			// afterwards.
			IList state = controller.GetDrillDownState()["Argument"];
			Assert.Equal(T(2020), controller.GetCurrentDrillDownValues());
			IDrillDownParameters parameters = controller.GetDrillDownParameters();
			Assert.Equal(1, parameters.CurrentDrillDownLevel);
			// Level 1 is the quarter, the last level, so no further drill-down is possible.
			Assert.Same(quarter, parameters.CurrentDrillDownDimension);
			Assert.Equal(2020, parameters.Values[year]);
			Assert.Equal("quarter", controller.GetActualDimensionId());
			Assert.True(!controller.CanPerformDrillDown && controller.CanPerformDrillUp && controller.IsDrillUpButtonEnabled);
			// A double-click at the deepest level does not drill.
			controller.ProcessMouseDoubleClick(T(2020, "Q1"));
			Assert.Single(drills);
			// Drill-up empties the drill values and raises an event with IsDrillUp set and no data
			// set.
			controller.DrillUp();
			Assert.Empty(controller.ItemState.DrillDownValues);
			Assert.True(drills[1].IsDrillUp);
			Assert.Null(drills[1].DrillDownDataSet);
			Assert.Equal(new object[] { 2020 }, state.Cast<object>());
			Assert.Null(controller.GetCurrentDrillDownValues());
			Assert.Empty(controller.GetMasterFilterValues());
		}
		[Fact]
		public void DrillDownWithMasterFilter() {
			Client client = new Client();
			InteractivityController controller = Create(client, Mode.Multiple, true);
			List<string> set = new List<string>();
			int cleared = 0;
			controller.MasterFilterSet += (s, e) => set.Add(Rows(e.SelectedValues));
			controller.MasterFilterCleared += (s, e) => cleared++;
			controller.OnDataLoaded(data);
			// With master filtering on, a plain click filters by the year instead of drilling.
			controller.ProcessMouseClick(new[] { T(2021) });
			Assert.Equal("2021", Mf(controller));
			// A double-click drills: it first raises MasterFilterSet for 2020, then empties the
			// filter for the new level, reporting every flag except ReloadData.
			controller.ProcessMouseDoubleClick(T(2020));
			Assert.Equal("2020", set.Last());
			Assert.Empty(controller.ItemState.MasterFilterValues);
			Assert.Equal("True True True False", client.Performed.Last());
			// At the drilled level the rows hold only the quarter value.
			controller.ProcessMouseClick(new[] { T(2020, "Q2") });
			Assert.Equal("Q2", Mf(controller));
			Assert.Equal("False True False False", client.Performed.Last());
			Assert.Equal(new[] { T(2020, "Q2") }, client.Selections.Last());
			// The displayed filters combine the drilled year with the filtered quarter.
			Assert.Equal("Year: FY2020; Quarter: Q2", Filters(controller));
			// Drill-up clears the quarter filter once and leaves the drilled year, 2020, as the
			// filter.
			controller.DrillUp();
			Assert.Equal(1, cleared);
			Assert.Equal("2020", Mf(controller));
			// A reload pushes the selection at year level, T(2020).
			controller.OnDataLoaded(data);
			Assert.Equal(new[] { T(2020) }, client.Selections.Last());
		}
		[Fact]
		public void StateAndLayers() {
			Client client = new Client();
			InteractivityController controller = Create(client, Mode.Multiple, false, new Layers());
			// The state starts at layer 0 even though the container reports -1.
			Assert.Equal(0, controller.ItemState.SelectedLayerIndex);
			Assert.True(controller.IsSelectElementButtonVisible);
			// A layer is chosen by its name, giving index 1, and the choice is reported like a
			// drill.
			controller.SelectElement("Map B");
			Assert.Equal(1, controller.ItemState.SelectedLayerIndex);
			Assert.Equal("True False True False", client.Performed.Last());
			controller.SetMasterFilter(new[] { T(2020, "Q1"), T(2020, "Q2") });
			// Two quarters of the same year show the year once: "Year: FY2020; Quarter: Q1,Q2".
			Assert.Equal("Year: FY2020; Quarter: Q1,Q2", Filters(controller));

			InteractivityController drilled = Create(new Client(), Mode.Single, true);
			// DrillDown works without loading data first.
			drilled.DrillDown(T(2021));
			InteractivityController copy = Create(client, Mode.Single, true);
			// Assign carries the drill-down values and the current drill tuple over to the other
			// controller.
			copy.Assign(drilled);
			Assert.Equal(new object[] { 2021 }, copy.ItemState.DrillDownValues);
			Assert.Equal(T(2021), copy.GetCurrentDrillDownValues());
			DashboardItemState restored = new DashboardItemState("chart1");
			restored.DrillDownValues.Add(2020);
			// Assigning ItemState recomputes the drill level from its drill values.
			copy.ItemState = restored;
			Assert.Equal(1, copy.GetDrillDownParameters().CurrentDrillDownLevel);
			// Master-filter rows alone leave no current drill values.
			copy.ItemState = new DashboardItemState("chart1") { MasterFilterValues = new List<object[]> { new object[] { 2020 } } };
			Assert.Null(copy.GetCurrentDrillDownValues());
			// An empty state removes the drill-up option and pushes an empty selection to the
			// shared client.
			copy.ItemState = new DashboardItemState("chart1");
			Assert.False(copy.CanPerformDrillUp);
			Assert.Empty(client.Selections.Last());

			InteractivityController none = Create(client, Mode.None);
			Assert.False(none.IsInteractivityEnabled || none.CanSetMasterFilter || none.CanPerformDrillDown);
			Assert.True(controller.IsMultiSelectButtonVisible && controller.IsClearMasterFilterButtonVisible && !controller.IsDrillUpButtonVisible);
		}
		[Fact]
		public void MapClusters() {
			// A latitude→longitude axis whose leaf points stand for map clusters.
			DataAxis axis = new DataAxis("Default", new DimensionDescriptor("lat", "Lat", "Lat", DataFieldType.Double), new DimensionDescriptor("lon", "Lon", "Lon", DataFieldType.Double));
			AxisPointTuple first = new AxisPointTuple(axis.Root.AddChild(10.0, "10").AddChild(20.0, "20"));
			AxisPointTuple second = new AxisPointTuple(axis.Root.AddChild(30.0, "30").AddChild(40.0, "40"));
			Client client = new Client {
				MultiDimensionalData = new MultiDimensionalData(new[] { axis }, new MeasureDescriptor[0]),
				ClustersContent = new List<ClusterDto> {
					new ClusterDto { Cluster = new GeoPointEx(10, 20), Points = new ValuesSet(new[] { new object[] { 11.0, 21.0 }, new object[] { 12.0, 22.0 } }) },
					new ClusterDto { Cluster = new GeoPointEx(30, 40), Points = new ValuesSet(new[] { new object[] { 31.0, 41.0 }, new object[] { 11.0, 42.0 } }) }
				}
			};
			InteractivityController controller = new InteractivityController(new[] { "Default" }, client, Item(Mode.Multiple, false, null, new Dimension("lat", "Lat"), new Dimension("lon", "Lon")));
			// The stored rows are the cluster's member points rather than its own coordinates, and
			// the selection still shows the clicked tuple; Rows renders 11.0 as "11".
			controller.ProcessMouseClick(new[] { first });
			Assert.Equal("11,21;12,22", Mf(controller));
			Assert.Equal(new[] { first }, client.Selections.Last());
			// Control adds the second cluster, so both tuples are current.
			WithControl(() => controller.ProcessMouseClick(new[] { second }));
			Assert.Equal(new[] { first, second }, controller.GetCurrentMasterFilterValues());
			// Control-clicking the first cluster again removes it, and the rows become the second
			// cluster's members, 31/41 and 11/42.
			WithControl(() => controller.ProcessMouseClick(new[] { first }));
			Assert.Equal("31,41;11,42", Mf(controller));
			Assert.Equal(new[] { second }, controller.GetCurrentMasterFilterValues());
		}
		[Fact]
		public void VisualSelection() {
			Client client = new Client();
			AxisPointTuple[] defaults = { T(2020, "Q1"), T(2020, "Q2") };
			// In single mode only the first of the two defaults is selected on creation.
			VisualInteractivityController single = Visual(client, new Layers(), Mode.Single, true, defaults);
			Assert.Equal(new[] { T(2020, "Q1") }, client.Selections.Single());
			Assert.True(single.IsHighlightEnabled);
			// Here the index follows the container's -1, unlike the 0 seen with
			// InteractivityController.
			Assert.Equal(-1, single.ItemState.SelectedLayerIndex);
			// In single mode Control does not add; the click replaces the selection.
			WithControl(() => single.ProcessMouseClick(new[] { T(2021, "Q1") }));
			Assert.Equal(new[] { T(2021, "Q1") }, single.GetCurrentMasterFilterValues());
			single.SelectElement("Map B");
			Assert.Equal(1, single.ItemState.SelectedLayerIndex);
			// Only SelectElement is reported; the click raised no InteractivityPerformed.
			Assert.Equal("True False True False", client.Performed.Single());

			VisualInteractivityController multiple = Visual(client, null, Mode.Multiple, false, null);
			// In multiple mode the double-click selects 2020/Q1, and the Control-click then adds
			// 2020/Q2, giving the two defaults.
			multiple.ProcessMouseDoubleClick(T(2020, "Q1"));
			WithControl(() => multiple.ProcessMouseClick(new[] { T(2020, "Q2") }));
			Assert.Equal(defaults, client.Selections.Last());
			multiple.ProcessMouseClick(new[] { T(2020, "Q2") });
			Assert.Equal(new[] { T(2020, "Q2") }, client.Selections.Last());
			int selections = client.Selections.Count;
			// Repeating the same plain click pushes no new selection.
			multiple.ProcessMouseClick(new[] { T(2020, "Q2") });
			Assert.Equal(selections, client.Selections.Count);
			// Control-clicking the only selected tuple leaves nothing selected.
			WithControl(() => multiple.ProcessMouseClick(new[] { T(2020, "Q2") }));
			Assert.Empty(multiple.GetCurrentMasterFilterValues());
			multiple.ProcessMouseClick(new[] { T(2020, "Q2") });
			// Clearing pushes an empty selection.
			multiple.ClearMasterFilter();
			Assert.Empty(client.Selections.Last());

			// In mode None, clicks are ignored even when defaults are given.
			VisualInteractivityController none = Visual(client, null, Mode.None, false, defaults);
			none.ProcessMouseClick(defaults);
			Assert.Empty(none.GetCurrentMasterFilterValues());
		}
	}
}
