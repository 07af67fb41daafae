/*
 * Rewrites GPropValues.txt in place when the object is created. It keeps one record per
 * Property_ID and ItemID pair and drops records whose product reference comes back ignored. During
 * the transformation it then maps product references to store IDs. Records without a catalogue
 * number get a generated ID built from Value_ID, using the same text as
 * IS3NewProductInComponentGroups.IDPattern.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using LumenWorks.Framework.IO.Csv;

namespace RalsaRel
{
    public class IS3ComponentInComponentGroups : CsvTransformObject
    {
        public IS3ComponentInComponentGroups(Conversions_Base conversion) : base(conversion) { 
            var filePath = Path.Combine(this.Conversion.Context.SourceDataDir, "GPropValues.txt");
            if (File.Exists(filePath))
            {
                var result = new List<string>();
                var encoding = Encoding.GetEncoding("windows-1250");
                var dontAddList = new Dictionary<string, string>();

                using (var reader = new CsvReader(new StreamReader(filePath, encoding), true, ';'))
                {
                    var ignored = false;

                    while (reader.ReadNextRecord())
                    {
                        var sb = new StringBuilder();

                        // The header line is rebuilt from the field headers when the first record
                        // is read, so it comes first in the rewritten file.
                        if (result.Count == 0)
                        {
                            foreach (var header in reader.GetFieldHeaders())
                            {
                                sb.AppendFormat("{0}{1}", sb.Length == 0 ? "" : ";", header);
                            }
                            result.Add(sb.ToString());
                        }

                        var groupID = reader["Property_ID"];
                        var productID = reader["ItemID"];
                        var key = String.Format("{0}-{1}", groupID, productID);

                        if (dontAddList.ContainsKey(key))
                            continue;

                        // The key is recorded before the export check, so a later duplicate of a
                        // skipped record is skipped too.
                        dontAddList.Add(key, null);

                        this.GetStoreIDES("ItemID", "Product", productID, typeof(String), out ignored, reader);
                        if (ignored) //pokud nemám pro odkazovaný výrobek element exportovat, tak mu nebudu odkazovat
                            continue;

                        sb = new StringBuilder();

                        foreach (var header in reader.GetFieldHeaders())
                        {
                            sb.AppendFormat("{0}{1}", sb.Length == 0 ? "" : ";", reader[header]);
                        }
                        result.Add(sb.ToString());
                    }
                }

                // The whole file is replaced with the collected lines, joined with semicolons and
                // written in windows-1250.
                File.WriteAllLines(filePath, result.ToArray(), encoding);
            }
        }

        public override object GetStoreIDES(string sourceField, string targetField, object value, Type targetType, out bool ignored)
        {
            // The public entry point uses the conversion's current row; the constructor passes its
            // own reader instead.
            return this.GetStoreIDES(sourceField, targetField, value, targetType, out ignored, this.Conversion.ActualRow);
        }


        private object GetStoreIDES(string sourceField, string targetField, object value, Type targetType, out bool ignored, CsvReader actualRow)
        {
            object result = null;
            ignored = false;

            if (String.IsNullOrEmpty(actualRow["CatalogueNumber"]))//pokud není vyplněné katalogové číslo, tak ho tam zatím neexportu, ale dojeprve ho naeportuju jako produkt - viz IS3NewProductInComponentGroups.cs 
                result = String.Format("IS3NewProductInComponentGroups-{0}", actualRow["Value_ID"]);
            else
                result = base.GetStoreIDES(sourceField, targetField, String.IsNullOrEmpty(value as String) ? actualRow["CatalogueNumber"] : value, targetType, out ignored);

            // Any result that is not a non-empty string marks the value ignored, so rows without a
            // catalogue number always keep their generated ID. When value is empty, the record's
            // CatalogueNumber is passed to the base lookup instead.
            ignored = String.IsNullOrEmpty(result as String);
            return result;
        }
    }
}
