/*
 * Describes a data source request by dashboard id, data source id, the source's XML, query name,
 * parameters and column names; all six properties are read-only.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Excel;
using DevExpress.DataAccess.Sql;
using DevExpress.Xpo.DB;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDataSourceKey {
		String DashboardId { get; }
		String DataSourceId { get; }
		XElement DataSourceXml { get; }
		String QueryName { get; }
		IEnumerable<IParameter> Parameters { get; }
		IEnumerable<string> Columns { get; }
	}
}
