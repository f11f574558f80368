/*
 * Covers two parts: readers that present query results as IPivotQueryResult, and
 * DashboardPaneAssembleDataLoader, which loads dashboard items in dependency order. Reader tests
 * build a request with "Country" as the grouping column followed by the given aggregates, fetch a
 * getter for each column once, and then call the getters after every MoveNext. Loader tests use a
 * fake provider whose items record the order in which they are loaded and the states passed to
 * them. Master items carry filter values in their states. Each graph maps an item name to the
 * names of the items it depends on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardCommon.ViewerData;
using DevExpress.DataAccess.Native;
using DevExpress.PivotGrid.ServerMode;
using DevExpress.Xpo.DB;
using Xunit;

namespace DashboardCommon.Tests {
	public class DataLoadingTests {
		/// <summary>
		/// Grouping columns come before aggregates, and the readers map row positions in that
		/// order: {"UK", 5} reads back as Country=UK, Sales=5.
		/// </summary>
		static ServerModeQueryCriteria Request(params string[] aggregates) {
			ServerModeQueryCriteria request = new ServerModeQueryCriteria();
			request.Grouping.Add(new ServerModeQueryColumn("Country"));
			foreach(string aggregate in aggregates)
				request.Aggregates.Add(new ServerModeQueryColumn(aggregate));
			return request;
		}
		/// <summary>
		/// Getters are fetched once before iterating, and each call reads the row that MoveNext
		/// last moved to, so the result holds one array per row with values in column order.
		/// </summary>
		static List<object[]> ReadAll(IPivotQueryResult reader, params string[] columns) {
			List<Func<object>> getters = columns.Select(c => reader.GetUntypedDataMethod(c)).ToList();
			List<object[]> rows = new List<object[]>();
			while(reader.MoveNext())
				rows.Add(getters.Select(g => g()).ToArray());
			return rows;
		}
		/// <summary>
		/// Wraps all the given rows in one result set.
		/// </summary>
		static SelectedData Selected(params object[][] rows) {
			return new SelectedData(new SelectStatementResult(rows.Select(r => new SelectStatementResultRow(r)).ToArray()));
		}

		[Fact]
		public void DataReaderWrapperReadsTheFirstResultSet() {
			var schema = new Dictionary<string, Type> { { "Sales", typeof(int) } };
			// The second result set is never read; only the rows of the first come back.
			SelectedData data = new SelectedData(new SelectStatementResult(new SelectStatementResultRow(new object[] { "UK", 5 }), new SelectStatementResultRow(new object[] { "US", 7 })),
				new SelectStatementResult(new SelectStatementResultRow(new object[] { "XX", 0 })));
			// Passing 0 as the last argument returns both rows, so 0 sets no row cap.
			IPivotQueryResult reader = new DataReaderWrapper(Request("Sales"), data, schema, 0);
			Assert.Equal(new[] { new object[] { "UK", 5 }, new object[] { "US", 7 } }, ReadAll(reader, "Country", "Sales"));
		}
		[Fact]
		public void DataReaderWrapperExReadsColumnarData() {
			// Column descriptors and value lists are parallel: list i holds the values of column
			// i.
			ColumnarData data = new ColumnarData(new[] { new ColumnarDataColumn("Country", typeof(string)), new ColumnarDataColumn("Sales", typeof(decimal)) },
				new System.Collections.IList[] { new List<string> { "UK", "US", "FR" }, new List<decimal> { 1.5m, 2m, 3m } });
			IPivotQueryResult reader = new DataReaderWrapperEx(Request("Sales"), data, 0);
			// The compiled typed expression reads the current row as decimal, so 1.5m and 2m
			// format as "1.5" and "2".
			Func<decimal> sales = Expression.Lambda<Func<decimal>>(reader.GetTypedDataExpression("Sales")).Compile();
			Func<object> country = reader.GetUntypedDataMethod("Country");
			List<string> read = new List<string>();
			while(reader.MoveNext())
				read.Add(country() + "=" + sales());
			Assert.Equal(new[] { "UK=1.5", "US=2", "FR=3" }, read);
		}
		[Fact]
		public void TopLimitsTheRowsAndNullDataHasNone() {
			SelectedData data = Selected(new object[] { "UK", 1 }, new object[] { "US", 2 }, new object[] { "FR", 3 });
			// A cap of 2 stops after two of the three rows, and a null type in the schema is
			// accepted.
			Assert.Equal(2, ReadAll(new DataReaderWrapper(Request("Sales"), data, new Dictionary<string, Type> { { "Sales", null } }, 2), "Country").Count);
			// A negative cap of -1 reads all three rows.
			Assert.Equal(3, ReadAll(new DataReaderWrapper(Request("Sales"), data, new Dictionary<string, Type> { { "Sales", null } }, -1), "Country").Count);
			// With null data MoveNext returns false at once, so there are no rows, whatever the
			// schema or cap.
			Assert.Empty(ReadAll(new DataReaderWrapper(Request("Sales"), null, new Dictionary<string, Type>(), 0), "Country"));
			// The columnar reader behaves the same way: null data yields no rows even with a cap
			// of 5.
			Assert.Empty(ReadAll(new DataReaderWrapperEx(Request("Sales"), null, 5), "Sales"));
		}
		[Fact]
		public void TypedExpressionConvertsWhileTheUntypedGetterDoesNot() {
			// The schema declares Sales as long, so the typed expression has type long and, after
			// MoveNext, evaluates to 5L.
			IPivotQueryResult typed = new DataReaderWrapper(Request("Sales"), Selected(new object[] { "UK", 5L }), new Dictionary<string, Type> { { "Sales", typeof(long) } }, 0);
			Expression expression = typed.GetTypedDataExpression("Sales");
			Assert.Equal(typeof(long), expression.Type);
			Assert.True(typed.MoveNext());
			Assert.Equal(5L, Expression.Lambda<Func<long>>(expression).Compile()());
			// With no columnar data there is no column type to use, so the expression is typed as
			// object.
			IPivotQueryResult untyped = new DataReaderWrapperEx(Request("Sales"), null, 0);
			Assert.Equal(typeof(object), untyped.GetTypedDataExpression("Sales").Type);
		}
		[Fact]
		public void ANameUsedTwiceInARequestIsRejected() {
			// Request("Country") puts Country in both the grouping and the aggregates, and the
			// constructor rejects the repeated name with ArgumentException.
			Assert.Throws<ArgumentException>(() => new DataReaderWrapperEx(Request("Country"), null, 0));
		}

		/// <summary>
		/// Stub client that reports a first load, returns null data and ignores selections; it
		/// exists only so that NeutralFilterBehavior can be constructed.
		/// </summary>
		class Client : IInteractivityClient {
			public MultiDimensionalData MultiDimensionalData { get { return null; } }
			public IList<ClusterDto> ClustersContent { get { return null; } }
			public bool IsFirstLoad { get { return true; } }
			public void SetSelection(List<AxisPointTuple> selection) { }
			public void RaiseInteractivityPerformed(InteractivityPerformedEventArgs e) { }
		}
		/// <summary>
		/// Fake dashboard item that writes its name into a shared log when loaded and keeps the
		/// states it received; IsLoaded is set by either OnLoadData or SetDataError.
		/// </summary>
		class Item : IDashboardInteractivityItem {
			readonly List<string> log;
			public Item(string name, List<string> log) {
				DashboardItemName = name;
				this.log = log;
			}
			public string DashboardItemName { get; }
			public bool IsLoaded { get; private set; }
			public bool IsLoading { get; set; }
			public bool Fails { get; set; }
			public string Error { get; private set; }
			public List<DashboardItemState> States { get; private set; }
			public MultiDimensionalData CompleteItemData { get { return null; } }
			/// <summary>
			/// The name is logged before the throw, so a failing item still appears in the load
			/// order.
			/// </summary>
			public void LoadData(List<DashboardItemState> initialStates, CancellationToken token) {
				log.Add(DashboardItemName);
				States = initialStates;
				if(Fails)
					throw new InvalidOperationException("no connection");
			}
			public void OnLoadData(MultiDimensionalData data) {
				IsLoaded = true;
			}
			public void SetDataError(string message) {
				Error = message;
				IsLoaded = true;
			}
		}
		/// <summary>
		/// GetItem throws KeyNotFoundException for an unregistered name, while GetMasterItem
		/// returns null for any item that was not added as a master.
		/// </summary>
		class Provider : IDashboardInteractivityItemProvider {
			public readonly Dictionary<string, Item> Items = new Dictionary<string, Item>();
			public readonly Dictionary<string, NeutralFilterBehavior> Masters = new Dictionary<string, NeutralFilterBehavior>();
			public IDashboardInteractivityItem GetItem(string itemName) { return Items[itemName]; }
			public NeutralFilterBehavior GetMasterItem(string itemName) {
				NeutralFilterBehavior master;
				return Masters.TryGetValue(itemName, out master) ? master : null;
			}
			/// <summary>
			/// Gives the master a state named after it; when values are supplied they become one
			/// row of master filter values, otherwise the filter values stay empty.
			/// </summary>
			public void AddMaster(string name, params object[] values) {
				NeutralFilterBehavior behavior = new NeutralFilterBehavior(new Client(), new FilterElementDashboardItem { ComponentName = name });
				DashboardItemState state = new DashboardItemState(name);
				if(values.Length > 0)
					state.MasterFilterValues.Add(values);
				behavior.ItemState = state;
				Masters[name] = behavior;
			}
		}
		static Provider Items(List<string> log, params string[] names) {
			Provider provider = new Provider();
			foreach(string name in names)
				provider.Items[name] = new Item(name, log);
			return provider;
		}

		[Fact]
		public void MastersLoadFirstAndHandTheirStatesOn() {
			List<string> log = new List<string>();
			Provider provider = Items(log, "grid", "combo", "chart");
			provider.AddMaster("combo", "UK");
			provider.AddMaster("chart");
			// grid depends on combo and chart, and chart depends on combo, so the only valid order
			// is combo, chart, grid.
			var graph = new Dictionary<string, IList<string>> { { "grid", new[] { "combo", "chart" } }, { "combo", new string[0] }, { "chart", new[] { "combo" } } };
			// The initial states for grid include "pie", which is not a master; the loader keeps
			// it at its position next to combo's state.
			var initial = new Dictionary<string, List<DashboardItemState>> { { "grid", new List<DashboardItemState> { new DashboardItemState("combo"), new DashboardItemState("pie") } } };
			new DashboardPaneAssembleDataLoader().Load(graph, initial, provider, CancellationToken.None);
			Assert.Equal(new[] { "combo", "chart", "grid" }, log);
			List<DashboardItemState> states = provider.Items["grid"].States;
			Assert.Equal(new[] { "combo", "pie" }, states.Select(s => s.ItemName));
			// grid's combo entry carries the master's "UK" row in place of the empty initial
			// state, and the entry order is kept.
			Assert.Equal("UK", states[0].MasterFilterValues.Single()[0]);
			// combo has no initial states, and it receives an empty list rather than null.
			Assert.Empty(provider.Items["combo"].States);
		}
		[Fact]
		public void ACycleLoadsEachItemOnce() {
			List<string> log = new List<string>();
			Provider provider = Items(log, "a", "b");
			// a and b depend on each other; each is loaded exactly once, in the order they appear
			// in the graph.
			var graph = new Dictionary<string, IList<string>> { { "a", new[] { "b" } }, { "b", new[] { "a" } } };
			new DashboardPaneAssembleDataLoader().Load(graph, new Dictionary<string, List<DashboardItemState>>(), provider, CancellationToken.None);
			Assert.Equal(new[] { "a", "b" }, log);
		}
		[Fact]
		public void AMasterOutsideTheGraphIsNotLoadedButFilters() {
			List<string> log = new List<string>();
			Provider provider = Items(log, "grid", "outside");
			// "outside" is a master but not a key in the graph, so it is never loaded; grid still
			// receives its state.
			provider.AddMaster("outside", 2020);
			var graph = new Dictionary<string, IList<string>> { { "grid", new[] { "outside" } } };
			new DashboardPaneAssembleDataLoader().Load(graph, new Dictionary<string, List<DashboardItemState>>(), provider, CancellationToken.None);
			Assert.Equal(new[] { "grid" }, log);
			Assert.Equal("outside", provider.Items["grid"].States.Single().ItemName);
		}
		[Fact]
		public void AFailingItemGetsItsErrorAndTheOthersStillLoad() {
			List<string> log = new List<string>();
			Provider provider = Items(log, "master", "detail");
			// The master's LoadData throws, the exception message becomes its Error through
			// SetDataError, and its dependent still loads without an error.
			provider.Items["master"].Fails = true;
			var graph = new Dictionary<string, IList<string>> { { "master", new string[0] }, { "detail", new[] { "master" } } };
			new DashboardPaneAssembleDataLoader().Load(graph, new Dictionary<string, List<DashboardItemState>>(), provider, CancellationToken.None);
			Assert.Equal("no connection", provider.Items["master"].Error);
			Assert.True(provider.Items["detail"].IsLoaded);
			Assert.Null(provider.Items["detail"].Error);
			Assert.Equal(new[] { "master", "detail" }, log);
		}
	}
}
