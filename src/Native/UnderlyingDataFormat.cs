/*
 * Two formats for underlying data: a data set, or a list paired with a schema.
 */
namespace DevExpress.DashboardCommon.Native {
	public enum UnderlyingDataFormat {
		DataSet,
		ListAndSchema
	}
}
