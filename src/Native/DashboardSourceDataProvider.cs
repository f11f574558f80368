/*
 * Supplies source data to data federation queries from dashboard data sources, passing the
 * constructor's parameters and the caller's cancellation token along with every request. When data
 * is wanted, the data source's federation provider builds it. For schema only, the source's schema
 * provider is used if it has one. Otherwise typed columns are built from the requested field
 * names, with types taken from the data source's pick manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DevExpress.Data;
using DevExpress.DataAccess.DataFederation;
using DevExpress.DataAccess.Native.DataFederation;

namespace DevExpress.DashboardCommon.Native {
	class DashboardSourceDataProvider : SourceDataProviderBase {
		readonly IEnumerable<IParameter> sourceParameters;
		public DashboardSourceDataProvider(IEnumerable<QueryNode> queries, IEnumerable<IParameter> sourceParameters)
			: base(queries) {
			this.sourceParameters = sourceParameters;
		}
		protected override ITypedColumnarData RetrieveSourceData(Source source, string[] fieldNames, bool includeData, CancellationToken token) {
			// Both checks run before includeData is looked at, so a data source without
			// IFederationDataProvider is rejected even for a schema-only request.
			if (source?.DataSource == null)
				throw new ArgumentException("Cannot create data from NULL DataSource.");
			var dataProvider = source.DataSource as IFederationDataProvider;
			if (dataProvider == null)
				throw new NotSupportedException(string.Format("The {0} DataSource is not supported for Data Federation.", source.DataSource.GetType()));
			ITypedColumnarData data;
			if (includeData) {
				data = dataProvider.CreateFederationData(source.DataMember, new CreateFederationDataContext {
					DataFields = fieldNames,
					Parameters = sourceParameters,
					CancellationToken = token
				});
			} else {
				var schemaProvider = source.DataSource as IFederationDataSchemaProvider;
				if (schemaProvider != null) {
					data = schemaProvider.CreateFederationDataSchema(source.DataMember, new CreateFederationDataContext {
						DataFields = fieldNames,
						Parameters = sourceParameters,
						CancellationToken = token
					});
				} else {
					// Gives one column per requested field, in order. The type falls back to
					// object when the source is not IDashboardDataSourceInternal, has no pick
					// manager, or the manager returns no type for the field.
					data = new TypedColumnarData(fieldNames.Select(s => {
						var type = (source.DataSource as IDashboardDataSourceInternal)?.GetPickManager(source.DataMember)?.GetFieldSourceType(s) ?? typeof(object);
						return TypedColumn.NewArray(type, s, new ResultColumnInfo { Type = type });
					}));
				}
			}
			// A token cancelled during the build throws OperationCanceledException here instead of
			// returning the built data.
			token.ThrowIfCancellationRequested();
			return data;
		}
	}
}
