/*
 * Exercises a federation data source over two in-memory providers for everything except plain
 * filling: exporting a query to an XML file, cloning and assigning, loading with an unresolved
 * source, lookup values for parameters, and metadata. The class passes itself as the
 * IActualParametersProvider, so lookups and exports hand the providers one parameter array that
 * the tests compare by reference. Each test instance writes to its own temporary path. ReadFile
 * turns that file into a header row of "name:type" entries followed by the data rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardCommon.ViewModel;
using DevExpress.Data;
using DevExpress.DataAccess.DataFederation;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.Native.DataFederation;
using Xunit;

namespace DashboardCommon.Tests {
	public class FederationExportTests : IActualParametersProvider {
		/// <summary>
		/// Order 3 points to customer 30, which has no customer row, so joins drop it or give it a
		/// null customer.
		/// </summary>
		readonly MemoryProvider orders = new MemoryProvider(TypedColumn.New("Id", new[] { 1, 2, 3 }), TypedColumn.New("CustomerId", new[] { 10, 20, 30 }), TypedColumn.New("Amount", new[] { 5.0, 9.0, 7.0 }));
		readonly MemoryProvider customers = new MemoryProvider(TypedColumn.New("Id", new[] { 10, 20 }), TypedColumn.New("Name", new[] { "Ann", "Bob" }));
		readonly IParameter[] actualParameters = new IParameter[0];
		/// <summary>
		/// A new Guid per instance gives each test its own file, because xUnit creates a new
		/// instance for every test.
		/// </summary>
		readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

		public IEnumerable<IParameter> GetActualParameters() {
			return actualParameters;
		}
		DashboardFederationDataSource Federation() {
			DashboardFederationDataSource result = FederationQueries.Create(orders, customers);
			result.ComponentName = "federation1";
			return result;
		}
		static IDashboardDataSourceInternal Internal(DashboardFederationDataSource dataSource) {
			return dataSource;
		}
		/// <summary>
		/// Null dataFields stands for all columns of the query.
		/// </summary>
		CreateFileStorageContext Context(string[] dataFields) {
			return new CreateFileStorageContext(dataFields, actualParameters, new ExtractCreationContext("Extract"));
		}
		/// <summary>
		/// The file is deleted after reading, so a later export in the same test starts without it;
		/// call this once per export.
		/// </summary>
		object[][] ReadFile() {
			DataTable table = new DataTable();
			table.ReadXml(file);
			File.Delete(file);
			return new[] { table.Columns.Cast<DataColumn>().Select(c => c.ColumnName + ":" + c.DataType.Name).ToArray<object>() }
				.Concat(table.Rows.Cast<DataRow>().Select(r => r.ItemArray)).ToArray();
		}

		[Fact]
		public void ExportWritesQueryToFile() {
			DashboardFederationDataSource federation = Federation();
			// The calculated field on AllOrders does not appear in the file, which holds only the
			// query's Id and CustomerId.
			federation.CalculatedFields.Add(new CalculatedField { Name = "Next", Expression = "[Id] + 1", DataMember = "AllOrders" });
			Internal(federation).CreateFileStorage("AllOrders", file, Context(null));
			// The provider received the same parameter array that was passed in the context.
			Assert.Same(actualParameters, orders.Parameters);
			Assert.Equal(new[] {
				new object[] { "Id:Int32", "CustomerId:Int32" },
				new object[] { 1, 10 }, new object[] { 2, 20 }, new object[] { 3, DBNull.Value } }, ReadFile());
		}
		[Fact]
		public void ExportRejectsEmptyFieldsSkipsUnknownQueryAndLimitsRows() {
			IDashboardDataSourceInternal federation = Federation();
			// An empty field array throws ArgumentException, whereas null means all fields.
			Assert.Throws<ArgumentException>(() => federation.CreateFileStorage("Sales", file, Context(new string[0])));
			// An unknown query name throws nothing and writes no file.
			federation.CreateFileStorage("Unknown", file, Context(null));
			Assert.False(File.Exists(file));
			// Unknown names in the field list are skipped, and RowLimit 1 keeps only Ann's row of
			// the Sales join.
			CreateFileStorageContext limited = Context(new[] { "Unknown", "Customer" });
			limited.RowLimit = 1;
			federation.CreateFileStorage("Sales", file, limited);
			Assert.Equal(new[] { new object[] { "Customer:String" }, new object[] { "Ann" } }, ReadFile());
		}
		[Fact]
		public void CloneAndAssignGoThroughXml() {
			DashboardFederationDataSource federation = Federation();
			federation.CalculatedFields.Add(new CalculatedField { Name = "Twice", Expression = "[Amount] * 2", DataMember = "Sales" });
			// The source is filled before cloning, yet the clone has no storage, so filled data
			// does not carry over.
			federation.Fill();
			DashboardFederationDataSource clone = ((ICloneable<DashboardFederationDataSource>)federation).Clone();
			XElement xml = federation.SaveToXml();
			// The clone saves to identical XML, and saving with credentials gives the same XML
			// here.
			Assert.True(XNode.DeepEquals(xml, clone.SaveToXml()));
			Assert.True(XNode.DeepEquals(xml, Internal(federation).SaveToXmlWithCredentials()));
			Assert.Equal(new[] { "federation1", "Sales data" }, new[] { clone.ComponentName, clone.Name });
			CalculatedField field = clone.CalculatedFields.Single();
			Assert.Equal(new[] { "Twice", "[Amount] * 2", "Sales" }, new[] { field.Name, field.Expression, field.DataMember });
			SelectNode sales = (SelectNode)clone.Queries[0];
			// Both cloned queries share one root Source instance, and it still refers to the
			// original orders provider object.
			Assert.Same(sales.Root, ((SelectNode)clone.Queries[1]).Root);
			Assert.Same(orders, sales.Root.DataSource);
			Assert.Null(Internal(clone).GetStorage("Sales"));

			// The target's old query and calculated field are gone after Assign, since its saved
			// XML matches the source's exactly.
			DashboardFederationDataSource target = new DashboardFederationDataSource();
			target.Queries.Add(new SelectNode(sales.Root) { Alias = "Old" });
			target.CalculatedFields.Add(new CalculatedField { Name = "Old" });
			((IAssignable<DashboardFederationDataSource>)target).Assign(federation);
			Assert.True(XNode.DeepEquals(xml, target.SaveToXml()));
		}
		[Fact]
		public void LoadedSourceWhoseDataSourceIsMissingFails() {
			DashboardFederationDataSource federation = Federation();
			FederationSerializationContext saveContext = new FederationSerializationContext();
			// The save context names only customers, so after loading, the orders root has no data
			// source and Fill throws ArgumentException.
			saveContext.Saved.Add(customers, "dataSource1");
			XElement xml = federation.SaveToXml(Services(typeof(ISaveFederationContext), saveContext));
			DashboardFederationDataSource loaded = new DashboardFederationDataSource();
			loaded.LoadFromXml(xml);
			Assert.Null(((SelectNode)loaded.Queries[0]).Root.DataSource);
			Assert.Throws<ArgumentException>(() => loaded.Fill());
		}
		static IServiceProvider Services(Type serviceType, object service) {
			ServiceContainer services = new ServiceContainer();
			services.AddService(serviceType, service);
			return services;
		}
		[Fact]
		public void LookupValuesRunQueryWithActualParametersAndSort() {
			DashboardFederationDataSource federation = Federation();
			// Values come from Amount and display texts from Customer, sorted by Amount in
			// descending order: 9.0 Bob, then 5.0 Ann; Sales has no row for order 3.
			DynamicListLookUpSettings settings = new DynamicListLookUpSettings { DataMember = "Sales", ValueMember = "Amount", DisplayMember = "Customer", SortByMember = "Amount", SortOrder = ListSortDirection.Descending };
			List<ParameterValueViewModel> values = Internal(federation).GetParameterValues(settings, this);
			Assert.Equal(new object[] { 9.0, "Bob", 5.0, "Ann" }, values.SelectMany(v => new[] { v.Value, v.DisplayText }));
			Assert.Same(actualParameters, orders.Parameters);
			// Looking up values runs the query without leaving a storage behind.
			Assert.Null(Internal(federation).GetStorage("Sales"));
			// With no display member the display text is the value's text, here "5" and "9" in
			// ascending order.
			settings.DisplayMember = null;
			settings.SortOrder = ListSortDirection.Ascending;
			Assert.Equal(new[] { "5", "9" }, Internal(federation).GetParameterValues(settings, this).Select(v => v.DisplayText));
			settings.DataMember = "Unknown";
			Assert.Empty(Internal(federation).GetParameterValues(settings, this));

			// True only when both members exist in the query, with a null display member accepted;
			// Id is not a column of Sales, and an unknown query gives false.
			Func<string, string, string, bool> contains = Internal(federation).ContainsParametersDisplayMember;
			Assert.True(contains("Amount", "Customer", "Sales"));
			Assert.False(contains("Customer", "Id", "Sales"));
			Assert.True(contains("Amount", null, "Sales"));
			Assert.False(contains("Amount", "Customer", "Unknown"));
		}
		[Fact]
		public void MetadataListsFieldsWithTypes() {
			IDataSourceMetadata metadata = Internal(Federation()).GetMetadata("AllOrders");
			Assert.Equal(new[] { "Id", "CustomerId" }, metadata.Fields.Select(f => f.Name));
			// CustomerId comes from the left outer side, so its metadata type is int? while Id
			// stays int; an unknown member gives null.
			Assert.Equal(new[] { typeof(int), typeof(int?) }, metadata.Fields.Select(f => f.SourceType));
			Assert.Null(Internal(Federation()).GetMetadata("Unknown"));
		}
	}
}
