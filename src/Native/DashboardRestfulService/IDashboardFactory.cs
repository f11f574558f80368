/*
 * Combines the data source, item and color repository factories, and adds title creation,
 * parameter lookup and layout cloning from a set of items. GetParameters, unlike CreateTitle,
 * takes no dashboard id.
 */
using System.Collections.Generic;

#pragma warning disable 1591

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDashboardFactory : IDataSourceFactory, IDashboardItemFactory, IColorRepositoryFactory {
		DashboardTitle CreateTitle(string dashboardId);
		DashboardParameterCollection GetParameters();
		DashboardLayoutGroup CloneLayout(IEnumerable<DashboardItem> dashboardItems);
	}
}
