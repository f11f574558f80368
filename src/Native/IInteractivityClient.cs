using System.Collections.Generic;
using DevExpress.DashboardCommon.ViewerData;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// The viewer of a dashboard item, as the interactivity sees it: its data, what it shows
	/// selected, and where it reports interactivity.
	/// </summary>
	public interface IInteractivityClient {
		MultiDimensionalData MultiDimensionalData { get; }
		IList<ClusterDto> ClustersContent { get; }
		bool IsFirstLoad { get; }
		void SetSelection(List<AxisPointTuple> selection);
		void RaiseInteractivityPerformed(InteractivityPerformedEventArgs e);
	}
	/// <summary>
	/// The layers of an item, such as the maps of a choropleth map or the panes of a pie.
	/// </summary>
	public interface IElementContainer {
		IList<string> ElementNames { get; }
		int SelectedElementIndex { get; }
		bool ElementSelectionEnabled { get; }
	}
	public interface IDrillDownParameters {
		int? CurrentDrillDownLevel { get; }
		Dimension CurrentDrillDownDimension { get; }
		Dictionary<Dimension, object> Values { get; }
	}
}
