/*
 * Wraps an axis point as a filter element entry. A root point, one with no parent, becomes the
 * localized "show all" item, and its selection is one tuple for each of its axis points. Any other
 * point shows its display text and selects only itself. ID, ParentID and IsChecked are fixed
 * defaults here and are virtual so subclasses can override them.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.DashboardCommon.Localization;
using DevExpress.DashboardCommon.Viewer;
using DevExpress.DashboardCommon.ViewerData;
using System.ComponentModel;

namespace DevExpress.DashboardCommon.Native {
	public class FilterElementData : INotifyPropertyChanged {
		public virtual string Caption {
			get {
				return IsRootElement ? GetRootItemCaption() : FilterElementDisplayTextPropertyDescriptor.GetDisplayText(axisPoint);
			}
		}
		public virtual int ParentID { get { return 0; } }
		public virtual int ID { get { return 0; } }
		public virtual bool? IsChecked {
			get { return false; }
			// The setter discards the value, so IsChecked always reads false in this class.
			set { }
		}
		readonly AxisPoint axisPoint;
		internal object UniqueValue {
			get { return axisPoint.UniqueValue; }
		}
		internal AxisPoint AxisPoint {
			get { return axisPoint; }
		}
		bool IsRootElement {
			get { return axisPoint.Parent == null; }
		}
		string GetRootItemCaption() {
			return DashboardLocalizer.GetString(DashboardStringId.FilterElementShowAllItem);
		}
		public event PropertyChangedEventHandler PropertyChanged;
		public FilterElementData(AxisPoint axisPoint) {
			this.axisPoint = axisPoint;
		}
		public virtual IList<AxisPointTuple> GetSelection() {
			if(IsRootElement) {
				return axisPoint.GetAxisPoints().Select(p => new AxisPointTuple(p)).ToList();
			}
			else {
				return new List<AxisPointTuple>() { new AxisPointTuple(axisPoint) };
			}
		}
		/// <summary>
		/// PropertyChanged is raised only through this method, so subclasses can notify bindings
		/// when they override the fixed properties.
		/// </summary>
		protected void RaisePropertyChanged(string propertyName) {
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
