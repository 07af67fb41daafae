/*
 * Supplies helper functions that XSL transformations call while moving catalogue, customer and
 * order data between Pohoda and InShop. Most methods are stateless string or node-set transforms,
 * or read a setting from the preference wrapper loaded once in the constructor. Some state lasts
 * for the life of the instance. The first call to the database engine and the transfer language ID
 * stores them for later calls. CreateLevels keeps every level path it has already emitted. Product
 * identifiers are built from a stock GUID and a card GUID joined by '#', and the ID and stock
 * getters later split them apart on that same character.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using Quaretix.InShop.PohodaConnectors.Utils;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Data.SqlTypes;
namespace Quaretix.InShop.PohodaConnectors
{
    /// <summary>
    /// Extension object whose public methods take and return strings, numbers, booleans and XPath
    /// node sets. The base class supplies Configuration, RelationDatabase, Mode, GetBoolean and the
    /// log helpers.
    /// </summary>
    public class PohodaXslExtension : DataConnectorXslExtension
    {
        #region constants
        /// <summary>
        /// Separator between the stock GUID and the card GUID inside an InShop product ID.
        /// GetProductID and GetStockID depend on neither GUID containing it.
        /// </summary>
        private const char StockDelimeter = '#';
        #endregion

        #region member variables

        /// <summary>
        /// Connector settings read once in the constructor. Nearly every getter below only forwards
        /// one of its properties.
        /// </summary>
        private PohodaPreferenceWraper preferenceWraper;
        /// <summary>
        /// Entity name set by the caller. LastImportExchange compares it with "Conversion" to
        /// choose a fallback when no database engine is available.
        /// </summary>
        private string _EntitesName;
        /// <summary>
        /// Lowercased level paths already passed to CreateLevels, kept for the life of this
        /// instance so that repeated paths produce no nodes.
        /// </summary>
        private List<string> processesLevelsPath = new List<string>();
        /// <summary>
        /// Zero means "not resolved yet". DBTransferLangueID fills it in lazily.
        /// </summary>
        private int _DBTransferLangueID = 0;
        /// <summary>
        /// Cached database engine. It stays null until DBTransferEngine resolves one.
        /// </summary>
        private DBEngine _DBEngine = null;

        #endregion

        #region constructors

        public PohodaXslExtension(Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {
            // The wrapper is read here, so Configuration must already be set by the base
            // constructor.
            preferenceWraper = Configuration.GetPreferenceWraper<PohodaPreferenceWraper>();
        }

        #endregion

        #region properties

        public string EntitesName
        {
            get
            { return _EntitesName; }
            set
            { _EntitesName = value; }
        }

        /// <summary>
        /// Lazily asks RelationDatabase for its engine and caches it. If RelationDatabase is null
        /// or the engine is not a DBEngine, the result is null and the lookup is repeated on the
        /// next access.
        /// </summary>
        private DBEngine DBTransferEngine
        {
            get
            {
                if (_DBEngine == null && RelationDatabase != null)
                {
                    _DBEngine = RelationDatabase.GetDBEngine() as DBEngine;
                }
                return _DBEngine;
            }
        }

        /// <summary>
        /// Resolves the language used for database reads. An explicitly selected import language
        /// takes priority; otherwise the default language is read from the database. Because 0
        /// marks "unset", a lookup that yields 0 is retried on every access.
        /// </summary>
        private int DBTransferLangueID
        {
            get
            {
                if (_DBTransferLangueID == 0)
                {
                    if (preferenceWraper.ImportWithSelectedLanguague)
                    {
                        _DBTransferLangueID = preferenceWraper.ImportWithSelectedLanguagueID;
                    }
                    else
                    {
                        if (DBTransferEngine != null)
                        {
                            _DBTransferLangueID = ReadDefaultLanguageIDFromDB(DBTransferEngine);
                        }
                    }
                }
                return _DBTransferLangueID;
            }
        }

        #endregion

        #region Xpath extensions

        #region Import
        //--- Import
        public override string GetFullThumbPath(string file)
        {
            // Copies a picture from a fixed subfolder of the import source location into the
            // target data location and returns the target path. An existing target file is reused,
            // not overwritten. Every failure (missing source, failed copy, path outside its
            // folder) logs a warning and returns an empty string.
            if (string.IsNullOrEmpty(file))
                return string.Empty;

            string thumbFolder = Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocation, "Obrázky");
            string thumb = Path.Combine(thumbFolder, file);
            string thumb2 = Path.Combine(Configuration.Channels.Import.Locations.TargetDataLocation, file);

            // Both combined paths must resolve under their folders, so a name such as "..\x.jpg"
            // is rejected before any file is touched.
            if (!IsInsideFolder(thumbFolder, thumb) || !IsInsideFolder(Configuration.Channels.Import.Locations.TargetDataLocation, thumb2))
            {
                LogWarningMessage("Neplatná cesta k souboru obrázku: " + file);
                return string.Empty;
            }

            if (File.Exists(thumb))
            {

                if (File.Exists(thumb2))
                    return thumb2;

                try
                {
                    File.Copy(thumb, thumb2);
                    return thumb2;
                }
                catch (Exception ex)
                {
                    LogWarningMessage(ex.ToString());
                }

            }
            else
            {
                LogWarningMessage("Soubor obrázku nenalezen: " + thumb);
            }

            return string.Empty;
        }

        /// <summary>
        /// Same copy-and-return flow as GetFullThumbPath, using a different source subfolder. There
        /// is no empty-name check here: for an empty name, Path.Combine returns the folder itself,
        /// which lacks the trailing separator that IsInsideFolder requires, so a warning is logged
        /// and an empty string is returned.
        /// </summary>
        public string GetFullProductFilePath(string file)
        {
            string productFolder = Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocation, "Související soubory");
            string productFile = Path.Combine(productFolder, file);
            string productFile2 = Path.Combine(Configuration.Channels.Import.Locations.TargetDataLocation, file);

            if (!IsInsideFolder(productFolder, productFile) || !IsInsideFolder(Configuration.Channels.Import.Locations.TargetDataLocation, productFile2))
            {
                LogWarningMessage("Neplatná cesta k souboru produktu: " + file);
                return string.Empty;
            }

            if (File.Exists(productFile))
            {

                if (File.Exists(productFile2))
                    return productFile2;

                try
                {
                    File.Copy(productFile, productFile2);
                    return productFile2;
                }
                catch (Exception ex)
                {
                    LogWarningMessage(ex.ToString());
                }
            }
            else
            {
                LogWarningMessage("Soubor k produktu nenalezen: " + productFile);
            }

            return string.Empty;
        }

        /// <summary>
        /// Resolves both paths to absolute form and checks that the path begins with the base plus
        /// a trailing separator. The separator stops "C:\data2\f" from matching base "C:\data". An
        /// empty base or path is treated as the current directory. The comparison ignores case, and
        /// any exception from path resolution counts as "outside".
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            try
            {
                string fullBase = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
                if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    fullBase += Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(string.IsNullOrEmpty(path) ? "." : path);
                return fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the composite ID as stock GUID, '#', card GUID. For example, skladGUID "S1" and
        /// kmKartaGUID "K1" give "S1#K1", and each creation is logged.
        /// </summary>
        public string CreateProductInShopID(string kmKartaGUID, string skladGUID)
        {

            string result = string.Format(
                 "{0}{1}{2}",
                 skladGUID,
                 StockDelimeter,
                 kmKartaGUID
                 );

            LogManager.TransformMessage(string.Format("Vytvořeno nové InShop ID produktu '{0}'.", result));

            return result;
        }

        /// <summary>
        /// Any ID containing '#' counts as a stock item. The argument must not be null.
        /// </summary>
        public bool IsStockItem(string inShopID)
        {
            return inShopID.Contains(StockDelimeter.ToString());
        }

        public string GetProductID(string inShopID)
        {
            // For "S1#K1", the second part after splitting on '#' is "K1".
            if (IsStockItem(inShopID))
                return inShopID.Split(StockDelimeter)[1];
            else
                throw new DataConnectorException(string.Format("Produkt s InShop ID '{0}' nepochází z Pohoda.", inShopID));
        }

        public string GetStockID(string inShopID)
        {
            // For "S1#K1", the first part is "S1". An ID without '#' throws instead of returning a
            // value.
            if (IsStockItem(inShopID))
                return inShopID.Split(StockDelimeter)[0];
            else
                throw new DataConnectorException(string.Format("Produkt s InShop ID '{0}' nepochází z Pohoda.", inShopID));
        }

        public string GetIco()
        {
            return preferenceWraper.Ico;
        }

        public string GenerateUserName(string id, string email)
        {
            return string.Format("{0}.{1}", string.IsNullOrEmpty(email) ? "user" : email, id);
        }

        /// <summary>
        /// Splits the address on spaces and commas, drops the tokens that parse as integers and
        /// rejoins the rest with single spaces. For example, "Main Street 12, 3" gives "Main
        /// Street". A token such as "12a" does not parse, so it stays in the name.
        /// </summary>
        public string GetStreetName(string address)
        {
            StringBuilder builder = new StringBuilder();
            string[] arrAdr = address.Split(new string[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries);
            int intTest;
            foreach (string adrPart in arrAdr)
            {
                if (int.TryParse(adrPart, out intTest))
                    continue;

                if (builder.Length > 0)
                    builder.Append(" ");

                builder.Append(adrPart);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Mirror image of GetStreetName that keeps only the integer tokens. For example, "Main
        /// Street 12, 3" gives "12 3".
        /// </summary>
        public string GetStreetNumber(string address)
        {
            StringBuilder builder = new StringBuilder();
            string[] arrAdr = address.Split(new string[] { " ", "," }, StringSplitOptions.RemoveEmptyEntries);
            int intTest;
            foreach (string adrPart in arrAdr)
            {
                if (!int.TryParse(adrPart, out intTest))
                    continue;

                if (builder.Length > 0)
                    builder.Append(" ");

                builder.Append(adrPart);
            }

            return builder.ToString();
        }

        public string GetSurname(string name)
        {
            // Returns everything from the first space onward, including that space. For example,
            // "Jan Novak" gives " Novak", and a name with no space is returned whole.
            int pos = name.IndexOf(' ');

            return pos < 0 ? name : name.Substring(pos);
        }

        public string NewLevelParentLevel()
        {
            return preferenceWraper.NewLevelParentLevel;
        }

        /// <summary>
        /// Turns a '/'-separated level path into a flat node set of value elements, each pointing
        /// to the previous one as its parent. The first element's parent is the configured root
        /// level. An empty or null path yields an empty set.
        /// </summary>
        public XPathNodeIterator GetLevels(string levelsPath)
        {
            XmlDocument virtualLevelTree = new XmlDocument();
            virtualLevelTree.AppendChild(virtualLevelTree.CreateElement("values"));

            XmlElement element;
            string parentPositionFullID = preferenceWraper.RootLevel;
            Dictionary<string, object> checkExistID = new Dictionary<string, object>();

            if (!string.IsNullOrEmpty(levelsPath))
            {
                //Třídy řazení od největší po nejmenší
                List<string> LevelTypeOrder = new List<string>
                    { "a", "á", "b", "c", "č", "d", "ď"
                    , "e", "é", "ě", "f", "g", "h", "ch", "i", "í", "j", "k", "l", "m", "n", "ň"
                    , "o", "ó", "p", "q", "r", "ř", "s", "š", "t", "ť", "u", "ú", "ů", "v", "w", "x", "y", "ý", "z", "ž"
                    };

                // The type starts at 3 for the first segment and drops by one per segment down to
                // 1. For "A/B/C/D", the types are 3, 2, 1, 1.
                int type = 3;
                StringBuilder builder = new StringBuilder();
                foreach (string pathPart in levelsPath.Split('/'))
                {
                    // Segments are appended without a separator, so the ID is the hash of the
                    // concatenated prefix. For "A/B", the IDs hash "A" and "AB".
                    builder.Append(pathPart);
                    string positionFullID = builder.ToString().GetHashCode().ToString();

                    // An empty middle segment leaves the prefix unchanged, so its hash is already
                    // recorded and it is skipped. An empty first segment, as in a leading '/',
                    // passes this check and then reaches the indexing of its first character
                    // below.
                    if (checkExistID.ContainsKey(positionFullID))
                        continue;

                    checkExistID.Add(positionFullID, null);

                    element = virtualLevelTree.CreateElement("value");
                    element.SetAttribute("id", positionFullID);
                    element.SetAttribute("parentId", parentPositionFullID);
                    element.SetAttribute("type", type.ToString());
                    // The order is the position of the segment's lowercased first character in the
                    // list above, or -1 when that character is not in it. For example, "Boty"
                    // gives 2.
                    element.SetAttribute("order", LevelTypeOrder.IndexOf(pathPart.ToLower()[0].ToString()).ToString());
                    element.AppendChild(virtualLevelTree.CreateTextNode(pathPart));

                    virtualLevelTree.DocumentElement.AppendChild(element);

                    parentPositionFullID = positionFullID;

                    if (type > 1)
                        type--;
                }
            }

            return virtualLevelTree.DocumentElement.CreateNavigator().Select("*");
        }

        public XPathNodeIterator CreateLevels(string levelsPath)
        {
            // A path already seen by this instance, compared without case, returns an empty node
            // set. Only the first occurrence delegates to GetLevels, so each level chain is
            // emitted once per run.
            if (processesLevelsPath.Contains(levelsPath.ToLower()))
            {
                XmlDocument virtualLevelTree = new XmlDocument();
                virtualLevelTree.AppendChild(virtualLevelTree.CreateElement("values"));
                return virtualLevelTree.DocumentElement.CreateNavigator().Select("*");
            }
            else
            {
                processesLevelsPath.Add(levelsPath.ToLower());
                return GetLevels(levelsPath);
            }
        }

        /// <summary>
        /// Multiplies and rounds to three decimals using Math.Round's default midpoint handling.
        /// For example, 0.5 × 2.4687 = 1.23435, which becomes 1234.35, rounds to 1234 and gives
        /// 1.234. A NaN product returns 0.0; infinities pass through unchanged.
        /// </summary>
        public double CalculateToHomeUnit(double coefficient, double price)
        {

            double result = coefficient * price;

            if (!double.IsNaN(result))
            {
                result = Math.Round(result * 1000) / 1000;
            }
            if (!double.IsNaN(result))
            { return result; }
            return 0.0;
        }

        /// <summary>
        /// Converts only when the condition holds; otherwise the price is returned unchanged and
        /// unrounded.
        /// </summary>
        public double ConditionCalculateToHomeUnit(bool condition,double coefficient, double price)
        {
            if (condition)
            { return CalculateToHomeUnit(coefficient, price); }
            return price;
        }

        public bool GetUseStorageTreeAsLevels()
        {
            return preferenceWraper.UseStorageTreeAsLevels;
        }

        public bool GetUseTreeAsDepartment()
        {
            return preferenceWraper.UseTreeAsDepartment;
        }

        public string NewGuid()
        {
            return Guid.NewGuid().ToString().Replace("-", "");
        }

        /// <summary>
        /// Empty input is false. Any value that the base GetBoolean cannot handle is logged at info
        /// level and also treated as false, rather than failing the transform.
        /// </summary>
        public bool WithVat(string withVat)
        {
            if (string.IsNullOrEmpty(withVat))
                return false;
            try
            {
                return GetBoolean(withVat);
            }
            catch (Exception ex)
            {
                LogInfoMessage(ex.ToString());
                return false;
            }
        }

        public string GetMeasureUnitNameForSale()
        {
            return preferenceWraper.MeasureUnitNameForSale;
        }

        /// <summary>
        /// Returns 1 when the first unit name equals the preferred one, 2 when only the second
        /// does, and 0 otherwise. If both match, the first wins. The comparison is exact and
        /// case-sensitive.
        /// </summary>
        private int CompareMeasureUnits(string UnitName1, string UnitName2, string PredefinedMeasureUnit)
        {
            if (!string.IsNullOrEmpty(UnitName1) && UnitName1 == PredefinedMeasureUnit)
            { return 1; }
            else if (!string.IsNullOrEmpty(UnitName2) && UnitName2 == PredefinedMeasureUnit)
            { return 2; }
            else
            { return 0; }
        }

        public int MeasureUnitNameForSale(string UnitName1, string UnitName2)
        {
            return CompareMeasureUnits(UnitName1, UnitName2, preferenceWraper.MeasureUnitNameForSale);
        }

        public int MeasureUnitNameForSalePrice(string UnitName1, string UnitName2)
        {
            return CompareMeasureUnits(UnitName1, UnitName2, preferenceWraper.MeasureUnitNameForSalePrice);
        }

        /// <summary>
        /// Commas become dots first so that decimal commas parse with the invariant culture. Null
        /// arguments fail at this step, before the try block.
        /// </summary>
        public string GetActionDiscountValue(string value1, string value2, int index, bool isSaleIndex, string priceEndCustomer)
        {
            value1 = value1.Replace(",", ".");
            value2 = value2.Replace(",", ".");
            priceEndCustomer = priceEndCustomer.Replace(",", ".");
            // In sale mode, the chosen raw value is returned as given, and any index other than 1
            // or 2 falls through to the empty string at the end.
            if (isSaleIndex)
            {
                if (index == 1)
                    return value1;
                else if (index == 2)
                    return value2;
            }
            else
            {
                try
                {
                    double originalPrice = double.Parse(priceEndCustomer, CultureInfo.InvariantCulture);
                    double price = originalPrice;

                    if (index == 1)
                        price = double.Parse(value1, CultureInfo.InvariantCulture);
                    if (index == 2)
                        price = double.Parse(value2, CultureInfo.InvariantCulture);

                    // Percentage discount off the end-customer price. For example, an original
                    // price of 200 and an action price of 150 give 100 − 75 = "25.000000". An
                    // index other than 1 or 2 keeps the original price and gives "0.000000".
                    return (100 - 100 *  price / originalPrice).ToString("0.000000", CultureInfo.InvariantCulture);
                }
                catch (Exception ex)
                {
                    // Any parse or arithmetic exception is rewrapped with the three normalised
                    // inputs so that the failing values show in the log.
                    throw new Exception(string.Format("Double counting error. Input param: {0}, {1}, {2}", value1, value2, priceEndCustomer), ex);
                }

            }


            return string.Empty;
        }

        public string ChoiceActionDiscountValue(string value1, string value2, int ActionSaleIndex, int ActionSalePriceIndex, string priceEndCustomer )
        {
            // The preference decides which index is used and whether the value is passed through
            // as given or converted into a percentage.
            if (preferenceWraper.UseSaleAsPreferValue)
            {
                return GetActionDiscountValue(value1, value2, ActionSaleIndex, true, priceEndCustomer);
            }
            else
            {
                return GetActionDiscountValue(value1, value2, ActionSalePriceIndex, false, priceEndCustomer);
            }
        }

        /// <summary>
        /// Vrátí typ importu, tj. 1-ostřičky, 2-výrobci, 3-měsíce. 4-matrixFilter, 5-SerialNumbers, 0-nic.
        /// </summary>
        public string GetProductImportRequestType()
        {
            // Returned as text so the XSL side can compare it with string literals.
            return preferenceWraper.ProductImportRequestType.ToString();
        }


        /// <summary>
        /// Vrátí hodnotu importu, tj. row-products (ostřičky), bftVyrobce (výrobce),
        /// bftEvPl (měsíce), SN (pro SerialNumbers), ELV (pro ExpirationLimitValidityOfValue),  nebo cokoliv jiného pro MatrixFilter.
        /// </summary>
        public string GetProductImportRequestValue()
        {
            return preferenceWraper.ProductImportRequestValue;
        }

        /// <summary>
        /// Vrátí příznak, zda se fyzická osoba importuje jako firma(zkopíruje se přijmení do jména firmy).
        /// </summary>
        public bool GetSurnameToCompaneyName()
        {
            return preferenceWraper.SurnameToCompaneyName;
        }

        /// <summary>
        /// Vrátí příznak, zda se neregistrovaný firemní zákazník importuje do adresáře firmy/osoby.
        /// </summary>
        public bool GetUnregisteredToAddressbook()
        {
            return preferenceWraper.UnregisteredToAddressbook;
        }

        /// <summary>
        /// Určí pole z Pohody, které bude použito pro katalogové číslo v Produktech
        /// </summary>
        /// <returns>CatalogueNumberFrom</returns>
        public int CatalogueNumberFrom()
        {
            return preferenceWraper.CatalogueNumberFrom;
        }

        /// <summary>
        /// Určí máí název produktu
        /// </summary>
        /// <returns>NameFrom</returns>
        public string GetNameFrom(string Name, string ShortName, string Text)
        {
            // Any setting outside the three handled cases falls back to the plain name.
            switch (preferenceWraper.NameFrom)
            {
                case ProductImportNameFrom.Name:
                    return Name;
                case ProductImportNameFrom.ShortName:
                    return ShortName;
                case ProductImportNameFrom.Text:
                    return Text;
            }
            return Name;
        }

        /// <summary>
        /// Picks one of three source fields. An unhandled setting recurses once using the default.
        /// Both callers pass a default that is one of the handled cases, so the recursion ends
        /// after that single step.
        /// </summary>
        private string GetDescription(ProductImportDescriptionFrom desc, ProductImportDescriptionFrom descDefault, string Description, string EnhancedDescription, string Note)
        {
            switch (desc)
            {
                case ProductImportDescriptionFrom.Description:
                    return Description;
                case ProductImportDescriptionFrom.EnhancedDescription:
                    return EnhancedDescription;
                case ProductImportDescriptionFrom.Note:
                    return Note;
            }

            return GetDescription(descDefault,descDefault,Description,EnhancedDescription,Note);
        }

        /// <summary>
        /// Určí z kterého poli z Pohody bude brán Popis produktu
        /// </summary>
        /// <returns>DescriptionFrom</returns>
        public string GetDescriptionFrom(string Description, string EnhancedDescription, string Note)
        {
            // Defaults to the plain description when the configured source is not recognised.
            return GetDescription(preferenceWraper.DescriptionFrom,ProductImportDescriptionFrom.Description,Description,EnhancedDescription,Note);
        }

        /// <summary>
        /// Určí z kterého poli z Pohody bude brán Rozšiřující popis produktu
        /// </summary>
        /// <returns>EnhancedDescriptionFrom</returns>
        public string GetEnhancedDescriptionFrom(string Description, string EnhancedDescription, string Note)
        {
            // Defaults to the enhanced description when the configured source is not recognised.
            return GetDescription(preferenceWraper.EnhancedDescriptionFrom,ProductImportDescriptionFrom.EnhancedDescription, Description, EnhancedDescription, Note);
        }

        /// <summary>
        /// Použit šarži do produktu
        /// </summary>
        public bool GetUseBatchAsProduct()
        {
            return preferenceWraper.UseBatchAsProduct;
        }
        #endregion

        #region Export
        //--- Export
        /// <summary>
        /// Vrací dodací(kontaktní) adresu jako tu kterou použít
        /// </summary>
        public XPathNodeIterator GetAddressFromTo(XPathNodeIterator lNodeContactAdress, XPathNodeIterator lNodeInvoiceAdress)
        {
            // Only the invoice-address setting can redirect the result. Every other setting
            // returns the contact address.
            switch (preferenceWraper.AddressFromTo)
            {
                case CustomerImportExportAddressFromTo.ContactAddress:
                    return lNodeContactAdress;
                case CustomerImportExportAddressFromTo.InvoiceAddress:
                    {
                        bool isInvalideNodeFromInvoiceAdress = true;
                        // MoveNext advances the caller's iterator, so the invoice iterator that is
                        // returned is already positioned on its first node. A missing or childless
                        // first node means the contact address is used instead.
                        if (lNodeInvoiceAdress.MoveNext())
                        {
                            if (lNodeInvoiceAdress.Current.HasChildren)
                                isInvalideNodeFromInvoiceAdress = false;
                        }

                        if (isInvalideNodeFromInvoiceAdress)
                        {
                            return lNodeContactAdress;
                        }

                        return lNodeInvoiceAdress;
                    }
            }
            return lNodeContactAdress;
        }

        /// <summary>
        /// Je adresa fakturační
        /// </summary>
        public bool IsAddressInvoiceAddress()
        {
            // True only for the invoice-address setting.
            if (preferenceWraper.AddressFromTo == CustomerImportExportAddressFromTo.InvoiceAddress)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Vrátí dodací adresu
        /// </summary>
        public XPathNodeIterator GetSafeDeliveryAddress(XPathNodeIterator lNodeDeliveryAdress, XPathNodeIterator lNodeContactAdress )
        {
            bool isInvalideNodeFromDeliveryAdress = true;
            // Same test as in GetAddressFromTo: the delivery iterator is advanced once, and the
            // contact address is used when its first node is missing or has no children.
            if (lNodeDeliveryAdress.MoveNext())
            {
                if (lNodeDeliveryAdress.Current.HasChildren)
                    isInvalideNodeFromDeliveryAdress = false;
            }

            if (isInvalideNodeFromDeliveryAdress)
            {
                return lNodeContactAdress;
            }
            else
            {
                return lNodeDeliveryAdress;
            }
        }
        #endregion

        #region Common


        /// <summary>
        /// Vrací Množství položky ponížené o přijaté neskladové objednávky a položení v košíku
        /// </summary>
        public string GetComputedCount(float Count, float CountReceivedOrders, float CountReservation)
        {
            // Each subtraction is switched on separately. For example, Count 10, received 3 and
            // reservation 9 give −2, which becomes 0 only if non-negative counts are enabled. The
            // result is formatted with the current culture.
            float countResult = Count;
            if (preferenceWraper.UseCountMinusReceivedOrders)
            {
                countResult = countResult - CountReceivedOrders;
            }
            if (preferenceWraper.UseCountMinusReservation  )
            {
                countResult = countResult - CountReservation;
            }
            if (countResult < 0 && preferenceWraper.UseNotNegativeCount)
            {
                countResult = 0;
            }
            return countResult.ToString();
        }

        /// <summary>
        /// Typ načítaného produktu, 0 = produkt, 1 = šarže exportovaná jako samostatný produkt pro každý produkt
        /// a 2 = šarže exportovaná jako serial number, jen pro příznaky BfClosed a BfExported
        /// </summary>
        public int GetBatchProductType()
        {
            return preferenceWraper.BatchProductType;
        }

        /// <summary>
        /// Vrátí zda id obsahuje sériové číslo
        /// </summary>
        public bool IsBatchProductID(string PohodaID)
        {
            // Any '-' anywhere marks the ID as carrying a serial number.
            int nPosition = PohodaID.IndexOf('-');
            if (nPosition != -1)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Vrátí z id produkt bez sériového čísla
        /// </summary>
        public string GetIDFromBatchProductID(string PohodaID)
        {
            // Cuts at the first '-'. For example, "ABC-123-4" gives "ABC", and an ID without '-'
            // is returned unchanged.
            int nPosition = PohodaID.IndexOf('-');
            if (nPosition == -1)
                return PohodaID;
            else
                return PohodaID.Substring(0, nPosition);
        }


        /// <summary>
        /// Vrátí sériové číslo ID produkt
        /// </summary>
        public string GetSerialNumberFromBatchProductID(string PohodaID)
        {
            // Everything after the first '-'. For example, "ABC-123-4" gives "123-4". An ID
            // without '-' is returned whole, so it is its own serial number.
            int nPosition = PohodaID.IndexOf('-');
            if (nPosition == -1)
                return PohodaID;
            else
            {
                nPosition++;
                return PohodaID.Substring(nPosition, PohodaID.Length - nPosition);
            }
        }

        /// <summary>
        /// Vrátí validní číslo dokladu pro Order
        /// </summary>
        public string ValidDocumentNumberOfOrder(string testDocumentNumber)
        {
            long n;

            // Any text that long.TryParse accepts, including a sign or surrounding whitespace, is
            // returned as it was given.
            if (long.TryParse(testDocumentNumber, out n))
            {
                return testDocumentNumber;
            }
            else
            {
                string resultNumber = string.Empty;
                string lastFindNumber = string.Empty;

                // Finds the longest run of digits. A later run must be strictly longer to win, so
                // the first run wins ties. For example, "AB12-00345" has runs "12" and "00345" and
                // gives "00345".
                foreach (char znak in testDocumentNumber)
                {
                    if (long.TryParse(znak.ToString(), out n))
                    {
                        lastFindNumber = lastFindNumber + znak;
                    }
                    else
                    {
                        if (lastFindNumber.Length > resultNumber.Length)
                            resultNumber = lastFindNumber;

                        lastFindNumber = string.Empty;
                    }
                }
                // Handles a run that ends at the last character, since no non-digit follows it to
                // trigger the check inside the loop.
                if (lastFindNumber.Length > resultNumber.Length)
                    resultNumber = lastFindNumber;

                // Input with no digits at all is returned unchanged.
                return ((resultNumber.Length > 0) ? resultNumber : testDocumentNumber);
            }
        }

        /// <summary>
        /// Vrátí výslednou hodnotu jmého a přijmení
        /// </summary>
        public string GetSafeCustomerName(string firstName, string surname)
        {
            // Joins the trimmed parts with a single space only when both are non-empty, then cuts
            // the result to 32 characters. firstName and surname must not be null.
            string resultFirstName = firstName.Trim();
            if (!string.IsNullOrEmpty(resultFirstName) && !string.IsNullOrEmpty(surname))
                resultFirstName = resultFirstName + " ";

            resultFirstName = resultFirstName + surname.Trim();
            return (resultFirstName.Length > 32) ? resultFirstName.Substring(0, 32) : resultFirstName;
        }

        /// <summary>
        /// Vrátí jméno firmy
        /// </summary>
        public string GetSafeCompanyName(string firmName, string surname)
        {
            string resultFirmName = string.Empty;
            // A null firm name is allowed here. When it is empty and the surname-to-company flag
            // is set, the trimmed surname is used instead.
            if (firmName != null)
                firmName = firmName.Trim();

            if (string.IsNullOrEmpty(firmName) && GetSurnameToCompaneyName())
                resultFirmName = surname.Trim();
            else
                resultFirmName = firmName;

            // Company names are cut to at most 96 characters.
            if (resultFirmName.Length > 96)
                resultFirmName = resultFirmName.Substring(0, 96);

            return resultFirmName;
        }

        /// <summary>
        /// Vrací vyhladávaný text mezi odkázanými platbami někeré jsou zaleženy na slevách
        /// </summary>
        public string GetSettlingExtraPayCodes()
        {
            // Null becomes empty, then the value is lowercased and trimmed so the XSL side can do
            // plain substring matching.
            return (preferenceWraper.SettlingExtraPayCodes ?? string.Empty).ToLower().Trim();
        }

        /// <summary>
        /// Vrací vyhladávaný text mezi odkázanými platbami někeré jsou zaleženy na slevách
        /// </summary>
        public string GetAuthorExtraPayCodes()
        {
            // Normalised in the same way as the settling codes.
            return (preferenceWraper.AuthorExtraPayCodes ?? string.Empty).ToLower().Trim();
        }

        /// <summary>
        /// Určí, jestli extralploatky jsou zahrnoty v cenách
        /// </summary>
        public bool GetIsExtraPayWithVat()
        {
            return preferenceWraper.IsExtraPayWithVat;
        }


        /// <summary>
        /// Joins the parts as type, id, price with '-'. For example, "D", "7" and "15" give
        /// "D-7-15".
        /// </summary>
        public string CreateDiscountID(string id, string price, string type)
        {
            return string.Format("{0}-{1}-{2}", type, id, price);
        }

        /// <summary>
        /// Vrací komentář na doporučený formát druhé InShop poznámky
        /// </summary>
        public string UseOrderCommentFormator(string comment, string paymentName, string deliveryName, XPathNodeIterator lNodeDeliveryAdress, string taxPaperNeeded, bool LineBreaksAsEntities)
        {
            // Fills the formatter and applies the configured comment template. This variant also
            // passes the tax-paper flag, parsed with the base GetBoolean.
            OrderDescribeFormator formator = new OrderDescribeFormator();
            formator.ShowComment = comment;
            formator.ShowPaymentName = paymentName;
            formator.ShowDeliveryName = deliveryName;
            formator.DeliveryAddressOrder = lNodeDeliveryAdress;
            formator.TaxPaperNeeded = GetBoolean(taxPaperNeeded);

            string resultComment = formator.Format(preferenceWraper.OrderComment);
            if (LineBreaksAsEntities)
            {
                // Turns CR and LF into XML numeric character references so the line breaks survive
                // in an attribute or escaped output.
                resultComment = resultComment.Replace("\r", "&#xD;")
                                             .Replace("\n", "&#xA;");
            }

            return resultComment;
        }

        /// <summary>
        /// Vrací Text na doporučený formát InShop poznámky
        /// </summary>
        public string UseOrderTextFormator(string comment, string paymentName, string deliveryName, XPathNodeIterator lNodeDeliveryAdress, string taxPaperNeeded, bool LineBreaksAsEntities)
        {
            // Same as UseOrderCommentFormator but applies the order-text template. taxPaperNeeded
            // is accepted and never passed to the formatter.
            OrderDescribeFormator formator = new OrderDescribeFormator();
            formator.ShowComment = comment;
            formator.ShowPaymentName = paymentName;
            formator.ShowDeliveryName = deliveryName;
            formator.DeliveryAddressOrder = lNodeDeliveryAdress;

            string resultComment = formator.Format(preferenceWraper.OrderText);
            if (LineBreaksAsEntities)
            {
                resultComment = resultComment.Replace("\r", "&#xD;")
                                             .Replace("\n", "&#xA;");
            }
            return resultComment;
        }

        public bool IsChangeExchangeMode()
        {
            // Only the four "only change" modes count as incremental exchange.
            if (this.Mode == Mode.OnlyChange ||
                this.Mode == Mode.OnlyChangeMirror ||
                this.Mode == Mode.OnlyChangeWithFilesMirror ||
                this.Mode == Mode.OnlyChangeWithFiles)
                return true;
            else
                return false;
        }

        public string LastImportExchange(string entityName)
        {
            // Takes the engine directly from RelationDatabase instead of the cached property, so
            // there is no null check on RelationDatabase itself.
            DBEngine dbEngine = RelationDatabase.GetDBEngine() as DBEngine;
            if (dbEngine == null)
            {
                if (this.EntitesName == "Conversion")
                {
                    // With no engine, the "Conversion" entity starts from the smallest SQL
                    // datetime, which means everything is treated as changed. Any other entity
                    // throws.
                    return SqlDateTime.MinValue.Value.ToString("yyyy-MM-ddTHH:mm:ss");
                }
                throw new Exception("Cannot initialize dbEngine for LastImportExchange");
            }

            // Stores the current time under the entity name plus "Temp" before reading the last
            // completed transfer under the plain name. The order matters because the read must
            // return the previous run's time, not the time just written.
            DBLastTransfer.setLastTransfer(dbEngine, "PohodaConnector", entityName + "Temp", DateTime.Now);
            SqlDateTime sqlDateTime = DBLastTransfer.getLastTransfer(dbEngine, "PohodaConnector", entityName);
            DateTime dateTime = (DateTime)sqlDateTime;
            // Sortable local time without a zone, suitable for comparing with XML date values.
            return dateTime.ToString("yyyy-MM-ddTHH:mm:ss");
        }

        public string GetDefaultIntMinValue()
        {
            // Always "-2147483648", a sentinel the XSL side can compare against.
            return int.MinValue.ToString();
        }

        /// <summary>
        /// Merges two "key:value;key:value" lists. Local entries take priority over global ones
        /// with the same key, items without exactly one ':' are dropped, and the output is sorted
        /// by key. For example, local "B:1;A:2" and global "A:9;C:3" give "A:2;B:1;C:3".
        /// </summary>
        public string UpdateTextStoreStates(string globalTextStoreStates, string localTextStoreStates)
        {
            SortedDictionary<string, string> addedTextStoreStates = new SortedDictionary<string, string>();

            //vezmu současné hodnoty pro pobočky
            string[] arrLocalTextStoreStates = localTextStoreStates.Split(new char[] { ';' });
            foreach (string TextStoreState in arrLocalTextStoreStates)
            {
                string[] arrTextStoreState = TextStoreState.Split(new char[] { ':' });
                if (arrTextStoreState.Length == 2 && !addedTextStoreStates.ContainsKey(arrTextStoreState[0]))
                {
                    // The whole original item is stored, not only the value part, so it is
                    // re-emitted exactly as written.
                    addedTextStoreStates.Add(arrTextStoreState[0], TextStoreState);
                }
            }

            //zjistím nové globální pobočky
            string[] arrGlobalTextStoreStates = globalTextStoreStates.Split(new char[] { ';' });
            foreach (string TextStoreState in arrGlobalTextStoreStates)
            {
                string[] arrTextStoreState = TextStoreState.Split(new char[] { ':' });
                if (arrTextStoreState.Length == 2 && !addedTextStoreStates.ContainsKey(arrTextStoreState[0]))
                {
                    addedTextStoreStates.Add(arrTextStoreState[0], TextStoreState);
                }
            }

            string result = string.Empty;
            //Získané hodnoty lokálních a globálních poboček uložím do proměné.
            foreach (KeyValuePair<string, string> storeValue in addedTextStoreStates)
            {
                if (string.IsNullOrEmpty( result ))
                {
                    result += storeValue.Value;
                }
                else
                {
                    result = result + ";" + storeValue.Value;
                }
            }
            return result;
        }


        /// <summary>
        /// Sums the integer amounts from a "store:amount;…" list, skipping malformed items and
        /// values that do not parse. For example, "A:2;B:x;C:5" gives "7".
        /// </summary>
        public string GetComputedCountTextAmountInStore(string TextAmountInStore)
        {
            int finalComuteCount = 0;
            string[] arrTextAmountInStores = TextAmountInStore.Split(new char[] { ';' });

            foreach (string textAmountInStore in arrTextAmountInStores)
            {
                string[] arrTextAmountInStore = textAmountInStore.Split(new char[] { ':' });
                if (arrTextAmountInStore.Length == 2)
                {
                    int Amount;

                    if (int.TryParse(arrTextAmountInStore[1], out Amount))
                    {
                        finalComuteCount += Amount;
                    }
                }
            }
            return finalComuteCount.ToString();
        }

        /// <summary>
        /// The exact negation of the "use sale as preferred value" setting.
        /// </summary>
        public bool UseSalePriceAsPreferValue()
        {
            return !preferenceWraper.UseSaleAsPreferValue;
        }

        /// <summary>
        /// Extracts every anchor's href and inner text with a case-insensitive pattern and returns
        /// them as file elements. Input with no anchors yields an empty node set.
        /// </summary>
        public XPathNodeIterator ParseFileFromHtmlHRef(string html)
        {
            XmlDocument returnXml = new XmlDocument();
            returnXml.AppendChild(returnXml.CreateElement("files"));
            // The href is taken lazily up to the next quote. The link text is either a run of text
            // without tags or, failing that, a lazy match up to the closing tag.
            string re1 = @"<a[\s]+[^>]*?href[\s]?=[\s\""']+(?<href>.*?)[\""\']+.*?>(?<fileName>[^<]+|.*?)?<\/a>";
            MatchCollection matches = Regex.Matches(html, re1, RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline | RegexOptions.IgnoreCase);

            if (matches.Count > 0)
            {
                foreach (Match m in matches)
                {

                    XmlElement element = returnXml.CreateElement("file");
                    element.SetAttribute("fileName", m.Groups["fileName"].Value);
                    element.SetAttribute("href", m.Groups["href"].Value);
                    returnXml.DocumentElement.AppendChild(element);
                }
            }

            return returnXml.DocumentElement.CreateNavigator().Select("*");
        }

        public string ReadProductLanguagePropertyByCatalogueNumberFromDB(string CatalogueNumber, string property)
        {
            // Reads the value only when both the engine and a non-zero language are available;
            // otherwise the result is an empty string. A null value from the database also gives
            // an empty string.
            if (DBTransferEngine != null && DBTransferLangueID != 0)
            {
                // Calls the overload that takes an engine and a language ID, which is not this
                // one-argument pair, so there is no recursion.
                object propertyValue = ReadProductLanguagePropertyByCatalogueNumberFromDB(DBTransferEngine, CatalogueNumber, property, DBTransferLangueID);
                try
                {
                    if (propertyValue != null)
                        return propertyValue.ToString();
                }
                catch
                {
                }
            }
            return string.Empty;
        }
        #endregion

        #endregion

    }
}
