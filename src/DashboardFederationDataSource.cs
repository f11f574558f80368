/*
 * Adapts a federation data source, one whose queries join data taken from other sources, to the
 * dashboard data source contracts. FillCore runs the queries. It clears the cached storages, pick
 * managers and schema lists, validates the requested queries, fetches the source data once and
 * splits it per query. It then joins each query, keeps the result as a columnar storage plus a
 * schema list, and raises DataSourceDataChanged. Schema lookups go from GetDataSourceSchema to
 * GetPickManager to GetDataSchema, which builds and caches a schema list per query name and runs
 * the query on its own if no fill has done so. Name and caption events come from a component name
 * controller and are raised again with this instance as sender, and Clone and Assign copy state by
 * saving to XML and loading it back.
 */
namespace DevExpress.DashboardCommon {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing.Design;
    using System.Linq;
    using System.Threading;
    using System.Xml.Linq;
    using DevExpress.Data;
    using DevExpress.Data.Filtering;
    using DevExpress.Data.PivotGrid;
    using DevExpress.DashboardCommon.DataProcessing;
    using DevExpress.DashboardCommon.Localization;
    using DevExpress.DashboardCommon.Native;
    using DevExpress.DashboardCommon.ViewModel;
    using DevExpress.DataAccess;
    using DevExpress.DataAccess.DataFederation;
    using DevExpress.DataAccess.Extensions;
    using DevExpress.DataAccess.Native;
    using DevExpress.DataAccess.Native.Data;
    using DevExpress.DataAccess.Native.DataFederation;
    using DevExpress.DataAccess.Native.DataFederation.Joiners;
    using DevExpress.DataAccess.Native.QueryDataSource;
    using DevExpress.DataProcessing;

    public partial class DashboardFederationDataSource : FederationDataSourceBase, IDashboardDataSource, IDashboardComponent, ISupportInitialize, ISupportPrefix,
    IDashboardDataSourceInternal, ICloneable<DashboardFederationDataSource>, IAssignable<DashboardFederationDataSource>, IQueryDataSource<QueryNode>, IExternalSchemaConsumer, IFederationDataProvider, IFederationDataSchemaProvider {
        /// <summary>
        /// Last value passed to SetParameters, which may be null; CreateSchemaList then falls back
        /// to an empty parameter array.
        /// </summary>
        IEnumerable<IParameter> parameters;
        readonly DataSourceComponentNameController componentNameController;
        readonly CalculatedFieldsController calculatedFieldsController;
        readonly DataSourceProperties properties;
        readonly Locker loadingLocker;
        /// <summary>
        /// Schema-only result tables keyed by query ActualName, filled by FillCore and lazily by
        /// GetDataSchema; FillCore clears them at the start of each fill.
        /// </summary>
        readonly Dictionary<string, System.Collections.IList> lists;
        /// <summary>
        /// Pick managers keyed by data member. They are cleared on every fill and all rebuilt when
        /// the calculated fields controller raises ConstructTree.
        /// </summary>
        readonly Dictionary<string, PickManagerWithCalcFields> pickManagers;
        /// <summary>
        /// Schemas pushed in through IExternalSchemaConsumer.SetSchema. FillCore does not clear
        /// them, and it applies them again to each new storage through EnsureStorageExternalSchema.
        /// </summary>
        readonly NullableDictionary<string, string[]> externalSchemas;

        /// <summary>
        /// These backing events are exposed through explicit interface events and raised with this
        /// instance as sender, not the controller.
        /// </summary>
        event EventHandler<NameChangingEventArgs> NameChanging;
        event EventHandler<NameChangedEventArgs> NameChanged;
        event EventHandler CaptionChanged;
        event EventHandler<DataChangedEventArgs> DataSourceDataChanged;

        [DevExpressDashboardCoreLocalizedDescription("DashboardFederationDataSourceComponentName")]
        [Category("General")]
        [DefaultValue(null)]
        [Localizable(false)]
        public string ComponentName {
            get { return componentNameController.ComponentName; }
            set { componentNameController.ComponentName = value; }
        }
        [DevExpressDashboardCoreLocalizedDescription("DashboardFederationDataSourceName")]
        [Category("General")]
        [DefaultValue(null)]
        [Localizable(false)]
        [Browsable(true)]
        public override string Name {
            get { return componentNameController.Name; }
            set { componentNameController.Name = value; }
        }
        [DevExpressDashboardCoreLocalizedDescription("DashboardFederationDataSourceCalculatedFields")]
        [Category("Data")]
        [EditorAttribute("DevExpress.DashboardWin.Design.NotifyingCollectionEditor,DevExpress.Dashboard.v19.2.Win.Design",
        typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public CalculatedFieldCollection CalculatedFields {
            get { return calculatedFieldsController.CalculatedFields; }
        }

        /// Initializes a new instance of the class with default settings.
        public DashboardFederationDataSource() : this(null) { }
        /// Initializes a new instance of the class with the specified name.
        public DashboardFederationDataSource(string name) : base() {
            // storages maps query ActualName to the storage that FillCore builds and that
            // GetStorage and GetColumnarData read.
            this.storages = new NullableDictionary<string, IDataFlowStorage>();
            this.loadingLocker = new Locker();
            this.lists = new Dictionary<string, System.Collections.IList>();
            this.pickManagers = new Dictionary<string, PickManagerWithCalcFields>();
            this.externalSchemas = new NullableDictionary<string, string[]>();
            this.properties = new DataSourceProperties(this);
            this.calculatedFieldsController = new CalculatedFieldsController(this);
            // When calculated fields need a new tree, every cached pick manager rebuilds its own
            // through OnConstructTree.
            this.calculatedFieldsController.ConstructTree += OnConstructTree;
            // The controller shares loadingLocker, so it can tell when BeginInit/EndInit loading
            // is in progress, and it gets Site through a lambda so it reads the current value each
            // time.
            this.componentNameController = new DataSourceComponentNameController(name, loadingLocker, () => {
                return Site;
            });
            this.componentNameController.NameChanged += componentNameController_NameChanged;
            this.componentNameController.NameChanging += componentNameController_NameChanging;
            this.componentNameController.CaptionChanged += componentNameController_CaptionChanged;
        }

        /// <summary>
        /// The filter is not supported: the getter always yields null and the setter discards the
        /// value.
        /// </summary>
        string IDashboardDataSource.Filter {
            get { return null; }
            set { }
        }
        /// <summary>
        /// The data object is this instance itself; assigning data throws.
        /// </summary>
        object IDashboardDataSource.Data {
            get { return this; }
            set { throw new NotSupportedException(); }
        }
        bool IDashboardDataSource.HasDataProvider {
            get { return false; }
        }
        bool IDashboardDataSource.IsServerModeSupported {
            get { return false; }
        }
        DataProcessingMode IDashboardDataSource.DataProcessingMode {
            get { return DataProcessingMode.Client; }
            set { throw new NotSupportedException(); }
        }
        IDataProvider IDashboardDataSource.DataProvider {
            get { return null; }
            set { throw new NotSupportedException(); }
        }
        OlapDataProvider IDashboardDataSource.OlapDataProvider {
            get { return null; }
        }
        SqlDataProvider IDashboardDataSource.SqlDataProvider {
            get { return null; }
        }
        IEnumerable<IParameter> IDashboardDataSource.Parameters {
            get { return parameters; }
        }
        bool IDashboardDataSource.IsConnected {
            get { return true; }
        }
        /// <summary>
        /// The naming prefix for new instances is the localized default federation data source
        /// name.
        /// </summary>
        string ISupportPrefix.Prefix {
            get { return DashboardLocalizer.GetString(DashboardStringId.DefaultFederationDataSourceName); }
        }
        Dashboard IDashboardDataSourceInternal.Dashboard {
            get; set;
        }
        DataSourceProperties IDashboardDataSourceInternal.Properties {
            get { return properties; }
        }
        bool IDashboardDataSourceInternal.ContainsMultipleDataMembers {
            get { return true; }
        }
        bool IDashboardDataSourceInternal.IsServerSideDataProcessingPossible {
            get { return false; }
        }
        bool IDashboardDataSourceInternal.CanEnableServerMode {
            get { return false; }
        }
        bool IDashboardDataSourceInternal.ShowComplexCaption {
            get { return true; }
        }

        event EventHandler<NameChangingEventArgs> IDashboardComponent.NameChanging {
            add { NameChanging += value; }
            remove { NameChanging -= value; }
        }
        event EventHandler<NameChangedEventArgs> IDashboardDataSourceInternal.NameChanged {
            add { NameChanged += value; }
            remove { NameChanged -= value; }
        }
        event EventHandler IDashboardDataSourceInternal.CaptionChanged {
            add { CaptionChanged += value; }
            remove { CaptionChanged -= value; }
        }
        event EventHandler<DataChangedEventArgs> IDashboardDataSourceInternal.DataSourceDataChanged {
            add { DataSourceDataChanged += value; }
            remove { DataSourceDataChanged -= value; }
        }
        /// <summary>
        /// Handlers for these two events are accepted but never stored, so they are never invoked.
        /// </summary>
        event EventHandler<DataProcessingModeChangedEventArgs> IDashboardDataSourceInternal.DataProcessingModeChanged {
            add { }
            remove { }
        }
        event EventHandler<DataSourceChangedEventArgs> IDashboardDataSourceInternal.DataSourceFilterChanged {
            add { }
            remove { }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void BeginInit() {
            // Locking marks the instance as loading until EndInit unlocks it.
            loadingLocker.Lock();
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void EndInit() {
            // Outdated functions in calculated fields are replaced while the lock is still held,
            // so the name controller still sees the instance as loading.
            CustomFunctionsController.ReplaceOutdatedFunctions(CalculatedFields);
            loadingLocker.Unlock();
        }

        bool IDashboardDataSourceInternal.ContainsParametersDisplayMember(string valueMember, string displayMember, string queryName) {
            IDataSourceSchema schema = ((IDashboardDataSource)this).GetDataSourceSchema(queryName);
            return DataSourceHelper.ContainsDisplayMember(schema, displayMember, valueMember);
        }
        /// <summary>
        /// Runs only the named query with the context parameters, joins its data and writes it to
        /// an extract file. An unknown query name returns without creating a file, and when
        /// context.DataFields is null the data members of the query schema are used as fields.
        /// </summary>
        void IDashboardDataSourceInternal.CreateFileStorage(string queryName, string fileName, CreateFileStorageContext context) {
            ExtractDataSourceHelper.EnsureDataFieldsCollectionNotEmpty(context.DataFields);

            IDataSourceSchema schema = ((IDashboardDataSource)this).GetDataSourceSchema(queryName);
            var dataFields = context.DataFields ?? schema?.GetDataMembers().ToArray();

            var targetQuery = Queries.FirstOrDefault(q => q.ActualName == queryName);
            if(targetQuery == null)
                return;
            var queries = new[] { targetQuery };
            var dataProvider = new DashboardSourceDataProvider(queries, context.Parameters);
            // Unlike CreateSchemaList, this call passes true as the second argument of
            // RetrieveSourceDataByQuery.
            var queriedSourceDatas = dataProvider.RetrieveSourceDataByQuery(new[] { queryName }, true, CancellationToken.None);
            var columnarData = Joiner.Join(targetQuery, queriedSourceDatas[targetQuery.ActualName], context.Parameters, CancellationToken.None);
            var resultTable = new FederationResultTable(targetQuery.ActualName, columnarData.ToColumnarData());
            DataSourceHelper.ExecuteReader(dataReaderEx =>  DashboardExtractHelper.Create(dataReaderEx, fileName, context.ExtractCreationContext), null, context.GetReaderNumberOfRows(), dataFields, resultTable);
        }
        ICalculatedFieldsController IDashboardDataSource.GetCalculatedFieldsController() {
            return calculatedFieldsController;
        }
        /// <summary>
        /// A null query name yields null. Otherwise the cached list is returned. A null result is
        /// cached too, because TryGetValue succeeds on a stored null, so a query that failed keeps
        /// returning null until the next fill clears the cache.
        /// </summary>
        object IDashboardDataSourceInternal.GetDataSchema(string queryName) {
            if(queryName == null)
                return null;
            System.Collections.IList list = null;
            if(lists.TryGetValue(queryName, out list))
                return list;
            var newList = CreateSchemaList(queryName);
            lists[queryName] = newList;
            return newList;
        }
        /// <summary>
        /// Builds a schema list for one query outside a fill. The provider is given all queries but
        /// only the requested one is retrieved. Any exception, for example from a failing source,
        /// is swallowed and yields null.
        /// </summary>
        System.Collections.IList CreateSchemaList(string queryName) {
            var targetQuery = Queries.FirstOrDefault(q => q.ActualName == queryName);
            if(targetQuery == null)
                return null;
            var paramValues = parameters ?? new IParameter[0];
            try {
                var queriedSourceDatas = new DashboardSourceDataProvider(Queries, paramValues)
                    .RetrieveSourceDataByQuery(new[] { queryName }, false, CancellationToken.None);
                var columnarData = Joiner.Join(targetQuery, queriedSourceDatas[queryName], paramValues, CancellationToken.None);
                return CreateSchemaList(queryName, columnarData);
            } catch {
                return null;
            }
        }
        /// <summary>
        /// Data sets are reported by query Alias, while storages, lists and pick managers are keyed
        /// by ActualName.
        /// </summary>
        IEnumerable<string> IDashboardDataSourceInternal.GetDataSets() {
            return Queries.Select(q => q.Alias);
        }
        IDashboardDataSourceInternal IDashboardDataSource.GetDataSourceInternal() {
            return this;
        }
        IDataSourceSchema IDashboardDataSource.GetDataSourceSchema(string dataMember) {
            // The pick manager serves as the schema, so schema requests share its cache and its
            // null cases.
            return ((IDashboardDataSourceInternal)this).GetPickManager(dataMember);
        }
        EFDataSourceInfo IDashboardDataSourceInternal.GetEFDataSourceInfo(string dataMember) {
            return null;
        }
        Type IDashboardDataSource.GetFieldSourceType(string name, string dataMember) {
            return DataSourceHelper.GetFieldSourceType(this, name, dataMember);
        }
        bool IDashboardDataSourceInternal.GetIsSqlServerMode(DataProcessingMode dataProcessingMode, string queryName) {
            return false;
        }
        IDataSourceMetadata IDashboardDataSourceInternal.GetMetadata(string dataMember) {
            return DataSourceMetadataModel.Create(this, dataMember);
        }
        string IDashboardDataSourceInternal.GetName_13_1() {
            return componentNameController.Name_13_1;
        }
        OlapDataSourceModelInfo IDashboardDataSourceInternal.GetOlapDataSourceModel() {
            return null;
        }
        List<ParameterValueViewModel> IDashboardDataSourceInternal.GetParameterValues(DynamicListLookUpSettings lookUpSettings, IActualParametersProvider provider) {
            return DataSourceHelper.GetDynamicLookupValues(this, lookUpSettings, provider);
        }
        /// <summary>
        /// A manager is created only when GetDataSchema finds a schema for the member, so a null
        /// member or an unknown or failing query returns null. A new manager is cached before its
        /// tree is built, which lets later OnConstructTree calls rebuild it as well.
        /// </summary>
        IPickManager IDashboardDataSourceInternal.GetPickManager(string dataMember) {
            if(dataMember == null)
                return null;
            PickManagerWithCalcFields pickManager = null;
            pickManagers.TryGetValue(dataMember, out pickManager);
            if(pickManager == null && ((IDashboardDataSourceInternal)this).GetDataSchema(dataMember) != null) {
                pickManager = new PickManagerWithCalcFields(dataMember, this, dataMember);
                pickManagers.Add(dataMember, pickManager);
                pickManager.ConstructTree(dataMember);
            }
            return pickManager;
        }
        IPivotGridDataSource IDashboardDataSourceInternal.GetPivotDataSource(string dataMember) {
            return null;
        }
        SqlServerModeDataSourceModelInfo IDashboardDataSourceInternal.GetQueryExecutorData(string dataMember) {
            return null;
        }
        string IDashboardDataSourceInternal.GetServerModeErrors(string dataMember) {
            return string.Empty;
        }
        /// <summary>
        /// Returns null for a member that has not been filled yet.
        /// </summary>
        IDataFlowStorage IDashboardDataSourceInternal.GetStorage(string dataMember) {
            IDataFlowStorage storage;
            if(!storages.TryGetValue(dataMember, out storage))
                return null;
            return storage;
        }
        /// <summary>
        /// The schema is stored for later fills and also applied at once to any storage that
        /// already exists.
        /// </summary>
        void IExternalSchemaConsumer.SetSchema(string dataMember, string[] schema) {
            externalSchemas[dataMember] = schema;
            EnsureStorageExternalSchema(dataMember);
        }

        IDataFlowStorage IDashboardDataSourceInternal.GetStoragePreview(string dataMember, CreateFileStorageContext context) {
            throw new NotSupportedException();
        }
        bool IDashboardDataSourceInternal.IsSqlServerMode(string queryName) {
            return false;
        }
        Type IDashboardDataSourceInternal.ServerGetUnboundExpressionType(string expression, string queryName) {
            return typeof(object);
        }
        /// <summary>
        /// Calculated fields are told only the parameter names, and only when the new set is not
        /// null; a null set still replaces the stored parameters.
        /// </summary>
        void IDashboardDataSourceInternal.SetParameters(IEnumerable<IParameter> parameters) {
            this.parameters = parameters;
            if(parameters != null)
                ((IDashboardDataSource)this).GetCalculatedFieldsController().OnParametersChanged(parameters.Select(p => p.Name));
        }
        XElement IDashboardDataSourceInternal.SaveToXmlWithCredentials() {
            return SaveToXml();
        }

        /// <summary>
        /// Each manager rebuilds using its own dictionary key as the data member.
        /// </summary>
        void OnConstructTree(object sender, EventArgs e) {
            foreach(KeyValuePair<string, PickManagerWithCalcFields> pickManagerEntry in pickManagers)
                pickManagerEntry.Value.ConstructTree(pickManagerEntry.Key);
        }
        void componentNameController_NameChanged(object sender, NameChangedEventArgs e) {
            // Raised again with this instance as sender, so subscribers never see the controller.
            if(NameChanged != null) NameChanged(this, e);
        }
        void componentNameController_CaptionChanged(object sender, EventArgs e) {
            if(CaptionChanged != null) CaptionChanged(this, e);
        }
        void componentNameController_NameChanging(object sender, NameChangingEventArgs e) {
            if(NameChanging != null) NameChanging(this, e);
        }

        void RaiseDataSourceDataChanged() {
            if(DataSourceDataChanged != null) DataSourceDataChanged(this, new DataChangedEventArgs(true));
        }
        /// <summary>
        /// Rebuilding the result schema only notifies subscribers that the data changed; caches
        /// stay until the next fill.
        /// </summary>
        internal override void RebuildResultSchemaInternal() {
            RaiseDataSourceDataChanged();
        }

        /// <summary>
        /// The base fill path runs without cancellation; FillSync is the variant that accepts a
        /// token.
        /// </summary>
        protected override void FillInternal(IEnumerable<IParameter> sourceParameters, string[] queriesToFill) {
            FillCore(sourceParameters, queriesToFill, CancellationToken.None);
        }

        internal void FillSync(IEnumerable<IParameter> sourceParameters, string[] queriesToFill, CancellationToken token) {
            FillCore(sourceParameters, queriesToFill, token);
        }

        /// <summary>
        /// Clears every cache first so that no schema, pick manager or type left from the last fill
        /// survives.
        /// </summary>
        private void FillCore(IEnumerable<IParameter> sourceParameters, string[] queriesToFill, CancellationToken token) {
            storages.Clear();
            pickManagers.Clear();
            lists.Clear();
            calculatedFieldsController.ClearTypesCache();

            // A null list means all queries. Duplicates are then removed: for example
            // ["A","A","B"] becomes ["A","B"].
            if(queriesToFill == null)
                queriesToFill = Queries.Select(query => query.ActualName).ToArray();
            queriesToFill = queriesToFill.Distinct().ToArray();
            // The first validation runs with indeterminate source columns before any data is
            // fetched; the second, after fetching, checks against the columns actually returned.
            ValidateQueries(queriesToFill, new IndeterminateSourceColumnsProvider());

            var dataProvider = new DashboardSourceDataProvider(Queries, sourceParameters);
            var sourceColumnsByQuery = dataProvider.GetSourceColumnsByQuery(queriesToFill);
            var rawSourceData = dataProvider.GetSourceDatas(true, sourceColumnsByQuery, token);
            ValidateQueries(queriesToFill, DashboardSourceColumnsProvider.Create(rawSourceData));
            // Source data is fetched once for all requested queries and then split, so a source
            // shared by several queries is read only once.
            var queriedSourceDatas = SourceDataProviderBase.SplitSourceDataByQueries(sourceColumnsByQuery, rawSourceData);
            // Queries are processed in collection order, not in the order of queriesToFill, and
            // queries not requested get no storage or list.
            for(int i = 0; i < Queries.Count; i++) {
                var query = Queries[i];
                if(queriesToFill.Contains(query.ActualName)) {
                    var columnarData = Joiner.Join(query, queriedSourceDatas[query.ActualName], sourceParameters, token);
                    storages[query.ActualName] = ColumarDataStorage.Create(columnarData, token);
                    // The schema list comes from the same joined data as the storage, so
                    // GetDataSchema will not run the query again.
                    lists.Add(query.ActualName, CreateSchemaList(query.ActualName, columnarData));
                    EnsureStorageExternalSchema(query.ActualName);
                }
            }
            // Subscribers are notified once, after all requested queries are stored.
            RaiseDataSourceDataChanged();
        }

        System.Collections.IList CreateSchemaList(string queryName, ITypedColumnarData queryResult) {
            // Only the column schema of the result is kept, so the table describes columns but
            // holds no rows.
            ColumnarData columnarData = new ColumnarData(queryResult.ToColumnarDataSchema());
            return new FederationResultTable(queryName, columnarData);
        }
        protected override IFederationDataSourceSerializer CreateDataSourceSerializer() {
            return CreateDashboardDataSourceSerializer();
        }

        DashboardFederationDataSourceSerializer CreateDashboardDataSourceSerializer() {
            // The serializer gets lambdas rather than the controllers, so it reads them when it
            // needs them.
            return new DashboardFederationDataSourceSerializer(this, () => componentNameController, () => calculatedFieldsController);
        }

        internal XElement SaveToXml(IServiceProvider context) {
            var serializer = CreateDashboardDataSourceSerializer();
            return serializer.SaveToXml(context);
        }

        internal void LoadFromXml(XElement element, IServiceProvider context) {
            var serializer = CreateDashboardDataSourceSerializer();
            serializer.LoadFromXml(element, context);
        }

        DashboardFederationDataSource ICloneable<DashboardFederationDataSource>.Clone() {
            return Clone();
        }

        internal DashboardFederationDataSource Clone() {
            // A new default instance takes on all state through Assign.
            var result = new DashboardFederationDataSource();
            result.Assign(this);
            return result;
        }

        void IAssignable<DashboardFederationDataSource>.Assign(DashboardFederationDataSource other) {
            Assign(other);
        }

        /// <summary>
        /// Copies from the argument into this instance. The argument is saved to XML with a context
        /// that records the data sources it refers to, then the XML is loaded here with a collector
        /// of referenced sources. EnsureConsistency then matches the collected sources against the
        /// saved names.
        /// </summary>
        internal void Assign(DashboardFederationDataSource target) {
            var context = new FederationSerializationContext();
            IServiceContainer container = new ServiceContainer();
            container.AddService(typeof(ISaveFederationContext), context);

            var savedElement = target.SaveToXml(container);
            var sourceCollector = new FederationSourcesCollector();
            container.AddService(typeof(IFederationSourcesCollector), sourceCollector);
            LoadFromXml(savedElement, container);
            ConsistencyHelper.EnsureConsistency(sourceCollector.Collected, context.Saved.Select(dsName => Named.New(dsName.Value, dsName.Key)));
        }

        IQueryCollection<QueryNode> IQueryDataSource<QueryNode>.Queries {
            get {
                return Queries;
            }
        }

        ITypedColumnarData IFederationDataProvider.CreateFederationData(string dataMember, CreateFederationDataContext context) {
            // The data and schema providers share one path; only includeData differs.
            return GetColumnarData(dataMember, context, true);
        }

        ITypedColumnarData IFederationDataSchemaProvider.CreateFederationDataSchema(string dataMember, CreateFederationDataContext context) {
            return GetColumnarData(dataMember, context, false);
        }

        /// <summary>
        /// When DataFields is non-empty, the columns follow its order and names missing from
        /// storage become object-typed columns. For example, with storage columns Id and Name and
        /// DataFields ["Id","X"], the result is Id with its type and X typed as object. Otherwise
        /// every storage column is used.
        /// </summary>
        private ITypedColumnarData GetColumnarData(string dataMember, CreateFederationDataContext context, bool includeData) {
            var storage = storages[dataMember];
            var columns = context.DataFields?.Length > 0
                ? context.DataFields.Select(c => CreateTypedColumn(c, storage.FirstOrDefault(col => col.Name == c), storage.RowCount, includeData))
                : storage.Select(c => CreateTypedColumn(c.Name, c, storage.RowCount, includeData));
            return new TypedColumnarData(columns);
        }

        /// <summary>
        /// A missing column and a schema-only request both give an empty typed column array
        /// carrying only the type. With data, a StorageColumnCreator closed over the column's type
        /// is created at runtime and builds the column for rowCount rows.
        /// </summary>
        static TypedColumn CreateTypedColumn(string name, IDataFlowStorageColumn column, int rowCount, bool includeData) {
            if(column == null)
                return TypedColumn.NewArray(typeof(object), name, new ResultColumnInfo { Type = typeof(object) });
            if(!includeData)
                return TypedColumn.NewArray(column.Type, column.Name, new ResultColumnInfo { Type = column.Type });
            var colCreator = ActivatorEx.New<IStorageColumnCreator>(typeof(StorageColumnCreator<>), column.Type);
            return colCreator.CreateColumn(column, column.Name, rowCount);
        }
    }
}
