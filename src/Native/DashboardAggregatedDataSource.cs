/*
 * Turns multidimensional dashboard data into a read-only table. Each row is one combination of
 * points from the first two dimension-bearing axes, with the sparkline axis left out. Columns come
 * from every sorted axis's dimensions, then from each measure that has a data member. A row stores
 * only its axis points. Dimension columns pick the point whose axis matches, and measure columns
 * ask the data for the value at the row's point pair. A sparkline measure becomes one text cell
 * that joins every sparkline point with its value, and it can get an extra plain column beside it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DevExpress.DashboardCommon.ViewerData;
using DevExpress.DashboardCommon.Localization;

namespace DevExpress.DashboardCommon.Native {
	public class AggregatedDataSourceArgs {
		public bool AddSparklineTotal { get; set; }
		public IEnumerable<string> SparklineMeasures { get; set; }
	} 
	public class DashboardAggregatedDataSource : ReadOnlyTypedList {
		List<AggregatedDataRow> rows = new List<AggregatedDataRow>();
		public DashboardAggregatedDataSource(MultiDimensionalData mDData, AggregatedDataSourceArgs args) {
			// Null or empty data leaves the list with no rows and no columns.
			if (mDData != null && !mDData.IsEmpty) {
				List<string> axes = InspectedDataColumnGenerator.GetSortedAxes(mDData, true);
				CreateRows(axes, mDData);
				CreateColumns(axes, mDData, args);
			}
		}
		void CreateRows(List<string> axes, MultiDimensionalData mDData) {
			// With no dimension-bearing axis, a single row with both points null still gives
			// measure columns one line to show.
			if (axes.Count == 0) {
				rows.Add(new AggregatedDataRow());
			} else {
				// Rows are the cross product in first-axis-then-second order: 3 points on the
				// first axis and 4 on the second give 12 rows. Only the first two axes ever feed
				// rows.
				foreach (AxisPoint axisPoint1 in mDData.GetAxisPoints(axes[0])) {
					if (axes.Count > 1) {
						foreach (AxisPoint axisPoint2 in mDData.GetAxisPoints(axes[1])) {
							rows.Add(new AggregatedDataRow() { Axis1Point = axisPoint1, Axis2Point = axisPoint2 });
						}
					} else {
						rows.Add(new AggregatedDataRow() { Axis1Point = axisPoint1 });
					}
				}
			}
		}
		void CreateColumns(List<string> axes, MultiDimensionalData mDData, AggregatedDataSourceArgs args) {
			foreach (string axisName in axes) {
				foreach (var dimension in mDData.GetDimensions(axisName)) {
					// The column name is the dimension ID, and the same descriptor reads this
					// axis's point out of every row.
					Properties.Add(new AggregatedDimensionPropertyDescriptor(mDData, dimension, axisName));
				}
			}
			foreach (var measure in InspectedDataColumnGenerator.GetMeasureColumns(mDData)) {
				// Membership is decided by measure ID, and a null SparklineMeasures means no
				// measure is treated as a sparkline.
				bool measureIsSparkline = args.SparklineMeasures != null && args.SparklineMeasures.Contains(measure.ID);
				Properties.Add(new AggregatedMeasurePropertyDescriptor(mDData, measure, measureIsSparkline));
				// The extra column gets the bare ID while the sparkline column has the suffix, so
				// measure "Sales" yields "Sales_Sparkline" and "Sales".
				if(measureIsSparkline && args.AddSparklineTotal) {
					Properties.Add(new AggregatedMeasurePropertyDescriptor(mDData, measure, false));
				}
			}
		}
		/// <summary>
		/// Returns null for a row index out of range, an unknown column name, or a column whose
		/// descriptor is not an IDataItemPropertyDescriptor.
		/// </summary>
		public string GetDisplayText(string columnName, int rowIndex) {
			var propertyDescriptor = Properties[columnName] as IDataItemPropertyDescriptor;
			if (rowIndex < 0 || rowIndex >= rows.Count || propertyDescriptor == null)
				return null;
			return propertyDescriptor.GetValueDisplayText(GetItemValue(rowIndex));
		}
		protected override object GetItemValue(int index) {
			return rows[index];
		}
		protected override int GetItemsCount() {
			return rows.Count;
		}
		/// <summary>
		/// AggregatedDataRow does not override Equals, so only the very row instance held in the
		/// list is found.
		/// </summary>
		protected override int IndexOfInternal(object value) {
			AggregatedDataRow row = value as AggregatedDataRow;
			if (row == null)
				return -1;
			return rows.IndexOf(row);
		}
	}
	public class AggregatedDataRow {
		public AxisPoint Axis1Point { get; set; }
		public AxisPoint Axis2Point { get; set; }
		/// <summary>
		/// Matches by axis name against both stored points, and returns null when neither belongs
		/// to that axis or both are null.
		/// </summary>
		public AxisPoint GetAxisPoint(string axisName) {
			if (Axis1Point?.AxisName == axisName) {
				return Axis1Point;
			}
			if (Axis2Point?.AxisName == axisName) {
				return Axis2Point;
			}
			return null;
		}
	}
	public class AggregatedDimensionPropertyDescriptor : ReadOnlyPropertyDescriptor, IDataItemPropertyDescriptor {
		readonly MultiDimensionalData mDData;
		readonly DimensionDescriptor dimensionDescriptor;
		readonly string axisName;
        readonly Type propertyType;
        /// <summary>
        /// The header falls back from Name to DataMember to ID, whichever is first non-null.
        /// </summary>
        static string GetDisplayName(DimensionDescriptor dimensionDescriptor) {
			return dimensionDescriptor.Name ?? dimensionDescriptor.DataMember ?? dimensionDescriptor.ID;
		}
		public AggregatedDimensionPropertyDescriptor(MultiDimensionalData mDData, DimensionDescriptor dimensionDescriptor, string axisName)
			  : base(dimensionDescriptor.ID, GetDisplayName(dimensionDescriptor)) {
			this.mDData = mDData;
			this.dimensionDescriptor = dimensionDescriptor;
			this.axisName = axisName;
		    this.propertyType = DescriptorValueTypeHelper.ToType(dimensionDescriptor.DataType);
		}
		/// <summary>
		/// Binary values are shown as the placeholder "[Object]" in both the value and the display
		/// text, not as raw bytes.
		/// </summary>
		public override object GetValue(object component) {
			DimensionValue dimValue = GetDimensionValue(component);
			if (dimValue == null)
				return null;
			if(dimValue.Value is byte[]) {
				return "[Object]";
			}
			return dimValue.Value;
		}
		string IDataItemPropertyDescriptor.GetValueDisplayText(object component) {
			DimensionValue dimValue = GetDimensionValue(component);
			if(dimValue == null)
				return null;
			if(dimValue.Value is byte[]) {
				return "[Object]";
			}
			return dimValue.DisplayText;
		}
		/// <summary>
		/// The component must be an AggregatedDataRow. A row with no point on this axis yields
		/// null.
		/// </summary>
		DimensionValue GetDimensionValue(object component) {
			var row = component as AggregatedDataRow;
			var axisPoint = row.GetAxisPoint(axisName);
			return axisPoint?.GetDimensionValue(dimensionDescriptor);
		}
		public override Type PropertyType { get { return propertyType; } }
	}
	public class AggregatedMeasurePropertyDescriptor : ReadOnlyPropertyDescriptor, IDataItemPropertyDescriptor {
		const string sparklineColumnId = "_Sparkline";
		readonly MultiDimensionalData mDData;
		readonly MeasureDescriptor measureDescriptor;
		readonly Type propertyType;
        bool isSparkline;
        /// <summary>
        /// "Sales" becomes "Sales_Sparkline" for a sparkline column and stays "Sales" otherwise.
        /// </summary>
        static string GetName(string id, bool isSparklineMeasure) {
			return id + (isSparklineMeasure ? sparklineColumnId : string.Empty);
		}
		static string GetDisplayName(MeasureDescriptor measureDescriptor) {
			return measureDescriptor.Name ?? measureDescriptor.DataMember ?? measureDescriptor.ID;
		}
		public AggregatedMeasurePropertyDescriptor(MultiDimensionalData mDData, MeasureDescriptor measureDescriptor, bool isSparklineMeasure)
			: base(GetName(measureDescriptor.ID, isSparklineMeasure), GetDisplayName(measureDescriptor)) {
			this.mDData = mDData;
			this.measureDescriptor = measureDescriptor;
			// Text rendering needs both the sparkline flag and a real "Sparkline" axis in the
			// data. Without that axis the column keeps its suffixed name but returns plain measure
			// values of the measure's own type.
			this.isSparkline = isSparklineMeasure && mDData.Axes.ContainsKey("Sparkline");
			this.propertyType = this.isSparkline ? typeof(string) : CalculatedFieldTypeHelper.ToType(measureDescriptor.InternalDescriptor.FinalDataType);
		}
		public override object GetValue(object component) {
			AggregatedDataRow row = component as AggregatedDataRow;
			if (!isSparkline)
				return GetMeasureValue(row).Value;
			// The sparkline is built against the row's first axis point only, and the second point
			// is ignored.
			return GetSparklineCellText(row.Axis1Point);
		}
		string IDataItemPropertyDescriptor.GetValueDisplayText(object component) {
			var row = component as AggregatedDataRow;
			if (!isSparkline)
				return GetMeasureValue(row).DisplayText;
			return GetSparklineCellText(row.Axis1Point);
		}
		MeasureValue GetMeasureValue(AggregatedDataRow row) {
			return mDData.GetValue(row.Axis1Point, row.Axis2Point, measureDescriptor);
		}
		/// <summary>
		/// Points whose value is null are skipped, and the values separator is placed only between
		/// entries. For points Jan, Feb, Mar where Feb is null, the text is "Jan", the argument
		/// separator and Jan's value, then the values separator, then "Mar", the argument separator
		/// and Mar's value.
		/// </summary>
		string GetSparklineCellText(AxisPoint defaultAxisPoint) {
			StringBuilder sb = new StringBuilder();
			string separator = string.Empty;
			string argumentSeparator = DashboardLocalizer.GetString(DashboardStringId.SparklineArgumentValueSeparator);
			string valuesSeparator = DashboardLocalizer.GetString(DashboardStringId.SparklineValuesSeparator);
			foreach (AxisPoint sparkLineAxisPoint in mDData.GetAxisPoints("Sparkline")) {
				var sparklineValue = mDData.GetValue(sparkLineAxisPoint, defaultAxisPoint, measureDescriptor.ID);
				if (sparklineValue.Value != null) {
					sb.AppendFormat("{0}{1}{2}{3}", separator, sparkLineAxisPoint.DisplayText, argumentSeparator, sparklineValue.DisplayText);
					separator = valuesSeparator;
				}
			}
			return sb.ToString();
		}
		public override Type PropertyType { get { return propertyType; } }
	}
}
