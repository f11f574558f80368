// Stand-in for the outside data access library's federation query engine
// (DevExpress.DataAccess.Native.DataFederation and its Joiners): it asks the sources of the queries
// for their data and runs each query over that data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DevExpress.Data;
using DevExpress.DataAccess.DataFederation;

namespace DevExpress.DataAccess.Native.DataFederation {
	/// <summary>
	/// Gives the column names of a source, or null where they are not known.
	/// </summary>
	public interface ISourceColumnsProvider {
		string[] GetColumnNames(Source source);
	}
	/// <summary>
	/// Knows no source's columns, so validation against it checks only how a query uses its
	/// sources.
	/// </summary>
	public class IndeterminateSourceColumnsProvider : ISourceColumnsProvider {
		public string[] GetColumnNames(Source source) {
			return null;
		}
	}
	public abstract class SourceDataProviderBase {
		readonly QueryNode[] queries;
		protected SourceDataProviderBase(IEnumerable<QueryNode> queries) {
			this.queries = queries.ToArray();
		}
		protected abstract ITypedColumnarData RetrieveSourceData(Source source, string[] fieldNames, bool includeData, CancellationToken token);
		/// <summary>
		/// For each named query, the columns it reads from each of its sources; names that match no
		/// query are skipped.
		/// </summary>
		public Dictionary<string, Dictionary<Source, string[]>> GetSourceColumnsByQuery(string[] queryNames) {
			Dictionary<string, Dictionary<Source, string[]>> result = new Dictionary<string, Dictionary<Source, string[]>>();
			foreach(QueryNode query in queries.Where(q => queryNames.Contains(q.ActualName)))
				result[query.ActualName] = query.ReadColumns.GroupBy(column => column.Source)
					.ToDictionary(group => group.Key, group => group.Select(column => column.Name).Distinct().ToArray());
			return result;
		}
		/// <summary>
		/// Asks each source once, for all the columns that the queries read from it.
		/// </summary>
		public Dictionary<Source, ITypedColumnarData> GetSourceDatas(bool includeData, Dictionary<string, Dictionary<Source, string[]>> sourceColumnsByQuery, CancellationToken token) {
			Dictionary<Source, ITypedColumnarData> result = new Dictionary<Source, ITypedColumnarData>();
			var columnsBySource = sourceColumnsByQuery.Values.SelectMany(columns => columns).GroupBy(columns => columns.Key);
			foreach(var sourceColumns in columnsBySource) {
				token.ThrowIfCancellationRequested();
				string[] fieldNames = sourceColumns.SelectMany(columns => columns.Value).Distinct().ToArray();
				result.Add(sourceColumns.Key, RetrieveSourceData(sourceColumns.Key, fieldNames, includeData, token));
			}
			return result;
		}
		public Dictionary<string, Dictionary<Source, ITypedColumnarData>> RetrieveSourceDataByQuery(string[] queryNames, bool includeData, CancellationToken token) {
			Dictionary<string, Dictionary<Source, string[]>> sourceColumnsByQuery = GetSourceColumnsByQuery(queryNames);
			return SplitSourceDataByQueries(sourceColumnsByQuery, GetSourceDatas(includeData, sourceColumnsByQuery, token));
		}
		/// <summary>
		/// Gives each query the columns it reads of each of its sources' data.
		/// </summary>
		public static Dictionary<string, Dictionary<Source, ITypedColumnarData>> SplitSourceDataByQueries(Dictionary<string, Dictionary<Source, string[]>> sourceColumnsByQuery, Dictionary<Source, ITypedColumnarData> sourceDatas) {
			return sourceColumnsByQuery.ToDictionary(query => query.Key, query => query.Value.ToDictionary(columns => columns.Key,
				columns => (ITypedColumnarData)new TypedColumnarData(sourceDatas[columns.Key].Columns.Where(column => columns.Value.Contains(column.Name)))));
		}
	}
}
namespace DevExpress.DataAccess.Native.DataFederation.Joiners {
	public static class Joiner {
		/// <summary>
		/// Runs a select over its sources' data: the root's rows, joined in turn to each join's
		/// source, then the selected columns of the joined rows. A source that a left join finds
		/// no row of gives null, so its value-type columns become nullable.
		/// </summary>
		public static ITypedColumnarData Join(QueryNode query, Dictionary<Source, ITypedColumnarData> sourceDatas, IEnumerable<IParameter> parameters, CancellationToken token) {
			SelectNode select = (SelectNode)query;
			List<Source> sources = new List<Source> { select.Root };
			List<int[]> rows = Enumerable.Range(0, sourceDatas[select.Root].RowCount).Select(row => new[] { row }).ToList();
			HashSet<Source> nullableSources = new HashSet<Source>();
			foreach(JoinNode join in select.Joins) {
				token.ThrowIfCancellationRequested();
				int rightCount = sourceDatas[join.Source].RowCount;
				List<int[]> joined = new List<int[]>();
				foreach(int[] row in rows) {
					int[] matches = Enumerable.Range(0, rightCount).Where(right => join.Conditions.All(c => {
						object value = GetValue(sourceDatas, sources, row, c.Left);
						return value != null && value.Equals(GetColumn(sourceDatas, c.Right).GetValue(right));
					})).ToArray();
					if(matches.Length == 0 && join.Type == JoinType.LeftOuter)
						matches = new[] { -1 };
					joined.AddRange(matches.Select(right => row.Concat(new[] { right }).ToArray()));
				}
				rows = joined;
				sources.Add(join.Source);
				if(join.Type == JoinType.LeftOuter)
					nullableSources.Add(join.Source);
			}
			List<TypedColumn> result = new List<TypedColumn>();
			foreach(QueryColumn column in select.Columns) {
				token.ThrowIfCancellationRequested();
				Type type = GetColumn(sourceDatas, column).Info.Type;
				if(nullableSources.Contains(column.Source) && type.IsValueType && Nullable.GetUnderlyingType(type) == null)
					type = typeof(Nullable<>).MakeGenericType(type);
				TypedColumn resultColumn = TypedColumn.NewArray(type, column.ActualName, new ResultColumnInfo { Type = type }, rows.Count);
				for(int i = 0; i < rows.Count; i++)
					resultColumn.Values[i] = GetValue(sourceDatas, sources, rows[i], column);
				result.Add(resultColumn);
			}
			return new TypedColumnarData(result);
		}
		static object GetValue(Dictionary<Source, ITypedColumnarData> sourceDatas, List<Source> sources, int[] row, QueryColumn column) {
			int rowIndex = row[sources.IndexOf(column.Source)];
			return rowIndex < 0 ? null : GetColumn(sourceDatas, column).GetValue(rowIndex);
		}
		static TypedColumn GetColumn(Dictionary<Source, ITypedColumnarData> sourceDatas, QueryColumn column) {
			TypedColumn result = sourceDatas[column.Source].Columns.FirstOrDefault(c => c.Name == column.Name);
			if(result == null)
				throw new InvalidOperationException(string.Format("The source '{0}' gave no column '{1}'.", column.Source.Name, column.Name));
			return result;
		}
	}
}
