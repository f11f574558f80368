/*
 * Declares what a dashboard calls on its data sources for schema, data, metadata, parameters and
 * serialization. Its events report changes to name, caption, data, processing mode and filter. The
 * example and tests reach a DashboardFederationDataSource through this interface by casting it,
 * and most members identify the query by a data member or query name string.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Data.PivotGrid;
using DevExpress.DashboardCommon.DataProcessing;
using DevExpress.DashboardCommon.ViewModel;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// What the dashboard itself, not its items, asks of a data source.
	/// </summary>
	public interface IDashboardDataSourceInternal {
		Dashboard Dashboard { get; set; }
		DataSourceProperties Properties { get; }
		bool ContainsMultipleDataMembers { get; }
		bool IsServerSideDataProcessingPossible { get; }
		bool CanEnableServerMode { get; }
		bool ShowComplexCaption { get; }
		event EventHandler<NameChangedEventArgs> NameChanged;
		event EventHandler CaptionChanged;
		event EventHandler<DataChangedEventArgs> DataSourceDataChanged;
		event EventHandler<DataProcessingModeChangedEventArgs> DataProcessingModeChanged;
		event EventHandler<DataSourceChangedEventArgs> DataSourceFilterChanged;
		bool ContainsParametersDisplayMember(string valueMember, string displayMember, string queryName);
		void CreateFileStorage(string queryName, string fileName, CreateFileStorageContext context);
		object GetDataSchema(string queryName);
		IEnumerable<string> GetDataSets();
		EFDataSourceInfo GetEFDataSourceInfo(string dataMember);
		bool GetIsSqlServerMode(DataProcessingMode dataProcessingMode, string queryName);
		IDataSourceMetadata GetMetadata(string dataMember);
		string GetName_13_1();
		OlapDataSourceModelInfo GetOlapDataSourceModel();
		List<ParameterValueViewModel> GetParameterValues(DynamicListLookUpSettings lookUpSettings, IActualParametersProvider provider);
		/// <summary>
		/// The tests read a federation query's field list through this, calculated fields included,
		/// passing the query's alias.
		/// </summary>
		IPickManager GetPickManager(string dataMember);
		IPivotGridDataSource GetPivotDataSource(string dataMember);
		SqlServerModeDataSourceModelInfo GetQueryExecutorData(string dataMember);
		string GetServerModeErrors(string dataMember);
		/// <summary>
		/// Takes a query's alias as the data member. The example reads the filled Sales query's
		/// columns and rows through it.
		/// </summary>
		IDataFlowStorage GetStorage(string dataMember);
		IDataFlowStorage GetStoragePreview(string dataMember, CreateFileStorageContext context);
		bool IsSqlServerMode(string queryName);
		Type ServerGetUnboundExpressionType(string expression, string queryName);
		/// <summary>
		/// The tests expect parameter types set here to reach calculated fields resolved
		/// afterwards, and a later call to replace them.
		/// </summary>
		void SetParameters(IEnumerable<IParameter> parameters);
		XElement SaveToXmlWithCredentials();
	}
	/// <summary>
	/// Receives, from outside the data source, a schema for a data member as an array of strings.
	/// </summary>
	public interface IExternalSchemaConsumer {
		void SetSchema(string dataMember, string[] schema);
	}
	/// <summary>
	/// Gives the parameters, as they are now, that a data source reads its data with.
	/// </summary>
	public interface IActualParametersProvider {
		IEnumerable<IParameter> GetActualParameters();
	}
	/// <summary>
	/// Models of other kinds of data sources; a federation gives none.
	/// </summary>
	public class EFDataSourceInfo {
	}
	public class OlapDataSourceModelInfo {
	}
	public class SqlServerModeDataSourceModelInfo {
	}
}
