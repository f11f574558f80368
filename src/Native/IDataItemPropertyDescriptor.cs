/*
 * Gives display text for a component's value.
 */
namespace DevExpress.DashboardCommon.Native {
	public interface IDataItemPropertyDescriptor {
		string GetValueDisplayText(object component);
	}
}
