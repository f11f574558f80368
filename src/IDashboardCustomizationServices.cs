namespace DevExpress.DashboardCommon {
	/// <summary>
	/// Customization services that a data service hands to the data sources it fills.
	/// </summary>
	public interface IObjectDataSourceCustomFillService {
	}
	public interface IDashboardExcelCustomizationService {
	}
	public interface IDashboardExtractCustomizationService {
	}
	public interface IDashboardSqlCustomizationService {
	}
}
