/*
 * TimeInterval tests whether a moment's time of day falls in a From–To window, ignoring the date
 * parts and allowing the window to wrap past midnight. TaskTimingAttributes holds the stored
 * columns for a task timing: period, unit, type, restricted window, weekday bits, base time,
 * enabled flag and time to live.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Designer.GUI;

namespace Quaretix.InShop.Modules.Scheduler
{
    public class TimeInterval
    {
        public DateTime From;
        public DateTime To;
        /// <summary>
        /// A bound counts as set only when it lies strictly between DateTime.MinValue and
        /// DateTime.MaxValue. The interval counts as set if either bound is.
        /// </summary>
        public bool IsSet
        {
            get { return IsSetFrom || IsSetTo; }
        }
        public bool IsSetFrom
        {
            get { return From > DateTime.MinValue && From < DateTime.MaxValue; }
        }
        public bool IsSetTo
        {
            get { return To > DateTime.MinValue && To < DateTime.MaxValue; }
        }

        /// <summary>
        /// From 22:00 with To 06:00 is over midnight because 22:00 is later than 06:00.
        /// </summary>
        public bool IsOverMidnight
        {
            get { return From.TimeOfDay > To.TimeOfDay; }
        }
        
        /// <summary>
        /// With neither bound set, this returns false. If only From is set, say 08:00, To keeps
        /// time of day 00:00, so the window counts as over midnight and every time at or after
        /// 08:00 matches.
        /// </summary>
        public bool IsInRestrictedTime(DateTime baseTime)
        {
            if (IsSet)
            {
                return getIsInInterval( baseTime );
            }

            return false;
        }

        /// <summary>
        /// Both ends are inclusive. For 08:00–17:00, 17:00 matches and 17:01 does not. For
        /// 22:00–06:00, 23:30 and 05:00 match but 12:00 does not.
        /// </summary>
        public bool getIsInInterval(  DateTime time )
        {
            if (!IsOverMidnight)
            {
                return
                       time.TimeOfDay.CompareTo(From.TimeOfDay) >= 0 &&
                       time.TimeOfDay.CompareTo(To.TimeOfDay) <= 0;
            }
            else
            {
                return            
                       time.TimeOfDay.CompareTo(From.TimeOfDay) >= 0 ||
                       time.TimeOfDay.CompareTo(To.TimeOfDay) <= 0;
            }
        }

        /// <summary>
        /// This shows short times only, while ToString shows full date and time. Both return " - "
        /// when no bound is set.
        /// </summary>
        public string getString()
        {
            return IsSet ? From.ToShortTimeString() + " - " + To.ToShortTimeString() : " - ";
        }
        public override string ToString()
        {
            return IsSet ? From.ToString() + " - " + To.ToString() :" - ";
        }
    }

    public class TaskTimingAttributes : BaseAttributes
    {
        #region BaseAttribute implementation

        public override int GetPrimaryKey()
        {
            return IDTaskTiming;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDTaskTiming = Value;
        }

        #endregion

        #region Attributes

        /// <summary>
        /// int.MinValue marks the key, period, unit and timing type as not yet set.
        /// </summary>
        public int IDTaskTiming = int.MinValue;

        public int Period = int.MinValue;

        public int PeriodUnit = int.MinValue;

        public int TimingType = int.MinValue;

        public DateTime RestrictedFrom = DBEngine.DATETIME_NULL_VALUE;

        public DateTime RestrictedTo = DBEngine.DATETIME_NULL_VALUE;

        /// <summary>
        /// bitovy kod vybranych dni v tyzdni...
        /// </summary>
        public int DaysInWeek = 0;

        /// <summary>
        /// This field has no initializer, so it starts at DateTime.MinValue, whereas the restricted
        /// bounds start at DBEngine.DATETIME_NULL_VALUE.
        /// </summary>
        public DateTime BaseDateTime;

        /// <summary>
        /// zapina a vypina tento tajming
        /// </summary>
        public bool Enabled = true;

        /// <summary>
        /// Cas uvedeny v sekundach...po uplynuti tohto casu sa uloha uz nebude spustat
        /// tajming bude nastaveny na nenabeny.
        /// </summary>
        public int TimeToLive = 60;

        #endregion

        public TaskTimingAttributes() : base()
        {
        }
        
    }
}
