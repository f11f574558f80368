// Stand-in for the outside data access library's federation engine
// (DevExpress.DataAccess.DataFederation and its native namespaces): the base of a federation data
// source, its queries over sources, and the columnar data that sources hand in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.DataAccess.Native;
using DevExpress.DataAccess.Native.DataFederation;
using DevExpress.DataAccess.Native.QueryDataSource;

namespace DevExpress.DataAccess.DataFederation {
	public class Source {
		public object DataSource { get; set; }
		public string DataMember { get; set; }
	}
	public abstract class QueryNode {
		public string Alias { get; set; }
		public string ActualName { get { return Alias; } }
	}
	public class QueryCollection : Collection<QueryNode>, IQueryCollection<QueryNode> {
	}
	public class CreateFederationDataContext {
		public string[] DataFields { get; set; }
		public IEnumerable<IParameter> Parameters { get; set; }
		public CancellationToken CancellationToken { get; set; }
	}
	public interface IFederationDataProvider {
		ITypedColumnarData CreateFederationData(string dataMember, CreateFederationDataContext context);
	}
	public interface IFederationDataSchemaProvider {
		ITypedColumnarData CreateFederationDataSchema(string dataMember, CreateFederationDataContext context);
	}
	public abstract class FederationDataSourceBase : Component {
		protected FederationDataSourceBase() {
		}
		public virtual string Name { get; set; }
		public QueryCollection Queries { get; } = new QueryCollection();
		internal virtual void RebuildResultSchemaInternal() {
		}
		protected abstract void FillInternal(IEnumerable<IParameter> sourceParameters, string[] queriesToFill);
		protected abstract IFederationDataSourceSerializer CreateDataSourceSerializer();
		protected void ValidateQueries(string[] queryNames, ISourceColumnsProvider sourceColumnsProvider) {
			throw new NotImplementedException();
		}
		public XElement SaveToXml() {
			throw new NotImplementedException();
		}
	}
}
namespace DevExpress.DataAccess.Native.DataFederation {
	using DevExpress.DataAccess.DataFederation;
	public interface ITypedColumnarData {
	}
	public class ResultColumnInfo {
		public Type Type { get; set; }
	}
	public class TypedColumn {
		public static TypedColumn NewArray(Type type, string name, ResultColumnInfo info) {
			throw new NotImplementedException();
		}
	}
	public class TypedColumnarData : ITypedColumnarData {
		public TypedColumnarData(IEnumerable<TypedColumn> columns) {
			throw new NotImplementedException();
		}
	}
	public interface ISourceColumnsProvider {
	}
	public class IndeterminateSourceColumnsProvider : ISourceColumnsProvider {
	}
	public abstract class SourceDataProviderBase {
		protected SourceDataProviderBase(IEnumerable<QueryNode> queries) {
			throw new NotImplementedException();
		}
		protected abstract ITypedColumnarData RetrieveSourceData(Source source, string[] fieldNames, bool includeData, CancellationToken token);
		public Dictionary<string, Dictionary<Source, string[]>> GetSourceColumnsByQuery(string[] queryNames) {
			throw new NotImplementedException();
		}
		public Dictionary<Source, ITypedColumnarData> GetSourceDatas(bool includeData, Dictionary<string, Dictionary<Source, string[]>> sourceColumnsByQuery, CancellationToken token) {
			throw new NotImplementedException();
		}
		public Dictionary<string, Dictionary<Source, ITypedColumnarData>> RetrieveSourceDataByQuery(string[] queryNames, bool includeData, CancellationToken token) {
			throw new NotImplementedException();
		}
		public static Dictionary<string, Dictionary<Source, ITypedColumnarData>> SplitSourceDataByQueries(Dictionary<string, Dictionary<Source, string[]>> sourceColumnsByQuery, Dictionary<Source, ITypedColumnarData> sourceDatas) {
			throw new NotImplementedException();
		}
	}
	public class FederationResultTable : Collection<object> {
		public FederationResultTable(string name, ColumnarData data) {
			throw new NotImplementedException();
		}
	}
	public interface IFederationDataSourceSerializer {
	}
	public interface ISaveFederationContext {
	}
	public class FederationSerializationContext : ISaveFederationContext {
		public Dictionary<object, string> Saved { get; } = new Dictionary<object, string>();
	}
	public interface IFederationSourcesCollector {
	}
	public class FederationSourcesCollector : IFederationSourcesCollector {
		public List<Source> Collected { get; } = new List<Source>();
	}
	public static class ConsistencyHelper {
		public static void EnsureConsistency(IEnumerable<Source> collected, IEnumerable<Named<object>> saved) {
			throw new NotImplementedException();
		}
	}
}
namespace DevExpress.DataAccess.Native.DataFederation.Joiners {
	using DevExpress.DataAccess.DataFederation;
	public static class Joiner {
		public static ITypedColumnarData Join(QueryNode query, Dictionary<Source, ITypedColumnarData> sourceDatas, IEnumerable<IParameter> parameters, CancellationToken token) {
			throw new NotImplementedException();
		}
	}
}
namespace DevExpress.DataAccess.Extensions {
	using DevExpress.DataAccess.Native.DataFederation;
	public static class TypedColumnarDataExtensions {
		public static ColumnarData ToColumnarData(this ITypedColumnarData data) {
			throw new NotImplementedException();
		}
		public static ColumnarDataColumn[] ToColumnarDataSchema(this ITypedColumnarData data) {
			throw new NotImplementedException();
		}
	}
}
