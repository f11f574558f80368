/*
 * For a pair of dashboard id and data source id, returns the data source's XML and creates a
 * provider of its calculated field expressions.
 */
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.DataProcessing;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDataSourceFactory {
		XElement GetDataSourceXml(string dashboardId, string dataSourceId);
		ICalculatedFieldsExpressionsProvider CreateCalculatedFieldsProvider(string dashboardId, string dataSourceId);
	}
}
