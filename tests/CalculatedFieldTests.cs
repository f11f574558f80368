/*
 * Tests the calculated-field support of a federation data source over one in-memory query, Sales,
 * which has a decimal Price, an int Qty and a string Product column. xUnit creates a new instance
 * for every test, so each test starts from the fixture the constructor builds. Types are checked
 * either through the resolver directly or through the query's field list. An expression that
 * cannot be typed is expected to give null rather than throw.
 */
using System;
using System.Linq;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Native;
using DevExpress.Data;
using DevExpress.DataAccess.DataFederation;
using DevExpress.DataAccess.Native.DataFederation;
using Xunit;

namespace DashboardCommon.Tests {
	public class CalculatedFieldTests {
		readonly MemoryProvider orders = new MemoryProvider(TypedColumn.New("Price", new[] { 2.5m, 4m }), TypedColumn.New("Qty", new[] { 1, 3 }), TypedColumn.New("Product", new[] { "Tea", "Jam" }));
		readonly DashboardFederationDataSource federation = new DashboardFederationDataSource();

		public CalculatedFieldTests() {
			Source source = new Source("Orders", orders, "Orders");
			SelectNode sales = new SelectNode(source) { Alias = "Sales" };
			foreach(string column in new[] { "Price", "Qty", "Product" })
				sales.Columns.Add(new QueryColumn(source, column));
			federation.Queries.Add(sales);
		}
		Type TypeOf(string expression) {
			// A new resolver is built on every call, so it sees the data source as it stands at
			// that moment.
			return new CalculatedFieldTypeResolver(federation, "Sales").GetCalculatedFieldType(expression);
		}
		IPickManager FieldList() {
			return ((IDashboardDataSourceInternal)federation).GetPickManager("Sales");
		}
		CalculatedField Add(string name, string expression) {
			CalculatedField field = new CalculatedField { Name = name, Expression = expression, DataMember = "Sales" };
			federation.CalculatedFields.Add(field);
			return field;
		}

		/// <summary>
		/// The test expects an int branch beside a decimal to give decimal, and a date beside null
		/// to give DateTime.
		/// </summary>
		[Fact]
		public void ResolverTypesExpressionsOfFederationQuery() {
			Assert.Equal(typeof(decimal), TypeOf("[Price] * [Qty]"));
			Assert.Equal(typeof(string), TypeOf("[Product] + ': ' + [Qty]"));
			Assert.Equal(typeof(bool), TypeOf("[Qty] >= 2 And Not [Product] = 'Tea'"));
			Assert.Equal(typeof(decimal), TypeOf("Iif([Qty] > 1, [Price], 0)"));
			Assert.Equal(typeof(DateTime), TypeOf("Iif([Qty] > 1, #2024-01-31#, null)"));
		}
		[Fact]
		public void CalculatedFieldsJoinTheirQueryFieldList() {
			IPickManager fields = FieldList();
			CalculatedField total = Add("Total", "[Price] * [Qty]");
			Add("Label", "[Product] + '!'");
			// Calculated fields are expected after the query's own columns, in the order they were
			// added.
			Assert.Equal(new[] { "Price", "Qty", "Product", "Total", "Label" }, fields.GetDataMembers());
			Assert.True(fields.IsCalcField("Total"));
			Assert.False(fields.IsCalcField("Price"));
			Assert.Same(total, fields.FindNode("Total"));
			Assert.Equal(typeof(decimal), fields.GetFieldSourceType("Total"));
			Assert.Equal(typeof(string), ((IDashboardDataSource)federation).GetFieldSourceType("Label", "Sales"));

			// The field list is expected to follow edits: a new expression changes the type, and a
			// rename moves the field to the new name and drops the old one.
			total.Expression = "[Qty] > 1";
			Assert.Equal(typeof(bool), fields.GetFieldSourceType("Total"));
			total.Name = "Big";
			Assert.Equal(typeof(bool), fields.GetFieldSourceType("Big"));
			Assert.False(fields.IsCalcField("Total"));
			// Once removed, the field leaves the list and its name has no type.
			federation.CalculatedFields.Remove(total);
			Assert.Equal(new[] { "Price", "Qty", "Product", "Label" }, fields.GetDataMembers());
			Assert.Null(fields.GetFieldSourceType("Big"));
			// The resolver gives calculated fields no descriptor, so an expression over one is rejected.
			Add("Twice", "[Label] + [Label]");
			Assert.Null(fields.GetFieldSourceType("Twice"));
		}
		/// <summary>
		/// Count() is expected to be int and Avg to be double even over the int Qty. A function
		/// wrapping an aggregate keeps the aggregate's type, and Sum over strings gives null.
		/// </summary>
		[Fact]
		public void AggregatesTakeTheSummaryPath() {
			Assert.Equal(typeof(decimal), TypeOf("Sum([Price])"));
			Assert.Equal(typeof(int), TypeOf("Count()"));
			Assert.Equal(typeof(double), TypeOf("Avg([Qty])"));
			Assert.Equal(typeof(string), TypeOf("Max([Product])"));
			Assert.Equal(typeof(decimal), TypeOf("Sum([Price] * [Qty]) / Count() * 2"));
			Assert.Equal(typeof(decimal), TypeOf("Iif(Count() > 1, Sum([Price]), 0)"));
			Assert.Equal(typeof(int), TypeOf("RunningSum(Sum([Qty]))"));
			Assert.Null(TypeOf("Sum([Product])"));
		}
		/// <summary>
		/// At summary level a bare row field beside an aggregate is expected to be rejected, and so
		/// is an aggregate nested inside another.
		/// </summary>
		[Fact]
		public void SummaryLevelRejectsRowValuesBesideAggregates() {
			Assert.Null(TypeOf("[Price] + Sum([Price])"));
			Assert.Null(TypeOf("Iif([Qty] > 1, Sum([Price]), 0)"));
			Assert.Null(TypeOf("Sum(Sum([Price]))"));
			Assert.Null(TypeOf("Max([Qty] + Count())"));
		}
		[Fact]
		public void ParametersResolveOnceSet() {
			// Before SetParameters, Year is unknown, so the field has no type.
			CalculatedField field = Add("Next", "?Year + 1");
			Assert.Null(FieldList().GetFieldSourceType("Next"));
			((IDashboardDataSourceInternal)federation).SetParameters(new IParameter[] { new TestParameter("Year", typeof(int)), new TestParameter("Rate", typeof(double)) });
			Assert.Equal(typeof(int), FieldList().GetFieldSourceType("Next"));
			// The bracketed Parameters spelling is expected to reach the same parameter as ?Rate.
			Assert.Equal(typeof(double), TypeOf("[Parameters.Rate] * [Qty]"));
			Assert.Equal(typeof(double), TypeOf("Sum([Price]) * ?Rate"));
			Assert.Null(TypeOf("?Month"));
			((IDashboardDataSourceInternal)federation).SetParameters(new IParameter[] { new TestParameter("Year", typeof(double)), new TestParameter("Rate", typeof(double)) });
			Assert.Equal(typeof(double), FieldList().GetFieldSourceType("Next"));
		}
		[Fact]
		public void UnknownFieldsAndBadExpressionsGiveNull() {
			Assert.Null(TypeOf("[Missing] + 1"));
			Assert.Null(TypeOf("Sum([Missing])"));
			Assert.Null(new CalculatedFieldTypeResolver(federation, "Unknown").GetCalculatedFieldType("[Price]"));
			Assert.Null(TypeOf("[Price] *"));
			Assert.Null(TypeOf("Iif([Qty] > 1, [Price]"));
			Assert.Null(TypeOf("'open"));
			Assert.Null(TypeOf("[Product] * 2"));
			Assert.Null(TypeOf("Iif([Qty], 1, 2)"));
			Assert.Null(TypeOf("Round([Price])"));
		}
		[Fact]
		public void FillClearsCachedTypes() {
			Add("Total", "[Price] * [Qty]");
			Assert.Equal(typeof(decimal), FieldList().GetFieldSourceType("Total"));
			// Replacing Qty with doubles is expected to leave the cached decimal in place. Only
			// after Fill is Total typed again, as double.
			orders.Columns[1] = TypedColumn.New("Qty", new[] { 1.5, 3.0 });
			Assert.Equal(typeof(decimal), FieldList().GetFieldSourceType("Total"));
			federation.Fill();
			Assert.Equal(typeof(double), FieldList().GetFieldSourceType("Total"));
		}
		[Fact]
		public void EndInitWritesCurrentFunctionNames() {
			federation.BeginInit();
			CalculatedField field = Add("Cheap", "iif([Price] < 3, 'yes', 'no')");
			CalculatedField plain = Add("Plain", "[Price]  *  2");
			CalculatedField broken = Add("Broken", "iif(");
			Assert.Null(FieldList().GetFieldSourceType("Cheap"));
			federation.EndInit();
			Assert.Equal("Iif([Price] < 3, 'yes', 'no')", field.Expression);
			Assert.Equal(typeof(string), FieldList().GetFieldSourceType("Cheap"));
			Assert.Equal("[Price]  *  2", plain.Expression);
			Assert.Equal("iif(", broken.Expression);
		}
	}
}
