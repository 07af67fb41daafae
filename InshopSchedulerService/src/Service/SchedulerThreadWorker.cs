/*
 * Runs the scheduler for one warehouse. DoWork loops: it reloads the task list, and for each
 * enabled task that is due it takes the shared lock row, runs the task's executor on its own newly
 * built infrastructure and login, and saves the result. Status for a remote form lives in the
 * shared _FormData object, which is pushed through RemotingServer whenever a setForm method
 * changes it. Log lines go out through OnLog and tray notices through OnTrayBuble. Progress events
 * from the running executor save phase changes and refresh the lock's echo time. Stop sets a flag
 * that the loop checks between tasks.
 */
using Microsoft.Win32;
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Designer.Modules.Scheduler;
using System.Collections;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Modules.Scheduler;
using System.Threading.Tasks;


namespace Quaretix.InShop.Modules.Scheduler.Service
{
    /// <summary>
    /// One instance serves one TaskInfrastructure. DoWork and the methods it calls run on the
    /// service thread. StopTask, Stop and setFormLastTask can be called from outside that thread,
    /// and they share the executor fields and _stopping through lock(this).
    /// </summary>
    class SchedulerThreadWorker
    {
        /// <summary>
        /// The service's long-lived infrastructure. Tasks never run on it directly; RunTask gives
        /// each run a copy made by copyTaskInfrastructure, with its own DBEngine and BusinessCore.
        /// </summary>
        TaskInfrastructure _TaskInfrastructure;

        BusinessCore _BusinessCore;
        /// <summary>
        /// Loaded under the name "ScheduledTasks" and reloaded at the start of every
        /// CheckTasksToRun pass and after any run. The first, next and last lookups all scan it in
        /// order, with no index.
        /// </summary>
        private ScheduledTaskCollection _ScheduledTaskCollection;
        /// <summary>
        /// Executor of the task now running. It is set just before Run and set back to null in
        /// RunTask's inner finally. StopTask and Stop only stop an executor while this field is
        /// set.
        /// </summary>
        private ITask _currentTaskExecutor;
        /// <summary>
        /// The task now running. executor_OnProgress writes its phase changes through it, and
        /// RunTask's outer finally clears it.
        /// </summary>
        private ScheduledTask _currentScheduledTask;
        LanguageManager _LanguageManager;
        //logging event
        public event EventHandler<LogEventArgs> OnLog;
        public event EventHandler<TrayBubleEventArgs> OnTrayBuble;
        private static DateTime _lastChecking = DateTime.MinValue;
        /// <summary>
        /// Lock row object this instance last read or wrote. It is null after
        /// UnlockForOtherServices. executor_OnProgress refreshes its ServiceEcho while a task runs,
        /// and the constructor replaces it with the stored row.
        /// </summary>
        private TaskLock _TaskLock = null;
        /// <summary>
        /// Id of the first planned task as last logged. Together with _loggedTaskTime,
        /// LogFirstScheduledTask writes a new line only when either value changes.
        /// </summary>
        private int _loggedTaskID;
        private DateTime _loggedTaskTime = DateTime.MaxValue;
        /// <summary>
        /// Time the first-task or no-tasks message was last logged. Starting at MinValue makes the
        /// no-tasks line appear on the first pass and keeps the first logged change from updating
        /// the form.
        /// </summary>
        private DateTime _firstNextTaskLogged = DateTime.MinValue;
        /// <summary>
        /// Throttle for LogFirstScheduledTask, which returns at once when it last ran less than 15
        /// seconds ago.
        /// </summary>
        private DateTime _nextTaskCheckTime = DateTime.MinValue;
        /// <summary>
        /// Set only by Stop under lock(this) and read by isStopping. Once true it is never cleared,
        /// so the loop ends for good.
        /// </summary>
        private bool _stopping = false;
        /// <summary>
        /// Together with _lastLoggedPercentage, limits progress logging in executor_OnProgress to
        /// one line per 5 seconds. A phase or echo change, or a first value of 99% or more, is
        /// logged at once.
        /// </summary>
        private DateTime _lastLogTime = DateTime.MinValue;
        private int _lastLoggedPercentage = -1;
        /// <summary>
        /// Callback DoWork invokes after a run when private memory exceeds the configured limit. It
        /// is null when no restart handling was assigned.
        /// </summary>
        private SelfRestart _selfRestart = null;
        public SelfRestart SelfRestart { set { _selfRestart = value; } }
        /// <summary>
        /// One shared object that the setForm methods change in place. RaiseFormUpdate sends the
        /// whole object each time, so a field set by one method stays until another method
        /// overwrites it.
        /// </summary>
        public FormDataEventArgs _FormData = new FormDataEventArgs();

        /// <summary>
        /// Resets every form field, then fills the next-task and last-task fields from the current
        /// collection and raises one update. It reads _TaskInfrastructure.Warehouse and getText, so
        /// the constructor calls it only after those fields are assigned.
        /// </summary>
        public void setFormDefaultData() {
           
            _FormData.Action = String.Empty;
            _FormData.MainAction = String.Empty;
            _FormData.Percentage = 0;
            _FormData.pRunProgress = false;
            _FormData.txActualTaskName = String.Empty;
            // Waiting status comes from the language manager, with the built-in text used when no
            // translation exists. It replaces the empty value set a few lines above.
            _FormData.MainAction = getText("Form.Status.Waiting", "Služba čeká");
            _FormData.txLastCheck = String.Empty;
            _FormData.txLastCheck = String.Empty;
            _FormData.txLastRunFinished = String.Empty;
            _FormData.txLastRunName = String.Empty;
            _FormData.txLastRunStarted = String.Empty;
            _FormData.txResMsg = String.Empty;
            _FormData.txRunningTime = new TimeSpan(0);
            _FormData.txRunResult = String.Empty;
            _FormData.txNextRunName = String.Empty;
            _FormData.txNextRunTime = String.Empty;
            _FormData.txCurrentRunStarted = String.Empty;
            _FormData.Warehouse= this._TaskInfrastructure.Warehouse;
            _FormData.serviceRun = DateTime.Now;
            _FormData.message = String.Empty;

           
            //--at Start get next Task
            try
            {
                // Passing null excludes nothing, so this is the earliest enabled task, or null
                // when none is enabled.
                ScheduledTask nextTask = getNextScheduledTask(null);
                // false here and below defers the update to the single RaiseFormUpdate at the end
                // of the method.
                setFormNextTask(nextTask,false);
            }
            catch (Exception ex)
            {
                // Each lookup has its own try, so a failure finding the next task still lets the
                // last-task fields be filled.
                LogError("getting first planned task", ex);
            }
            //--at Start get last executed Task
            try
            {
                ScheduledTask lastTask = getLastExecutedTask();
                setFormLastTask(lastTask,false);
            }
            catch (Exception ex)
            {
                LogError("getting last task", ex);
            }
            this.RaiseFormUpdate();
                   
        }
        //-- from threat
        public void setFormNextChecking()
        {
            // Stamps the start of each polling pass. Clearing message keeps a notice from a
            // finished task from being sent again with every pass.
            _FormData.txLastCheck = DateTime.Now.ToString();
            _FormData.message = String.Empty;
            this.RaiseFormUpdate();
        }
        //-- from threat
        public void setFormTaskIsExecuting(ScheduledTask scheduledTask,ToolTipIcon icon)
        {
            // Marks which task is running. setFormTaskIsFinished clears it back to empty.
            _FormData.currentTaskIdent = scheduledTask.TaskIdent;
            _FormData.pRunProgress = true;
            // The display name goes through getTaskName, but the status text below formats the raw
            // Name, which may be empty.
            _FormData.txActualTaskName = getTaskName(scheduledTask);
            _FormData.txCurrentRunStarted = DateTime.Now.ToString();
            _FormData.MainAction = String.Format(getText("Form.Status.Executing", "Spuštěn úkol {0}"), scheduledTask.Name);
            _FormData.message = String.Format(getText("Form.Status.Executing", "Spuštěn úkol {0}"), scheduledTask.Name);
            _FormData.ttIcon = icon;

            this.RaiseFormUpdate();
        }
        //-- from threat + UI
        public void setFormNextTask(ScheduledTask nextTask,bool raiseEvent)
        {
            // A null task, when no enabled task exists, blanks both fields instead of keeping
            // stale values.
            if (nextTask != null)
            {
                _FormData.txNextRunName = getTaskName(nextTask);
                _FormData.txNextRunTime = nextTask.NextPlannedTime.ToString();
            }
            else
            {
                _FormData.txNextRunName = String.Empty;
                _FormData.txNextRunTime = String.Empty;
            }
            // Callers from the loop pass true. setFormDefaultData passes false and raises once
            // itself.
            if(raiseEvent) this.RaiseFormUpdate();
        }
        //-- from UI
        public void setFormLastTask(ScheduledTask lastTask, bool raiseEvent)
        {
            if (lastTask != null)
            {
                _FormData.txLastRunName = getTaskName(lastTask);
                _FormData.txLastRunStarted = lastTask.LastRunTime.ToString();
                // Reads lastTask.LastRun without a null check. The shown caller passes a result of
                // getLastExecutedTask, which only returns tasks whose LastRun is set.
                _FormData.txResMsg = lastTask.LastRun.LastErrorDesc;

                _FormData.lastResult = lastTask.LastRun.TaskResult;
                _FormData.txRunningTime = lastTask.LastRun.Duration;


            }
            else
            {
                _FormData.txLastRunName = String.Empty;
                _FormData.txLastRunStarted = String.Empty;
                _FormData.txResMsg = String.Empty;
                // With no last run, the result goes back to NOT_SET so the form shows no outcome.
                _FormData.lastResult = TaskRunResultEnum.NOT_SET;   
            }
            if (raiseEvent)  this.RaiseFormUpdate();

        }

        /// <summary>
        /// Resolves a display name in order: the task's own Name; then the module's description of
        /// TaskBase; then, if that description is just the ident, the localized label from the
        /// module's task info in the selected language; and finally TaskIdent. For example, with an
        /// empty Name and a description equal to the ident, the task info label is shown if one
        /// exists.
        /// </summary>
        private string getTaskName(ScheduledTask scheduledTask)
        {

            if (!String.IsNullOrEmpty(scheduledTask.Name)) return scheduledTask.Name;
            else {
                TaskModule taskModule = TaskModulesManager.Instance.findModuleForTask(scheduledTask.TaskIdent);
                if (taskModule != null)
                {
                    // The module gets this worker's infrastructure before its module object is
                    // requested.
                    taskModule.Infrastructure = this.TaskInfrastructure;
                    ITaskModule moduleObject = taskModule.getModuleObject();
                    if (moduleObject != null)
                    {
                        string result = moduleObject.getTaskDescription(scheduledTask.TaskBase);
                        // A description equal to TaskIdent counts as no real description, so the
                        // label lookup is tried.
                        if (result == scheduledTask.TaskIdent) {
                            //-- get xml description
                            TaskInfo taskInfo = taskModule.getTaskInfo(scheduledTask.TaskIdent, this.TaskInfrastructure.LanguageManager.SelectedLanguage.LanguageCode);
                            if (taskInfo != null) result = taskInfo.Label;
                        }
                        if (!String.IsNullOrEmpty(result)) return result;
                    }
                }
            }
            // Reached when the module, module object or label is missing or empty.
            return scheduledTask.TaskIdent;
        }
        // -- from threat
        public void setFormTaskIsFinished(TaskRunResultEnum result, string message, TimeSpan runLenght,ToolTipIcon icon)
        {  
            // Any failure while updating the form is swallowed, so recording a finished task never
            // throws from here.
            try
            {
                _FormData.currentTaskIdent = String.Empty;
                _FormData.pRunProgress = false;
                // The last-run fields take over the current-run values stored by
                // setFormTaskIsExecuting, so that method must have run first for the same task.
                _FormData.txLastRunName = _FormData.txActualTaskName;
                _FormData.txLastRunStarted = _FormData.txCurrentRunStarted;
                _FormData.txResMsg = message;
                // Back to the waiting status, the same text that setFormDefaultData uses.
                _FormData.MainAction = getText("Form.Status.Waiting", "Služba čeká");
                _FormData.txLastRunFinished = DateTime.Now.ToString();
                _FormData.txRunningTime = runLenght;
                _FormData.message = message;
                _FormData.ttIcon = icon;

                _FormData.lastResult = result;

                this.RaiseFormUpdate();
            }
            catch 
            {
            }
            
        }
        // -- from threat
        public void setFormProgress(int percentage, string phase)
        {          
            // Only RaiseProgressChanged calls this, after its remote call has succeeded.
            _FormData.Action = phase;
            _FormData.Percentage = percentage;
            _FormData.message= string.Empty;
            this.RaiseFormUpdate();

        }

        public TaskInfrastructure TaskInfrastructure
        {
            get { return _TaskInfrastructure; }
        }

        public ScheduledTask CurrentScheduledTask { get => _currentScheduledTask; }

        /// <summary>
        /// Builds the task collection and form data, logs the start, then clears a lock left by
        /// this machine. If lock row 1 names this machine, its task is marked CANCELLED and the row
        /// is deleted. If the row cannot be read, which includes the case where none exists, the
        /// catch logs the warehouse as unlocked.
        /// </summary>
        public SchedulerThreadWorker(TaskInfrastructure taskInfrastructure)
        {
            _TaskInfrastructure = taskInfrastructure;
            this._BusinessCore = taskInfrastructure.BusinessCore;
            this._LanguageManager = taskInfrastructure.LanguageManager;
            // _BusinessCore and _LanguageManager must already be set here, because
            // setFormDefaultData, called next, scans this collection and uses getText.
            this._ScheduledTaskCollection = new ScheduledTaskCollection(this._BusinessCore, "ScheduledTasks");
            this.setFormDefaultData();
            this.logEvent(EventTypeEnum.ServiceInfo, "Start service from " + Environment.MachineName);
            try
            {
                this.logEvent(EventTypeEnum.ServiceInfo, "Checking for lock " + Environment.MachineName);
                // Id 1 is the fixed row that TryLockForOtherServices writes, so there is a single
                // lock per warehouse database.
                this._TaskLock = new TaskLock(this._BusinessCore,1);
                if (_TaskLock.RunOnPC == Environment.MachineName)
                {
                    this.logEvent(EventTypeEnum.ServiceInfo, "I have locked this warehouse, unlocking " );
                    // The run was left unfinished by an earlier run of the service on this
                    // machine, so its task is closed as CANCELLED before the row is removed.
                    _TaskLock.ScheduledTask.setAsFinished("Nedokonceny ukol-prerusen z " + Environment.MachineName, TaskRunResultEnum.CANCELLED, String.Empty);
                    // Deletes the row just read into _TaskLock and sets the field back to null.
                    this.UnlockForOtherServices();
                    this.logEvent(EventTypeEnum.ServiceInfo, "Warehouse unlocked by " + Environment.MachineName);
                }
                else this.logEvent(EventTypeEnum.ServiceInfo, _TaskLock.RunOnPC + " has locked this warehouse ");
            }
            catch
            {
                this.logEvent(EventTypeEnum.ServiceInfo,"This warehouse is not locked (" + Environment.MachineName + ")");
            }
            
        }

        /// <summary>
        /// Stops only the running executor and leaves _stopping unset, so DoWork goes on with later
        /// tasks and passes.
        /// </summary>
        internal void StopTask()
        {
            lock (this)                           
            {
                if (_currentTaskExecutor != null)
                {
                    _currentTaskExecutor.Stop();
                }
            }
        }

        /// <summary>
        /// Reads the flag under the same lock Stop uses to set it.
        /// </summary>
        private bool isStopping()
        {
            lock (this)
            {
                if (this._stopping) return true;
            }
            return false;
        }

        /// <summary>
        /// Counts tasks that have timing and are enabled, the same filter getFirstScheduledTask
        /// uses. The count only feeds log text.
        /// </summary>
        private int getScheduledTasksCount()
        {
            int result = 0;
            //-- find
            for (int i = 0; i < this._ScheduledTaskCollection.Count; i++)
            {
                ScheduledTask scheduledTask=(ScheduledTask) this._ScheduledTaskCollection[i];
                if (scheduledTask.TaskTiming != null && scheduledTask.TaskTiming.Enabled) result++;
            }
            return result;
        }

        /// <summary>
        /// Returns the enabled task with the smallest NextPlannedTime. The strict &lt; keeps the
        /// earlier entry in the collection on a tie, and a task planned at DateTime.MaxValue is
        /// never picked. Returns null when nothing qualifies.
        /// </summary>
        private ScheduledTask getFirstScheduledTask()
        {
            DateTime firstTime = DateTime.MaxValue;
            ScheduledTask first = null;
            //-- find
            for (int i=0;i<this._ScheduledTaskCollection.Count;i++)
            {
                ScheduledTask scheduledTask=(ScheduledTask) this._ScheduledTaskCollection[i];
                if (scheduledTask.TaskTiming != null && scheduledTask.TaskTiming.Enabled)
                {
                    if (scheduledTask.NextPlannedTime < firstTime)
                    {
                        firstTime = scheduledTask.NextPlannedTime;
                        first = scheduledTask;
                    }

                }
                
            }
            return first;
        }

        /// <summary>
        /// Same scan as getFirstScheduledTask, but it skips firstTask by reference. RunTask passes
        /// the task it is starting, which comes from this same collection, so the form shows the
        /// one after it.
        /// </summary>
        private ScheduledTask getNextScheduledTask(ScheduledTask firstTask)
        {
            DateTime firstTime = DateTime.MaxValue;
            ScheduledTask first = null;
            //-- find
            for (int i = 0; i < this._ScheduledTaskCollection.Count; i++)
            {
                ScheduledTask scheduledTask = (ScheduledTask)this._ScheduledTaskCollection[i];
                if (scheduledTask != firstTask)
                {
                    if (scheduledTask.TaskTiming != null && scheduledTask.TaskTiming.Enabled)
                    {
                        if (scheduledTask.NextPlannedTime < firstTime)
                        {
                            firstTime = scheduledTask.NextPlannedTime;
                            first = scheduledTask;
                        }

                    }
                }

            }
            return first;
        }


        /// <summary>
        /// Returns the task with the latest LastRunTime among tasks that have a LastRun. It starts
        /// from MinValue with a strict &gt;, so the first of several equal times wins, and it
        /// returns null when no task has run.
        /// </summary>
        private ScheduledTask getLastExecutedTask()
        {
            DateTime firstTime = DateTime.MinValue;
            ScheduledTask first = null;
            //-- find
            for (int i = 0; i < this._ScheduledTaskCollection.Count; i++)
            {
                ScheduledTask scheduledTask = (ScheduledTask)this._ScheduledTaskCollection[i];
                if (scheduledTask.LastRun != null)
                {
                    if (scheduledTask.LastRunTime > firstTime)
                    {
                        first = scheduledTask;
                        firstTime = scheduledTask.LastRunTime;
                    }

                }

            }
            return first;
        }

        /// <summary>
        /// Shown only when a handler is subscribed, with the shop name as caption. Handler
        /// exceptions are swallowed so a tray failure cannot break a run.
        /// </summary>
        private void showTrayIconTip(int delay, string message,ToolTipIcon icon)
        {
            try
            {
                if (this.OnTrayBuble != null)
                {

                    TrayBubleEventArgs args = new TrayBubleEventArgs();

                    args.Delay = delay;
                    args.Caption = this._TaskInfrastructure.Warehouse.ShopName;
                    args.Message = message;
                    args.icon = icon;

                    this.OnTrayBuble(this, args);
                }
            }
            catch
            {
                // do nothing
            }
        }
        /// <summary>
        /// main service loop
        /// </summary>
        
        public void DoWork()
        {
            // Logs the first planned task once before the loop, so the log shows the schedule
            // right after startup.
            this.LogFirstScheduledTask();

            showTrayIconTip(3000, String.Format(getText("TrayIcon.Run", "InShop plánovač spuštěn na {0}"), 
                this._TaskInfrastructure.Warehouse.ShopName),ToolTipIcon.Info);

            // Default interval of 15 seconds, replaced by SchedulerService/CheckingInterval when
            // that value is set. A non-numeric value makes TryParse write 0, and the loop then
            // sleeps 0 ms between passes.
            int checkingInterval = 15; // seconds
            string val = _TaskInfrastructure.ConfigManager.ReadValue("SchedulerService", "CheckingInterval");
            if (!String.IsNullOrEmpty(val))
            {
                int.TryParse(val,out checkingInterval);
            }

            // Limit in MB on private memory, compared after each pass that ran a task. Here too a
            // non-numeric value becomes 0, so any such pass exceeds the limit.
            int maxProcessMemoryUsage = 750; // MegaBytes
            val = _TaskInfrastructure.ConfigManager.ReadValue("SchedulerService", "MaxProcessMemoryUsage");
            if (!String.IsNullOrEmpty(val))
            {
                int.TryParse(val, out maxProcessMemoryUsage);
            }

            // Set to true by CheckTasksToRun when a task took the lock and started, even if the
            // run then threw.
            bool bRunTaskCalled = false;
            
            while (true)
            {
                // Each pass stamps the check time on the form before any task work.
                this.setFormNextChecking();
                // main task processing

                if (this.isStopping()) return;

                // Runs every due task it can lock. The pass ends early when stopping or when the
                // lock is held elsewhere.
                this.CheckTasksToRun(out bRunTaskCalled);

                if (bRunTaskCalled)
                {
                    // GetCurrentProcessMemoryUsage returns MB, so 750 means 786,432,000 private
                    // bytes.
                    if (this.GetCurrentProcessMemoryUsage() > maxProcessMemoryUsage)
                    {
                        if (this._selfRestart != null)
                        {
                            // Only the callback is invoked. The loop goes on unless the callback
                            // leads to Stop.
                            this._selfRestart();                         
                        }
                    }
                }

                if (this.isStopping()) return;

                // A task run in this pass was finished on a copy read anew (setAsFinished): the list is read
                // again, so a once-only task switched off by its run is no longer named as the next one.
                if (bRunTaskCalled)
                {
                    // Clears the cache before Refresh, the same order CheckTasksToRun uses, so the
                    // list is read from the database again.
                    this._BusinessCore.Cache.ClearCache();
                    this._ScheduledTaskCollection.Refresh();
                }

                // log first task (not every single one- to many logs would be generated from loop
                this.LogFirstScheduledTask();
                // Closes the service connection before sleeping, so no connection is held open
                // between passes.
                closeConnection();
                // Seconds to milliseconds: the default 15 gives 15000 ms.
                Thread.Sleep(checkingInterval * 1000);                
            }
        }

        /// <summary>
        /// Closes the main DBEngine connection only when it exists and is open. A closed or null
        /// connection is left as it is.
        /// </summary>
        void closeConnection()
        {
            if (this._TaskInfrastructure.DBEngine.SqlConnection != null) 
                if(this._TaskInfrastructure.DBEngine.SqlConnection.State==System.Data.ConnectionState.Open) this._TaskInfrastructure.DBEngine.SqlConnection.Close();

        }

        void OnExit(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Exit();
        }
        
        /// <summary>
        /// Logs the count and the earliest enabled task when either changes, or "No tasks are
        /// planned." at most hourly. Example: after a check at 10:00:00, a call at 10:00:10 returns
        /// at once, while one at 10:00:15 proceeds. Errors are logged, never thrown.
        /// </summary>
        private void LogFirstScheduledTask()
        {
            // Avoid to many logged events
            try
            {
                if (DateTime.Now.CompareTo(this._nextTaskCheckTime.AddSeconds(15)) < 0) return;
                this._nextTaskCheckTime = DateTime.Now;


                int tasksCount = this.getScheduledTasksCount();
                if (tasksCount > 0)
                {
                    ScheduledTask task = this.getFirstScheduledTask();
                    string taskName = String.Empty;
                    DateTime taskTime = DateTime.MaxValue;

                    if (task != null)
                    {
                        taskName = task.Name;
                        // An unnamed task is logged as "id:ident", for example "12:SomeIdent".
                        if (String.IsNullOrEmpty(taskName)) taskName=task.IDScheduledTask.ToString()+":"+task.TaskBase.TaskIdent;
                        taskTime = task.NextPlannedTime;
                    }

                    //--loging
                    if (task.IDScheduledTask != this._loggedTaskID || taskTime != this._loggedTaskTime)
                    {
                        string taskString = "task";
                        // With tasksCount 3 the line reads "3 tasks planned, first is "Name" at
                        // <time>". Argument {1} is the time and {2} the name.
                        if(tasksCount>1) taskString = taskString + "s";
                            this.LogMessage(String.Format("{0} " + taskString +" planned, first is \"{2}\" at {1}", tasksCount, taskTime, taskName));
                        // Today minus one hour is 23:00 yesterday, so the MinValue start skips the
                        // form on the first logged change. Changes logged later update the form's
                        // next task.
                        if (this._firstNextTaskLogged > DateTime.Today.AddHours(-1))
                        {
                            setFormNextTask(task, true);
                       }

                        //--------
                        this._loggedTaskID = task.IDScheduledTask;
                        this._loggedTaskTime = taskTime;
                        this._firstNextTaskLogged = DateTime.Now;
                    }
                }
                else
                {
                    // With no enabled tasks, the message repeats only when the last one is more
                    // than 60 minutes old. The MinValue start logs it on the first pass.
                    if (this._firstNextTaskLogged.AddMinutes(60) < DateTime.Now)
                    {
                        this.LogMessage("No tasks are planned.");
                        this._firstNextTaskLogged = DateTime.Now;
                    }
                }
                // Refreshed again after the work, so the 15-second window counts from the end of
                // this call.
                this._nextTaskCheckTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                LogError("getting first planned task", ex);
            }
        }
        

        /// <summary>
        /// Prefixes the warehouse id, giving "&lt;id&gt;: message". Without an OnLog subscriber the
        /// message is dropped.
        /// </summary>
        private void LogMessage(string message)
        {
            if (this.OnLog != null)
            {
                LogEventArgs args = new LogEventArgs();
                args.Message = this._TaskInfrastructure.WarehouseId.ToString()+": "+message;
                this.OnLog(this, args);
            }
        }

        /// <summary>
        /// Fills the resource template with {0} task name, {1} now, {2} LastRun.Run, {3} TaskIdent,
        /// {4} phase, {5} PC name, {6} result context and {7} error text. It sends the mail through
        /// the shop's MailService web service. Every failure, including a failed send result, ends
        /// up in the log and never propagates.
        /// </summary>
        private void sendErrorEmail(ScheduledTask scheduledTask)
        {
            //from scheduledtask.lastrun - prida zavisloust na scheduledtask
            try
            {
                string msgTemplate = Properties.Resources.errorMailTemplate;
                // The static provider is pointed at this warehouse's SQLConfig before the
                // ScheduledTaskSettings object below is created and read.
                SqlSettingsProvider.SqlConfig = this._TaskInfrastructure.SQLConfig;
                ScheduledTaskSettings settings = new ScheduledTaskSettings();                

                // nacist z infratruktury:
                string sectionName = "Shop.Connection." + this._TaskInfrastructure.Warehouse.WarehouseIndex.ToString();
                // Account, host and password come from the section
                // "Shop.Connection.<WarehouseIndex>". When that section is missing, all four
                // values are empty strings.
                string MailserverUser = this._TaskInfrastructure.ConfigManager.SectionExists(sectionName) ? this._TaskInfrastructure.ConfigManager.ReadValue(sectionName, "ServerUser") : string.Empty;
                string MailserverAddress = this._TaskInfrastructure.ConfigManager.SectionExists(sectionName) ? 
                    this._TaskInfrastructure.ConfigManager.ReadValue(sectionName, "WWWAddress").Replace("http://", "") :
                    string.Empty;
                string MailserverPassword = this._TaskInfrastructure.ConfigManager.SectionExists(sectionName) ? this._TaskInfrastructure.ConfigManager.ReadValue(sectionName, "ServerPassword") : string.Empty;
                string webAddress = this._TaskInfrastructure.ConfigManager.SectionExists(sectionName) ? this._TaskInfrastructure.ConfigManager.ReadValue(sectionName, "WWWAddress") : string.Empty;

                // Default recipient, kept when reading Email_recipient from the settings throws.
                string mailTo = "recipient@mail.example";
                // Default sender "no_reply@" followed by the unmodified WWWAddress, kept when
                // Email_sender throws.
                string mailFrom = String.Format("no_reply@{0}",webAddress);

                try
                {
                    mailTo = settings.Email_recipient;
                }
                catch { }
                try
                {
                    mailFrom = settings.Email_sender;
                }
                catch { }

                // RunTask passes the copy returned by setAsFinished, so LastRun holds the saved
                // finished run. If setAsFinished threw, it passes the in-memory task instead.
                ScheduledTaskRun lastRun = scheduledTask.LastRun;

                string errorMsgTemplate = msgTemplate;
           


                string body = string.Format
                    (
                        errorMsgTemplate,
                        scheduledTask.Name,
                        DateTime.Now,
                        lastRun.Run,
                        lastRun.ScheduledTask.TaskIdent,
                        lastRun.Phase,
                        lastRun.PC_Name,
                        lastRun.ResultContext,
                        lastRun.LastErrorDesc
                    );


                string subject = String.Format(getText( "ErrorMail.Subject","Chyba v plánované úloze {0}"),scheduledTask.Name);

                Modules.Scheduler.Service.mailService.MailService mailService=new Modules.Scheduler.Service.mailService.MailService();
                mailService.Url = String.Format("https://{0}/inshop/WebServices/MailService.asmx", MailserverAddress);
                Modules.Scheduler.Service.mailService.RequestResult result = mailService.SendMail(MailserverUser, MailserverPassword, mailFrom, mailTo, subject, body, true);
                // A false Result carries the service's Error text into the log, along with the
                // recipient.
                if (!result.Result) LogMessage("Error sending email to: "+mailTo+", message: "+result.Error);
                else LogMessage("Email message sent successfully to: "+mailTo);
            }
            catch (Exception ex)
            {
                LogError("sendErrorEmail", ex);
            }
        }
        /// <summary>
        /// Logs the message and stack trace, then one more line for each nested InnerException
        /// until the chain ends.
        /// </summary>
        private void LogError(string function, Exception error)
        {
            LogMessage("ERROR in " + function + ": " + error.Message + "\n" + error.StackTrace);
            Exception innerEx = error.InnerException;
            while (innerEx != null)
            {
                LogMessage("Inner exception: " + innerEx.Message + "\n" + innerEx.StackTrace);
                innerEx = innerEx.InnerException;
            }
        }

        /// <summary>
        /// Numeric outcome of RunTask: the values 0 to 6 in declaration order.
        /// </summary>
        public enum ExitCode : int { SUCCESS = 0, FINISHEDWITHERRORS = 1, LOGINFAILED = 2, INVALIDTASK = 3, TASKFAILED = 4, CANCELLED = 5, OTHERERROR = 6 };
        /// <summary>
        /// Finds the module and executor by TaskIdent and builds a separate infrastructure. It
        /// marks the task executing, hooks progress and runs the executor, then saves the outcome
        /// on a fresh copy of the task and tears the copy's connections down. It returns
        /// INVALIDTASK when the module or executor is missing and OTHERERROR when the run throws;
        /// otherwise it returns the mapped executor result.
        /// </summary>
        private ExitCode RunTask(ScheduledTask scheduledTask)
        {
            string errorMessage;

            // Looked up by TaskBase.TaskIdent, while getTaskName uses ScheduledTask.TaskIdent.
            TaskModule taskModule = TaskModulesManager.Instance.findModuleForTask(scheduledTask.TaskBase.TaskIdent);
            if (taskModule != null)
            {
                ITask taskExecutor = taskModule.getTaskExecutor(scheduledTask.TaskBase.TaskIdent);
                if (taskExecutor != null)
                {
                    // certain tasks keeps wareouse file opened (i.e. import/export data from/to non inShop format)
                    // so here we are creating new instance of DBEngine and Infrastructure so each running task can have it's own pool of connections 
                    // (this allow each task to have separate connection with Default database)

                    TaskInfrastructure newTaskInfrastructure = copyTaskInfrastructure(_TaskInfrastructure);

                    try
                    {
                        // vlozena nasledujici metoda
                        taskExecutor.Init(newTaskInfrastructure);

                        // zalogovat a zobrazit log

                        try
                        {
                            // Memory is logged before and after each run, so growth caused by one
                            // task shows up in the log.
                            LogMessage("RUNNING TASK: " + scheduledTask.IDScheduledTask.ToString() + ": " + scheduledTask.TaskBase.TaskIdent);
                            LogMemory();

                            // setAsExecuting records the start, and RaiseStateChanged then tells
                            // remote clients by id.
                            scheduledTask.setAsExecuting();
                            RaiseStateChanged(scheduledTask);


                            setFormTaskIsExecuting(scheduledTask,ToolTipIcon.Info);
                            // The running task is passed so the form shows the task after it as
                            // next.
                            ScheduledTask nextTask = getNextScheduledTask(scheduledTask);
                            setFormNextTask(nextTask,true);

                            // attach OnProgress event - executor call it, to inform about his progress...
                            taskExecutor.OnProgress += new EventHandler<System.ComponentModel.ProgressChangedEventArgs>(executor_OnProgress);

                            // Published after the progress handler is attached, so a progress
                            // event can reach the task and executor through these fields.
                            _currentTaskExecutor = taskExecutor;
                            _currentScheduledTask = scheduledTask;
                            try
                            {
                                showTrayIconTip(3000, String.Format(getText("TrayIcon.RunTask", "Spouštím úlohu {0} na  {1}"),
                                    _currentScheduledTask.Name,this._TaskInfrastructure.Warehouse.ShopName), ToolTipIcon.Info);
                                //operace Run(...) je nejdulezitejsi - ostatni jen pro logovani
                                TaskRunResultEnum executorResult=taskExecutor.Run(scheduledTask.TaskBase.TaskIdent, scheduledTask.TaskBase, scheduledTask.LastRunID, scheduledTask);

                                // The mapping is made before any result is saved. Later failures
                                // inside this block are handled by the catch below and return
                                // OTHERERROR.
                                ExitCode result = getExitCodeByResult(executorResult);
                               


                                // Failed and finished-with-errors runs are reported through the error
                                // path, with the phase, a tray error and an e-mail when enabled.
                                if (executorResult==TaskRunResultEnum.FAILED||executorResult==TaskRunResultEnum.FINISHEDWITHERROR)
                                {
                                    errorMessage = string.Empty;
                                    // getErrorMessage prefers the innermost useful exception text
                                    // over the outer one.
                                    errorMessage=SchedulerThreadWorker.getErrorMessage(taskExecutor,executorResult);

                                    // The executor's last phase goes into both the log and the
                                    // message saved with the run.
                                    string messageText = string.Format("ERROR in phase \"{0}\": {1}", taskExecutor.LastPhase, errorMessage);
                                    LogMessage(messageText);
                                    try
                                    {
                                        showTrayIconTip(3000, String.Format(getText("TrayIcon.TaskError", "Chyba při zpracování úlohy {0} na {1}"),
                                            _currentScheduledTask.Name,this._TaskInfrastructure.Warehouse.ShopName), ToolTipIcon.Error);
                                        // Duration is measured from the task object's LastRunTime
                                        // up to now.
                                        setFormTaskIsFinished(executorResult, errorMessage, DateTime.Now - scheduledTask.LastRunTime, ToolTipIcon.Error);
                                        // Reassigned to the copy reloaded and saved by
                                        // setAsFinished, so SendEmail and the e-mail read stored
                                        // values.
                                        scheduledTask = setAsFinished(scheduledTask, messageText, executorResult, taskExecutor.ResultContext);
                                    }
                                    finally
                                    {
                                        // In a finally, so the e-mail is still tried when the
                                        // tray, form or save step throws. The exception then
                                        // carries on to the outer catch.
                                        if (scheduledTask.SendEmail)
                                        {                                          
                                            sendErrorEmail(scheduledTask);
                                        }
                                    }
                                }
                                else 
                                {
                                    // For example "TASK FINISHED, Result=CANCELLED, msg=<executor
                                    // message>".
                                    string messageText = "TASK FINISHED, Result=" + executorResult.ToString();
                                    if (!String.IsNullOrEmpty(taskExecutor.Message))  messageText = messageText + ", msg=" + taskExecutor.Message;
                                    errorMessage = String.Empty;
                                    // A SUCCESS result keeps an empty error text. Any other result
                                    // in this branch takes the inner exception's message, else the
                                    // exception's own, else the executor's Message.
                                    if(executorResult != TaskRunResultEnum.SUCCESS)
                                    {
                                        if (taskExecutor.LastException != null)
                                        {
                                            if (taskExecutor.LastException.InnerException != null)
                                            {
                                                errorMessage = taskExecutor.LastException.InnerException.Message;
                                            }
                                            else errorMessage = taskExecutor.LastException.Message;
                                        }
                                        else errorMessage = taskExecutor.Message;
                                    }
                                    LogMessage(messageText);
                                    scheduledTask = setAsFinished(scheduledTask, errorMessage, executorResult, taskExecutor.ResultContext);
                                    // The tray text is the success wording only for SUCCESS. Every
                                    // other result in this branch gets the error wording.
                                    messageText = String.Format(executorResult == TaskRunResultEnum.SUCCESS ? getText("TrayIcon.TaskFinished", "Úloha {0} úspěsně dokončena na {1}") : getText("TrayIcon.TaskError", "Chyba při zpracování úlohy {0} na {1}"),
                                        _currentScheduledTask.Name, this._TaskInfrastructure.Warehouse.ShopName);
                                    showTrayIconTip(3000, messageText, ToolTipIcon.Info);
                                    setFormTaskIsFinished(executorResult, messageText, DateTime.Now - scheduledTask.LastRunTime, ToolTipIcon.Info);
                                }

                                // Walks the exception chain, writing one log entry for each level.
                                Exception ex = taskExecutor.LastException;
                                while (ex != null)
                                {
                                    LogMessage(ex.ToString());
                                    ex = ex.InnerException;
                                }
                                RaiseStateChanged(scheduledTask);
                                // Returned from inside both finally blocks, so the executor field
                                // and the copied infrastructure are released before the caller
                                // gets the code.
                                return result;
                            }
                            finally
                            {
                                // Runs after every outcome, so StopTask and Stop no longer reach
                                // the finished executor.
                                LogMemory();
                                _currentTaskExecutor = null;                                
                                taskExecutor = null;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Catches failures after Init, including those from Run and from the
                            // result handling. The run is saved as FAILED on a fresh copy, clients
                            // are notified, and a TaskError row is written.
                            errorMessage = String.Format("EXCEPTION executing task {0}: {1}", scheduledTask.TaskBase.TaskIdent, ex.Message);
                            LogMessage(errorMessage);
                            LogMessage(ex.StackTrace);
                            LogMemory();
                            try
                            {
                                errorMessage = ex.Message;
                                // If the failure came from inside the inner try, its finally has
                                // already set taskExecutor to null, so an empty context is saved.
                                scheduledTask = setAsFinished(scheduledTask, errorMessage, TaskRunResultEnum.FAILED, taskExecutor != null ? taskExecutor.ResultContext : String.Empty);
                                RaiseStateChanged(scheduledTask);
                                // Rebuilt because errorMessage was overwritten with ex.Message for
                                // the saved result.
                                errorMessage = String.Format("EXCEPTION executing task {0}: {1}", scheduledTask.TaskBase.TaskIdent, ex.Message);
                                logEvent(EventTypeEnum.TaskError, errorMessage);
                            }
                            catch (Exception ex1)
                            {
                                // If saving the failure itself throws, the error is only logged,
                                // and OTHERERROR is still returned.
                                errorMessage = "Saving task result failed: " + ex1.Message;
                                LogMessage(errorMessage);
                            }
                            return ExitCode.OTHERERROR;
                        }
                    }
                    finally
                    {
                        // information: releasing connection in client application-this is important because database can not be copied (even in shadow copy) while there is connection to it.
                        // see Connection Pooling in MSDN
                        if (newTaskInfrastructure.DBEngine.SqlConnection != null)
                        {
                            // Dispose, then clearing that connection's pool, releases pooled
                            // connections to the database, as the note above explains. The
                            // connection is checked again after Dispose before ClearPool.
                            newTaskInfrastructure.DBEngine.Dispose();
                            if (newTaskInfrastructure.DBEngine.SqlConnection != null) SqlConnection.ClearPool(newTaskInfrastructure.DBEngine.SqlConnection);

                        
                        }


                        // References are dropped so the forced collection below can reclaim the
                        // copy's engine, core and session.
                        newTaskInfrastructure.DBEngine = null;
                        newTaskInfrastructure.BusinessCore = null;
                        newTaskInfrastructure.Session = null;
                        newTaskInfrastructure.SQLConfig = null;
                        
                        newTaskInfrastructure = null;
                        // Cleared here, outside the run's own finally, so it also ends up null
                        // when the catch path was taken.
                        _currentScheduledTask = null;

                        // vynutime uvolneni prostredku.
                        GC.Collect();
                        // Waiting for finalizers after the collection lets the memory line below
                        // show what the run freed.
                        GC.WaitForPendingFinalizers();
                        // zalogujeme uvolnene prostredky
                        LogMemory();
                    }
                }
                else
                {
                    // taskModule is known to be non-null here, so its ModuleName can be named in
                    // the message.
                    errorMessage = String.Format("CANNOT RUN TASK {0}, executor in module {1} not found", scheduledTask.TaskBase.TaskIdent, taskModule.ModuleName);
                    logEvent(EventTypeEnum.TaskError, errorMessage);
                    return ExitCode.INVALIDTASK;
                }
            }
            else
            {
                // No module claims this ident, so nothing was run and no lock-protected work
                // happened.
                errorMessage = String.Format("CANNOT RUN TASK {0}, module not found", scheduledTask.TaskBase.TaskIdent);
                logEvent(EventTypeEnum.TaskError, errorMessage);
                return ExitCode.INVALIDTASK;
            }
        }

        /// <summary>
        /// Private bytes of this process, in MB; DoWork compares this value with
        /// maxProcessMemoryUsage.
        /// </summary>
        private double GetCurrentProcessMemoryUsage()
        {
            Process process = Process.GetCurrentProcess();
            return longToMB(process.PrivateMemorySize64);
        }

        /// <summary>
        /// Logs this process's private memory and the machine's available physical memory, both in
        /// MB, using the Visual Basic ComputerInfo class.
        /// </summary>
        private void LogMemory()
        {
            Process process = Process.GetCurrentProcess();
            Microsoft.VisualBasic.Devices.ComputerInfo ci=new Microsoft.VisualBasic.Devices.ComputerInfo();
            double ramAvailable = ulongToMB(ci.AvailablePhysicalMemory);

            LogMessage("..current memory usage: " + longToMB(process.PrivateMemorySize64).ToString("# ##0.0") + " MB" +
                ",  available: " + ramAvailable.ToString("# ##0.0") + " MB");
        }

        /// <summary>
        /// Divides by 1024 * 1024; for example, 786,432,000 bytes gives 750.0.
        /// </summary>
        private static double longToMB(long bytes)
        {
            double result = bytes / 1048576.0; // = 1024 * 1024
            return result;
        }

        /// <summary>
        /// Same conversion for the unsigned physical-memory count.
        /// </summary>
        private static double ulongToMB(ulong bytes)
        {
            double result = bytes / 1048576.0; // = 1024 * 1024
            return result;
        }

        /// <summary>
        /// For SUCCESS it returns the LastException message or an empty string. For other results
        /// it prefers, in order: the inner exception; when there is none, an exception stored in
        /// Data under the upload key, checked before the download key; then the LastException
        /// message; and with no exception at all, the executor's Message.
        /// </summary>
        private static string getErrorMessage(ITask executor,TaskRunResultEnum result)
        {
            string errorMessage = string.Empty;
            if (executor.LastException != null) errorMessage = executor.LastException.Message;
            if (result != TaskRunResultEnum.SUCCESS)
            {
                if (executor.LastException != null)
                {
                    Exception ex = executor.LastException.InnerException;
                    if (ex == null)
                    {                        
                        if (executor.LastException.Data != null)
                        {
                            if (executor.LastException.Data.Contains("UploadFileError-2"))
                            {
                                // The as-cast gives null when the stored value is not an
                                // Exception, which falls back to the outer message.
                                ex = executor.LastException.Data["UploadFileError-2"] as Exception;
                            }
                            else
                            {
                                if (executor.LastException.Data.Contains("DownloadFileError-2"))
                                {
                                    ex = executor.LastException.Data["DownloadFileError-2"] as Exception;
                                }
                            }
                        }
                    }
                    if (ex != null)
                    {
                        errorMessage = ex.Message;
                    }
                    else errorMessage = executor.LastException.Message;
                }
                else errorMessage = executor.Message;
            }
            return errorMessage;
        }

        /// <summary>
        /// Reloads the task by id through BusinessCore and marks that copy finished. The object
        /// passed in is left unchanged, and callers keep the returned copy.
        /// </summary>
        private ScheduledTask setAsFinished(ScheduledTask scheduledTask,string message,TaskRunResultEnum result,string resultContext)
        {
            ScheduledTask scheduledTaskOrigin = new ScheduledTask(this._BusinessCore, scheduledTask.IDScheduledTask);
            scheduledTaskOrigin.setAsFinished(message, result, resultContext);
            return scheduledTaskOrigin;
        }

        private DBEngine createDBEngine(string connectionString, TaskInfrastructure infrastructure)
        {
            DBEngine dbEngine = new DBEngine(connectionString);
            dbEngine.LogObjectInstance = infrastructure.LogObject;
            return dbEngine;
        }

        /// <summary>
        /// Builds a new DBEngine on the same connection string, a CacheManager tuned from the
        /// Shop.Cache settings, and a new BusinessCore. It logs in with the service's user name and
        /// password, sets the "Server" nest, and loads the SQL config for the logged-in account.
        /// The warehouse and its id are copied from the source, so LogMessage and the form keep
        /// naming the same warehouse.
        /// </summary>
        private TaskInfrastructure copyTaskInfrastructure(TaskInfrastructure infrastructure)
        {
            DBEngine dbEngine = new DBEngine(infrastructure.DBEngine.ConnectionString);
            dbEngine.LogObjectInstance = infrastructure.LogObject;

            Hashtable bcSettings = new Hashtable();
            string inShopRootDirectory = infrastructure.DesignerPaths.ApplicationRoot;
            string bc_ConfigRelativePath = infrastructure.ConfigManager.ReadValue("Shop.Directories.BusinessCore", "Config");
            // The path is taken as relative unless it contains a double backslash or a colon. For
            // example, "Config\BC" is joined to the application root, while "D:\bc" is used as is.
            if (bc_ConfigRelativePath.IndexOf("\\\\") < 0 && bc_ConfigRelativePath.IndexOf(":") < 0) bcSettings.Add("ConfigPath", System.IO.Path.Combine(inShopRootDirectory, bc_ConfigRelativePath)); else bcSettings.Add("ConfigPath", bc_ConfigRelativePath);
          
            SQLConfig sqlConfig = new SQLConfig(dbEngine);          
            CacheManager cache = new CacheManager(infrastructure.DesignerPaths.Cache);
            // Int32.Parse throws on a missing or non-numeric cache setting, and the exception
            // leaves this method.
            cache.MaxCacheCapacity = Int32.Parse(infrastructure.ConfigManager.ReadValue("Shop.Cache", "MemoryCacheCapacity"));
            cache.MaxCacheDiskCapacity = Int32.Parse(infrastructure.ConfigManager.ReadValue("Shop.Cache", "DiskCacheCapacity"));
            cache.RemoveFactorMemory = Int32.Parse(infrastructure.ConfigManager.ReadValue("Shop.Cache", "MemoryCacheRemoveFactor"));
            cache.RemoveFactorDisk = Int32.Parse(infrastructure.ConfigManager.ReadValue("Shop.Cache", "DiskCacheRemoveFactor"));
            cache.PriorityWeight = Int32.Parse(infrastructure.ConfigManager.ReadValue("Shop.Cache", "CachePriorityWeight"));
            cache.UsageWeight = Int32.Parse(infrastructure.ConfigManager.ReadValue("Shop.Cache", "CacheUsageWeight"));
            // Only the exact value "1" turns shadow copy on.
            cache.ShadowCopyEnabled = infrastructure.ConfigManager.ReadValue("Shop.Monitoring", "EnableShadowCopy") == "1";
            BusinessCore businessCore = new BusinessCore(dbEngine, infrastructure.LogObject, cache, bcSettings);

            TaskInfrastructure taskInfrastructure = new TaskInfrastructure(dbEngine, infrastructure.LogObject, cache, infrastructure.ConfigManager,
                businessCore, infrastructure.LanguageManager, infrastructure.DesignerPaths, infrastructure.GlobalAppSettings,
                sqlConfig, infrastructure.GlobalUtils);

            // The login must succeed before UserSession, Session.IDAccount and LoadConfig below
            // can be used.
            Session session = taskInfrastructure.BusinessCore.Login(infrastructure.UserName, infrastructure.Password);
            taskInfrastructure.Session = session;  // jen kvuli vytvoreni instance Sessions pro WarehouseConfig
            taskInfrastructure.BusinessCore.UserSession.UserNest = taskInfrastructure.BusinessCore.GetNest("Server");
            // The account id is set before LoadConfig, so the config loads for this account.
            taskInfrastructure.SQLConfig.AccountID = taskInfrastructure.Session.IDAccount;
            taskInfrastructure.SQLConfig.LoadConfig();
            taskInfrastructure.Warehouse = infrastructure.Warehouse;
            taskInfrastructure.WarehouseId = infrastructure.WarehouseId;
            return taskInfrastructure;
        }

        /// <summary>
        /// Remote endpoint for state, progress and form updates. While it is null, all three Raise
        /// methods send nothing.
        /// </summary>
        public ISchedulerServiceServer RemotingServer { get => _SchedulerServiceServer; set => _SchedulerServiceServer = value; }

        ISchedulerServiceServer _SchedulerServiceServer;

        /// <summary>
        /// Sends only the task id and warehouse. Clients re-read the task themselves, and failures
        /// are logged without stopping the run.
        /// </summary>
        private void RaiseStateChanged(ScheduledTask scheduledTask)
        {
            if (this.RemotingServer != null)
            {
                try
                {
                    TaskChangedEventArgs args = new TaskChangedEventArgs();
                    args.IDScheduledTask = scheduledTask.IDScheduledTask;                  
                    args.Warehouse= this._TaskInfrastructure.Warehouse;
                    this.RemotingServer.RaiseStateChanged(args);
                }
                catch (Exception e)
                {
                    this.LogError("RemotingServer.RaiseStateChanged", e);
                }
            }
        }

        /// <summary>
        /// Form progress is updated only after the remote call succeeds. With no RemotingServer,
        /// the local form data keeps its old percentage.
        /// </summary>
        private void RaiseProgressChanged(ScheduledTask scheduledTask, string phase, int percentage)
        {
            if (this.RemotingServer != null)
            {
                try
                {
                    TaskProgressChangedEventArgs args = new TaskProgressChangedEventArgs();
                    args.IDScheduledTask = scheduledTask.IDScheduledTask;
                    args.Warehouse = this._TaskInfrastructure.Warehouse;
                    args.Action = phase;
                    args.Percentage = percentage;
                    this.RemotingServer.RaiseProgressChanged(args);
                    this.setFormProgress(percentage, phase);
                }
                catch (Exception e)
                {
                    this.LogError("RemotingServer.RaiseProgressChanged", e);
                }
            }
        }
        /// <summary>
        /// Sends the whole shared _FormData object. Failures are ignored, so a lost client never
        /// affects task work.
        /// </summary>
        private void RaiseFormUpdate()
        {
            if (this.RemotingServer != null)
            {
                try
                {
                    this.RemotingServer.RaiseFormUpdate(this._FormData);
                }
                catch (Exception)
                {
                }
            }
        }

        
        /// <summary>
        /// A non-null UserState triggers a phase check that saves any new phase to the run and
        /// writes a log row. The lock echo is refreshed every 15 seconds. Strings starting with
        /// "Debug:" are logged as they are, and other events produce a throttled progress line plus
        /// a remote progress update.
        /// </summary>
        void executor_OnProgress(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // phase name is transfered through e.UserState..
            string eventMsg = string.Empty;
            try
            {
                bool update = false;
                string newPhase = this._currentTaskExecutor.LastPhase;

                if (e.UserState != null)
                {
                    // The executor's LastPhase is compared with the phase stored on the run, so
                    // each phase is saved and logged once.
                    if (newPhase != this._currentScheduledTask.LastRun.Phase)
                    {
                        _currentScheduledTask.LastRun.Phase = newPhase;
                        _currentScheduledTask.LastRun.PhaseChange = DateTime.Now;
                        _currentScheduledTask.LastRun.Save();
                        _currentTaskExecutor.LastPhase = newPhase;

                        // logovani faze

                        ScheduledTaskLog taskLog = new ScheduledTaskLog(this._BusinessCore);
                        taskLog.Created = DateTime.Now;
                        taskLog.EventType = EventTypeEnum.ServiceInfo;
                        taskLog.Message = "Starting Phase: " + newPhase;
                        taskLog.Save();

                        update = true;
                    }
                }

                // The echo keeps the lock alive. Another machine's TryLockForOtherServices takes
                // over only when the echo is more than an hour old. Example: with an echo at
                // 10:00:00, an event at 10:00:16 saves a new echo.
                if ((DateTime.Now > this._TaskLock.ServiceEcho.AddSeconds(15)))
                {
                    this._TaskLock.ServiceEcho = DateTime.Now;
                    this._TaskLock.Save();
                    update = true;

                }

                bool updateLog = false;
                if (e.UserState is string)
                {
                    string message = e.UserState as string;
                    // A debug message skips the progress line and the remote update and is logged
                    // on its own.
                    if (message.StartsWith("Debug:"))
                    {
                        eventMsg = message;
                        updateLog = true;
                    }
                }

                //--- meni se stav-update a v casovem intervalu
                //- update a logy jsou z vetsi casti stejne

                if (!updateLog && (update || DateTime.Now > this._lastLogTime.AddSeconds(5)
                    || (this._lastLoggedPercentage != e.ProgressPercentage && e.ProgressPercentage >= 99)))
                {
                    // ..there is a little too much to log so we log this way

                    eventMsg = "phase=" + newPhase + ", ";
                    // Reached when the phase changed, the echo was saved, 5 seconds have passed,
                    // or a new value of 99% or more arrived. Example: last line at 10:00:00, then
                    // 50% at 10:00:03 is skipped, and 50% at 10:00:06 is logged.
                    LogMessage("executor " + eventMsg + "progress: " + e.ProgressPercentage.ToString());
                    this._lastLogTime = DateTime.Now;
                    this._lastLoggedPercentage = e.ProgressPercentage;

                    //--set Form data
                    RaiseProgressChanged(_currentScheduledTask, newPhase, e.ProgressPercentage);




                }
                else
                {
                    if (updateLog) LogMessage(eventMsg);
                }
            }
            catch (Exception ex)
            {
                // Progress errors are logged, never thrown back into the executor's Run.
                LogMessage("Error in executor_OnProgress: " + ex.Message);
                LogMessage(ex.StackTrace);
                this.LogMemory();
            }            
        }

        public void Stop()
        {
            // The parameterless form stops the running executor at once.
            this.Stop(true);
        }
        //stopujeme bud po ukoncem tasku - signal na konec, pripadne okamzite
        public void Stop(bool StopNow)
        {
            // With StopNow false only the flag is set, so the current task finishes and the loop
            // exits at its next isStopping check.
            lock (this)
            {
                //-- be sure all external process are stopped birefore restart
                if (this._currentTaskExecutor != null && StopNow)
                {
                    this._currentTaskExecutor.Stop();
                }
                this._stopping = true;
            }
        }
        private string GetParam(string paramName)
        {
            return "";
        }
        /// <summary>
        /// GetParam returns "", and TryParse of "" fails, so defValue is the result.
        /// </summary>
        private int GetIntParam(string paramName, int defValue)
        {
            string paramValue = GetParam(paramName);
            int result;
            if (paramValue == null)
            {
                return defValue;
            }
            else if (Int32.TryParse(paramValue, out result))
            {
                return result;
            }
            return defValue;
        }

        

        /// <summary>
        /// Any result without a case maps to TASKFAILED.
        /// </summary>
        private ExitCode getExitCodeByResult(TaskRunResultEnum result)
        {
            // Each known result maps to its ExitCode; for example, FINISHEDWITHERROR gives
            // FINISHEDWITHERRORS, which is 1.
            switch (result)
            {
                case TaskRunResultEnum.FAILED: return ExitCode.TASKFAILED;
                case TaskRunResultEnum.CANCELLED: return ExitCode.CANCELLED;
                case TaskRunResultEnum.FINISHEDWITHERROR: return ExitCode.FINISHEDWITHERRORS;
                case TaskRunResultEnum.SUCCESS: return ExitCode.SUCCESS;
                default: return ExitCode.TASKFAILED;
            }
        }

        /// <summary>
        /// Returns false only when the task is due but the lock is held by another machine, which
        /// ends the current pass. Disabled tasks, tasks not yet due, and tasks that ran all return
        /// true.
        /// </summary>
        public bool CheckTaskToRun(ScheduledTask scheduledTask, ref bool bRunTaskCalled)
        {
            if (scheduledTask.TaskTiming == null || !scheduledTask.TaskTiming.Enabled) return true;

            if (scheduledTask.isTimeToRun())
            {
                bool result=this.TryLockForOtherServices(scheduledTask);
                if (result)
                {
                    try
                    {
                        // Set before running, so a run that throws still counts for the memory
                        // check and the list reload.
                        bRunTaskCalled = true;
                        this.RunTask(scheduledTask);                        
                    }
                    finally
                    {
                        // The lock is released even when RunTask throws.
                        this.UnlockForOtherServices();
                    }
                }
                else return false;

            }

            return true;
        }

        /// <summary>
        /// True when the time is more than an hour old; for example, an echo at 09:00 checked at
        /// 10:01.
        /// </summary>
        private bool isOutOfDate(DateTime dateToCompare)
        {
            return dateToCompare.AddHours(1) < DateTime.Now;
        }

        /// <summary>
        /// Tries to insert lock row 1 naming this machine. If the save fails, the row is assumed to
        /// exist and is read back. A row naming this machine is refreshed and kept. A row whose
        /// echo is more than an hour old is deleted, its task is cancelled, and the insert is
        /// retried. Any other case, or any error, returns false.
        /// </summary>
        private bool TryLockForOtherServices(ScheduledTask scheduledTask)
        {

            this._TaskLock = new TaskLock(this._BusinessCore);
            this._TaskLock.RunOnPC = Environment.MachineName;
            this._TaskLock.ServiceEcho = this._TaskLock.Created = DateTime.Now;
            this._TaskLock.IDScheduledTask = scheduledTask.IDScheduledTask;

            // The fixed id makes the row a single lock shared by every service on this database.
            this._TaskLock.IDTaskLock = 1;
            
            try
            {
                this._TaskLock.Save();
            }
            catch (Exception)
            {
                try
                {
                    this._TaskLock = new TaskLock(this._BusinessCore, 1);

                    //--vyjimka
                    if (this._TaskLock.RunOnPC == Environment.MachineName)
                    {
                        this._TaskLock.ServiceEcho = DateTime.Now;
                        this._TaskLock.Save();
                        return true;
                    }

                    //-------------
                    if (this.isOutOfDate(this._TaskLock.ServiceEcho))
                    {
                        try
                        {
                            this._TaskLock.SignedAsDeleted(true);
                            _TaskLock.ScheduledTask.setAsFinished("Zruseno z pocitace " + Environment.MachineName, TaskRunResultEnum.CANCELLED, String.Empty);
                            this._TaskLock.Save();
                            // The retry repeats the insert. If it fails again and the new row is
                            // fresh, the retry returns false.
                            return this.TryLockForOtherServices(scheduledTask);
                        }
                        catch
                        {
                            return false;
                        }
                    }
                }
                catch (Exception) 
                {
                    return false;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Marks the row deleted and saves it. _TaskLock is cleared whether or not the save worked,
        /// and the method returns false when there was no lock or the save failed.
        /// </summary>
        private bool UnlockForOtherServices()
        {
            if (this._TaskLock == null) return false;
                       
            this._TaskLock.SignedAsDeleted(true);
            try
            {
                this._TaskLock.Save();
            }
            catch (Exception)
            {
                this._TaskLock = null;
                return false;
            }
            this._TaskLock = null;
            return true;
        }

        /// <summary>
        /// Reloads the tasks and checks each one in collection order. It returns false when a due
        /// task could not be locked, and stops early without error when Stop was requested.
        /// </summary>
        public bool CheckTasksToRun(out bool bRunTaskCalled)
        {
            bRunTaskCalled =false;
            this._BusinessCore.Cache.ClearCache();
            this._ScheduledTaskCollection.Refresh();


            if (this._ScheduledTaskCollection.Count > 0)
            {              

                for (int i = 0; i < this._ScheduledTaskCollection.Count; i++)
                {
                    // Checked before each task, so Stop takes effect between tasks and never
                    // inside a run.
                    if (this.isStopping()) break;

                    //-- only change planned attribute
                    ScheduledTask scheduledTask = (ScheduledTask)this._ScheduledTaskCollection[i];

                    if (!this.CheckTaskToRun(scheduledTask, ref bRunTaskCalled)) return false;
                }


            }

            return true;
        }

        /// <summary>
        /// Writes an event row through BusinessCore. If the save fails, both the error and the
        /// entry's text go to OnLog instead.
        /// </summary>
        private void logEvent(EventTypeEnum eventType, string message)
        {
            try
            {
            ScheduledTaskLog taskLog = new ScheduledTaskLog(this._BusinessCore);
            taskLog.EventType = eventType;
            taskLog.Message = message;
            taskLog.Save();
            }
            catch (Exception ex)
            {
                string debugMessage = "Failed saving log entry: " + ex.Message;
                LogMessage(debugMessage);
                LogMessage("Entry: " + message);
            }

        }


        /// <summary>
        /// Looks up "SchedulerService.&lt;key&gt;" in the "ScheduledTasks" section. It returns the
        /// default text when there is no language manager or no translation.
        /// </summary>
        private string getText(string key, string def)
        {
            if (_LanguageManager != null)
            {
                string msg = _LanguageManager.GetString("ScheduledTasks", "SchedulerService." + key);
                if (String.IsNullOrEmpty(msg)) return def;
                else return msg;
            }
            else return def;
        }
    }
}
