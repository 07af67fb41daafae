/*
 * Enumerations for period selection; PeriodTypeEnum is the kind Period infers from its bounds and
 * steps by, with Custom as the fallback for any other span.
 */
namespace Quaretix.InShop.Designer.GUI.Components
{
    public enum PeriodSelectionTypeEnum
    {
        YearMonth = 0,
        Week = 1,
        Day = 2,
        Custom = 3
    }
    
    public enum PeriodTypeEnum
    {
        Year = 0,
        Month = 1,
        Week = 2,
        Day = 3,
        Custom = 4
    };
    
    public enum ShorthandPeriodEnum
    {
        None,
        ThisMonth,
        LastMonth,
        ThisWeek,
        LastWeek,
        Today,
        Yesterday,
        Last30Days,
        Last10Days,
        Last3Days
    }
}
