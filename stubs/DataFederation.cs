// Stand-in for the outside data access library's federation engine
// (DevExpress.DataAccess.DataFederation and its native namespaces): the base of a federation data
// source, its queries over sources and the result table of a query.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.Native.DataFederation;
using DevExpress.DataAccess.Native.QueryDataSource;

namespace DevExpress.DataAccess.DataFederation {
	/// <summary>
	/// A data member of another data source that queries read from. A source loaded from XML gets
	/// its data source afterwards, by the name it was saved under.
	/// </summary>
	public class Source {
		public Source(string name, object dataSource, string dataMember) {
			Name = name;
			DataSource = dataSource;
			DataMember = dataMember;
		}
		public string Name { get; }
		public object DataSource { get; internal set; }
		public string DataMember { get; }
	}
	/// <summary>
	/// A column of a source; Alias names it in a query's result.
	/// </summary>
	public class QueryColumn {
		public QueryColumn(Source source, string name) : this(source, name, null) {
		}
		public QueryColumn(Source source, string name, string alias) {
			Source = source;
			Name = name;
			Alias = alias;
		}
		public Source Source { get; }
		public string Name { get; }
		public string Alias { get; }
		public string ActualName { get { return Alias ?? Name; } }
	}
	public enum JoinType {
		Inner,
		LeftOuter
	}
	/// <summary>
	/// Left is a column of a source before the join, Right a column of the joined source.
	/// </summary>
	public class JoinCondition {
		public JoinCondition(QueryColumn left, QueryColumn right) {
			Left = left;
			Right = right;
		}
		public QueryColumn Left { get; }
		public QueryColumn Right { get; }
	}
	/// <summary>
	/// Joins Source to the sources before it, on rows where every condition's columns are equal.
	/// </summary>
	public class JoinNode {
		public JoinNode(Source source, JoinType type, params JoinCondition[] conditions) {
			Source = source;
			Type = type;
			Conditions = conditions;
		}
		public Source Source { get; }
		public JoinType Type { get; }
		public JoinCondition[] Conditions { get; }
	}
	/// <summary>
	/// A query; its result is stored and read under ActualName, which is its Alias.
	/// </summary>
	public abstract class QueryNode {
		public string Alias { get; set; }
		public string ActualName { get { return Alias; } }
		internal abstract IEnumerable<QueryColumn> ReadColumns { get; }
		internal abstract void Validate(ISourceColumnsProvider sourceColumnsProvider);
	}
	/// <summary>
	/// Selects Columns from Root and the sources joined to it, in the order of Joins.
	/// </summary>
	public class SelectNode : QueryNode {
		public SelectNode(Source root) {
			Root = root;
		}
		public Source Root { get; }
		public List<JoinNode> Joins { get; } = new List<JoinNode>();
		public List<QueryColumn> Columns { get; } = new List<QueryColumn>();
		internal override IEnumerable<QueryColumn> ReadColumns {
			get { return Joins.SelectMany(join => join.Conditions.SelectMany(c => new[] { c.Left, c.Right })).Concat(Columns); }
		}
		/// <summary>
		/// Each join may compare only sources before it with its own source, and each column must
		/// be one that its source gives, where the provider knows that source's columns.
		/// </summary>
		internal override void Validate(ISourceColumnsProvider sourceColumnsProvider) {
			List<Source> sources = new List<Source> { Root };
			foreach(JoinNode join in Joins) {
				foreach(JoinCondition condition in join.Conditions) {
					EnsureSource(condition.Left, sources);
					EnsureSource(condition.Right, new[] { join.Source });
				}
				sources.Add(join.Source);
			}
			foreach(QueryColumn column in Columns)
				EnsureSource(column, sources);
			foreach(QueryColumn column in ReadColumns) {
				string[] sourceColumns = sourceColumnsProvider.GetColumnNames(column.Source);
				if(sourceColumns != null && !sourceColumns.Contains(column.Name))
					throw new InvalidOperationException(string.Format("The query '{0}' names the column '{1}', which the source '{2}' does not have.", ActualName, column.Name, column.Source.Name));
			}
		}
		void EnsureSource(QueryColumn column, IEnumerable<Source> sources) {
			if(!sources.Contains(column.Source))
				throw new InvalidOperationException(string.Format("The query '{0}' names the column '{1}' of the source '{2}', which is unknown at that place.", ActualName, column.Name, column.Source?.Name));
		}
	}
	public class QueryCollection : NotifyingCollection<QueryNode>, IQueryCollection<QueryNode> {
	}
	public class CreateFederationDataContext {
		public string[] DataFields { get; set; }
		public IEnumerable<IParameter> Parameters { get; set; }
		public System.Threading.CancellationToken CancellationToken { get; set; }
	}
	/// <summary>
	/// A data source that gives federation queries its data: the columns named in DataFields, or
	/// all of them when DataFields is null.
	/// </summary>
	public interface IFederationDataProvider {
		ITypedColumnarData CreateFederationData(string dataMember, CreateFederationDataContext context);
	}
	/// <summary>
	/// A data source that gives the columns of its data without the rows.
	/// </summary>
	public interface IFederationDataSchemaProvider {
		ITypedColumnarData CreateFederationDataSchema(string dataMember, CreateFederationDataContext context);
	}
	public abstract class FederationDataSourceBase : Component {
		protected FederationDataSourceBase() {
			Queries = new QueryCollection();
			Queries.CollectionChanged += (sender, e) => RebuildResultSchemaInternal();
		}
		public virtual string Name { get; set; }
		public QueryCollection Queries { get; }
		/// <summary>
		/// Called when the queries change, and with them the result schema.
		/// </summary>
		internal virtual void RebuildResultSchemaInternal() {
		}
		/// <summary>
		/// Fills every query with no parameters.
		/// </summary>
		public void Fill() {
			Fill(new IParameter[0], null);
		}
		/// <summary>
		/// Fills the named queries, or all of them when queriesToFill is null.
		/// </summary>
		public void Fill(IEnumerable<IParameter> sourceParameters, string[] queriesToFill) {
			FillInternal(sourceParameters, queriesToFill);
		}
		protected abstract void FillInternal(IEnumerable<IParameter> sourceParameters, string[] queriesToFill);
		protected abstract IFederationDataSourceSerializer CreateDataSourceSerializer();
		/// <summary>
		/// Throws for a named query that reads an unknown source or column; names that match no
		/// query are skipped.
		/// </summary>
		protected void ValidateQueries(string[] queryNames, ISourceColumnsProvider sourceColumnsProvider) {
			foreach(QueryNode query in Queries)
				if(queryNames.Contains(query.ActualName))
					query.Validate(sourceColumnsProvider);
		}
		/// <summary>
		/// Saves the sources, each with the name of its data source, and the queries; see
		/// FederationDataSourceSerializer.
		/// </summary>
		public XElement SaveToXml() {
			return CreateDataSourceSerializer().SaveToXml(null);
		}
		/// <summary>
		/// Loads what SaveToXml saved in place of the queries. No sources collector is given, so the
		/// loaded sources keep no data source.
		/// </summary>
		public void LoadFromXml(XElement element) {
			CreateDataSourceSerializer().LoadFromXml(element, null);
		}
	}
}
namespace DevExpress.DataAccess.Native.DataFederation {
	/// <summary>
	/// A query result as a list of rows: each row is an array of its values in the order of
	/// Data.Schema. A column shorter than the others reads as null in the rows it lacks.
	/// </summary>
	public class FederationResultTable : ReadOnlyCollection<object[]> {
		public FederationResultTable(string name, ColumnarData data) : base(CreateRows(data)) {
			Name = name;
			Data = data;
		}
		public string Name { get; }
		public ColumnarData Data { get; }
		static IList<object[]> CreateRows(ColumnarData data) {
			int rowCount = data.Lists.Length == 0 ? 0 : data.Lists.Max(list => list.Count);
			return Enumerable.Range(0, rowCount).Select(row => Array.ConvertAll(data.Lists, list => row < list.Count ? list[row] : null)).ToList();
		}
	}
}
