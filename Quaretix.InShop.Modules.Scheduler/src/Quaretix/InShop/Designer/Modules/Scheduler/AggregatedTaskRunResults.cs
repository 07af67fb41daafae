/*
 * Summary counters for scheduled task runs, which can be merged and read back by property name.
 * The constructor zeroes every counter and sets every timestamp to DateTime.MinValue. Add then
 * folds another summary into this one. It sums the counts and keeps the most recent run, error and
 * success. GetValue lets callers read any public property through a name string.
 */
using System;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    /// <summary>
    /// Agregačná trieda pre "sumárny" výstup
    /// </summary>
    public class AggregatedTaskRunResults : IInShopItem
    {
        #region IInShopItem Members

        /// <summary>
        /// Uses reflection to find a public instance property, ignoring case, so "successcount"
        /// resolves to SuccessCount. Fields are not searched. An unknown name returns null, and
        /// value-type results come back boxed.
        /// </summary>
        public object GetValue(string Name)
        {
            object result;
            System.Reflection.PropertyInfo field = this.GetType().GetProperty( Name, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase );

            if (field != null)
            {
                result = field.GetValue( this, null );
            }
            else
                result = null;

            return result;
        }

        #endregion

        #region Attributes

        private int _SuccessCount;
        public int SuccessCount
        {
            get { return _SuccessCount; }
            set { _SuccessCount = value; }
        }


        private int _WithErrorsCount;
        public int WithErrorsCount
        {
            get { return _WithErrorsCount; }
            set { _WithErrorsCount = value; }
        }

        private int _FailedCount;
        public int FailedCount
        {
            get { return _FailedCount; }
            set { _FailedCount = value; }
        }

        private int _MisconfiguredCount;
        public int MisconfiguredCount
        {
            get { return _MisconfiguredCount; }
            set { _MisconfiguredCount = value; }
        }

        private int _RunCount;
        public int RunCount
        {
            get { return _RunCount; }
            set { _RunCount = value; }
        }

        /// <summary>
        /// Vrati posledny Cas Behu
        /// </summary>
        private DateTime _LastRun;
        public DateTime LastRun
        {
            get { return _LastRun; }
            set { _LastRun = value; }
        }

        /// <summary>
        /// Posledný rezultat behu
        /// </summary>
        private TaskRunResultEnum _LastResult;
        public TaskRunResultEnum LastResult
        {
            get { return _LastResult; }
            set { _LastResult = value; }
        }

        /// <summary>
        /// Posledna chybova hlaska
        /// </summary>
        private string _LastErrorMessage;
        public string LastErrorMessage
        {
            get { return _LastErrorMessage; }
            set { _LastErrorMessage = value; }
        }

        private DateTime _LastErrorTime;
        public DateTime LastErrorTime
        {
            get { return _LastErrorTime; }
            set { _LastErrorTime = value; }
        }

        private DateTime _LastSuccess;
        public DateTime LastSuccess
        {
            get { return _LastSuccess; }
            set { _LastSuccess = value; }
        }

        private int _TasksCount;
        public int TasksCount
        {
            get { return _TasksCount; }
            set { _TasksCount = value; }
        }

        #endregion


        /// <summary>
        /// DateTime.MinValue marks "never happened", so the first Add with any real timestamp
        /// replaces it. LastErrorMessage is not set here and stays null until an Add copies one in.
        /// </summary>
        public AggregatedTaskRunResults()
        {
            SuccessCount = 0;
            WithErrorsCount = 0;
            FailedCount = 0;
            MisconfiguredCount = 0;
            RunCount = 0;
            LastRun = DateTime.MinValue;
            LastResult = TaskRunResultEnum.SUCCESS;
            LastErrorTime = DateTime.MinValue;
            LastSuccess = DateTime.MinValue;
            TasksCount = 0;
        }


        /// <summary>
        /// The item is dereferenced at once, so it must not be null. Counts are simple sums. For
        /// example, SuccessCount 3 plus an item's 2 gives 5.
        /// </summary>
        public void Add(AggregatedTaskRunResults item)
        {
            SuccessCount += item.SuccessCount;
            WithErrorsCount += item.WithErrorsCount;
            FailedCount += item.FailedCount;
            MisconfiguredCount += item.MisconfiguredCount;
            RunCount += item.RunCount;
            // LastRun and LastResult are replaced together so the result always belongs to the
            // stored time. Because the test is >=, a tie goes to the item. For example, both at
            // 10:00 means the item's LastResult wins.
            if (item.LastRun >= LastRun)
            {
                LastRun = item.LastRun;
                LastResult = item.LastResult;
            }
            // The error message and error time are replaced as a pair, and a tie again takes the
            // item's values. This means a null message can overwrite an earlier one when both
            // times are MinValue.
            if (item.LastErrorTime >= LastErrorTime)
            {
                LastErrorMessage = item.LastErrorMessage;
                LastErrorTime = item.LastErrorTime;
            }
            // Only the timestamp is kept here, so the strict > makes no difference on ties.
            if (item.LastSuccess > LastSuccess)
                LastSuccess = item.LastSuccess;
            TasksCount += item.TasksCount;

        }
    }
}
