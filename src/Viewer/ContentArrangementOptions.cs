/*
 * Combinable flags: AlignCenter (1) and IgnoreMargins (2) together give 3, and Default is 0.
 */
using System;
namespace DevExpress.DashboardCommon.Viewer {
	[Flags] 
	public enum ContentArrangementOptions {
		Default = 0,
		AlignCenter = 1,
		IgnoreMargins = 2
	}
}
