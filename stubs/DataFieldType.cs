// Stand-in for the outside data access library's field type (DevExpress.DataAccess.Native.Data).
namespace DevExpress.DataAccess.Native.Data {
	public enum DataFieldType {
		Unknown,
		String,
		Bool,
		Integer,
		Double,
		Decimal,
		DateTime
	}
}
