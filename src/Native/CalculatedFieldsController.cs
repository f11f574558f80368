using System;
using System.Collections.Generic;

namespace DevExpress.DashboardCommon.Native {
	public interface ICalculatedFieldsController {
		void OnParametersChanged(IEnumerable<string> parameterNames);
	}
	public class CalculatedFieldsController : ICalculatedFieldsController {
		public event EventHandler ConstructTree;
		public CalculatedFieldsController(IDashboardDataSource dataSource) {
			throw new NotImplementedException();
		}
		public CalculatedFieldCollection CalculatedFields { get { throw new NotImplementedException(); } }
		public void ClearTypesCache() {
			throw new NotImplementedException();
		}
		public void OnParametersChanged(IEnumerable<string> parameterNames) {
			throw new NotImplementedException();
		}
	}
}
