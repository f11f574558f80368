/*
 * Three value data types: string, numeric and date-time. String is the default zero value.
 */
namespace DevExpress.DashboardCommon.ViewModel {
	using System;
	using System.Runtime.CompilerServices;
	using DevExpress.DataAccess.ConnectionParameters;
	using DevExpress.DataAccess.Excel;
	using DevExpress.DataAccess.Sql;
	using DevExpress.DataProcessing;

	public enum ValueDataType {
		String,
		Numeric,
		DateTime
	}
}
