using System;
using System.ComponentModel;
using DevExpress.DataAccess.Native;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// Keeps a data source's two names: Name, its caption, and ComponentName, which identifies it
	/// and is the Site's name when it is sited. While the locker is locked, changes raise no events.
	/// </summary>
	public class DataSourceComponentNameController {
		readonly Locker locker;
		readonly Func<ISite> getSite;
		string name;
		string componentName;

		public event EventHandler<NameChangingEventArgs> NameChanging;
		public event EventHandler<NameChangedEventArgs> NameChanged;
		public event EventHandler CaptionChanged;

		public DataSourceComponentNameController(string name, Locker locker, Func<ISite> getSite) {
			this.name = name;
			this.locker = locker;
			this.getSite = getSite;
		}
		/// <summary>
		/// NameChanging is raised before the change, so a handler can reject the name by throwing.
		/// </summary>
		public string ComponentName {
			get {
				ISite site = getSite();
				return site != null ? site.Name : componentName;
			}
			set {
				string oldName = ComponentName;
				if(oldName == value)
					return;
				if(!locker.IsLocked && NameChanging != null)
					NameChanging(this, new NameChangingEventArgs(oldName, value));
				ISite site = getSite();
				if(site != null)
					site.Name = value;
				else
					componentName = value;
				if(!locker.IsLocked && NameChanged != null)
					NameChanged(this, new NameChangedEventArgs(oldName, value));
			}
		}
		public string Name {
			get { return name; }
			set {
				if(name == value)
					return;
				name = value;
				if(!locker.IsLocked && CaptionChanged != null)
					CaptionChanged(this, EventArgs.Empty);
			}
		}
		/// <summary>
		/// The one name that identified a data source before component names: Name, or
		/// ComponentName while no Name is set.
		/// </summary>
		public string Name_13_1 {
			get { return name ?? ComponentName; }
		}
	}
	public class DataSourceProperties {
		public DataSourceProperties(IDashboardDataSource dataSource) {
			DataSource = dataSource;
		}
		public IDashboardDataSource DataSource { get; }
	}
}
