/*
 * Walks a criteria tree and reports whether an aggregate operand occurs anywhere in it. Leaves
 * give false, and an aggregate gives true at once without its contents being visited. Operators
 * combine their children with a short-circuit Or, so the walk stops at the first aggregate found.
 */
using System.Linq;
using DevExpress.Data.Filtering;

namespace DevExpress.DashboardCommon.Native {
	public static class DashboardHasAggregateCriteriaChecker {
		/// <summary>
		/// Whether an aggregate stands anywhere in the expression.
		/// </summary>
		public static bool Check(CriteriaOperator criteria) {
			return criteria.Accept(new AggregateFinder());
		}

		class AggregateFinder : ICriteriaVisitor<bool> {
			public bool Visit(OperandProperty operand) { return false; }
			public bool Visit(OperandParameter operand) { return false; }
			public bool Visit(OperandValue operand) { return false; }
			public bool Visit(UnaryOperator theOperator) { return theOperator.Operand.Accept(this); }
			public bool Visit(BinaryOperator theOperator) { return theOperator.LeftOperand.Accept(this) || theOperator.RightOperand.Accept(this); }
			/// <summary>
			/// A function with no operands gives false.
			/// </summary>
			public bool Visit(FunctionOperator theOperator) { return theOperator.Operands.Any(operand => operand.Accept(this)); }
			public bool Visit(AggregateOperand operand) { return true; }
		}
	}
}
