/*
 * Why a content provider changed: item properties, data, or both.
 */
namespace DevExpress.DashboardCommon.Viewer {
	public enum ContentProviderChangeReason {
		ItemProperties,
		Data,
		ItemPropertiesAndData
	}
}
