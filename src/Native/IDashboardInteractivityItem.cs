using System.Collections.Generic;
using System.Threading;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// An item of a dashboard pane as the master-first loader sees it; the data service implements
	/// it.
	/// </summary>
	public interface IDashboardInteractivityItem {
		string DashboardItemName { get; }
		bool IsLoaded { get; }
		bool IsLoading { get; set; }
		MultiDimensionalData CompleteItemData { get; }
		void LoadData(List<DashboardItemState> initialStates, CancellationToken token);
		void OnLoadData(MultiDimensionalData data);
		void SetDataError(string message);
	}
	public interface IDashboardInteractivityItemProvider {
		IDashboardInteractivityItem GetItem(string itemName);
		/// <summary>
		/// The filter behavior of a master item, or null when the item does not filter others.
		/// </summary>
		NeutralFilterBehavior GetMasterItem(string itemName);
	}
	public class DashboardDataLoaderContext {
		public Dictionary<string, List<DashboardItemState>> AllInitialStates { get; set; }
		public IDashboardInteractivityItemProvider ItemProvider { get; set; }
		public Dictionary<string, IList<string>> ItemToMasterGraph { get; set; }
		public CancellationToken CancellationToken { get; set; }
	}
}
