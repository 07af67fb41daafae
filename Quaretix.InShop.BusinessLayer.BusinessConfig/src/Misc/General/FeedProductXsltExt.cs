/*
 * Computes order cut-off and processing dates from the current local time and returns them as
 * formatted strings. Processing days are moved to work days through DayHelper.
 */
using System;

namespace Quaretix.InShop.Misc.General
{
    public class FeedProductXsltExt
    {
        /// <summary>
        /// Before limitHour the cut-off is today at limitHour, otherwise tomorrow; e.g. limit 14 at
        /// 15:30 gives tomorrow 14:00.
        /// </summary>
        public string GetorderingDay(int limitHour, string format)
        {
            DateTime now = DateTime.Now;
            DateTime day;
            if (now.Hour < limitHour)
            {
                day = DateTime.Now.Date;
            }
            else
            {
                day = DateTime.Now.Date.AddDays(1);
            }
            day = day.AddHours(limitHour);
            return day.ToString(format);
        }
      
        public string GetProcessingDay(int limitHour, string format)
        {
            return GetProcessingDay(limitHour).ToString(format);
        }

        private DateTime GetProcessingDay(int limitHour)
        {
            DateTime now = DateTime.Now;
            DateTime day;
            if (now.Hour < limitHour)
            {
                day = DateTime.Now.Date;
            }
            else
            {
                day = DateTime.Now.Date.AddDays(1);
            }
            // The chosen date at midnight is passed to DayHelper to get a work day, and no hour is
            // added.
            day = DayHelper.GetNearestWorkDayWithCurrent(day);
            return day;
        }

        public string AddWorkDaysToProcessingDay(int limitHour, int Days, int PickupHour, int PickupMinutes, string format)
        {
            // Moves the processing day by Days via DayHelper.GetWorkDay, then adds the pickup
            // hours and minutes to that midnight date.
            DateTime day = GetProcessingDay(limitHour);
            day = DayHelper.GetWorkDay(day, Days);
            day = day.AddHours(PickupHour);
            day = day.AddMinutes(PickupMinutes);
            return day.ToString(format);
        }
 
    }
}
