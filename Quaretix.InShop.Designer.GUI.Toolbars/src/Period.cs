/*
 * Represents a half-open time span from `from` up to but excluding `to`, and works out from those
 * two bounds whether it is a year, month, Monday-based week, day or custom span. The constructors
 * and static helpers build aligned spans from a year, month, week number or date, or relative to
 * today. NextPeriod and PrevPeriod step by the inferred kind. Because the kind is recomputed from
 * the bounds on each access, editing the public fields can change it, and a span only counts as
 * aligned when `from` is at midnight.
 */
using System;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class Period
    {
        public DateTime from;
        public DateTime to;

        public Period(DateTime from, DateTime to)
        {
            this.from = from;
            this.to = to;
        }

        /// <summary>
        /// Nastavi <param name="to"/> hodnotu do konce dne.
        /// </summary>
        public Period(DateTime from, DateTime to, bool expandTo)
        {
            this.from = from;
            // Adds a whole day and keeps the time of day, so a `to` at midnight on the 10th
            // becomes midnight on the 11th and the whole 10th falls before the exclusive end. A
            // `to` with a time of day stays off midnight.
            if(!expandTo)
                this.to = to; 
            else
                this.to = to.AddDays(1);
        }
        
        public Period(int Year, int Month)
        {
            this.from = new DateTime(Year, Month, 1);
            this.to = from.AddMonths(1);
        }

        /// <summary>
        /// Konstruktor podle typu
        /// </summary>
        /// <param name="WeekOrMonth">Týden nebo měsíc roku podle typu</param>
        public Period(int Year, int WeekOrMonth, PeriodTypeEnum type)
        {
            if (type == PeriodTypeEnum.Week)
            {
                DateTime newYearsDay = new DateTime(Year, 1, 1);
                // getWeekDay yields 1 for Monday up to 7 for Sunday, so subtracting (value - 1)
                // days lands on the Monday on or before 1 January. For example, if 1 January is a
                // Thursday (4), the first week starts three days earlier, in the previous
                // December.
                int firstWeekDay = getWeekDay(newYearsDay);

                DateTime FirstDayOfFirstWeek = newYearsDay.AddDays(1 - firstWeekDay);
                DateTime LastDayOfFirstWeek = FirstDayOfFirstWeek.AddDays(7);

                Period week = new Period(FirstDayOfFirstWeek, LastDayOfFirstWeek);

                // Week 1 is the week containing 1 January, and each step moves seven days, so week
                // n starts 7·(n−1) days later; values below 2 leave week 1.
                for (int i = 1; i < WeekOrMonth; i++)
                    week = week.NextPeriod;

                this.from = week.from;
                this.to = week.to;
            }
            else if (type == PeriodTypeEnum.Month)
            {
                // Here the second argument is the month number; values outside 1–12 make the
                // DateTime constructor throw.
                DateTime newYearsDay = new DateTime(Year, WeekOrMonth, 1);

                this.from = newYearsDay;
                this.to = newYearsDay.AddMonths(1);
            }
            else
            {
                // Only Week and Month are accepted here; Year, Day and Custom throw.
                throw new NotImplementedException();
            }
        }
        
        public Period(int Year)
        {
            this.from = new DateTime(Year, 1, 1);
            this.to = from.AddYears(1);
        }
        
        public Period(DateTime from, PeriodTypeEnum type)
        {
            // `from` is kept as given, not aligned, so a non-midnight or mid-month start yields a
            // span whose PeriodType is Custom; Custom itself gets a one-month length via getTo.
            this.from = from;
            this.to = getTo(from, type);
        }
        /// <summary>
        /// konstruktor, pokud vychazi z jineho obdobi
        /// </summary>
        public Period(Period source, PeriodTypeEnum periodType)
        {
            // When the source span covers today, the result is the current span of the requested
            // kind, ignoring where source lies; otherwise it is the span of that kind containing
            // source.from.
            if (source.Contains(DateTime.Today))
            {
                Period currentPeriod = getCurrentPeriod(periodType);
                this.from = currentPeriod.from;
                this.to = currentPeriod.to;
            }
            else
            {
                this.from = getFrom(source.from, periodType);
                this.to = getTo(this.from, periodType);
            }
        }
        private int getDaysCount()
        {
            // TimeSpan.Days truncates, so a span of 36 hours counts as 1 day.
            return (to - from).Days;
        }
        /// <summary>
        /// Two spans are equal when both bounds match; any non-Period argument falls back to
        /// object's reference comparison, which gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Period)
            {
                Period compare = obj as Period;
                return this.to == compare.to && this.from == compare.from;
            }
            else return base.Equals(obj);
        }
        /// <summary>
        /// Day spans print one date. Other kinds print `from` and the instant one minute before
        /// `to`, so a month ending at midnight on the 1st shows the last day of the month as its
        /// end.
        /// </summary>
        public override string ToString()
        {
            if (this.PeriodType == PeriodTypeEnum.Day)
                return this.from.ToShortDateString();
            else 
                return this.from.ToShortDateString() + " — " + this.to.AddMinutes(-1).ToShortDateString();
            //toDate můžeme zobrazit jako -1 minutu, protože za timeTo se i tato minuta již čte. Na spravnost to ovšem nemá vliv
        }
        /// <summary>
        /// Half-open: `from` itself is inside and `to` is not, so consecutive spans never share an
        /// instant.
        /// </summary>
        public bool Contains(DateTime dateTime)
        {
            return from <= dateTime && to > dateTime;
        }
        public PeriodTypeEnum PeriodType
        {
            get
            {
                return getPeriodType();
            }
        }
        public Period NextPeriod
        {
            get
            {
                return getNextPeriod();
            }
        }
        public Period PrevPeriod
        {
            get
            {
                return getPrevPeriod();
            }
        }
        /// <summary>
        /// Custom and any unlisted kind fall back to the current month.
        /// </summary>
        public static Period getCurrentPeriod(PeriodTypeEnum type)
        {
            DateTime start; 
            switch (type)
            {
                case PeriodTypeEnum.Year:
                    // Subtracting DayOfYear − 1 days lands on 1 January; for example, DayOfYear 45
                    // goes back 44 days.
                    start = DateTime.Today.AddDays(-DateTime.Today.DayOfYear + 1);
                    return new Period(start,start.AddYears(1));
                
                case PeriodTypeEnum.Week:
                    int firstDayOfWeek = getWeekDay(DateTime.Today);
                    start = DateTime.Today.AddDays(1 - firstDayOfWeek);
                    return new Period(start, start.AddDays(7));
                
                case PeriodTypeEnum.Day:
                    return new Period(DateTime.Today, DateTime.Today.AddDays(1));

                case PeriodTypeEnum.Custom:
                case PeriodTypeEnum.Month:
                default:
                    start = DateTime.Today.AddDays(-DateTime.Today.Day + 1);
                    return new Period(start, start.AddMonths(1));
            }
        }

        /// <summary>
        /// Returns the start of the span of the given kind that contains date, keeping date's time
        /// of day, so only a midnight input gives a start that getPeriodType will recognise. Day
        /// returns date unchanged, and Custom aligns like Month.
        /// </summary>
        public static DateTime getFrom(DateTime date, PeriodTypeEnum type)
        {
            switch (type)
            {
                case PeriodTypeEnum.Year:
                    return date.AddDays(-date.DayOfYear + 1);

                case PeriodTypeEnum.Week:
                    int firstDayOfWeek = getWeekDay(date);
                    return date.AddDays(1 - firstDayOfWeek);

                case PeriodTypeEnum.Day:
                    return date;

                case PeriodTypeEnum.Custom:
                case PeriodTypeEnum.Month:
                default:
                    return date.AddDays(-date.Day + 1);
            }
        }
        /// <summary>
        /// Adds one unit of the kind to start without aligning it; Custom is treated as a month.
        /// </summary>
        public static DateTime getTo(DateTime start, PeriodTypeEnum type)
        {
            switch (type)
            {
                case PeriodTypeEnum.Year:
                    return start.AddYears(1);

                case PeriodTypeEnum.Week:
                    return start.AddDays(7);

                case PeriodTypeEnum.Day:
                    return start.AddDays(1);

                case PeriodTypeEnum.Custom:
                case PeriodTypeEnum.Month:
                default:
                    return start.AddMonths(1);
            }
        }

        /// <summary>
        /// Converts the Sunday-first DayOfWeek (Sunday 0) to Monday 1 through Sunday 7: Sunday
        /// gives −1, which is replaced by 6, and then +1 gives 7.
        /// </summary>
        private static int getWeekDay(DateTime day)
        {
            int ret = ((int)day.DayOfWeek - 1);
            if (ret < 0) ret = 6;  //nedele je 7. den tydne - musime to vyresit speco
            return ret + 1;
        }
        /// <summary>
        /// Checked from the largest kind to the smallest. Each kind needs `from` at midnight and
        /// `to` exactly one unit later, and Week also needs a Monday start; anything else is
        /// Custom. A one-month span starting mid-month is therefore Custom.
        /// </summary>
        private PeriodTypeEnum getPeriodType()
        {
            if (
                from.TimeOfDay.TotalHours == 0 &&
                from.DayOfYear == 1 &&
                from.AddYears(1) == to
            )
                return PeriodTypeEnum.Year;
            else if (
                from.TimeOfDay.TotalHours == 0 &&
                from.Day == 1 &&
                from.AddMonths(1) == to
            )
                return PeriodTypeEnum.Month;
            else if (
                from.TimeOfDay.TotalHours == 0 &&
                from.DayOfWeek == DayOfWeek.Monday &&
                from.AddDays(7) == to
            )
                return PeriodTypeEnum.Week;
            else if (
                from.TimeOfDay.TotalHours == 0 &&
                from.AddDays(1) == to
            )
                return PeriodTypeEnum.Day;
            else
                return PeriodTypeEnum.Custom;
        }
        /// <summary>
        /// Aligned kinds shift both bounds by one unit. Custom starts at `to` and keeps the same
        /// length in fractional days, so a 10-day span from the 1st to the 11th is followed by the
        /// 11th to the 21st.
        /// </summary>
        private Period getNextPeriod()
        {
            switch (PeriodType)
            {
                case PeriodTypeEnum.Year:
                    return new Period(from.AddYears(1), to.AddYears(1));
                
                case PeriodTypeEnum.Month:
                    return new Period(from.AddMonths(1), to.AddMonths(1));
                
                case PeriodTypeEnum.Week:
                    return new Period(from.AddDays(7), to.AddDays(7));
                
                case PeriodTypeEnum.Day:
                    return new Period(from.AddDays(1), to.AddDays(1));

                case PeriodTypeEnum.Custom:
                default:
                    TimeSpan wanted_days = this.to - this.from;
                    return new Period(this.to, this.to.AddDays(wanted_days.TotalDays));
            }
        }
        /// <summary>
        /// Mirror of getNextPeriod; a Custom span is preceded by one of equal length ending at
        /// `from`.
        /// </summary>
        private Period getPrevPeriod()
        {
            switch (PeriodType)
            {
                case PeriodTypeEnum.Year:
                    return new Period(from.AddYears(-1), to.AddYears(-1));
                
                case PeriodTypeEnum.Month:
                    return new Period(from.AddMonths(-1), to.AddMonths(-1));
                
                case PeriodTypeEnum.Week:
                    return new Period(from.AddDays(-7), to.AddDays(-7));
                
                case PeriodTypeEnum.Day:
                    return new Period(from.AddDays(-1), to.AddDays(-1));

                case PeriodTypeEnum.Custom:
                default:
                    TimeSpan wanted_days = this.to - this.from;
                    return new Period(this.from.AddDays(-wanted_days.TotalDays), this.from);
            }
        }
        /// <summary>
        /// A week that starts in the previous year and ends in this one is reported as week 1; in
        /// every other case the number comes from GetWeekNumber(from). Since `to` is exclusive, a
        /// week ending at midnight on 1 January of the next year falls into the third branch.
        /// </summary>
        internal int getWeekOfYear(int year)
        {
            if (year == this.from.Year && year == this.to.Year)
            {
                return Period.GetWeekNumber(this.from);
            }
            else if (
                this.from.Year == year - 1 &&
                this.to.Year == year
            )
            {
                return 1;
            }
            else if (
                this.to.Year == year + 1 &&
                this.from.Year == year
            )
            {
                return Period.GetWeekNumber(this.from);
            }

            return Period.GetWeekNumber(this.from);
        }

        /// <summary>
        /// Uses the current culture's calendar with the first-day rule and Monday-based weeks, so
        /// week 1 is the week holding 1 January, the same numbering the week constructor uses.
        /// </summary>
        public static int GetWeekNumber(DateTime dtPassed)
        {
            System.Globalization.CultureInfo ciCurr = System.Globalization.CultureInfo.CurrentCulture;
            return ciCurr.Calendar.GetWeekOfYear(dtPassed, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);
        }

        public int DaysCount
        {
            get { return  getDaysCount();}
        }
    }
}
