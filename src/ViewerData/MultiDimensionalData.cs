using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.DashboardCommon.ViewerData {
	/// <summary>
	/// A dashboard item's viewer data: named axes of point trees and measure values at pairs of
	/// points, where a null point or an axis root stands for the total over that axis.
	/// </summary>
	public class MultiDimensionalData {
		static readonly MeasureValue emptyValue = new MeasureValue(null, null);
		static (AxisPoint, AxisPoint) GetKey(AxisPoint axisPoint1, AxisPoint axisPoint2) {
			AxisPoint point1 = axisPoint1?.Parent == null ? null : axisPoint1;
			AxisPoint point2 = axisPoint2?.Parent == null ? null : axisPoint2;
			if(point1 == null || point2 != null && string.CompareOrdinal(point1.AxisName, point2.AxisName) > 0)
				return (point2, point1);
			return (point1, point2);
		}
		readonly Dictionary<string, DataAxis> axes;
		readonly List<MeasureDescriptor> measures;
		readonly Dictionary<(AxisPoint, AxisPoint, string), MeasureValue> values = new Dictionary<(AxisPoint, AxisPoint, string), MeasureValue>();
		/// <summary>
		/// Build each DataAxis with its dimensions and grow its points from Root with AddChild; pass
		/// the axes and the measures here; then give the values with SetValue.
		/// </summary>
		public MultiDimensionalData(IEnumerable<DataAxis> axes, IEnumerable<MeasureDescriptor> measures) {
			this.axes = axes.ToDictionary(axis => axis.Name);
			this.measures = measures.ToList();
			Axes = new ReadOnlyDictionary<string, DataAxis>(this.axes);
		}
		public IReadOnlyDictionary<string, DataAxis> Axes { get; }
		/// <summary>
		/// True when no axis has a point below its root and no value is set.
		/// </summary>
		public bool IsEmpty { get { return values.Count == 0 && axes.Values.All(axis => !axis.Root.GetPointsAtLevel(1).Any()); } }
		/// <summary>
		/// The deepest-level points of the axis, in order.
		/// </summary>
		public IEnumerable<AxisPoint> GetAxisPoints(string axisName) {
			return axes[axisName].Root.GetAxisPoints();
		}
		/// <summary>
		/// The points of the level of the given dimension, in order; empty for an unknown dimension.
		/// </summary>
		public ReadOnlyCollection<AxisPoint> GetAxisPointsByDimensionId(string dimensionId) {
			foreach(DataAxis axis in axes.Values) {
				int index = axis.Dimensions.ToList().FindIndex(dimension => dimension.ID == dimensionId);
				if(index >= 0)
					return axis.Root.GetPointsAtLevel(index + 1).ToList().AsReadOnly();
			}
			return new List<AxisPoint>().AsReadOnly();
		}
		public IEnumerable<DimensionDescriptor> GetDimensions(string axisName) {
			return axes[axisName].Dimensions;
		}
		public IEnumerable<MeasureDescriptor> GetMeasures() {
			return measures;
		}
		public AxisPointTuple CreateTuple(List<AxisPoint> axisPoints) {
			return new AxisPointTuple(axisPoints);
		}
		public void SetValue(AxisPoint axisPoint1, AxisPoint axisPoint2, MeasureDescriptor measure, object value, string displayText) {
			(AxisPoint point1, AxisPoint point2) = GetKey(axisPoint1, axisPoint2);
			values[(point1, point2, measure.ID)] = new MeasureValue(value, displayText);
		}
		public MeasureValue GetValue(AxisPoint axisPoint1, AxisPoint axisPoint2, MeasureDescriptor measure) {
			return GetValue(axisPoint1, axisPoint2, measure.ID);
		}
		/// <summary>
		/// The value at the two points in either order; a value with null Value and DisplayText where none is set.
		/// </summary>
		public MeasureValue GetValue(AxisPoint axisPoint1, AxisPoint axisPoint2, string measureId) {
			(AxisPoint point1, AxisPoint point2) = GetKey(axisPoint1, axisPoint2);
			MeasureValue value;
			return values.TryGetValue((point1, point2, measureId), out value) ? value : emptyValue;
		}
	}
}
