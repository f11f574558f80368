/*
 * Collects the rows for a DashboardDataSet. Each row keeps a reference to its set and a list of
 * values.
 */
using System.Collections.Generic;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// Builds the rows that a DashboardDataSet shows.
	/// </summary>
	public class DashboardDataSetInternal {
		readonly List<DashboardDataRowInternal> rows = new List<DashboardDataRowInternal>();
		public DashboardDataSetInternal(string[] columnNames) {
			ColumnNames = columnNames;
		}
		public string[] ColumnNames { get; }
		/// <summary>
		/// Rows exposes the live list, so adding through it has the same effect as AddRow.
		/// </summary>
		public IList<DashboardDataRowInternal> Rows { get { return rows; } }
		/// <summary>
		/// AddRow checks neither that the row's value count matches ColumnNames nor that the row's
		/// DataSet is this set.
		/// </summary>
		public void AddRow(DashboardDataRowInternal row) {
			rows.Add(row);
		}
	}
	public class DashboardDataRowInternal {
		public DashboardDataRowInternal(DashboardDataSetInternal dataSet, IList<object> values) {
			DataSet = dataSet;
			Values = values;
		}
		public DashboardDataSetInternal DataSet { get; }
		public IList<object> Values { get; }
	}
}
