/*
 * Runs one data exchange with an economic system as a scheduled task and turns its outcome into a
 * TaskRunResultEnum. Run builds a designer infrastructure and has the subclass create an executor
 * control and a connector manager. It then validates the task parameters, copies the task's flags
 * into the connector settings through SetupSetting, starts the exchange and polls until the
 * completion handler clears _exchangeRunning or the time limit passes. The event handlers share
 * state with Run through fields: result, _lastError, _lastPhase and _ExchangerActions. The finally
 * block unhooks the handlers and disposes the control and the infrastructure.
 */
using System;
using System.Windows.Forms;
using System.IO;

using System.ComponentModel;

using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.DataConnectors;

using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;

using Quaretix.InShop.DataExchange.DataConnectors;

using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using static Quaretix.InShop.DataExchange.MainExchanger;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    /// <summary>
    /// Subclasses supply the settings, control and manager through the abstract factories; Run
    /// calls getSettings only after createConnectorManager, so getSettings may read _DCManager.
    /// </summary>
    public abstract class BaseExchangeTask<TDCManager, TDCManagerSettings> : ITask
        where TDCManager : DataConnectorManager
        where TDCManagerSettings : DataConnectorSettings
    {
        protected string _lastMessage;
        protected Exception _lastError;
        protected string _lastPhase;

        /// <summary>
        /// Reset to UNKNOWN at the start of each Run, then set by the completion handler or by one
        /// of Run's catch blocks.
        /// </summary>
        protected TaskRunResultEnum result;
        /// <summary>
        /// The wait loop in Run spins while this is true and control_ExchangeCompleted clears it;
        /// Stop forwards a stop request only while it is set.
        /// </summary>
        protected bool _exchangeRunning = false;

        /// <summary>
        /// Null until OnActionsCreated fires; the progress and max-value handlers skip their action
        /// lookups while it is null.
        /// </summary>
        protected ActionInfoList _ExchangerActions;

        protected abstract TDCManagerSettings getSettings();
        protected abstract IESExecutorControl<TDCManager> createExecutorControl(DesignerInfrastructure infrastructure);
        protected abstract void disposeExecutorControl(IESExecutorControl<TDCManager> ctrl);
        protected abstract TDCManager createConnectorManager(DesignerInfrastructure infrastructure);

        /// <summary>
        /// Assigned just before StartExchange and cleared in Run's finally block, so Stop reaches a
        /// control only while an exchange is under way.
        /// </summary>
        protected IESExecutorControl<TDCManager> _control;
        protected TaskInfrastructure _infrastructure;
        protected TDCManager _DCManager;
        protected string _taskNameTextKey;

        #region ITask Members
        public string Message { get { return _lastMessage; } }
        public string LastPhase { get { return _lastPhase; } set { _lastPhase = value; } }
        public System.Exception LastException { get { return _lastError; } }


        /// <summary>
        /// Stores the infrastructure that Run, getMaxDuration and getText read; Run dereferences it
        /// without a null check, so Init must be called before Run.
        /// </summary>
        public bool Init(TaskInfrastructure infrastructure)
        {
            _infrastructure = infrastructure;
            return true;
        }

        public TaskRunResultEnum Run(string taskName, TaskBase task)
        {
            // Passes RunID 0 and no scheduled task, so the control gets no invoke info.
            return Run(taskName, task, 0, null);
        }

        public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
        {
            // The field outlives a single run, so it is reset here to keep a previous run's result
            // from leaking into this one.
            result = TaskRunResultEnum.UNKNOWN;

            DesignerInfrastructure infrastructure = _infrastructure.createDesignerInfrastructure();

            // Sets a static SQL configuration from this run's infrastructure before any connector
            // code runs.
            Quaretix.inShop.DatabaseLayer.DBEngine.SqlSettingsProvider.SqlConfig = infrastructure.SQLConfig;

            IESExecutorControl<TDCManager> control = createExecutorControl(infrastructure);
            // Handlers are attached before the try, so the finally block can always detach them.
            control.ExchangeCompleted += new Quaretix.InShop.DataExchange.ExchangeClientControl.CompletedAction(control_ExchangeCompleted);
            control.OnProgressChanged += new EventHandler<ProgressChangedEventArgs>(control_OnProgressChanged);
            control.OnActionsCreated += new EventHandler<Quaretix.InShop.DataExchange.MainExchanger.ActionsCreatedEventArgs>(control_OnActionsCreated);
            control.OnMaxActionValueSet += new EventHandler<MaxActionValueSetEventArgs>(control_OnMaxActionValueSet);

            try
            {
                _exchangeRunning = true;

                TimeSpan maxDuration = getMaxDuration();

                ESTaskData esTask = new ESTaskData(task);
                _DCManager = createConnectorManager(infrastructure);
                control.ConnectorManager = _DCManager;
                control.Import = esTask.Import;
                control.Export = esTask.Export;

                // Asks the manager to build its configuration; an invalid result is thrown with
                // its messages, which the first catch block appends to the error text.
                Quaretix.InShop.DataConnectors.Configurations.Designer.ValidResult vr = control.ConnectorManager.GenerateConfig();
                if (!vr.IsValid)
                {
                    throw new Quaretix.InShop.DataConnectors.Exceptions.InvalidConfigurationException(getText("TaskParametersMissing", "Nejsou nastaveny potřebné parametry pro spojení s ES!"), vr);
                }
                _lastPhase = "checking task parameters";
                if (!esTask.Import && !esTask.Export) throw new Quaretix.InShop.DataConnectors.Exceptions.InvalidConfigurationException(getText("NoActionSelected", "Není zvolena žádná akce"));
                // Str2 holds the agenda; an empty value ends the run as MISCONFIGURED.
                if (string.IsNullOrEmpty(esTask.Str2)) throw new Quaretix.InShop.DataConnectors.Exceptions.InvalidConfigurationException(getText("NoAgendaSelected", "Není zvolena žádná agenda"));

                _lastPhase = "setup ConnectorManager settings";
                // Must follow createConnectorManager, because getSettings may return settings
                // owned by _DCManager.
                SetupSetting(getSettings(), esTask);
                // The short Run overload passes a null scheduledTask, so the invoke info is set
                // only when a scheduled task is given.
                if (scheduledTask != null) control.InvokeInfo = new Quaretix.InShop.DataConnectors.ExchangeInvokeInfo(scheduledTask.IDScheduledTask, RunID, getTaskDescription(scheduledTask));
                _lastPhase = "running";

                // Published only now, so Stop cannot reach a control that has not been started.
                _control = control;
                // Completion is reported through ExchangeCompleted, which the loop below waits
                // for.
                control.StartExchange(true);
                // pockej, nez se proces nakonci...
                DateTime dtBegin = DateTime.Now;
                // Sleeps 100 ms per pass and pumps the Windows message queue with DoEvents, so
                // events raised by the control can be delivered. With the default 12-hour limit,
                // the loop makes roughly 432,000 passes at most. On timeout the exchange is asked
                // to stop, and the TimeoutException is caught below as FAILED.
                while (_exchangeRunning)
                {
                    System.Threading.Thread.Sleep(100);
                    System.Windows.Forms.Application.DoEvents();
                    TimeSpan durration = DateTime.Now - dtBegin;
                    if (durration > maxDuration)
                    {
                        control.StopExchange();
                        throw new TimeoutException("Too long exchange task executing.");
                    }
                }

                // Reached only when the loop ends without an exception; it keeps the last path
                // segment, e.g. a LogFolder of C:\logs\run42 gives run42.
                ResultContext = System.IO.Path.GetFileName(control.LogFolder);

            }
            catch (Quaretix.InShop.DataConnectors.Exceptions.InvalidConfigurationException ex)
            {
                _lastError = ex;
                
                // Appends each validation message on its own line and wraps the original exception
                // as the inner one, e.g. message X with items a and b becomes "X\na\nb".
                if(ex.ValidResult != null && ex.ValidResult.Count > 0)
                {
                   string exmsg = ex.Message;
                   foreach(string item in ex.ValidResult)
                   {
                       exmsg += "\n" + item;
                   }
                   _lastError = new Exception(exmsg, ex);
                }
                result = TaskRunResultEnum.MISCONFIGURED;
            }
            catch (Exception ex)
            {
                // Covers the timeout and any other failure; FAILED replaces whatever result the
                // completion handler may already have set.
                _lastError = ex;
                result = TaskRunResultEnum.FAILED;
            }
            finally
            {
                // Removing a newly created delegate works because delegate equality compares the
                // target object and method.
                control.ExchangeCompleted -= new Quaretix.InShop.DataExchange.ExchangeClientControl.CompletedAction(control_ExchangeCompleted);
                control.OnProgressChanged -= new EventHandler<ProgressChangedEventArgs>(control_OnProgressChanged);
                control.OnActionsCreated -= new EventHandler<Quaretix.InShop.DataExchange.MainExchanger.ActionsCreatedEventArgs>(control_OnActionsCreated);
                control.OnMaxActionValueSet -= new EventHandler<MaxActionValueSetEventArgs>(control_OnMaxActionValueSet);
                _control = null;
                // Disposed only after its handlers are detached and _control is cleared.
                disposeExecutorControl(control);
                // FINALIZUJ
                if (infrastructure != null) infrastructure.Dispose();
                infrastructure = null;
            }
            return result;
        }

        public event EventHandler<ProgressChangedEventArgs> OnProgress;
        public event EventHandler<ActionsCreatedEventArgs> OnActionsCreated;

        /// <summary>
        /// Can be called while Run is waiting, including from a handler running inside DoEvents.
        /// The completion handler then records the final result.
        /// </summary>
        public void Stop()
        {
            if (_control != null && _exchangeRunning) _control.StopExchange();
        }
        #endregion // ITask Members

        #region help methods
        /// <summary>
        /// Reads Scheduler/Timeout from the config; "02:30:00" parses as a TimeSpan of 2.5 hours,
        /// while "1.5" fails that parse and is read as 1.5 hours.
        /// </summary>
        private TimeSpan getMaxDuration()
        {
            TimeSpan ret = TimeSpan.FromHours(12);
            if (_infrastructure != null && _infrastructure.ConfigManager != null)
            {
                string val = _infrastructure.ConfigManager.ReadValue("Scheduler", "Timeout");
                if (!string.IsNullOrEmpty(val))
                {
                    // A value that parses as neither form keeps the 12-hour default.
                    TimeSpan parsed;
                    if (TimeSpan.TryParse(val, out parsed)) return parsed;
                    double tmp;
                    if (double.TryParse(val, out tmp))
                    {
                        ret = TimeSpan.FromHours(tmp);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Tries the task-specific key first (e.g. PohodaTask.NoActionSelected), then the bare key,
        /// and falls back to the given default when both are empty or no language manager exists.
        /// </summary>
        private string getText(string key, string def)
        {
            if (_infrastructure != null && _infrastructure.LanguageManager != null)
            {
                string ret = _infrastructure.LanguageManager.GetString("ScheduledTasks", _taskNameTextKey + "." + key);
                if (string.IsNullOrEmpty(ret)) ret = _infrastructure.LanguageManager.GetString("ScheduledTasks", key ?? "");
                if (string.IsNullOrEmpty(ret))
                    return def;
                else
                    return ret;
            }
            else
                return def;
        }

        /// <summary>
        /// Prefers the scheduled task's own name; otherwise it builds a description from the task
        /// data and the language manager.
        /// </summary>
        private string getTaskDescription(ScheduledTask scheduledTask)
        {
            if (!string.IsNullOrEmpty(scheduledTask.Name)) return scheduledTask.Name;
            return ExchangeTasksModule.getTaskDescription(scheduledTask.TaskBase, _infrastructure.LanguageManager);
        }

        /// <summary>
        /// For each entity the main flag is entity AND direction, Changes is main AND OnlyChange,
        /// and All is main AND NOT OnlyChange. So at most one of Changes or All is set, and both
        /// stay false when the main flag is off. Example: Orders with Export and OnlyChange gives
        /// ExportOrders true, ExportOrdersChanges true, ExportOrdersAll false, and all order import
        /// flags false.
        /// </summary>
        internal void SetupSetting(TDCManagerSettings Settings, ESTaskData ESTaskSetting)
        {
            bool OnlyChange = ESTaskSetting.OnlyChange;

            // export objednavek
            bool bExportOdbj = ESTaskSetting.Orders && ESTaskSetting.Export;
            Settings.ExportOrders = bExportOdbj;
            bool bExportOdbjChanges = Settings.ExportOrders ? OnlyChange : false;
            Settings.ExportOrdersChanges = bExportOdbjChanges;
            bool bExportOdbjAll = (Settings.ExportOrders && !OnlyChange);
            Settings.ExportOrdersAll = bExportOdbjAll;

            // import objednavek
            bool bImportOdbj = ESTaskSetting.Orders && ESTaskSetting.Import;
            Settings.ImportOrders = bImportOdbj;
            bool bImportOdbjChanges = Settings.ImportOrders ? OnlyChange : false;
            Settings.ImportOrdersChanges = bImportOdbjChanges;
            bool bImportOdbjAll = (Settings.ImportOrders && !OnlyChange);
            Settings.ImportOrdersAll = bImportOdbjAll;

            // import partneru
            bool bImportPartner = ESTaskSetting.Customers && ESTaskSetting.Import;
            Settings.ImportAccounts = bImportPartner;
            bool bImportPartnerChanges = Settings.ImportAccounts ? OnlyChange : false;
            Settings.ImportAccountsChanges = bImportPartnerChanges;
            bool bImportPartnerAll = (Settings.ImportAccounts && !OnlyChange);
            Settings.ImportAccountsAll = bImportPartnerAll;
            // export partneru
            bool bExportPartner = ESTaskSetting.Customers && ESTaskSetting.Export;
            Settings.ExportAccounts = bExportPartner;
            bool bExportPartnerChanges = Settings.ExportAccounts ? OnlyChange : false;
            Settings.ExportAccountsChanges = bExportPartnerChanges;
            bool bExportPartnerAll = (Settings.ExportAccounts && !OnlyChange);
            Settings.ExportAccountsAll = bExportPartnerAll;


            // import katalogu
            bool bImportKatalog = ESTaskSetting.Catalog && ESTaskSetting.Import;
            Settings.ImportProducts = bImportKatalog;
            bool bImportKatalogChanges = Settings.ImportProducts ? OnlyChange : false;
            Settings.ImportProductsChanges = bImportKatalogChanges;
            bool bImportKatalogAll = (Settings.ImportProducts && !OnlyChange);
            Settings.ImportProductsAll = bImportKatalogAll;
            // ImportImages and the mirror flag follow the task even when products are not
            // imported.
            Settings.ImportImages = ESTaskSetting.WithFiles;
            // Mirror is chosen only for the AllMirror and AllWithFilesMirror modes.
            bool bImportKatalogMirror = ((ESTaskSetting.Mode == Mode.AllMirror) || (ESTaskSetting.Mode == Mode.AllWithFilesMirror));
            Settings.ImportProductsMirror = bImportKatalogMirror;

            // import skladu
            bool bImportSklad = ESTaskSetting.Store && ESTaskSetting.Import;
            Settings.ImportStore = bImportSklad;
            // A stock import forces the product import on, with the Changes or All variant of
            // the task's mode.
            if (Settings.ImportStore)
            {
                // E.g. Store with Import but without Catalog still ends with ImportProducts true,
                // and Changes or All taken from OnlyChange.
                Settings.ImportProducts = true;
                Settings.ImportProductsChanges = OnlyChange;
                Settings.ImportProductsAll = !OnlyChange;
            }

            // vse
            Settings.SynchronizeBeforeExport = true;
            // These two flags are set on every run, whatever the task selects.
            Settings.AfterImportSendToServer = true;
        }

        /// <summary>
        /// ABORT and BROKEN_LICENCE both map to FAILED; any state not listed maps to UNKNOWN.
        /// </summary>
        private TaskRunResultEnum getTaskResultFromFinishState(Quaretix.InShop.DataExchange.EnumFinishState state)
        {
            switch (state)
            {
                case EnumFinishState.ABORT: return TaskRunResultEnum.FAILED;
                case EnumFinishState.BROKEN_LICENCE: return TaskRunResultEnum.FAILED;
                case EnumFinishState.CANCELLED: return TaskRunResultEnum.CANCELLED;
                case EnumFinishState.SUCCESS: return TaskRunResultEnum.SUCCESS;
                case EnumFinishState.WITHERRORS: return TaskRunResultEnum.FINISHEDWITHERROR;
                default: return TaskRunResultEnum.UNKNOWN;
            }
        }
        #endregion

        /// <summary>
        /// Records phase, error and mapped result before clearing _exchangeRunning, so Run's loop
        /// ends only after the final values are in place.
        /// </summary>
        void control_ExchangeCompleted(Quaretix.InShop.DataExchange.ResultData Args)
        {
            _lastPhase = Args.Phase;
            _lastError = Args.Error;
            result = getTaskResultFromFinishState(Args.Result);
            _exchangeRunning = false;
        }

        /// <summary>
        /// Fills MaxValue only while it is not yet positive, so the first positive maximum reported
        /// for an action is kept.
        /// </summary>
        void control_OnMaxActionValueSet(object sender, MaxActionValueSetEventArgs e)
        {
            if (_ExchangerActions != null)
            {
                MainExchanger.ActionInfo item = _ExchangerActions.FindGuidDeep(e.GuidAction);
                if (item != null && item.MaxValue <= 0)
                {
                    item.MaxValue = e.MaxValue;
                }
            }
        }

        /// <summary>
        /// Does nothing when no one subscribes to OnProgress. For a known action, it rescales the
        /// percentage and reports the action's info as user state; otherwise it forwards the
        /// original event unchanged.
        /// </summary>
        void control_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnProgress != null)
            {
                if (_ExchangerActions != null)
                {
                    MainExchanger.ActionInfo item = ActionsHelper.findActionInfo(_ExchangerActions, e);
                    if (item != null)
                    {
                        ActionInfo actionInfo = ActionsHelper.getActionInfo(_ExchangerActions, item);
                        if (actionInfo != null) _lastPhase = actionInfo.Name;
                        int perc = e.ProgressPercentage;
                        // A MaxValue of -1 marks an unknown maximum, which InitActionArgs or
                        // NextActionArgs can supply.
                        if (item.MaxValue == -1 && e.UserState is InitActionArgs)
                        {
                            item.MaxValue = ((InitActionArgs)e.UserState).MaxValue;
                        }
                        if (item.MaxValue == -1 && e.UserState is NextActionArgs)
                        {
                            item.MaxValue = ((NextActionArgs)e.UserState).MaxActionValue;
                        }
                        else if (e.UserState is ProgressPreloadingActionArgs)
                        {
                            ProgressPreloadingActionArgs args = (e.UserState as ProgressPreloadingActionArgs);
                            if (args.MaxCount > 0)
                            {
                                // E.g. Position 25 of MaxCount 200 gives 12.5, which Math.Round
                                // rounds to even, giving 12; the phase gets a .preloading suffix.
                                double perc2 = ((100.0 * args.Position) / args.MaxCount);
                                perc = (int)Math.Round(perc2);
                                _lastPhase += ".preloading";
                            }
                        }
                        else if (e.UserState is ProgressActionArgs)
                        {
                            ProgressActionArgs args = (e.UserState as ProgressActionArgs);
                            if (item.MaxValue > 0)
                            {
                                // E.g. Position 3 with MaxValue 8 gives 37.5, which rounds to
                                // even, giving 38; without a positive MaxValue the incoming
                                // percentage is kept.
                                double perc2 = ((100.0 * args.Position) / item.MaxValue);
                                perc = (int)Math.Round(perc2);
                            }
                        }
                        // Subscribers receive the ActionInfo as user state instead of the
                        // control's original argument object.
                        ProgressChangedEventArgs progressArgs = new ProgressChangedEventArgs(perc, actionInfo);
                        OnProgress(this, progressArgs);
                        return;
                    }
                }
                // Reached when no action list exists yet or no action matches the event.
                OnProgress(this, e);
            }
        }

        void control_OnActionsCreated(object sender, ActionsCreatedEventArgs e)
        {
            // Stored before forwarding, so the progress handlers can look actions up from here on.
            _ExchangerActions = e.Actions;
            if (OnActionsCreated != null)
            {
                OnActionsCreated(this, e);
            }
        }

        /// <summary>
        /// Assigned only when Run's wait loop ends without an exception; Run does not clear it
        /// otherwise.
        /// </summary>
        public string ResultContext { get; set; }
    }
}
