/*
 * Builds a semicolon CSV of components by joining two source files, both read and written in code
 * page 1250. Groups.txt gives the groups of each Property_ID and a DiscountProps code for each
 * property and group pair. Each GPropValues.txt record is then written once for every group of its
 * property. Nothing is written when Groups.txt is missing, and output lines are unique per store
 * item ID and group ID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using LumenWorks.Framework.IO.Csv;

namespace RalsaRel
{
    public class IS3Components : CsvTransformObject
    {
        public IS3Components(Conversions_Base conversion) : base(conversion) { }

        public void GenerateFile(string targetFile)
        {
            //obejct to store values
            var properties = new Dictionary<String, List<String>>();
            // Keyed "propertyID-groupID"; the first DiscountProps seen for a pair is kept.
            var definitions = new Dictionary<String, String>();
            var encoding = Encoding.GetEncoding(1250);
           
            //Load metadata
            var pathGroups = Path.Combine(this.Conversion.Context.SourceDataDir, "Groups.txt");
            if (!File.Exists(pathGroups))
                return;

            using (var stream = new StreamReader(pathGroups, encoding))
            using (var csv = new CsvReader(stream, true, ';'))
            {
                while (csv.ReadNextRecord())
                {
                    var propertyID = csv["Property_ID"];
                    var groupID = csv["Group_ID"];

                    //Add group to property
                    if (!properties.ContainsKey(propertyID))
                    {
                        properties.Add(propertyID, new List<String>());
                    }
                    properties[propertyID].Add(groupID);

                    //Add DiscountProperty parameter
                    var discountProp = "0"; //propertie jedne ceny
                    
                        // Source codes 1 and 2 swap to 2 and 1, 3 stays 3, and anything else,
                        // including empty, becomes 0.
                        switch (csv["DiscountProps"])
                        {
                            case "1":
                                //plus
                                discountProp = "2";
                                break;
                            case "2":
                                //minus
                                discountProp = "1";
                                break;
                            case "3":
                                //potencialne plus
                                discountProp = "3";
                                break;
                            default:
                                //0 neměníme
                                //do ničeho neplusuj
                                break;
                        }

                        var definitionKey = String.Format("{0}-{1}", propertyID, groupID);

                        if (!definitions.ContainsKey(definitionKey))
                            definitions.Add(definitionKey, discountProp);
                }
            }

            using (var outStream = File.Create(targetFile, 512, FileOptions.WriteThrough))
            using (StreamWriter w = new StreamWriter(outStream, encoding))
            {
                w.WriteLine("ItemID;GroupID;Price;PriceWithVat;PriceByPriceList;DiscountProps");
                using (var stream = new StreamReader(Path.Combine(this.Conversion.Context.SourceDataDir, "GPropValues.txt"), encoding))
                using (var csv = new CsvReader(stream, true, ';'))
                {
                    //protection against same items (but should not occur)
                    Dictionary<String, String> copyCheck = new Dictionary<string, string>();
                    while (csv.ReadNextRecord())
                    {
                        var propertyID = csv["Property_ID"];
                        // The flag is inverted: "1" gives "0", and any other value gives "1".
                        var priceByPriceList = csv["PriceByPriceList"] == "1" ? "0" : "1";
                        var itemId = GetStoreIDES(csv["ItemID"]);

                        // Records whose Property_ID does not appear in Groups.txt produce no
                        // output.
                        if (properties.ContainsKey(propertyID))
                        {
                            foreach (var groupID in properties[propertyID])
                            {
                                var key = String.Format("{0}-{1}", itemId, groupID);
                                // The duplicate check uses the GetStoreIDES result, so source
                                // items with the same result emit the line only once per group.
                                if (copyCheck.ContainsKey(key))
                                    continue;

                                copyCheck.Add(key, null);

                                // The definitions lookup cannot miss, because every property and
                                // group pair placed in properties was also added to definitions.
                                // For example, Groups rows (P1, G1, DiscountProps 1) and (P1, G2,
                                // empty) turn one GPropValues row of P1 into two lines, ending in
                                // 2 and 0.
                                w.WriteLine(String.Format("{0};{1};{2};{3};{4};{5}",
                                    itemId,
                                    GetStoreIDES(groupID),
                                    csv["Price"],
                                    csv["PriceWithVat"],
                                    priceByPriceList,
                                    definitions[String.Format("{0}-{1}", propertyID, groupID)]));
                            }
                        }
                    }
                }
            }
        }
    }
}
