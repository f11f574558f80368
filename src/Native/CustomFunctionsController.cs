using System;
using System.Collections.Generic;
using DevExpress.Data.Filtering;

namespace DevExpress.DashboardCommon.Native {
	public static class CustomFunctionsController {
		public static IEnumerable<ICustomFunctionOperator> ExpressionFunctionsProvider { get { throw new NotImplementedException(); } }
		public static IEnumerable<ICustomFunctionOperator> AllFunctionsProvider { get { throw new NotImplementedException(); } }
		public static void ReplaceOutdatedFunctions(CalculatedFieldCollection calculatedFields) {
			throw new NotImplementedException();
		}
	}
}
