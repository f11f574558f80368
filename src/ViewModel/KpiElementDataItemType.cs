/*
 * Whether a KPI element's data item is a measure or a delta; Measure is the default zero value.
 */
using System.Runtime.CompilerServices;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Excel;
using DevExpress.DataAccess.Sql;
using DevExpress.DataProcessing;

namespace DevExpress.DashboardCommon.ViewModel {
	public enum KpiElementDataItemType {
		Measure,
		Delta
	}
}
