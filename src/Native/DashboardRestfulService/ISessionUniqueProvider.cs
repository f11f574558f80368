/*
 * Exposes one member, an extended database schema provider, as a read-only property.
 */
using DevExpress.Data;
using DevExpress.DataAccess.Sql;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface ISessionUniqueProvider {
		IDBSchemaProviderEx DbSchemaProviderEx { get; }
	}
}
