/*
 * Works out the result type of a calculated-field expression for one data member of a dashboard
 * data source, or returns null when the type can't be found. First two visitors rewrite the
 * criteria. Then property descriptors are built from the fields the expression references, plus
 * the data source's parameters. Aggregate expressions must also pass a summary-level check.
 * Server-mode members are resolved by the server-mode resolvers or by the type the data source
 * reports, and client-mode members are resolved by the client resolver or by compiling the
 * criteria. Any exception thrown inside the try block also ends in null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Exceptions;
using DevExpress.Xpo;
using DevExpress.Data;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.DataFederation;
using DevExpress.DataAccess.Sql;
using DevExpress.DataProcessing;
using DevExpress.PivotGrid;
using DevExpress.PivotGrid.Criteria;
using DevExpress.PivotGrid.CriteriaVisitors;
using DevExpress.PivotGrid.ServerMode;

namespace DevExpress.DashboardCommon.Native {
    public class CalculatedFieldTypeResolver : TypeResolverBase {
        readonly IDashboardDataSource dataSource;
        readonly string dataMember;

        public CalculatedFieldTypeResolver(IDashboardDataSource dataSource, string dataMember) : base(CustomFunctionsController.ExpressionFunctionsProvider) {
            this.dataSource = dataSource;
            this.dataMember = dataMember;
        }

        /// <summary>
        /// A null result means "unknown or invalid" to the caller. Each early return below stands
        /// for one failed check.
        /// </summary>
        protected override Type GetCalculatedFieldTypeInternal(CriteriaOperator criteria) {
            try {
                var windowFunctionPatcher = new WindowFunctionPatcher();
                criteria = criteria.Accept(windowFunctionPatcher);
                var patcher = new AggrFunctionPatcher();
                var patched = criteria.Accept(patcher);
                var hasAggregateFunctions = DashboardHasAggregateCriteriaChecker.Check(patched);
                // Kept as a delegate so the compiled-criteria path can rebuild the descriptors
                // itself. Field names are taken from the window-patched criteria, not the
                // aggregate-patched one, and the patcher's surrogate properties are added after
                // the real ones.
                Func<PropertyDescriptor[]> getProperties = () => {
                    var mergeWith = PropertyDescriptorsFactory(criteria);
                    return mergeWith.Concat(patcher.GetSurrogateProperties(mergeWith)).ToArray();
                };
                // Enumerating here runs PropertyDescriptorsFactory. An unknown field therefore
                // throws at this point, and the catch turns it into null.
                var properties = getProperties();
                var propertyCollection = new PropertyDescriptorCollection(properties);

                // Aggregate expressions are checked at summary level first. If the deduced type is
                // invalid, the method stops before anything is resolved on the server or the
                // client.
                if(hasAggregateFunctions) {
                    var deducedType = DeduceSummaryExpressionType(patched, properties);
                    if(!deducedType.Validity.IsValid) {
                        return null;
                    }
                }

                var isServerMode = dataSource.IsSqlServerMode(dataMember);
                if(isServerMode) {
                    // A null type from the data source means it could not type the expression on
                    // the server, so the method gives up.
                    var exceptionType = ValidateExpressionServerMode(criteria);
                    if(exceptionType == null) {
                        return null;
                    }
                    var sqlDataSource = dataSource as DashboardSqlDataSource;
                    if(sqlDataSource != null) {
                        // SQL sources resolve the patched criteria with the server-mode resolver,
                        // whether or not the expression aggregates.
                        return ServerModeQuery.ServerModeColumnTypeResolver.ResolveType(patched, propertyCollection);
                    }
                    // EF sources use their own resolver only for aggregate expressions. Otherwise
                    // they fall through to the type the data source reported.
                    if(hasAggregateFunctions) {
                        var efDataSource = dataSource as DashboardEFDataSource;
                        if(efDataSource != null) {
                            return ServerModeQuery.EFColumnTypeResolver.ResolveType(patched, propertyCollection);
                        }
                    }
                    return exceptionType;
                }
                // In client mode, aggregate expressions go to the client resolver with every
                // function provider. Plain expressions are typed by compiling the criteria over
                // the descriptors.
                return hasAggregateFunctions ? ClientModeColumnTypeResolver.ResolveType(patched, propertyCollection, CustomFunctionsController.AllFunctionsProvider) : GetTypeFromCompiledCriteria(patched, getProperties);
            }
            catch {
                // avoid any unhandled exception
                return null;
            }
        }
        InferredType DeduceSummaryExpressionType(CriteriaOperator criteria, PropertyDescriptor[] properties) {
            return new DashboardSummaryLevelCriteriaValidator().DeduceType(criteria, properties);
        }

        Type ValidateExpressionServerMode(CriteriaOperator criteria) {
            return dataSource.ServerGetUnboundExpressionType(criteria.ToString(), dataMember);
        }
        /// <summary>
        /// This is a lazy iterator, so nothing runs until it is enumerated. A null data source
        /// yields no descriptors. Calculated fields among the operands are skipped. Any other
        /// operand must be a DataField in the member's pick node, or enumeration throws
        /// InvalidPropertyPathException.
        /// </summary>
        protected IEnumerable<PropertyDescriptor> PropertyDescriptorsFactory(CriteriaOperator criteria) {
            if(dataSource == null)
                yield break;
            var dsNode = dataSource.GetDataSourceInternal().GetPickManager(dataMember);
            var nameExtractor = OperandPropertyNamesExtractor.GetOperandPropertiesNames(criteria);
            foreach(var propertyName in nameExtractor) {
                if(!dsNode.IsCalcField(propertyName)) {
                    var pickNode = dsNode.FindNode(propertyName) as DataField;
                    if(pickNode != null) {
                        var sourceType = dsNode.GetFieldSourceType(propertyName);
                        yield return new ExpressionValidationPropertyDescriptor(propertyName, sourceType);
                    } else {
                        throw new InvalidPropertyPathException(String.Format(CultureInfo.InvariantCulture, "Can't find property '{0}'", propertyName));
                    }
                }
            }
            var parameters = dataSource.Parameters;
            if(parameters != null)
                foreach(var dataSourceParameter in parameters) {
                    // Each parameter is exposed under a "Parameters." prefix, so a parameter named
                    // Region becomes the property Parameters.Region.
                    yield return new ExpressionValidationPropertyDescriptor(string.Format("Parameters.{0}", dataSourceParameter.Name), dataSourceParameter.Type);
                }
        }
    }
}
