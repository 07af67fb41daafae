/*
 * Provides transform helpers bound to one Conversions_Base that map store item references to IDES
 * values and shape property and component-group rows. GetStoreIDES first tries the ItemID map and
 * then the CatalogueNumber map, loading store.txt on first use. IS3SelectableProperty keeps one
 * definition per DefName: it admits only the first row of each, and rows with ItemID "0" replace
 * the definition. IS3ComponentGroupForProduct reads GPropValues.txt once in its constructor and
 * answers later transform calls from that buffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LumenWorks.Framework.IO.Csv;

namespace RalsaRel
{
    public class CsvTransformObject
    {
        protected Conversions_Base Conversion;
        public CsvTransformObject(Conversions_Base conversion)
        {
            Conversion = conversion;
        }

        protected string GetStoreIDES(string value)
        {
            if (string.IsNullOrEmpty(value)) return string.Empty;
            // Loading is deferred to the first lookup, so the store file is only read when a
            // transform needs it.
            if (Conversion.StoreIDToIDES == null || Conversion.StoreCatalogueNumberToIDES == null) Conversion.LoadStoreIDToIDES();
            // ItemID matches take precedence over catalogue numbers; for example a value present
            // as both resolves through StoreIDToIDES. Unknown values give an empty string.
            if (Conversion.StoreIDToIDES.ContainsKey(value)) return Conversion.StoreIDToIDES[value];
            else if (Conversion.StoreCatalogueNumberToIDES.ContainsKey(value)) return Conversion.StoreCatalogueNumberToIDES[value];
            return string.Empty;
        }

        public virtual object GetStoreIDES(string sourceField, string targetField, object value, Type targetType,out bool ignored)
        {
            // Null, empty or non-string values are ignored instead of mapped.
            if (string.IsNullOrEmpty(value as string))
            {
                ignored = true;
                return null;
            }
            ignored = false;
            return GetStoreIDES(value as string);
        }
        public virtual object GetField(string sourceField, string targetField, object value, System.Type targetType, out bool ignored)
        {
            return Conversion.getField(sourceField, targetField, value, targetType, out ignored);
        }

    }

    public class IS3SelectableProperty : CsvTransformObject
    {
        Dictionary<string, IS3PropertyDefinition> iS3PropertyDefinitions;
        public IS3SelectableProperty(Conversions_Base conversion) : base(conversion) 
        {
            iS3PropertyDefinitions = new Dictionary<string, IS3PropertyDefinition>();
        }

        /// <summary>
        /// Returns true only for the first row of each DefName, so one property is created per
        /// name; rows without a Definition are always rejected. A later row whose ItemID is "0"
        /// replaces the stored definition but is still rejected.
        /// </summary>
        public bool CanReadRow(CsvReader row)
        {
            string defName = row["DefName"];
            string definition = row["Definition"];
            if (string.IsNullOrEmpty(definition)) return false;
            if (!iS3PropertyDefinitions.ContainsKey(defName))
            {
                iS3PropertyDefinitions.Add(defName, new IS3PropertyDefinition(definition));
                return true;
            }
            else
            {
                if (row["ItemID"].Trim() == "0")
                {
                    iS3PropertyDefinitions[defName] = new IS3PropertyDefinition(definition);
                }
            }
            return false;
        }

        public string GetPropertyType(string sourceField, string targetField, object value, System.Type targetType, out bool ignored)
        {
            ignored = false;
            // Looks up the definition by the current row's DefName-like column value; a name not
            // seen by CanReadRow throws KeyNotFoundException. Unknown view types fall back to "7".
            string viewType = iS3PropertyDefinitions[Conversion.ActualRow[sourceField]].ViewType;
            switch (viewType)
            {
                case "combo":
                case "radio":
                    return "7"; //enum
                case "text":
                    return "4"; //string
                case "check":
                    return "1"; //bool
            }
            return "7";
        }
        public string GetPropertyName(string sourceField, string targetField, object value, System.Type targetType, out bool ignored)
        {
            ignored = false;
            return iS3PropertyDefinitions[Conversion.ActualRow[sourceField]].Identifier;
        }
    }

    public class IS3ComponentGroupForProduct : CsvTransformObject
    {
        List<Dictionary<string, string>> buffer;
        Dictionary<string, string> catalogueNumberMapper;
        public IS3ComponentGroupForProduct(Conversions_Base conversion)
            : base(conversion)
        {
            buffer = new List<Dictionary<string, string>>();
            catalogueNumberMapper = new Dictionary<string, string>();
            // GPropValues.txt is optional; without it the buffer stays empty, so every component
            // list is empty and every default component is ignored.
            string filePath = Path.Combine(Conversion.Context.SourceDataDir, "GPropValues.txt");
            if (File.Exists(filePath))
            {
                using (CsvReader r = new CsvReader(new StreamReader(filePath, Encoding.GetEncoding("windows-1250")), true, ';'))
                {
                    while (r.ReadNextRecord())
                    {
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        foreach (string header in r.GetFieldHeaders())
                        {
                            dic.Add(header, r[header]);
                            // The first row for each CatalogueNumber fixes its mapped IDES.
                            // Calling GetStoreIDES here can trigger the store load during
                            // construction.
                            if (!catalogueNumberMapper.ContainsKey(r["CatalogueNumber"]))
                                catalogueNumberMapper.Add(r["CatalogueNumber"], GetStoreIDES(r["ItemID"]));
                        }
                        buffer.Add(dic);
                    }
                }
            }
        }

        public string GetSelectionType(string sourceField, string targetField,
            object value, System.Type targetType, out bool ignored)
        {
            ignored = false;
            // Null becomes empty before trimming; anything other than "1" or "2" maps to "0".
            string s = (value as string ?? string.Empty).Trim();
            switch (s)
            {
                case "1":
                    return "2"; //multiselect
                case "2":
                    return "1"; //singleselect
                default:
                    return "0";
            }
        }

        public string GetCountInputEnabled(string sourceField, string targetField, object value, System.Type targetType, out bool ignored)
        {
            ignored = false;
            bool returnValue;
            // Parses "true" or "false" case-insensitively and returns "True" or "False"; null or
            // unparsable input defaults to "True".
            if (bool.TryParse(value as string, out returnValue)) return returnValue.ToString();
            else return bool.TrueString;
        }

        public string GetUIDComponentList(string sourceField, string targetField,
            object value, System.Type targetType, out bool ignored)
        {
            ignored = false;
            StringBuilder sb = new StringBuilder();
            // Every buffered row whose Property_ID equals value contributes its item's IDES,
            // joined with ';' in file order; unmapped items add empty entries.
            foreach (Dictionary<string, string> d in buffer)
            {
                if (d["Property_ID"] == value as string)
                {
                    if (sb.Length > 0) sb.Append(";");
                    sb.Append(GetStoreIDES(d["ItemID"]));
                }
            }
            return sb.ToString();
        }

        public string GetUIDDefaultComponent(string sourceField, string targetField,
            object value, System.Type targetType, out bool ignored)
        {
            ignored = false;
            // A catalogue number absent from GPropValues.txt is marked ignored.
            if (!catalogueNumberMapper.ContainsKey((string)value)) { ignored = true; return string.Empty; }
            return catalogueNumberMapper[(string)value];
        }
    }
}
