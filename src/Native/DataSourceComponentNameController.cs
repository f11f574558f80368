using System;
using System.ComponentModel;
using DevExpress.DataAccess.Native;

namespace DevExpress.DashboardCommon.Native {
	public class DataSourceComponentNameController {
		public event EventHandler<NameChangingEventArgs> NameChanging;
		public event EventHandler<NameChangedEventArgs> NameChanged;
		public event EventHandler CaptionChanged;
		public DataSourceComponentNameController(string name, Locker locker, Func<ISite> getSite) {
			throw new NotImplementedException();
		}
		public string ComponentName { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Name { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
		public string Name_13_1 { get { throw new NotImplementedException(); } }
	}
	public class DataSourceProperties {
		public DataSourceProperties(IDashboardDataSource dataSource) {
			throw new NotImplementedException();
		}
	}
}
