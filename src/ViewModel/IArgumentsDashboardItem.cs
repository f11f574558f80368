/*
 * Exposes an item's argument dimensions and whether an OLAP continuous scale is supported.
 */
using System.Collections.Generic;
using DevExpress.PivotGrid.Criteria;

namespace DevExpress.DashboardCommon.ViewModel {
	public interface IArgumentsDashboardItem {
		IList<Dimension> Arguments { get; }
		bool OlapContinuousScaleSupported { get; }
	}
}
