/*
 * Nine window definition modes: specific, by axis, or by groups within an axis, with both
 * orderings of the two axes.
 */
namespace DevExpress.DashboardCommon.Native {
	public enum WindowDefinitionMode {
		Specific,
		Axis1,
		Axis2,
		Axis1AndAxis2,
		Axis2AndAxis1,
		GroupsInAxis1,
		GroupsInAxis2,
		GroupsInAxis1AndAxis2,
		GroupsInAxis2AndAxis1
	}
}
