/*
 * Three button states: hidden, shown but disabled, or enabled. Hidden is the default zero value,
 * so an uninitialized field means hidden.
 */
namespace DevExpress.DashboardCommon.ViewModel {
	using System.Runtime.CompilerServices;
	using DevExpress.DataAccess.ConnectionParameters;
	using DevExpress.DataAccess.Excel;
	using DevExpress.DataAccess.Sql;
	using DevExpress.DataProcessing;

	public enum ButtonState {
		Hidden,
		Disabled,
		Enabled
	}
}
