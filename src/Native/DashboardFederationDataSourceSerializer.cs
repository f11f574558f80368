using System;
using System.Xml.Linq;
using DevExpress.DataAccess.Native.DataFederation;

namespace DevExpress.DashboardCommon.Native {
	public class DashboardFederationDataSourceSerializer : IFederationDataSourceSerializer {
		public DashboardFederationDataSourceSerializer(DashboardFederationDataSource dataSource, Func<DataSourceComponentNameController> getNameController, Func<CalculatedFieldsController> getCalculatedFieldsController) {
			throw new NotImplementedException();
		}
		public XElement SaveToXml(IServiceProvider context) {
			throw new NotImplementedException();
		}
		public void LoadFromXml(XElement element, IServiceProvider context) {
			throw new NotImplementedException();
		}
	}
}
