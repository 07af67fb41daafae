namespace Quaretix.InShop.Misc.Xml
{
  using System;
  using System.Text;

  /// <summary>
  /// Joins address parts from a template in which square brackets separate the segments.
  /// </summary>
  public class AddressFormatter
  {
    /// <summary>
    /// Metoda ktera slouzi k formatovani adresy dle natavitelnych atributu. Formatovani pomoci ! a ? drive provadeno metodou Format
    /// Prestoze je metoda Format prevazne pouzivana pro XML, je zde (zatim jen) jinym nazvem. 
    /// Sama metoda Format nebude odstranena - neni dobry duvod, metoda tu bude jsou dve.
    /// </summary>
    /// <param name="Format">Formatovani - specialni znaky jsou ! (vynutit vypis zbytku [x] i kdyz x pred tim neniv ypsano)
    /// a ? (pokud x je napsano, tak vypis zbytku [y], pokud ne tak ne)
    /// </param>
    public static String Format(String Format, object[] args)
    {
      StringBuilder builder = new StringBuilder();

      // Brackets only split the text, so "[a][b]" and "a][b" give the same segments. Segments that
      // are empty before formatting are dropped before indexes are assigned.
      String[] splittedFormat = Format.Split(new char[] { ']', '[' }, StringSplitOptions.RemoveEmptyEntries);

      String[] formatParametrisation = new String[splittedFormat.Length];

      for (int i = 0; i < splittedFormat.Length; i++)
      {
        // Each segment is formatted against all of args on its own, so placeholders such as {0}
        // can appear in any segment.
        formatParametrisation[i] = String.Format(splittedFormat[i], args);
      }

      for (int i = 0; i < formatParametrisation.Length; i++)
      {
        if(formatParametrisation[i].Length <= 0)
          continue;

        // A "!" segment is output without the "!" only when the next segment is non-empty and
        // contains no line break.
        if (formatParametrisation[i][0] == '!')
        {
          if (i + 1 < formatParametrisation.Length &&
                ! string.IsNullOrEmpty(formatParametrisation[i + 1]) &&
                formatParametrisation[i + 1].IndexOf("\n") == -1)
          {
            builder.Append(formatParametrisation[i].Substring(1));
          }
          continue;
        }

        // A "?" segment is a separator. It is output only when both neighbouring segments are
        // non-empty. For example, "{0}[?, ][{1}]" with args ("A", "") gives "A".
        if (formatParametrisation[i][0] == '?')
        {
          if (i + 1 < formatParametrisation.Length &&
              !string.IsNullOrEmpty(formatParametrisation[i + 1]) &&
              i - 1 >= 0 &&
              !string.IsNullOrEmpty(formatParametrisation[i - 1]))
          {
            builder.Append(formatParametrisation[i].Substring(1));
          }

          continue;
        }

        builder.Append(formatParametrisation[i]);
      }

      // Line breaks are normalised, so both "\n" and "\r\n" become "\r\n". Removing "\r" first
      // avoids producing "\r\r\n".
      return builder.ToString().Replace("\r",string.Empty).Replace("\n","\r\n");
    }
  }
}
