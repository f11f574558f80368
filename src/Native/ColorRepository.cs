namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// Types that the data service contracts name in their signatures.
	/// </summary>
	public class ColorRepository {
	}
	public interface IDataSourceModelsProvider {
	}
	public interface IDataSessionProvider {
	}
	public class XpfItemState {
	}
	public class DashboardItemDataInfo {
	}
	public class DataLoadingResult {
	}
}
