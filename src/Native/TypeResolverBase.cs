using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data.Filtering;
using DevExpress.PivotGrid.Criteria;

namespace DevExpress.DashboardCommon.Native {
	public abstract class TypeResolverBase {
		protected TypeResolverBase(IEnumerable<ICustomFunctionOperator> functions) {
			throw new NotImplementedException();
		}
		public Type GetCalculatedFieldType(string expression) {
			throw new NotImplementedException();
		}
		protected abstract Type GetCalculatedFieldTypeInternal(CriteriaOperator criteria);
		protected Type GetTypeFromCompiledCriteria(CriteriaOperator criteria, Func<PropertyDescriptor[]> getProperties) {
			throw new NotImplementedException();
		}
	}
	public static class DashboardHasAggregateCriteriaChecker {
		public static bool Check(CriteriaOperator criteria) {
			throw new NotImplementedException();
		}
	}
	public class DashboardSummaryLevelCriteriaValidator {
		public InferredType DeduceType(CriteriaOperator criteria, PropertyDescriptor[] properties) {
			throw new NotImplementedException();
		}
	}
	public static class ClientModeColumnTypeResolver {
		public static Type ResolveType(CriteriaOperator criteria, PropertyDescriptorCollection properties, IEnumerable<ICustomFunctionOperator> functions) {
			throw new NotImplementedException();
		}
	}
	public static class ServerModeQuery {
		public static class ServerModeColumnTypeResolver {
			public static Type ResolveType(CriteriaOperator criteria, PropertyDescriptorCollection properties) {
				throw new NotImplementedException();
			}
		}
		public static class EFColumnTypeResolver {
			public static Type ResolveType(CriteriaOperator criteria, PropertyDescriptorCollection properties) {
				throw new NotImplementedException();
			}
		}
	}
}
