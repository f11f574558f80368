using System.ComponentModel;

namespace DevExpress.DashboardCommon {
	/// <summary>
	/// Where a parameter's dynamic list of values comes from: the value member of each row of a
	/// data member, shown as its display member, or as the value where none is set.
	/// </summary>
	public class DynamicListLookUpSettings {
		public string DataMember { get; set; }
		public string ValueMember { get; set; }
		public string DisplayMember { get; set; }
		/// <summary>
		/// The member whose values order the list; null keeps the order of the rows.
		/// </summary>
		public string SortByMember { get; set; }
		public ListSortDirection SortOrder { get; set; }
	}
}
