/*
 * Declares two contracts for global coloring: one factory builds a ColorRepository for a dashboard
 * id, and one server assembles such a repository from data providers, factories and a palette.
 */
namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IColorRepositoryFactory {
		ColorRepository CreateColorRepository(string dashboardId);
	}
	public interface IColoringServer {
		ColorRepository GetGlobalColoringRepository(string dashboardId, IDataSourceModelsProvider dataSourceModelsProvider, IDataSessionProvider dataSessionProvider, IDashboardItemFactory dashboardItemFactory, IColorRepositoryFactory colorRepositoryFactory, DashboardPalette palette);
	}
}
