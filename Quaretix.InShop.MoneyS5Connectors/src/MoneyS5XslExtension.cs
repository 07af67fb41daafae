/*
 * Exposes helper functions to XSLT stylesheets that move data between an e-shop and Money S5. The
 * largest part maps IDs both ways through the relation database and inserts a mapping record the
 * first time an ID is seen. InShop IDs are 32 lower-case hex characters without dashes, and Money
 * IDs are 36-character upper-case dashed GUIDs. Lookup tables and shop settings are loaded through
 * the connector's SQL provider and cached on the instance. Image and attachment data from the
 * database is written to the import folder, and progress is forwarded to the connector's
 * transformator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.IO;

using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.MoneyS5Connectors.Utils;
using System.Data;

namespace Quaretix.InShop.MoneyS5Connectors
{
    /// <summary>
    /// Public members are the functions a stylesheet calls, and most return strings, numbers or
    /// booleans that XSLT can use directly.
    /// </summary>
    [XslDataContainer(description = "Obsahuje metody omezující nepohodlí práce se sadou MoneyS5", title = "Obsluha Money S5")]
    public class MoneyS5XslExtension : DataConnectorXslExtension
    {

        #region Variables

        /// <summary>
        /// Preferences read from the configuration. They supply the product type codes, the default
        /// delivery time, the image and attachment import switches and the size threshold for
        /// temp-file transfer.
        /// </summary>
        MoneyS5PreferenceWraper preferenceWraper;
        /// <summary>
        /// Value of the export binding's "eShopGUID" parameter, stored in upper case. GetGUIDeShop
        /// returns it, and shop settings are read with it.
        /// </summary>
        private string eShopGUID;
        /// <summary>
        /// Set only by the public constructor. Progress reporting, binding-parameter scans and
        /// lookup tables all go through it.
        /// </summary>
        private MoneyS5Connector _connector;
        /// <summary>
        /// Supplies the connection string for shop settings and builds lookup tables from SQL
        /// definitions.
        /// </summary>
        private MoneyS5SQLDataProvider _sqlProvider;
        /// <summary>
        /// Loaded on the first call to GetShopPricesWithVat, then reused for the life of the
        /// instance.
        /// </summary>
        private Quaretix.InShop.MoneyS5Connectors.Utils.MoneyS5ShopSetting _ShopSetting;
        /// <summary>
        /// Cache of lookup tables keyed by type and direction. It stays null until getLookupTable
        /// first needs it.
        /// </summary>
        private Dictionary<string, Quaretix.InShop.DataConnectors.DataExchangeLayer.LookupTable> _lookupTables = null;

        /// <summary>
        /// Number of calls to the parameterless ReportProgress made so far.
        /// </summary>
        private int _ProgressPosition = 0;

        #endregion

        /// <summary>
        /// Sets only the preferences and eShopGUID, so _connector and _sqlProvider stay null.
        /// Members that use either of them need an instance built with the public constructor.
        /// </summary>
        private MoneyS5XslExtension(Quaretix.InShop.DataConnectors.Configurations.Configuration configuration, IRelationDatabase relationDatabase)
            : base(configuration, relationDatabase)
        {
            preferenceWraper = base.Configuration.GetPreferenceWraper<MoneyS5PreferenceWraper>();
            eShopGUID = base.Configuration.Channels.Export.Binding.GetParameterByName("eShopGUID").Value;
            eShopGUID = eShopGUID.ToUpper();
        }

        public MoneyS5XslExtension(Quaretix.InShop.DataConnectors.Configurations.Configuration configuration, Quaretix.InShop.DataConnectors.Relations.IRelationDatabase relationDatabase, MoneyS5Connector connector)
            : base(configuration, relationDatabase)
        {
            _connector = connector;
            // The provider must come from the connector passed in, because lookup tables and shop
            // settings use its database engine.
            _sqlProvider = connector.getSqlDataProvider();
            preferenceWraper = base.Configuration.GetPreferenceWraper<MoneyS5PreferenceWraper>();
            eShopGUID = base.Configuration.Channels.Export.Binding.GetParameterByName("eShopGUID").Value;
            eShopGUID = eShopGUID.ToUpper();
        }

        /// <summary>
        /// Counts calls and forwards only every 50th one. For example, calls 1 to 49 report nothing
        /// and call 50 reports position 50. It returns an empty string, so a stylesheet can call it
        /// inside an output expression without adding text.
        /// </summary>
        public string ReportProgress()
        {
            _ProgressPosition++;
            if (_ProgressPosition % 50 == 0)
                _connector.DataTransformator.ReportTransformProgress(this, _ProgressPosition);

            return string.Empty;
        }

        /// <summary>
        /// Forwards every call with the caller's own position and total. It does not touch
        /// _ProgressPosition.
        /// </summary>
        public string ReportProgress(int index, int count)
        {
            _connector.DataTransformator.ReportTransformProgress(this, index, count);
            return string.Empty;
        }

        #region RelationDatabase method implementation

        /// <summary>
        /// Works only when the relation database also implements IExtendRelationDatabase, and then
        /// returns the negation of UpdatedByExternalID. Any other relation database makes every
        /// record count as not new.
        /// </summary>
        public override bool IsNewRecordByExternalID(string externalID, string relationTable)
        {
            if (this.RelationDatabase is IExtendRelationDatabase)
            {
                return !(this.RelationDatabase as IExtendRelationDatabase).UpdatedByExternalID(externalID, relationTable);
            }
            return false;
        }

        /// <summary>
        /// Stamps the record with the local current time.
        /// </summary>
        public override void UpdateTimeRecordByInshopID(string inshopID, string relationTable)
        {
            UpdateTimeRecordByInshopID(inshopID, relationTable, DateTime.Now);
        }

        /// <summary>
        /// The InShop ID is translated first, and the transfer time is written only when that gives
        /// a non-empty external ID.
        /// </summary>
        public void UpdateTimeRecordByInshopID(string inshopID, string relationTable, DateTime dateTime)
        {
            string extID = TranslateInShopID(inshopID, relationTable);

            if (!string.IsNullOrEmpty(extID))
            {
                base.RelationDatabase.UpdateLastTransferTime(inshopID, extID, relationTable, dateTime);
            }
        }

		/// <summary>
		/// Uses the conversion strategy with format checking on. An external ID that is empty or
		/// not exactly 36 characters long throws before any lookup.
		/// </summary>
		public override string TranslateExternalID(string externalID, string relationTable, string defaultInShopID)
        {
			return TranslateExternalID(externalID, relationTable, defaultInShopID, GenerateInshopID.ConvertToInshopID);
        }

        /// <summary>
        /// For IDs that are not Money GUIDs, there is no format check, and an unknown ID gets a
        /// fresh random InShop ID.
        /// </summary>
        public string TranslateNonMoneyExternalID(string externalID, string relationTable)
        {
            return TranslateNonMoneyExternalID(externalID, relationTable, null);
        }

        public string TranslateNonMoneyExternalID(string externalID, string relationTable, string defaultInShopID)
        {
            return TranslateExternalID(externalID, relationTable, defaultInShopID, GenerateInshopID.GenereteNewInshopID, false);
        }

        /// <summary>
        /// Always checks the format. The check only takes effect when newGUID is ConvertToInshopID.
        /// </summary>
        public string TranslateExternalID(string externalID, string relationTable, string defaultInShopID, GenerateInshopID newGUID)
        {
            return TranslateExternalID(externalID, relationTable, defaultInShopID, newGUID, true);
        }

        /// <summary>
        /// Stores a file path as the InShop side of the mapping, and GetFullPathProductImg reads it
        /// back later. When ImgFilePath is empty, the external ID itself is stored as the InShop
        /// value.
        /// </summary>
        public string TranslateExternalIDAsImgFilePath(string externalID, string relationTable, string ImgFilePath)
        {
            return TranslateExternalID(externalID, relationTable, ImgFilePath, GenerateInshopID.NoAction, false);
        }

        /// <summary>
        /// Removes the mapping only when one exists, so a missing record is not an error.
        /// </summary>
        public void DeleteExternalIDAsImgFilePath(string externalID, string relationTable)
        {
            if (RelationDatabase.ExistsByExternalID(externalID, relationTable))
                RelationDatabase.DeleteByExternalID(externalID, relationTable);
        }

        /// <summary>
        /// Pokud je zjištěno, že záznam neexistuje vrací prázdný řetězec a vyhýbá se zápisu do relation table
        /// </summary>
        /// <param name="externalID"></param>
        /// <param name="relationTable"></param>
        /// <returns></returns>
        public string TryTranslateExternalID(string externalID, string relationTable)
        {
            // Unlike TranslateExternalID, the stored InShop ID is returned without trimming.
            Record record = base.RelationDatabase.GetRecordByExternalID(externalID, relationTable);
            if (record != null)
                return record.InShopID;
            else
                return string.Empty;
        }


        /// <summary>
        /// Shared path for external-to-InShop translation. An existing record wins. Otherwise
        /// defaultInShopID, when non-empty, is used ahead of the newGUID strategy, and the result
        /// is inserted so later calls return the same value. Example with ConvertToInshopID:
        /// "AC5F39B2-73B3-4961-A1DB-80325C2FB0FE" gives "ac5f39b273b34961a1db80325c2fb0fe".
        /// </summary>
        private string TranslateExternalID(string externalID, string relationTable, string defaultInShopID, GenerateInshopID newGUID, bool CheckInShopFormat)
        {
            // Only the length is checked, not the characters. The check applies only to the
            // ConvertToInshopID strategy.
            if (CheckInShopFormat && newGUID == GenerateInshopID.ConvertToInshopID && (string.IsNullOrEmpty(externalID) || externalID.Length != 36))
                throw new EmptyOrBadInshopIDException(string.Format("ExternalID: \"{0}\" je prázdné nebo má špatný formát.", externalID));

            string inShopId;
            Record record = this.RelationDatabase.GetRecordByExternalID(externalID, relationTable);
            if (record == null)
            {
                if (string.IsNullOrEmpty(defaultInShopID))
                {
                    switch (newGUID)
                    {
                        case GenerateInshopID.NoAction:
                            inShopId = externalID;
                            break;
                        case GenerateInshopID.ConvertToInshopID:
                            inShopId = GetAsInShopGUID(externalID);
                            break;
                        case GenerateInshopID.GenereteNewInshopID:
                            inShopId = CreateNewInshopID();
                            break;
                        default:
                            inShopId = externalID;
                            break;
                    }
                }
                else inShopId = defaultInShopID;

                // Persisting the new pair means the strategy runs only once per external ID and
                // table. A random ID from GenereteNewInshopID stays stable after that.
                record = this.RelationDatabase.Insert(inShopId, externalID, relationTable);
            }

            LogManager.TransformMessage(string.Format("Překlad externího ID : '{0}' => '{1}'", externalID, record.InShopID));
            // The log shows the stored value as it is, while the caller gets it trimmed.
            return record.InShopID.Trim();
        }

        /// <summary>
        /// Uses the route's default relation table.
        /// </summary>
        public string TranslateInShopIDAsNewID(string inShopID)
        {
            return TranslateInShopIDAsNewID(inShopID, Route.DefaultRelationTable);
        }

        public string TranslateInShopIDAsNewID(string inShopID, string relationTable)
        {
            // The format check in TranslateInShopID only fires with ConvertToMoneyID, so passing
            // true together with GenereteNewMoneyID changes nothing here.
            return TranslateInShopID(inShopID, relationTable, null, GenerateMoneyS5ID.GenereteNewMoneyID, true);

        }

        /// <summary>
        /// Uses the conversion strategy with format checking on. See the special handling of the
        /// "Customers" table below.
        /// </summary>
        public override string TranslateInShopID(string inShopID, string relationTable, string defaultExternalID)
        {
            return TranslateInShopID(inShopID, relationTable, defaultExternalID, GenerateMoneyS5ID.ConvertToMoneyID, true);
        }

        public string TranslateNonInShopID(string inShopID, string relationTable)
        {
            return TranslateNonInShopID(inShopID, relationTable, string.Empty);
        }

        /// <summary>
        /// No format check. An unknown InShop ID gets a freshly generated Money ID unless
        /// defaultExternalID is non-empty.
        /// </summary>
        public string TranslateNonInShopID(string inShopID, string relationTable, string defaultExternalID)
        {
            return TranslateInShopID(inShopID, relationTable, defaultExternalID, GenerateMoneyS5ID.GenereteNewMoneyID, false);
        }

        /// <summary>
        /// Pokud je zjištěno, že záznam neexistuje vrací prázdný řetězec a vyhýbá se zápisu do relation table
        /// </summary>
        /// <param name="inShopID"></param>
        /// <param name="relationTable"></param>
        /// <returns></returns>
        public string TryTranslateInShopID(string inShopID, string relationTable)
        {
            Record record = base.RelationDatabase.GetRecordByInShopID(inShopID, relationTable);
            if (record != null)
                return record.ExternalID;
            else
                return string.Empty;
        }

        /// <summary>
        /// Shared path for InShop-to-Money translation, mirroring TranslateExternalID. An existing
        /// record wins, then defaultExternalID, then the newGUID strategy, and a new pair is
        /// inserted.
        /// </summary>
        public string TranslateInShopID(string inShopID, string relationTable, string defaultExternalID, GenerateMoneyS5ID newGUID, bool CheckInShopFormat)
        {
            // A bad ID is one that is empty, not 32 characters long or contains a dash. This
            // branch is reached only with format checking on and the ConvertToMoneyID strategy.
            if (CheckInShopFormat && (string.IsNullOrEmpty(inShopID) || inShopID.Length != 32 || inShopID.Contains("-")) && newGUID == GenerateMoneyS5ID.ConvertToMoneyID)
            {
                // For "Customers", an empty ID returns a fresh Money ID at once without storing a
                // record. A malformed but non-empty ID switches to generating a new Money ID,
                // which is then stored under that malformed ID. Every other table throws.
                if (relationTable == "Customers")
                {
                    if (string.IsNullOrEmpty(inShopID))
                        return CreateNewExternalID();
                    newGUID = GenerateMoneyS5ID.GenereteNewMoneyID;
                }
                else
                    throw new EmptyOrBadInshopIDException(string.Format("InshopID: \"{0}\" je prázdné nebo má špatný formát.", inShopID));
            }

            string externalId;
            Record record = this.RelationDatabase.GetRecordByInShopID(inShopID, relationTable);
            if (record == null)
            {
                if (string.IsNullOrEmpty(defaultExternalID))
                {
                    switch (newGUID)
                    {
                        case GenerateMoneyS5ID.NoAction:
                            externalId = inShopID;
                            break;
                        case GenerateMoneyS5ID.ConvertToMoneyID:
                            // Example: "ac5f39b273b34961a1db80325c2fb0fe" becomes
                            // "AC5F39B2-73B3-4961-A1DB-80325C2FB0FE".
                            externalId = GetAsMoneyGUID(inShopID);
                            break;
                        case GenerateMoneyS5ID.GenereteNewMoneyID:
                            externalId = CreateNewExternalID();
                            break;
                        default:
                            externalId = inShopID;
                            break;
                    }
                }
                else externalId = defaultExternalID;

                // Once inserted, a generated Money ID stays bound to this InShop ID in this table.
                record = this.RelationDatabase.Insert(inShopID, externalId, relationTable);
            }

			LogManager.TransformMessage(string.Format("Překlad InShop ID : '{0}' => '{1}'", inShopID, record.ExternalID));
			return record.ExternalID.Trim();

        }

        /// <summary>
        /// Takes a random GUID without dashes and passes it through GetAsMoneyGUID. The result is
        /// the same GUID in upper-case dashed form.
        /// </summary>
        public override string CreateNewExternalID()
        {
            string newID = GetAsMoneyGUID(System.Guid.NewGuid().ToString().Replace("-", ""));
            LogManager.TransformMessage(string.Format("Bylo vygenerováno nové MoneyID '{0}'.", newID));
            return newID;
        }

        /// <summary>
        /// Guid.ToString gives lower-case hex, so removing the dashes leaves 32 lower-case
        /// characters. That matches the InShop format that TranslateInShopID checks.
        /// </summary>
        public string CreateNewInshopID()
        {
            string newID = System.Guid.NewGuid().ToString().Replace("-", "");
            LogManager.TransformMessage(string.Format("Bylo vygenerováno nové InshopID '{0}'.", newID));
            return newID;
        }

        #endregion

        #region DataExchangeLayer.LookupTable based methods

        /// <summary>
        /// An empty code falls back to the Money home currency from the base class. If that is
        /// empty too, UnmappingValueException is thrown instead of passing an empty code on.
        /// </summary>
        public override string TranslateExternalCurrencyType(string externalCode)
        {
            if (string.IsNullOrEmpty(externalCode))
            {
                externalCode = base.GetExternalHomeCurrency();

                if (string.IsNullOrEmpty(externalCode))
                    throw new UnmappingValueException("Není nastavena základní měna Money.");
            }
            return base.TranslateExternalCurrencyType(externalCode);
        }

        public override bool CanTranslateExternalPricelistType(string externalCode)
        {
            return base.CanTranslateExternalPricelistType(externalCode);
        }

        /// <summary>
        /// Reads each node's InnerXml as a price-list code and stops at the first one that can be
        /// translated. An empty node set returns false.
        /// </summary>
        public bool ExistAnyPriceListMapping(System.Xml.XPath.XPathNodeIterator nodes)
        {
            System.Xml.XPath.XPathNavigator node;
            string value;
            foreach (var item in nodes)
            {
                node = (System.Xml.XPath.XPathNavigator)item;
                value = node.InnerXml;
                if (CanTranslateExternalPricelistType(value))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same scan as ExistAnyPriceListMapping, but tested against language-code mappings.
        /// </summary>
        public bool ExistAnyLanguageMapping(System.Xml.XPath.XPathNodeIterator nodes)
        {
            System.Xml.XPath.XPathNavigator node;
            string value;
            foreach (var item in nodes)
            {
                node = (System.Xml.XPath.XPathNavigator)item;
                value = node.InnerXml;
                if (CanTranslateExternalLanguageCode(value))
                    return true;
            }
            return false;
        }

        public override System.Xml.XPath.XPathNodeIterator TranslateExternalPricelistType(string externalCode)
        {
            return base.TranslateExternalPricelistType(externalCode);
        }

        /// <summary>
        /// A country with no mapping is returned unchanged instead of failing the transformation.
        /// </summary>
        public override string TranslateInShopCountryType(string inShopCode)
        {
            try
            {
                return base.TranslateInShopCountryType(inShopCode);
            }
            catch (UnmappingValueException)
            {
                return inShopCode;
            }
        }

        public string GetGUIDeShop()
        {
            return eShopGUID;
        }

        /// <summary>
        /// Matching ignores case through ToLower, and several spellings share one code. Any
        /// unrecognised text gives 5, and a null state throws NullReferenceException at ToLower.
        /// </summary>
        public override string TranslateExternalOrderState(string state)
        {
            int state_s;
            switch (state.ToLower())
            {
                case "expedována":
                case "expedovana":
                case "vyřízena":
                    state_s = 8;
                    break;
                case "na cestě":
                case "naceste":
                    state_s = 7;
                    break;
                case "prijata":
                    state_s = 2;
                    break;
                case "storno":
                    state_s = 4;
                    break;
                default:
                    state_s = 5;
                    break;
            }
            return state_s.ToString();
        }

        #endregion

        #region Read MS5 configuration

        /// <summary>
        /// Both e-shop IDs are first translated to Money IDs through the base mappings. The pair is
        /// then looked up in the delivery–payment table.
        /// </summary>
        public string TranslateDeliveryPayment(string InshopDeliveryID, string InshopPaymentID)
        {
            string MS5PaymentID = this.TranslateInShopPaymentType(InshopPaymentID);
            string MS5DeliveryID = this.TranslateInShopDeliveryMethod(InshopDeliveryID);
            return LookupMS5DeliveryPayment(MS5DeliveryID, MS5PaymentID);
        }

        private string LookupMS5DeliveryPayment(string MS5DeliveryID, string MS5PaymentID)
        {
            LookupTable table = this.getLookupTable(MS5LookupEnum.DeliveryPayment, LookupDirection.Forward);
            // The key is the delivery ID, then ";", then the payment ID, in the same order as the
            // default key columns ZpusobDopravy_ID and ZpusobPlatby_ID. An unknown pair throws
            // UnmappingValueException.
            string key = MS5DeliveryID + ";" + MS5PaymentID;
            if (table.ContainsKey(key))
                return table[key];
            else
                throw new UnmappingValueException(string.Format("Pro druhy dopravy {0} a platby {1} nebyl nalezen záznam v tabulce ViewDopravaPlatba.", MS5DeliveryID, MS5PaymentID));
        }
        /// <summary>
        /// Settings are read from the database once per instance, and later calls use the cached
        /// object.
        /// </summary>
        public bool GetShopPricesWithVat()
        {
            if (this._ShopSetting == null)
                this._ShopSetting = getMS5ShopSetting();

            return this._ShopSetting.PricesWithVat;
        }

        /// <summary>
        /// Does not store what it reads; GetShopPricesWithVat does the caching. Each call made
        /// while the cache is empty opens a new MoneyS5Access on the provider's connection string.
        /// </summary>
        private MoneyS5ShopSetting getMS5ShopSetting()
        {
            if (this._ShopSetting != null)
            {
                return this._ShopSetting;
            }
            else
            {
                MoneyS5Access data = new MoneyS5Access(this._sqlProvider.DBEngine.ConnectionString);
                return data.GetShopSetting(eShopGUID);
            }
        }

        private LookupTable getLookupTable(MS5LookupEnum lookupType, LookupDirection direction)
        {
            if (this._lookupTables == null)
                this._lookupTables = new Dictionary<string, LookupTable>();

            LookupTable table = null;

            // For example, DeliveryPayment read forward is cached under "DeliveryPayment_Forward".
            // Each direction therefore runs its SQL once per instance.
            string key = lookupType.ToString() + "_" + direction.ToString();

            if (!_lookupTables.ContainsKey(key))
            {
                //vytvoření chybějícího překladové tabulky
                table = this.createLookupTable(lookupType, direction);
                _lookupTables.Add(key, table);
            }
            else
            {
                //vybrání existující překladové tabulky
                table = _lookupTables[key];
            }

            return table;
        }

        /// <summary>
        /// Turns the SQL definition into a table through the provider. For an unsupported lookup
        /// type, the definition passed on is null.
        /// </summary>
        private LookupTable createLookupTable(MS5LookupEnum lookupType, LookupDirection direction)
        {
            LookupSqlTable sqlParameters = this.getLookupSqlParameters(lookupType, direction);
            LookupTable table = this._sqlProvider.createLookupTable(sqlParameters);

            return table;
        }

        /// <summary>
        /// A binding parameter with the enum's name overrides the defaults. Only the parts left
        /// empty are filled in, so a configured SQL statement can keep the default columns.
        /// </summary>
        private LookupSqlTable getLookupSqlParameters(MS5LookupEnum lookupType, LookupDirection lookupDirection)
        {
            LookupSqlTable table = this.findBindLookupSqlTable(lookupType.ToString());

            /* pokud neni nastaven v konfigu, pouziji se implicitni nastaveni */
            if (table == null)
                table = new LookupSqlTable();

            switch (lookupType)
            {
                case MS5LookupEnum.DeliveryPayment:
                    if (string.IsNullOrEmpty(table.sql))
                        table.sql = "select * from S5JET_SCS5_ViewDopravaPlatba";
                    if (table.keys == null || table.keys.Count == 0)
                        table.keys = new List<Column> { new Column("ZpusobDopravy_ID"), new Column("ZpusobPlatby_ID") };
                    if (table.values == null || table.values.Count == 0)
                        table.values = new List<Column> { new Column("GUIDopravaPlatba") };
                    break;
                default:
                    // Any lookup type other than DeliveryPayment yields null here.
                    return null;
            }

            // Reverse swaps the column roles. For DeliveryPayment, GUIDopravaPlatba becomes the
            // key and the two ID columns become the values.
            if (lookupDirection == LookupDirection.Reverse)
            {
                List<Column> cols = table.keys;
                table.keys = table.values;
                table.values = cols;
            }

            return table;
        }

        /// <summary>
        /// Returns the first LookupSqlTable parameter on the current channel's binding whose name
        /// matches, ignoring case, or null if there is none.
        /// </summary>
        private LookupSqlTable findBindLookupSqlTable(string name)
        {
            foreach (Parameter param in _connector.CurrentChannel.Binding.Parameters)
            {
                if (param is LookupSqlTable)
                {
                    LookupSqlTable lookup = param as LookupSqlTable;
                    if (lookup.Name.ToLower() == name.ToLower())
                    {
                        /* nalezen */
                        return lookup;
                    }
                }
            }

            return null;
        }

        #endregion

        #region Get Binding Parameter
        /// <summary>
        /// Name matching ignores case, and the first match wins. It returns null when no parameter
        /// has the name.
        /// </summary>
        private string getBindParameter(string name)
        {
            foreach (Parameter param in _connector.CurrentChannel.Binding.Parameters)
            {
                if (param.Name.ToUpper() == name.ToUpper())
                    return param.Value;
            }

            return null;
        }

        #endregion

        #region External - InShop ID complete

        /// <summary>
        /// Copies source characters in order into each '?' of the mask and pads with '0' once the
        /// source runs out. Characters past the 32nd are dropped, and dashes in the source count as
        /// ordinary characters. For example, "ab12" gives "AB120000-0000-0000-0000-000000000000".
        /// </summary>
        public string GetAsMoneyGUID(string sourceString)
        {
            //0123456789012345678901234567890123456789
            //AC5F39B2-73B3-4961-A1DB-80325C2FB0FE
            string mask = "????????-????-????-????-????????????";
            char placeholder = '?';
            char padding = '0';
            StringBuilder sb = new StringBuilder();
            int r = 0;
            for (int x = 0; x < mask.Length; x++)
            {
                if (mask[x] == placeholder)
                { //najdi ?
                    if (sourceString.Length > r)
                        sb.Append(sourceString[r++]); //vloz misto ? znak
                    else
                        sb.Append(padding);  //je konec zdrojoveho vyrazu - vloz znak 0
                }
                else
                    sb.Append(mask[x]); //vloz znak z masky
            }

            return sb.ToString().ToUpper().Trim();
        }

        /// <summary>
        /// Strips every dash and lower-cases the text. For a well-formed Money GUID, this reverses
        /// GetAsMoneyGUID.
        /// </summary>
        public string GetAsInShopGUID(string sourceString)
        {
            return sourceString.Replace("-", "").ToLower().Trim();
        }

        #endregion

        #region Metody pro vytahnuti spravnych ceny bez dph

        /// <summary>
        /// Returns the order's header price minus the sum of its item prices. With withVat true,
        /// both come from the "WITHVAT" element variants. For example, a header of 1000 and items
        /// of 400 and 550 give 50. The iterator is advanced once, so only its first order is used.
        /// </summary>
        public double CalculateOrderPriceDifference(System.Xml.XPath.XPathNodeIterator orderNode, string withVat)
        {
            string params_specificator = string.Empty;
            if (GetBoolean(withVat))
                params_specificator = "WITHVAT";

            orderNode.MoveNext();

            string documentNumber = orderNode.Current.SelectSingleNode("DOCUMENTNUMBER").InnerXml.Trim();

            decimal priceHeader = 0;
            string priceHeaderStr = orderNode.Current.SelectSingleNode("CUSTOMERPRICE" + params_specificator).InnerXml.Trim();
            // Parsing uses the current culture first, then retries with '.' changed to ','. If
            // both attempts fail, the header quietly stays 0.
            if (!decimal.TryParse(priceHeaderStr, out priceHeader))
                decimal.TryParse(priceHeaderStr.Replace('.', ','), out priceHeader);

            decimal sumProducts = 0;

            XPathNodeIterator products = orderNode.Current.Select("ORDEREDPRODUCTS/ORDEREDPRODUCT/ALLPIECESPRICE" + params_specificator);
            string priceText;
            decimal number;
            foreach (XPathNavigator product in products)
            {
                priceText = product.InnerXml.Trim();
                if (decimal.TryParse(priceText, out number) || decimal.TryParse(priceText.Replace('.', ','), out number))
                {
                    sumProducts += number;
                }
                else
                {
                    // An item that cannot be parsed is passed to ThrowDataTransformException with
                    // its text and the document number, unlike the header, which falls back to 0.
                    ThrowDataTransformException(string.Format("Nelze spočítat cenu položek objednávky {1}, hodnotu {0} se nepodařilo převést na číslo", priceText, documentNumber));
                }
            }

            decimal difference = priceHeader - sumProducts;
            // Converted to double so the stylesheet receives a plain XPath number.
            return (double)difference;
        }
        #endregion

        #region Metody pro stanoveni platne skupiny dan podle country
        /// <summary>
        /// Prefers the invoice address country and uses the delivery address only when that is
        /// empty. Any exception is swallowed, and the result is then whatever was found so far,
        /// usually an empty string.
        /// </summary>
        public string GetCountryTextCode(System.Xml.XPath.XPathNodeIterator orderNode)
        {
            string countryTextCode = string.Empty;
            try
            {
                orderNode.MoveNext();
                XPathNodeIterator accountNode = orderNode.Current.Select("INVOICEADDRESS");
                countryTextCode = GetCountryTextCodeFromAccount(accountNode);
                if (string.IsNullOrEmpty(countryTextCode))
                {
                    accountNode = orderNode.Current.Select("DELIVERYADDRESS");
                    countryTextCode = GetCountryTextCodeFromAccount(accountNode);
                }
            }
            catch { }
            return countryTextCode;
        }

        /// <summary>
        /// Reads COUNTRY/TEXTCODE under the first address node only. A missing address or country
        /// gives an empty string.
        /// </summary>
        public string GetCountryTextCodeFromAccount(System.Xml.XPath.XPathNodeIterator accountNode)
        {
            string countryTextCode = string.Empty;

            if (accountNode.MoveNext())
            {
                XPathNodeIterator countryNode = accountNode.Current.Select("COUNTRY/TEXTCODE");
                if (countryNode.MoveNext())
                {
                    countryTextCode = countryNode.Current.Value;
                }
            }
            return countryTextCode;
        }

        /// <summary>
        /// Takes the first default standard-rate mapping whose InShop code equals the country code
        /// exactly, including case. It returns an empty string when there is none.
        /// </summary>
        public string GetDefaultVatRateValueByCountry(string CountryTextCode)
        {
            string valueVAT = string.Empty;
            List<Quaretix.InShop.DataConnectors.Configurations.Mapping> mapList = Configuration.DefaultStandardRateMapping
                .Where(i => i.InShopCode == CountryTextCode).ToList();
            if (mapList.Count > 0)
            {
                valueVAT = mapList[0].ExternalCode;
            }
            return valueVAT;
        }

        #endregion

        #region for product ImportProductTypes
        public int GetProductTypeForMoneySet()
        {
            return preferenceWraper.ProductTypeForMoneySet;
        }
        public int GetProductTypeForMoneyProduct()
        {
            return preferenceWraper.ProductTypeForMoneyProduct;
        }
        public double GetDeliveryTimeFromMoneyS5(string value)
        {
            return GetDeliveryTimeFromMoneyS5(value, preferenceWraper.DefaultDeliveryTime);
        }
        /// <summary>
        /// Removes a leading "DO " in any case, keeps the text before the next space and parses it
        /// as a number in the current culture. For example, "do 14 days" gives 14, and text that
        /// does not parse gives defaultValue. A null value throws at ToUpper.
        /// </summary>
        public double GetDeliveryTimeFromMoneyS5(string value, double defaultValue)
        {
            string s = value;

            if (s.ToUpper().StartsWith("DO "))
                s = s.Substring(3, s.Length - 3);

            int pos = s.IndexOf(' ');
            // pos > 0 leaves a string that starts with a space untouched. That string then usually
            // fails to parse and returns the default.
            if (pos > 0)
                s = s.Substring(0, pos);

            double result = 0;

            if (double.TryParse(s, out result))
                return result;
            else
                return defaultValue;
        }

        #endregion

        #region for Image ImportProductTypes

        public bool ImportCategoryImg()
        {
            return preferenceWraper.ImportCategoryImg;
        }

        public string GetFullPathCategoryImg(string fileName)
        {
            return System.IO.Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocationImgCategory, fileName);
        }

        /// <summary>
        /// When database images are off, the result is false. When database images are on and file
        /// images are off, the result is true. When both are on, the result is true if database
        /// images take priority, and otherwise only when no file name was given.
        /// </summary>
        public bool ImportProductImgFromDB(string sNonDBName)
        {
            bool useDbImage = false;
            if (preferenceWraper.ImportProductImgDB)
            {
                if (preferenceWraper.ImportProductImg)
                {
                    if (preferenceWraper.PrioritizeImageFromDB)
                        useDbImage = true;
                    else
                        if (string.IsNullOrEmpty(sNonDBName))
                        useDbImage = true;
                }
                else
                {
                    useDbImage = true;
                }
            }
            return useDbImage;
        }

        /// <summary>
        /// Any failure while opening or writing returns false instead of throwing.
        /// </summary>
        private bool SaveData(string FileNamePath, byte[] Data)
        {
            try
            {
                using (FileStream fs = File.OpenWrite(FileNamePath))
                {
                    using (var bw = new BinaryWriter(fs))
                    {
                        bw.Write(Data);
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// FileName is used as a search pattern, so wildcards remove every matching file. Errors
        /// such as a missing folder are ignored.
        /// </summary>
        private void DeleteFile(string FilePath, string FileName)
        {
            try
            {
                string[] _deleteFiles = Directory.GetFiles(FilePath, FileName);
                for (int i = 0; i < _deleteFiles.Length; i++)
                {
                    File.Delete(_deleteFiles[i]);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Accepts Data as a temp-file path only when its first character is not '0', its second is
        /// not 'x', it is at least five characters long and it does not start with "Error". The
        /// file must also exist and be exactly Size bytes long.
        /// </summary>
        private bool TestByteFileByName(string Data, int Size)
        {
            if (Data.Length >= 2)
            {
                if (Data[0] != '0' && Data[1] != 'x')
                {
                    if (Data.Length >= 5 && Data.Substring(0, 5) != "Error")
                    {
                        try
                        {
                            FileInfo fi = new FileInfo(Data);
                            if (fi.Exists && fi.Length == Size)
                                return true;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// With a threshold set and Size at or above it, Data must be the path of a temp file,
        /// which is moved into place. Otherwise Data is Base64 whose decoded length must equal
        /// Size. For example, with a threshold of 100000 and Size 250000, the path branch is used.
        /// Returns the full target path, or an empty string on any rejection or failure.
        /// </summary>
        public string SaveFileFromDB(string sFileName, int Size, string Data)
        {
            if (Size == 0 || string.IsNullOrEmpty(Data))
                return string.Empty;

            bool isFile = false;
            byte[] _Data = null;

            if (preferenceWraper.SizeByteDBArrayToTempFile != int.MaxValue
                && preferenceWraper.SizeByteDBArrayToTempFile <= Size)
            {
                if (TestByteFileByName(Data, Size))
                {
                    isFile = true;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                // Text that is not valid Base64 throws a FormatException here, and it is not
                // caught in this method.
                _Data = Convert.FromBase64String(Data);

                if (_Data.Length != Size)
                {
                    return string.Empty;
                }
            }

            var _path = Configuration.Channels.Import.Locations.SourceFileLocationFromDB;

            try
            {
                if (!Directory.Exists(_path))
                    Directory.CreateDirectory(_path);
            }
            catch (Exception)
            { }

            // Old files with the same name are removed first. File.OpenWrite does not truncate, so
            // a shorter new file would otherwise keep trailing bytes of the old one.
            DeleteFile(_path, sFileName);
            var _FullPath = Path.Combine(_path, sFileName);

            if (isFile)
            {
                FileInfo fi = new FileInfo(Data);

                try
                {
                    // Moving consumes the temp file. If the move fails, the method falls through
                    // and returns an empty string.
                    fi.MoveTo(_FullPath);
                    return _FullPath;
                }
                catch
                {
                }
            }
            else
            {
                if (SaveData(_FullPath, _Data))
                    return _FullPath;
            }

            return string.Empty;
        }

        public string SaveProductImgFromDB(string sFileName, int Size, string Data)
        {
            return SaveFileFromDB(sFileName, Size, Data);
        }

        public string SaveProductAttachmentFromDB(string sFileName, int Size, string Data)
        {
            return SaveFileFromDB(sFileName, Size, Data);
        }

        /// <summary>
        /// When database images apply, the path stored earlier under the default image's GUID is
        /// returned if there is one. Otherwise the file name is combined with the product image
        /// folder.
        /// </summary>
        public string GetFullPathProductImg(string fileName, string GUIDefaultDBImage, string relationTable)
        {
            if (ImportProductImgFromDB(fileName))
            {
                string sFound = TryTranslateExternalID(GUIDefaultDBImage, relationTable);

                if (!string.IsNullOrEmpty(sFound))
                    return (sFound);
            }
            return System.IO.Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocationImgProduct, fileName);
        }

        public bool ImportProductFilesImgFromDB()
        {
            return preferenceWraper.ImportProductImgDB;
        }
        public bool ImportProductAttachmentFromDB()
        {
            return preferenceWraper.ImportProductAttachmentDB;
        }

        /// <summary>
        /// Delegates to the base helper with "." as the search text.
        /// </summary>
        public int StringNormalizeLastIndexOfDot(string str)
        {
            return StringNormalizeLastIndexOf(str, ".");
        }

        #endregion
    }

    /// <summary>
    /// Chooses how TranslateExternalID fills in the InShop ID for an external ID that has no
    /// mapping and no default.
    /// </summary>
    public enum GenerateInshopID
    {
        NoAction = 1,
        ConvertToInshopID = 2,
        GenereteNewInshopID = 3,
    }

    /// <summary>
    /// Chooses how TranslateInShopID fills in the Money ID for an InShop ID that has no mapping and
    /// no default.
    /// </summary>
    public enum GenerateMoneyS5ID
    {
        NoAction = 1,
        ConvertToMoneyID = 2,
        GenereteNewMoneyID = 3,
    }

    /// <summary>
    /// The member name is also the binding parameter name looked up for overrides and part of the
    /// cache key.
    /// </summary>
    public enum MS5LookupEnum
    {
        DeliveryPayment = 0,
    }
}
