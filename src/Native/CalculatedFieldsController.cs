using System;
using System.Collections.Generic;
using DevExpress.DataAccess;

namespace DevExpress.DashboardCommon.Native {
	public interface ICalculatedFieldsController {
		CalculatedFieldCollection CalculatedFields { get; }
		Type GetCalculatedFieldType(CalculatedField field);
		void OnParametersChanged(IEnumerable<string> parameterNames);
	}
	/// <summary>
	/// Owns a data source's calculated fields and their resolved types. The cached types are cleared
	/// and ConstructTree is raised when a field is added, removed or changed, and at each call of
	/// OnParametersChanged, since a parameter's type may change under the same name, so that field
	/// lists are built again.
	/// </summary>
	public class CalculatedFieldsController : ICalculatedFieldsController {
		readonly IDashboardDataSource dataSource;
		readonly CalculatedFieldCollection calculatedFields = new CalculatedFieldCollection();
		readonly Dictionary<CalculatedField, Type> typesCache = new Dictionary<CalculatedField, Type>();

		public event EventHandler ConstructTree;

		public CalculatedFieldsController(IDashboardDataSource dataSource) {
			this.dataSource = dataSource;
			calculatedFields.CollectionChanged += OnCollectionChanged;
		}
		public CalculatedFieldCollection CalculatedFields { get { return calculatedFields; } }
		/// <summary>
		/// Resolves the type of a field's expression in its data member once, until the cache is
		/// cleared. A null type means the expression is rejected.
		/// </summary>
		public Type GetCalculatedFieldType(CalculatedField field) {
			Type type;
			if(!typesCache.TryGetValue(field, out type)) {
				type = new CalculatedFieldTypeResolver(dataSource, field.DataMember).GetCalculatedFieldType(field.Expression);
				typesCache.Add(field, type);
			}
			return type;
		}
		public void ClearTypesCache() {
			typesCache.Clear();
		}
		public void OnParametersChanged(IEnumerable<string> parameterNames) {
			OnCalculatedFieldsChanged();
		}
		void OnCollectionChanged(object sender, CollectionChangedEventArgs<CalculatedField> e) {
			foreach(CalculatedField field in e.RemovedItems)
				field.Changed -= OnCalculatedFieldChanged;
			foreach(CalculatedField field in e.AddedItems)
				field.Changed += OnCalculatedFieldChanged;
			OnCalculatedFieldsChanged();
		}
		void OnCalculatedFieldChanged(object sender, EventArgs e) {
			OnCalculatedFieldsChanged();
		}
		void OnCalculatedFieldsChanged() {
			ClearTypesCache();
			if(ConstructTree != null)
				ConstructTree(this, EventArgs.Empty);
		}
	}
}
