/*
 * Base for read-only columns. It passes no attributes to PropertyDescriptor, reports object as the
 * component type and refuses every write, leaving GetValue and PropertyType to subclasses.
 */
using System;
using System.ComponentModel;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// A column of a ReadOnlyTypedList; its values cannot be set or reset.
	/// </summary>
	public abstract class ReadOnlyPropertyDescriptor : PropertyDescriptor {
		readonly string displayName;
		protected ReadOnlyPropertyDescriptor(string name, string displayName) : base(name, null) {
			// The display name is kept apart from Name, which the base holds, so the two can
			// differ.
			this.displayName = displayName;
		}
		public override string DisplayName { get { return displayName; } }
		public override Type ComponentType { get { return typeof(object); } }
		public override bool IsReadOnly { get { return true; } }
		public override bool CanResetValue(object component) {
			return false;
		}
		public override void ResetValue(object component) {
			throw new NotSupportedException();
		}
		public override void SetValue(object component, object value) {
			throw new NotSupportedException();
		}
		public override bool ShouldSerializeValue(object component) {
			// Returning false tells designers and serializers that the value need never be written
			// out.
			return false;
		}
	}
}
