/*
 * Serves an XSLT transformation as an extension object, giving stylesheets access to connector
 * preferences, mode-dependent flags, code-list translation through configured mappings, ID pairs
 * kept in relation tables, and small string and database helpers. Most methods read Configuration
 * or Route on demand and keep no state of their own. Mode must be set before the mode-mapping
 * methods run. Two per-instance caches make repeated translations log only once. The
 * local-variable store works only between createLocalVariablesDictionary and
 * deleteLocalVariablesDictionary, and the relation-table methods depend on the relation database
 * passed to the constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.DataConnectors.DataExchangeLayer
{
    /// <summary>
    /// Rozšíření pro XSL transformace, které se nachází ve vytvořené třídě projektu
    /// </summary>
    public class DataConnectorXslExtension : BaseXslExtension
    {
        private Configuration _configuration;
        /// <summary>
        /// Holds "type-code" keys already seen by getCodeAlreadyTranslated, so
        /// CanTranslateExternalPricelistType writes its log lines only on the first test of each
        /// code during this instance's life.
        /// </summary>
        private Hashtable _translatedCodes = new Hashtable();
        /// <summary>
        /// Set by the caller before the transformation starts; GetMode, ImportWithFiles and the
        /// three mode-mapping switches read it, and until it is set it holds the enum's zero value.
        /// </summary>
        private Mode _mode;
        /// <summary>
        /// Stays null when the one-argument constructor is used, so any method that reaches
        /// RelationDatabase then fails on its first call to it.
        /// </summary>
        private IRelationDatabase _relationDatabase;
        /// <summary>
        /// Created lazily by wasTranslateMessage; keys are lowercased "type@code" strings, and only
        /// a key's presence matters, since the stored bool is never read.
        /// </summary>
        Dictionary<string, bool> _translateMessagesTable = null;
        /// <summary>
        /// Null until createLocalVariablesDictionary runs; while null, setLocalVariable drops
        /// writes and getLocalVariable returns an empty string.
        /// </summary>
        Dictionary<string, string> _localVariables = null;

        /// <summary>
        /// Builds an extension with no relation database, usable only by stylesheets that avoid the
        /// methods calling RelationDatabase, such as the Translate...ID, Exists... and
        /// CreateTransferRecord methods.
        /// </summary>
        public DataConnectorXslExtension(Configuration configuration)
            : this(configuration, null)
        {
        }

        public DataConnectorXslExtension(Configuration configuration, IRelationDatabase relationDatabase)
        {
            // Both dependencies are stored once here, and subclasses see them only through the
            // protected read-only properties.
            Configuration = configuration;
            RelationDatabase = relationDatabase;
        }

        /// <summary>
        /// Přechovává obecné nastavení datového konektoru
        /// </summary>
        protected Configuration Configuration
        {
            get { return _configuration; }
            private set { _configuration = value; }
        }

        /// <summary>
        /// Externí relační databáze pro uložení převodní informace
        /// </summary>
        protected IRelationDatabase RelationDatabase
        {
            get { return _relationDatabase; }
            private set { _relationDatabase = value; }
        }

        /// <summary>
        /// Route.Mode
        /// </summary>
        public Mode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Vytvoří default tabulku transferu (Route.DefaultRelationTable)
        /// </summary>
        /// <returns></returns>
        public bool CreateTransferTable()
        {
            // The table name comes from Route; an empty name throws here, before Transform is
            // asked to create anything.
            if (String.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            return Transform.CreateTransferTable(Route.DefaultRelationTable);
        }

        /// <summary>
        /// Vytvoří transferovou tabulku pod daným jménem ( je li to nutné )
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public bool CreateTransferTable(string table)
        {
            return Transform.CreateTransferTable(table);
        }

        /// <summary>
        /// Vytvoří záznam v defaultní tabulce Route.DefaultRelationTable podle podle aktuální 'Route.Mode' 
        /// </summary>
        /// <param name="inShopID"></param>
        /// <param name="extrenalID"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public TransferMode CreateTransferRecord(string inShopID, string extrenalID, string name)
        {
            // Delegates with an empty message and the Undefine state name, which the full overload
            // parses back into States.
            return CreateTransferRecord(inShopID, extrenalID, name, String.Empty, States.Undefine.ToString());
        }

        /// <summary>
        /// Vytvoří záznam v defaultní tabulce Route.DefaultRelationTable podle podle aktuální 'Route.Mode' s doplňujícími informacemi
        /// </summary>
        /// <param name="inShopID"></param>
        /// <param name="extrenalID"></param>
        /// <param name="name"></param>
        /// <param name="message"></param>
        /// <param name="transferState"></param>
        /// <returns></returns>
        public TransferMode CreateTransferRecord(string inShopID, string extrenalID, string name, string message, string transferState)
        {
            if (String.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            // The existing record decides the mode: no record, or a record whose Updated is null,
            // gives Insert, while a record with Updated set gives Update. Returning the chosen
            // mode lets the stylesheet branch between insert and update output.
            Record record = RelationDatabase.GetRecordByInShopID(inShopID, Route.DefaultRelationTable);
            TransferMode transferMode = record == null || record.Updated == null ? TransferMode.Insert : TransferMode.Update;
            // transferState is parsed case-insensitively, so "undefine" and "Undefine" both work;
            // a name that is not a States member makes Enum.Parse throw ArgumentException before
            // Transform writes anything.
            Transform.CreateTransferRecord(inShopID, extrenalID, name, Route.DefaultRelationTable, message,
                                           (States)Enum.Parse(typeof(States), transferState, true),
                                           transferMode);
            return transferMode;
        }

        /// <summary>
        /// Test jestli tato property je přenositelná se zadaným přenosovým zpuůsobem
        /// </summary>
        /// <param name="objectId"></param>
        /// <param name="propertyId"></param>
        /// <param name="transferMode"></param>
        /// <returns></returns>
        public bool IsPropertyTransferEnable(string objectId, string propertyId, string transferMode)
        {
            // Unlike the parse in CreateTransferRecord, this one is case-sensitive, so
            // transferMode must match a TransferMode member name exactly: "Insert" works, "insert"
            // throws.
            TransferMode mode = (TransferMode)Enum.Parse(typeof(TransferMode), transferMode);

            return Configuration.TransferRulesSetting.IsPropertyTransferEnable(objectId, propertyId, mode);
        }

        /// <summary>
        /// Vypíše varovou zprávu do logu
        /// </summary>
        /// <param name="message"></param>
        public void LogWarningMessage(string message)
        {
            // The four-argument EnsureMaxLength also calls this to report truncated fields.
            LogManager.TransformMessage(MessageType.Warning, message);
        }

        /// <summary>
        /// Vypíše informační zprávu do logu
        /// </summary>
        /// <param name="message"></param>
        public void LogInfoMessage(string message)
        {
            LogManager.TransformMessage(MessageType.Info, message);
        }


        #region New methods from ver.5.0

        /// <summary>
        /// na základě <preferenceName>  načte hodnotu
        /// </summary>
        /// <param name="preferenceName"></param>
        /// <returns></returns>
        public virtual string GetPreferenceValue(string preferenceName)
        {
            // GetSavePreference may return null for an unknown name; that case yields an empty
            // string rather than null, so the stylesheet always receives a string.
            Preference preference = Configuration.PreferenceWraper.GetSavePreference(preferenceName);
            if (preference != null)
                return preference.Value;

            return string.Empty;
        }

        /// <summary>
        /// na základě testExpression vrací 
        /// </summary>
        /// <param name="testExpression"></param>
        /// <param name="femaleResult"></param>
        /// <param name="maleResult"></param>
        /// <returns></returns>
        public virtual string GetSex(string testExpression, string femaleResult, string maleResult)
        {
            // Decides by suffix alone, case-sensitively: a value ending in "ová" or "ova" gives
            // femaleResult, while the same letters in capitals or any other ending give
            // maleResult. A null testExpression throws.
            return (testExpression.EndsWith("ová") || testExpression.EndsWith("ova")) ? femaleResult : maleResult;
        }

        /// <summary>
        /// Zjistí jestli se používá účetní roky
        /// </summary>
        /// <returns></returns>
        public virtual bool UseAccountingYear()
        {
            return Configuration.PreferenceWraper.UseAccountingYear;
        }

        /// <summary>
        /// Get Accounting Year from attribute
        /// </summary>
        /// <returns>DateTime</returns>
        public DateTime GetAccountingYearFrom()
        {
            // The IsOrderValid... methods compare against this bound and GetAccountingYearTo
            // inclusively.
            return Configuration.PreferenceWraper.AccountingYearFrom;
        }

        /// <summary>
        /// Get Ignore Orders To
        /// </summary>
        /// <returns>DateTime</returns>
        public DateTime GetIgnoreOrdersTo()
        {
            return Configuration.PreferenceWraper.OrderDateTimeIgnoreTo;
        }

        /// <summary>
        /// Get Accounting Year to attribute
        /// </summary>
        /// <returns>DateTime</returns>
        public DateTime GetAccountingYearTo()
        {
            return Configuration.PreferenceWraper.AccountingYearTo;
        }

        public virtual bool IsOrderValidByAccountingYear(string datetime)
        {
            // When accounting years are off, the string is never parsed, so even unparseable text
            // returns true. When they are on, DateTime.Parse uses the current culture and both
            // bounds are inclusive, so a date equal to GetAccountingYearTo() still passes.
            if (UseAccountingYear())
            {
                DateTime dateTime = DateTime.Parse(datetime);
                return dateTime >= GetAccountingYearFrom() && dateTime <= GetAccountingYearTo();
            }

            return true;
        }

        public virtual bool IsOrderValidByDateCreated(string dateCreated)
        {
            // Unlike IsOrderValidByAccountingYear, the date is parsed in every case, so malformed
            // text throws even when accounting years are off.
            DateTime dateTime = DateTime.Parse(dateCreated);
            bool retValue = true;

            if (UseAccountingYear())
            {
                retValue = dateTime >= GetAccountingYearFrom() && dateTime <= GetAccountingYearTo();
            }

            // The ignore limit is applied only after the accounting-year test has passed, and it
            // is inclusive: a creation time equal to OrderDateTimeIgnoreTo is valid, and any
            // earlier one is rejected.
            DateTime dateTimeOrderIgnoreTo = GetIgnoreOrdersTo();
            if (retValue == true)
            {
                retValue = dateTime >= dateTimeOrderIgnoreTo;
            }

            return retValue;
        }

        public bool IsAllowCustomer(string inShopCustomerID)
        {
            // IgnoreCustomers is a semicolon-separated list matched exactly and case-sensitively.
            // With "12;15", the ID "15" is refused, but " 15" or "150" is allowed, because there
            // is no trimming and no partial matching.
            return !new List<string>(Configuration.PreferenceWraper.IgnoreCustomers.Split(';')).Contains(inShopCustomerID);
        }

        public bool IsAllowOrderCustomer(string inShopCustomerID)
        {
            // Uses the same rule as IsAllowCustomer but reads IgnoreOrderCustomers, so a customer
            // can be excluded from orders while still being allowed as a customer.
            return !new List<string>(Configuration.PreferenceWraper.IgnoreOrderCustomers.Split(';')).Contains(inShopCustomerID);
        }

        public string GetNewLevelParentLevel()
        {
            // An empty preference throws DataTransformException instead of returning an empty
            // string to the stylesheet.
            if (String.IsNullOrEmpty(Configuration.PreferenceWraper.NewLevelParentLevel))
                throw new DataTransformException("Preference NewLevelParentLevel is not set!");

            return Configuration.PreferenceWraper.NewLevelParentLevel;
        }

        public int GetNewLevelParentLevelType()
        {
            return Configuration.PreferenceWraper.NewLevelParentLevelType;
        }

        public string GetExternalHomeCurrency()
        {
            return Configuration.PreferenceWraper.ExternalHomeCurrency;
        }

        public bool GetUsePriceWithVat()
        {
            return Configuration.PreferenceWraper.UsePriceWithVat;
        }

        public bool GetUseChargesWithVat()
        {
            return Configuration.PreferenceWraper.UseChargesWithVat;
        }

        public bool GetWithoutAlreadyExportedOrders()
        {
            // This method and the two Omit methods below invert the stored "With..." flags, so a
            // true WithAlreadyExportedOrders preference returns false here.
            return !Configuration.PreferenceWraper.WithAlreadyExportedOrders;
        }

        public bool GetOmitOrdersWithoutAddress()
        {
            return !Configuration.PreferenceWraper.WithOrdersWithoutAddress;
        }

        public bool GetOmitOrdersWithoutItems()
        {
            return !Configuration.PreferenceWraper.WithOrdersWithoutItems;
        }

        public string BackupExportSourceFile(string file)
        {
            // Path.Combine returns file unchanged when it is already rooted, so an absolute path
            // skips SourceDataLocation. The combined path is both handed to the backup and
            // returned.
            string fullPathFile = System.IO.Path.Combine(Configuration.Channels.Export.Locations.SourceDataLocation, file);
            LogManager.BackupFile(BackupFolder.SourceFiles, fullPathFile);
            return fullPathFile;
        }

        public bool IsOrderInForeignCurrency(string rootCurrency, string currency)
        {
            // An empty rootCurrency returns false without any comparison. Otherwise codes compare
            // case-insensitively, so "CZK" against "czk" gives false. A null currency with a
            // non-empty root throws.
            if (string.IsNullOrEmpty(rootCurrency))
                return false;

            return rootCurrency.ToLower() != currency.ToLower();
        }
        /// <summary>
        /// Po zadané relativní cestě k thumb obrázku s vrátí plná cesta k nýmu.
        /// Pokud neexistuje tato cesta vrací prázdný string.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public virtual string GetFullThumbPath(string file)
        {
            // Resolves against the import SourceFileLocation. A missing file is signalled by an
            // empty string rather than null, so the stylesheet can test string length.
            string fullPathFile = System.IO.Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocation, file);
            if (System.IO.File.Exists(fullPathFile)) return fullPathFile;
            return string.Empty;
        }
        /// <summary>
        /// Po zadané relativní cestě k picture obrázku s vrátí plná cesta k nýmu.
        /// Pokud neexistuje tato cesta vrací prázdný string.
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public virtual string GetFullPicturePath(string file)
        {
            // Performs the same lookup as GetFullThumbPath, against the same import location.
            string fullPathFile = System.IO.Path.Combine(Configuration.Channels.Import.Locations.SourceFileLocation, file);
            if (System.IO.File.Exists(fullPathFile)) return fullPathFile;
            return string.Empty;
        }
        public string GetMode()
        {
            // Returns the enum member name, which ImportWithFiles searches as text.
            return Mode.ToString();
        }
        /// <summary>
        /// Informační funkce - zjistí mód '01_mirror.xml' importu podle módu definovaného v enumu Route.Mode
        /// </summary>
        /// <returns></returns>
        public virtual string GetModeAsXmlModeValue()
        {
            // Only AllMirror and AllWithFilesMirror map to "all"; None maps to an empty string and
            // the other six listed modes map to "change". A Mode value outside these nine members
            // reaches default and throws DataConnectorException.
            switch (Mode)
            {
                case Mode.None: return String.Empty;
                case Mode.All: return "change";
                case Mode.OnlyChange: return "change";
                case Mode.AllWithFiles: return "change";
                case Mode.OnlyChangeWithFiles: return "change";
                case Mode.AllMirror: return "all";
                case Mode.OnlyChangeMirror: return "change";
                case Mode.AllWithFilesMirror: return "all";
                case Mode.OnlyChangeWithFilesMirror: return "change";

                default: throw new DataConnectorException(String.Format("Mapování pro mód {0} není definováno.", Mode));
            }
        }
        /// <summary>
        /// Informační funkce - zjistí mód '03_product.xml' importu podle módu definovaného v enumu Route.Mode
        /// </summary>
        /// <returns></returns>
        public virtual string GetProductModeAsXmlModeValue()
        {
            // Differs from GetModeAsXmlModeValue in that every "All..." mode, mirror or not, maps
            // to "all": Mode.All yields "all" here but "change" there.
            switch (Mode)
            {
                case Mode.None: return String.Empty;
                case Mode.All: return "all";
                case Mode.OnlyChange: return "change";
                case Mode.AllWithFiles: return "all";
                case Mode.OnlyChangeWithFiles: return "change";
                case Mode.AllMirror: return "all";
                case Mode.OnlyChangeMirror: return "change";
                case Mode.AllWithFilesMirror: return "all";
                case Mode.OnlyChangeWithFilesMirror: return "change";

                default: throw new DataConnectorException(String.Format("Mapování pro mód {0} není definováno.", Mode));
            }
        }

        /// <summary>
        /// Informační funkce - zjistí mód query importu podle módu definovaného v enumu Route.Mode
        /// </summary>
        /// <returns></returns>
        public virtual string GetModeAsXmlBindModeValue()
        {
            // Follows the same split as GetModeAsXmlModeValue, returning "bind_all" where that
            // method returns "all" and "bind_changes" where it returns "change".
            switch (Mode)
            {
                case Mode.None: return String.Empty;
                case Mode.All: return "bind_changes";
                case Mode.OnlyChange: return "bind_changes";
                case Mode.AllWithFiles: return "bind_changes";
                case Mode.OnlyChangeWithFiles: return "bind_changes";
                case Mode.AllMirror: return "bind_all";
                case Mode.OnlyChangeMirror: return "bind_changes";
                case Mode.AllWithFilesMirror: return "bind_all";
                case Mode.OnlyChangeWithFilesMirror: return "bind_changes";

                default: throw new DataConnectorException(String.Format("Mapování pro mód {0} není definováno.", Mode));
            }
        }

        public bool IsAukroItem(string text)
        {
            // Null or empty text is never an item. Otherwise the marker is case-sensitive and may
            // appear anywhere: "x AUKRO: 5" gives true, "aukro:5" gives false.
            if( String.IsNullOrEmpty(text))
                return false;
            if (text.IndexOf("AUKRO:") == -1)
                return false;

            return true;
        }

        /// <summary>
        /// Test na existenci souboru
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool FileExists(string path)
        {
            if (String.IsNullOrEmpty(path))
                return false;

            return System.IO.File.Exists(path);
        }

        public bool ProductParameterAsSelectable()
        {
            return Configuration.PreferenceWraper.ProductParameterAsSelectable;
        }
        /// <summary>
        /// Jestli exportovat se soubory
        /// </summary>
        /// <returns></returns>
        public bool ImportWithFiles()
        {
            // Depends on enum member names: AllWithFiles, OnlyChangeWithFiles, AllWithFilesMirror
            // and OnlyChangeWithFilesMirror contain "WithFiles" and return true, so renaming a
            // member changes the answer.
            return GetMode().Contains("WithFiles");
        }
        #endregion


        #region Service StringProceures


        /// <summary>
        /// Turns one service-charge setting and its amount into a yes or no on making the charge a
        /// separate order item. OnlyWithValue needs a positive amount, while
        /// OnlyWithValueAndDiscount also accepts negatives: for -50 the first gives false and the
        /// second true. A setting outside the four cases reaches the final line, which behaves like
        /// OnlyWithValueAndDiscount.
        /// </summary>
        private bool GetItemAsOrderItem(ServicesAsOrderItem settingsOrderItem, double value)
        {
            switch (settingsOrderItem)
            {
                case ServicesAsOrderItem.Always:
                    return true;
                case ServicesAsOrderItem.Never:
                    return false;
                case ServicesAsOrderItem.OnlyWithValue:
                    return value > 0;
                case ServicesAsOrderItem.OnlyWithValueAndDiscount:
                    return value != 0;
            }
            return value != 0;
        }

        public bool GetPostageAsOrderItem(double value)
        {
            // Postage, packing and payment share GetItemAsOrderItem, and each passes only its own
            // preference.
            return GetItemAsOrderItem(Configuration.PreferenceWraper.PostageAsOrderItem, value);
        }

        public bool GetPackingAsOrderItem(double value)
        {
            return GetItemAsOrderItem(Configuration.PreferenceWraper.PackingAsOrderItem, value);
        }

        public bool GetPaymentAsOrderItem(double value)
        {
            return GetItemAsOrderItem(Configuration.PreferenceWraper.PaymentAsOrderItem, value);
        }

        public string GetPostageAsOrderItemText(string defaultText)
        {
            // A null or empty configured text falls back to the stylesheet's defaultText; the
            // packing and payment variants below use the same fallback.
            return String.IsNullOrEmpty(Configuration.PreferenceWraper.PostageAsOrderItemText) ? defaultText : Configuration.PreferenceWraper.PostageAsOrderItemText;
        }

        public string GetPackingAsOrderItemText(string defaultText)
        {
            return String.IsNullOrEmpty(Configuration.PreferenceWraper.PackingAsOrderItemText) ? defaultText : Configuration.PreferenceWraper.PackingAsOrderItemText;
        }

        public string GetPaymentAsOrderItemText(string defaultText)
        {
            return String.IsNullOrEmpty(Configuration.PreferenceWraper.PaymentAsOrderItemText) ? defaultText : Configuration.PreferenceWraper.PaymentAsOrderItemText;
        }
        public string GetPostageAsOrderItemVatRate()
        {
            // VAT rates are passed through as stored strings, with no parsing and no fallback.
            return Configuration.PreferenceWraper.PostageAsOrderItemVatRate;
        }
        public string GetPaymentAsOrderItemVatRate()
        {
            return Configuration.PreferenceWraper.PaymentAsOrderItemVatRate;
        }
        public string GetPackingAsOrderItemVatRate()
        {
            return Configuration.PreferenceWraper.PackingAsOrderItemVatRate;
        }

        #endregion


        #region Relationships

        /// <summary>
        /// Najde InShopID v defaultní relační tabulce Route.DefaultRelationTable pomocí externího ID. 
        /// Pokuď neexistuje je automaticky vytvořen nový záznam.
        /// </summary>
        /// <param name="externalID"></param>
        /// <returns></returns>
        public string TranslateExternalID(string externalID)
        {
            // Only the default-table overloads check the table name; the explicit-table overloads
            // pass relationTable on without checking it.
            if (String.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            return TranslateExternalID(externalID, Route.DefaultRelationTable);
        }

        /// <summary>
        /// Najde InShopID v zadané relační tabulce pomocí externího ID. 
        /// Pokuď neexistuje je automaticky vytvořen nový záznam.
        /// </summary>
        /// <param name="externalID"></param>
        /// <param name="relationTable"></param>
        /// <returns></returns>
        public string TranslateExternalID(string externalID, string relationTable)
        {
            return TranslateExternalID(externalID, relationTable, null);
        }

        /// <summary>
        /// Najde InShopID v zadané relační tabulce pomocí externího ID. 
        /// Pokuď neexistuje je automaticky vytvořen nový záznam.
        /// </summary>
        /// <param name="externalID"></param>
        /// <param name="relationTable"></param>
        /// <returns></returns>
        public virtual string TranslateExternalID(string externalID, string relationTable, string defaultInShopID)
        {
            // kontrola
            if (String.IsNullOrEmpty(externalID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionExternalID, externalID));

            // uložit se
            Record record = RelationDatabase.GetRecordByExternalID(externalID, relationTable);
            // When no record is found, a new pair is stored, using defaultInShopID when one is
            // given and otherwise CreateInShopID(). That call goes through the parameterless
            // overload, so an override receives Route.DefaultRelationTable rather than
            // relationTable. An existing record is returned as found, and defaultInShopID is then
            // ignored.
            if (record == null)
                record = RelationDatabase.Insert(String.IsNullOrEmpty(defaultInShopID) ? CreateInShopID() : defaultInShopID, externalID, relationTable);

            // vrátit
            LogManager.TransformMessage(string.Format("Překlad externího ID : '{0}' => '{1}'", externalID, record.InShopID));
            // The stored ID is trimmed before it is returned, so surrounding spaces do not reach
            // the output; the log line above shows the value untrimmed.
            return record.InShopID.Trim();
        }
        /// <summary>
        /// Najde InShopID v zadané relační tabulce pomocí externího ID. 
        /// Pokuď neexistuje je automaticky vytvořen nový záznam.
        /// </summary>
        /// <param name="externalID"></param>
        /// <param name="relationTable"></param>
        /// <returns></returns>
        public virtual string TranslateExternalIDAsNewInshopID(string externalID, string relationTable, string newInShopID)
        {
            // kontrola
            if (String.IsNullOrEmpty(externalID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionExternalID, externalID));
            // Both IDs are checked before the delete, so a rejected call leaves the table
            // unchanged. Removing the externalID row first makes the lookup in TranslateExternalID
            // miss, so it stores newInShopID instead of returning the old pairing.
            if (String.IsNullOrEmpty(newInShopID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionInShopID, newInShopID));

            // uložit se
            RelationDatabase.DeleteByExternalID(externalID, relationTable);

            // vrátit
            return TranslateExternalID(externalID, relationTable, newInShopID);
        }

        /// <summary>
        /// Najde externí ID v defaultní relační tabulce Route.DefaultRelationTable pomocí InShopID. 
        /// Pokuď neexistuje je automaticky vytvořen nový záznam.
        /// </summary>
        /// <param name="inShopID"></param>
        /// <returns></returns>
        public string TranslateInShopID(string inShopID)
        {
            // Guards the default-table overload in the same way as TranslateExternalID.
            if (String.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            return TranslateInShopID(inShopID, Route.DefaultRelationTable);
        }

        /// <summary>
        /// Najde externí ID v zadané relační tabulce pomocí InShopID. 
        /// Pokuď neexistuje je automaticky vytvořen nový záznam.
        /// </summary>
        /// <param name="inShopID"></param>
        /// <param name="relationTable"></param>
        /// <returns></returns>
        public string TranslateInShopID(string inShopID, string relationTable)
        {
            return TranslateInShopID(inShopID, relationTable, null);
        }

        /// <summary>
        /// Najde externí ID v zadané relační tabulce pomocí InShopID. 
        /// Pokuď neexistuje je automaticky vytvořen nový záznam.
        /// </summary>
        /// <param name="inShopID"></param>
        /// <param name="relationTable"></param>
        /// <returns></returns>
        public virtual string TranslateInShopID(string inShopID, string relationTable, string defaultExternalID)
        {
            // kontrola
            if (String.IsNullOrEmpty(inShopID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionInShopID, inShopID));

            // uložit se
            Record record = RelationDatabase.GetRecordByInShopID(inShopID, relationTable);
            // Mirrors TranslateExternalID: when no record is found, it stores defaultExternalID or
            // a CreateNewExternalID() value, generated through the parameterless overload with
            // Route.DefaultRelationTable. The returned ExternalID is trimmed, and a found record's
            // ExternalID wins over defaultExternalID.
            if (record == null)
                record = RelationDatabase.Insert(inShopID, String.IsNullOrEmpty(defaultExternalID) ? CreateNewExternalID() : defaultExternalID, relationTable);

            // vrátit
            LogManager.TransformMessage(string.Format("Překlad InShop ID : '{0}' => '{1}'", inShopID, record.ExternalID));
            return record.ExternalID.Trim();
        }

        /// <summary>
        /// Najde externí ID v zadané relační tabulce pomocí InShopID. 
        /// Pokuď neexistuje je automaticky vytvořen nový záznam.
        /// </summary>
        /// <param name="inShopID"></param>
        /// <param name="relationTable"></param>
        /// <returns></returns>
        public virtual string TranslateInshopIDAsNewExternalID(string inShopID, string relationTable, string newExternalID)
        {
            // kontrola
            if (String.IsNullOrEmpty(inShopID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionInShopID, inShopID));
            // Both IDs are validated before the inShopID row is deleted, so TranslateInShopID then
            // misses and inserts the pair with newExternalID.
            if (String.IsNullOrEmpty(newExternalID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionExternalID, newExternalID));

            // uložit se
            RelationDatabase.DeleteByInShopID(inShopID, relationTable);

            // vrátit
            return TranslateInShopID(inShopID, relationTable, newExternalID);
        }

        public bool IsNewRecordByExternalID(string externalID)
        {
            // Forwards to the virtual two-argument overload with Route.DefaultRelationTable and,
            // unlike the Exists... wrappers, does not first check that the name is set.
            return IsNewRecordByExternalID(externalID, Route.DefaultRelationTable);
        }

        public virtual bool IsNewRecordByExternalID(string externalID, string relationTable)
        {
            throw new Exception("Method IsNewRecordByExternalID is not implemented.");
        }

        public void UpdateTimeRecordByExternalID(string externalID)
        {
            UpdateTimeRecordByExternalID(externalID, Route.DefaultRelationTable);
        }

        public virtual void UpdateTimeRecordByExternalID(string externalID, string relationTable)
        {
            throw new Exception("Method UpdateTimeRecordByExternalID is not implemented.");
        }

        public bool IsNewRecordByInshopID(string inshopID)
        {
            return IsNewRecordByInshopID(inshopID, Route.DefaultRelationTable);
        }

        public virtual bool IsNewRecordByInshopID(string inshopID, string relationTable)
        {
            throw new Exception("Method IsNewRecordByInshopID is not implemented.");
        }

        public void UpdateTimeRecordByInshopID(string inshopID)
        {
            UpdateTimeRecordByInshopID(inshopID, Route.DefaultRelationTable);
        }

        public virtual void UpdateTimeRecordByInshopID(string inshopID, string relationTable)
        {
            throw new Exception("Method UpdateTimeRecordByInshopID is not implemented.");
        }

        public bool ExistsExternalID(string externalID)
        {
            if (String.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            return ExistsExternalID(externalID, Route.DefaultRelationTable);
        }

        public virtual bool ExistsExternalID(string externalID, string relationTable)
        {
            try
            {
                // An empty externalID throws EmptyIDException instead of returning false, so
                // callers must rule out emptiness before asking.
                if (String.IsNullOrEmpty(externalID))
                    throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionExternalID, relationTable));

                return RelationDatabase.ExistsByExternalID(externalID, relationTable);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public bool ExistsExternalIDForInshopID(string InShopID)
        {
            if (String.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            return ExistsExternalIDForInshopID(InShopID, Route.DefaultRelationTable);
        }

        public virtual bool ExistsExternalIDForInshopID(string InShopID, string relationTable)
        {
            if (String.IsNullOrEmpty(InShopID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionInShopID, relationTable));
            if (String.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            // Existence here means a record is found and its ExternalID is non-empty; a record
            // holding an empty ExternalID counts as absent.
            Record retRow = RelationDatabase.GetRecordByInShopID(InShopID, relationTable);
            if (retRow != null)
            {
                if (!String.IsNullOrEmpty(retRow.ExternalID))
                    return true;
            }

            return false;
        }
        public bool ExistsInShopID(string inShopID)
        {
            if (String.IsNullOrEmpty(Route.DefaultRelationTable))
                throw new DataTransformException("DefaultRelationTable on Route is not define.");

            return ExistsInShopID(inShopID, Route.DefaultRelationTable);
        }

        public virtual bool ExistsInShopID(string inShopID, string relationTable)
        {
            if (String.IsNullOrEmpty(inShopID))
                throw new EmptyIDException(string.Format(ExceptionsMessages.EmptyIDExceptionInShopID, relationTable));

            // After the empty-ID check, the relation database alone decides whether the ID exists.
            return RelationDatabase.ExistsByInShopID(inShopID, relationTable);
        }

        public virtual string CreateNewExternalID()
        {
            return CreateNewExternalID(Route.DefaultRelationTable);
        }

        public virtual string CreateInShopID()
        {
            return CreateInShopID(Route.DefaultRelationTable);
        }

        public virtual string CreateNewExternalID(string relationTable)
        {
            // The base version ignores relationTable and returns a new GUID in its 36-character
            // hyphenated form; an override can use the table name to build table-specific IDs.
            return Guid.NewGuid().ToString();
        }

        public virtual string CreateInShopID(string relationTable)
        {
            // Uses the same GUID form as CreateNewExternalID, and relationTable is likewise unused
            // here.
            return Guid.NewGuid().ToString();
        }


        #endregion Relationships

        #region Translates


        /// <summary>
        /// Udělá iterátor z dodaného zdroje
        /// </summary>
        /// <param name="mappingValues"></param>
        /// <returns></returns>
        private XPathNodeIterator GetXmlMappingValues(List<Mapping> mappingValues)
        {
            // Builds a "mappings" root element holding one "mapping" child per list entry, in list
            // order, so a stylesheet can loop over several results. Each Parameter with a
            // non-empty name becomes an attribute, and a repeated name keeps the last value set.
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("mappings"));
            foreach (Mapping mapping in mappingValues)
            {
                XmlElement mappingElement = doc.CreateElement("mapping");

                foreach (Parameter parameter in mapping.Parameters)
                {
                    if (!String.IsNullOrEmpty(parameter.Name))
                        mappingElement.SetAttribute(parameter.Name, parameter.Value);
                }

                // The element text is DefaultInShopCode for a DefaultMapping and InShopCode for
                // any other entry.
                mappingElement.AppendChild(doc.CreateTextNode(mapping is DefaultMapping ? ((DefaultMapping)mapping).DefaultInShopCode : mapping.InShopCode));
                doc.DocumentElement.AppendChild(mappingElement);
            }
            XPathNavigator navigator = doc.CreateNavigator();
            return navigator.Select("/mappings/mapping");
        }


        private string TryTranslateInShopCode(IEnumerable<Mapping> source, string inShopCode)
        {
            string retValue = null;
            // An exact, case-sensitive match on InShopCode wins, and its ExternalCode is returned
            // as stored. Without a match, the first DefaultMapping supplies DefaultExternalCode,
            // and an empty default becomes null, so callers see a single "no mapping" signal.
            // Example: with "CZ"→"Czech" plus a default "OTHER", "CZ" gives "Czech" and "SK" gives
            // "OTHER"; without the default, "SK" gives null.
            Mapping item = source.FirstOrDefault(i => i.InShopCode == inShopCode);
            if (item != null)
            {
                retValue = item.ExternalCode;
            }
            else
            {
                item = source.FirstOrDefault(i => i is DefaultMapping);
                if (item != null)
                    retValue = ((DefaultMapping)item).DefaultExternalCode;

                if (String.IsNullOrEmpty(retValue))
                    retValue = null;
            }

            return retValue;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="externalCode">Externí kód</param>
        /// <returns></returns>
        private string TryTranslateExternalCode(IEnumerable<Mapping> source, string externalCode)
        {
            string retValue = null;
            // Reverse lookup by ExternalCode with the same fallback rule, taking DefaultInShopCode
            // from the first DefaultMapping.
            Mapping item = source.FirstOrDefault(i => i.ExternalCode == externalCode);
            if (item != null)
            {
                retValue = item.InShopCode;
            }
            else
            {
                item = source.FirstOrDefault(i => i is DefaultMapping);
                if (item != null)
                    retValue = ((DefaultMapping)item).DefaultInShopCode;

                if (String.IsNullOrEmpty(retValue))
                    retValue = null;
            }
            return retValue;
        }

        public virtual string TranslateInShopPaymentType(string inShopCode)
        {
            // A null result means neither a match nor a usable default. The Translate... methods
            // turn that into UnmappingValueException, while the TryTranslate... and
            // CanTranslate... variants return a value instead.
            string retValue = TryTranslateInShopCode(Configuration.PaymentTypesMapping, inShopCode);
            if (retValue == null)
                throw new UnmappingValueException(
                    String.Format("Pro typ platby {0} nebylo provedeno namapování na její odpovídající hodnotu v externím datovém zdroji.", inShopCode));
            // Payment and order-state translations log on every call, whereas rate, country,
            // currency, language and pricelist translations log each code only once through
            // wasTranslateMessage.
            LogManager.TransformMessage(string.Format("Překlad kódu platby z InShopu : '{0}' => '{1}'", inShopCode, retValue));
            return retValue;
        }

        public virtual string TranslateInShopDeliveryMethod(string inShopCode)
        {
            string retValue = TryTranslateInShopCode(Configuration.DeliveryMethodsMapping, inShopCode);
            if (retValue == null)
                throw new UnmappingValueException(
                    String.Format("Pro druh dopravy {0} nebylo provedeno namapování na jemu odpovídající hodnotu v externím datovém zdroji.", inShopCode));
            LogManager.TransformMessage(string.Format("Překlad druhu dopravy z InShopu : '{0}' => '{1}'", inShopCode, retValue));
            return retValue;
        }

        public virtual string TranslateExternalPaymentType(string externalCode)
        {
            string retValue = TryTranslateExternalCode(Configuration.PaymentTypesMapping, externalCode);
            if (retValue == null)
                throw new UnmappingValueException(
                    String.Format("Pro typ platby {0} nebylo provedeno namapování na její odpovídající hodnotu v InShopu.", externalCode));
            LogManager.TransformMessage(string.Format("Překlad kódu platby do InShopu : '{0}' => '{1}'", externalCode, retValue));
            return retValue;
        }

        public virtual string TranslateInShopRateType(string inShopCode)
        {
            string retValue = TryTranslateInShopCode(Configuration.RateTypesMapping, inShopCode);
            if (retValue == null)
                throw new UnmappingValueException(
                    String.Format("Pro daň {0} nebylo provedeno namapování na její odpovídající hodnotu v externím datovém zdroji.", inShopCode));
            // wasTranslateMessage both tests and records, so only the first translation of a given
            // code under this type key is logged; the opposite direction uses its own key and logs
            // separately.
            if (!wasTranslateMessage("InshopVatRate", inShopCode))
                LogManager.TransformMessage(string.Format("Překlad kódu daně z InShopu : '{0}' => '{1}'", inShopCode, retValue));
            return retValue;
        }

        public virtual string TranslateExternalRateType(string externalCode)
        {
            string retValue = TryTranslateExternalCode(Configuration.RateTypesMapping, externalCode);
            if (retValue == null)
                throw new UnmappingValueException(
                    String.Format("Pro daň {0} nebylo provedeno namapování na její odpovídající hodnotu v InShopu.", externalCode));
            if (!wasTranslateMessage("ExternalVatRate", externalCode))
                LogManager.TransformMessage(string.Format("Překlad kódu daně do InShopu : '{0}' => '{1}'", externalCode, retValue));
            return retValue;
        }

        public virtual string TranslateInShopCountryType(string inShopCode)
        {
            string retValue = TryTranslateInShopCode(Configuration.CountryMapping, inShopCode);
            if (retValue == null)
                throw new UnmappingValueException(
                    String.Format("Pro zemi {0} nebylo provedeno namapování na její odpovídající hodnotu v externím datovém zdroji.", inShopCode));
            if (!wasTranslateMessage("InshopCountry", inShopCode))
                LogManager.TransformMessage(string.Format("Překlad kódu země z InShopu : '{0}' => '{1}'", inShopCode, retValue));
            return retValue;
        }

        public virtual string TranslateExternalCountryType(string externalCode)
        {
            string retValue = TryTranslateExternalCode(Configuration.CountryMapping, externalCode);
            if (retValue == null)
                throw new UnmappingValueException(
                    String.Format("Pro zemi {0} nebylo provedeno namapování na její odpovídající hodnotu v InShopu.", externalCode));
            if (!wasTranslateMessage("ExternalCountry", externalCode))
                LogManager.TransformMessage(string.Format("Překlad kódu země do InShopu : '{0}' => '{1}'", externalCode, retValue));
            return retValue;
        }

        private bool wasTranslateMessage(string type, string code)
        {
            if (_translateMessagesTable == null)
            {
                _translateMessagesTable = new Dictionary<string, bool>();
            }

            // Type and code are both lowercased, so "CZ" and "cz" share one entry:
            // ("InshopCountry", "CZ") builds "inshopcountry@cz". The first call records the key
            // and returns false, which lets the caller log; later calls return true. A null code
            // throws from ToLower.
            string key = type.ToLower() + "@" + code.ToLower();
            if (_translateMessagesTable.ContainsKey(key))
            {
                return true;
            }
            else
            {
                _translateMessagesTable.Add(key, true);
                return false;
            }
        }
        public virtual string TryTranslateInShopPricelistType(string inShopCode)
        {
            string retValue = TryTranslateInShopCode(Configuration.PricelistMapping, inShopCode);
            if (retValue == null)
            {
                // Unlike TranslateInShopPricelistType, a missing mapping is logged on every call
                // and answered with an empty string instead of an exception.
                LogManager.TransformMessage(string.Format("Překlad kódu ceníku z InShopu : '{0}' se nezdařil. Neexistuje odpovídající mapování.", inShopCode));                
                return string.Empty;
            }
            else
            {
                if (!wasTranslateMessage("InShopPriceList", inShopCode))
                    LogManager.TransformMessage(string.Format("Překlad kódu ceníku z InShopu : '{0}' => '{1}'", inShopCode, retValue));
            }
            return retValue;
        }
        public virtual string TranslateInShopPricelistType(string inShopCode)
        {
            string retValue = TryTranslateInShopCode(Configuration.PricelistMapping, inShopCode);
            if (retValue == null)
                throw new UnmappingValueException(
                    String.Format("Pro ceník {0} nebylo provedeno namapování na její odpovídající hodnotu v externím datovém zdroji.", inShopCode));
            if (!wasTranslateMessage("InShopPriceList", inShopCode))
                LogManager.TransformMessage(string.Format("Překlad kódu ceníku z InShopu : '{0}' => '{1}'", inShopCode, retValue));
            return retValue;
        }


        public virtual XPathNodeIterator TranslateExternalPricelistType(string externalCode)
        {
            // Collects every mapping with this ExternalCode, so one external pricelist can yield
            // several entries. Only when none match is the first DefaultMapping used, and only if
            // its DefaultInShopCode is non-empty. An empty result throws; otherwise the list is
            // wrapped by GetXmlMappingValues for iteration in XSLT.
            List<Mapping> mappings = Configuration.PricelistMapping.Where(i => i.ExternalCode == externalCode).ToList();

            if (mappings.Count == 0)
            {
                DefaultMapping defaultMapping = Configuration.PricelistMapping.FirstOrDefault(i => i is DefaultMapping) as DefaultMapping;
                if (defaultMapping != null)
                {
                    if (!String.IsNullOrEmpty(defaultMapping.DefaultInShopCode))
                        mappings.Add(defaultMapping);
                }
            }

            if (mappings.Count == 0)
                throw new UnmappingValueException(
                    String.Format("Pro ceník {0} nebylo provedeno namapování na odpovídající kód ceníku v InShopu.", externalCode));

            return GetXmlMappingValues(mappings);
        }

        public virtual string TranslateInShopCurrencyType(string inShopCode)
        {
            string retValue = TryTranslateInShopCode(Configuration.CurrencyMapping, inShopCode);
            if (retValue == null)
                throw new UnmappingValueException(
                    String.Format("Pro měnu {0} nebylo provedeno namapování na její odpovídající hodnotu v externím datovém zdroji.", inShopCode));
            if (!wasTranslateMessage("InShopCurrency", inShopCode))
                LogManager.TransformMessage(string.Format("Překlad kódu měny z InShopu : '{0}' => '{1}'", inShopCode, retValue));
            return retValue;
        }

        public virtual string TranslateExternalCurrencyType(string externalCode)
        {
            string retValue = TryTranslateExternalCode(Configuration.CurrencyMapping, externalCode);
            if (retValue == null)
                throw new UnmappingValueException(
                    String.Format("Pro měnu {0} nebylo provedeno namapování na její odpovídající měnu v InShopu.", externalCode));
            if (!wasTranslateMessage("ExternalCurrency", externalCode))
                LogManager.TransformMessage(string.Format("Překlad kódu měny do InShopu : '{0}' => '{1}'", externalCode, retValue));
            return retValue;
        }

        public virtual string TranslateExternalLanguageCode(string externalCode)
        {
            string retValue = TryTranslateExternalCode(Configuration.LanguagesMapping, externalCode);
            if (retValue == null)
                throw new UnmappingValueException(
                    String.Format("Pro jazyk {0} nebylo provedeno namapování na odpovídající jazyk v InShopu.", externalCode));
            if (!wasTranslateMessage("ExternalPriceList", externalCode))
                LogManager.TransformMessage(string.Format("Překlad kódu jazyka do InShopu : '{0}' => '{1}'", externalCode, retValue));
            return retValue;
        }

        public virtual string TranslateInShopOrderState(string inShopCode)
        {
            string retValue = TryTranslateInShopCode(Configuration.OrderStateMapping, inShopCode);
            if (retValue == null)
                throw new UnmappingValueException(
                    String.Format("Pro kód stavu objednávky {0} nebylo provedeno namapování na její odpovídající hodnotu v externím datovém zdroji.", inShopCode));
            LogManager.TransformMessage(string.Format("Překlad kódu stavu objednávky z InShopu : '{0}' => '{1}'", inShopCode, retValue));
            return retValue;
        }

        public virtual string TranslateExternalOrderState(string externalCode)
        {
            string retValue = TryTranslateExternalCode(Configuration.OrderStateMapping, externalCode);
            if (retValue == null)
                throw new UnmappingValueException(
                    String.Format("Pro kód stavu objednávky {0} nebylo provedeno namapování na její odpovídající hodnotu v InShopu.", externalCode));
            LogManager.TransformMessage(string.Format("Překlad kódu stavu objednávky do InShopu : '{0}' => '{1}'", externalCode, retValue));
            return retValue;
        }

        private bool getCodeAlreadyTranslated(string type, string externalCode)
        {
            if (_translatedCodes == null)
                return false;
            // Unlike wasTranslateMessage, only the type is lowercased and the separator is "-", so
            // "ABC" and "abc" stay separate entries. The first call for a key records it and
            // returns false.
            string key = type.ToLower() + "-" + externalCode;
            if (_translatedCodes.ContainsKey(key))
                return true;
            else
            {
                _translatedCodes.Add(key, true);
                return false;
            }
        }

        public virtual bool CanTranslateExternalPricelistType(string externalCode)
        {
            // The cache only silences repeated log lines; the mapping lookup below still runs on
            // every call, so the returned value reflects the current configuration.
            bool alreadyTranslated= getCodeAlreadyTranslated("PriceList", externalCode);

            if (!alreadyTranslated)
                LogManager.TransformMessage(string.Format("Testování existence mapování kódu ceníku '{0}'", externalCode));
            
            string translatedValue = TryTranslateExternalCode(Configuration.PricelistMapping, externalCode);
            bool retValue = translatedValue != null;

            if (!alreadyTranslated)
            {
                if (retValue)
                    LogManager.LogMessage(MessageType.Info, string.Format("Ceník '{0}' je namapován na kód inshopu: '{1}'", externalCode, translatedValue));
                else
                    LogManager.LogMessage(MessageType.Warning, string.Format("Ceník '{0}' není namapován na kód inshopu: '{1}'", externalCode, translatedValue));
            }

            return retValue;
        }

        public virtual bool CanTranslateExternalPaymentType(string externalCode)
        {
            // Logs on every call, unlike CanTranslateExternalPricelistType and
            // CanTranslateExternalLanguageCode, which log each code once.
            LogManager.TransformMessage(String.Format("Testování existence mapování platby '{0}'", externalCode));
            return TryTranslateExternalCode(Configuration.PaymentTypesMapping, externalCode) != null;
        }

        public virtual bool CanTranslateInShopPaymentType(string inShopCode)
        {
            LogManager.TransformMessage(String.Format("Testovaní existence mapování platby '{0}'", inShopCode));
            return TryTranslateInShopCode(Configuration.PaymentTypesMapping, inShopCode) != null;
        }

        public virtual bool CanTranslateExternalCountryType(string externalCode)
        {
            LogManager.TransformMessage(String.Format("Testovaní existence mapování země '{0}'", externalCode));
            return TryTranslateExternalCode(Configuration.CountryMapping, externalCode) != null;
        }
        public virtual bool CanTranslateExternalLanguageCode(string externalCode)
        {
            if (!wasTranslateMessage("ExternalLanguageTest", externalCode))
                LogManager.TransformMessage(String.Format("Testovaní existence mapování jazyka '{0}'", externalCode));
            return TryTranslateExternalCode(Configuration.LanguagesMapping, externalCode) != null;
        }

        public virtual bool CanTranslateInShopCountryType(string inShopCode)
        {
            LogManager.TransformMessage(String.Format("Testovaní existence mapování země '{0}'", inShopCode));
            return TryTranslateInShopCode(Configuration.CountryMapping, inShopCode) != null;
        }


        #endregion


        #region Service procedures for client

        /// <summary>
        /// Vrací -1 pokud není substr v str vrací pozici kde oeku substr začíná
        /// </summary>
        /// <param name="str"></param>
        /// <param name="substr"></param>
        /// <returns></returns>
        public int StringIndexOf(string str, string substr)
        {
            // Uses culture-sensitive IndexOf: a null str or substr throws, and an empty substr
            // returns 0. Use the Normalize variant when either value may be missing.
            return str.IndexOf(substr);
        }

        /// <summary>
        /// Vrací -1 pokud není substr v str vrací pozici kde oeku substr začíná
        /// Prokud jeden ze stringů nezadán vrací -1
        /// </summary>
        /// <param name="str"></param>
        /// <param name="substr"></param>
        /// <returns></returns>
        public int StringNormalizeIndexOf(string str, string substr)
        {
            // Missing input gives -1, the same as "not found": ("a,b", ",") returns 1, and ("a,b",
            // "") returns -1 rather than 0.
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(substr))
                return -1;

            return str.IndexOf(substr);
        }

        /// <summary>
        /// Vrací -1 pokud není substr v str vrací pozici kde oeku substr začíná ale počitá od konce
        /// </summary>
        /// <param name="str"></param>
        /// <param name="substr"></param>
        /// <returns></returns>
        public int StringLastIndexOf(string str, string substr)
        {
            // Searches from the end but counts the position from the start: ("a.b.c", ".") returns
            // 3. A null argument throws.
            return str.LastIndexOf(substr);
        }

        /// <summary>
        /// Vrací -1 pokud není substr v str vrací pozici kde oeku substr začíná ale počitá od konce
        /// Prokud jeden ze stringů nezadán vrací -1
        /// </summary>
        /// <param name="str"></param>
        /// <param name="substr"></param>
        /// <returns></returns>
        public int StringNormalizeLastIndexOf(string str, string substr)
        {
            // Applies the same -1 rule for missing input as StringNormalizeIndexOf.
            if (string.IsNullOrEmpty(str) || string.IsNullOrEmpty(substr))
                return -1;

            return str.LastIndexOf(substr);
        }

        public void createLocalVariablesDictionary()
        {
            // Calling this again replaces any existing dictionary and discards the values set
            // earlier.
            _localVariables = new Dictionary<string, string>();
        }

        public void deleteLocalVariablesDictionary()
        {
            // After this call, writes are dropped and every read returns an empty string until the
            // dictionary is created again.
            _localVariables = null;
        }

        public void setLocalVariable(string variable, string value)
        {
            // Writes are dropped without error while no dictionary exists. Otherwise a new name is
            // added and an existing one is overwritten; a null name throws from the dictionary.
            if (_localVariables != null)
            {
                if (!_localVariables.ContainsKey(variable))
                {
                    _localVariables.Add(variable, value);
                }
                else
                {
                    _localVariables[variable] = value;
                }
            }
        }

        public string getLocalVariable(string variable)
        {
            if (_localVariables != null)
            {
                if (_localVariables.ContainsKey(variable))
                {
                    return _localVariables[variable];
                }
            }
            // A missing dictionary and an unknown name both return an empty string, which cannot
            // be told apart from a stored empty value.
            return string.Empty;
        }

        public bool isEqualLocalVariableWithValue(string variable, string value)
        {
            // Builds on getLocalVariable, so an unset variable equals the empty string: ("x", "")
            // is true when x was never set. The comparison is case-sensitive and culture-aware.
            return (string.Compare(getLocalVariable(variable), value) == 0);
        }

        /// <summary>
        /// Načte z DB identifikátor defaultního jazyka, při nenalezení je vrácen 0
        /// </summary>
        /// <returns>Vrací identifikátor defaultního jazyka nebo 0 při nenalezení</returns>
        public int ReadDefaultLanguageIDFromDB(DBEngine dbEngine)
        {
            /// připraví SQL pro načtení
            string sqlLanguage = "SELECT intIDLanguage from Language WHERE bitIsDefault = 1";
            /// vezme z DB                
            object val = dbEngine.ExecuteScalar(CommandType.Text, sqlLanguage);
            /// pokud je něco vráceno, tak se zkonvertuje na int
            if (val != null && val != DBNull.Value)
                return Convert.ToInt32(val);
            // 0 doubles as "not found"; a non-null scalar is converted with Convert.ToInt32.
            return 0;
        }

        /// <summary>
        /// Načte z DB identifikátor produktu podle katalogového čísla, pokud nenalezne vrací 0
        /// </summary>
        /// <returns>Vrací identifikátor produktu nebo 0 při nenalezení</returns>
        public int ReadProductBaseIDByCatalogueNumberFromDB(DBEngine dbEngine, string CatalogueNumber)
        {
            /// připraví SQL pro načtení
            string sqlProduct = @"select pb.intIDProductBase from ProductBase as pb
inner join Product as p on p.intIDProductBase = pb.intIDProductBase and pb.strCatalogueNumber = @CatalogueNumber
inner join ISObject as o on o.intIDISObject = p.intIDISObject and o.bitIsDeleted = 0";
            /// připraví parametry na katalogové čísla
            SqlParameter prmCatNum = new SqlParameter("@CatalogueNumber", CatalogueNumber);
            /// vezme z DB
            object val = dbEngine.ExecuteScalar(CommandType.Text, sqlProduct, prmCatNum);
            /// pokud je něco vráceno, tak se zkonvertuje na int
            if (val != null && val != DBNull.Value)
                return Convert.ToInt32(val);
            // Only products whose ISObject row has bitIsDeleted = 0 are counted, and the catalogue
            // number travels as a parameter. A miss or a NULL value returns 0, which
            // ReadProductLanguagePropertyByCatalogueNumberFromDB treats as "no product".
            return 0;
        }


        /// <summary>
        /// Načte z DB hodnotu zadané vlastnosti pro daný produkt podle katalogového čísla, pokud nenalezene nebo je null vrací null
        /// </summary>
        /// <returns>Vrací hodnotu vlastnosti nebo null při nenalezení</returns>
        public object ReadProductLanguagePropertyByCatalogueNumberFromDB(DBEngine dbEngine, string CatalogueNumber, string property, int LanguageID)
        {
            // Makes two round trips: the catalogue number is resolved to a product ID first, and
            // an ID of 0 returns null without running the second query.
            int IdProduct = ReadProductBaseIDByCatalogueNumberFromDB(dbEngine, CatalogueNumber);
            if (IdProduct != 0)
            {
                /// název sloupce smí obsahovat jen písmena, číslice a podtržítko
                if (property == null || !Regex.IsMatch(property, "^[A-Za-z_][A-Za-z0-9_]*$"))
                    return null;
                /// připraví SQL pro načtení
                string sqlProps1 = string.Format("SELECT [{0}] from ProductBaseLangAttrs WHERE intIDLanguage = @LanguageID and intIDProductBase = @IdProductBase", property);
                /// připraví parametry na jazyk a produkt
                SqlParameter prmLanguageID = new SqlParameter("@LanguageID", LanguageID);
                // The property is inserted into the SQL text as a bracketed column name, because a
                // column name cannot be an SQL parameter. The regex above admits only
                // identifier-like names: "strName" passes, while "a b" or "x]" returns null before
                // any SQL is built. Language and product ID stay parameters.
                SqlParameter prmIdProduct = new SqlParameter("@IdProductBase", IdProduct);
                /// vezme z DB
                object val = dbEngine.ExecuteScalar(CommandType.Text, sqlProps1, prmLanguageID, prmIdProduct);
                /// pokud je něco vráceno, tak se vrátí
                if (val != null && val != DBNull.Value)
                    return val;
            }
            // Null covers an unknown product, a rejected property name, a missing language row and
            // a NULL column value alike.
            return null;
        }

        public string EnsureMaxLength(string value, int maxLength)
        {
            // Trimming happens whenever value is non-null and maxLength is positive: "  abc " with
            // a limit of 10 becomes "abc", and with a limit of 2 becomes "ab". A null value, or a
            // limit of 0 or less, is returned untouched.
            getShortened(ref value, maxLength);
            return value;
        }

        private bool getShortened(ref string value, int maxLength)
        {
            // Returns true only when characters were cut after trimming, so the four-argument
            // EnsureMaxLength warns about real truncation and stays silent about mere trimming.
            if (value != null && maxLength > 0)
            {
                value = value.Trim();
                if (value.Length > maxLength)
                {
                    value = value.Substring(0, maxLength);
                    return true;
                }
                else
                    return false;
            }
            return false;
        }

        public string EnsureMaxLength(string value, int maxLength, string recordId, string fieldName)
        {
            // Keeps the untrimmed input for the warning, which joins recordId, fieldName and the
            // original value; nothing is logged when the value fits after trimming.
            string original = value;

            if (getShortened(ref value, maxLength))
            {
                LogWarningMessage(recordId + ", zkráceno pole " + fieldName + "='" + original + "'");
            }

            return value;
        }
        /// <summary>
        /// Převede čárky na tečky v dodaném řetezci obsahující reálné číslo
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public string StringNormalizeNumber(string number)
        {
            // Turns every comma into a dot, so "1,5" becomes "1.5" and a decimal comma can be read
            // by XPath number(). No other characters change, and a null number throws.
            return number.Replace(',', '.');
        }

        #endregion
    }
}
