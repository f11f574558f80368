/*
 * Holds calculated fields and adds nothing to its NotifyingCollection base.
 */
using DevExpress.DataAccess;

namespace DevExpress.DashboardCommon {
	public class CalculatedFieldCollection : NotifyingCollection<CalculatedField> {
	}
}
