using System;
using System.Collections.Generic;
using DevExpress.DashboardCommon.Printing;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Native {
	public static class Helper {
		public static IEnumerable<AxisPointTuple> ConvertToTuples(List<object> drillDownValues, MultiDimensionalData mDData, string axisName) {
			throw new NotImplementedException();
		}
		public static IEnumerable<AxisPointTuple> ConvertToTuples(IEnumerable<DashboardDataRow> rows, MultiDimensionalData mDData, string axisName) {
			throw new NotImplementedException();
		}
		public static IEnumerable<AxisPointTuple> ConvertToTuples(List<object[]> masterFilterValues, List<object> drillDownValues, MultiDimensionalData mDData, string[] dimensionIds) {
			throw new NotImplementedException();
		}
		public static IValuesSet GetAllSelectionValues(MultiDimensionalData mDData, IEnumerable<string> dimensionIds, IEnumerable<string> dataMembers) {
			throw new NotImplementedException();
		}
		public static bool DataEquals(object[] values1, object[] values2) {
			throw new NotImplementedException();
		}
		public static IEnumerable<T> HashSetExcept<T>(IEnumerable<T> first, IEnumerable<T> second) {
			throw new NotImplementedException();
		}
	}
	public interface IValuesSet {
	}
	public interface ISelectionRow : IEnumerable<object> {
		object this[int index] { get; }
	}
	public static class ValuesSetHelper {
		public static IEnumerable<ISelectionRow> AsSelectionRows(IValuesSet values) {
			throw new NotImplementedException();
		}
		public static ISelectionRow AsSelectionRow(this IEnumerable<object> values) {
			throw new NotImplementedException();
		}
	}
	public static class InteractivityExtensions {
		public static void FillMasterFilterValues(List<object[]> values, IInteractivityClient interactivityClient, IList<Dimension> dimensions, List<DimensionFilterValues> filterValues) {
			throw new NotImplementedException();
		}
		public static bool IsMasterFilterValuesEquals(this List<object[]> values1, List<object[]> values2) {
			throw new NotImplementedException();
		}
	}
}
