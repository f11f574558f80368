using System;
using System.Globalization;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// The result type of an aggregate: Count gives int; Sum keeps its numeric operand's type, Min
	/// and Max keep any operand's type; Avg gives decimal for decimal and double for other numbers.
	/// </summary>
	class AggregateFunction : ICriteriaFunction {
		readonly Aggregate aggregate;

		public AggregateFunction(Aggregate aggregate) {
			this.aggregate = aggregate;
		}
		public string Name { get { return aggregate.ToString(); } }
		public Type GetResultType(Type[] operandTypes) {
			if(aggregate == Aggregate.Count)
				return typeof(int);
			if(aggregate == Aggregate.Min || aggregate == Aggregate.Max)
				return operandTypes[0];
			Type numericType = CriteriaTypeInferrer.GetNumericType(operandTypes[0]);
			if(numericType == null)
				throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "{0} of '{1}'", aggregate, operandTypes[0]));
			return aggregate == Aggregate.Sum || numericType == typeof(decimal) ? numericType : typeof(double);
		}
	}
}
