using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// Distinct rows of dimension values.
	/// </summary>
	public interface IValuesSet {
		IEnumerable<ISelectionRow> Rows { get; }
	}
	/// <summary>
	/// A row of values that equals any other row holding equal values in the same order.
	/// </summary>
	public interface ISelectionRow : IEnumerable<object> {
		object this[int index] { get; }
	}
	/// <summary>
	/// Keeps the first of equal rows, in the order given.
	/// </summary>
	public class ValuesSet : IValuesSet {
		readonly List<ISelectionRow> rows = new List<ISelectionRow>();
		public ValuesSet(IEnumerable<IEnumerable<object>> rows) {
			HashSet<ISelectionRow> added = new HashSet<ISelectionRow>();
			foreach(ISelectionRow row in rows.Select(values => values.AsSelectionRow())) {
				if(added.Add(row))
					this.rows.Add(row);
			}
		}
		public IEnumerable<ISelectionRow> Rows { get { return rows; } }
	}
	public static class ValuesSetHelper {
		public static IEnumerable<ISelectionRow> AsSelectionRows(IValuesSet values) {
			return values.Rows;
		}
		public static ISelectionRow AsSelectionRow(this IEnumerable<object> values) {
			return new SelectionRow(values.ToArray());
		}
	}
	class SelectionRow : ISelectionRow {
		readonly object[] values;
		public SelectionRow(object[] values) {
			this.values = values;
		}
		public object this[int index] { get { return values[index]; } }
		public IEnumerator<object> GetEnumerator() {
			return ((IEnumerable<object>)values).GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return values.GetEnumerator();
		}
		public override bool Equals(object obj) {
			ISelectionRow row = obj as ISelectionRow;
			return row != null && values.SequenceEqual(row);
		}
		public override int GetHashCode() {
			return values.Aggregate(17, (hash, value) => hash * 31 + (value == null ? 0 : value.GetHashCode()));
		}
	}
}
