/*
 * Supplies in-memory inputs for the federation tests: a provider over fixed typed columns, a named
 * and typed parameter, and a builder for a federation source with two queries joining orders to
 * customers. The provider counts data requests and keeps the parameters of the latest data and
 * schema requests, so tests can check them by reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon;
using DevExpress.Data;
using DevExpress.DataAccess.DataFederation;
using DevExpress.DataAccess.Native.DataFederation;

namespace DashboardCommon.Tests {
	/// <summary>
	/// A caller's leaf source over in-memory columns: it gives the columns asked for that it has,
	/// and keeps the parameters of the last requests.
	/// </summary>
	sealed class MemoryProvider : IFederationDataProvider, IFederationDataSchemaProvider {
		public readonly TypedColumn[] Columns;
		public int DataRequests;
		public IEnumerable<IParameter> Parameters;
		public IEnumerable<IParameter> SchemaParameters;
		public MemoryProvider(params TypedColumn[] columns) {
			Columns = columns;
		}
		public ITypedColumnarData CreateFederationData(string dataMember, CreateFederationDataContext context) {
			// Counts every data call, so tests can see whether filling or schema work actually
			// fetched data.
			DataRequests++;
			Parameters = context.Parameters;
			return new TypedColumnarData(Select(context));
		}
		public ITypedColumnarData CreateFederationDataSchema(string dataMember, CreateFederationDataContext context) {
			SchemaParameters = context.Parameters;
			// Rebuilds each selected column from its type, name and info alone, without passing
			// its values.
			return new TypedColumnarData(Select(context).Select(c => TypedColumn.NewArray(c.Type, c.Name, c.Info)));
		}
		IEnumerable<TypedColumn> Select(CreateFederationDataContext context) {
			// Null DataFields selects every column; requested names that are not present are
			// skipped, and the order follows Columns rather than the request.
			return Columns.Where(c => context.DataFields == null || context.DataFields.Contains(c.Name));
		}
	}
	sealed class TestParameter : IParameter {
		public TestParameter(string name, Type type) {
			Name = name;
			Type = type;
		}
		public string Name { get; }
		public Type Type { get; }
	}
	static class FederationQueries {
		/// <summary>
		/// "Sales" joins orders to their customers; "AllOrders" keeps the order whose customer is
		/// missing.
		/// </summary>
		public static DashboardFederationDataSource Create(object orders, object customers) {
			Source o = new Source("Orders", orders, "Orders");
			Source c = new Source("Customers", customers, "Customers");
			// Both queries share this one condition matching an order's CustomerId to a customer's
			// Id.
			JoinCondition on = new JoinCondition(new QueryColumn(o, "CustomerId"), new QueryColumn(c, "Id"));
			SelectNode sales = new SelectNode(o) { Alias = "Sales" };
			sales.Joins.Add(new JoinNode(c, JoinType.Inner, on));
			sales.Columns.Add(new QueryColumn(o, "Amount"));
			sales.Columns.Add(new QueryColumn(c, "Name", "Customer"));
			SelectNode all = new SelectNode(o) { Alias = "AllOrders" };
			// Outer join keeps order 3, whose customer 30 does not exist, and its CustomerId is
			// taken from the customers side, so it comes out null.
			all.Joins.Add(new JoinNode(c, JoinType.LeftOuter, on));
			all.Columns.Add(new QueryColumn(o, "Id"));
			all.Columns.Add(new QueryColumn(c, "Id", "CustomerId"));
			DashboardFederationDataSource result = new DashboardFederationDataSource("Sales data");
			result.Queries.Add(sales);
			result.Queries.Add(all);
			return result;
		}
	}
}
