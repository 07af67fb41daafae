/*
 * Declares the user-scoped settings of the MoneyS5 connector: database connection values, the
 * e-shop identity, order export filters, and image and attachment import options. Each stored
 * property reads and writes the base indexer under a key equal to its own name. The class-level
 * attributes hand loading and saving to SqlSettingsProvider under a fixed group name. SQLFullName
 * is the only property here that is computed from other values rather than stored.
 */
using System;
using System.Configuration;
using System.Security.Permissions;
using Quaretix.InShop.DataConnectors;
using Quaretix.inShop.DatabaseLayer.DBEngine;

namespace Quaretix.InShop.DataExchange.DataConnectors.MoneyS5
{
    /// <summary>
    /// The provider attribute decides where these values are loaded from and saved to. The group
    /// name here and the SettingsGroupName constant below carry the same string, so a change must
    /// be made in both places, or code using the constant would address a different group.
    /// </summary>
    [SettingsProvider(typeof(SqlSettingsProvider))]
    [SettingsGroupName("Modules.EconomicsSystems.MoneyS5ConnectorModule")]
    public class MoneyS5ConnectorManagerSettings : DataConnectorSettings
    {
        public const string SettingsGroupName="Modules.EconomicsSystems.MoneyS5ConnectorModule";

        /// <summary>
        /// Every stored property follows this pattern. The indexer key must stay identical to the
        /// property name, because the settings base looks up entries by that string, and the cast
        /// in the getter must match the property type. An empty-string default means an unset value
        /// reads as empty, not as null.
        /// </summary>
        [UserScopedSetting()]        
        [DefaultSettingValue("")]
        public string SQLServerName
        {
            get
            {
                return ((string)(this["SQLServerName"]));
            }
            set
            {
                this["SQLServerName"] = value;
            }
        }

        [UserScopedSetting()]        
        [DefaultSettingValue("")]
        public string SQLInstanceName
        {
            get
            {
                return ((string)(this["SQLInstanceName"]));
            }
            set
            {
                this["SQLInstanceName"] = value;
            }
        }

        /// <summary>
        /// This value is not stored; it is built on each read as server, backslash, instance. With
        /// SQLServerName "SRV" and SQLInstanceName "S5" it yields SRV\S5. With an empty instance it
        /// yields SRV\ with a trailing backslash, so it is then not the bare server name.
        /// </summary>
        public string SQLFullName
        {
            get
            {
                return this.SQLServerName + "\\" + this.SQLInstanceName;
            }
        }

        [UserScopedSetting()]        
        [DefaultSettingValue("true")]
        public bool SQLLocalAtribute
        {
            get
            {
                return ((bool)(this["SQLLocalAtribute"]));
            }
            set
            {
                this["SQLLocalAtribute"] = value;
            }
        }

        [UserScopedSetting()]        
        [DefaultSettingValue("false")]
        public bool SQLAuthorization
        {
            get
            {
                return ((bool)(this["SQLAuthorization"]));
            }
            set
            {
                this["SQLAuthorization"] = value;
            }
        }

        [UserScopedSetting()]        
        [DefaultSettingValue("")]
        public string SQLID
        {
            get
            {
                return ((string)(this["SQLID"]));
            }
            set
            {
                this["SQLID"] = value;
            }
        }

        [UserScopedSetting()]        
        [DefaultSettingValue("")]
        public string SQLPassword
        {
            get
            {
                return ((string)(this["SQLPassword"]));
            }
            set
            {
                this["SQLPassword"] = value;
            }
        }

        [UserScopedSetting()]        
        [DefaultSettingValue("")]
        public string SQLDB
        {
            get
            {
                return ((string)(this["SQLDB"]));
            }
            set
            {
                this["SQLDB"] = value;
            }
        }

        /// <summary>
        /// The value is stored as a string rather than a Guid, so no format is checked when it is
        /// set, and an unset value reads as an empty string.
        /// </summary>
        [UserScopedSetting()]        
        [DefaultSettingValue("")]
        public string eShopGUID
        {
            get
            {
                return ((string)(this["eShopGUID"]));
            }
            set
            {
                this["eShopGUID"] = value;
            }
        }

        [UserScopedSetting()]        
        [DefaultSettingValue("")]
        public string eShopName
        {
            get
            {
                return ((string)(this["eShopName"]));
            }
            set
            {
                this["eShopName"] = value;
            }
        }

        /// <summary>
        /// The settings infrastructure converts the default text to a DateTime. Day and month are
        /// both 1, so the value is the first of January 2000 whichever day-month order the
        /// conversion culture uses.
        /// </summary>
        [UserScopedSetting()]        
        [DefaultSettingValue("1.1.2000")]
        public DateTime OrderDateTimeIgnoreTo
        {
            get
            {
                return ((DateTime)(this["OrderDateTimeIgnoreTo"]));
            }
            set
            {
                this["OrderDateTimeIgnoreTo"] = value;
            }
        }

        [UserScopedSetting()]        
        [DefaultSettingValue("false")]
        public bool UsePriceWithVat
        {
            get
            {
                return ((bool)(this["UsePriceWithVat"]));
            }
            set
            {
                this["UsePriceWithVat"] = value;
            }
        }

        [UserScopedSetting()]        
        [DefaultSettingValue("false")]
        public bool WithAlreadyExportedOrders
        {
            get
            {
                return ((bool)(this["WithAlreadyExportedOrders"]));
            }
            set
            {
                this["WithAlreadyExportedOrders"] = value;
            }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportCategoryImg
        {
            get
            {
                return ((bool)(this["ImportCategoryImg"]));
            }
            set
            {
                this["ImportCategoryImg"] = value;
            }
        }

        [UserScopedSetting()]        
        [DefaultSettingValue("")]
        public string SourceFileLocationImgCategory
        {
            get
            {
                return ((string)(this["SourceFileLocationImgCategory"]));
            }
            set
            {
                this["SourceFileLocationImgCategory"] = value;
            }
        }

        [UserScopedSetting()]        
        [DefaultSettingValue("false")]
        public bool ImportProductImg
        {
            get
            {
                return ((bool)(this["ImportProductImg"]));
            }
            set
            {
                this["ImportProductImg"] = value;
            }
        }

        [UserScopedSetting()]        
        [DefaultSettingValue("")]
        public string SourceFileLocationImgProduct
        {
            get
            {
                return ((string)(this["SourceFileLocationImgProduct"]));
            }
            set
            {
                this["SourceFileLocationImgProduct"] = value;
            }
        }

        [UserScopedSetting()]
        [DefaultSettingValue("false")]
        public bool ImportProductImgDB
        {
            get
            {
                return ((bool)(this["ImportProductImgDB"]));
            }
            set
            {
                this["ImportProductImgDB"] = value;
            }
        }

        [UserScopedSetting()]        
        [DefaultSettingValue("false")]
        public bool ImportProductAttachmentDB
        {
            get
            {
                return ((bool)(this["ImportProductAttachmentDB"]));
            }
            set
            {
                this["ImportProductAttachmentDB"] = value;
            }
        }

        /// <summary>
        /// Unlike the other path settings, this one has a non-empty default: a fixed local folder
        /// ending in a backslash. It therefore has a usable value before any configuration is
        /// saved.
        /// </summary>
        [UserScopedSetting()]        
        [DefaultSettingValue(@"c:\Temp\MoneyS5ImgDBProduct\")]
        public string SourceFileLocationFromDB
        {
            get
            {
                return ((string)(this["SourceFileLocationFromDB"]));
            }
            set
            {
                this["SourceFileLocationFromDB"] = value;
            }
        }

        /// <summary>
        /// Defaults to true, the only import-related flag in this group that starts enabled.
        /// </summary>
        [UserScopedSetting()]        
        [DefaultSettingValue("true")]
        public bool PrioritizeImageFromDB
        {
            get
            {
                return ((bool)(this["PrioritizeImageFromDB"]));
            }
            set
            {
                this["PrioritizeImageFromDB"] = value;
            }
        }
    }
}
