using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.PivotGrid.Criteria;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// Checks an expression at summary level, where each field must stand within an aggregate: a
	/// field outside every aggregate next to an aggregate, or an aggregate within an aggregate,
	/// makes the expression invalid. Parameters and constants fit either level.
	/// </summary>
	public class DashboardSummaryLevelCriteriaValidator {
		public InferredType DeduceType(CriteriaOperator criteria, PropertyDescriptor[] properties) {
			return new InferredType(new InferredTypeValidity(criteria.Accept(new LevelDeducer()) != Level.Invalid));
		}

		enum Level { Constant, Row, Summary, Invalid }

		class LevelDeducer : ICriteriaVisitor<Level> {
			static Level Combine(Level left, Level right) {
				if(left == Level.Row && right == Level.Summary || left == Level.Summary && right == Level.Row)
					return Level.Invalid;
				return (Level)Math.Max((int)left, (int)right);
			}
			public Level Visit(OperandProperty operand) { return Level.Row; }
			public Level Visit(OperandParameter operand) { return Level.Constant; }
			public Level Visit(OperandValue operand) { return Level.Constant; }
			public Level Visit(UnaryOperator theOperator) { return theOperator.Operand.Accept(this); }
			public Level Visit(BinaryOperator theOperator) { return Combine(theOperator.LeftOperand.Accept(this), theOperator.RightOperand.Accept(this)); }
			public Level Visit(FunctionOperator theOperator) {
				return theOperator.Operands.Aggregate(Level.Constant, (level, operand) => Combine(level, operand.Accept(this)));
			}
			public Level Visit(AggregateOperand operand) {
				Level operandLevel = operand.Operand == null ? Level.Row : operand.Operand.Accept(this);
				return operandLevel == Level.Summary || operandLevel == Level.Invalid ? Level.Invalid : Level.Summary;
			}
		}
	}
}
