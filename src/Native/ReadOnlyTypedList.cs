using System;
using System.ComponentModel;
using DevExpress.DataAccess.Native.Data;

namespace DevExpress.DashboardCommon.Native {
	public abstract class ReadOnlyTypedList {
		public PropertyDescriptorCollection Properties { get { throw new NotImplementedException(); } }
		protected abstract object GetItemValue(int index);
		protected abstract int GetItemsCount();
		protected abstract int IndexOfInternal(object value);
	}
	public abstract class ReadOnlyPropertyDescriptor : PropertyDescriptor {
		protected ReadOnlyPropertyDescriptor(string name, string displayName) : base(name, null) {
			throw new NotImplementedException();
		}
		public override Type ComponentType { get { throw new NotImplementedException(); } }
		public override bool IsReadOnly { get { return true; } }
		public override bool CanResetValue(object component) { throw new NotImplementedException(); }
		public override void ResetValue(object component) { throw new NotImplementedException(); }
		public override void SetValue(object component, object value) { throw new NotImplementedException(); }
		public override bool ShouldSerializeValue(object component) { throw new NotImplementedException(); }
	}
	public interface IDataItemPropertyDescriptor {
		string GetValueDisplayText(object component);
	}
	public static class DescriptorValueTypeHelper {
		public static Type ToType(DataFieldType dataType) {
			throw new NotImplementedException();
		}
	}
	public static class CalculatedFieldTypeHelper {
		public static Type ToType(DataFieldType dataType) {
			throw new NotImplementedException();
		}
	}
}
