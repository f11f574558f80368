using System.Collections.Generic;
using System.Linq;

namespace DevExpress.DashboardCommon.ViewerData {
	/// <summary>
	/// A point of an axis tree; the root has no parent, no dimension and no value.
	/// </summary>
	public class AxisPoint {
		readonly DataAxis axis;
		readonly List<AxisPoint> children = new List<AxisPoint>();
		readonly int level;
		internal AxisPoint(DataAxis axis, AxisPoint parent, object uniqueValue, string displayText) {
			this.axis = axis;
			Parent = parent;
			UniqueValue = uniqueValue;
			DisplayText = displayText;
			level = parent == null ? 0 : parent.level + 1;
		}
		public object UniqueValue { get; }
		public string DisplayText { get; }
		public AxisPoint Parent { get; }
		public string AxisName { get { return axis.Name; } }
		public DimensionDescriptor Dimension { get { return level == 0 ? null : axis.Dimensions[level - 1]; } }
		/// <summary>
		/// The points from the first level below the root down to this one; empty for the root.
		/// </summary>
		public IList<AxisPoint> RootPath {
			get {
				List<AxisPoint> path = new List<AxisPoint>();
				for(AxisPoint point = this; point.Parent != null; point = point.Parent)
					path.Insert(0, point);
				return path;
			}
		}
		/// <summary>
		/// Adds a point of the next level, whose dimension is the axis dimension of that level.
		/// </summary>
		public AxisPoint AddChild(object uniqueValue, string displayText) {
			AxisPoint child = new AxisPoint(axis, this, uniqueValue, displayText);
			children.Add(child);
			return child;
		}
		/// <summary>
		/// The deepest-level points under this one, in order; a deepest-level point gives itself.
		/// </summary>
		public IList<AxisPoint> GetAxisPoints() {
			return GetPointsAtLevel(axis.Dimensions.Count).ToList();
		}
		internal IEnumerable<AxisPoint> GetPointsAtLevel(int pointLevel) {
			if(level == pointLevel)
				return new[] { this };
			return children.SelectMany(child => child.GetPointsAtLevel(pointLevel));
		}
		/// <summary>
		/// The value of the given dimension on this point's path, or null when the dimension is not on it.
		/// </summary>
		public DimensionValue GetDimensionValue(DimensionDescriptor dimension) {
			AxisPoint point = RootPath.FirstOrDefault(p => p.Dimension.ID == dimension.ID);
			return point == null ? null : new DimensionValue(point.UniqueValue, point.DisplayText);
		}
	}
}
