/*
 * Loads data for every item in a dashboard pane so that each item's masters are loaded before the
 * item itself. Load walks the keys of the item-to-masters graph, and LoadItem recurses into each
 * master first. LoadData then builds the item's states from its masters' states plus its own
 * initial states. One shared context carries the initial states, the item provider, the graph and
 * the cancellation token through every call. IsLoading stops the recursion from running again for
 * an item that is already being processed, so a cycle in the graph ends.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.Native;
using System.Threading;
namespace DevExpress.DashboardCommon.Native {
	public class DashboardPaneAssembleDataLoader  {
		public virtual void Load(Dictionary<string, IList<string>> itemToMasterGraph, Dictionary<string, List<DashboardItemState>> initialStates, IDashboardInteractivityItemProvider dashboardInteractivityItemProvider, CancellationToken token) {
			DashboardDataLoaderContext context = new DashboardDataLoaderContext() { AllInitialStates = initialStates, ItemProvider = dashboardInteractivityItemProvider, ItemToMasterGraph = itemToMasterGraph, CancellationToken = token };
			foreach(string component in itemToMasterGraph.Keys) {
				LoadItem(itemToMasterGraph, component, context);
			}
		}
		void LoadItem(Dictionary<string, IList<string>> itemToMasterGraph, string itemName, DashboardDataLoaderContext context) {
			IDashboardInteractivityItem item = context.ItemProvider.GetItem(itemName);
			if(!item.IsLoaded) {
				if(!item.IsLoading) {
					item.IsLoading = true; 
					// Only masters that are themselves keys of the graph are recursed into, but
					// LoadData still receives the item's full master list.
					var masters = itemToMasterGraph[itemName].Where(masterItem => itemToMasterGraph.ContainsKey(masterItem));
					foreach(string master in masters) {
						LoadItem(itemToMasterGraph, master, context);
					}
				}
				// This is checked again because the recursion may reach this item a second time
				// through a cycle and load it there.
				if(!item.IsLoaded) {
					LoadData(item, itemToMasterGraph[itemName], context);
				}
			}
		}
		protected virtual void LoadData(IDashboardInteractivityItem item, IList<string> masterItems, DashboardDataLoaderContext context) {
			// Masters the provider returns as null are dropped, and so are masters whose optimized
			// state is empty.
			var mastersStates = masterItems.Select(m => context.ItemProvider.GetMasterItem(m)).Where(mi => mi != null).Select(mi => mi.GetOptimizedState()).Where(s => !s.IsEmpty());
			List<DashboardItemState> actualInitialStates = mastersStates.ToList();
			foreach(DashboardItemState initialState in GetInitialStates(item.DashboardItemName, context.AllInitialStates)) {
				// A master's state takes priority. An initial state is added only when no master
				// state already has the same ItemName.
				if(!actualInitialStates.Any(s => s.ItemName == initialState.ItemName))
					actualInitialStates.Add(initialState);
			}
			try {
				item.LoadData(actualInitialStates, context.CancellationToken);
				item.OnLoadData(item.CompleteItemData);
			}
			catch(System.Exception e) {
				item.SetDataError(e.Message);
			}
		}
		/// <summary>
		/// A missing key gives a new empty list. A present key returns the stored list itself.
		/// </summary>
		List<DashboardItemState> GetInitialStates(string itemName, Dictionary<string, List<DashboardItemState>> allInitialStates) {
			if(!allInitialStates.ContainsKey(itemName)) {
				return new List<DashboardItemState>();
			}
			return allInitialStates[itemName];
		}
	}
}
