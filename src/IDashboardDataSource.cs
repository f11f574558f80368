using System;
using System.Collections.Generic;
using DevExpress.Data;
using DevExpress.DashboardCommon.Native;

namespace DevExpress.DashboardCommon {
	/// <summary>
	/// A data source of a dashboard, as the dashboard's items read it.
	/// </summary>
	public interface IDashboardDataSource {
		string Filter { get; set; }
		object Data { get; set; }
		bool HasDataProvider { get; }
		bool IsServerModeSupported { get; }
		DataProcessingMode DataProcessingMode { get; set; }
		IDataProvider DataProvider { get; set; }
		OlapDataProvider OlapDataProvider { get; }
		SqlDataProvider SqlDataProvider { get; }
		IEnumerable<IParameter> Parameters { get; }
		bool IsConnected { get; }
		ICalculatedFieldsController GetCalculatedFieldsController();
		IDashboardDataSourceInternal GetDataSourceInternal();
		IDataSourceSchema GetDataSourceSchema(string dataMember);
		Type GetFieldSourceType(string name, string dataMember);
	}
	public interface IDashboardComponent {
		event EventHandler<NameChangingEventArgs> NameChanging;
	}
	public enum DataProcessingMode {
		Client
	}
	/// <summary>
	/// Providers that other data sources fill their data through; a federation has none.
	/// </summary>
	public interface IDataProvider {
	}
	public class OlapDataProvider {
	}
	public class SqlDataProvider {
	}
	/// <summary>
	/// Data sources that the calculated field type resolver tells apart; this library slice holds
	/// neither.
	/// </summary>
	public class DashboardSqlDataSource {
	}
	public class DashboardEFDataSource {
	}
}
