/*
 * Wraps the rows of a DashboardDataSetInternal for outside readers. The row list is copied once at
 * construction, so rows added to the internal set later are not seen. Each DashboardDataRow reads
 * through to its internal row's Values list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.Native;

namespace DevExpress.DashboardCommon {
	/// <summary>
	/// Read-only rows of values, one column per dimension.
	/// </summary>
	public class DashboardDataSet : IEnumerable<DashboardDataRow> {
		readonly List<DashboardDataRow> rows;
		public DashboardDataSet(DashboardDataSetInternal data) {
			rows = data.Rows.Select(row => new DashboardDataRow(row)).ToList();
		}
		public IEnumerator<DashboardDataRow> GetEnumerator() {
			return rows.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
	public class DashboardDataRow : IEnumerable<object> {
		readonly DashboardDataRowInternal row;
		internal DashboardDataRow(DashboardDataRowInternal row) {
			this.row = row;
		}
		public int Length { get { return row.Values.Count; } }
		public object this[int index] { get { return row.Values[index]; } }
		public IEnumerator<object> GetEnumerator() {
			return row.Values.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return GetEnumerator();
		}
	}
}
