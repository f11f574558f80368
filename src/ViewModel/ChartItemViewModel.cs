/*
 * Chart argument value types, and selection flags in which Points (3) equals Argument (1) combined
 * with Series (2).
 */
using System;

namespace DevExpress.DashboardCommon.ViewModel {
	public enum ChartArgumentType {
		String,
		DateTime,
		Integer,
		Float,
		Double,
		Decimal
	}
	[Flags]
	public enum ChartSelectionModeViewModel {
		Argument = 1,
		Series = 1 << 1,
		Points = 3,
	};
}
