using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.DashboardCommon.Native {
	public static class CustomFunctionsController {
		static readonly ICriteriaFunction[] aggregateFunctions = Enum.GetValues(typeof(Aggregate)).Cast<Aggregate>().Select(aggregate => new AggregateFunction(aggregate)).ToArray();

		/// <summary>
		/// The functions of an expression without aggregates: the language's standard functions.
		/// </summary>
		public static IEnumerable<ICriteriaFunction> ExpressionFunctionsProvider { get { return CriteriaFunctions.Standard; } }
		/// <summary>
		/// The functions of a summary-level expression: the standard functions and the aggregates.
		/// </summary>
		public static IEnumerable<ICriteriaFunction> AllFunctionsProvider { get { return ExpressionFunctionsProvider.Concat(aggregateFunctions); } }
		/// <summary>
		/// Writes each calculated field's expression under the current spelling of its functions.
		/// </summary>
		public static void ReplaceOutdatedFunctions(CalculatedFieldCollection calculatedFields) {
			foreach(CalculatedField field in calculatedFields)
				field.Expression = ReplaceOutdatedFunctions(field.Expression);
		}
		/// <summary>
		/// Writes each call of a function under the current spelling of its name, where the call
		/// spells a known function's name in another case. The text is returned as it is where it
		/// is no expression or calls no function so.
		/// </summary>
		internal static string ReplaceOutdatedFunctions(string expression) {
			CriteriaOperator criteria;
			try {
				criteria = CriteriaOperator.Parse(expression);
			}
			catch(CriteriaParserException) {
				return expression;
			}
			OutdatedFunctionReplacer replacer = new OutdatedFunctionReplacer();
			CriteriaOperator replaced = criteria.Accept(replacer);
			return replacer.HasReplaced ? replaced.ToString() : expression;
		}

		class OutdatedFunctionReplacer : CriteriaRewriter {
			public bool HasReplaced { get; private set; }
			public override CriteriaOperator Visit(FunctionOperator theOperator) {
				FunctionOperator result = (FunctionOperator)base.Visit(theOperator);
				string currentName = AllFunctionsProvider.Select(function => function.Name).FirstOrDefault(name => name != result.Name && string.Equals(name, result.Name, StringComparison.OrdinalIgnoreCase));
				if(currentName == null)
					return result;
				HasReplaced = true;
				return new FunctionOperator(currentName, result.Operands);
			}
		}
	}
}
