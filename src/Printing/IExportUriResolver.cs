/*
 * Maps a URI string to another, resolved URI string.
 */
using DevExpress.Utils;

namespace DevExpress.DashboardCommon.Printing {
	public interface IExportUriResolver {
		string ResolveUri(string uri);
	}
}
