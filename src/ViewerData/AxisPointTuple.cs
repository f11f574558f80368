using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.DashboardCommon.ViewerData {
	/// <summary>
	/// At most one point per axis. Two tuples are equal when they hold points of the same axes
	/// with the same unique values along each point's root path.
	/// </summary>
	public class AxisPointTuple {
		static IEnumerable<object> GetPathValues(AxisPoint axisPoint) {
			return axisPoint.RootPath.Select(point => point.UniqueValue);
		}
		public AxisPointTuple(AxisPoint axisPoint) : this(new[] { axisPoint }) {
		}
		internal AxisPointTuple(IList<AxisPoint> axisPoints) {
			AxisPoints = new ReadOnlyCollection<AxisPoint>(axisPoints.ToList());
		}
		public IList<AxisPoint> AxisPoints { get; }
		public AxisPoint GetAxisPoint(string axisName) {
			return AxisPoints.FirstOrDefault(point => point.AxisName == axisName);
		}
		public override bool Equals(object obj) {
			AxisPointTuple tuple = obj as AxisPointTuple;
			if(tuple == null || tuple.AxisPoints.Count != AxisPoints.Count)
				return false;
			return AxisPoints.All(point => {
				AxisPoint other = tuple.GetAxisPoint(point.AxisName);
				return other != null && GetPathValues(point).SequenceEqual(GetPathValues(other));
			});
		}
		public override int GetHashCode() {
			int hashCode = 0;
			foreach(AxisPoint point in AxisPoints)
				hashCode ^= GetPathValues(point).Aggregate(point.AxisName.GetHashCode(), (hash, value) => hash * 31 + (value == null ? 0 : value.GetHashCode()));
			return hashCode;
		}
	}
}
