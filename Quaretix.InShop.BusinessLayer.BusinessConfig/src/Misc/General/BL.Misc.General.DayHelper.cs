#region Using
using System;
#endregion

namespace Quaretix.InShop.Misc.General {
  /// <summary>
  /// Třída obsahující pomocné funkce pro práci s datem
  /// </summary>
  public static class DayHelper {
    /// <summary>
    /// Dates are stored as "dd.MM" and separated by "|". Easter Monday moves from year to year and
    /// is computed in EasterMondayOf instead.
    /// </summary>
    private static string publicHolidays = "01.01|01.05|08.05|05.07|06.07|28.09|28.10|17.11|24.12|25.12|26.12"; //velikonoční pondělí řešeno zvlášť

    /// <summary>
    /// Vrací informaci o tom, zda předaný datum připadá na sobotu nebo neděli
    /// </summary>
    /// <param name="Date">Datum, které ověřuje</param>
    /// <returns>Bool hodnota vyjadřující informaci, zda jde o víkendový den</returns>
    public static bool IsWeekDay(DateTime Date) {
      // Despite its name, this returns true for Saturday and Sunday, the non-working days.
      return (Date.DayOfWeek == DayOfWeek.Sunday) || (Date.DayOfWeek == DayOfWeek.Saturday);
    }
    /// <summary>
    /// Vrací informaci o tom, zda je předaný datum v den svátku
    /// </summary>
    /// <param name="Date">Datum, které ověřuje</param>
    /// <returns>Bool hodnota vyjadřující informaci, zda je svátek</returns>
    public static bool IsHolidayDay(DateTime Date) {
      bool isHoliday = false;

      // The format separator "." comes from the current culture's date separator. If that
      // separator is not a dot, the text will not match the list.
      string d = Date.ToString("dd.MM");
      // The assignment inside the condition records the result of the fixed-date check. Easter is
      // computed only when that check misses.
      if (!(isHoliday = publicHolidays.IndexOf(d) > -1)) {//nejde o fixní svátek, mohlo by jít o velikonoční pondělí
        isHoliday = EasterMondayOf(Date.Year).Date == Date.Date;
      }

      return isHoliday;
    }

    /// <summary>
    /// Vrací informaci o tom, zda je předaný datum v pracovní den
    /// </summary>
    /// <param name="Date">Datum, které ověřuje</param>
    /// <returns>Bool hodnota vyjadřující informaci, zda je Datum pracovním dnem</returns>
    public static bool IsWorkDay(DateTime Date) {
      bool isWorkDay = true;

      if (IsWeekDay(Date))
        isWorkDay = false;
      else if (IsHolidayDay(Date))
        isWorkDay = false;

      return isWorkDay;
    }

    /// <summary>
    /// Vrací datum pracovního dne v kalendáři
    /// </summary>
    /// <param name="currentDate">Datum kdy začít výpočet</param>
    /// <param name="AddingDays">Kolik pracovních dní se má přidat k výchozímu datu</param>
    /// <returns>Datum vypočteného pracovního dne</returns>
    public static DateTime GetWorkDay(DateTime currentDate, int AddingDays) {
      DateTime newDate = currentDate;

      // Zero or negative AddingDays never moves backwards. It returns the given date, or the next
      // working day if that date is not one.
      if (AddingDays <= 0)
        newDate = GetNearestWorkDayWithCurrent(currentDate);
      else {
        // Counting starts from the next day, so the start date is never counted. One working day
        // from a Friday gives the following Monday.
        while (AddingDays > 0) {
          newDate = newDate.AddDays(1);
          if (IsWorkDay(newDate)) {
            AddingDays -= 1;
          }
        }
      }

      return newDate;
    }

    /// <summary>
    /// Vrací datum nejbližšího pracovního dne na kalendáři
    /// </summary>
    /// <param name="currentDate">Výchozí datum</param>
    /// <returns>Datum nejbližšího pracovního dne (včetně samého dne)</returns>
    public static DateTime GetNearestWorkDayWithCurrent(DateTime currentDate) {
      while (!IsWorkDay(currentDate)) { currentDate = currentDate.AddDays(1); }
      return currentDate;
    }

    public static DateTime EasterSundayOf(int YearToCheck) {
      var k = YearToCheck;
      var n = k % 19;
      var n2 = k / 100;
      var n3 = k % 100;
      var m1 = n2 / 4;
      var m = n2 % 4;
      var l = (n2 + 8) / 25;
      var s = (n2 - l + 1) / 3;
      // The calculation uses integer division throughout, and the values stay small for any year
      // that DateTime can represent.
      var g = (19 * n + n2 - m1 - s + 15) % 30;
      var d = n3 / 4;
      var d2 = n3 % 4;
      var B = (32 + 2 * m + 2 * d - g - d2) % 7;
      var m0 = (n + 11 * g + 22 * B) / 451;
      // The month formula yields 3 or 4, and dd is the day within that month.
      var dmonth = (g + B - 7 * m0 + 114) / 31;
      var dd = ((g + B - 7 * m0 + 114) % 31) + 1;
      return new DateTime(YearToCheck, dmonth, dd);
    }
    /// <summary>
    /// This shares the time of day with EasterSundayOf, which is midnight. Callers compare it using
    /// .Date.
    /// </summary>
    public static DateTime EasterMondayOf(int YearToCheck) {
      return EasterSundayOf(YearToCheck).AddDays(1);
    }
  }
}
