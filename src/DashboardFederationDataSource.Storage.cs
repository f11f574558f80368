namespace DevExpress.DashboardCommon {
    using DevExpress.DashboardCommon.DataProcessing;
    using DevExpress.DataAccess.Native;

    public partial class DashboardFederationDataSource {
        readonly NullableDictionary<string, IDataFlowStorage> storages;

        /// <summary>
        /// Applies the schema set for the member to its storage, when both exist.
        /// </summary>
        void EnsureStorageExternalSchema(string dataMember) {
            IDataFlowStorage storage;
            string[] schema;
            if(storages.TryGetValue(dataMember, out storage) && externalSchemas.TryGetValue(dataMember, out schema))
                storage.ApplySchema(schema);
        }
    }
}
