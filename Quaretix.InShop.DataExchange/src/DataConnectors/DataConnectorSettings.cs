/*
 * Holds per-user settings for a data connector on top of ApplicationSettingsBase. Each property
 * reads and writes the base indexer under a string key equal to its own name. The settings base
 * converts the DefaultSettingValue text to the property's type, so "true" becomes a bool and "-1"
 * an int. The list-valued mapping properties have no default and carry a SqlSetting attribute that
 * names the nested MappingSerializer. That serializer joins a List<string> with ';' and splits the
 * text back into a list. The class is abstract, so only a derived class can be instantiated and
 * saved.
 */
using System;
using System.Configuration;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DataConnectors;

namespace Quaretix.InShop.DataExchange.DataConnectors
{
    /// <summary>
    /// Settings proměnných pro config konektror a jejich defaultní hodnoty.
    /// </summary>
    public abstract class DataConnectorSettings:ApplicationSettingsBase
    {
        /// <summary>
        /// User-scoped values are stored per Windows user. An empty default means the setting has
        /// not been set yet.
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string ConnectorAppFolder
        {
            // The indexer key must match the property name exactly. ApplicationSettingsBase finds
            // the setting by that name and throws SettingsPropertyNotFoundException on first
            // access when the names differ.
            get
            {
                // With the default "" this returns an empty string, not null, until another value
                // is assigned.
                return ((string)(this["ConnectorAppFolder"]));
            }
            // Assigning through the indexer raises the base class SettingChanging and
            // PropertyChanged notifications. The new value stays in memory and reaches the user
            // settings store only when Save is called on the instance.
            set
            {
                this["ConnectorAppFolder"] = value;
            }
        }

        /// <summary>
        /// Zda povolit logservice
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("true")]
        public bool LogServiceEnable
        {
            get
            {
                // The cast unboxes the stored object. The default text "true" is converted by the
                // settings base, so this returns true until a user value is stored.
                return ((bool)(this["LogServiceEnable"]));
            }
            set
            {
                this["LogServiceEnable"] = value;
            }
        }

        /// <summary>
        /// Umístění stylu
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string StylesheetLocation
        {
            get
            {
                // The default is an empty string, so a caller cannot tell an unset location from a
                // location that was set to "".
                return ((string)(this["StylesheetLocation"]));
            }
            set
            {
                this["StylesheetLocation"] = value;
            }
        }

        /// <summary>
        /// Zda importovat data ze souboru
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportDataFromFiles
        {
            get
            {
                // Defaults to false. The three DatFileImport settings below are stored
                // independently of this flag.
                return ((bool)(this["ImportDataFromFiles"]));
            }
            set
            {
                this["ImportDataFromFiles"] = value;
            }
        }

        /// <summary>
        /// Soubor pro import zákazníků
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string DatFileImportCustomer
        {
            get
            {
                // The customer, order and product import files are three separate strings, each
                // empty by default. Setting one leaves the others unchanged.
                return ((string)(this["DatFileImportCustomer"]));
            }
            set
            {
                this["DatFileImportCustomer"] = value;
            }
        }

        /// <summary>
        /// Soubor pro import objednávek
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string DatFileImportOrder
        {
            get
            {
                return ((string)(this["DatFileImportOrder"]));
            }
            set
            {
                this["DatFileImportOrder"] = value;
            }
        }

        /// <summary>
        /// Soubor pro import produktů
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string DatFileImportProduct
        {
            get
            {
                return ((string)(this["DatFileImportProduct"]));
            }
            set
            {
                this["DatFileImportProduct"] = value;
            }
        }

        /// <summary>
        /// Zobrazit informační dialog
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("true")]
        public bool ShowInfoForm
        {
            get
            {
                // Converted from the default text "true", so this returns true on a fresh profile.
                return ((bool)(this["ShowInfoForm"]));
            }
            set
            {
                this["ShowInfoForm"] = value;
            }
        }

        /// <summary>
        /// Tuzemská měna
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string HomeCurrency
        {
            get
            {
                // An empty default; no currency code is checked or normalised here.
                return ((string)(this["HomeCurrency"]));
            }
            set
            {
                this["HomeCurrency"] = value;
            }
        }

        /// <summary>
        /// Zda importovat data se zvoleným jazykem
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportWithSelectedLanguague
        {
            get
            {
                // The key keeps the same spelling as the property name. Renaming only one of them
                // breaks the indexer lookup.
                return ((bool)(this["ImportWithSelectedLanguague"]));
            }
            set
            {
                this["ImportWithSelectedLanguague"] = value;
            }
        }

        /// <summary>
        /// ID zvoleného jazyka pro import
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("-1")]
        public int ImportWithSelectedLanguagueID
        {
            get
            {
                // The default "-1" is converted to the int -1. The cast unboxes an int and would
                // fail if a value of another type were stored under this key.
                return ((int)(this["ImportWithSelectedLanguagueID"]));
            }
            set
            {
                this["ImportWithSelectedLanguagueID"] = value;
            }
        }

        /// <summary>
        /// ID pro rodičovskou kategorii pro import
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        [SqlSetting("NewLevelParentLevel")]
        public string Level
        {
            get
            {
                // The indexer key stays "Level", while the SqlSetting attribute carries the
                // different key "NewLevelParentLevel". Renaming the property therefore does not
                // change that key.
                return ((string)(this["Level"]));
            }
            set
            {
                this["Level"] = value;
            }
        }

        /// <summary>
        /// Druh kategorie pro import
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("2")]
        [SqlSetting("NewLevelParentLevelType")]
        public int LevelType
        {
            get
            {
                // The default text "2" becomes the int 2. Its SqlSetting key
                // "NewLevelParentLevelType" is again separate from the indexer key.
                return ((int)(this["LevelType"]));
            }
            set
            {
                this["LevelType"] = value;
            }
        }

        /// <summary>
        /// Mapování sazeb DPH z Money S5
        /// </summary>
        [UserScopedSetting()]        
        [SqlSetting("MoneyVatRateMapping", typeof(MappingSerializer))]
        public System.Collections.Generic.List<string> VatRateMapping
        {
            get
            {
                // This setting has no DefaultSettingValue, unlike the scalar settings above, so
                // this getter can return null before a list is stored. MappingSerializer keeps the
                // list as one ';'-joined string, for example ["21","15"] as "21;15".
                return ((System.Collections.Generic.List<string>)(this["VatRateMapping"]));
            }
            set
            {
                this["VatRateMapping"] = value;
            }
        }

        /// <summary>
        /// Mapování sazeb cenových skupin z Money S5
        /// </summary>
        [UserScopedSetting()]
        [SqlSetting("MoneyPriceListMapping", typeof(MappingSerializer))]
        public System.Collections.Generic.List<string> PriceListMapping
        {
            get
            {
                // Same pattern as VatRateMapping. The indexer key is "PriceListMapping" and the
                // SqlSetting key is "MoneyPriceListMapping".
                return ((System.Collections.Generic.List<string>)(this["PriceListMapping"]));
            }
            set
            {
                this["PriceListMapping"] = value;
            }
        }

        /// <summary>
        /// Mapování měn z Money S5
        /// </summary>
        [UserScopedSetting()]
        [SqlSetting("MoneyCurrencyMapping", typeof(MappingSerializer))]
        public System.Collections.Generic.List<string> CurrencyMapping
        {
            get
            {
                // Same pattern, with SqlSetting key "MoneyCurrencyMapping". The order of the list
                // items is kept, because the serializer writes and splits them in sequence.
                return ((System.Collections.Generic.List<string>)(this["CurrencyMapping"]));
            }
            set
            {
                this["CurrencyMapping"] = value;
            }
        }

        /// <summary>
        /// Mapování zemí z Money S5
        /// </summary>
        [UserScopedSetting()]        
        [SqlSetting("MoneyCountryMapping", typeof(MappingSerializer))]
        public System.Collections.Generic.List<string> CountryMapping
        {
            get
            {
                // Same pattern, with SqlSetting key "MoneyCountryMapping".
                return ((System.Collections.Generic.List<string>)(this["CountryMapping"]));
            }
            set
            {
                this["CountryMapping"] = value;
            }
        }

        /// <summary>
        /// Mapování způsobů doručení z Money S5
        /// </summary>
        [UserScopedSetting()]        
        [SqlSetting("DeliveryMethodsMapping", typeof(MappingSerializer))]
        public System.Collections.Generic.List<string> DeliveryMethodsMapping
        {
            get
            {
                // Here the SqlSetting key equals the property name, unlike the Money-prefixed keys
                // of the mappings above.
                return ((System.Collections.Generic.List<string>)(this["DeliveryMethodsMapping"]));
            }
            set
            {
                this["DeliveryMethodsMapping"] = value;
            }
        }

        /// <summary>
        /// Mapování druhů plateb z Money S5
        /// </summary>
        [UserScopedSetting()]
        [SqlSetting("PaymentMapping", typeof(MappingSerializer))]
        public System.Collections.Generic.List<string> PaymentsMapping
        {
            get
            {
                // The indexer key is "PaymentsMapping", but the SqlSetting key is the singular
                // "PaymentMapping". Code that uses one key must not assume the other.
                return ((System.Collections.Generic.List<string>)(this["PaymentsMapping"]));
            }
            set
            {
                this["PaymentsMapping"] = value;
            }
        }

        /// <summary>
        /// Mapování cizích jazyků z Money S5
        /// </summary>
        [UserScopedSetting()]        
        [SqlSetting("LanguagesMapping", typeof(MappingSerializer))]
        public System.Collections.Generic.List<string> LanguagesMapping
        {
            get
            {
                // Same pattern, with a SqlSetting key equal to the property name.
                return ((System.Collections.Generic.List<string>)(this["LanguagesMapping"]));
            }
            set
            {
                this["LanguagesMapping"] = value;
            }
        }

        /// <summary>
        /// Zda exportovat poštovné jako položku objednávky
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("Always")]
        public ServicesAsOrderItem PostageAsOrderItem
        {
            get
            {
                // The default "Always" is converted by the enum's type converter, so it must
                // remain the name of a ServicesAsOrderItem member.
                return ((ServicesAsOrderItem)(this["PostageAsOrderItem"]));
            }
            set
            {
                this["PostageAsOrderItem"] = value;
            }
        }

        /// <summary>
        /// Zda exportovat platbu jako položku objednávky
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("Always")]
        public ServicesAsOrderItem PaymentAsOrderItem
        {
            get
            {
                // Same enum and default as PostageAsOrderItem. The two values are stored
                // separately and can differ.
                return ((ServicesAsOrderItem)(this["PaymentAsOrderItem"]));
            }
            set
            {
                this["PaymentAsOrderItem"] = value;
            }
        }

        /// <summary>
        /// Zda exportovat balné jako položku objednávky
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("Always")]
        public ServicesAsOrderItem PackingAsOrderItem
        {
            get
            {
                // The third enum setting of this group, also defaulting to "Always".
                return ((ServicesAsOrderItem)(this["PackingAsOrderItem"]));
            }
            set
            {
                this["PackingAsOrderItem"] = value;
            }
        }

        /// <summary>
        /// Text pro poštovné v exportu
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string PostageAsOrderItemText
        {
            get
            {
                // The text is empty by default. Nothing here falls back to another text when it is
                // empty.
                return ((string)(this["PostageAsOrderItemText"]));
            }
            set
            {
                this["PostageAsOrderItemText"] = value;
            }
        }

        /// <summary>
        /// Text pro platbu v exportu
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string PaymentAsOrderItemText
        {
            get
            {
                // Empty by default, like the postage text.
                return ((string)(this["PaymentAsOrderItemText"]));
            }
            set
            {
                this["PaymentAsOrderItemText"] = value;
            }
        }

        /// <summary>
        /// Text pro balné v exportu
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("")]
        public string PackingAsOrderItemText
        {
            get
            {
                // Empty by default, like the postage and payment texts.
                return ((string)(this["PackingAsOrderItemText"]));
            }
            set
            {
                this["PackingAsOrderItemText"] = value;
            }
        }

        /// <summary>
        /// Sazba DPH pro poštovné v exportu
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("high")]
        public string PostageAsOrderItemVatRate
        {
            get
            {
                // The default "high" is kept as a plain string. No check against any list of VAT
                // rates happens in this class.
                return ((string)(this["PostageAsOrderItemVatRate"]));
            }
            set
            {
                this["PostageAsOrderItemVatRate"] = value;
            }
        }

        /// <summary>
        /// Sazba DPH pro platbu v exportu
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("high")]
        public string PaymentAsOrderItemVatRate
        {
            get
            {
                // Also defaults to "high" and is stored separately from the postage rate.
                return ((string)(this["PaymentAsOrderItemVatRate"]));
            }
            set
            {
                this["PaymentAsOrderItemVatRate"] = value;
            }
        }

        /// <summary>
        /// Sazba DPH pro balné v exportu
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("high")]
        public string PackingAsOrderItemVatRate
        {
            get
            {
                // Also defaults to "high" and is stored separately from the other two rates.
                return ((string)(this["PackingAsOrderItemVatRate"]));
            }
            set
            {
                this["PackingAsOrderItemVatRate"] = value;
            }
        }

        /// <summary>
        /// Zda synchronizovat před exportem
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool SynchronizeBeforeExport
        {
            get
            {
                // Defaults to false. It is read and written like every other bool setting, with an
                // unbox on get.
                return ((bool)(this["SynchronizeBeforeExport"]));
            }
            set
            {
                this["SynchronizeBeforeExport"] = value;
            }
        }
        
        /// <summary>
        /// Zda exportovat účty
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ExportAccounts
        {
            get
            {
                // ExportAccounts, ExportAccountsChanges and ExportAccountsAll are three
                // independent bools. Setting one never clears the others, so all three can be true
                // at once.
                return ((bool)(this["ExportAccounts"]));
            }
            set
            {
                this["ExportAccounts"] = value;
            }
        }

        /// <summary>
        /// Zda exportovat změny účtů
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ExportAccountsChanges
        {
            get
            {
                // Independent of ExportAccounts and ExportAccountsAll, as described above.
                return ((bool)(this["ExportAccountsChanges"]));
            }
            set
            {
                this["ExportAccountsChanges"] = value;
            }
        }

        /// <summary>
        /// Zda exportovat všechny účty
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ExportAccountsAll
        {
            get
            {
                // Independent of the other two account export flags.
                return ((bool)(this["ExportAccountsAll"]));
            }
            set
            {
                this["ExportAccountsAll"] = value;
            }
        }

        /// <summary>
        /// Zda exportovat objednávky
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ExportOrders
        {
            get
            {
                // The order export flags follow the same three-way pattern as the account flags,
                // and each defaults to false.
                return ((bool)(this["ExportOrders"]));
            }
            set
            {
                this["ExportOrders"] = value;
            }
        }

        /// <summary>
        /// Zda exportovat objednávky změn
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ExportOrdersChanges
        {
            get
            {
                // Independent of ExportOrders and ExportOrdersAll.
                return ((bool)(this["ExportOrdersChanges"]));
            }
            set
            {
                this["ExportOrdersChanges"] = value;
            }
        }

        /// <summary>
        /// Zda exportovat objednávky všechny
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ExportOrdersAll
        {
            get
            {
                // Independent of the other two order export flags.
                return ((bool)(this["ExportOrdersAll"]));
            }
            set
            {
                this["ExportOrdersAll"] = value;
            }
        }
        
        /// <summary>
        /// Zda importovat účty
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportAccounts
        {
            get
            {
                // The import flags mirror the export flags. Each is a separate bool with the
                // default false.
                return ((bool)(this["ImportAccounts"]));
            }
            set
            {
                this["ImportAccounts"] = value;
            }
        }

        /// <summary>
        /// Zda importovat změnu účtů
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportAccountsChanges
        {
            get
            {
                // Independent of ImportAccounts and ImportAccountsAll.
                return ((bool)(this["ImportAccountsChanges"]));
            }
            set
            {
                this["ImportAccountsChanges"] = value;
            }
        }

        /// <summary>
        /// Zda importovat účty všechny
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportAccountsAll
        {
            get
            {
                // Independent of the other two account import flags.
                return ((bool)(this["ImportAccountsAll"]));
            }
            set
            {
                this["ImportAccountsAll"] = value;
            }
        }

        /// <summary>
        /// Zda importovat objednávky
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportOrders
        {
            get
            {
                // Defaults to false. Its summary text matches ImportOrdersAll, but the key and the
                // stored value are separate.
                return ((bool)(this["ImportOrders"]));
            }
            set
            {
                this["ImportOrders"] = value;
            }
        }

        /// <summary>
        /// Zda importovat objednávky - jen změny
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportOrdersChanges
        {
            get
            {
                // Independent of ImportOrders and ImportOrdersAll.
                return ((bool)(this["ImportOrdersChanges"]));
            }
            set
            {
                this["ImportOrdersChanges"] = value;
            }
        }

        /// <summary>
        /// Zda importovat objednávky
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportOrdersAll
        {
            get
            {
                // Stored under its own key "ImportOrdersAll", apart from ImportOrders.
                return ((bool)(this["ImportOrdersAll"]));
            }
            set
            {
                this["ImportOrdersAll"] = value;
            }
        }

        /// <summary>
        /// Zda importovat produkty
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportProducts
        {
            get
            {
                // The product import flags are separate bools, each defaulting to false.
                return ((bool)(this["ImportProducts"]));
            }
            set
            {
                this["ImportProducts"] = value;
            }
        }

        /// <summary>
        /// Zda importovat změny produktů
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportProductsChanges
        {
            get
            {
                // Independent of ImportProducts and ImportProductsAll.
                return ((bool)(this["ImportProductsChanges"]));
            }
            set
            {
                this["ImportProductsChanges"] = value;
            }
        }

        /// <summary>
        /// Zda aktulizovat skladovací zásoby produktů
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportStore
        {
            get
            {
                // Its own key and default, and not tied to any of the product flags.
                return ((bool)(this["ImportStore"]));
            }
            set
            {
                this["ImportStore"] = value;
            }
        }

        /// <summary>
        /// Zda importovat všechny produkty
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportProductsAll
        {
            get
            {
                // Independent of ImportProducts and ImportProductsChanges.
                return ((bool)(this["ImportProductsAll"]));
            }
            set
            {
                this["ImportProductsAll"] = value;
            }
        }

        /// <summary>
        /// Zda importovat produktový mirror
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportProductsMirror
        {
            get
            {
                // Defaults to false, like the other product import flags.
                return ((bool)(this["ImportProductsMirror"]));
            }
            set
            {
                this["ImportProductsMirror"] = value;
            }
        }

        /// <summary>
        /// Zda importovat obrázky
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportImages
        {
            get
            {
                // Defaults to false and is stored apart from the product flags.
                return ((bool)(this["ImportImages"]));
            }
            set
            {
                this["ImportImages"] = value;
            }
        }
        
        /// <summary>
        /// Zda po importu odeslat data na server
        /// </summary>
        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool AfterImportSendToServer
        {
            get
            {
                // Defaults to false. It is a plain flag with no link to the individual import
                // settings.
                return ((bool)(this["AfterImportSendToServer"]));
            }
            set
            {
                this["AfterImportSendToServer"] = value;
            }
        }

        /// <summary>
        /// Serializace seznamu. Metody nutné pro serializaci složitějších nastavení aplikace.
        /// </summary>
        public class MappingSerializer : ISqlSettingSerializer
        {
            /// <summary>
            /// Serialize and Deserialize share this separator, so changing it changes how stored
            /// strings split. Items are written without escaping, so ["a;b"] is stored as "a;b" and
            /// read back as ["a","b"].
            /// </summary>
            public const char CollectionItemSeparator = ';';

            /// <summary>
            /// sourceValueType and propertyName are not used. The output depends only on the list
            /// contents, so every mapping property serializes the same way.
            /// </summary>
            public string Serialize(object sourceValue, Type sourceValueType, string propertyName)
            {
                // The as-cast yields null instead of throwing for any other type, including a
                // string array or another collection type.
                System.Collections.Generic.List<string> items = sourceValue as System.Collections.Generic.List<string>;

                // A value that is not a List<string> is stored as an empty string.
                if (items == null)
                    return string.Empty;

                // Items are appended in list order, so a list like ["x","y","z"] is written as
                // "x;y;z" and splits back in the same order.
                System.Text.StringBuilder result = new System.Text.StringBuilder();
                // first turns false after the first item even when that item is empty. For
                // example, ["", "x"] gives ";x", which splits back to ["", "x"].
                bool first = true;

                foreach (string item in items)
                {
                    // The separator goes only between items, so ["a","b"] becomes "a;b". An empty
                    // list and a list holding one empty string both serialize to "".
                    if (!first)
                        result.Append(CollectionItemSeparator);

                    first = false;
                    // Appending a null string adds nothing, so [null, "x"] is written as ";x" and
                    // comes back as ["", "x"].
                    result.Append(item);
                }

                return result.ToString();
            }

            /// <summary>
            /// targetValueType and propertyName are not used. Both branches return a new
            /// List&lt;string&gt;, whatever type is requested.
            /// </summary>
            public object Deserialize(object sourceValue, Type targetValueType, string propertyName)
            {
                // Any non-string source, for example a boxed number, also gives null here and so
                // becomes an empty list.
                string s = sourceValue as string;

                // A null value becomes an empty list, so callers can iterate without a null check.
                // An empty string, by contrast, becomes a list with one empty item, because Split
                // always returns at least one element.
                if (s == null)
                    return new System.Collections.Generic.List<string>();
                else
                    return new System.Collections.Generic.List<string>(s.Split(CollectionItemSeparator));
            }
        }
    }
}
