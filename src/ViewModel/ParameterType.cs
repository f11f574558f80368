/*
 * Six parameter value types, numbered from String (0) through Guid (5).
 */
namespace DevExpress.DashboardCommon.ViewModel {
	using System;
	using System.Runtime.CompilerServices;
	using DevExpress.DataAccess.ConnectionParameters;
	using DevExpress.DataAccess.Excel;
	using DevExpress.DataAccess.Sql;

	public enum ParameterType {
		String,
		Int,
		Float,
		Bool,
		DateTime,
		Guid
	}
}
