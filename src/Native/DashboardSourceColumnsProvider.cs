using System;
using System.Collections.Generic;
using DevExpress.DataAccess.DataFederation;
using DevExpress.DataAccess.Native.DataFederation;

namespace DevExpress.DashboardCommon.Native {
	public class DashboardSourceColumnsProvider : ISourceColumnsProvider {
		public static DashboardSourceColumnsProvider Create(Dictionary<Source, ITypedColumnarData> sourceDatas) {
			throw new NotImplementedException();
		}
	}
}
