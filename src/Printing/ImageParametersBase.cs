/*
 * Export enums: FilterStatePresentation and ItemSizeMode carry explicit numeric values, for where
 * the filter state goes and how items are sized, and MasterFilterValueType tells whether a master
 * filter is a value or a range.
 */
using DevExpress.XtraPrinting;
using System;
namespace DevExpress.DashboardCommon.Printing {
	public enum FilterStatePresentation {
		None = 0,
		After = 1,
		AfterAndSplitPage = 2,
		SplitSheet = 3
	}
	public enum ItemSizeMode {
		None = 0,
		Stretch = 1,
		Zoom = 2,
		FitWidth = 3,
	}
	public enum MasterFilterValueType {
		Value,
		Range
	}
}
