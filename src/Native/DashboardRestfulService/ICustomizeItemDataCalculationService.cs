/*
 * For one dashboard item, answers whether all totals are calculated and whether requested
 * underlying columns are accepted, given an incoming validity flag.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface ICustomizeItemDataCalculationService {
		bool GetCalculateAllTotals(string dashboardId, string itemId);
		bool ValidateUnderlyingDataColumns(string dashboardId, string itemId, string[] requested, bool valid);
		bool AllowUnlistedColumnsInItemData();
	}
}
