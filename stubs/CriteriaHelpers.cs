// Stand-in for the outside criteria language's helpers (DevExpress.Data.Filtering.Helpers): the
// field names an expression reads, the typing of an expression against typed properties, and the
// rebuilding of an expression that the patchers start from.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using DevExpress.Data.Filtering.Exceptions;

namespace DevExpress.Data.Filtering.Helpers {
	public static class OperandPropertyNamesExtractor {
		/// <summary>
		/// The distinct field names of an expression, in the order they are first written;
		/// parameters are not fields.
		/// </summary>
		public static IEnumerable<string> GetOperandPropertiesNames(CriteriaOperator criteria) {
			return CriteriaNodes.Of(criteria).OfType<OperandProperty>().Select(operand => operand.PropertyName).Distinct();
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
	/// <summary>
	/// Gives the type of an expression from the types of the properties it reads and the functions
	/// it may call; an aggregate is typed as a call of the function of its name. It throws where
	/// the expression cannot be typed. A null type stands for the null constant.
	/// </summary>
	public class CriteriaTypeInferrer : ICriteriaVisitor<Type> {
		readonly PropertyDescriptor[] properties;
		readonly ICriteriaFunction[] functions;

		public CriteriaTypeInferrer(IEnumerable<PropertyDescriptor> properties, IEnumerable<ICriteriaFunction> functions) {
			this.properties = properties.ToArray();
			this.functions = functions.ToArray();
		}
		public Type Visit(OperandProperty operand) {
			return GetPropertyType(operand.PropertyName);
		}
		public Type Visit(OperandParameter operand) {
			return GetPropertyType(OperandParameter.PropertyPrefix + operand.ParameterName);
		}
		public Type Visit(OperandValue operand) {
			return operand.Value == null ? null : operand.Value.GetType();
		}
		public Type Visit(UnaryOperator theOperator) {
			Type operandType = theOperator.Operand.Accept(this);
			if(theOperator.OperatorType != UnaryOperatorType.Not)
				return Promote(operandType, operandType);
			RequireBoolean(operandType);
			return typeof(bool);
		}
		public Type Visit(BinaryOperator theOperator) {
			Type left = theOperator.LeftOperand.Accept(this);
			Type right = theOperator.RightOperand.Accept(this);
			switch(theOperator.OperatorType) {
				case BinaryOperatorType.And:
				case BinaryOperatorType.Or:
					RequireBoolean(left);
					RequireBoolean(right);
					return typeof(bool);
				case BinaryOperatorType.Plus:
					return left == typeof(string) || right == typeof(string) ? typeof(string) : Promote(left, right);
				case BinaryOperatorType.Minus:
				case BinaryOperatorType.Multiply:
				case BinaryOperatorType.Divide:
				case BinaryOperatorType.Modulo:
					return Promote(left, right);
				default:
					GetCommonType(left, right);
					return typeof(bool);
			}
		}
		public Type Visit(FunctionOperator theOperator) {
			return Call(theOperator.Name, theOperator.Operands);
		}
		public Type Visit(AggregateOperand operand) {
			return Call(operand.AggregateType.ToString(), operand.Operand == null ? new CriteriaOperator[0] : new[] { operand.Operand });
		}
		Type Call(string name, IEnumerable<CriteriaOperator> operands) {
			ICriteriaFunction function = functions.FirstOrDefault(f => f.Name == name);
			if(function == null)
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Unknown function '{0}'", name));
			return function.GetResultType(operands.Select(operand => operand.Accept(this)).ToArray());
		}
		Type GetPropertyType(string name) {
			PropertyDescriptor property = properties.FirstOrDefault(p => p.Name == name);
			if(property == null)
				throw new InvalidPropertyPathException(string.Format(CultureInfo.InvariantCulture, "Can't find property '{0}'", name));
			return property.PropertyType;
		}
		/// <summary>
		/// The numeric type under a numeric or nullable numeric type; null for any other type.
		/// </summary>
		public static Type GetNumericType(Type type) {
			Type underlying = type == null ? null : Nullable.GetUnderlyingType(type) ?? type;
			if(underlying == null || underlying.IsEnum)
				return null;
			TypeCode code = Type.GetTypeCode(underlying);
			return code >= TypeCode.SByte && code <= TypeCode.Decimal ? underlying : null;
		}
		/// <summary>
		/// The type of arithmetic on two numeric operands, as C# promotes them; where C# refuses to
		/// mix decimal with float or double, the result is double. The null constant takes the
		/// other operand's type.
		/// </summary>
		public static Type Promote(Type left, Type right) {
			TypeCode a = Type.GetTypeCode(RequireNumeric(left ?? right));
			TypeCode b = Type.GetTypeCode(RequireNumeric(right ?? left));
			bool floating = a == TypeCode.Single || a == TypeCode.Double || b == TypeCode.Single || b == TypeCode.Double;
			if(a == TypeCode.Decimal || b == TypeCode.Decimal)
				return floating ? typeof(double) : typeof(decimal);
			if(a == TypeCode.Double || b == TypeCode.Double)
				return typeof(double);
			if(floating)
				return typeof(float);
			if(a == TypeCode.UInt64 || b == TypeCode.UInt64)
				return typeof(ulong);
			if(a == TypeCode.Int64 || b == TypeCode.Int64)
				return typeof(long);
			if(a == TypeCode.UInt32 || b == TypeCode.UInt32)
				return IsSigned(a) || IsSigned(b) ? typeof(long) : typeof(uint);
			return typeof(int);
		}
		static bool IsSigned(TypeCode code) {
			return code == TypeCode.SByte || code == TypeCode.Int16 || code == TypeCode.Int32;
		}
		static Type RequireNumeric(Type type) {
			Type numeric = GetNumericType(type);
			if(numeric == null)
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "Arithmetic on '{0}'", type));
			return numeric;
		}
		/// <summary>
		/// The type that two values share: the same type, or the promoted type of two numbers. The
		/// null constant takes the other value's type; other pairs throw.
		/// </summary>
		public static Type GetCommonType(Type left, Type right) {
			if(left == null || right == null)
				return left ?? right;
			if(GetNumericType(left) != null && GetNumericType(right) != null)
				return Promote(left, right);
			Type underlying = Nullable.GetUnderlyingType(left) ?? left;
			if(underlying != (Nullable.GetUnderlyingType(right) ?? right))
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "'{0}' does not match '{1}'", left, right));
			return underlying;
		}
		public static void RequireBoolean(Type type) {
			if(type != null && (Nullable.GetUnderlyingType(type) ?? type) != typeof(bool))
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not a condition", type));
		}
	}
	/// <summary>
	/// Rebuilds an expression node by node; a patcher overrides the nodes it rewrites.
	/// </summary>
	public abstract class CriteriaRewriter : ICriteriaVisitor<CriteriaOperator> {
		public virtual CriteriaOperator Visit(OperandProperty operand) {
			return operand;
		}
		public virtual CriteriaOperator Visit(OperandParameter operand) {
			return operand;
		}
		public virtual CriteriaOperator Visit(OperandValue operand) {
			return operand;
		}
		public virtual CriteriaOperator Visit(UnaryOperator theOperator) {
			return new UnaryOperator(theOperator.OperatorType, theOperator.Operand.Accept(this));
		}
		public virtual CriteriaOperator Visit(BinaryOperator theOperator) {
			return new BinaryOperator(theOperator.LeftOperand.Accept(this), theOperator.RightOperand.Accept(this), theOperator.OperatorType);
		}
		public virtual CriteriaOperator Visit(FunctionOperator theOperator) {
			return new FunctionOperator(theOperator.Name, theOperator.Operands.Select(operand => operand.Accept(this)));
		}
		public virtual CriteriaOperator Visit(AggregateOperand operand) {
			return new AggregateOperand(operand.AggregateType, operand.Operand == null ? null : operand.Operand.Accept(this));
		}
	}
	/// <summary>
	/// Every node of an expression, the node itself first.
	/// </summary>
	class CriteriaNodes : ICriteriaVisitor<IEnumerable<CriteriaOperator>> {
		internal static IEnumerable<CriteriaOperator> Of(CriteriaOperator criteria) {
			return criteria.Accept(new CriteriaNodes());
		}
		IEnumerable<CriteriaOperator> With(CriteriaOperator node, params CriteriaOperator[] operands) {
			return new[] { node }.Concat(operands.Where(operand => operand != null).SelectMany(operand => operand.Accept(this)));
		}
		public IEnumerable<CriteriaOperator> Visit(OperandProperty operand) { return With(operand); }
		public IEnumerable<CriteriaOperator> Visit(OperandParameter operand) { return With(operand); }
		public IEnumerable<CriteriaOperator> Visit(OperandValue operand) { return With(operand); }
		public IEnumerable<CriteriaOperator> Visit(UnaryOperator theOperator) { return With(theOperator, theOperator.Operand); }
		public IEnumerable<CriteriaOperator> Visit(BinaryOperator theOperator) { return With(theOperator, theOperator.LeftOperand, theOperator.RightOperand); }
		public IEnumerable<CriteriaOperator> Visit(FunctionOperator theOperator) { return With(theOperator, theOperator.Operands.ToArray()); }
		public IEnumerable<CriteriaOperator> Visit(AggregateOperand operand) { return With(operand, operand.Operand); }
	}
}
