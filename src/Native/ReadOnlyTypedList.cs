/*
 * Base for read-only bindable lists. Subclasses supply the count, item access and lookup, and
 * every IList member reads through those three or throws NotSupportedException for a write.
 * Binding code that asks ITypedList for columns always gets the same Properties collection,
 * whatever list accessors it passes.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// A read-only list of rows that describes its columns through Properties, for data binding.
	/// </summary>
	public abstract class ReadOnlyTypedList : IList, ITypedList {
		/// <summary>
		/// Starts empty; whatever descriptors are added here are the columns that binding sees.
		/// </summary>
		public PropertyDescriptorCollection Properties { get; } = new PropertyDescriptorCollection(null);
		protected abstract object GetItemValue(int index);
		protected abstract int GetItemsCount();
		protected abstract int IndexOfInternal(object value);
		public int Count { get { return GetItemsCount(); } }
		public object this[int index] { get { return GetItemValue(index); } }
		public int IndexOf(object value) {
			return IndexOfInternal(value);
		}
		public bool Contains(object value) {
			// Relies on IndexOfInternal returning a negative number for a value that is absent.
			return IndexOfInternal(value) >= 0;
		}
		public void CopyTo(Array array, int index) {
			// Writes items at index, index + 1 and so on without checking the target first. A
			// too-short array throws partway, after some items are already written.
			for(int i = 0; i < GetItemsCount(); i++)
				array.SetValue(GetItemValue(i), index + i);
		}
		public IEnumerator GetEnumerator() {
			// The count is read again on every step, so a change made during enumeration is
			// followed rather than reported.
			for(int i = 0; i < GetItemsCount(); i++)
				yield return GetItemValue(i);
		}
		PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors) {
			return Properties;
		}
		string ITypedList.GetListName(PropertyDescriptor[] listAccessors) {
			return string.Empty;
		}
		object IList.this[int index] {
			get { return GetItemValue(index); }
			set { throw new NotSupportedException(); }
		}
		bool IList.IsReadOnly { get { return true; } }
		bool IList.IsFixedSize { get { return true; } }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
		int IList.Add(object value) {
			throw new NotSupportedException();
		}
		void IList.Clear() {
			throw new NotSupportedException();
		}
		void IList.Insert(int index, object value) {
			throw new NotSupportedException();
		}
		void IList.Remove(object value) {
			throw new NotSupportedException();
		}
		void IList.RemoveAt(int index) {
			throw new NotSupportedException();
		}
	}
}
