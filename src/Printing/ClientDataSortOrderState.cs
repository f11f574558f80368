using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.Printing.Core;
using DevExpress.DashboardCommon.ViewModel;
using DevExpress.Charts.Native;
using DevExpress.DashboardCommon.Printing.Native;

namespace DevExpress.DashboardCommon.Printing {
	/// <summary>
	/// Default is 0, so an unset state is Default rather than Reversed.
	/// </summary>
	public enum ClientDataSortOrderState {
		Default,
		Reversed
	}
}
