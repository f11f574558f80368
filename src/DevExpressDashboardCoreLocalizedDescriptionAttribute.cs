using System;
using System.ComponentModel;

namespace DevExpress.DashboardCommon {
	/// <summary>
	/// Describes a property by the key of its localized description.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class DevExpressDashboardCoreLocalizedDescriptionAttribute : DescriptionAttribute {
		public DevExpressDashboardCoreLocalizedDescriptionAttribute(string key) : base(key) {
		}
	}
}
