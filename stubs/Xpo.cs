// Stand-in for the object-relational library's query results (DevExpress.Xpo.DB): the result sets
// of a select, each a list of rows of values.
namespace DevExpress.Xpo.DB {
	public class SelectStatementResultRow {
		public SelectStatementResultRow(object[] values) {
			Values = values;
		}
		public object[] Values { get; }
	}
	public class SelectStatementResult {
		public SelectStatementResult(params SelectStatementResultRow[] rows) {
			Rows = rows;
		}
		public SelectStatementResultRow[] Rows { get; }
	}
	public class SelectedData {
		public SelectedData(params SelectStatementResult[] resultSet) {
			ResultSet = resultSet;
		}
		public SelectStatementResult[] ResultSet { get; }
	}
}
