/*
 * Decides which axes, dimensions and measures become inspected-data columns and in what order.
 * Axes with dimensions come first, ranked by name, then the dimensions' data members, then
 * measures that have a data member.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.DashboardCommon.Localization;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Native {
	public static class InspectedDataColumnGenerator {
		public static List<string> GetSortedAxes(MultiDimensionalData mDData, bool skipSparklineAxis = false) {
			// Axes with no dimensions are dropped, and the Sparkline axis is dropped only on
			// request.
			List<string> axes = mDData.Axes.Where(axis => axis.Value.Dimensions.Count > 0 && (!skipSparklineAxis || axis.Key != "Sparkline")).Select(axis => axis.Key).ToList();
			// Argument, Row and Default come before the other axes.
			Func<string, int> rank = axisName => axisName == "Argument" || axisName == "Row" || axisName == "Default" ? 0 : 1;
			// List.Sort is not stable, so axes of equal rank may not keep their dictionary order.
			axes.Sort((axisName1, axisName2) => rank(axisName1).CompareTo(rank(axisName2)));
			return axes;
		}
		public static IEnumerable<MeasureDescriptor> GetMeasureColumns(MultiDimensionalData mDData) {
			// Measures whose DataMember is null or empty are left out.
			foreach (MeasureDescriptor measure in mDData.GetMeasures().Where(measure => !string.IsNullOrEmpty(measure.DataMember))) {
				yield return measure;
			}
		}
		/// <summary>
		/// Skipping is not requested here, so a Sparkline axis with dimensions contributes its data
		/// members, unlike the aggregated data source's columns.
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
