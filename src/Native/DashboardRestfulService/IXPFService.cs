/*
 * Serves one Dashboard to a client. It provides item data, grid data and filter info for an item
 * state, plus underlying data, layout, palette, parameter values, dimension unique values, field
 * lists, expression types and export. It also holds a global ColorRepository, which callers read
 * or reset, alongside separate caches created per item. The data methods that take a
 * CancellationToken let callers abandon long requests. RefreshDataSource and ReloadDataSource
 * match IDashboardDataServer's methods but take no data events provider.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Native;
using DevExpress.DashboardCommon.ViewModel;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Viewer;
using DevExpress.Xpo.DB;
using System.Windows;
using DevExpress.DashboardCommon.Native;
using DevExpress.DashboardCommon.Printing;
using DevExpress.DataAccess.Native.Data;
using DevExpress.Data;
using DevExpress.DataProcessing;
using DevExpress.DataAccess.Sql;
using DevExpress.DashboardCommon.Export;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IXPFService {
		Dashboard Dashboard { get; }

		void ResetGlobalColoringCache(ColorRepository cache);
		ColorRepository GetGlobalColoringCache();
		ColorRepository CreateItemColoringCache(XpfItemState state);

		void RefreshDataSource(string dataSourceName, Dictionary<string, List<string>> schema);

		void ReloadDataSource(string dataSourceName, string[] queries, List<IParameter> parameters);

		DevExpress.DashboardCommon.Layout.DashboardPane GetLayout();

		DashboardItemDataInfo GetDashboardItemData(XpfItemState state, CancellationToken token);
		/// <summary>
		/// This overload adds a DashboardState to the item state that the overload above receives
		/// alone.
		/// </summary>
		DashboardItemDataInfo GetDashboardItemData(XpfItemState state, DashboardState dashboardState, CancellationToken token);

		/// <summary>
		/// columnValues and rowValues are untyped lists; untypedColumnNames is an IList, as in
		/// IDashboardDataServer.ApplyExternalSchema.
		/// </summary>
		DashboardUnderlyingDataSet GetUnderlyingData(XpfItemState state, IList columnValues, IList rowValues, IList untypedColumnNames, CancellationToken cancellationToken);

		DashboardItemDataInfo GetGridData(XpfItemState state, CancellationToken token);
		DashboardItemDataInfo GetFilterInfo(XpfItemState state, CancellationToken token);

		DashboardPalette GetDashboardPalette();

		IPrintable GetPrintableComponent(ExportInfo exportInfo, DashboardState state, ClientExportInfoOwner stateOwner);

		/// <summary>
		/// Returns a report holder together with an ExportInfo as a tuple, whereas
		/// GetPrintableComponent returns only the printable component.
		/// </summary>
		Tuple<IReportHolder, ExportInfo> GetReportInfo(ExportInfo exportInfo, DashboardState dashboardState, ClientExportInfoOwner stateOwner);

		IEnumerable<ParameterValueViewModel> GetParameterValues(string dataSourceId, Type parameterType, DynamicListLookUpSettings lookUpSettings, DashboardState state);

		IEnumerable<object> GetDimensionUniqueValues(string dataSourceId, string queryName, string itemId, string dimensionId, DashboardState state);

		void PerformExport(Stream stream, ExportInfo exportInfo, DashboardState state, ClientExportInfoOwner stateOwner);

		IEnumerable<DataFieldModel> GetFieldList(string dataSourceId, string queryName, string fieldPath);
		DataFieldModel GetDataField(string dataSourceId, string queryName, string dataMember);

		string GetOlapDimensionMemberCaption(string dataSourceId, string columnName, string memberName);

		DataFieldType QueryExpressionType(string dataSourceId, string queryName, string expression, string fieldName);
	}
}
