/*
 * Holds one named INI section whose Data lookups ignore case under the current culture, so "Name"
 * and "NAME" find the same entry.
 */
using System;
using System.Collections.Generic;

namespace Quaretix.InShop.DataExchange
{
    public class INISection
    {
      private Dictionary<string, string> _Data;
      public string Name;
      public Dictionary<string, string> Data;
    
      public INISection(string Name)
      {
        this.Name = Name;
        Data = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
      }
  }
}
