/*
 * Extends the federation serializer. After the base saves or loads, it writes or reads the data
 * source's component name, name and calculated fields. The controllers are fetched through the
 * delegates on every call rather than held, so each save or load works on whatever controller the
 * delegates return at that moment.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using DevExpress.DataAccess.Native.DataFederation;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// Adds to the saved sources and queries the data source's component name, its name and its
	/// calculated fields, which a load puts in place of the present ones.
	/// </summary>
	public class DashboardFederationDataSourceSerializer : FederationDataSourceSerializer {
		readonly Func<DataSourceComponentNameController> getNameController;
		readonly Func<CalculatedFieldsController> getCalculatedFieldsController;

		public DashboardFederationDataSourceSerializer(DashboardFederationDataSource dataSource, Func<DataSourceComponentNameController> getNameController, Func<CalculatedFieldsController> getCalculatedFieldsController)
			: base(dataSource) {
			this.getNameController = getNameController;
			this.getCalculatedFieldsController = getCalculatedFieldsController;
		}
		public override XElement SaveToXml(IServiceProvider context) {
			XElement element = base.SaveToXml(context);
			DataSourceComponentNameController nameController = getNameController();
			element.Add(Attribute("ComponentName", nameController.ComponentName), Attribute("Name", nameController.Name));
			element.Add(new XElement("CalculatedFields", getCalculatedFieldsController().CalculatedFields.Select(field =>
				new XElement("CalculatedField", Attribute("Name", field.Name), Attribute("Expression", field.Expression), Attribute("DataMember", field.DataMember)))));
			return element;
		}
		public override void LoadFromXml(XElement element, IServiceProvider context) {
			base.LoadFromXml(element, context);
			DataSourceComponentNameController nameController = getNameController();
			// A missing attribute casts to null, so it clears the name rather than keeping the old
			// one.
			nameController.ComponentName = (string)element.Attribute("ComponentName");
			nameController.Name = (string)element.Attribute("Name");
			CalculatedFieldCollection calculatedFields = getCalculatedFieldsController().CalculatedFields;
			// The collection is cleared first, so the loaded fields replace the present ones. XML
			// without a CalculatedFields child leaves the collection empty.
			calculatedFields.Clear();
			// Fields are added in document order, and any missing attribute becomes a null
			// property.
			foreach(XElement field in element.Elements("CalculatedFields").Elements("CalculatedField"))
				calculatedFields.Add(new CalculatedField { Name = (string)field.Attribute("Name"), Expression = (string)field.Attribute("Expression"), DataMember = (string)field.Attribute("DataMember") });
		}
	}
}
