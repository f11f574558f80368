using System;
using DevExpress.DataAccess.Native.Data;

namespace DevExpress.DashboardCommon.Native {
	public static class DescriptorValueTypeHelper {
		/// <summary>
		/// The CLR type of values of the given field type; object for Unknown.
		/// </summary>
		public static Type ToType(DataFieldType dataType) {
			switch(dataType) {
				case DataFieldType.String:
					return typeof(string);
				case DataFieldType.Bool:
					return typeof(bool);
				case DataFieldType.Integer:
					return typeof(int);
				case DataFieldType.Double:
					return typeof(double);
				case DataFieldType.Decimal:
					return typeof(decimal);
				case DataFieldType.DateTime:
					return typeof(DateTime);
				default:
					return typeof(object);
			}
		}
	}
}
