/*
 * Presents the rows of the first result set of a SelectedData as a pivot query result. A null
 * SelectedData gives a reader with zero rows.
 */
using System;
using System.Collections.Generic;
using DevExpress.PivotGrid.ServerMode;
using DevExpress.Xpo.DB;

namespace DevExpress.DashboardCommon.Native {
    public class DataReaderWrapper : DataReaderWrapperBase {
        readonly SelectStatementResultRow[] data;

        public DataReaderWrapper(ServerModeQueryCriteria request, SelectedData data, Dictionary<string, Type> aggregatesSchema ,int top)
            : base(request, aggregatesSchema, data == null ? 0 : data.ResultSet[0].Rows.Length, top) {
            var resultSet = data == null ? null : data.ResultSet[0];

            this.data = resultSet == null ? null : resultSet.Rows;
        }

        /// <summary>
        /// Hands back the row's own Values array, with no copy. The base MoveNext calls this only
        /// while counter is below the row count.
        /// </summary>
        protected override object[] GetValues(int counter) {
            return data[counter].Values;
        }
    }
}
