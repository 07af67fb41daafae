/*
 * Runs an exchange through a MoneyS5ExchangeForm as a scheduler task and returns its result only
 * after the exchange finishes. Init must come first, because Run builds its infrastructure from
 * the stored value. Run creates the form and subscribes to its events, then starts the exchange.
 * It pumps the message queue until form_ExchangeCompleted records the result, error and phase and
 * clears the running flag. Progress events are turned into per-action percentages and relayed
 * through OnProgress. These use the action list from OnActionsCreated and maximum values from
 * OnMaxActionValueSet. Stop forwards to the form while one exists.
 */
using System;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Languages;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange;
using static Quaretix.InShop.DataExchange.MainExchanger;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Exceptions;
using System.ComponentModel;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using static Quaretix.InShop.DataExchange.ExchangeClientControl;
using System.Data;
using System.IO;

namespace Quaretix.InShop.Designer.Modules.Scheduler.ExchangeTasks
{
    public class MoneyS5ExchangeTask : IExchangeTask, ITask
    {
        String _lastMessage;
        Exception _lastError;
        DataTable _errorsTable;
        String _lastPhase;

        /// <summary>
        /// Polled by Run's wait loop. Run sets it to true before starting the exchange, and
        /// form_ExchangeCompleted sets it back to false.
        /// </summary>
        bool _exchangeRunning = false;

        private MoneyS5ExchangeForm form;

        /// <summary>
        /// Set by form_ExchangeCompleted or by Run's catch blocks; Run returns whatever this holds
        /// when it ends.
        /// </summary>
        TaskRunResultEnum result = TaskRunResultEnum.UNKNOWN;

        /// <summary>
        /// The action tree received through the form's OnActionsCreated. Until it arrives, progress
        /// events are passed on unchanged.
        /// </summary>
        ActionInfoList _ExchangerActions = null;

        public string Message
        {
            get { return _lastMessage; }
        }

        public Exception LastException
        {
            get { return _lastError; }
        }

        public string LastPhase
        {
            get { return _lastPhase; }
            set { _lastPhase = value; }
        }

        private TaskInfrastructure _infrastructure;
        private string _resultContext;




        public string ResultContext
        {
          get => this._resultContext;
          set => this._resultContext = value;
        }

        public bool Init(TaskInfrastructure infrastructure)
        {
            this._infrastructure = infrastructure;
            return true;
        }

        /// <summary>
        /// Event handling for relaying progress information
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> OnProgress;
        /// <summary>
        /// Has an effect only after Run has created a form.
        /// </summary>
        public void Stop()
        {
            if (form != null)
            {
                form.StopExchange();
            }
        }

        /// <summary>
        /// Start the Task
        /// </summary>
        /// <param name="taskName">the name of the task in configuration to be run</param>
        /// <param name="task">the configuration of the task to be run</param>
        /// <returns>result of running the task</returns>
        public TaskRunResultEnum Run(string taskName, TaskBase task)
        {
            // A direct run passes a null scheduled task; Run then starts the exchange as a manual
            // run, as BaseExchangeTask does.
            return Run(taskName, task, 0, null);
        }

        public TaskRunResultEnum Run(string taskName, TaskBase task, int RunID, ScheduledTask scheduledTask)
        {
            DesignerInfrastructure designerInfrastructure = _infrastructure.createDesignerInfrastructure();
            // Assigns the static SQL configuration before the form is created, so every user of
            // SqlSettingsProvider sees this task's settings.
            SqlSettingsProvider.SqlConfig = designerInfrastructure.SQLConfig;

            form = new MoneyS5ExchangeForm(designerInfrastructure);
            form.ExchangeCompleted += new CompletedAction(form_ExchangeCompleted);
            form.OnProgressChanged += new EventHandler<ProgressChangedEventArgs>(form_OnProgressChanged);
            form.OnActionsCreated += new EventHandler<ActionsCreatedEventArgs>(form_OnActionsCreated);
            form.OnMaxActionValueSet += new EventHandler<MaxActionValueSetEventArgs>(form_OnMaxActionValueSet);

            try
            {
                try
                {
                    _exchangeRunning = true;
                    ESTaskData taskData = new ESTaskData(task);
                    // With a scheduled task, the invoke info carries its ID, the run ID and a
                    // description; otherwise a default instance is used.
                    ExchangeInvokeInfo exchangeInvokeInfo = scheduledTask != null
                        ? new ExchangeInvokeInfo(scheduledTask.IDScheduledTask, RunID, getTaskDescription(scheduledTask))
                        : new ExchangeInvokeInfo();

                    form.StartExchange(taskData, exchangeInvokeInfo);

                    // Waits for completion by sleeping 100 ms at a time and calling
                    // Application.DoEvents, so the message queue keeps being processed on this
                    // thread while the exchange runs.
                    while (_exchangeRunning)
                    {
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                    }

                    // An error reported by the completion event takes precedence; the form's
                    // LastError is used only when completion reported none.
                    if (_lastError == null) _lastError = form.LastError;
                    // Keeps only the last segment of the log folder, so a folder "logs\run42"
                    // gives "run42".
                    ResultContext = Path.GetFileName(form.LogFolder);
                }
                catch (InvalidConfigurationException ice)
                {
                  this._lastError = ice;
                  this._lastPhase = this.form.LastPhase;
                  // Appends each validation message on its own line, so "Invalid" with messages
                  // "A" and "B" becomes "Invalid\nA\nB". The original exception is kept as the
                  // inner exception.
                  if (ice.ValidResult != null && ice.ValidResult.Count > 0)
                  {
                    String message = ice.Message;
                    foreach (String validMessage in ice.ValidResult)
                    {
                      message = message + "\n" + validMessage;
                    }
                    this._lastError = new Exception(message, ice);
                  }
                  this.result = TaskRunResultEnum.MISCONFIGURED;
                }
                catch (Exception ex)
                {
                    _lastError = ex;
                    _lastPhase = form.LastPhase;
                    result = TaskRunResultEnum.FAILED;
                }
            }
            finally
            {
                // Runs whether the exchange completed or threw, so the infrastructure and the form
                // are disposed on every path out of Run.
                designerInfrastructure.Dispose();
                if (form != null) form.Dispose();
            }
            return (result);
        }

        /// <summary>
        /// Event handling for notification of building exchange plan
        /// </summary>
        public event EventHandler<ActionsCreatedEventArgs> OnActionsCreated;

        void form_OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (OnProgress != null)
            {
                if (_ExchangerActions != null)
                {
                    MainExchanger.ActionInfo actionInfo = ActionsHelper.findActionInfo(_ExchangerActions, e);

                    if (actionInfo != null)
                    {
                        ActionInfo action = ActionsHelper.getActionInfo(_ExchangerActions, actionInfo);
                        if (action != null)
                            _lastPhase = action.Name;

                        Int32 percentage = e.ProgressPercentage;
                        // A MaxValue of -1 marks an action whose maximum is not yet known; the
                        // first InitActionArgs or NextActionArgs fills it in.
                        if (actionInfo.MaxValue==-1 &&  e.UserState is InitActionArgs)
                        {
                            actionInfo.MaxValue = (e.UserState as InitActionArgs).MaxValue;
                        }

                        // Because of the else chain, when NextActionArgs supplies the maximum the
                        // percentage stays the incoming e.ProgressPercentage.
                        if ((actionInfo.MaxValue==-1) && (e.UserState is NextActionArgs))
                        {
                            actionInfo.MaxValue = (e.UserState as NextActionArgs).MaxActionValue;
                        }
                        else
                            if (e.UserState is ProgressPreloadingActionArgs)
                            {
                                ProgressPreloadingActionArgs data = e.UserState as ProgressPreloadingActionArgs;
                                if (data.MaxCount > 0)
                                {
                                    // For example, Position 30 and MaxCount 120 give 25 percent.
                                    // The phase is suffixed with ".preloading" on every such
                                    // event.
                                    Double dProc = 100.0 * data.Position / data.MaxCount;
                                    percentage = (Int32)Math.Round(dProc);
                                    _lastPhase = _lastPhase + ".preloading";
                                }
                            }
                            else
                                if (e.UserState is ProgressActionArgs)
                                {
                                    ProgressActionArgs data = e.UserState as ProgressActionArgs;
                                    if (actionInfo.MaxValue > 0)
                                    {
                                        // For example, Position 50 of MaxValue 200 gives 25
                                        // percent; a MaxValue of 0 or less leaves the incoming
                                        // percentage.
                                        Double dProc = 100.0 * data.Position / actionInfo.MaxValue;
                                        percentage = (Int32)Math.Round(dProc);
                                    }
                                }

                        // The user state sent on is the resolved action, which may be null, rather
                        // than the original argument object.
                        ProgressChangedEventArgs progressEvent = new ProgressChangedEventArgs(percentage, action);

                        OnProgress(this, progressEvent);
                    }
                    else
                        OnProgress(this, e);
                }
                else
                    OnProgress(this, e);
            }
        }

        void form_OnMaxActionValueSet(object sender, MaxActionValueSetEventArgs e)
        {
            if (_ExchangerActions != null)
            {
                MainExchanger.ActionInfo exchangerAction = _ExchangerActions.FindGuidDeep(e.GuidAction);
                // Fills the maximum only while it is still unset or non-positive, so a value
                // already recorded is never overwritten.
                if (exchangerAction != null  && exchangerAction.MaxValue <= 0)
                {
                    exchangerAction.MaxValue = e.MaxValue;
                }
            }
        }

        void form_OnActionsCreated(object sender, ActionsCreatedEventArgs e)
        {
            // Stored before relaying, so progress events that follow can be matched against these
            // actions.
            _ExchangerActions = e.Actions;
            if (OnActionsCreated != null)
			{
				OnActionsCreated(this, e);
			}
        }

		/// <summary>
		/// Uses the scheduled task's name when it has one, otherwise a description generated from
		/// its TaskBase and the language manager.
		/// </summary>
		private String getTaskDescription(ScheduledTask scheduledTask)
		{
			if (!string.IsNullOrEmpty(scheduledTask.Name)) return scheduledTask.Name;
			return ExchangeTasksModule.getTaskDescription(scheduledTask.TaskBase, _infrastructure.LanguageManager);
		}


        /// <summary>
        /// Copies the outcome into the fields before clearing _exchangeRunning, so when Run's loop
        /// ends it reads the completed values.
        /// </summary>
        void form_ExchangeCompleted(ResultData Args)
        {
            result = getTaskResultFromFinishState(Args.Result);
            _lastError = Args.Error;
            _errorsTable = Args.Errors;
            _lastPhase = Args.Phase;
            _exchangeRunning = false;
        }

        /// <summary>
        /// UNDEFINED and ABORT both count as FAILED, and any state not listed gives UNKNOWN.
        /// </summary>
        private TaskRunResultEnum getTaskResultFromFinishState(EnumFinishState state)
        {
            switch (state)
            {
                case EnumFinishState.UNDEFINED:
                    return TaskRunResultEnum.FAILED;
                case EnumFinishState.ABORT:
                    return TaskRunResultEnum.FAILED;
                case EnumFinishState.CANCELLED:
                    return TaskRunResultEnum.CANCELLED;
                case EnumFinishState.SUCCESS:
                    return TaskRunResultEnum.SUCCESS;
                case EnumFinishState.WITHERRORS:
                    return TaskRunResultEnum.FINISHEDWITHERROR;
                default:
                    return TaskRunResultEnum.UNKNOWN;
            }
        }
    }
}
