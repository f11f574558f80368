// Stand-in for the outside data access library's naming of collection items
// (DevExpress.DataAccess.Native): items named after their prefix, kept unique in a collection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.DataAccess.Native {
	/// <summary>
	/// Gives the text that generated names of an object start with.
	/// </summary>
	public interface ISupportPrefix {
		string Prefix { get; }
	}
	/// <summary>
	/// An object with a name that it reports changes of.
	/// </summary>
	public interface INameContainer {
		string Name { get; set; }
		event EventHandler NameChanged;
	}
	/// <summary>
	/// Generates "prefix N" names, N being the least positive number whose name is not taken.
	/// </summary>
	public abstract class ObjectPrefixNameGeneratorBase<T> where T : class, ISupportPrefix {
		readonly string separator;
		protected ObjectPrefixNameGeneratorBase(string separator) {
			this.separator = separator;
		}
		protected abstract IEnumerable<string> Names { get; }
		public string GenerateName(T obj) {
			HashSet<string> names = new HashSet<string>(Names);
			for(int number = 1; ; number++) {
				string name = obj.Prefix + separator + number;
				if(!names.Contains(name))
					return name;
			}
		}
	}
	/// <summary>
	/// Gives an item added to the collection, or renamed in it, a generated name when its name is
	/// empty or another item's.
	/// </summary>
	public class NameController<T> : IDisposable where T : class, ISupportPrefix, INameContainer {
		readonly NotifyingCollection<T> collection;
		readonly ObjectPrefixNameGeneratorBase<T> nameGenerator;
		public NameController(NotifyingCollection<T> collection, ObjectPrefixNameGeneratorBase<T> nameGenerator) {
			this.collection = collection;
			this.nameGenerator = nameGenerator;
			collection.CollectionChanged += OnCollectionChanged;
			foreach(T item in collection)
				item.NameChanged += OnItemNameChanged;
		}
		public IEnumerable<string> ComponentNames { get { return collection.Select(item => item.Name); } }
		void OnCollectionChanged(object sender, CollectionChangedEventArgs<T> e) {
			foreach(T item in e.RemovedItems)
				item.NameChanged -= OnItemNameChanged;
			foreach(T item in e.AddedItems) {
				item.NameChanged += OnItemNameChanged;
				EnsureUniqueName(item);
			}
		}
		void OnItemNameChanged(object sender, EventArgs e) {
			EnsureUniqueName((T)sender);
		}
		void EnsureUniqueName(T item) {
			if(string.IsNullOrEmpty(item.Name) || collection.Any(other => other != item && other.Name == item.Name))
				item.Name = nameGenerator.GenerateName(item);
		}
		public void Dispose() {
			collection.CollectionChanged -= OnCollectionChanged;
			foreach(T item in collection)
				item.NameChanged -= OnItemNameChanged;
		}
	}
}
