/*
 * An internal keyed store: Get takes a key and a factory for producing the item and returns a
 * holder, while MarkAsOutdated flags the entry for a key. Callers dispose the repository itself.
 */
using System;
using DevExpress.Utils;

namespace DevExpress.DashboardCommon.Native.DashboardRestfulService {
	interface IRepository<TKey, TItem> : IDisposable {
		IHolder<TItem> Get(TKey key, Func<TItem> itemFactory);
		void MarkAsOutdated(TKey key);
	}
}
