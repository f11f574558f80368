// Stand-in for the outside data access library's general helpers (DevExpress.DataAccess and
// DevExpress.DataAccess.Native): collections, names, locking and columnar data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DevExpress.DataAccess {
	public class NotifyingCollection<T> : Collection<T> {
	}
}
namespace DevExpress.DataAccess.Native {
	public interface ICloneable<T> {
		T Clone();
	}
	public interface IAssignable<T> {
		void Assign(T source);
	}
	public interface ISupportPrefix {
		string Prefix { get; }
	}
	public interface INameContainer {
		string Name { get; set; }
	}
	public class Locker {
		public void Lock() {
			throw new NotImplementedException();
		}
		public void Unlock() {
			throw new NotImplementedException();
		}
	}
	public class NullableDictionary<TKey, TValue> : Dictionary<TKey, TValue> {
	}
	public static class ActivatorEx {
		public static T New<T>(Type genericTypeDefinition, params Type[] typeArguments) {
			throw new NotImplementedException();
		}
	}
	public class Named<T> {
	}
	public static class Named {
		public static Named<T> New<T>(string name, T value) {
			throw new NotImplementedException();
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
	public abstract class ObjectPrefixNameGeneratorBase<T> where T : class, ISupportPrefix {
		protected ObjectPrefixNameGeneratorBase(string separator) {
			throw new NotImplementedException();
		}
		protected abstract IEnumerable<string> Names { get; }
	}
	public class NameController<T> : IDisposable where T : class, ISupportPrefix, INameContainer {
		public NameController(NotifyingCollection<T> collection, ObjectPrefixNameGeneratorBase<T> nameGenerator) {
			throw new NotImplementedException();
		}
		public IEnumerable<string> ComponentNames { get { throw new NotImplementedException(); } }
		public void Dispose() {
			throw new NotImplementedException();
		}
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
