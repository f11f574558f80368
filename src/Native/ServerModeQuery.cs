using System;
using System.ComponentModel;
using DevExpress.Data.Filtering;

namespace DevExpress.DashboardCommon.Native {
	/// <summary>
	/// The type resolvers of a query that a server runs. A server computes the operators and
	/// aggregates that the client does, so both resolvers type as the client does.
	/// </summary>
	public static class ServerModeQuery {
		public static class ServerModeColumnTypeResolver {
			public static Type ResolveType(CriteriaOperator criteria, PropertyDescriptorCollection properties) {
				return ClientModeColumnTypeResolver.ResolveType(criteria, properties, CustomFunctionsController.AllFunctionsProvider);
			}
		}
		public static class EFColumnTypeResolver {
			public static Type ResolveType(CriteriaOperator criteria, PropertyDescriptorCollection properties) {
				return ServerModeColumnTypeResolver.ResolveType(criteria, properties);
			}
		}
	}
}
