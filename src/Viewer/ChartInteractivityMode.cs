/*
 * Flags in which Point (3) equals Series | Argument and None is 0. Here Series is 1 and Argument
 * is 2, the reverse of ChartSelectionModeViewModel.
 */
using System;

namespace DevExpress.DashboardCommon.Viewer {
	[Flags]
	public enum ChartInteractivityMode {
		None = 0,
		Series = 1,
		Argument = 2,
		Point = 3
	}
}
