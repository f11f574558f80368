using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;

namespace DevExpress.DashboardCommon.Native {
	public static class ClientModeColumnTypeResolver {
		/// <summary>
		/// Types an expression with aggregates against the properties; each aggregate is typed by
		/// the function of its name. Throws where the expression cannot be typed.
		/// </summary>
		public static Type ResolveType(CriteriaOperator criteria, PropertyDescriptorCollection properties, IEnumerable<ICriteriaFunction> functions) {
			return criteria.Accept(new CriteriaTypeInferrer(properties.Cast<PropertyDescriptor>(), functions));
		}
	}
}
