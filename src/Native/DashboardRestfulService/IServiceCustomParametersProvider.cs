/*
 * Takes a dashboard id and its parameter list and returns a list of parameters for that dashboard.
 */
using System.Collections.Generic;
using DevExpress.Utils;
using DevExpress.Data;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IServiceCustomParametersProvider {
		List<IParameter> CustomizeParameters(string dashboardId, List<IParameter> parameters);
	}
}
