/*
 * Supplies a data session id as a string to whoever needs one.
 */
using DevExpress.DataProcessing;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDataSessionConsumer {
		string GetDataSessionId();
	}
}
