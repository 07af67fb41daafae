/*
 * Persistent record of one run of a scheduled task. ScheduledTaskRunAttributes holds the raw
 * column values with "unset" sentinels. ScheduledTaskRun wraps them in properties that call
 * CheckAttributes before reading and SetAttrribute when writing. Duration is derived from Run,
 * Finish and PhaseChange rather than stored. logEvent saves a ScheduledTaskLog row linked to this
 * run's key, Logs lazily builds the log collection owned by this run, and ScheduledTask resolves
 * the parent task from IDScheduledTask.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Scheduler;

namespace Quaretix.InShop.Modules.Scheduler
{
    /// <summary>
    /// The primary key methods map to IDScheduledTaskRun. int.MinValue, string.Empty and
    /// DBEngine.DATETIME_NULL_VALUE serve as the "not set" values for the fields.
    /// </summary>
    public class ScheduledTaskRunAttributes : BaseAttributes
    {
        #region BaseAttribute implementation

        public override int GetPrimaryKey()
        {
            return IDScheduledTaskRun;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDScheduledTaskRun = Value;
        }

        #endregion

        #region Attributes

        public int IDScheduledTaskRun = int.MinValue;
        public int IDScheduledTask = int.MinValue;
        public string PC_Name = string.Empty;
        /// <summary>
        /// Run is stamped with the moment this attributes object is constructed, so a new run has a
        /// start time without being assigned one.
        /// </summary>
        public DateTime Run = DateTime.Now;
        public DateTime Finish = DBEngine.DATETIME_NULL_VALUE;
        /// <summary>
        /// The result is held as an int and cast to TaskRunResultEnum on every read. Until it is
        /// set, the cast returns int.MinValue as the enum value.
        /// </summary>
        public int TaskResult = int.MinValue;
        public string ResultContext = string.Empty;
        public int LastErrorCounter = int.MinValue;
        public string LastErrorDesc = string.Empty;
        public string Phase = string.Empty;
        public DateTime PhaseChange = DBEngine.DATETIME_NULL_VALUE;

        #endregion
    }

    public class ScheduledTaskRun : TaskBase
    {
        #region BaseBusinessObject implementation

        /// <summary>
        /// The attributes object is created eagerly, and CreateAttributes only rebuilds it if it
        /// has been set to null.
        /// </summary>
        private ScheduledTaskRunAttributes _Attributes = new ScheduledTaskRunAttributes();

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        protected override void CreateAttributes()
        {
            if (_Attributes == null)
            {
                _Attributes = new ScheduledTaskRunAttributes();
            }
        }

        #endregion

        #region Constructors

        public ScheduledTaskRun(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        public ScheduledTaskRun(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
        }

        public ScheduledTaskRun(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property)
        {
        }

        #endregion

        #region Task Properties

        public int IDScheduledTaskRun
        {
            get
            {
                CheckAttributes("IDScheduledTaskRun");
                return this._Attributes.IDScheduledTaskRun;
            }
            set
            {
                this._Attributes.IDScheduledTaskRun = SetAttrribute(this._Attributes.IDScheduledTaskRun, value);
            }
        }



        public int IDScheduledTask
        {
            get
            {
                CheckAttributes("IDScheduledTask");
                return this._Attributes.IDScheduledTask;
            }
            set
            {
                this._Attributes.IDScheduledTask = SetAttrribute(this._Attributes.IDScheduledTask, value);
            }
        }

        public string PC_Name
        {
            get
            {
                CheckAttributes("PC_Name");
                return this._Attributes.PC_Name;
            }
            set
            {
                this._Attributes.PC_Name = SetAttrribute(this._Attributes.PC_Name, value);
            }
        }

        public DateTime Run
        {
            get
            {
                CheckAttributes("Run");
                return this._Attributes.Run;
            }
            set
            {
                this._Attributes.Run = SetAttrribute(this._Attributes.Run, value);
            }
        }

        public DateTime Finish
        {
            get
            {
                CheckAttributes("Finish");
                return this._Attributes.Finish;
            }
            set
            {
                this._Attributes.Finish = SetAttrribute(this._Attributes.Finish, value);
            }
        }

        /// <summary>
        /// This value is computed on each read and has no setter. If Finish is later than
        /// DateTime.MinValue, the duration is Finish minus Run: Run 10:00 and Finish 10:05 gives 5
        /// minutes. Otherwise, if PhaseChange is after Run, it measures up to the last phase
        /// change: PhaseChange 10:02 gives 2 minutes. Failing both, it is the time elapsed until
        /// now.
        /// </summary>
        public TimeSpan Duration
        {
            get
            {
                if (Finish > DateTime.MinValue)
                    return Finish - Run;
                else if (PhaseChange > Run)
                {
                    return PhaseChange - Run;
                }
                else
                    return DateTime.Now - Run;
            }
        }

        public string ResultContext
        {
            get
            {
                CheckAttributes("ResultContext");
                return this._Attributes.ResultContext;
            }
            set
            {
                this._Attributes.ResultContext = SetAttrribute(this._Attributes.ResultContext, value);
            }
        }


        public int LastErrorCounter
        {
            get
            {
                CheckAttributes("LastErrorCounter");
                return this._Attributes.LastErrorCounter;
            }
            set
            {
                this._Attributes.LastErrorCounter = SetAttrribute(this._Attributes.LastErrorCounter, value);
            }
        }

        public string LastErrorDesc
        {
            get
            {
                CheckAttributes("LastErrorDesc");
                return this._Attributes.LastErrorDesc;
            }
            set
            {
                this._Attributes.LastErrorDesc = SetAttrribute(this._Attributes.LastErrorDesc, value);
            }
        }

        public string Phase
        {
            get
            {
                CheckAttributes("Phase");
                return this._Attributes.Phase;
            }
            set
            {
                this._Attributes.Phase = SetAttrribute(this._Attributes.Phase, value);
            }
        }

        public TaskRunResultEnum TaskResult
        {
            get
            {
                CheckAttributes("TaskResult");
                return (TaskRunResultEnum)this._Attributes.TaskResult;
            }
            set
            {
                // The enum is passed through SetAttrribute and the result is cast back to int for
                // storage, matching the cast in the getter.
                this._Attributes.TaskResult = (int)SetAttrribute(this._Attributes.TaskResult, value);
            }
        }


        public DateTime PhaseChange
        {
            get
            {
                CheckAttributes("PhaseChange");
                return this._Attributes.PhaseChange;
            }
            set
            {
                this._Attributes.PhaseChange = SetAttrribute(this._Attributes.PhaseChange, value);
            }
        }

        #endregion


        #region Business Properties

        private ScheduledTask _ScheduledTask = null;
        public ScheduledTask ScheduledTask
        {
            get
            {
                // The cached _ScheduledTask and the foreign key are handed to GetPropertyValue,
                // and whatever it returns is stored back into the cache field before being
                // returned.
                return _ScheduledTask = (ScheduledTask)GetPropertyValue("ScheduledTask", _ScheduledTask, IDScheduledTask);
            }
            set
            {
                // The cached object and IDScheduledTask are updated in one step through the ref
                // argument. Assigning null writes int.MinValue, the same "unset" value the
                // attributes start with.
                _ScheduledTask = (ScheduledTask)SetProperty( _ScheduledTask, value, ref _Attributes.IDScheduledTask, value != null ? value.IDScheduledTask : int.MinValue );
            }
        }

        #endregion

        /// <summary>
        /// The log row is created and saved immediately, keyed by this run's IDScheduledTaskRun.
        /// Calling this before the run has its key links the log to int.MinValue.
        /// </summary>
        public void logEvent(EventTypeEnum eventType, string message)
        {
            ScheduledTaskLog log = new ScheduledTaskLog(_BusinessCore);
            log.EventType = eventType;
            log.Message = message;
            log.IDScheduledTaskRun = this.IDScheduledTaskRun;
            log.Save();
        }

        private ScheduledTaskLogCollection _Logs = null;
        public ScheduledTaskLogCollection Logs
        {
            get
            {
                // The collection is built once under the name "ScheduledTaskRunLogs" with this run
                // as owner. After that, every access returns the same instance.
                if (_Logs == null)
                    _Logs = new ScheduledTaskLogCollection(_BusinessCore, "ScheduledTaskRunLogs", this);

                return _Logs;
            }
        }
    }
}
