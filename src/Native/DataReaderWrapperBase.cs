/*
 * A forward-only reader that gives the pivot engine server-mode query results one row at a time
 * and looks up column values by name. Grouping columns come first in each row, then aggregates.
 * Subclasses supply each row's values through GetValues. Values stay null until the first
 * successful MoveNext, so the value accessors must not be read before that.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DevExpress.PivotGrid.ServerMode;
using System.Linq;

namespace DevExpress.DashboardCommon.Native {
    public abstract class DataReaderWrapperBase : IPivotQueryResult, IDisposable {
        readonly Dictionary<string, Type> aggregatesSchema;
        readonly Dictionary<string, int> columnIndices;
        object[] values;
        readonly int dataLength;
        readonly int top;

        protected abstract object[] GetValues(int counter);

        /// <summary>
        /// Example: grouping columns A and B with aggregate S map to A=0, B=1, S=2. A repeated name
        /// makes Dictionary.Add throw.
        /// </summary>
        static Dictionary<string, int> GetColumnIndices(ServerModeQueryCriteria request) {
            var indices = new Dictionary<string, int>();
            for(int i = 0; i < request.Grouping.Count; i++) {
                indices.Add(request.Grouping[i].Name, i);
            }
            for(int i = 0; i < request.Aggregates.Count; i++) {
                indices.Add(request.Aggregates[i].Name, i + request.Grouping.Count);
            }
            return indices;
        }

        int counter = -1;
        protected DataReaderWrapperBase(ServerModeQueryCriteria request, Dictionary<string, Type> aggregatesSchema, int dataLength, int top) {
            this.aggregatesSchema = aggregatesSchema;
            columnIndices = GetColumnIndices(request);
            this.dataLength = dataLength;
            this.top = top;
        }

        /// <summary>
        /// The column index is fixed into the expression as a constant. The result is converted to
        /// the schema type only when that type is non-null; otherwise the expression stays typed as
        /// object.
        /// </summary>
        Expression IPivotQueryResult.GetTypedDataExpression(string columnName) {
            var expression = Expression.Call(Expression.Constant(this), "GetDataValue", new Type[0], Expression.Constant(columnIndices[columnName]));
            var type = aggregatesSchema[columnName];
            if(type == null)
                return expression;
            return Expression.Convert(expression, type);
        }
        public object GetDataValue(int columnIndex) {
            return values[columnIndex];
        }

        /// <summary>
        /// The closure reads the values field on each call, so one delegate returns the current
        /// row's value after every MoveNext.
        /// </summary>
        Func<object> IPivotQueryResult.GetUntypedDataMethod(string columnName) {
            var index = columnIndices[columnName];
            return () => values[index];
        }

        /// <summary>
        /// Moves forward while rows remain. When top is positive, it also stops after top rows.
        /// Example: with 10 rows, top 3 gives three rows, and top 0 gives all ten.
        /// </summary>
        bool IPivotQueryResult.MoveNext() {
            if(counter + 1 < dataLength) {
                if(top <= 0 || counter + 1 < top) {
                    counter++;
                    values = GetValues(counter);
                    return true;
                }
            }
            return false;
        }

        public void Dispose() {
        }
    }
}
