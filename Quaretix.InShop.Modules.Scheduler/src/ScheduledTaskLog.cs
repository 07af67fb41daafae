/*
 * Models one scheduler log entry: ScheduledTaskLogAttributes holds the raw stored fields and the
 * primary key, and ScheduledTaskLog wraps it with typed properties that call CheckAttributes
 * before each read and route each write through SetAttrribute. EventType is kept as an int in the
 * attributes and cast to and from EventTypeEnum by the wrapper. The collection classes add no
 * members of their own; they only forward their constructors to BasicCollection.
 */
using System;

namespace Quaretix.InShop.Modules.Scheduler {
    public class ScheduledTaskLogAttributes : Quaretix.InShop.MicroCore.BaseAttributes {
        /// <summary>
        /// The ID fields and EventType start at int.MinValue, so an entry that was never loaded or
        /// assigned carries that value rather than zero.
        /// </summary>
        public int IDScheduledTaskLog = int.MinValue;
        public int IDScheduledTaskRun = int.MinValue;
        public int EventType = int.MinValue;
        public string Message = string.Empty;
        /// <summary>
        /// Created takes the local time at which the attributes object is constructed, unless a
        /// later assignment replaces it.
        /// </summary>
        public DateTime Created = DateTime.Now;

        /// <summary>
        /// The entry's primary key is IDScheduledTaskLog, so getting or setting the key reads or
        /// writes that same field.
        /// </summary>
        public override int GetPrimaryKey() {
            return IDScheduledTaskLog;
        }

        public override void SetPrimaryKey(int Value) {
            IDScheduledTaskLog = Value;
        }
    }

    /// <summary>
    /// Values map to the ints 0 to 3 in declaration order; these numbers are what the EventType
    /// attribute stores.
    /// </summary>
    public enum EventTypeEnum { 
        TaskRun, TaskDone, TaskError, ServiceInfo
    }

    public class ScheduledTaskLog : TaskBase {
        private ScheduledTaskLogAttributes _Attributes = new ScheduledTaskLogAttributes();

        protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes { get { return _Attributes; } }

        /// <summary>
        /// Rebuilds the attributes object only when it is null, leaving any values already held in
        /// place.
        /// </summary>
        protected override void CreateAttributes() {
            if (_Attributes == null)
                _Attributes = new ScheduledTaskLogAttributes();
        }

        #region Atributy objektu

        //------------------------------------------------------------------------
        public int IDScheduledTaskLog {
            get { CheckAttributes("IDScheduledTaskLog"); return _Attributes.IDScheduledTaskLog; }
            set {
                _Attributes.IDScheduledTaskLog = SetAttrribute(_Attributes.IDScheduledTaskLog, value);
            }
        }

        //------------------------------------------------------------------------
        public int IDScheduledTaskRun {
            get { CheckAttributes("IDScheduledTaskRun"); return _Attributes.IDScheduledTaskRun; }
            set {
                _Attributes.IDScheduledTaskRun = SetAttrribute(_Attributes.IDScheduledTaskRun, value);
            }
        }

        //------------------------------------------------------------------------
        public EventTypeEnum EventType {
            // Casts the stored int without a range check, so the unassigned int.MinValue comes
            // back as an EventTypeEnum value that matches no named member.
            get { CheckAttributes("EventType"); return (EventTypeEnum)_Attributes.EventType; }
            set {
                _Attributes.EventType = SetAttrribute(_Attributes.EventType, (int)value);
            }
        }

        //------------------------------------------------------------------------
        public string Message {
            get { CheckAttributes("Message"); return _Attributes.Message; }
            set {
                _Attributes.Message = SetAttrribute(_Attributes.Message, value);
            }
        }

        //------------------------------------------------------------------------
        public DateTime Created {
            get { CheckAttributes("Created"); return _Attributes.Created; }
            set {
                _Attributes.Created = SetAttrribute(_Attributes.Created, value);
            }
        }

        #endregion

        #region Konstruktory
        /// <summary>
        /// The three constructors pass straight to TaskBase: by primary key, empty, or from an
        /// ObjectData source and property name.
        /// </summary>
        public ScheduledTaskLog(Quaretix.InShop.BusinessLayer.BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        public ScheduledTaskLog(Quaretix.InShop.BusinessLayer.BusinessCore inBusinessCore) : base(inBusinessCore) { }
        public ScheduledTaskLog(Quaretix.InShop.BusinessLayer.BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
        #endregion

    }

    public class ScheduledTaskLogCollection : Quaretix.InShop.BusinessLayer.BasicCollection {
        public ScheduledTaskLogCollection(Quaretix.InShop.BusinessLayer.BusinessCore core, string Name, Quaretix.InShop.BusinessLayer.BaseBusinessObject Owner) : base(core, Name, Owner) { }

        public ScheduledTaskLogCollection(ScheduledTaskLogCollection parentCollection)
            : base(parentCollection) { }
    }

    /// <summary>
    /// Each subclass only forwards to ScheduledTaskLogCollection; this Run variant also has a copy
    /// constructor taking its own type, while the Finished and Runs variants accept only core, name
    /// and owner.
    /// </summary>
    public class ScheduledTaskRunLogCollection : ScheduledTaskLogCollection {
        public ScheduledTaskRunLogCollection(Quaretix.InShop.BusinessLayer.BusinessCore core, string Name, Quaretix.InShop.BusinessLayer.BaseBusinessObject Owner)
            : base(core, Name, Owner) { }

        public ScheduledTaskRunLogCollection(ScheduledTaskRunLogCollection parentCollection)
            : base(parentCollection) { }
    }

    public class ScheduledTaskFinishedLogCollection : ScheduledTaskLogCollection {
        public ScheduledTaskFinishedLogCollection(Quaretix.InShop.BusinessLayer.BusinessCore core, string Name, Quaretix.InShop.BusinessLayer.BaseBusinessObject Owner)
            : base(core, Name, Owner) { }
    }

    public class ScheduledTaskRunsLogCollection : ScheduledTaskLogCollection {
        public ScheduledTaskRunsLogCollection(Quaretix.InShop.BusinessLayer.BusinessCore core, string Name, Quaretix.InShop.BusinessLayer.BaseBusinessObject Owner)
            : base(core, Name, Owner) { }
    }
}
