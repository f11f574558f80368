// Stand-in for the outside criteria language (DevExpress.Data.Filtering): the expression tree, its
// visitor, its text form and the functions that an expression calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.Data.Filtering {
	public interface ICriteriaVisitor<T> {
		T Visit(OperandProperty operand);
		T Visit(OperandParameter operand);
		T Visit(OperandValue operand);
		T Visit(UnaryOperator theOperator);
		T Visit(BinaryOperator theOperator);
		T Visit(FunctionOperator theOperator);
		T Visit(AggregateOperand operand);
	}
	/// <summary>
	/// A function that an expression calls by name; it gives its result type for the types of its
	/// operands (a null operand type stands for the null constant) and throws for types it refuses.
	/// </summary>
	public interface ICriteriaFunction {
		string Name { get; }
		Type GetResultType(Type[] operandTypes);
	}
	public static class CriteriaFunctions {
		/// <summary>
		/// The functions of the language itself: Iif(condition, value, otherwise).
		/// </summary>
		public static IEnumerable<ICriteriaFunction> Standard { get; } = new ICriteriaFunction[] { new IifFunction() };

		class IifFunction : ICriteriaFunction {
			public string Name { get { return "Iif"; } }
			public Type GetResultType(Type[] operandTypes) {
				if(operandTypes.Length != 3)
					throw new InvalidOperationException("Iif takes a condition and two values");
				CriteriaTypeInferrer.RequireBoolean(operandTypes[0]);
				return CriteriaTypeInferrer.GetCommonType(operandTypes[1], operandTypes[2]);
			}
		}
	}
	/// <summary>
	/// A node of an expression. ToString gives the text that Parse reads back into the same tree.
	/// </summary>
	public abstract class CriteriaOperator {
		/// <summary>
		/// Reads an expression; throws CriteriaParserException for text that is not one.
		/// </summary>
		public static CriteriaOperator Parse(string text) {
			return CriteriaParser.Parse(text);
		}
		public abstract T Accept<T>(ICriteriaVisitor<T> visitor);
		public override string ToString() {
			return Accept(new CriteriaPrinter());
		}
	}
	/// <summary>
	/// A field, written [Name]; a dotted name is one field name.
	/// </summary>
	public class OperandProperty : CriteriaOperator {
		public OperandProperty(string propertyName) {
			PropertyName = propertyName;
		}
		public string PropertyName { get; }
		public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
	}
	/// <summary>
	/// A parameter, written ?name or [Parameters.name]; it is typed through the property named
	/// "Parameters.name".
	/// </summary>
	public class OperandParameter : CriteriaOperator {
		public const string PropertyPrefix = "Parameters.";
		public OperandParameter(string parameterName) {
			ParameterName = parameterName;
		}
		public string ParameterName { get; }
		public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
	}
	/// <summary>
	/// A constant: int, long, decimal, string, DateTime, bool or null.
	/// </summary>
	public class OperandValue : CriteriaOperator {
		public OperandValue(object value) {
			Value = value;
		}
		public object Value { get; }
		public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
	}
	public enum UnaryOperatorType { Minus, Plus, Not }
	public class UnaryOperator : CriteriaOperator {
		public UnaryOperator(UnaryOperatorType operatorType, CriteriaOperator operand) {
			OperatorType = operatorType;
			Operand = operand;
		}
		public UnaryOperatorType OperatorType { get; }
		public CriteriaOperator Operand { get; }
		public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
	}
	public enum BinaryOperatorType { Equal, NotEqual, Greater, Less, LessOrEqual, GreaterOrEqual, Plus, Minus, Multiply, Divide, Modulo, And, Or }
	public class BinaryOperator : CriteriaOperator {
		public BinaryOperator(CriteriaOperator left, CriteriaOperator right, BinaryOperatorType operatorType) {
			LeftOperand = left;
			RightOperand = right;
			OperatorType = operatorType;
		}
		public CriteriaOperator LeftOperand { get; }
		public CriteriaOperator RightOperand { get; }
		public BinaryOperatorType OperatorType { get; }
		public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
	}
	/// <summary>
	/// A call of a function by name, such as Iif([Qty] > 0, [Price], 0).
	/// </summary>
	public class FunctionOperator : CriteriaOperator {
		public FunctionOperator(string name, IEnumerable<CriteriaOperator> operands) {
			Name = name;
			Operands = operands.ToList();
		}
		public string Name { get; }
		public IList<CriteriaOperator> Operands { get; }
		public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
	}
	public enum Aggregate { Count, Sum, Min, Max, Avg }
	/// <summary>
	/// An aggregate over the rows, such as Sum([Price]); Count() has no operand.
	/// </summary>
	public class AggregateOperand : CriteriaOperator {
		public AggregateOperand(Aggregate aggregateType, CriteriaOperator operand) {
			AggregateType = aggregateType;
			Operand = operand;
		}
		public Aggregate AggregateType { get; }
		public CriteriaOperator Operand { get; }
		public override T Accept<T>(ICriteriaVisitor<T> visitor) { return visitor.Visit(this); }
	}

	/// <summary>
	/// Writes an expression as text, with parentheses only where the reading order needs them.
	/// </summary>
	class CriteriaPrinter : ICriteriaVisitor<string> {
		internal const int OrPrecedence = 1, AndPrecedence = 2, NotPrecedence = 3, ComparisonPrecedence = 4, AdditivePrecedence = 5, MultiplicativePrecedence = 6, SignPrecedence = 7, PrimaryPrecedence = 8;
		static readonly Dictionary<BinaryOperatorType, string> symbols = new Dictionary<BinaryOperatorType, string> {
			{ BinaryOperatorType.Equal, "=" }, { BinaryOperatorType.NotEqual, "<>" }, { BinaryOperatorType.Greater, ">" }, { BinaryOperatorType.Less, "<" },
			{ BinaryOperatorType.LessOrEqual, "<=" }, { BinaryOperatorType.GreaterOrEqual, ">=" }, { BinaryOperatorType.Plus, "+" }, { BinaryOperatorType.Minus, "-" },
			{ BinaryOperatorType.Multiply, "*" }, { BinaryOperatorType.Divide, "/" }, { BinaryOperatorType.Modulo, "%" }, { BinaryOperatorType.And, "And" }, { BinaryOperatorType.Or, "Or" }
		};

		internal static string GetSymbol(BinaryOperatorType operatorType) {
			return symbols[operatorType];
		}
		internal static int GetPrecedence(BinaryOperatorType operatorType) {
			switch(operatorType) {
				case BinaryOperatorType.Or: return OrPrecedence;
				case BinaryOperatorType.And: return AndPrecedence;
				case BinaryOperatorType.Plus:
				case BinaryOperatorType.Minus: return AdditivePrecedence;
				case BinaryOperatorType.Multiply:
				case BinaryOperatorType.Divide:
				case BinaryOperatorType.Modulo: return MultiplicativePrecedence;
				default: return ComparisonPrecedence;
			}
		}
		static int GetPrecedence(CriteriaOperator criteria) {
			BinaryOperator binary = criteria as BinaryOperator;
			if(binary != null)
				return GetPrecedence(binary.OperatorType);
			UnaryOperator unary = criteria as UnaryOperator;
			if(unary != null)
				return unary.OperatorType == UnaryOperatorType.Not ? NotPrecedence : SignPrecedence;
			return PrimaryPrecedence;
		}
		string Print(CriteriaOperator operand, int minPrecedence) {
			string text = operand.Accept(this);
			return GetPrecedence(operand) < minPrecedence ? "(" + text + ")" : text;
		}
		public string Visit(OperandProperty operand) {
			return "[" + operand.PropertyName + "]";
		}
		public string Visit(OperandParameter operand) {
			return "?" + operand.ParameterName;
		}
		public string Visit(OperandValue operand) {
			object value = operand.Value;
			if(value == null)
				return "null";
			if(value is bool)
				return (bool)value ? "True" : "False";
			if(value is string)
				return "'" + ((string)value).Replace("'", "''") + "'";
			if(value is DateTime) {
				DateTime date = (DateTime)value;
				return "#" + date.ToString(date.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "#";
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
		public string Visit(UnaryOperator theOperator) {
			if(theOperator.OperatorType == UnaryOperatorType.Not)
				return "Not " + Print(theOperator.Operand, NotPrecedence);
			return (theOperator.OperatorType == UnaryOperatorType.Minus ? "-" : "+") + Print(theOperator.Operand, SignPrecedence);
		}
		public string Visit(BinaryOperator theOperator) {
			int precedence = GetPrecedence(theOperator.OperatorType);
			int leftPrecedence = precedence == ComparisonPrecedence ? AdditivePrecedence : precedence;
			return Print(theOperator.LeftOperand, leftPrecedence) + " " + GetSymbol(theOperator.OperatorType) + " " + Print(theOperator.RightOperand, precedence + 1);
		}
		public string Visit(FunctionOperator theOperator) {
			return theOperator.Name + "(" + string.Join(", ", theOperator.Operands.Select(operand => operand.Accept(this))) + ")";
		}
		public string Visit(AggregateOperand operand) {
			return operand.AggregateType + "(" + (ReferenceEquals(operand.Operand, null) ? string.Empty : operand.Operand.Accept(this)) + ")";
		}
	}
}
namespace DevExpress.Data.Filtering.Exceptions {
	public class InvalidPropertyPathException : Exception {
		public InvalidPropertyPathException(string message) : base(message) {
		}
	}
	public class CriteriaParserException : Exception {
		public CriteriaParserException(string message) : base(message) {
		}
	}
}
