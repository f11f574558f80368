/*
 * Builds small multidimensional data sets by hand and checks how viewers see them: as a flat,
 * read-only bound list of rows, as ordered column and axis names for inspection, and as filter
 * element entries. Three builders share two static measure descriptors and return a two-axis grid,
 * a main axis paired with a sparkline axis, and an axis with a dimension but no points. Each test
 * builds fresh data, so the descriptors are the only state the tests share.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using DevExpress.DashboardCommon.Localization;
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardCommon.ViewerData;
using DevExpress.DataAccess.Native.Data;
using Xunit;

namespace DashboardCommon.Tests {
	public class ViewerDataTests {
		/// <summary>
		/// The first argument becomes the flat-table property name, and the third is what the
		/// inspection test reports as the column, as the asserts below show.
		/// </summary>
		static readonly MeasureDescriptor sales = new MeasureDescriptor("sales", "Sales", "Amount", DataFieldType.Decimal);
		/// <summary>
		/// qty never gets a value and has a null third argument; it appears neither among the
		/// flat-table properties nor among the inspected columns.
		/// </summary>
		static readonly MeasureDescriptor qty = new MeasureDescriptor("qty", "Quantity", null, DataFieldType.Integer);

		// Row: 2020 (Q1, Q2), 2021 (Q1); Column: Bikes (Road), Cars (Sedan).
		static MultiDimensionalData CreateData() {
			// The column axis is passed to the constructor first, yet the flat table and the
			// inspected columns both list the row dimensions before the column dimensions.
			DataAxis column = new DataAxis("Column", new DimensionDescriptor("category", "Category", "Category", DataFieldType.String),
				new DimensionDescriptor("product", null, "Product", DataFieldType.String));
			DataAxis row = new DataAxis("Row", new DimensionDescriptor("year", "Year", "OrderYear", DataFieldType.Integer),
				new DimensionDescriptor("quarter", "Quarter", "OrderQuarter", DataFieldType.String));
			AxisPoint road = column.Root.AddChild("Bikes", "Bikes").AddChild("Road", "Road");
			column.Root.AddChild("Cars", "Cars").AddChild("Sedan", "Sedan");
			AxisPoint y2020 = row.Root.AddChild(2020, "2020");
			AxisPoint q1 = y2020.AddChild("Q1", "Q1");
			y2020.AddChild("Q2", "Q2");
			row.Root.AddChild(2021, "2021").AddChild("Q1", "Q1");
			MultiDimensionalData data = new MultiDimensionalData(new[] { column, row }, new[] { sales, qty });
			// This is the only leaf cell with a value: 2020/Q1 by Bikes/Road, which becomes flat
			// row 0 with "$10".
			data.SetValue(q1, road, sales, 10m, "$10");
			// This value is stored against the column axis root rather than a leaf, and the points
			// are passed in the opposite order from the line above.
			data.SetValue(column.Root, q1, sales, 25m, "$25");
			return data;
		}
		// Default: Road, Sedan; Sparkline: Jan, Feb, Mar with no value at Feb.
		static MultiDimensionalData CreateSparklineData() {
			DataAxis main = new DataAxis("Default", new DimensionDescriptor("product", "Product", "Product", DataFieldType.String));
			// This axis gets no flat-table column; its points fold into the single sparkline text
			// column.
			DataAxis sparkline = new DataAxis("Sparkline", new DimensionDescriptor("month", "Month", "OrderMonth", DataFieldType.Integer));
			AxisPoint road = main.Root.AddChild("Road", "Road");
			main.Root.AddChild("Sedan", "Sedan");
			AxisPoint jan = sparkline.Root.AddChild(1, "Jan");
			// Feb gets no value, so it is left out of the sparkline text.
			sparkline.Root.AddChild(2, "Feb");
			AxisPoint mar = sparkline.Root.AddChild(3, "Mar");
			MultiDimensionalData data = new MultiDimensionalData(new[] { main, sparkline }, new[] { sales });
			data.SetValue(jan, road, sales, 5m, "5");
			// Jan and Mar are set with the points in opposite orders, and both still appear in the
			// sparkline text.
			data.SetValue(road, mar, sales, 7m, "7");
			// A null sparkline point stores Road's total, which feeds the plain "sales" column
			// when AddSparklineTotal is set.
			data.SetValue(road, null, sales, 12m, "12");
			return data;
		}
		/// <summary>
		/// This data has a dimension and a measure but no axis points, so every consumer below sees
		/// nothing.
		/// </summary>
		static MultiDimensionalData CreateEmptyData() {
			DataAxis main = new DataAxis("Default", new DimensionDescriptor("product", "Product", "Product", DataFieldType.String));
			return new MultiDimensionalData(new[] { main }, new[] { sales });
		}

		[Fact]
		public void FlatTable() {
			DashboardAggregatedDataSource source = new DashboardAggregatedDataSource(CreateData(), new AggregatedDataSourceArgs());
			// 6 = 3 row leaves (2020 Q1, 2020 Q2, 2021 Q1) times 2 column leaves (Road, Sedan),
			// giving one row per pair of leaves.
			Assert.Equal(6, source.Count);
			Assert.Equal(new[] { "year", "quarter", "category", "product", "sales" }, source.Properties.Cast<PropertyDescriptor>().Select(p => p.Name));
			Assert.Equal(new[] { "2020", "Q1", "Bikes", "Road", "$10" }, new[] { "year", "quarter", "category", "product", "sales" }.Select(c => source.GetDisplayText(c, 0)));
			// Column leaves vary fastest, so row index = row leaf × 2 + column leaf: row 1 is
			// 2020/Q1/Sedan and row 4 is 2021/Q1/Road.
			Assert.Equal("Sedan", source.GetDisplayText("product", 1));
			// No value was set for this cell, so the display text is null rather than empty.
			Assert.Null(source.GetDisplayText("sales", 1));
			Assert.Equal("2021", source.GetDisplayText("year", 4));
			DashboardAggregatedDataSource empty = new DashboardAggregatedDataSource(CreateEmptyData(), new AggregatedDataSourceArgs());
			// With no axis points there are no rows and no properties, even though the axis has a
			// dimension.
			Assert.Empty(empty);
			Assert.Empty(empty.Properties);
		}
		[Fact]
		public void FlatTableBindsThroughTypedList() {
			DashboardAggregatedDataSource source = new DashboardAggregatedDataSource(CreateData(), new AggregatedDataSourceArgs());
			PropertyDescriptorCollection properties = ((ITypedList)source).GetItemProperties(null);
			IList rows = source;
			// Property types follow DataFieldType (Integer gives int, Decimal gives decimal), and
			// GetValue returns raw values, not display text.
			Assert.Equal(typeof(int), properties["year"].PropertyType);
			Assert.Equal(typeof(decimal), properties["sales"].PropertyType);
			Assert.Equal(2020, properties["year"].GetValue(rows[0]));
			Assert.Equal(10m, properties["sales"].GetValue(rows[0]));
			// The product dimension's second argument is null, yet DisplayName is "Product", the
			// same as its third argument.
			Assert.Equal("Product", properties["product"].DisplayName);
			Assert.Equal(3, rows.IndexOf(rows.Cast<object>().ElementAt(3)));
			// Both the list and its properties are read-only: adding a row or setting a value
			// throws NotSupportedException.
			Assert.True(rows.IsReadOnly);
			Assert.Throws<NotSupportedException>(() => rows.Add(rows[0]));
			Assert.Throws<NotSupportedException>(() => properties["year"].SetValue(rows[0], 2022));
		}
		[Fact]
		public void FlatTableWithoutAxesHasOneGrandTotalRow() {
			// An axis with no dimensions, whose root alone yields a single row.
			DataAxis axis = new DataAxis("Default");
			MultiDimensionalData data = new MultiDimensionalData(new[] { axis }, new[] { sales });
			data.SetValue(axis.Root, null, sales, 100m, "$100");
			DashboardAggregatedDataSource source = new DashboardAggregatedDataSource(data, new AggregatedDataSourceArgs());
			Assert.Single(source);
			// With no dimensions, the measure is the only property.
			Assert.Equal("sales", Assert.Single(source.Properties.Cast<PropertyDescriptor>()).Name);
			Assert.Equal("$100", source.GetDisplayText("sales", 0));
		}
		[Fact]
		public void FlatTableSparklineColumns() {
			AggregatedDataSourceArgs args = new AggregatedDataSourceArgs { SparklineMeasures = new[] { "sales" }, AddSparklineTotal = true };
			DashboardAggregatedDataSource source = new DashboardAggregatedDataSource(CreateSparklineData(), args);
			// The sparkline measure gets a "<name>_Sparkline" column placed before its total
			// column; the month dimension gets no column.
			Assert.Equal(new[] { "product", "sales_Sparkline", "sales" }, source.Properties.Cast<PropertyDescriptor>().Select(p => p.Name));
			// The expected text joins each argument's display text to its value with one localized
			// separator and the pairs with another; Feb has no value and is skipped.
			string text = "Jan" + DashboardLocalizer.GetString(DashboardStringId.SparklineArgumentValueSeparator) + "5"
				+ DashboardLocalizer.GetString(DashboardStringId.SparklineValuesSeparator) + "Mar" + DashboardLocalizer.GetString(DashboardStringId.SparklineArgumentValueSeparator) + "7";
			Assert.Equal(text, source.GetDisplayText("sales_Sparkline", 0));
			Assert.Equal(text, source.Properties["sales_Sparkline"].GetValue(source[0]));
			// The column is typed string whatever the measure's type.
			Assert.Equal(typeof(string), source.Properties["sales_Sparkline"].PropertyType);
			// The total column shows the value stored with a null sparkline point.
			Assert.Equal("12", source.GetDisplayText("sales", 0));
			// Sedan has no values, which gives an empty string here rather than null.
			Assert.Equal(string.Empty, source.GetDisplayText("sales_Sparkline", 1));
			args.AddSparklineTotal = false;
			// Without AddSparklineTotal the plain sales column is dropped, so looking it up by
			// name gives null.
			Assert.Null(new DashboardAggregatedDataSource(CreateSparklineData(), args).Properties["sales"]);
		}
		[Fact]
		public void FlatTableBinaryValuesAndBadCells() {
			DataAxis axis = new DataAxis("Default", new DimensionDescriptor("photo", "Photo", "Photo", DataFieldType.Unknown));
			axis.Root.AddChild(new byte[] { 1, 2 }, "System.Byte[]");
			DashboardAggregatedDataSource source = new DashboardAggregatedDataSource(new MultiDimensionalData(new[] { axis }, new MeasureDescriptor[0]), new AggregatedDataSourceArgs());
			// Both the display text and the bound value are the placeholder "[Object]", not the
			// axis point's own text.
			Assert.Equal("[Object]", source.GetDisplayText("photo", 0));
			Assert.Equal("[Object]", source.Properties["photo"].GetValue(source[0]));
			// An out-of-range row (only row 0 exists), a negative index and an unknown column name
			// all give null instead of throwing.
			Assert.Null(source.GetDisplayText("photo", 1));
			Assert.Null(source.GetDisplayText("photo", -1));
			Assert.Null(source.GetDisplayText("missing", 0));
		}
		[Fact]
		public void InspectedColumns() {
			// Columns are the descriptors' third arguments: row dimensions, then column
			// dimensions, then measures; qty is missing.
			Assert.Equal(new[] { "OrderYear", "OrderQuarter", "Category", "Product", "Amount" }, InspectedDataColumnGenerator.GetSortedColumns(CreateData()));
			MultiDimensionalData sparklineData = CreateSparklineData();
			Assert.Equal(new[] { "Product", "OrderMonth", "Amount" }, InspectedDataColumnGenerator.GetSortedColumns(sparklineData));
			// Passing true leaves out the Sparkline axis.
			Assert.Equal(new[] { "Default" }, InspectedDataColumnGenerator.GetSortedAxes(sparklineData, true));
			// An axis without dimensions is not listed.
			Assert.Empty(InspectedDataColumnGenerator.GetSortedAxes(new MultiDimensionalData(new[] { new DataAxis("Default") }, new[] { sales })));
		}
		[Fact]
		public void FilterElementEntries() {
			MultiDimensionalData data = CreateData();
			FilterElementData root = new FilterElementData(data.Axes["Row"].Root);
			Assert.Equal(DashboardLocalizer.GetString(DashboardStringId.FilterElementShowAllItem), root.Caption);
			// Selecting the root selects every point GetAxisPoints returns, each wrapped as a
			// one-point tuple.
			Assert.Equal(data.GetAxisPoints("Row").Select(p => new AxisPointTuple(p)), root.GetSelection());
			// GetAxisPoints lists the row leaves as 2020 Q1, 2020 Q2, 2021 Q1, so index 1 is the
			// 2020 Q2 point.
			AxisPoint q2 = data.GetAxisPoints("Row").ElementAt(1);
			FilterElementData entry = new FilterElementData(q2);
			Assert.Equal("Q2", entry.Caption);
			Assert.Equal(new AxisPointTuple(q2), Assert.Single(entry.GetSelection()));
			// An axis with no points gives an empty selection for its root.
			Assert.Empty(new FilterElementData(CreateEmptyData().Axes["Default"].Root).GetSelection());
		}
	}
}
