/*
 * Stores a scheduled task's timing rule (type, period and unit, base time, allowed time window,
 * weekdays, time to live and enabled flag) in a TaskTimingAttributes record and exposes it through
 * typed properties. Enum values are kept as ints and cast back on read. The weekday selection is
 * packed into one int bit mask and unpacked into a cached seven-entry BitArray. Two methods turn
 * the unit and the timing type into fixed Czech labels.
 */
using System;

namespace Quaretix.InShop.Modules.Scheduler {
    public enum TimingTypeEnum {
        Repeat, OnceOnly, OnceInDays
    }
    public enum PeriodUnitEnum {
        Minute, Hour, Day, Week, Month
    }


    public class TaskTiming : Quaretix.InShop.BusinessLayer.BaseBusinessObject {
        private TaskTimingAttributes _Attributes = new TaskTimingAttributes();
        /// <summary>
        /// Both cached objects are reused: every read of RestrictedTime or DaysInWeek overwrites
        /// and returns the same instance, so callers holding an earlier result see it change.
        /// </summary>
        private TimeInterval _RestrictedTime = new TimeInterval();
        private System.Collections.BitArray _DaysInWeek = new System.Collections.BitArray(7);

        protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes {
            get { return _Attributes; }
        }

        protected override void CreateAttributes() {
            if (_Attributes == null)
                _Attributes = new TaskTimingAttributes();
        }

        public TaskTiming(Quaretix.InShop.BusinessLayer.BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        public TaskTiming(Quaretix.InShop.BusinessLayer.BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
        public TaskTiming(Quaretix.InShop.BusinessLayer.BusinessCore inBusinessCore) : base(inBusinessCore) { }

        public int IDTaskTiming {
            get { CheckAttributes("IDTaskTiming"); return _Attributes.IDTaskTiming; }
            set {
                _Attributes.IDTaskTiming = SetAttrribute(_Attributes.IDTaskTiming, value);
            }
        }

        /// <summary>
        /// Reads and writes the same RestrictedFrom and RestrictedTo attributes as the two separate
        /// properties below.
        /// </summary>
        public TimeInterval RestrictedTime {
            get {
                CheckAttributes("RestrictedFrom");
                _RestrictedTime.From = _Attributes.RestrictedFrom;
                CheckAttributes("Restrictedto");
                _RestrictedTime.To = _Attributes.RestrictedTo;
                return _RestrictedTime;
            }
            set {
                // A null interval stores DateTime.MinValue in both bounds.
                _Attributes.RestrictedFrom = SetAttrribute(_Attributes.RestrictedFrom, value != null ? value.From : DateTime.MinValue);
                _Attributes.RestrictedTo = SetAttrribute(_Attributes.RestrictedTo, value != null ? value.To : DateTime.MinValue);
            }
        }

        public DateTime BaseDateTime {
            get { CheckAttributes("BaseDateTime"); return _Attributes.BaseDateTime; }
            set {
                _Attributes.BaseDateTime = SetAttrribute(_Attributes.BaseDateTime, value);
            }
        }

        public int Period {
            get { CheckAttributes("Period"); return _Attributes.Period; }
            set {
                _Attributes.Period = SetAttrribute(_Attributes.Period, value);
            }
        }

        public TimingTypeEnum TimingType {
            get { CheckAttributes("TimingType"); return (TimingTypeEnum)_Attributes.TimingType; }
            set {
                _Attributes.TimingType = SetAttrribute(_Attributes.TimingType, (int)value);
            }
        }

        public PeriodUnitEnum PeriodUnit {
            get { CheckAttributes("PeriodUnit"); return (PeriodUnitEnum)_Attributes.PeriodUnit; }
            set {
                _Attributes.PeriodUnit = SetAttrribute(_Attributes.PeriodUnit, (int)value);
            }
        }

        public bool Enabled {
            get { CheckAttributes("Enabled"); return _Attributes.Enabled; }
            set {
                _Attributes.Enabled = SetAttrribute(_Attributes.Enabled, value);
            }
        }

        public DateTime RestrictedFrom {
            get { CheckAttributes("RestrictedFrom"); return _Attributes.RestrictedFrom; }
            set {
                _Attributes.RestrictedFrom = SetAttrribute(_Attributes.RestrictedFrom, value);
            }
        }

        public DateTime RestrictedTo {
            get { CheckAttributes("RestrictedTo"); return _Attributes.RestrictedTo; }
            set {
                _Attributes.RestrictedTo = SetAttrribute(_Attributes.RestrictedTo, value);
            }
        }

        /// <summary>
        /// Bit i of the stored int is day i. Decoding 5 (binary 101): i=0, 5%2=1 so true, subtract
        /// 1 to get 4; i=1, 4%4=0 so false; i=2, 4%8=4 so true, leaving 0; days 0 and 2 are set,
        /// the rest false.
        /// </summary>
        private System.Collections.BitArray DaysInWeek {

            get {
                CheckAttributes("DaysInWeek");
                int daysEnc = _Attributes.DaysInWeek;

                int div = 2;
                int mod;

                for (int i = 0; i < _DaysInWeek.Length; i++) {
                    mod = daysEnc % div;
                    _DaysInWeek[i] = mod > 0;
                    // Removing the remainder clears the bits already read, so with the next,
                    // doubled divisor the remainder holds only the next bit.
                    daysEnc -= daysEnc % div;
                    div *= 2;
                }

                return _DaysInWeek;
            }
            // Encodes day i as 2 to the power i, the inverse of the getter: days 0 and 2 give
            // 1+4=5. The value must have at least seven entries, or the BitArray indexer throws
            // ArgumentOutOfRangeException.
            set {
                int enc = 0;
                int coef = 1;

                for (int i = 0; i < _DaysInWeek.Length; i++) {
                    if (value[i])
                        enc += coef;

                    coef *= 2;
                }

                _Attributes.DaysInWeek = SetAttrribute(_Attributes.DaysInWeek, enc);
            }
        }

        public void setDays(System.Collections.BitArray values) {
            DaysInWeek = values;
        }

        /// <summary>
        /// Refreshes the cached array from the stored mask, edits it, then writes the
        /// whole mask back.
        /// </summary>
        public void setDay(int index, bool value) {
            DaysInWeek[index] = value;
            DaysInWeek = _DaysInWeek;
        }

        /// <summary>
        /// Returns the cached array itself; changing it alters nothing in the attributes until it
        /// is passed back through setDays.
        /// </summary>
        public System.Collections.BitArray getDays() {
            return DaysInWeek;
        }

        /// <summary>
        /// Index must be 0 to 6, since the cached array has length 7.
        /// </summary>
        public bool getDay(int index) {
            return DaysInWeek[index];
        }

        public string periodToHumanString() {
            return periodToHumanString(false);
        }

        /// <summary>
        /// Units that match no enum member fall to the default branch and yield an empty string.
        /// </summary>
        public string periodToHumanString(bool plural) {
            switch (PeriodUnit) {
                case PeriodUnitEnum.Day:
                    return plural ? "Den" : "Dny";
                case PeriodUnitEnum.Hour:
                    return plural ? "Hodina" : "Hodiny";
                case PeriodUnitEnum.Minute:
                    return plural ? "Minuta" : "Minuty";
                case PeriodUnitEnum.Month:
                    return plural ? "Měsíc" : "Měsíce";
                case PeriodUnitEnum.Week:
                    return plural ? "Týden" : "Týdny";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps each timing type to a fixed label; a stored int that matches no member gives an
        /// empty string.
        /// </summary>
        public string typeToHumanString() {
            switch (TimingType) {
                case TimingTypeEnum.OnceInDays:
                    return "Jednou deně";
                case TimingTypeEnum.OnceOnly:
                    return "Pouze jednou";
                case TimingTypeEnum.Repeat:
                    return "V intervalu";
                default:
                    return string.Empty;
            }
        }
		
		 /// <summary>
		 /// TimeToLive is stored and returned as a raw int with no unit conversion here.
		 /// </summary>
		 public int TimeToLive{
            get { CheckAttributes("TimeToLive"); return _Attributes.TimeToLive; }
            set {
                _Attributes.TimeToLive = SetAttrribute(_Attributes.TimeToLive, value);
            }
        }

    }
}
