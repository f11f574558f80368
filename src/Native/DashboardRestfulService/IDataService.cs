/*
 * Produces the content of a single dashboard item. The dashboard arrives as an XDocument along
 * with its id, the item id and a StateModel, and the result is a DashboardPaneContentEx.
 */
#pragma warning disable 1591

using System.Xml.Linq;
using DevExpress.DashboardCommon.Printing;
using DevExpress.DashboardCommon.ViewModel;
using DevExpress.DataAccess.Native.Data;
using DevExpress.DataAccess.Native;
using DevExpress.XtraPrinting;
using DevExpress.Utils;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Excel;
using System.Runtime.ExceptionServices;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDataService {
		DashboardPaneContentEx GetItemData(XDocument dashboard, string dashboardId, string itemId, StateModel stateModel);
	}
}
