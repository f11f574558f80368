using DevExpress.DashboardCommon;
using DevExpress.DataAccess.DataFederation;

namespace DashboardCommon.Tests {
	static class FederationQueries {
		/// <summary>
		/// "Sales" joins orders to their customers; "AllOrders" keeps the order whose customer is
		/// missing.
		/// </summary>
		public static DashboardFederationDataSource Create(object orders, object customers) {
			Source o = new Source("Orders", orders, "Orders");
			Source c = new Source("Customers", customers, "Customers");
			JoinCondition on = new JoinCondition(new QueryColumn(o, "CustomerId"), new QueryColumn(c, "Id"));
			SelectNode sales = new SelectNode(o) { Alias = "Sales" };
			sales.Joins.Add(new JoinNode(c, JoinType.Inner, on));
			sales.Columns.Add(new QueryColumn(o, "Amount"));
			sales.Columns.Add(new QueryColumn(c, "Name", "Customer"));
			SelectNode all = new SelectNode(o) { Alias = "AllOrders" };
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
