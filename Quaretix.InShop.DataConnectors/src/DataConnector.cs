/*
 * Coordinates import and export runs between an external data provider and a data transformator,
 * and reports each stage through the ExecuteBegin, ExecuteCompleted and ExecuteFailed events. A
 * batch run first applies entity mappers to the mode properties and registers listeners once. It
 * then drops entities whose mode is None and, before each stage, raises a begin event that any
 * listener can cancel. Import selects data through the provider and transforms it inside the
 * provider's SelectCompleted callback. Export transforms first and then hands the channel to the
 * provider's Update. The public per-element Begin, Failed and End methods raise the same stage
 * events one element at a time, and connectors implementing IContinuousDataAccessProvider with
 * element operations skip the batch path.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Xsl;
using System.Data;


using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;

namespace Quaretix.InShop.DataConnectors {
    public abstract class DataConnector {
        private DataProvider _dataProvider;
        private DataConnectorTransformator _dataTransformator;
        private Configuration _configuration;
		/// <summary>
		/// Guards SetupDataConnector so that default and configured listeners are registered once
		/// per instance. Without it, every run would add the handlers again and each event would
		/// reach the same listener several times.
		/// </summary>
		private bool isDataConnectorSetup = false;
		/// <summary>
		/// Set once the SelectCompleted and SelectFailed handlers have been attached to the
		/// provider, so later imports reuse the same handlers.
		/// </summary>
		private bool _importHandlersAttached = false;
		/// <summary>
		/// Export counterpart of _importHandlersAttached, covering UpdateCompleted and
		/// UpdateFailed.
		/// </summary>
		private bool _exportHandlersAttached = false;
		private bool _useOrderPreferenceLastChangeDate = false;
		/// <summary>
		/// The mode fields back the properties marked with ExchangeEntityMapper. Before each run,
		/// ExecuteImport and ExecuteExport pass this object and the channel's entities to
		/// ExchangeEntityMapperAttribute.ApplyMappers.
		/// </summary>
		private Mode _importCustomer;
        private Mode _importOrder;
        private Mode _importProduct;
        private Mode _importStore;
        private Mode _exportCustomer;
        private Mode _exportOrder;
        /// <summary>
        /// Used only to build the LogManagerListener during setup.
        /// </summary>
        private DataStoreInfo _dataStore;
        /// <summary>
        /// Used by GetCanDeleteItem. It is separate from GetRelationDatabase, which by default
        /// supplies Configuration.DefaultRelationDatabase to the transformator.
        /// </summary>
        protected Quaretix.InShop.DataConnectors.Relations.IRelationDatabase relationDatabase;
        /// <summary>
        /// Loads the configuration from the given path and then continues in the other constructor.
        /// </summary>
        protected DataConnector(string configurationPath, DataStoreInfo dataStore, Quaretix.InShop.DataConnectors.Relations.IRelationDatabase relationDatabase)
            : this(ConfigurationManager.Load(configurationPath), dataStore, relationDatabase) {
        }

        protected DataConnector(Configuration configuration, DataStoreInfo dataStore, Quaretix.InShop.DataConnectors.Relations.IRelationDatabase relationDatabase) {
            Configuration = configuration;
            _dataStore = dataStore;
            this.relationDatabase = relationDatabase;
        }

        /// <summary>
        /// Factory that derived connectors implement; the DataProvider property calls it lazily.
        /// </summary>
        protected abstract DataProvider GetDataProvider();

        /// <summary>
        /// Provider komunikace s externim system, napriklad databaze.
        /// </summary>
        protected DataProvider DataProvider {
            get {
                // Caches only a non-null result. If GetDataProvider returns null, it is called
                // again on the next access, which is why SetupDataConnector checks for null before
                // hooking debug events.
                if (_dataProvider == null) _dataProvider = GetDataProvider();
                return _dataProvider;
            }
        }

        /// <summary>
        /// Prehrava data s databazovok systemu na Xml definovane v nastavenich.
        /// </summary>
        public DataConnectorTransformator DataTransformator {
            get {
                // Created on first access, which may be a RegisterListener call for transform
                // listeners rather than a transform itself.
                if (_dataTransformator == null) _dataTransformator = GetDataTransformator();
                return _dataTransformator;
            }
        }


        /// <summary>
        /// Obsahuje nastaveni konfingurace.
        /// </summary>
        public Configuration Configuration {
            get { return _configuration; }
            private set { _configuration = value; }
        }

		/// <summary>
		/// Konektory by mely nase objednavky synchronizovat na zaklade LastChangeDate,
		/// Z duvodu zpetne kompatibility ponechavame stare chovani zapnute, novejisi konektory
		/// jej urcite zapnou v derived classach.
		/// </summary>
		public bool useOrderPreferenceLastChangeDate 
		{
			get { return _useOrderPreferenceLastChangeDate; }
			protected set { _useOrderPreferenceLastChangeDate = value; }
		}

		/// <summary>
        /// Export zakazniku z InShop
        /// </summary>
        [ExchangeEntityMapper()]
        public Mode ExportCustomer {
            get { return _exportCustomer; }
            set { _exportCustomer = value; }
        }

        /// <summary>
        /// Export objednavek z InShop
        /// </summary>
        [ExchangeEntityMapper()]
        public Mode ExportOrder {
            get { return _exportOrder; }
            set { _exportOrder = value; }
        }

        /// <summary>
        /// Import zakazniku do InShopZakazniku
        /// </summary>
        [ExchangeEntityMapper()]
        public Mode ImportCustomer {
            get { return _importCustomer; }
            set { _importCustomer = value; }
        }

        /// <summary>
        /// Import objednavek do InShop
        /// </summary>
        [ExchangeEntityMapper()]
        public Mode ImportOrder {
            get { return _importOrder; }
            set { _importOrder = value; }
        }

        /// <summary>
        /// Import produktu do InShop
        /// </summary>
        [ExchangeEntityMapper()]
        public Mode ImportProduct {
            get { return _importProduct; }
            set { _importProduct = value; }
        }

        /// <summary>
        /// Import skladu do InShop
        /// </summary>
        [ExchangeEntityMapper()]
        public Mode ImportStore {
            get { return _importStore; }
            set { _importStore = value; }
        }

        /// <summary>
        /// Set at the start of ExecuteImport, even on its early continuous-access return.
        /// ExecuteExport sets it only after that early-return check.
        /// </summary>
        public Channel CurrentChannel { get; set; }

        /// <summary>
        /// Read once, when SetupDataConnector builds the log listener, so it should be assigned
        /// before the first run. That listener receives the value the property holds at that
        /// moment.
        /// </summary>
        public ExchangeInvokeInfo InvokeInfo { get; set; }

        public event EventHandler<ExecutedBeginEventArgs> ExecuteBegin;
        public event EventHandler<ExecutedCompletedEventArgs> ExecuteCompleted;
        public event EventHandler<ExecutedFailEventArgs> ExecuteFailed;

        public event EventHandler<DebugEventArgs> DebugEvent;

        /// <summary>
        /// Mapping runs before the channel's entities are filtered or passed to any listener.
        /// </summary>
        public void ExecuteImport() {
            ExchangeEntityMapperAttribute.ApplyMappers(this, Configuration.Channels.Import.Entites);
            ExecuteImport(Configuration.Channels.Import);
        }

        /// <summary>
        /// Export InSHop dat do externiho systemu
        /// </summary>
        public void ExecuteExport() {
            ExchangeEntityMapperAttribute.ApplyMappers(this, Configuration.Channels.Export.Entites);
            ExecuteExport(Configuration.Channels.Export);
        }

        /// <summary>
        /// Each call adds the three handlers again. Registering the same listener twice means each
        /// event reaches it twice, and each UnRegisterListener call removes one such registration.
        /// </summary>
        public void RegisterListener(IDataConnectorListener eventlistener) {

            ExecuteBegin += eventlistener.ExecuteBeginHandler;
            ExecuteCompleted += eventlistener.ExecuteCompletedHandler;
            ExecuteFailed += eventlistener.ExecuteFailedHandler;

        }

        public void UnRegisterListener(IDataConnectorListener eventlistener) {
            ExecuteBegin -= eventlistener.ExecuteBeginHandler;
            ExecuteCompleted -= eventlistener.ExecuteCompletedHandler;
            ExecuteFailed -= eventlistener.ExecuteFailedHandler;

        }

        /// <summary>
        /// Touching DataTransformator here creates the transformator if it does not exist yet.
        /// </summary>
        public void RegisterListener(ITransformListener eventlistener) {

            DataTransformator.BeforeTransform += eventlistener.BeforeTransformHandler;
            DataTransformator.AfterTransform += eventlistener.AfterTransformHandler;
            DataTransformator.XsltMessageEncountered += eventlistener.XsltMessageEncounteredHandler;


        }

        public void UnRegisterListener(ITransformListener eventlistener) {
			DataTransformator.BeforeTransform -= eventlistener.BeforeTransformHandler;
			DataTransformator.AfterTransform -= eventlistener.AfterTransformHandler;
			DataTransformator.XsltMessageEncountered -= eventlistener.XsltMessageEncounteredHandler;
		}
        /// <summary>
        /// Vraci Data Transformator
        /// </summary>
		protected virtual DataConnectorTransformator GetDataTransformator() {
			// Uses the virtual GetRelationDatabase, so a derived connector can give the
			// transformator a different relation database than the one passed to the constructor.
			return new DataConnectorTransformator(Configuration, GetRelationDatabase());
		}

        protected virtual IRelationDatabase GetRelationDatabase() {
            return Configuration.DefaultRelationDatabase;
        }

        #region zpracovani pred exportem

        protected virtual void BeforeExecuteImport(IEnumerable<ExchangeEntity> items) { }

        protected virtual void BeforeExecuteExport(IEnumerable<ExchangeEntity> items) { }

        #endregion

        #region Setup DataConnector

		/// <summary>
		/// Registration order sets handler order. The configuration listener is added before the
		/// log listener, so it runs first for each event, and listener types from the runtime
		/// configuration run after both.
		/// </summary>
		private void SetupDataConnector() {

            //Pokud uz je DataConnector nastaven neni nutne znove pridavat ani setupovat
            if (isDataConnectorSetup)
                return;

            isDataConnectorSetup = true;

            //pro zpracovani logu, pokud je povolene v nastaveni
            LogManagerListener loglistener = new LogManagerListener(Configuration, _dataStore, InvokeInfo);

            //Pro zpracovani dodatecnych konfiguraci
            ConfigurationManagerListener configurationListener = new ConfigurationManagerListener(Configuration);

			//Register svazku default listneru
			RegisterListener((IDataConnectorListener)configurationListener);
            RegisterListener((IDataConnectorListener)loglistener);
            RegisterListener((ITransformListener)loglistener);

            // Accessing DataProvider here may create the provider for the first time.
            if (DataProvider != null) {
                DataProvider.DebugEvent += DataProvider_DebugEvent;
            }

            foreach (var listener in ListenerType.GetListenersInstance<IDataConnectorListener>(Configuration.Runtime.DataConnectorConfiguration.ListenerTypes)) {
                RegisterListener(listener);
            }

            // Transform listeners are obtained as ITransformListener instances.
            foreach (ITransformListener listener in ListenerType.GetListenersInstance<ITransformListener>(Configuration.Runtime.TransformConfiguration.ListenerTypes)) {
                RegisterListener(listener);
            }
        }

        /// <summary>
        /// Re-raises provider debug messages with the connector, not the provider, as sender.
        /// </summary>
        void DataProvider_DebugEvent(object sender, DebugEventArgs e) {

            if (DebugEvent != null)
                DebugEvent(this, e);
        }
        #endregion

        #region Execute

        /// <summary>
        /// Event sequence for a batch import: Import begin, DataProviderSelectData begin, Select.
        /// Then, inside SelectCompleted: DataProviderSelectData completed, TransformData begin,
        /// transform, TransformData completed and Import completed. A cancelled begin stops the
        /// sequence at that point.
        /// </summary>
        private void ExecuteImport(Channel channel) {

            CurrentChannel = channel;

            //ContinuousDataAccess se vytvari pri startu provider implementuje rozhrani IContinuousDataAccessProvider.
            //Pokud implementuje rozhrani IContinuousDataAccessProvider a dataProvider umozni konintouus data access
            //vynecha se code pod uzlem else.
            if (this is IContinuousDataAccessProvider && ((this as IContinuousDataAccessProvider).ImplementXmlReaderElementOperations)) {
                OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.InitConnector, true, States.Success, channel.Entites));
                return;
            }
            SetupDataConnector();

            // Replaces the channel's entity collection with a new list. For example, entities with
            // modes All, None and AllMirror leave two entries.
            channel.Entites = FilterEntites(channel.Entites);

            BeforeExecuteImport(channel.Entites);

            // Batch runs pass isFirst as true through the two-argument overload.
            if (IsEventCancel(ActionsIdentifier.Import, channel.Entites)) return;

            // These handlers are attached once per connector instance, so running an import twice
            // on the same connector does not add them again.
            if (!_importHandlersAttached) {
            _importHandlersAttached = true;
            // The State value in e is not used; the select completion is raised with the
            // constructor that takes no state.
            DataProvider.SelectCompleted += delegate(object sender, EventArgs<States> e) {


                OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.DataProviderSelectData, channel.Entites));

                // A continuous-access connector that returned here has reported the select but
                // raises no TransformData or Import completion from this handler.
                if (this is IContinuousDataAccessProvider) return;

                // A transform exception becomes a TransformData failure event instead of
                // propagating, and the Import completion is then not raised.
                try {
                    //Delegacka se nespusti pokud je dotaz cancel.
                    if (IsEventCancel(ActionsIdentifier.TransformData, channel.Entites)) return;
                    DataTransformator.Transform(channel);

                } catch (Exception ex) {
                    //provedni runtime kontroly a poslani eventu pro obsluhu
                    OnExecuteFailed(new ExecutedFailEventArgs(ActionsIdentifier.TransformData,
                                                              ex.Message, ex,
                                                              channel.Entites));
                    return;
                }

                OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.TransformData, channel.Entites));

                OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.Import, true, States.Success, channel.Entites));

            };

            // Forwards the provider's exception and its message as a DataProviderSelectData
            // failure.
            DataProvider.SelectFailed += delegate(object sender, EventArgs<Exception> e) {

                OnExecuteFailed(new ExecutedFailEventArgs(ActionsIdentifier.DataProviderSelectData,
                                                            e.Data.Message, e.Data,
                                                            channel.Entites));

            };
            }
            //Delegacka se nespusti pokud je dotaz cancel.

            if (IsEventCancel(ActionsIdentifier.DataProviderSelectData, channel.Entites)) return;

            // Results arrive through the handlers attached above, not through a return value.
            DataProvider.Select(channel);


        }

        /// <summary>
        /// Returns Ignored when a listener cancels Import, or TransformData for connectors not
        /// implementing IContinuousDataAccessProvider. Cancellation also raises ExecuteFailed
        /// through IsEventCancel. Setup runs here too because SetupDataConnector returns early once
        /// done, but entities are not filtered on this path.
        /// </summary>
        public States ExecuteImportElementBegin(Channel channel, bool isFirstElement) {

            SetupDataConnector();

            BeforeExecuteImport(channel.Entites);

            if (IsEventCancel(ActionsIdentifier.Import, channel.Entites, isFirstElement)) return States.Ignored;

            if (!(this is IContinuousDataAccessProvider)) {
                if (IsEventCancel(ActionsIdentifier.TransformData, channel.Entites, isFirstElement)) return States.Ignored;
            }

            return States.Success;
        }

        public void ExecuteImportElementFailed(ActionsIdentifier actionIdentifier, Channel channel, Exception ex) {
            OnExecuteFailed(new ExecutedFailEventArgs(actionIdentifier, ex.Message, ex, channel.Entites));
        }

        /// <summary>
        /// The caller's state is passed through to the Import completion. The bool given with it is
        /// always false here.
        /// </summary>
        public void ExecuteImportElementEnd(Channel channel, States state) {

            //je volano jen pri DataProvidery ktere nepouzivaji xml.
            if (!(this is IContinuousDataAccessProvider))
                OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.TransformData, channel.Entites));

            bool cancel = false;

            OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.Import, cancel, state, channel.Entites));

        }

        /// <summary>
        /// Unlike import, export transforms before touching the provider and calls the provider
        /// only after a successful transform. The sequence is Export begin, TransformData begin,
        /// transform, TransformData completed, DataProviderUpdateData begin, Update, and then the
        /// completion or failure handlers.
        /// </summary>
        private void ExecuteExport(Channel channel) {

            //ContinuousDataAccess se vytvari pri startu provider implementuje rozhrani IContinuousDataAccessProvider.
            //Pokud implementuje rozhrani IContinuousDataAccessProvider a dataProvider umozni konintouus data access
            //vynecha se code pod uzlem else.
            if (this is IContinuousDataAccessProvider && ((this as IContinuousDataAccessProvider).ImplementXmlWriterElementOperations)) {

                OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.Export, true, States.Success, channel.Entites));
                return;
            }

            CurrentChannel = channel;

            SetupDataConnector();

            channel.Entites = FilterEntites(channel.Entites);

            BeforeExecuteExport(channel.Entites);

            if (IsEventCancel(ActionsIdentifier.Export, channel.Entites)) return;

            try {

                if (IsEventCancel(ActionsIdentifier.TransformData, channel.Entites)) return;
                DataTransformator.Transform(channel);

            } catch (Exception ex) {

                // A failed transform ends the export before any provider handlers are attached or
                // Update is called.
                OnExecuteFailed(new ExecutedFailEventArgs(ActionsIdentifier.TransformData, ex.Message, ex, channel.Entites));
                return;
            }

            OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.TransformData, channel.Entites));

            // Attached once per connector instance, like the import handlers. The data
            // state from the provider is passed through to both the DataProviderUpdateData and
            // Export completions.
            if (!_exportHandlersAttached) {
            _exportHandlersAttached = true;
            DataProvider.UpdateCompleted += delegate(object sender, EventArgs<States> e) {

                OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.DataProviderUpdateData, false, e.Data, channel.Entites));
                OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.Export, true, e.Data, channel.Entites));
            };

            DataProvider.UpdateFailed += delegate(object sender, EventArgs<Exception> e) {

                OnExecuteFailed(new ExecutedFailEventArgs(ActionsIdentifier.DataProviderUpdateData, e.Data.Message, e.Data, channel.Entites));
            };
            }

            // Cancelling here still leaves the TransformData stage reported as completed.
            if (IsEventCancel(ActionsIdentifier.DataProviderUpdateData, channel.Entites)) return;

            DataProvider.Update(channel);

        }

        /// <summary>
        /// Unlike ExecuteImportElementBegin, this checks the TransformData cancel for every
        /// connector, whether or not it implements IContinuousDataAccessProvider.
        /// </summary>
        public States ExecuteExportElementBegin(Channel channel, bool isFirst) {

            SetupDataConnector();
            BeforeExecuteExport(channel.Entites);

            if (IsEventCancel(ActionsIdentifier.Export, channel.Entites, isFirst)) return States.Ignored;

            if (IsEventCancel(ActionsIdentifier.TransformData, channel.Entites, isFirst)) return States.Ignored;

            return States.Success;
        }

        /// <summary>
        /// Defaults the failed stage to TransformData.
        /// </summary>
        public void ExecuteExportElementFailed(Channel channel, Exception ex) {
            ExecuteExportElementFailed(ActionsIdentifier.TransformData, channel, ex);
        }

        public void ExecuteExportElementFailed(ActionsIdentifier action, Channel channel, Exception ex) {
            OnExecuteFailed(new ExecutedFailEventArgs(action, ex.Message, ex, channel.Entites));
        }

        /// <summary>
        /// Always reports TransformData as completed before the Export completion, which carries
        /// the caller's state.
        /// </summary>
        public void ExecuteExportElementEnd(Channel channel, ExchangeEntity entity, TransformElement element, States state, bool BreakOnFailed) {
            OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.TransformData, channel.Entites));

            bool cancel = false;

            // Cancel becomes true only for a Failed state with BreakOnFailed set; for example,
            // Failed with BreakOnFailed false still gives false.
            if (state == States.Failed && BreakOnFailed)
                cancel = true;

            // For continuous-access connectors, the element is marked finished, and so is its
            // entity when the element is the entity's last one.
            if (this is IContinuousDataAccessProvider) {
                if (entity.isLastElement(element)) {
                    if (channel.isLastEntity(entity)) {
                    }
                    entity.Finished = true;
                }
                element.Finished = true;
            }

            OnExecuteCompleted(new ExecutedCompletedEventArgs(ActionsIdentifier.Export, cancel, state, channel.Entites));

        }

        #endregion
        #region Utils

        /// <summary>
        /// Batch runs have no element sequence, so every check counts as the first.
        /// </summary>
        private bool IsEventCancel(ActionsIdentifier actionsIdentifier, IEnumerable<ExchangeEntity> exchangeEntites) {
            return IsEventCancel(actionsIdentifier, exchangeEntites, true);
        }

        /// <summary>
        /// Listeners run synchronously within OnExecuteBegin, and any of them may set
        /// CancelRequired on the shared args. A cancel is turned into a failure event carrying
        /// ExecutedStornoException, so listeners see it through ExecuteFailed as well as through
        /// the true return value.
        /// </summary>
        private bool IsEventCancel(ActionsIdentifier actionsIdentifier, IEnumerable<ExchangeEntity> exchangeEntites, bool isFirst) {
            ExecutedBeginEventArgs eventArgs = new ExecutedBeginEventArgs(actionsIdentifier);
            eventArgs.ExchangeEntites = exchangeEntites;
            eventArgs.IsFirst = isFirst;
            OnExecuteBegin(eventArgs);

            if (eventArgs.CancelRequired) {
                OnExecuteFailed(new ExecutedFailEventArgs(actionsIdentifier, "User action storno.", new ExecutedStornoException(), exchangeEntites
                    ));
                return true;
            }
            return false;
        }

        private List<ExchangeEntity> FilterEntites(IEnumerable<ExchangeEntity> items) {
            // Keeps entities in their original order and materialises them, so later enumerations
            // see a fixed list.
            return items.Where(var => var.Mode != Mode.None).ToList();
        }

        #endregion

        #region Events

        /// <summary>
        /// Events are raised synchronously on the calling thread, and each raiser does nothing when
        /// no handler is attached.
        /// </summary>
        protected void OnExecuteBegin(ExecutedBeginEventArgs e) {
            if (ExecuteBegin != null) {
                ExecuteBegin(this, e);
            }
        }

        protected void OnExecuteCompleted(ExecutedCompletedEventArgs e) {
            if (ExecuteCompleted != null) {
                ExecuteCompleted(this, e);
            }
        }

        protected void OnExecuteFailed(ExecutedFailEventArgs e) {
            if (ExecuteFailed != null) {
                ExecuteFailed(this, e);
            }
        }

        protected void OnDebugEvent(DebugEventArgs e) {
            if (DebugEvent != null) {
                DebugEvent(this, e);
            }
        }

        #endregion

        /// <summary>
        /// Helper for derived connectors to emit a debug message through DebugEvent.
        /// </summary>
        protected void debugMessage(String msg) {
            OnDebugEvent(new DebugEventArgs() { Message = msg });
        }

        /// <summary>
        /// Only products, under a configuration name that upper-cases to PRODUCT and with Mode 0,
        /// are decided by ImportProduct; every other call allows deletion. The int parameter named
        /// Mode hides the enum type's name, which is why the enum values are fully qualified.
        /// </summary>
        public virtual bool GetCanDeleteItem(Quaretix.InShop.BusinessLayer.BaseBusinessObject item, string ConfigName, Quaretix.InShop.BusinessLayer.DataExchangeConfig.ExchConfigItem config, int Mode) {

            if (item is Quaretix.InShop.BusinessLayer.Product && ConfigName.ToUpper() == "PRODUCT" && Mode == 0) {
                switch (this.ImportProduct) {
                    case Quaretix.InShop.DataConnectors.Mode.AllMirror: 
                    case Quaretix.InShop.DataConnectors.Mode.AllWithFilesMirror: {
                        //Pokud je mirror mode povolen automaticky se mazou vsechny zaznamy
                            return true;
                        }
                    case Quaretix.InShop.DataConnectors.Mode.All: 
                    // For example, with ImportProduct set to All, a product whose UniqueID is
                    // recorded in the Products relation table may be deleted, and one with no
                    // record is kept.
                    case Quaretix.InShop.DataConnectors.Mode.AllWithFiles: {
                            //Pokud je mirror mode vypnut mazou se jen nasazene zaznamy
                            string inshopid = (item as Quaretix.InShop.BusinessLayer.ISObjectBase).UniqueID;
                            return relationDatabase.ExistsByInShopID(inshopid, "Products");
                        }
                    default: {
                            //Pro ostatni mody nepovol smazani
                            return false;
                        }
                }
            } else return true;
        }
    }

}
