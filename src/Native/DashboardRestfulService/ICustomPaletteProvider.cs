/*
 * Requests a custom palette for a dashboard id; the method returns nothing, so any outcome must
 * travel in the event args.
 */
using DevExpress.Data.Utils;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface ICustomPaletteProvider {
		void RequestCustomPalette(string dashboardId, CustomPaletteEventArgs eventArgs);
	}
}
