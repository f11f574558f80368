using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.Printing;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Native {
	public static class InteractivityExtensions {
		/// <summary>
		/// Adds one entry per dimension that the rows have a column for: dimension i gets the
		/// distinct values of column i, each with its display text in the client's data, or the
		/// value as text where the data does not hold it.
		/// </summary>
		public static void FillMasterFilterValues(List<object[]> values, IInteractivityClient interactivityClient, IList<Dimension> dimensions, List<DimensionFilterValues> filterValues) {
			int columnCount = values.Count == 0 ? 0 : Math.Min(dimensions.Count, values.Max(row => row.Length));
			for(int i = 0; i < columnCount; i++) {
				IList<AxisPoint> points = interactivityClient.MultiDimensionalData.GetAxisPointsByDimensionId(dimensions[i].UniqueId);
				DimensionFilterValues dimensionValues = new DimensionFilterValues(dimensions[i]);
				foreach(object value in values.Where(row => row.Length > i).Select(row => row[i]).Distinct()) {
					AxisPoint point = points.FirstOrDefault(p => Equals(p.UniqueValue, value));
					dimensionValues.Values.Add(new DimensionValue(value, point != null ? point.DisplayText : Convert.ToString(value)));
				}
				filterValues.Add(dimensionValues);
			}
		}
		/// <summary>
		/// True when both lists hold the same rows, in any order.
		/// </summary>
		public static bool IsMasterFilterValuesEquals(this List<object[]> values1, List<object[]> values2) {
			return new HashSet<ISelectionRow>(values1.Select(row => row.AsSelectionRow())).SetEquals(values2.Select(row => row.AsSelectionRow()));
		}
	}
}
