/*
 * Sort order of client data: the default order or its reverse.
 */
using DevExpress.XtraPrinting;
using DevExpress.DashboardCommon.ViewModel;

namespace DevExpress.DashboardCommon.Printing {
	public enum ClientDataSortOrderState {
		Default,
		Reversed
	}
}
