/*
 * Extension object that XSLT transformations call while exchanging data between Money and InShop.
 * Its central job is converting IDs between Money's braced, uppercase 38-character GUID form and
 * InShop's 32-character lowercase hex form. Product IDs combine a stock GUID and a card GUID
 * joined by an underscore. Other helpers split names, addresses and phone numbers, build XPath
 * node sets for parameters and ordered levels, copy picture files, and expose preferences. All
 * preference getters read the wrapper fetched in the constructor, and the component-group flag is
 * read from the template once, then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;

using System.Xml;
using System.Xml.XPath;

using GotDotNet.XPath;

using System.Net.Mail;
using Quaretix.InShop.Utils;

namespace Quaretix.InShop.MoneyConnectors
{
    public class MoneyXslExtension : DataConnectorXslExtension
    {
        private MoneyPreferenceWraper preferenceWraper;
        /// <summary>
        /// Typed object so that null can mean "not read yet"; after the first call to
        /// GetComponentGroupFromImportSchema it always holds a boxed bool.
        /// </summary>
        private object ComponentGroupFromImportSchema = null;

        public MoneyXslExtension(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {
            preferenceWraper = Configuration.GetPreferenceWraper<MoneyPreferenceWraper>();
        }

        public override string TranslateExternalID(string externalID, string relationTable, string defaultInShopID)
        {
            string result;
            // Only a braced 38-character value is treated as a Money GUID. Its default InShop ID
            // is then derived by stripping braces and dashes, so "{0A1B…}" becomes "0a1b…". Values
            // in the orders table keep the caller's default.
            if (externalID.StartsWith("{") && externalID.EndsWith("}") && externalID.Length == 38 && relationTable.ToLower() != "orders")
                result = base.TranslateExternalID(externalID, relationTable, GetAsInShopGUID(externalID));
            else
                result = base.TranslateExternalID(externalID, relationTable, defaultInShopID);
            return result;
        }

        public override string TranslateInShopID(string inShopID, string relationTable, string defaultExternalID)
        {
            string result;
            // A 32-character value with no dash or underscore is taken as an InShop GUID, and its
            // default external ID is rebuilt with GetAsMoneyGUID. Combined product IDs (65
            // characters) and orders fall through to the caller's default.
            if (inShopID.Length == 32 && !inShopID.Contains("-") && !inShopID.Contains("_") && relationTable.ToLower() != "orders")
                result = base.TranslateInShopID(inShopID, relationTable, GetAsMoneyGUID(inShopID));
            else
                result = base.TranslateInShopID(inShopID, relationTable, defaultExternalID);
            return result;
        }

        public override string CreateNewExternalID()
        {
            // Guid.ToString gives 36 characters; removing the four dashes leaves 32 hex digits.
            // GetAsMoneyGUID re-wraps these into the braced 38-character form that
            // TranslateExternalID recognises.
            string newExternalID = GetAsMoneyGUID(Guid.NewGuid().ToString().Replace("-", ""));
            LogManager.TransformMessage(string.Format("Bylo vygenerováno nové MoneyID '{0}'.", newExternalID));

            return newExternalID;
        }

        public override string TranslateExternalCurrencyType(string externalCode)
        {
            // An empty code stands for Money's home currency. The exception is raised only when
            // that fallback is empty as well.
            if (string.IsNullOrEmpty(externalCode))
            {
                externalCode = GetExternalHomeCurrency();
                if (string.IsNullOrEmpty(externalCode))
                    throw new UnmappingValueException("Není nastavena základní měna Money.");
            }

            return base.TranslateExternalCurrencyType(externalCode);
        }

        public override bool CanTranslateExternalPricelistType(string externalCode)
        {
            // An empty code falls back to the configured default Money price list.
            // TranslateExternalPricelistType below applies the same rule, so both answer for the
            // same code.
            if (string.IsNullOrEmpty(externalCode))
            {
                externalCode = preferenceWraper.DefaultMoneyPriceList;
                if (string.IsNullOrEmpty(externalCode))
                    throw new UnmappingValueException("Není určen výchozí ceník v Money.");
            }

            return base.CanTranslateExternalPricelistType(externalCode);
        }

        public override XPathNodeIterator TranslateExternalPricelistType(string externalCode)
        {
            if (string.IsNullOrEmpty(externalCode))
            {
                externalCode = preferenceWraper.DefaultMoneyPriceList;
                if (string.IsNullOrEmpty(externalCode))
                    throw new UnmappingValueException("Není určen výchozí ceník v Money.");
            }

            return base.TranslateExternalPricelistType(externalCode);
        }

        /// <summary>
        /// Returns the text before the first space, e.g. "Jan Novak" gives "Jan"; a single word
        /// such as "Novak" gives an empty string.
        /// </summary>
        public string GetFirstName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return string.Empty;

            if (name.IndexOf(' ') != -1)
                return name.Substring(0, name.IndexOf(' '));

            return string.Empty;
        }

        /// <summary>
        /// IndexOf returns -1 when there is no space, so Substring(0) returns the whole name.
        /// "Novak" therefore becomes the surname, while "Jan Van Dijk" gives "Van Dijk".
        /// </summary>
        public string GetSurname(string name)
        {
            if (string.IsNullOrEmpty(name))
                return string.Empty;

            return name.Substring(name.IndexOf(' ') + 1);
        }

        public string GetStreetName(string address)
        {
            StringBuilder streetNameBuilder = new StringBuilder();

            int i;

            // Splitting on spaces and commas with empty entries removed means "Dlouhá 12, Praga"
            // gives the tokens Dlouhá, 12, Praga. Tokens that parse as int are dropped, giving
            // "Dlouhá Praga". A token like "12a" or "12/3" does not parse, so it stays in the
            // street name.
            string[] tokens = address.Split(new string[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries);
            for (int tokenIndex = 0; tokenIndex < tokens.Length; tokenIndex++)
            {
                string token = tokens[tokenIndex];
                //Bereme vše kromě čísel
                if (int.TryParse(token, out i))
                    continue;

                if (streetNameBuilder.Length > 0)
                    streetNameBuilder.Append(" ");

                streetNameBuilder.Append(token);
            }
            return streetNameBuilder.ToString();
        }

        public string GetStreetNumber(string address)
        {
            
            StringBuilder streetNumberBuilder = new StringBuilder();

            int i;

            // Keeps exactly the tokens that GetStreetName drops, joined by single spaces: "Dlouhá
            // 12, 3" gives "12 3". A non-integer number such as "12a" appears in neither result.
            string[] tokens = address.Split(new string[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries);
            for (int tokenIndex = 0; tokenIndex < tokens.Length; tokenIndex++)
            {
                string token = tokens[tokenIndex];
                //Bereme pouze čísla
                if (!int.TryParse(token, out i))
                    continue;

                if (streetNumberBuilder.Length > 0)
                    streetNumberBuilder.Append(" ");

                streetNumberBuilder.Append(token);
            }

            return streetNumberBuilder.ToString();
        }

        public string GetPhonePrefix(string phoneNumber)
        {
            // The prefix is taken as the first four characters, "+" plus three digits:
            // "+420123456789" gives "+420". Numbers without "+" or shorter than four characters
            // give an empty prefix.
            if (string.IsNullOrEmpty(phoneNumber) || phoneNumber.Length < 4)
                return string.Empty;

            if (phoneNumber.StartsWith("+"))
                return phoneNumber.Substring(0, 4);

            return string.Empty;
        }

        public string GetPhoneBody(string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber))
                return string.Empty;

            // Returns what follows the four-character prefix, so "+420123456789" gives
            // "123456789". A number without "+", or one no longer than four characters, is
            // returned unchanged.
            if (phoneNumber.StartsWith("+") && phoneNumber.Length > 4)
                return phoneNumber.Substring(4);

            return phoneNumber;
        }

        public string CreateProductMoneyID(string kmKartaGUID, string skladGUID)
        {
            // Stock GUID comes first, then card GUID. Two braced 38-character GUIDs and the
            // underscore make the 77 characters IsStockItem tests for.
            return string.Format("{0}_{1}", skladGUID, kmKartaGUID);
        }

        public string CreateProductInShopID(string kmKartaGUID, string skladGUID)
        {
            // The combined 77-character value never matches the 38-character GUID test in
            // TranslateExternalID, so the default given here is used. That default holds both
            // parts in InShop form, 32 + 1 + 32 = 65 characters, which is the shape ToMoneyStockID
            // expects.
            return TranslateExternalID(CreateProductMoneyID(kmKartaGUID, skladGUID), "Products", string.Format("{0}_{1}", GetAsInShopGUID(skladGUID), GetAsInShopGUID(kmKartaGUID)));
        }

        public string GetOrderDescription()
        {
            return preferenceWraper.OrderDescription;
        }

        public string ToMoneyStockID(string inShopID)
        {
            // A 65-character value with an underscore is a combined product ID from
            // CreateProductInShopID; each half is re-wrapped separately. Any other value is
            // converted as a single GUID.
            if (inShopID.Contains("_") && inShopID.Length == 65)
            {
                string mask = "{0}_{1}";

                return string.Format(mask, GetAsMoneyGUID(inShopID.Split('_')[0]), GetAsMoneyGUID(inShopID.Split('_')[1]));
            }
            else
                return GetAsMoneyGUID(inShopID);
        }

        public bool IsStockItem(string externalID)
        {
            return (externalID.Length == 77 && externalID.Contains("_"));
        }

        public string GetProductID(string externalID)
        {
            if (!IsStockItem(externalID))
                throw new DataConnectorException(string.Format("Produk s InShop ID '{0}' nepochází z Money.", externalID));
            // Index 1 is the card part and index 0 the stock part, matching the order in
            // CreateProductMoneyID.
            return (externalID.Split('_')[1]);
        }

        public string GetStockID(string externalID)
        {
            if (!IsStockItem(externalID))
                throw new DataConnectorException(string.Format("Produk s InShop ID '{0}' nepochází z Money.", externalID));
            return (externalID.Split('_')[0]);

        }

        public bool GetSetDeliveryAddressInOrder()
        {
            return preferenceWraper.SetDeliveryAddressInOrder;
        }

        public string GetProductIDES(int cardNumber, int stockNumber)
        {
            // Each number is written as lowercase hex, left-padded with zeros to eight digits and
            // prefixed with "$". For example, card 255 and stock 1 give "$000000ff$00000001".
            string zeroPadding = "00000000";
            string hexCardNumber = cardNumber.ToString("x");
            string hexStockNumber = stockNumber.ToString("x");

            return string.Format("${0}${1}", (zeroPadding.Substring(0, zeroPadding.Length - hexCardNumber.Length) + hexCardNumber), (zeroPadding.Substring(0, zeroPadding.Length - hexStockNumber.Length) + hexStockNumber));
        }

        public string GetThumb(string file, string uniqueNumber)
        {
            return FindPicture(file, "{0}_M.*", uniqueNumber);
        }

        public string GetPicture(string file, string uniqueNumber)
        {
            return FindPicture(file, "{0}_V.*", uniqueNumber);
        }

        /// <summary>
        /// Builds a &lt;values&gt; document with one &lt;value id="…"&gt;text&lt;/value&gt; per
        /// item that SplitCSV yields. An item whose computed ID was already seen is skipped, so
        /// repeated values appear once. An empty or null string gives an empty node set.
        /// </summary>
        public XPathNodeIterator CreateParameters(string parameterID, string valuesString)
        {
            XmlDocument xmldoc = new XmlDocument();

            xmldoc.AppendChild(xmldoc.CreateElement("values"));

            Dictionary<string, object> parameterIDs = new Dictionary<string, object>();
            if (!string.IsNullOrEmpty(valuesString))
            {
                foreach (string valueString in valuesString.SplitCSV())
                {
                    var valueStringTrimmed = valueString;
                    string strParameterValueID = ParameterValueID(parameterID, valueStringTrimmed);

                    if (parameterIDs.ContainsKey(strParameterValueID))
                        continue;

                    parameterIDs.Add(strParameterValueID, null);

                    XmlElement element = xmldoc.CreateElement("value");
                    element.SetAttribute("id", strParameterValueID);
                    element.AppendChild(xmldoc.CreateTextNode(valueStringTrimmed));

                    xmldoc.DocumentElement.AppendChild(element);
                }
            }

            return xmldoc.DocumentElement.CreateNavigator().Select("*");
        }

        public string ParameterValueID(string parameterID, string valueString)
        {
            // The ID is the parameter ID, a colon and the string hash code of the value, so equal
            // value texts map to the same ID within one run.
            return string.Format("{0}:{1}", parameterID, valueString.GetHashCode().ToString());
        }

        public XPathNodeIterator OrderingLevels(XPathNodeIterator input)
        {
            // With no ordering configured, the input iterator is returned as is and no Ordering
            // attribute is added.
            if (preferenceWraper.LevelsOrdering == LevelOrdering.None)
                return input;

            //Založí set podle preferenčního nastavení uvið, zda se abecedně ordinguje podle Descriptu nebo Name
            string selector = preferenceWraper.LevelsOrdering == LevelOrdering.ByName ? "Name" : "Descript";
            //Jednoduchá abecedně vzestupná insert sort implementace
            List<XPathNavigator> sortedLevels = new List<XPathNavigator>();
            // Insertion sort: each level goes before the first already-sorted level whose selector
            // text compares greater. Equal texts are therefore kept in input order. CompareTo on
            // strings uses the current culture's rules.
            foreach (XPathNavigator level in input)
            {
                string currentLevelName = level.SelectSingleNode(selector).Value; //Hodnota jména aktuálně uvažovaného činitele
                //Hledání místa pro vložení činitele
                int indexForInsert = 0;
                foreach (XPathNavigator sortedLevel in sortedLevels)
                {
                    if (currentLevelName.CompareTo(sortedLevel.SelectSingleNode(selector).Value) < 0)
                    {
                        sortedLevels.Insert(indexForInsert, level);
                        break;
                    }
                    indexForInsert++;
                }
                //Nebylo-li nalezeno místo pro vložení pouze se nejspíše činitel na konec setu
                if (indexForInsert == sortedLevels.Count)
                    sortedLevels.Add(level);
            }
            //Setřídění činitelé v setu se mění na číslo v poli Ordering v nově generovaném dokumentu činitelů.
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.LoadXml("<root/>");

            int index = 0;
            // Each sorted level is copied into the new document with Ordering set to its position
            // 0, 1, 2…, and the returned iterator walks these copies rather than the input nodes.
            foreach (XPathNavigator navigator in sortedLevels)
            {
                using (XmlReader r = navigator.ReadSubtree())
                {
                    XmlElement newNode = (XmlElement)xmldoc.ReadNode(r);
                    newNode.SetAttribute("Ordering", index.ToString());

                    xmldoc.DocumentElement.AppendChild(newNode);
                }
                index++;
            }

            return xmldoc.DocumentElement.CreateNavigator().Select("/root/*");
        }

        public bool GetIsDeliveryAddressAsItem()
        {
            return preferenceWraper.IsDeliveryAddressAsItem;
        }

        public string GetDeliveryAddressItemDescription()
        {
            return preferenceWraper.DeliveryAddressItemDescription;
        }

        public bool UseRealStateStockStage()
        {
            return preferenceWraper.UseRealStateStockStage;
        }

        public bool UseDiscountAsAction()
        {
            return preferenceWraper.UseDiscountAsAction;
        }

        public int CalculateStockStage(int stage, int order, int reserve)
        {
            // Available amount is stock plus ordered minus reserved, e.g. 10 + 5 − 3 = 12; the
            // result can be negative.
            return stage + order - reserve;
        }

        public string GetCustomerMoneyCategory()
        {
            return preferenceWraper.CustomerMoneyCategory;
        }

        public string GetAsMoneyGUID(string sourceString)
        {
            // Each '?' is filled with the next source character and every other mask character is
            // copied. Source characters past the 32nd are ignored, and a shorter source is padded
            // with '0'. For example, "ab" gives "{AB000000-0000-0000-0000-000000000000}" after
            // uppercasing.
            string mask = "{????????-????-????-????-????????????}";
            char placehoder = '?';
            char expendChar = '0';

            StringBuilder guidStr = new StringBuilder();

            for (int maskIndex = 0, sourceIndex = 0; maskIndex < mask.Length; maskIndex++)
            {
                if (mask[maskIndex] == placehoder)
                {
                    if (sourceString.Length > sourceIndex)
                        guidStr.Append(sourceString[sourceIndex++]);
                    else
                        guidStr.Append(expendChar);
                }
                else
                    guidStr.Append(mask[maskIndex]);
            }

            return guidStr.ToString().ToUpper().Trim();
        }

        public string GetAsInShopGUID(string sourceString)
        {
            // Inverse of GetAsMoneyGUID for a 32-digit hex input: "{0A1B…}" gives "0a1b…" with
            // braces and dashes removed and letters lowercased.
            return sourceString.Replace("-", "").Replace("{", "").Replace("}", "").ToLower().Trim();
        }

        public int GetProductTypeForMoneySet()
        {
            return preferenceWraper.ProductTypeForMoneySet;
        }

        public int GetProductTypeForMoneyProduct()
        {
            return preferenceWraper.ProductTypeForMoneyProduct;
        }

        public bool GetItemsInSetAsItemsInOrder()
        {
            return preferenceWraper.ItemsInSetAsItemsInOrder;
        }

        public int GetDefaultAmountInStore()
        {
            return preferenceWraper.DefaultAmountInStore;
        }

        private string FindPicture(string file, string pattern, string uniqueNumber)
        {
            try
            {
                string fullFilePath = string.Empty;
                // The search runs in the import source folder; for file "abc" and the thumb
                // pattern, the search pattern becomes "abc_M.*".
                string[] filePaths = Directory.GetFiles(Configuration.Channels.Import.Locations.SourceFileLocation, string.Format(pattern, file));

                if (filePaths.Length == 0)
                {
                    return string.Empty;
                }

                if (filePaths.Length > 1)
                {
                    // With several matches, the file with the latest LastAccessTime is chosen.
                    DateTime lastModified = DateTime.MinValue;
                    foreach (string filePath in filePaths)
                    {
                        FileInfo fileInfo = new FileInfo(filePath);
                        if (fileInfo.LastAccessTime > lastModified)
                        {
                            fullFilePath = filePath;
                            lastModified = fileInfo.LastAccessTime;
                        }
                    }
                }
                else
                    fullFilePath = filePaths[0];

                if (!string.IsNullOrEmpty(fullFilePath) && File.Exists(fullFilePath))
                {
                    // Without a unique number, the found file is returned in place and nothing is
                    // copied.
                    if (string.IsNullOrEmpty(uniqueNumber))
                        return fullFilePath;

                    // Characters not allowed in file names are replaced with '_' so the number can
                    // be used as the copy's name.
                    foreach (char c in Path.GetInvalidFileNameChars())
                        uniqueNumber = uniqueNumber.Replace(c, '_');

                    // The ".*" part of the pattern is replaced by the found file's extension:
                    // "{0}_V.*" with "abc_V.jpg" becomes "{0}_V.jpg", then "<uniqueNumber>_V.jpg"
                    // in the same folder. An existing copy is overwritten.
                    pattern = pattern.Substring(0, pattern.LastIndexOf('.')) + Path.GetExtension(fullFilePath);
                    string outputName = Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocation, string.Format(pattern, uniqueNumber));

                    File.Copy(fullFilePath, outputName, true);

                    return outputName;
                }

                return string.Empty;
            }
            catch (System.Exception e)
            {
                // Any failure is logged as a warning and returns an empty string, the same result
                // as finding no picture.
                LogManager.TransformMessage(MessageType.Warning, string.Format("Selhalo načtení obrázku zboží : {0}", e.ToString()));
                return string.Empty;
            }
        }

        public string ComputeVatRate(double price, double priceWithVAT)
        {
            // The rate is the VAT added to price in percent, rounded to a whole number: 100 and 121
            // give 21. A zero price gives a division result that casts to an undefined int.
            return ((int)Math.Round(100 * priceWithVAT / price - 100)).ToString();
        }

        public string ComputeVatRateIfNotExists(string rate, double price, double priceWithVAT)
        {
            // A rate already supplied is returned as is, even if it disagrees with the prices.
            if (!string.IsNullOrEmpty(rate))
                return rate;

            return ComputeVatRate(price, priceWithVAT);
        }

        public bool GetUseTreeAsDepartment()
        {
            return preferenceWraper.UseTreeAsDepartment;
        }

        public bool UseCatNumfromPLU()
        {
            return preferenceWraper.UseCatNumfromPLU;
        }

        public int GetOderDescriptionFrom()
        {
            return preferenceWraper.OrderDescriptionFrom;
        }

        public bool GetComponentGroupFromImportSchema()
        {
            // The flag is set to true before reading, so a missing template (caught below) or a
            // missing attribute leaves it true. Only the value "None" sets it to false. The
            // template is read at most once per instance.
            if (ComponentGroupFromImportSchema == null)
            {
                ComponentGroupFromImportSchema = true;
                try
                {
                    using (XPathReader xpath = new XPathReader(Configuration.Channels.Import.Locations.ESConnectorTemplatePath, "/EXCHANGE/ComponentGroup/@ItemImportMode"))
                        if (xpath.ReadUntilMatch(false))
                        {
                            switch (xpath.ReadContentAsString())
                            {
                                case "None": ComponentGroupFromImportSchema = false; break;
                                default: ComponentGroupFromImportSchema = true; break;
                            }
                        }
                }
                catch { /*Pokud se nenajde soubor, považuje se ComponentGroupFromImportSchema=true */ }
            }
            return (bool)ComponentGroupFromImportSchema;
        }
    }
}
