/*
 * Wraps column-oriented ColumnarData in the row reader and builds each row from the same index in
 * every column list.
 */
using System;
using System.Collections.Generic;
using DevExpress.DataAccess.Native;
using DevExpress.PivotGrid.ServerMode;

namespace DevExpress.DashboardCommon.Native {
    public class DataReaderWrapperEx : DataReaderWrapperBase {
        readonly ColumnarData data;

        /// <summary>
        /// Aggregate types are read from the schema entries after the grouping columns. With 2
        /// grouping columns, the first aggregate uses Schema[2]. Null data gives null types, so no
        /// conversion is applied.
        /// </summary>
        static Dictionary<string, Type> GetAggregatesSchema(ServerModeQueryCriteria request, ColumnarData data) {
            var schema = new Dictionary<string, Type>(request.Aggregates.Count);
            for(int i = 0; i < request.Aggregates.Count; i++) {
                schema.Add(request.Aggregates[i].Name, data == null ? null : data.Schema[i + request.Grouping.Count].Type);
            }
            return schema;
        }
        public DataReaderWrapperEx(ServerModeQueryCriteria request, ColumnarData data, int top)
            : base(request, GetAggregatesSchema(request, data), data == null ? 0 : data.Lists[0].Count, top) {
            this.data = data;
        }

        protected override object[] GetValues(int counter) {
            // A new array is built for every row. Each element is taken from one column list at
            // the current index.
            var values = new object[data.Lists.Length];
            for(int i = 0; i < data.Lists.Length; i++) {
                values[i] = data.Lists[i][counter];
            }
            return values;
        }
    }
}
