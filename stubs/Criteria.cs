// Stand-in for the outside criteria language (DevExpress.Data.Filtering and the pivot engine's
// criteria helpers).
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.Data.Filtering {
	public interface ICriteriaVisitor<T> {
	}
	public interface ICustomFunctionOperator {
		string Name { get; }
	}
	public abstract class CriteriaOperator {
		public static CriteriaOperator Parse(string text) {
			throw new NotImplementedException();
		}
		public abstract T Accept<T>(ICriteriaVisitor<T> visitor);
	}
}
namespace DevExpress.Data.Filtering.Exceptions {
	public class InvalidPropertyPathException : Exception {
		public InvalidPropertyPathException(string message) : base(message) {
		}
	}
}
namespace DevExpress.Data.Filtering.Helpers {
	public static class OperandPropertyNamesExtractor {
		public static IEnumerable<string> GetOperandPropertiesNames(CriteriaOperator criteria) {
			throw new NotImplementedException();
		}
	}
	public class ExpressionValidationPropertyDescriptor : PropertyDescriptor {
		readonly Type propertyType;
		public ExpressionValidationPropertyDescriptor(string name, Type propertyType) : base(name, null) {
			this.propertyType = propertyType;
		}
		public override Type ComponentType { get { return typeof(object); } }
		public override bool IsReadOnly { get { return true; } }
		public override Type PropertyType { get { return propertyType; } }
		public override bool CanResetValue(object component) { return false; }
		public override object GetValue(object component) { return null; }
		public override void ResetValue(object component) { }
		public override void SetValue(object component, object value) { throw new NotSupportedException(); }
		public override bool ShouldSerializeValue(object component) { return false; }
	}
}
namespace DevExpress.PivotGrid.Criteria {
	public struct InferredTypeValidity {
		public bool IsValid { get; }
	}
	public class InferredType {
		public InferredTypeValidity Validity { get; }
	}
}
namespace DevExpress.PivotGrid.CriteriaVisitors {
	using DevExpress.Data.Filtering;
	public class WindowFunctionPatcher : ICriteriaVisitor<CriteriaOperator> {
	}
	public class AggrFunctionPatcher : ICriteriaVisitor<CriteriaOperator> {
		public IEnumerable<PropertyDescriptor> GetSurrogateProperties(IEnumerable<PropertyDescriptor> properties) {
			throw new NotImplementedException();
		}
	}
}
