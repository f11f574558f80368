/*
 * Acquires a holder that wraps an IDashboardDataSource, taking fill event hooks as input; the
 * broker itself is disposable.
 */
using System;
using DevExpress.Utils;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	public interface IDataSourceBroker : IDisposable {
		IHolder<IDashboardDataSource> Acquire(IFillDataSourceEventsProvider fillEvents);
	}
}
