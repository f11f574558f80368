// Stand-in for the pivot engine's server mode (DevExpress.PivotGrid.ServerMode): the grouped
// request that a pivot engine sends to a server, and the reader contract it reads the answer with.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DevExpress.PivotGrid.ServerMode {
	public class ServerModeQueryColumn {
		public ServerModeQueryColumn(string name) {
			Name = name;
		}
		public string Name { get; }
	}
	/// <summary>
	/// A grouped request: the grouping columns, then the aggregates computed per group.
	/// </summary>
	public class ServerModeQueryCriteria {
		public List<ServerModeQueryColumn> Grouping { get; } = new List<ServerModeQueryColumn>();
		public List<ServerModeQueryColumn> Aggregates { get; } = new List<ServerModeQueryColumn>();
	}
	/// <summary>
	/// A forward-only reader over the grouped rows of a server answer.
	/// </summary>
	public interface IPivotQueryResult {
		Expression GetTypedDataExpression(string columnName);
		Func<object> GetUntypedDataMethod(string columnName);
		bool MoveNext();
	}
}
