// Stand-in for the outside data access library's federation serialization
// (DevExpress.DataAccess.Native.DataFederation): a federation's sources and queries as XML, and the
// matching of loaded sources to their data sources by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DevExpress.DataAccess.DataFederation;

namespace DevExpress.DataAccess.Native.DataFederation {
	public interface IFederationDataSourceSerializer {
		XElement SaveToXml(IServiceProvider context);
		void LoadFromXml(XElement element, IServiceProvider context);
	}
	/// <summary>
	/// Saved maps each data source that a save wrote to the name it was written under. A name put
	/// there before the save is kept.
	/// </summary>
	public interface ISaveFederationContext {
		Dictionary<object, string> Saved { get; }
	}
	public class FederationSerializationContext : ISaveFederationContext {
		public Dictionary<object, string> Saved { get; } = new Dictionary<object, string>();
	}
	/// <summary>
	/// Collected holds each loaded source under the name of its data source.
	/// </summary>
	public interface IFederationSourcesCollector {
		List<Named<Source>> Collected { get; }
	}
	public class FederationSourcesCollector : IFederationSourcesCollector {
		public List<Named<Source>> Collected { get; } = new List<Named<Source>>();
	}
	public static class ConsistencyHelper {
		/// <summary>
		/// Gives each loaded source the data source of its name, and throws for a name that none of
		/// the data sources has.
		/// </summary>
		public static void EnsureConsistency(IEnumerable<Named<Source>> sources, IEnumerable<Named<object>> dataSources) {
			foreach(Named<Source> source in sources) {
				Named<object> dataSource = dataSources.FirstOrDefault(named => named.Name == source.Name);
				if(dataSource == null)
					throw new InvalidOperationException(string.Format("The source '{0}' reads the data source '{1}', which is missing.", source.Value.Name, source.Name));
				source.Value.DataSource = dataSource.Value;
			}
		}
	}
	/// <summary>
	/// Saves a federation's sources and queries. A query names its sources by their Name, and a
	/// source names its data source: by the name that the ISaveFederationContext service gives it,
	/// or else by "dataSourceN", the first such name not taken.
	/// </summary>
	public class FederationDataSourceSerializer : IFederationDataSourceSerializer {
		readonly FederationDataSourceBase dataSource;
		protected FederationDataSourceSerializer(FederationDataSourceBase dataSource) {
			this.dataSource = dataSource;
		}
		public virtual XElement SaveToXml(IServiceProvider context) {
			ISaveFederationContext saveContext = context?.GetService(typeof(ISaveFederationContext)) as ISaveFederationContext;
			Dictionary<object, string> names = saveContext != null ? saveContext.Saved : new Dictionary<object, string>();
			List<SelectNode> queries = dataSource.Queries.Cast<SelectNode>().ToList();
			IEnumerable<Source> sources = queries.SelectMany(query => new[] { query.Root }.Concat(query.Joins.Select(join => join.Source)).Concat(query.ReadColumns.Select(column => column.Source))).Distinct();
			return new XElement("FederationDataSource",
				new XElement("Sources", sources.Select(source => new XElement("Source", Attribute("Name", source.Name), Attribute("DataSource", GetDataSourceName(source.DataSource, names)), Attribute("DataMember", source.DataMember)))),
				new XElement("Queries", queries.Select(query => new XElement("Query", Attribute("Alias", query.Alias), Attribute("Root", query.Root.Name),
					query.Joins.Select(join => new XElement("Join", Attribute("Source", join.Source.Name), Attribute("Type", join.Type.ToString()),
						join.Conditions.Select(condition => new XElement("Condition", SaveColumn("Left", condition.Left), SaveColumn("Right", condition.Right))))),
					query.Columns.Select(column => SaveColumn("Column", column))))));
		}
		/// <summary>
		/// Replaces the queries with the saved ones. Each loaded source goes to the
		/// IFederationSourcesCollector service under the name of its data source; without that
		/// service, it keeps no data source.
		/// </summary>
		public virtual void LoadFromXml(XElement element, IServiceProvider context) {
			IFederationSourcesCollector collector = context?.GetService(typeof(IFederationSourcesCollector)) as IFederationSourcesCollector;
			Dictionary<string, Source> sources = new Dictionary<string, Source>();
			foreach(XElement sourceElement in element.Elements("Sources").Elements("Source")) {
				Source source = new Source((string)sourceElement.Attribute("Name"), null, (string)sourceElement.Attribute("DataMember"));
				sources.Add(source.Name, source);
				string dataSourceName = (string)sourceElement.Attribute("DataSource");
				if(dataSourceName != null && collector != null)
					collector.Collected.Add(Named.New(dataSourceName, source));
			}
			dataSource.Queries.Clear();
			foreach(XElement queryElement in element.Elements("Queries").Elements("Query")) {
				SelectNode query = new SelectNode(sources[(string)queryElement.Attribute("Root")]) { Alias = (string)queryElement.Attribute("Alias") };
				foreach(XElement joinElement in queryElement.Elements("Join")) {
					JoinType type = (JoinType)Enum.Parse(typeof(JoinType), (string)joinElement.Attribute("Type"));
					JoinCondition[] conditions = joinElement.Elements("Condition").Select(condition => new JoinCondition(LoadColumn(condition.Element("Left"), sources), LoadColumn(condition.Element("Right"), sources))).ToArray();
					query.Joins.Add(new JoinNode(sources[(string)joinElement.Attribute("Source")], type, conditions));
				}
				query.Columns.AddRange(queryElement.Elements("Column").Select(column => LoadColumn(column, sources)));
				dataSource.Queries.Add(query);
			}
		}
		/// <summary>
		/// An attribute, or nothing for a null value.
		/// </summary>
		protected static XAttribute Attribute(string name, string value) {
			return value == null ? null : new XAttribute(name, value);
		}
		static string GetDataSourceName(object dataSource, Dictionary<object, string> names) {
			if(dataSource == null)
				return null;
			string name;
			if(!names.TryGetValue(dataSource, out name)) {
				int number = 1;
				while(names.ContainsValue("dataSource" + number))
					number++;
				name = "dataSource" + number;
				names.Add(dataSource, name);
			}
			return name;
		}
		static XElement SaveColumn(string elementName, QueryColumn column) {
			return new XElement(elementName, Attribute("Source", column.Source.Name), Attribute("Name", column.Name), Attribute("Alias", column.Alias));
		}
		static QueryColumn LoadColumn(XElement element, Dictionary<string, Source> sources) {
			return new QueryColumn(sources[(string)element.Attribute("Source")], (string)element.Attribute("Name"), (string)element.Attribute("Alias"));
		}
	}
}
