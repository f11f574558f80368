/*
 * Covers filling a federation data source from the in-memory providers and reading the results
 * back as storages. It also covers the schema before any fill, live calculated fields, external
 * schemas, nesting one federation inside another, naming and events, unique name generation,
 * partial fills, failures and cancellation. Storages exist only after a successful fill.
 * GetStorage, GetDataSchema and GetPickManager return null for unknown or unfilled members, and
 * Values reads one storage column row by row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.DataProcessing;
using DevExpress.DashboardCommon.Native;
using DevExpress.Data;
using DevExpress.DataAccess;
using DevExpress.DataAccess.DataFederation;
using DevExpress.DataAccess.Native.DataFederation;
using Xunit;

namespace DashboardCommon.Tests {
	public class FederationTests {
		readonly MemoryProvider orders = new MemoryProvider(TypedColumn.New("Id", new[] { 1, 2, 3 }), TypedColumn.New("CustomerId", new[] { 10, 20, 30 }), TypedColumn.New("Amount", new[] { 5.0, 7.0, 9.0 }));
		readonly MemoryProvider customers = new MemoryProvider(TypedColumn.New("Id", new[] { 10, 20 }), TypedColumn.New("Name", new[] { "Ann", "Bob" }));

		DashboardFederationDataSource Federation() {
			return FederationQueries.Create(orders, customers);
		}
		static IDashboardDataSourceInternal Internal(DashboardFederationDataSource dataSource) {
			return dataSource;
		}
		static object[] Values(IDataFlowStorage storage, string column) {
			// Single throws if the column is absent or repeated, so callers name one existing
			// column.
			IDataFlowStorageColumn storageColumn = storage.Single(c => c.Name == column);
			return Enumerable.Range(0, storage.RowCount).Select(storageColumn.GetValue).ToArray();
		}

		[Fact]
		public void FillJoinsSourcesIntoStorages() {
			DashboardFederationDataSource federation = Federation();
			int changes = 0;
			Internal(federation).DataSourceDataChanged += (s, e) => changes++;
			federation.Fill();
			// One fill raises a single change event and fetches orders only once, even though both
			// queries read from it.
			Assert.Equal(1, changes);
			Assert.Equal(1, orders.DataRequests);
			IDataFlowStorage sales = Internal(federation).GetStorage("Sales");
			Assert.Equal(new[] { "Amount", "Customer" }, sales.Select(c => c.Name));
			// The inner join drops order 3, so Sales has two rows: 5.0 for Ann and 7.0 for Bob.
			Assert.Equal(new object[] { 5.0, 7.0 }, Values(sales, "Amount"));
			Assert.Equal(new object[] { "Ann", "Bob" }, Values(sales, "Customer"));
			IDataFlowStorage all = Internal(federation).GetStorage("AllOrders");
			// The left outer join makes CustomerId an int? column, with null for order 3.
			Assert.Equal(typeof(int?), all.Single(c => c.Name == "CustomerId").Type);
			Assert.Equal(new object[] { 1, 2, 3 }, Values(all, "Id"));
			Assert.Equal(new object[] { 10, 20, null }, Values(all, "CustomerId"));
		}
		[Fact]
		public void FieldListAndSchemaComeBeforeFill() {
			DashboardFederationDataSource federation = Federation();
			IParameter[] parameters = { new TestParameter("Year", typeof(int)) };
			// Parameters set before schema calls reach the providers' schema requests as the same
			// array.
			Internal(federation).SetParameters(parameters);
			Assert.Equal(new[] { "Sales", "AllOrders" }, Internal(federation).GetDataSets());
			IPickManager pickManager = Internal(federation).GetPickManager("Sales");
			Assert.Equal(new[] { "Amount", "Customer" }, pickManager.GetDataMembers());
			Assert.Equal(typeof(string), pickManager.GetFieldSourceType("Customer"));
			Assert.IsType<DataField>(pickManager.FindNode("Amount"));
			Assert.Equal(new[] { "Id", "CustomerId" }, ((IDashboardDataSource)federation).GetDataSourceSchema("AllOrders").GetDataMembers());
			Assert.Equal(typeof(int?), ((IDashboardDataSource)federation).GetFieldSourceType("CustomerId", "AllOrders"));
			Assert.Same(parameters, orders.SchemaParameters);
			// The field list and types come from schema requests alone, with no data fetched.
			Assert.Equal(0, orders.DataRequests + customers.DataRequests);

			// The pick manager taken earlier sees the new calculated field at once, and loses it
			// when its DataMember moves to AllOrders.
			federation.CalculatedFields.Add(new CalculatedField { Name = "Total", Expression = "[Amount] * 2", DataMember = "Sales" });
			Assert.True(pickManager.IsCalcField("Total"));
			Assert.Equal(new[] { "Amount", "Customer", "Total" }, pickManager.GetDataMembers());
			federation.CalculatedFields[0].DataMember = "AllOrders";
			Assert.False(pickManager.IsCalcField("Total"));
		}
		[Fact]
		public void ExternalSchemaAppliesToStorageBeforeAndAfterFill() {
			DashboardFederationDataSource federation = Federation();
			IExternalSchemaConsumer consumer = federation;
			// A schema set before the fill limits the stored columns to Customer.
			consumer.SetSchema("Sales", new[] { "Customer" });
			federation.Fill();
			Assert.Equal(new[] { "Customer" }, Internal(federation).GetStorage("Sales").Select(c => c.Name));
			// Setting the schema again after the fill reshapes the storage at once: Unknown is
			// skipped, the order follows the list, and AllOrders is not affected.
			consumer.SetSchema("Sales", new[] { "Customer", "Unknown", "Amount" });
			Assert.Equal(new[] { "Customer", "Amount" }, Internal(federation).GetStorage("Sales").Select(c => c.Name));
			Assert.Equal(new[] { "Id", "CustomerId" }, Internal(federation).GetStorage("AllOrders").Select(c => c.Name));
		}
		[Fact]
		public void FederationServesAsSourceOfAnother() {
			DashboardFederationDataSource inner = Federation();
			inner.Fill();
			// The filled inner federation acts as a data provider, its Sales query becoming the
			// outer query's source.
			Source sales = new Source("Inner sales", inner, "Sales");
			SelectNode query = new SelectNode(sales) { Alias = "Outer" };
			query.Columns.Add(new QueryColumn(sales, "Customer", "Who"));
			query.Columns.Add(new QueryColumn(sales, "Amount"));
			DashboardFederationDataSource outer = new DashboardFederationDataSource();
			outer.Queries.Add(query);
			Assert.Equal(typeof(double), ((IDashboardDataSource)outer).GetFieldSourceType("Amount", "Outer"));
			outer.Fill();
			Assert.Equal(new object[] { "Ann", "Bob" }, Values(Internal(outer).GetStorage("Outer"), "Who"));

			IFederationDataProvider provider = inner;
			// A direct request keeps the requested order; an unknown field comes back as an
			// object-typed column with no values.
			ITypedColumnarData data = provider.CreateFederationData("Sales", new CreateFederationDataContext { DataFields = new[] { "Customer", "Unknown", "Amount" } });
			Assert.Equal(new[] { "Customer", "Unknown", "Amount" }, data.Columns.Select(c => c.Name));
			Assert.Equal(typeof(object), data.Columns[1].Type);
			Assert.Empty(data.Columns[1].Values);
			Assert.Equal(new[] { 5.0, 7.0 }, data.Columns[2].Values.Cast<double>());
			// Without DataFields the query's own column order is used.
			Assert.Equal(new[] { "Amount", "Customer" }, provider.CreateFederationData("Sales", new CreateFederationDataContext()).Columns.Select(c => c.Name));
			ITypedColumnarData schema = ((IFederationDataSchemaProvider)inner).CreateFederationDataSchema("AllOrders", new CreateFederationDataContext());
			Assert.Equal(new[] { typeof(int), typeof(int?) }, schema.Columns.Select(c => c.Type));
			// The schema carries real column types but no rows.
			Assert.Equal(0, schema.RowCount);
		}
		[Fact]
		public void NamesCaptionAndEvents() {
			DashboardFederationDataSource federation = new DashboardFederationDataSource("Sales data");
			List<string> events = new List<string>();
			((IDashboardComponent)federation).NameChanging += (s, e) => events.Add("changing " + e.OldName + ">" + e.NewName);
			Internal(federation).NameChanged += (s, e) => events.Add("changed " + e.OldName + ">" + e.NewName);
			Internal(federation).CaptionChanged += (s, e) => events.Add("caption " + federation.Name);
			federation.ComponentName = "federation1";
			federation.Name = "Sales";
			Assert.Equal(new[] { "changing >federation1", "changed >federation1", "caption Sales" }, events);
			Assert.Equal("Sales", Internal(federation).GetName_13_1());
			Container container = new Container();
			// Adding the source to a container sets ComponentName to the site's name, and a later
			// rename is passed back to the site.
			container.Add(federation, "sited");
			Assert.Equal("sited", federation.ComponentName);
			federation.ComponentName = "renamed";
			Assert.Equal("renamed", federation.Site.Name);
			container.Remove(federation);
			events.Clear();
			// After BeginInit no name or caption events fire, although the new values are still
			// stored.
			federation.BeginInit();
			federation.ComponentName = "loaded";
			federation.Name = "Loaded";
			Assert.Empty(events);
			Assert.Equal("loaded", federation.ComponentName);
		}
		[Fact]
		public void PrefixNameGeneratorKeepsNamesUnique() {
			NotifyingCollection<DashboardFederationDataSource> sources = new NotifyingCollection<DashboardFederationDataSource>();
			DashboardFederationDataSource first = new DashboardFederationDataSource();
			DashboardFederationDataSource second = new DashboardFederationDataSource();
			// While the generator is active it gives unnamed sources the prefix plus the lowest
			// free number and keeps names unique.
			using(new CollectionPrefixNameGenerator<DashboardFederationDataSource>(sources)) {
				sources.Add(first);
				sources.Add(second);
				sources.Add(new DashboardFederationDataSource("Mine"));
				Assert.Equal(new[] { "Federation Data Source 1", "Federation Data Source 2", "Mine" }, sources.Select(s => s.Name));
				// Renaming to a name already in use is refused and the old name is kept.
				second.Name = "Mine";
				Assert.Equal("Federation Data Source 2", second.Name);
				sources.Remove(first);
				// Once first is removed, a new source asking for the taken name 2 is given the
				// freed name 1.
				sources.Add(new DashboardFederationDataSource("Federation Data Source 2"));
				Assert.Equal("Federation Data Source 1", sources[2].Name);
			}
			// After the generator is disposed, new sources are left unnamed.
			sources.Add(new DashboardFederationDataSource());
			Assert.Null(sources[3].Name);
		}
		[Fact]
		public void FillOfSubsetSkipsDuplicatesAndUnknownNames() {
			DashboardFederationDataSource federation = Federation();
			federation.Fill();
			int changes = 0;
			Internal(federation).DataSourceDataChanged += (s, e) => changes++;
			// Filling a named subset skips the duplicate and the unknown name, raises one event,
			// and drops the storage of Sales, which was left out.
			federation.Fill(new IParameter[0], new[] { "AllOrders", "AllOrders", "Unknown" });
			Assert.Equal(1, changes);
			Assert.Null(Internal(federation).GetStorage("Sales"));
			Assert.Equal(3, Internal(federation).GetStorage("AllOrders").RowCount);
		}
		[Fact]
		public void BadQueriesFailAndStoreNothing() {
			DashboardFederationDataSource federation = Federation();
			SelectNode query = (SelectNode)federation.Queries[0];
			Source stranger = new Source("Stranger", customers, "Customers");
			// A column from a source that is not part of the query fails with
			// InvalidOperationException before any provider is asked for data.
			query.Columns.Add(new QueryColumn(stranger, "Name"));
			Assert.Throws<InvalidOperationException>(() => federation.Fill());
			Assert.Equal(0, orders.DataRequests + customers.DataRequests);

			// Index 2 is the stranger column added above, so Sales goes back to its two columns
			// before a missing field is added.
			query.Columns.RemoveAt(2);
			query.Columns.Add(new QueryColumn(query.Root, "Missing"));
			int changes = 0;
			Internal(federation).DataSourceDataChanged += (s, e) => changes++;
			// A single bad query makes the whole fill fail without an event and without storing
			// even the valid AllOrders.
			Assert.Throws<InvalidOperationException>(() => federation.Fill());
			Assert.Equal(0, changes);
			Assert.Null(Internal(federation).GetStorage("AllOrders"));
			// Only the bad query loses its pick manager.
			Assert.Null(Internal(federation).GetPickManager("Sales"));
			Assert.NotNull(Internal(federation).GetPickManager("AllOrders"));
		}
		[Fact]
		public void CancelledFillStopsAndDropsStorages() {
			DashboardFederationDataSource federation = Federation();
			federation.Fill();
			// A cancelled token makes FillSync throw before any new data request, and it drops the
			// storages of the earlier fill.
			Assert.ThrowsAny<OperationCanceledException>(() => federation.FillSync(new IParameter[0], null, new CancellationToken(true)));
			Assert.Equal(1, orders.DataRequests);
			Assert.Null(Internal(federation).GetStorage("Sales"));
		}
		[Fact]
		public void UnknownOrUnfilledMembersGiveNull() {
			DashboardFederationDataSource federation = Federation();
			Assert.Null(Internal(federation).GetStorage("Sales"));
			// A null member name also gives null rather than throwing.
			Assert.Null(Internal(federation).GetStorage(null));
			Assert.Null(Internal(federation).GetDataSchema("Unknown"));
			Assert.Null(Internal(federation).GetPickManager("Unknown"));
			// An unknown field in a known query has no source type and gives null.
			Assert.Null(((IDashboardDataSource)federation).GetFieldSourceType("Missing", "Sales"));
		}
	}
}
