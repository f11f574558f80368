using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// Gives the result type of an expression text; a derived resolver types the parsed expression.
	/// </summary>
	public abstract class TypeResolverBase {
		readonly IEnumerable<ICriteriaFunction> functions;

		protected TypeResolverBase(IEnumerable<ICriteriaFunction> functions) {
			this.functions = functions;
		}
		/// <summary>
		/// The result type of the expression, or null where the text is no expression or the
		/// resolver rejects it.
		/// </summary>
		public Type GetCalculatedFieldType(string expression) {
			CriteriaOperator criteria;
			try {
				criteria = CriteriaOperator.Parse(expression);
			}
			catch(CriteriaParserException) {
				return null;
			}
			return GetCalculatedFieldTypeInternal(criteria);
		}
		protected abstract Type GetCalculatedFieldTypeInternal(CriteriaOperator criteria);
		/// <summary>
		/// Types an expression without aggregates against the properties and the resolver's
		/// functions; throws where the expression cannot be typed.
		/// </summary>
		protected Type GetTypeFromCompiledCriteria(CriteriaOperator criteria, Func<PropertyDescriptor[]> getProperties) {
			return criteria.Accept(new CriteriaTypeInferrer(getProperties(), functions));
		}
	}
}
