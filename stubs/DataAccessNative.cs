// Stand-in for the outside data access library's general helpers (DevExpress.DataAccess and
// DevExpress.DataAccess.Native): collections, locking, instantiation and columnar data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.DataAccess {
	/// <summary>
	/// A collection that tells which items each change removed and added.
	/// </summary>
	public class NotifyingCollection<T> : Collection<T> {
		public event EventHandler<CollectionChangedEventArgs<T>> CollectionChanged;
		protected override void InsertItem(int index, T item) {
			base.InsertItem(index, item);
			RaiseCollectionChanged(new T[0], new[] { item });
		}
		protected override void SetItem(int index, T item) {
			T oldItem = this[index];
			base.SetItem(index, item);
			RaiseCollectionChanged(new[] { oldItem }, new[] { item });
		}
		protected override void RemoveItem(int index) {
			T oldItem = this[index];
			base.RemoveItem(index);
			RaiseCollectionChanged(new[] { oldItem }, new T[0]);
		}
		protected override void ClearItems() {
			T[] oldItems = new T[Count];
			CopyTo(oldItems, 0);
			base.ClearItems();
			RaiseCollectionChanged(oldItems, new T[0]);
		}
		void RaiseCollectionChanged(T[] removedItems, T[] addedItems) {
			if(CollectionChanged != null)
				CollectionChanged(this, new CollectionChangedEventArgs<T>(removedItems, addedItems));
		}
	}
	public class CollectionChangedEventArgs<T> : EventArgs {
		public CollectionChangedEventArgs(T[] removedItems, T[] addedItems) {
			RemovedItems = removedItems;
			AddedItems = addedItems;
		}
		public T[] RemovedItems { get; }
		public T[] AddedItems { get; }
	}
}
namespace DevExpress.DataAccess.Native {
	public interface ICloneable<T> {
		T Clone();
	}
	public interface IAssignable<T> {
		void Assign(T source);
	}
	/// <summary>
	/// Counts nested locks; it is locked until each Lock has its Unlock.
	/// </summary>
	public class Locker {
		int lockCount;
		public bool IsLocked { get { return lockCount > 0; } }
		public void Lock() {
			lockCount++;
		}
		public void Unlock() {
			lockCount--;
		}
	}
	/// <summary>
	/// A dictionary that also takes null as a key.
	/// </summary>
	public class NullableDictionary<TKey, TValue> {
		readonly Dictionary<TKey, TValue> items = new Dictionary<TKey, TValue>();
		bool hasNullKey;
		TValue nullKeyValue;
		public TValue this[TKey key] {
			get {
				TValue value;
				if(!TryGetValue(key, out value))
					throw new KeyNotFoundException(string.Format("The key '{0}' is not present.", key));
				return value;
			}
			set {
				if(key == null) {
					hasNullKey = true;
					nullKeyValue = value;
				} else
					items[key] = value;
			}
		}
		public bool TryGetValue(TKey key, out TValue value) {
			if(key != null)
				return items.TryGetValue(key, out value);
			value = nullKeyValue;
			return hasNullKey;
		}
		public void Clear() {
			items.Clear();
			hasNullKey = false;
			nullKeyValue = default(TValue);
		}
	}
	public static class ActivatorEx {
		/// <summary>
		/// Creates an instance of the generic type closed over typeArguments.
		/// </summary>
		public static T New<T>(Type genericTypeDefinition, params Type[] typeArguments) {
			return (T)Activator.CreateInstance(genericTypeDefinition.MakeGenericType(typeArguments));
		}
	}
	/// <summary>
	/// A value with the name it is known by.
	/// </summary>
	public class Named<T> {
		public Named(string name, T value) {
			Name = name;
			Value = value;
		}
		public string Name { get; }
		public T Value { get; }
	}
	public static class Named {
		public static Named<T> New<T>(string name, T value) {
			return new Named<T>(name, value);
		}
	}
	public class ColumnarDataColumn {
		public ColumnarDataColumn(string name, Type type) {
			Name = name;
			Type = type;
		}
		public string Name { get; }
		public Type Type { get; }
	}
	/// <summary>
	/// Data kept by column: Lists[i] holds the values of Schema[i], one per row.
	/// </summary>
	public class ColumnarData {
		public ColumnarData(ColumnarDataColumn[] schema) : this(schema, Array.ConvertAll(schema, column => (IList)new ArrayList())) {
		}
		public ColumnarData(ColumnarDataColumn[] schema, IList[] lists) {
			Schema = schema;
			Lists = lists;
		}
		public ColumnarDataColumn[] Schema { get; }
		public IList[] Lists { get; }
	}
}
namespace DevExpress.DataAccess.Native.QueryDataSource {
	public interface IQueryCollection<T> : IEnumerable<T> {
		int Count { get; }
		T this[int index] { get; }
	}
	public interface IQueryDataSource<T> {
		IQueryCollection<T> Queries { get; }
	}
}
