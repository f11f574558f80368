/*
 * Tests how filter-element behaviors choose, store and report their master filter over a
 * three-value City axis (A, B, C). Each test builds a FilterElementDashboardItem with Item, builds
 * a behavior around a recording Client, and calls OnDataLoaded to settle the initial filter. It
 * then drives the behavior with clicks, SetMasterFilter, Assign or ClearMasterFilter. Mf renders
 * the stored rows and Sel renders GetSelection results, so each result can be asserted as a short
 * string.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardCommon.Printing;
using DevExpress.DashboardCommon.ViewerData;
using DevExpress.DataAccess.Native.Data;
using Xunit;

namespace DashboardCommon.Tests {
	public class FilterElementTests {
		/// <summary>
		/// Records what a behavior pushes back, so tests can check the last selection and the order
		/// of interactivity events.
		/// </summary>
		class Client : IInteractivityClient {
			public readonly List<string> Selections = new List<string>();
			public readonly List<string> Performed = new List<string>();
			public MultiDimensionalData MultiDimensionalData { get { return data; } }
			public IList<ClusterDto> ClustersContent { get { return null; } }
			public bool IsFirstLoad { get; set; } = true;
			public void SetSelection(List<AxisPointTuple> selection) {
				// Each tuple contributes the unique value of its first axis point, so tuples A and
				// C record "A;C" and an empty selection records "".
				Selections.Add(string.Join(";", selection.Select(t => t.AxisPoints[0].UniqueValue)));
			}
			public void RaiseInteractivityPerformed(InteractivityPerformedEventArgs e) {
				// The flags appear in the order SelectMasterFilterItem, SelectAffectedItems,
				// ForceUpdate, ReloadData, for example "False True True False".
				Performed.Add($"{e.SelectMasterFilterItem} {e.SelectAffectedItems} {e.ForceUpdate} {e.ReloadData}");
			}
		}
		// Default: A, B, C.
		static readonly MultiDimensionalData data = CreateData();
		/// <summary>
		/// Built from the same axis points as data, so GetSelection can match stored values against
		/// these elements.
		/// </summary>
		static readonly FilterElementData[] items = data.GetAxisPoints("Default").Select(p => new FilterElementData(p)).ToArray();

		static MultiDimensionalData CreateData() {
			DataAxis axis = new DataAxis("Default", new DimensionDescriptor("city", "City", "City", DataFieldType.String));
			foreach(string city in new[] { "A", "B", "C" })
				axis.Root.AddChild(city, city + " city");
			return new MultiDimensionalData(new[] { axis }, new MeasureDescriptor[0]);
		}
		static FilterElementDashboardItem Item(bool showAll, bool optimize = false) {
			FilterElementDashboardItem item = new FilterElementDashboardItem { ComponentName = "combo1", Name = "Cities", ActualShowAllValue = showAll, UseCriteriaOptimization = optimize };
			item.SelectionDimensionList.Add(new Dimension("city", "City"));
			return item;
		}
		static AxisPointTuple[] T(params string[] cities) {
			// Finds each axis point by its unique value; First throws for a city missing from
			// data, so an unknown value such as "X" can only enter through State.
			return cities.Select(c => new AxisPointTuple(data.GetAxisPoints("Default").First(p => Equals(p.UniqueValue, c)))).ToArray();
		}
		static DashboardItemState State(params object[] cities) {
			DashboardItemState state = new DashboardItemState("combo1");
			// Each city becomes a one-value row, matching the single City selection dimension;
			// calling State() with no arguments gives an empty list, not null.
			state.MasterFilterValues.AddRange(cities.Select(c => new[] { c }));
			return state;
		}
		static string Mf(NeutralFilterBehavior behavior) {
			List<object[]> rows = behavior.ItemState.MasterFilterValues;
			// "null" means the list was never created, and "none" marks the excluding-all entry,
			// which differs from an empty list that renders as "".
			return rows == null ? "null" : string.Join(";", rows.Select(row => row[0] is FilterElementExcludingAllFilter ? "none" : row[0]));
		}
		static string Sel(object selection) {
			IList<FilterElementData> list = selection as IList<FilterElementData>;
			if(list != null)
				return "[" + string.Join(",", list.Select(item => item.UniqueValue)) + "]";
			// A list renders as "[A,C]", a single element as its value, and null as "null"; the
			// cast works because every unique value here is a string.
			return selection == null ? "null" : (string)((FilterElementData)selection).UniqueValue;
		}

		[Fact]
		public void NeutralMultiple() {
			Client client = new Client();
			// A neutral behavior with show-all starts with nothing selected.
			NeutralFilterBehavior behavior = new NeutralFilterBehavior(client, Item(true));
			behavior.OnDataLoaded(data);
			Assert.Equal("", Mf(behavior));
			Assert.Equal("", client.Selections.Last());
			behavior = new NeutralFilterBehavior(client, Item(true));
			// For the neutral behavior the proposed defaults are empty; the handler replaces them
			// with the available values minus the first, which gives B;C.
			behavior.MasterFilterDefaultValues += (s, e) => {
				Assert.Empty(e.FilterValues);
				e.FilterValues = e.AvailableFilterValues.Skip(1);
			};
			behavior.OnDataLoaded(data);
			Assert.Equal("B;C", Mf(behavior));
			Assert.Equal("B;C", client.Selections.Last());
			// A plain click replaces the B;C filter instead of adding to it.
			behavior.ProcessMouseClick(T("A"));
			Assert.Equal("A", Mf(behavior));
			behavior.SetMasterFilter(T("A", "C"));
			// The click is reported without ForceUpdate, and SetMasterFilter is reported with it.
			Assert.Equal(new[] { "False True False False", "False True True False" }, client.Performed);
			Assert.Equal("[A,C]", Sel(behavior.GetSelection(true, items)));
			// With false, a single element comes back: here A, the first value of the A,C filter.
			Assert.Equal("A", Sel(behavior.GetSelection(false, items)));
			DimensionFilterValues values = behavior.GetMasterFilterValues().Single();
			// Display texts come from the axis point display names, so A becomes "A city".
			Assert.Equal("City: A city,C city", values.Dimension.DisplayName + ": " + string.Join(",", values.Values.Select(v => v.DisplayText)));
			Assert.True(behavior.CanClearMasterFilter);
			behavior.ClearMasterFilter();
			Assert.Equal("False True True False", client.Performed.Last());
			Assert.Equal("", Mf(behavior));
			Assert.Equal("", client.Selections.Last());
			Assert.Empty(behavior.GetMasterFilterValues());
		}
		[Fact]
		public void NeutralSingleSelectsTheFirstValueAndFlagsMissingStoredValues() {
			Client client = new Client();
			SingleNeutralFilterBehavior behavior = new SingleNeutralFilterBehavior(client, Item(true));
			behavior.OnDataLoaded(data);
			Assert.Equal("", Mf(behavior));
			// Without show-all, the single neutral behavior falls back to the first value, A.
			behavior = new SingleNeutralFilterBehavior(client, Item(false));
			behavior.OnDataLoaded(data);
			Assert.Equal("A", Mf(behavior));
			Assert.Equal("A", client.Selections.Last());
			// X matches no axis point, so after reload the behavior keeps the row, sets
			// MfContainsNotExistedItems and pushes an empty selection.
			behavior.Assign(State("X"));
			behavior.OnDataLoaded(data);
			Assert.True(behavior.MfContainsNotExistedItems);
			Assert.Equal("X", Mf(behavior));
			Assert.Equal("", client.Selections.Last());
			// An empty list rather than null is returned when the stored value is missing.
			Assert.Equal("[]", Sel(behavior.GetSelection(false, items)));
			// Clearing the values drops the flag, and the selection returns to the first value.
			behavior.ClearMasterFilterValues();
			Assert.False(behavior.MfContainsNotExistedItems);
			Assert.Equal("A", Sel(behavior.GetSelection(false, items)));
			// A state with a drill-down value but no filter rows loads as the first value, A.
			DashboardItemState drilled = State();
			drilled.DrillDownValues.Add("C");
			behavior.Assign(drilled);
			behavior.OnDataLoaded(data);
			Assert.Equal("A", Mf(behavior));
		}
		[Fact]
		public void ClassicSelectsEverythingAndMarksAnEmptySelection() {
			Client client = new Client();
			// The classic behavior with show-all selects every value, and its clear button is
			// neither shown nor enabled.
			FilterBehavior behavior = new FilterBehavior(client, Item(true));
			behavior.OnDataLoaded(data);
			Assert.Equal("A;B;C", Mf(behavior));
			Assert.Equal("A;B;C", client.Selections.Last());
			Assert.False(behavior.IsClearMasterFilterButtonVisible || behavior.IsClearMasterFilterButtonEnabled);
			// Clicking with no tuples stores the excluding-all marker rather than an empty list,
			// and this enables clearing.
			behavior.ProcessMouseClick(T());
			Assert.Equal("none", Mf(behavior));
			Assert.True(behavior.CanClearMasterFilter);
			// FilterElementDefaultValues first sees all three values and narrows them to the first
			// take; MasterFilterDefaultValues then receives exactly that many. Load(1) yields "A
			// A", and Load(0) yields "none " because the pushed selection is "".
			string Load(int take) {
				FilterBehavior b = new FilterBehavior(client, Item(true));
				b.FilterElementDefaultValues += (s, e) => {
					Assert.Equal(3, e.FilterElementArgs.FilterValues.Count());
					e.FilterElementArgs.FilterValues = e.FilterElementArgs.AvailableFilterValues.Take(take);
				};
				b.MasterFilterDefaultValues += (s, e) => Assert.Equal(take, e.FilterValues.Count());
				b.OnDataLoaded(data);
				return Mf(b) + " " + client.Selections.Last();
			}
			Assert.Equal("A A", Load(1));
			Assert.Equal("none ", Load(0));
		}
		[Fact]
		public void ClassicSingleHoldsOneValueAndIsNeverClearable() {
			Client client = new Client();
			// The single classic behavior without show-all holds A and cannot be cleared.
			SingleFilterBehavior behavior = new SingleFilterBehavior(client, Item(false));
			behavior.OnDataLoaded(data);
			Assert.Equal("A", Mf(behavior));
			Assert.False(behavior.CanClearMasterFilter);
			behavior.SetMasterFilter(T("C"));
			Assert.Equal("[C]", Sel(behavior.GetSelection(true, items)));
			Assert.Equal("A", Sel(behavior.GetSelection(false, items)));
			// Unlike the single neutral behavior, an unknown stored value X is replaced by the
			// first value A on reload.
			behavior.Assign(State("X"));
			behavior.OnDataLoaded(data);
			Assert.Equal("A", Mf(behavior));
			// With show-all, the single classic behavior still starts with every value.
			behavior = new SingleFilterBehavior(client, Item(true));
			behavior.OnDataLoaded(data);
			Assert.Equal("A;B;C", Mf(behavior));
		}
		[Fact]
		public void ANullStoredListSelectsEverythingAndAnEmptyOneNothing() {
			// IsFirstLoad is false, so defaults follow the stored list.
			Client client = new Client { IsFirstLoad = false };
			FilterBehavior classic = new FilterBehavior(client, Item(true));
			NeutralFilterBehavior neutral = new NeutralFilterBehavior(client, Item(true));
			// Before any load the classic state has no list at all.
			Assert.Equal("null", Mf(classic));
			classic.OnDataLoaded(data);
			neutral.OnDataLoaded(data);
			Assert.Equal("A;B;C", Mf(classic));
			Assert.Equal("", Mf(neutral));
			// An empty stored list loads as the excluding-all marker with an empty selection,
			// while a null list loads as A;B;C.
			classic.Assign(State());
			classic.OnDataLoaded(data);
			Assert.Equal("none", Mf(classic));
			Assert.Equal("", client.Selections.Last());
		}
		[Fact]
		public void AFirstLoadKeepsANonEmptyStateWithoutAskingForDefaults() {
			Client client = new Client();
			FilterBehavior behavior = new FilterBehavior(client, Item(true));
			int asked = 0;
			// On a first load a non-empty stored state is kept, and the default-values event is
			// never raised.
			behavior.FilterElementDefaultValues += (s, e) => asked++;
			behavior.Assign(State("B"));
			behavior.OnDataLoaded(data);
			Assert.Equal(0, asked);
			Assert.Equal("B", Mf(behavior));
			Assert.Equal("B", client.Selections.Last());
		}
		[Fact]
		public void NeutralSelectionLeavesOutStoredValuesMissingFromTheData() {
			NeutralFilterBehavior behavior = new NeutralFilterBehavior(new Client(), Item(true));
			// Before data is loaded, both selection forms are null.
			Assert.Equal("null", Sel(behavior.GetSelection(true, items)));
			Assert.Equal("null", Sel(behavior.GetSelection(false, items)));
			behavior.Assign(State("C", "X"));
			behavior.OnDataLoaded(data);
			Assert.True(behavior.MfContainsNotExistedItems);
			// The stored C is returned and the missing X is left out; the single form stays null.
			Assert.Equal("[C]", Sel(behavior.GetSelection(true, items)));
			Assert.Equal("null", Sel(behavior.GetSelection(false, items)));
		}
		[Fact]
		public void AnOptimizedStateIsAnEmptyCopyOnlyWhileEverythingIsSelected() {
			FilterBehavior behavior = new FilterBehavior(new Client(), Item(true, true));
			// Before load the behavior returns its own state instance.
			Assert.Same(behavior.ItemState, behavior.GetOptimizedState());
			behavior.OnDataLoaded(data);
			// With everything selected, a state with no rows is returned while ItemState still
			// holds A;B;C.
			Assert.Empty(behavior.GetOptimizedState().MasterFilterValues);
			Assert.Equal("A;B;C", Mf(behavior));
			behavior.ProcessMouseClick(T("A", "B"));
			// Once only part of the values is selected, no copy is made.
			Assert.Same(behavior.ItemState, behavior.GetOptimizedState());
			FilterBehavior plain = new FilterBehavior(new Client(), Item(true));
			plain.OnDataLoaded(data);
			// Without UseCriteriaOptimization, the state is returned as it is even when everything
			// is selected.
			Assert.Same(plain.ItemState, plain.GetOptimizedState());
		}
	}
}
