using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DataAccess.DataFederation;
using DevExpress.DataAccess.Native.DataFederation;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// Gives the columns that the sources returned; a source that returned no data is not known.
	/// </summary>
	public class DashboardSourceColumnsProvider : ISourceColumnsProvider {
		readonly Dictionary<Source, ITypedColumnarData> sourceDatas;
		DashboardSourceColumnsProvider(Dictionary<Source, ITypedColumnarData> sourceDatas) {
			this.sourceDatas = sourceDatas;
		}
		public static DashboardSourceColumnsProvider Create(Dictionary<Source, ITypedColumnarData> sourceDatas) {
			return new DashboardSourceColumnsProvider(sourceDatas);
		}
		public string[] GetColumnNames(Source source) {
			ITypedColumnarData data;
			if(!sourceDatas.TryGetValue(source, out data))
				return null;
			return data.Columns.Select(column => column.Name).ToArray();
		}
	}
}
