using System;
using DevExpress.DataAccess.Native.Data;

namespace DevExpress.DashboardCommon.Native {
	public static class CalculatedFieldTypeHelper {
		/// <summary>
		/// The CLR type of a calculated or aggregated value; the same mapping as for descriptor values.
		/// </summary>
		public static Type ToType(DataFieldType dataType) {
			return DescriptorValueTypeHelper.ToType(dataType);
		}
	}
}
