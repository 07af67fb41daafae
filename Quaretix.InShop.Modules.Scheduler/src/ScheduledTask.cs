/*
 * Represents one scheduled task row that links a TaskBase, holding the task settings, to a
 * TaskTiming, holding the schedule, and records each execution as a ScheduledTaskRun.
 * setAsExecuting creates and saves a run and points LastRun at it. setAsFinished then writes the
 * outcome into that same run, so it must follow setAsExecuting. After that, it moves
 * TaskTiming.BaseDateTime past the current time. The next due time comes from TimingType and
 * PeriodUnit, with DateTime.MaxValue used as the "never" value. Statistics are built by querying
 * the run rows that started inside a time window.
 */
using System;

using Quaretix.InShop.Designer.Modules.Scheduler;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.Modules.Scheduler
{
	public class ScheduledTask: BaseBusinessObject
	{
		#region private data

		/// <summary>
		/// Holds the row values; the Attributes override hands this same instance to the base
		/// class, so the base class and the typed properties share one store.
		/// </summary>
		private ScheduledTaskAttributes _Attributes = new ScheduledTaskAttributes();
		/// <summary>
		/// Cached related objects, filled on first read by the TaskBase, TaskTiming and LastRun
		/// getters through GetPropertyValue, keyed by the matching ID attribute.
		/// </summary>
		private TaskBase _TaskBase = null;
		private TaskTiming _TaskTiming = null;
		private ScheduledTaskRun _LastRun = null;
		public ScheduledTaskRunCollection _Runs = null;
		
		protected override BaseAttributes Attributes
		{
			get { return _Attributes ; }
		}
		
		protected override void CreateAttributes()
		{
			if(_Attributes == null)	_Attributes = new ScheduledTaskAttributes();
		}
		
		#endregion //private data 

		public ScheduledTask(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey)
		{
			Settings = new ScheduledTaskSettings();
			// Every constructor builds and reloads its own ScheduledTaskSettings, so Settings is
			// set once construction ends.
			Settings.Reload();
		}
		
		public ScheduledTask(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property)
		{
			Settings = new ScheduledTaskSettings();
			Settings.Reload();
		}

		/// <summary>
		/// The base ctor, both _Attributes and _BusinessCore are valid when ctor is called
		/// </summary>
		/// <param name="inBusinessCore"></param>
		public ScheduledTask(BusinessCore inBusinessCore) : base(inBusinessCore)
		{
			// Only this constructor creates a new TaskBase and copies its IDTaskBase into the row,
			// so a new ScheduledTask starts out linked to a new TaskBase.
			_TaskBase = new TaskBase(inBusinessCore);
			_Attributes.IDTaskBase = SetAttrribute(_Attributes.IDTaskBase, _TaskBase.IDTaskBase);
			Settings = new ScheduledTaskSettings();
			Settings.Reload();
		}
		
		/// <summary>
		/// Saves the timing and the task base before this row. Any exception from the three saves
		/// is passed on to the caller.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			try {
				if(_TaskTiming != null) _TaskTiming.Save(CheckVersion);
				if(_TaskBase != null) _TaskBase.Save(CheckVersion);			
				base.SaveAttrs(CheckVersion);
			}
			catch (Exception) {
				throw;
			}
		} 
		
		#region provide configuration

		private ScheduledTaskSettings _settings;
		public ScheduledTaskSettings Settings
		{
			get { return _settings; }
			set { _settings = value; }
		}
		#endregion

		#region Attributes

		public int IDScheduledTask
		{
			get
			{
				CheckAttributes("IDScheduledTask");
				return _Attributes.IDScheduledTask;
			}
			set
			{
				_Attributes.IDScheduledTask = SetAttrribute(_Attributes.IDScheduledTask, value);
			}
		}

		public int IDTaskBase
		{
			get
			{
				CheckAttributes("IDTaskBase");
				return _Attributes.IDTaskBase;
			}
			set
			{
				_Attributes.IDTaskBase = SetAttrribute(_Attributes.IDTaskBase, value);
			}
		}

		public int IDTaskTiming
		{
			get
			{
				CheckAttributes("IDTaskTiming");
				return _Attributes.IDTaskTiming;
			}
			set
			{
				_Attributes.IDTaskTiming = SetAttrribute(_Attributes.IDTaskTiming, value);
			}
		}

		public string RunOnPC
		{
			get
			{
				CheckAttributes("RunOnPC");
				return _Attributes.RunOnPC;
			}
			set
			{
				_Attributes.RunOnPC = SetAttrribute(_Attributes.RunOnPC, value);
			}
		}

		public string Name
		{
			get
			{
				CheckAttributes("Name");
				return _Attributes.Name;
			}
			set
			{
				_Attributes.Name = SetAttrribute(_Attributes.Name, value);
			}
		}

		public bool SendEmail
		{
			get
			{
				CheckAttributes("SendEmail");
				return _Attributes.SendEmail;
			}
			set
			{
				_Attributes.SendEmail = SetAttrribute(_Attributes.SendEmail, value);
			}
		}

		public int LastRunID
		{
			get
			{
				CheckAttributes("LastRunID");
				return _Attributes.LastRunID;
			}
			set
			{
				_Attributes.LastRunID = SetAttrribute(_Attributes.LastRunID, value);
			}
		}
		#endregion Attributes


		public TaskStateEnum TaskState
		{
			get
			{
                // The checks run in this order: no run is WAITING, and an unfinished run is
                // EXECUTING. Otherwise an enabled timing gives WAITING or WAITINGWITHERROR, and a
                // disabled timing gives FINISHED or FINISHEDWITHERROR. In both cases the error
                // variant is chosen when LastErrorCounter is above zero.
                if (LastRun == null)
                    return TaskStateEnum.WAITING;
				DateTime Finish = LastRun.Finish;
				// Finish still equal to DATETIME_NULL_VALUE means setAsFinished has not yet been
				// called for this run.
				bool unfinished = Finish == DBEngine.DATETIME_NULL_VALUE;
				if(unfinished)
					return TaskStateEnum.EXECUTING;
				
				
				bool timingEnabled = this.TaskTiming.Enabled;
				bool lastRunHasError = LastRun.LastErrorCounter > 0;
				if(timingEnabled)
				{
					if(lastRunHasError)
						return TaskStateEnum.WAITINGWITHERROR;
					
					return TaskStateEnum.WAITING;
				}
				
				if(lastRunHasError)
					return TaskStateEnum.FINISHEDWITHERROR;
				
				return TaskStateEnum.FINISHED;
			}
		}

		public TaskBase TaskBase
		{
			get
			{
				// The loaded object is written back into _TaskBase, so later reads reuse it
				// instead of loading again.
				return _TaskBase = (TaskBase) GetPropertyValue("TaskBase", _TaskBase, IDTaskBase);
			}
			set
			{
				// Assigning null stores INT_NULL_VALUE in IDTaskBase; otherwise the assigned
				// object's key is stored, keeping the ID attribute and the cached object in step.
				_TaskBase = (TaskBase) SetProperty(_TaskBase, value, ref _Attributes.IDTaskBase, (value != null ? value.IDTaskBase : DBEngine.INT_NULL_VALUE));
			}
		}


		public TaskTiming TaskTiming
		{
			get
			{
				return _TaskTiming = (TaskTiming) GetPropertyValue("TaskTiming", _TaskTiming, IDTaskTiming);
			}
			set
			{
				_TaskTiming = (TaskTiming) SetProperty(_TaskTiming, value, ref _Attributes.IDTaskTiming, (value != null ? value.IDTaskTiming : DBEngine.INT_NULL_VALUE));
			}
		}
		
		
		private void setNextRun()
		{
			try
			{
				// Disabling a once-only task first makes nextRun return DateTime.MaxValue, so the
				// loop below sets BaseDateTime to MaxValue and the task is never due again.
				if(this.TaskTiming.TimingType == TimingTypeEnum.OnceOnly)
				{
					this.TaskTiming.Enabled = false;
				}
				// Advances BaseDateTime one schedule step at a time until it lies in the future;
				// e.g. base 08:00, hourly, now 10:30 gives 09:00, then 10:00, then 11:00, which
				// breaks the loop. The loop ends at once when nextRun is not later than
				// BaseDateTime.
				while (this.TaskTiming.BaseDateTime < nextRun())
				{
					this.TaskTiming.BaseDateTime = nextRun();
					if(this.TaskTiming.BaseDateTime > System.DateTime.Now) break;
				}
				// The timing is saved here directly; any exception from the loop or the save is
				// caught and ignored, so setAsFinished still goes on to save this row.
				this.TaskTiming.Save();
			}
			catch (System.Exception)
			{
			}
		}
		
		public void setAsExecuting()
		{
			ScheduledTaskRun run = new ScheduledTaskRun(_BusinessCore);
			run.IDScheduledTask = this.IDScheduledTask;
			run.LastErrorCounter = 0;
			run.PC_Name = System.Environment.MachineName;
			// Run and PhaseChange get the same timestamp; Run is the value that LastRunTime,
			// NextPlannedTime and the statistics read.
			run.PhaseChange = run.Run = System.DateTime.Now;
			// The run is saved before it becomes LastRun, whose setter copies the run's
			// IDScheduledTaskRun into LastRunID.
			run.Save();
			
			run.logEvent(EventTypeEnum.TaskRun, "Start task " + this.Name + " from " + System.Environment.MachineName);
			LastRun = run;
			// Saving this row persists the new LastRunID. Finish is not assigned here, and
			// TaskState reports EXECUTING while it still equals DATETIME_NULL_VALUE.
			this.Save();
		}
		
		public void setAsFinished(string lastErrorMsg, TaskRunResultEnum runResult, string resultContext)
		{
			// Requires LastRun to be set, normally by setAsExecuting; Finish and PhaseChange share
			// one timestamp.
			LastRun.Finish = LastRun.PhaseChange = System.DateTime.Now;
			LastRun.ResultContext = resultContext;
			LastRun.TaskResult = runResult;
			LastRun.LastErrorDesc = lastErrorMsg;
			if(runResult != TaskRunResultEnum.SUCCESS)
				LastRun.LastErrorCounter++;
			LastRun.Save();
			
			if(runResult != TaskRunResultEnum.SUCCESS)
				LastRun.logEvent(EventTypeEnum.TaskRun, "Task " + Name + " is finished with error \"" + lastErrorMsg + "\"");
			else
				LastRun.logEvent(EventTypeEnum.TaskRun, "Task " + Name + " is finished");
				
			// Rescheduling happens only once the planned base time has passed, so a task finished
			// before its planned time keeps that time.
			if(this.TaskTiming != null && this.TaskTiming.BaseDateTime < System.DateTime.Now)
				setNextRun();
			this.Save();
		}
		#region nextRun
		/// <summary>
		/// Adds one Period in PeriodUnit to BaseDateTime and returns DateTime.MaxValue for any
		/// other unit.
		/// </summary>
		private DateTime nextRunAfterPeriod()
		{
			DateTime dt = DateTime.MaxValue;
			switch(this.TaskTiming.PeriodUnit)
			{
				case PeriodUnitEnum.Day:
					dt = this.TaskTiming.BaseDateTime.AddDays(this.TaskTiming.Period);
					return dt;
				case PeriodUnitEnum.Hour:
					dt = this.TaskTiming.BaseDateTime.AddHours(this.TaskTiming.Period);
					return dt;
				case PeriodUnitEnum.Minute:
					dt = this.TaskTiming.BaseDateTime.AddMinutes(this.TaskTiming.Period);
					return dt;
				case PeriodUnitEnum.Month :
					dt = this.TaskTiming.BaseDateTime.AddMonths(this.TaskTiming.Period);
					return dt;
			}
			
			//ostatni varianty
			return DateTime.MaxValue;
		}
		
		/// <summary>
		/// Steps forward from BaseDateTime by Period hours or minutes, taking another step for each
		/// candidate that IsInRestrictedTime rejects. The first candidate it accepts is returned.
		/// </summary>
		private DateTime nextRunMinuteOrHour()
		{
			DateTime dt = this.TaskTiming.BaseDateTime;
			do
			{
				switch(this.TaskTiming.PeriodUnit)
				{
					case PeriodUnitEnum.Hour :
						dt = dt.AddHours(this.TaskTiming.Period);
						break;
					case PeriodUnitEnum.Minute :
						dt = dt.AddMinutes(this.TaskTiming.Period);
						break;
					default :
						return DateTime.MaxValue;
				}
				// A candidate more than three days after BaseDateTime gives up with
				// DateTime.MaxValue, which also bounds the loop when every step lands in
				// restricted time.
				if(dt > this.TaskTiming.BaseDateTime.AddDays(3)) //out of reasonable scope;
				{
					return DateTime.MaxValue;
				}
			} while (this.TaskTiming.RestrictedTime.IsInRestrictedTime(dt));
			return dt;
		}
		
		private DateTime nextRunPeriodic()
		{
			// Only minute and hour periods honour RestrictedTime; day and month periods add one
			// Period to BaseDateTime directly, e.g. base 1 March with Period 2 months gives 1 May.
			switch(this.TaskTiming.PeriodUnit)
			{
				case PeriodUnitEnum.Minute :
				case PeriodUnitEnum.Hour :
					return nextRunMinuteOrHour();
				case PeriodUnitEnum.Day :
					return this.TaskTiming.BaseDateTime.AddDays(this.TaskTiming.Period);
				case PeriodUnitEnum.Month :
					return this.TaskTiming.BaseDateTime.AddMonths(this.TaskTiming.Period);
				default:
					return DateTime.MaxValue;
				
			}
		}
		
		private DateTime nextInDays()
		{
			DateTime dt = this.TaskTiming.BaseDateTime;
			if(this.TaskTiming.Period > 1)
				dt = dt.AddDays(7 * (this.TaskTiming.Period - 1));

			dt = this.TaskTiming.BaseDateTime.AddDays(1);
			int daysAdded = 1; //protectioan from infinite loop
			// Scans from the day after BaseDateTime, keeping its time of day, for a weekday that
			// getDay allows; e.g. base Friday with only Monday enabled tries Saturday, Sunday,
			// then returns Monday.
			while(!this.TaskTiming.getDay((int)dt.DayOfWeek) && daysAdded <= 7 )
			{
				dt = dt.AddDays(1);
				daysAdded ++;
			}
			// More than seven days tried means no weekday is enabled, which is reported as
			// DateTime.MaxValue.
			if(daysAdded > 7)
				return DateTime.MaxValue;
			
			return dt;	
			
		}
		
		
		public DateTime nextRun()
		{
			// && binds tighter than ||, so this returns MaxValue when timing is disabled, or when
			// RunOnPC names a machine other than this one; an empty RunOnPC lets any machine run
			// it.
			if(!this.TaskTiming.Enabled || RunOnPC != string.Empty && RunOnPC != Environment.MachineName)
				return DateTime.MaxValue;
			
			switch(this.TaskTiming.TimingType)
			{
				case TimingTypeEnum.Repeat:
					return nextRunPeriodic();
				case TimingTypeEnum.OnceOnly:
					// Once-only returns BaseDateTime unchanged, so the task is due as soon as the
					// clock reaches it.
					return this.TaskTiming.BaseDateTime;
				case TimingTypeEnum.OnceInDays :
					return nextInDays();
			}
			
			//ostatni varianty
			return DateTime.MaxValue;
		}
		#endregion //nextRun

		
		public bool isTimeToRun()
		{
			return isTimeToRun(System.DateTime.Now);
		}
		
		public bool isTimeToRun(DateTime datetimeToCheck)
		{
			// A task whose next time is DateTime.MaxValue never reports due for any earlier time.
			DateTime dtNext = this.NextPlannedTime;	
			return (datetimeToCheck >= dtNext); 
		}
		
		public bool isInEnabledDays(DateTime datetimeToCheck)
		{
			// DayOfWeek gives Sunday as 0 through Saturday as 6, and that number is the index
			// passed to getDay.
			return this.TaskTiming.getDay((int)datetimeToCheck.DayOfWeek);
		}
		
		public ScheduledTaskRun LastRun
		{
			get
			{
                try
                {
                    // Any failure while loading the run is turned into null, which TaskState reads
                    // as WAITING and LastRunTime as DateTime.MinValue.
                    return _LastRun = (ScheduledTaskRun)GetPropertyValue("LastRun", _LastRun, LastRunID);
                }
                catch
                {
                    return null;
                }
			}
			set
			{
				_LastRun = (ScheduledTaskRun) SetProperty(_LastRun, value, ref _Attributes.LastRunID, (value != null ? value.IDScheduledTaskRun : DBEngine.INT_NULL_VALUE));
			}
		}

		public DateTime NextPlannedTime
		{
			get
			{
				if(this.TaskTiming == null)
					return DateTime.MaxValue;
				//vracej TaskTiming.BaseDateTime, tj. puvodne nastavene, pokud se dosud nikdy nespustila uloha a zaroven TaskTiming je pozdeji
				if(LastRunTime.CompareTo(this.TaskTiming.BaseDateTime) < 0)
					return this.TaskTiming.BaseDateTime;
				// Once a run exists at or after BaseDateTime, the schedule rules in nextRun decide
				// the time.
				return nextRun(); 
			}
		}
		
		public DateTime LastRunTime
		{
			get
			{
                // DateTime.MinValue for a task that has never run makes any BaseDateTime compare
                // later in NextPlannedTime.
                if (LastRun == null) return DateTime.MinValue;
				return LastRun.Run;
			}
		}

		
		public TaskResult LastResult
		{
			get
			{
				// A new snapshot is built on every read, so each read reflects the current
				// LastRun.
				return new TaskResult(this);
			}
		}
		
		
		public string TaskIdent
		{
			get
			{
				// Reads and writes go through the TaskBase property, which loads the linked task
				// base if it is not cached.
				return this.TaskBase.TaskIdent;
			}
			set
			{
				this.TaskBase.TaskIdent = value;
			}
		}


		


		public ScheduledTaskRunCollection Runs
		{
			get
			{
				// Created once on first read and kept in _Runs for later reads.
				if(_Runs == null)
				{
				  _Runs = new ScheduledTaskRunCollection(_BusinessCore, "ScheduledTaskRuns", this);
				}
				return _Runs;
			}
		}
		
		public AggregatedTaskRunResults getResultsForLastDays(int daysCount)
		{
			TimeInterval ti = new TimeInterval(); 
			ti.To = DateTime.Now;
			// E.g. daysCount 7 covers the seven days up to this moment.
			ti.From = ti.To.AddDays( - daysCount);
			
			return getResultsForPeriod(ti);
		}
		
		public AggregatedTaskRunResults getResultsForPeriod(TimeInterval period)
		{
			AggregatedTaskRunResults results = new AggregatedTaskRunResults();
			// A separate collection is filtered here, so the filters never touch the cached Runs
			// collection.
			ScheduledTaskRunCollection runs = new ScheduledTaskRunCollection(_BusinessCore, "ScheduledTaskRuns", this);
			Quaretix.InShop.BusinessLayer.BusinessConfig.ConstraintDef constraint = _BusinessCore.Config.GetConstraint("TaskRunStart");
			
			// Two filters on the TaskRunStart constraint bound the run start from both sides, with
			// both bounds inclusive.
			Quaretix.InShop.BusinessLayer.DynSql.WhereFilterValue ft = runs.ViewFilter.FilterRoot.AddFilterValue(constraint);
			ft.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.HIGHEREQUAL;
			ft.Value = period.From;
			ft = runs.ViewFilter.FilterRoot.AddFilterValue(constraint);
			ft.CompareOperator = Quaretix.InShop.BusinessLayer.DynSql.EnumCompareOperator.LESSEQUAL;
			ft.Value = period.To;
			
			ScheduledTaskRunCollection tasksRunView = runs.GetView() as ScheduledTaskRunCollection;
			results.RunCount = tasksRunView.Count;
			DateTime lastRun = DateTime.MinValue;
			TaskRunResultEnum lastResult = TaskRunResultEnum.UNKNOWN;
			for(int i = 0; i < tasksRunView.Count; i++)
			{
				ScheduledTaskRun run = tasksRunView[i];
				// With >=, when runs share a start time the one later in the view wins as the last
				// run.
				if(run.Run >= lastRun)
				{
					lastRun = run.Run;	
					lastResult = run.TaskResult;
				}
				// Results other than the four listed, such as UNKNOWN, count only toward RunCount.
				switch(run.TaskResult)
				{
					case TaskRunResultEnum.SUCCESS:
						results.SuccessCount ++;
						break;
					case TaskRunResultEnum.MISCONFIGURED:
						results.MisconfiguredCount ++;
						break;
					case TaskRunResultEnum.FAILED:
						results.FailedCount ++;
						break;
					case TaskRunResultEnum.FINISHEDWITHERROR:
						results.WithErrorsCount ++;
						break;
				}
				
				// Every non-success result, including those not counted in the switch, can become
				// the last error.
				if(run.TaskResult != TaskRunResultEnum.SUCCESS)
				{
					if(run.Run >= results.LastErrorTime)
					{
						results.LastErrorTime = run.Run ;
						results.LastErrorMessage = run.LastErrorDesc;
					}
				}
				else
				{
					if(run.Run >= results.LastSuccess)
					{
						results.LastSuccess = run.Run;
					}
				}
			}
			results.LastRun = lastRun;
			results.LastResult = lastResult;
			return results;
		}

	}
}
