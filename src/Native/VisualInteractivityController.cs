/*
 * Holds a visual dashboard item's master-filter selection and pushes it to the interactivity
 * client. The selection starts from the args' default selection, which is cut to its first tuple
 * in Single mode, and clicks then change it. A plain click replaces the selection, while Ctrl or
 * Shift toggles tuples in Multiple mode. Every change reaches the client through UpdateSelection.
 * Separately, the selected element index is kept in the item state, and choosing an element raises
 * an interactivity event.
 */
using System.Collections.Generic;
using DevExpress.DashboardCommon.ViewerData;
using DevExpress.Utils.KeyboardHandler;

namespace DevExpress.DashboardCommon.Native {
	public class VisualInteractivityController : InteractivityControllerBase {
		readonly IInteractivityClient selectionClient;
		readonly IList<string> elementNames = new List<string>();
		readonly DashboardItemMasterFilterMode selectionMode;
		readonly bool enableHighlighting;
		/// <summary>
		/// GetCurrentMasterFilterValues hands out this same list instance, so callers see later
		/// in-place changes.
		/// </summary>
		List<AxisPointTuple> selection = new List<AxisPointTuple>();
		DashboardItemState state;
		bool isSelectElementButtonVisible;
		public override DashboardItemState ItemState {
			get { return state; }
			set { state = value; }
		}
		public override bool IsClearMasterFilterButtonVisible {
			// The clear button exists only in Multiple mode and is enabled only while something is
			// selected.
			get { return selectionMode == DashboardItemMasterFilterMode.Multiple; }
		}
		public override bool IsClearMasterFilterButtonEnabled {
			get { return IsClearMasterFilterButtonVisible && selection.Count > 0; }
		}
		public override bool IsInteractivityEnabled {
			get { return selectionMode != DashboardItemMasterFilterMode.None; }
		}
		public override bool IsHighlightEnabled { get { return enableHighlighting; } }
		public override DashboardItemMasterFilterMode MasterFilterMode { get { return selectionMode; } }
		public override bool CanClearMasterFilter { get { return IsClearMasterFilterButtonEnabled; } }
		public override bool IsSelectElementButtonVisible { get { return isSelectElementButtonVisible; } }
		public VisualInteractivityController(IInteractivityClient selectionClient, IElementContainer elementContainer, DashboardItemVisualInteractivityBaseEventArgs args)
			: base(args.SelectionMode, selectionClient) {
			this.selectionClient = selectionClient;
			this.selectionMode = args.SelectionMode;
			this.enableHighlighting = args.EnableHighlighting;
			this.state = new DashboardItemState(args.DashboardItemName);
			IEnumerable<AxisPointTuple> defaultSelection = null;
			// In None mode no default selection is read, so the selection starts empty.
			switch (selectionMode) {
				case DashboardItemMasterFilterMode.Single:
					defaultSelection = args.GetDefaultSelection();
					if (defaultSelection != null) {
						selection.AddRange(defaultSelection);
						// Single mode keeps only the first default tuple: three defaults leave
						// one.
						if (selection.Count > 1) {
							selection.RemoveRange(1, selection.Count - 1);
						}
					}
					break;
				case DashboardItemMasterFilterMode.Multiple:
					defaultSelection = args.GetDefaultSelection();
					if (defaultSelection != null) {
						selection.AddRange(defaultSelection);
					}
					break;
			}
			// The client is told about the initial selection only when it is non-empty.
			if (selection.Count > 0) {
				UpdateSelection();
			}
			// Without a container, element names stay an empty list and the state keeps its
			// initial layer index.
			if (elementContainer != null) {
				this.elementNames = elementContainer.ElementNames;
				state.SelectedLayerIndex = elementContainer.SelectedElementIndex;
				isSelectElementButtonVisible = elementContainer.ElementSelectionEnabled;
			}
		}
		/// <summary>
		/// The cast throws for any other controller type. The list is copied so the two controllers
		/// do not share it, and the client is always notified.
		/// </summary>
		public override void Assign(InteractivityControllerBase controller) {
			VisualInteractivityController visualTarget = (VisualInteractivityController)controller;
			selection = new List<AxisPointTuple>(visualTarget.selection);
			UpdateSelection();
		}
		public override void ProcessMouseClick(IList<AxisPointTuple> axisPointTuples) {
			ProcessItems(axisPointTuples);
		}
		public override void ProcessMouseDoubleClick(AxisPointTuple axisPointTuple) {
			// A double click acts like a click on that single tuple.
			ProcessItems(new AxisPointTuple[] { axisPointTuple });
		}
		public override void ClearMasterFilterValues() {
			selection.Clear();
			UpdateSelection();
		}
		public override List<AxisPointTuple> GetCurrentMasterFilterValues() {
			return selection;
		}
		/// <summary>
		/// Only the layer index changes, and the event is raised only when a client is present.
		/// </summary>
		public override void SelectElement(int elementIndex) {
			state.SelectedLayerIndex = elementIndex;
			if (selectionClient != null)
				selectionClient.RaiseInteractivityPerformed(new InteractivityPerformedEventArgs(true, false, true, false));
		}
		public override void SelectElement(string elementName) {
			// An unknown name gives index -1, which is stored as is.
			SelectElement(elementNames.IndexOf(elementName));
		}
		void UpdateSelection() {
			selectionClient.SetSelection(selection);
		}
		void ProcessItems(IList<AxisPointTuple> axisPointTuples) {
			if (selectionMode == DashboardItemMasterFilterMode.None)
				return;
			// Ctrl or Shift only extends the selection in Multiple mode; each tuple is added, or
			// removed when it is already selected.
			bool extendSelection = selectionMode == DashboardItemMasterFilterMode.Multiple &&
				(KeyboardHandler.IsControlPressed || KeyboardHandler.IsShiftPressed);
			if (extendSelection) {
				foreach (var axisPointTuple in axisPointTuples) {
					// Toggle example: with [A, B] selected, a Ctrl-click on [B, C] removes B and
					// adds C, giving [A, C].
					var index = Contains(selection, axisPointTuple);
					if (index == -1)
						selection.Add(axisPointTuple);
					else
						selection.RemoveAt(index);
				}
				UpdateSelection();
			} else {
				// A plain click on exactly the tuples already selected leaves the selection as it
				// is and sends no update.
				var selectionIsChanged = IsSelectionChanged(axisPointTuples);
				// With [A] selected, clicking [A] changes nothing and clicking [A, B] replaces the
				// selection. An empty click list therefore never clears it.
				if (selectionIsChanged) {
					selection.Clear();
					selection.AddRange(axisPointTuples);
					UpdateSelection();
				}
			}
		}
		/// <summary>
		/// True if any clicked tuple is missing from the selection, or the selection holds other
		/// tuples too; an empty click list always gives false.
		/// </summary>
		bool IsSelectionChanged(IList<AxisPointTuple> axisPointTuples) {
			foreach (var axisPointTuple in axisPointTuples) {
				var index = Contains(selection, axisPointTuple);
				if (index == -1)
					return true;
			}
			return axisPointTuples.Count > 0 && selection.Count != axisPointTuples.Count;
		}
		/// <summary>
		/// Returns the index of the first element equal to the tuple by Equals, or -1.
		/// </summary>
		int Contains(IList<AxisPointTuple> tupleList, AxisPointTuple tuple) {
			for (var i = 0; i < tupleList.Count; i++) {
				if (tupleList[i].Equals(tuple))
					return i;
			}
			return -1;
		}
	}
}
