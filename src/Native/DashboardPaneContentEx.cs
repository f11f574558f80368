/*
 * These are data holders for a map pane's content: attribute names, clusters that pair a geo point
 * with a set of point values, and the full viewport.
 */
namespace DevExpress.DashboardCommon.Native {
	using System.Collections.Generic;
	
	public class DashboardPaneContentEx : DashboardPaneContent {
		public IEnumerable<string> MapAttributesNames { get; set; }
		public IList<ClusterDto> ClustersContent { get; set; }
		public MapViewport FullViewport { get; set; }
	}
	public class ClusterDto {
		public GeoPointEx Cluster { get; set; }
		public IValuesSet Points { get; set; }
	}
}
