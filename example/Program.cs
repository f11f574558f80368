/*
 * Main runs two independent console demonstrations in a fixed order, card layouts first and
 * federation second, and no state passes between them. For the cards, each template kind is
 * configured and asked for its layout, and every row is printed with its kind and alignment;
 * element rows then list one line per element through Describe. For the federation, MemorySource
 * supplies the columns of both sources and a Sales query joins them. Fill then loads the data
 * source, and the storage read back under the query's alias is printed as a header of column names
 * and types, followed by one line per row.
 */
using System;
using System.Linq;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.DataProcessing;
using DevExpress.DashboardCommon.Native;
using DevExpress.DataAccess.DataFederation;
using DevExpress.DataAccess.Native.DataFederation;

namespace Example {
	/// <summary>
	/// Prints the layout of each card template after hiding its sub value, then the rows of a
	/// federation that joins two in-memory sources.
	/// </summary>
	static class Program {
		static void Main() {
			PrintCardLayouts();
			PrintFederation();
		}
		static void PrintCardLayouts() {
			CardStretchedLayoutTemplate stretched = new CardStretchedLayoutTemplate();
			CardCompactLayoutTemplate compact = new CardCompactLayoutTemplate();
			CardLightweightLayoutTemplate lightweight = new CardLightweightLayoutTemplate();
			// Each sub value is hidden before GetLayout runs below, so every printed layout is the
			// one without it.
			stretched.SubValue.Visible = false;
			compact.SubValue.Visible = false;
			lightweight.SubValue.Visible = false;
			foreach(CardLayoutTemplate template in new CardLayoutTemplate[] { stretched, compact, lightweight }) {
				// A null MaxWidth prints as "any".
				Console.WriteLine("{0} (width {1} to {2}), sub value hidden:", template.TemplateType, template.MinWidth, template.MaxWidth?.ToString() ?? "any");
				CardLayout layout = template.GetLayout();
				for(int i = 0; i < layout.Rows.Count; i++) {
					CardRowBase row = layout.Rows[i];
					Console.WriteLine("  row {0}: {1}, aligned {2}", i + 1, row is CardSparklineRow ? "sparkline" : "elements", row.VerticalAlignment);
					// Only CardRow rows carry elements to list, so a sparkline row or any other
					// kind stops after its header line. A CardRow with no elements prints
					// "(empty)" instead.
					CardRow elementRow = row as CardRow;
					if(elementRow == null)
						continue;
					if(elementRow.Elements.Count == 0)
						Console.WriteLine("    (empty)");
					foreach(CardRowElement element in elementRow.Elements)
						Console.WriteLine("    {0}", Describe(element));
				}
			}
		}
		static void PrintFederation() {
			Source orders = new Source("Orders", new MemorySource(TypedColumn.New("Product", new[] { "Tea", "Jam", "Oil" }), TypedColumn.New("Qty", new[] { 3, 1, 2 })), "Orders");
			Source products = new Source("Products", new MemorySource(TypedColumn.New("Name", new[] { "Tea", "Jam" }), TypedColumn.New("Price", new[] { 2.5m, 4m })), "Products");
			SelectNode sales = new SelectNode(orders) { Alias = "Sales" };
			// A left outer join keeps every order, so Oil, which matches no product Name, is
			// expected to come through with a null Price.
			sales.Joins.Add(new JoinNode(products, JoinType.LeftOuter, new JoinCondition(new QueryColumn(orders, "Product"), new QueryColumn(products, "Name"))));
			sales.Columns.Add(new QueryColumn(orders, "Product"));
			sales.Columns.Add(new QueryColumn(orders, "Qty"));
			sales.Columns.Add(new QueryColumn(products, "Price"));
			DashboardFederationDataSource federation = new DashboardFederationDataSource("Sales data");
			federation.Queries.Add(sales);
			federation.Fill();
			IDataFlowStorage storage = ((IDashboardDataSourceInternal)federation).GetStorage("Sales");
			Console.WriteLine("Federation \"{0}\", query Sales (orders left-joined to products):", federation.Name);
			// The header names each column's type with Nullable unwrapped, so a nullable decimal
			// shows as Decimal.
			Console.WriteLine("  " + string.Join(" | ", storage.Select(column => column.Name + " (" + (Nullable.GetUnderlyingType(column.Type) ?? column.Type).Name + ")")));
			for(int row = 0; row < storage.RowCount; row++)
				Console.WriteLine("  " + string.Join(" | ", storage.Select(column => column.GetValue(row) ?? "null")));
		}
		static string Describe(CardRowElement element) {
			CardRowDataElement data = element as CardRowDataElement;
			if(data != null)
				return string.Format("{0} value, {1}, font {2}, colour {3}", data.ValueType, data.HorizontalAlignment, data.FontSize, data.PredefinedForeColor);
			CardRowTextElement text = element as CardRowTextElement;
			if(text != null)
				return string.Format("text \"{0}\", {1}, font {2}, colour {3}", text.Text, text.HorizontalAlignment, text.FontSize, text.PredefinedForeColor);
			// Any element that is neither a data nor a text element is reported as a delta
			// indicator, without a type check.
			return string.Format("delta indicator, {0}", element.HorizontalAlignment);
		}
	}
	/// <summary>
	/// A caller's data source over in-memory columns.
	/// </summary>
	class MemorySource : IFederationDataProvider {
		readonly TypedColumn[] columns;
		public MemorySource(params TypedColumn[] columns) {
			this.columns = columns;
		}
		public ITypedColumnarData CreateFederationData(string dataMember, CreateFederationDataContext context) {
			// Only the columns named in context.DataFields are passed on, in this source's own
			// order. A requested name with no matching column is simply left out.
			return new TypedColumnarData(columns.Where(column => context.DataFields.Contains(column.Name)));
		}
	}
}
