/*
 * Numbering starts at General = 1, so Percent is 5 and the default value 0 names no member.
 */
namespace DevExpress.DashboardCommon.ViewModel {
	public enum NumericFormatType {
		General = 1,
		Number,
		Currency,
		Scientific,
		Percent
	}
}
