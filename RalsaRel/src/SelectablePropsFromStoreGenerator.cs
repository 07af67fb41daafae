/*
 * AddRelation collects, for each item, the property definition names it uses; GenerateCsv then
 * reads a definitions CSV and writes one line per item and name. A product's own definition is
 * written as soon as it is found. Names still open after reading take the last group definition
 * (ItemID 0) with that name, and names with no definition at all are left out. All AddRelation
 * calls must come before GenerateCsv, because the buffer is discarded afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using LumenWorks.Framework.IO.Csv;

namespace RalsaRel
{
    public class SelectablePropsFromStoreGenerator
    {
        private Dictionary<string, Dictionary<string, string>> buffer =
            new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Names are split on "&amp;#0059" with empty parts dropped and "{modified}" removed;
        /// Dictionary.Add throws for a repeated item ID or for a name repeated within one relation.
        /// </summary>
        public void AddRelation(string itemId, string relationString)
        {
            var inner = new Dictionary<string, string>();
            foreach (string s in relationString.Split(new string[]{"&#0059"}, StringSplitOptions.RemoveEmptyEntries))
            {
                inner.Add(s.Replace("{modified}", ""), null);
            }
            buffer.Add(itemId, inner);
        }

        public void GenerateCsv(string targetFile, string fileWithDefinations)
        {
            // Without the definitions file, nothing is written and the buffer stays as it was.
            if (!File.Exists(fileWithDefinations))
                return;
            
            var encoding = Encoding.GetEncoding(1250);

            using (var outStream = File.Create(targetFile, 512, FileOptions.WriteThrough))
            using (StreamWriter w = new StreamWriter(outStream, encoding))
            {
                w.WriteLine("ItemID;DefName;Identifier;ViewType;Required;DefaultOn;ComboValues;SelectedValue");

                using (var stream = new StreamReader(fileWithDefinations, encoding))
                using (var csv = new CsvReader(stream, true, ';', '"', QuoteHandlingMethod.Strict, '\\', '#', true))
                { 
                    csv.SupportsMultiline = false;
                    while (csv.ReadNextRecord())
                    {
                        string defName = csv["DefName"].ToString().Trim();
                        string itemId = csv["ItemID"].ToString().Trim();
                        string def = csv["Definition"].ToString().Trim();
                        //values written into file are taken independently
                        if (itemId == "0")//skupina
                        {
                            // A group row sets the fallback for every item still waiting for that
                            // name; a later group row with the same name overwrites it.
                            foreach(var pair in buffer){
                                if(pair.Value.ContainsKey(defName))
                                    pair.Value[defName] = def;
                            }
                        }
                        else
                        {//product itself
                            if (buffer.ContainsKey(itemId) && buffer[itemId].ContainsKey(defName))
                            {
                                // The line is written at once and the name removed, so later group
                                // rows no longer touch this item and name; an item with no names
                                // left is dropped.
                                WriteData(w, itemId, defName, def);
                                buffer[itemId].Remove(defName);
                                if (buffer[itemId].Count == 0)
                                    buffer.Remove(itemId);
                            }
                        }
                    }
                }
                //there is no definition for productss chosen when adding products to group
                //so take the defation from group
                foreach(var pair in buffer)
                {
                    foreach(var inner in pair.Value)
                    {
                        // Entries whose definition is still null are skipped by WriteData.
                        WriteData(w, pair.Key, inner.Key, inner.Value);
                    }
                }
            }
            // Releasing the buffer makes the instance single-use: AddRelation and GenerateCsv
            // cannot be used on it again.
            buffer = null;
        }

        private void WriteData(StreamWriter writer, string itemID, string defName, string definition)
        {
            // Empty definitions are skipped; a malformed one throws from IS3PropertyDefinition and
            // stops the whole file.
            if(String.IsNullOrEmpty(definition))
                return;

            IS3PropertyDefinition def = new IS3PropertyDefinition(definition);
            writer.WriteLine(String.Format("{0};{1};{2};{3};{4};{5};{6};{7}",
                                itemID,
                                defName,
                                def.Identifier,
                                def.ViewType,
                                def.Required,
                                def.DefaultOn,
                                def.ComboValues,
                                def.SelectedValue));
        }
    }
}
