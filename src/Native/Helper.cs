using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// Turns stored rows of values into the axis points of the loaded data and back. A row holds,
	/// per axis, the unique values of a point's root path, axis after axis.
	/// </summary>
	public static class Helper {
		/// <summary>
		/// One tuple per drilled level: the point reached by the stored values down to that level.
		/// It stops at the first value the data does not hold, so it can be shorter than the values.
		/// </summary>
		public static IEnumerable<AxisPointTuple> ConvertToTuples(List<object> drillDownValues, MultiDimensionalData mDData, string axisName) {
			return GetPath(mDData.Axes[axisName], drillDownValues).Select(point => new AxisPointTuple(point)).ToList();
		}
		/// <summary>
		/// One tuple per row whose values are the root path of a point of the axis; other rows are
		/// skipped, and null gives no tuple.
		/// </summary>
		public static IEnumerable<AxisPointTuple> ConvertToTuples(IEnumerable<DashboardDataRow> rows, MultiDimensionalData mDData, string axisName) {
			DataAxis axis = mDData.Axes[axisName];
			return (rows ?? Enumerable.Empty<DashboardDataRow>())
				.Select(row => FindPoint(axis, row.ToList()))
				.Where(point => point != null)
				.Select(point => new AxisPointTuple(point)).ToList();
		}
		/// <summary>
		/// One tuple per master filter row found in the data; the drill-down values are put before
		/// each row. The axes are those of the dimensions, in the order the dimensions reach them.
		/// A null list, and rows the data does not hold, give no tuple.
		/// </summary>
		public static IEnumerable<AxisPointTuple> ConvertToTuples(List<object[]> masterFilterValues, List<object> drillDownValues, MultiDimensionalData mDData, string[] dimensionIds) {
			List<AxisPointTuple> tuples = new List<AxisPointTuple>();
			if(masterFilterValues == null || masterFilterValues.Count == 0)
				return tuples;
			IList<(DataAxis Axis, int Depth)> axes = GetSelectionAxes(mDData, dimensionIds);
			foreach(object[] row in masterFilterValues) {
				AxisPointTuple tuple = FindTuple(mDData, axes, drillDownValues.Concat(row).ToList());
				if(tuple != null)
					tuples.Add(tuple);
			}
			return tuples;
		}
		/// <summary>
		/// Every distinct row of the data's selection values: one row per combination of the points
		/// at the level of the innermost of the dimensions on each of their axes, holding the values
		/// of the column dimensions in their order. No known dimension gives no row.
		/// </summary>
		public static IValuesSet GetAllSelectionValues(MultiDimensionalData mDData, IEnumerable<string> dimensionIds, IEnumerable<string> columnIds) {
			IList<(DataAxis Axis, int Depth)> axes = GetSelectionAxes(mDData, dimensionIds);
			IEnumerable<IEnumerable<AxisPoint>> combinations = axes.Count == 0 ? Enumerable.Empty<IEnumerable<AxisPoint>>() : new[] { Enumerable.Empty<AxisPoint>() };
			foreach((DataAxis axis, int depth) in axes)
				combinations = combinations.SelectMany(points => axis.Root.GetPointsAtLevel(depth).Select(point => points.Concat(new[] { point })));
			List<string> columns = columnIds.ToList();
			return new ValuesSet(combinations.Select(points => {
				List<AxisPoint> path = points.SelectMany(point => point.RootPath).ToList();
				return columns.Select(id => path.FirstOrDefault(point => point.Dimension.ID == id)?.UniqueValue);
			}));
		}
		/// <summary>
		/// True when both rows hold equal values in the same order.
		/// </summary>
		public static bool DataEquals(object[] values1, object[] values2) {
			return values1.SequenceEqual(values2);
		}
		/// <summary>
		/// The distinct items of the first sequence that the second does not hold.
		/// </summary>
		public static IEnumerable<T> HashSetExcept<T>(IEnumerable<T> first, IEnumerable<T> second) {
			HashSet<T> result = new HashSet<T>(first);
			result.ExceptWith(second);
			return result;
		}

		/// <summary>
		/// The axes of the dimensions, in the order the dimensions reach them, each with the level
		/// of its innermost dimension among them. Unknown dimensions are left out.
		/// </summary>
		internal static IList<(DataAxis Axis, int Depth)> GetSelectionAxes(MultiDimensionalData mDData, IEnumerable<string> dimensionIds) {
			List<(DataAxis Axis, int Depth)> axes = new List<(DataAxis Axis, int Depth)>();
			foreach(string id in dimensionIds) {
				DataAxis axis = mDData.Axes.Values.FirstOrDefault(a => a.Dimensions.Any(d => d.ID == id));
				if(axis == null)
					continue;
				int depth = axis.Dimensions.TakeWhile(d => d.ID != id).Count() + 1;
				int index = axes.FindIndex(a => a.Axis == axis);
				if(index < 0)
					axes.Add((axis, depth));
				else if(axes[index].Depth < depth)
					axes[index] = (axis, depth);
			}
			return axes;
		}
		/// <summary>
		/// The tuple of the points that a row of values reaches: every axis but the last takes as
		/// many values as its depth, the last takes the rest. Null when a point is missing.
		/// </summary>
		internal static AxisPointTuple FindTuple(MultiDimensionalData mDData, IList<(DataAxis Axis, int Depth)> axes, IList<object> values) {
			List<AxisPoint> points = new List<AxisPoint>();
			int start = 0;
			for(int i = 0; i < axes.Count; i++) {
				int count = i == axes.Count - 1 ? values.Count - start : axes[i].Depth;
				AxisPoint point = FindPoint(axes[i].Axis, values.Skip(start).Take(count).ToList());
				if(point == null)
					return null;
				points.Add(point);
				start += count;
			}
			return points.Count > 0 ? mDData.CreateTuple(points) : null;
		}
		/// <summary>
		/// The point whose root path holds exactly these values, or null; no value gives null.
		/// </summary>
		internal static AxisPoint FindPoint(DataAxis axis, IList<object> values) {
			List<AxisPoint> path = GetPath(axis, values).ToList();
			return values.Count > 0 && path.Count == values.Count ? path[path.Count - 1] : null;
		}
		/// <summary>
		/// The points down the axis tree, one per value, while a child with the next value exists.
		/// </summary>
		static IEnumerable<AxisPoint> GetPath(DataAxis axis, IList<object> values) {
			AxisPoint point = axis.Root;
			for(int level = 1; level <= values.Count; level++) {
				point = point.GetPointsAtLevel(level).FirstOrDefault(child => Equals(child.UniqueValue, values[level - 1]));
				if(point == null)
					yield break;
				yield return point;
			}
		}
	}
}
