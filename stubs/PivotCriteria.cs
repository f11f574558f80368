// Stand-in for the pivot engine's criteria helpers (DevExpress.PivotGrid.Criteria and
// DevExpress.PivotGrid.CriteriaVisitors): the validity of a deduced type and the patchers that
// prepare a summary-level expression for typing.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.PivotGrid.Criteria {
	public struct InferredTypeValidity {
		public InferredTypeValidity(bool isValid) {
			IsValid = isValid;
		}
		public bool IsValid { get; }
	}
	public class InferredType {
		public InferredType(InferredTypeValidity validity) {
			Validity = validity;
		}
		public InferredTypeValidity Validity { get; }
	}
}
namespace DevExpress.PivotGrid.CriteriaVisitors {
	/// <summary>
	/// Replaces each window function over an aggregate by that aggregate, whose type and fields it
	/// has. The window functions are RunningSum(aggregate) and Total(aggregate); one written over
	/// no aggregate is left as it is, an unknown function.
	/// </summary>
	public class WindowFunctionPatcher : CriteriaRewriter {
		static readonly string[] windowFunctions = { "RunningSum", "Total" };

		public override CriteriaOperator Visit(FunctionOperator theOperator) {
			if(theOperator.Operands.Count == 1 && windowFunctions.Contains(theOperator.Name) && CriteriaNodes.Of(theOperator.Operands[0]).OfType<AggregateOperand>().Any())
				return theOperator.Operands[0].Accept(this);
			return base.Visit(theOperator);
		}
	}
	/// <summary>
	/// Replaces the operand of each aggregate by a surrogate field, so that the aggregates of a
	/// summary-level expression read fields only; GetSurrogateProperties types the surrogates.
	/// </summary>
	public class AggrFunctionPatcher : CriteriaRewriter {
		const string SurrogatePrefix = "#Aggregate";
		readonly List<CriteriaOperator> aggregatedOperands = new List<CriteriaOperator>();

		public override CriteriaOperator Visit(AggregateOperand operand) {
			if(operand.Operand == null)
				return operand;
			aggregatedOperands.Add(operand.Operand);
			return new AggregateOperand(operand.AggregateType, new OperandProperty(SurrogatePrefix + (aggregatedOperands.Count - 1)));
		}
		/// <summary>
		/// One property per surrogate, typed from the given properties as a row-level expression
		/// with the language's standard functions; an aggregate within an aggregate throws.
		/// </summary>
		public IEnumerable<PropertyDescriptor> GetSurrogateProperties(IEnumerable<PropertyDescriptor> properties) {
			CriteriaTypeInferrer inferrer = new CriteriaTypeInferrer(properties, CriteriaFunctions.Standard);
			return aggregatedOperands.Select((operand, index) => new ExpressionValidationPropertyDescriptor(SurrogatePrefix + index, operand.Accept(inferrer))).ToList();
		}
	}
}
