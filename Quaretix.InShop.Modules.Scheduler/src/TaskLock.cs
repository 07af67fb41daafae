/*
 * Persistent lock record on a scheduled task. TaskLockAttributes holds the columns: lock key, task
 * key, the PC running the task, creation time, last service echo and the lock group. TaskLock
 * exposes them as typed properties that call CheckAttributes before each read and SetAttrribute on
 * each write. The owning task is resolved read-only from IDScheduledTask.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Modules.Scheduler
{
    /// <summary>
    /// zamok na tasku
    /// </summary>
    public class TaskLockAttributes : BaseAttributes
    {
        #region BaseAttribute implementation

        /// <summary>
        /// Minute (1) is the only member, and TaskLockGroup stores it as an int, starting at
        /// Minute.
        /// </summary>
        public enum TaskLockTypeEnum { Minute = 1 }

        public override int GetPrimaryKey()
        {
            return IDTaskLock;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDTaskLock = Value;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// int.MinValue marks both keys as not yet assigned.
        /// </summary>
        public int IDTaskLock = int.MinValue;

        public int IDTaskBase = int.MinValue;

        public string RunOnPC = string.Empty;

        /// <summary>
        /// Created and ServiceEcho start at DateTime.MinValue, unlike the
        /// DBEngine.DATETIME_NULL_VALUE defaults used for ScheduledTaskRun dates.
        /// </summary>
        public DateTime Created = DateTime.MinValue;

        public DateTime ServiceEcho = DateTime.MinValue;

        /// <summary>
        /// TypTaskLock
        /// použije sa Minute
        /// enum TaskLockTypeEnum
        /// </summary>
        public int TaskLockGroup = (int)TaskLockAttributes.TaskLockTypeEnum.Minute;

        #endregion

        public TaskLockAttributes() : base() { }

    }

    public class TaskLock : BaseBusinessObject
    {
        #region BaseBusinessObject implementation

        private TaskLockAttributes _Attributes = new TaskLockAttributes();

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        protected override void CreateAttributes()
        {
            if (_Attributes == null)
            {
                _Attributes = new TaskLockAttributes();
            }
        }

        #endregion

        #region Constructors

        public TaskLock(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        public TaskLock(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property)
        {
        }

        public TaskLock(BusinessCore inBusinessCore)
            : base(inBusinessCore) { }

        #endregion

        #region Task Properties

        /// <summary>
        /// The property is named IDScheduledTask but reads and writes the IDTaskBase attribute. The
        /// key passed to CheckAttributes is "IDTaskBase", the attribute name, not the property
        /// name.
        /// </summary>
        public int IDScheduledTask
        {
            get
            {
                CheckAttributes("IDTaskBase");
                return this._Attributes.IDTaskBase;
            }
            set
            {
                this._Attributes.IDTaskBase = SetAttrribute(this._Attributes.IDTaskBase, value);
            }
        }

        public int IDTaskLock
        {
            get
            {
                CheckAttributes("IDTaskLock");
                return this._Attributes.IDTaskLock;
            }
            set
            {
                this._Attributes.IDTaskLock = SetAttrribute(this._Attributes.IDTaskLock, value);
            }
        }


        public string RunOnPC
        {
            get
            {
                CheckAttributes("RunOnPC");
                return this._Attributes.RunOnPC;
            }
            set
            {
                this._Attributes.RunOnPC = SetAttrribute(this._Attributes.RunOnPC, value);
            }
        }


        public DateTime Created
        {
            get
            {
                CheckAttributes("Created");
                return this._Attributes.Created;
            }
            set
            {
                this._Attributes.Created = SetAttrribute(this._Attributes.Created, value);
            }
        }

        public DateTime ServiceEcho
        {
            get
            {
                CheckAttributes("ServiceEcho");
                return this._Attributes.ServiceEcho;
            }
            set
            {
                this._Attributes.ServiceEcho = SetAttrribute(this._Attributes.ServiceEcho, value);
            }
        }

        #endregion

        #region Business Properties

        private ScheduledTask _ScheduledTask = null;
        public ScheduledTask ScheduledTask
        {
            get
            {
                // This is resolved from IDScheduledTask through GetPropertyValue and cached in
                // _ScheduledTask. There is no setter, so the link can only be changed through
                // IDScheduledTask.
                return _ScheduledTask = (ScheduledTask)GetPropertyValue("ScheduledTask", _ScheduledTask, IDScheduledTask);
            }
        }

        #endregion
 
    }
}
