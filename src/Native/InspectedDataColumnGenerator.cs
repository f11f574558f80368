using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.DashboardCommon.Localization;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Native {
	public static class InspectedDataColumnGenerator {
		/// <summary>
		/// Keeps only axes that have dimensions, and drops the Sparkline axis when asked.
		/// </summary>
		public static List<string> GetSortedAxes(MultiDimensionalData mDData, bool skipSparklineAxis = false) {
			List<string> axes = mDData.Axes.Where(axis => axis.Value.Dimensions.Count > 0 && (!skipSparklineAxis || axis.Key != "Sparkline")).Select(axis => axis.Key).ToList();
			// The comparer looks at the first name only, so it is not a consistent ordering; with
			// two axes it tends to put Argument, Row or Default first, but the result for more
			// axes depends on the sort.
			axes.Sort((axisName1, axisName2) => {
				return axisName1 == "Argument" || axisName1 == "Row" || axisName1 == "Default" ? 0 : 1;
			});
			return axes;
		}
		public static IEnumerable<MeasureDescriptor> GetMeasureColumns(MultiDimensionalData mDData) {
			// Measures without a DataMember are treated as non-column measures and left out.
			foreach (MeasureDescriptor measure in mDData.GetMeasures().Where(measure => !string.IsNullOrEmpty(measure.DataMember))) {
				yield return measure;
			}
		}
		/// <summary>
		/// Yields dimension data members in axis order, then measure data members; unlike the
		/// aggregated table, the Sparkline axis is included here.
		/// </summary>
		public static IEnumerable<string> GetSortedColumns(MultiDimensionalData mDData) {
			List<string> axes = GetSortedAxes(mDData);
			foreach (string axisName in axes) {
				foreach (var dimension in mDData.GetDimensions(axisName))
					yield return dimension.DataMember;
			}
			foreach (var measure in GetMeasureColumns(mDData)) {
				yield return measure.DataMember;
			}
		}
	}
}
