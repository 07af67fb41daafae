/*
 * Wraps an @import at-rule that loads fonts. It pulls the URL out of the raw data and splits the
 * family= query value into a list of families, each a name optionally followed by a colon and
 * comma-separated forms, keeping the remaining query parts apart. The constructor parses once.
 * Merge then folds another rule's families into the list and rebuilds Url and then RawData, in
 * that order because RawData is built from the new Url.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer.DesignerUtilities
{
  public class GoogleImportRule : BaseAtRule
  {
    private string url;

    public string Url
    {
      get { return this.url; }
      private set { this.url = value; }
    }

    private List<string> families;

    public List<string> Families
    {
      get { return this.families; }
      private set { this.families = value; }
    }

    private string otherQueryParts;

    public string OtherQueryParts
    {
      get { return this.otherQueryParts; }
      private set { this.otherQueryParts = value; }
    }

    public GoogleImportRule(BaseAtRule source)
    {
      if (source.Name != "@import") throw new ArgumentException("Source @rule is not import");

      this.Name = source.Name;
      this.RawData = source.RawData;
      this.BlockData = source.BlockData;

      this.Url = repairUrl(parseUrl(this.RawData));

      string otherQueryParts;
      this.Families = parseFamilies(this.Url, out otherQueryParts);
      this.OtherQueryParts = otherQueryParts;
    }

    /// <summary>
    /// For url(...) input, returns the first quoted-string token with its quotes removed, or else
    /// the token values gathered after "(" up to ")", trimmed. A leading non-symbol token is
    /// skipped. Any other input only has one surrounding pair of quotes removed.
    /// </summary>
    private static string parseUrl(string data)
    {
      string url = data.Trim();
      if (url.StartsWith("url("))
      {
        StringTokenizer st = new StringTokenizer(url);
        Token t = st.Next();
        string value = string.Empty;
        bool skipFirst = true;
        while ((t != null) && (t.Kind != TokenKind.EOF))
        {
          if (t.Kind == TokenKind.Symbol)
          {
            if (t.Value == "(") {
              value = string.Empty;
            } else {
              if (t.Value == ")") {
                return value.Trim();
              } else {
                if (t.Kind == TokenKind.QuotedString) return removeQuotes(t.Value);
                value += t.Value;
              }
            }
          } else {
            if (t.Kind == TokenKind.QuotedString) return removeQuotes(t.Value);
            if (!skipFirst)
            {
              value += t.Value;
            }
          }
          t = st.Next();
          skipFirst = false;
        }

        // Reached when no ")" closes the value.
        return removeQuotes(value);
      }
      else
      {
        url = removeQuotes(url);
        return url;
      }

    }

    /// <summary>
    /// Drops one trailing ")" unless the text starts with "(", and then one trailing double quote,
    /// so a leftover ...family=A") becomes ...family=A.
    /// </summary>
    private static string repairUrl(string url)
    {
      string result = url;
      if (result.EndsWith(")") && (!result.StartsWith("("))) result = result.Substring(0,result.Length-1);
      if (result.EndsWith("\"")) result = result.Substring(0, result.Length - 1);
      return result;
    }

    /// <summary>
    /// Strings of length two or less, such as "", and null are returned unchanged.
    /// </summary>
    private static string removeQuotes(string value)
    {
      if (value != null)
      {
        if (value.Length > 2)
        {
          char start = value[0];
          char end = value[value.Length-1];
          if ((start == end) && ((start == '\'') || (start == '"'))) value = value.Substring(1, value.Length - 2);
        }
      }
      return value;
    }


    /// <summary>
    /// Takes the text after family= and splits it at "&amp;". The first part becomes families split
    /// at "|" with "+" turned into spaces, and the rest is rejoined with "&amp;". Example:
    /// ...?family=Open+Sans:400|Lato&amp;subset=latin gives ["Open Sans:400", "Lato"] and
    /// subset=latin. A family= found at position 0 is treated as absent.
    /// </summary>
    private static List<string> parseFamilies(string url, out string otherQueryParts)
    {
      otherQueryParts = string.Empty;
      if (string.IsNullOrEmpty(url)) return new List<string>();
      List<string> result = new List<string>();
      string tmp = url;
      int familyPos = tmp.IndexOf("family=");
      if (familyPos > 0) {
          tmp = tmp.Substring(familyPos + 7);
          string[] splittedQuery = tmp.Split('&');
          if (splittedQuery.Length > 1)
          {
              otherQueryParts = string.Join("&", splittedQuery, 1, splittedQuery.Length - 1);
          }
          string[] fontDefs = splittedQuery[0].Split('|');
          foreach (string fd in fontDefs) {
              result.Add(fd.Replace('+', ' '));
          }


      }
      return result;
    }

    /// <summary>
    /// Splits "Lato:400,700" into the name Lato and the forms [400, 700]. Without a colon, forms
    /// stays null, and text after a second colon is ignored.
    /// </summary>
    private static string splitFamilyNameForms(string family, out string[] forms) 
    {
      string name = family;
      forms = null;
      if (name.Contains(":"))
      {
        string[] splitted = name.Split(':');
        name = splitted[0];
        if (splitted.Length > 1)
        {
          forms = splitted[1].Split(',');
  }
      }
      return name;
    }

    /// <summary>
    /// Compares only the name parts, case-sensitively, ignoring forms; returns -1 when nothing
    /// matches.
    /// </summary>
    private int findFamily(string family) 
    {
      if (this.Families != null)
      {
        string[] forms = null;
        string name = splitFamilyNameForms(family, out forms);
        for (int i = 0; i < this.Families.Count; i++) 
        {
          string f = this.Families[i];
          string[] formsTmp;
          string name2 = splitFamilyNameForms(f, out formsTmp);
          if (name2 == name) return i;
        }
      }
      return -1;
    }

    /// <summary>
    /// Returns family1's name with the union of forms, family1's first and then family2's missing
    /// ones. If neither has forms, family1 is returned as is. Example: Lato:400 and Lato:700,400
    /// give Lato:400,700.
    /// </summary>
    private string mergeFamilyForms(string family1, string family2)
    {
      string[] forms1, forms2;
      string name1 = splitFamilyNameForms(family1, out forms1);
      string name2 = splitFamilyNameForms(family2, out forms2);

      if (((forms1 == null) || (forms1.Length == 0)) && ((forms2 == null) || (forms2.Length == 0))) return family1;

      if (forms1 == null) forms1 = new string[0];
      if (forms2 == null) forms2 = new string[0];

      List<string> list = new List<string>(forms1);

      foreach(string f2 in forms2) 
      {
        int p = Array.IndexOf<string>(forms1, f2);
        if (p == -1) list.Add(f2);
      }

      if(list.Count == 0) return name1;

      return name1 + ":" + string.Join(",", list.ToArray());
    }

    private void updateRawData()
    {
      this.RawData = "url(\"" + this.Url+ "\")";
    }

    /// <summary>
    /// Rejoins the families with "|", turning spaces back into "+", and appends any other query
    /// parts after "&amp;". The base is always the fixed font-service address, whatever host the
    /// parsed URL had.
    /// </summary>
    private void updateUrl()
    {
      if (this.Families != null)
      {
        string fontDef = string.Empty;
        foreach (string family in this.Families)
        {
          if (!string.IsNullOrEmpty(fontDef)) fontDef += "|";
          fontDef += family.Replace(' ', '+');
        }

        if (!string.IsNullOrEmpty(this.OtherQueryParts)) fontDef += ("&" + this.OtherQueryParts);
        this.Url = "http://fonts.googleapis.com/css?family=" + fontDef;
      }
    }

    /// <summary>
    /// A family already present by name gets its forms merged, with the name and form order taken
    /// from the incoming entry; new families are appended.
    /// </summary>
    public void Merge(GoogleImportRule source)
    {
      foreach (string newFamily in source.Families)
      {
        int found = findFamily(newFamily);
        if (found >= 0)
        {
          string otherForm = this.Families[found];
          this.Families[found] = mergeFamilyForms(newFamily, otherForm);
         
        }
        else 
        {
          this.Families.Add(newFamily);
        }
      }
      updateUrl();
      updateRawData();

    }
  }
}
