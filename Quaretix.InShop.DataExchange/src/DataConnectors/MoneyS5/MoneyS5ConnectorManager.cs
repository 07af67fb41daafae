/*
 * Configures the MoneyS5 data connector for the designer. The constructor loads the saved
 * settings, deploys a MoneyS5Setuper, and fixes the paths of the import and export schema files.
 * GenerateConfig copies the settings into the setuper, prepares the VAT, price list, currency,
 * country, language, payment and delivery mappings, and loads the values of each transfer rule's
 * schema from the database. It then saves the configuration only if validation passes. IsConnected
 * copies only the SQL connection and e-shop identity values before testing the connection.
 */
using System.IO;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.MoneyS5Connectors;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.DataExchange.DataConnectors.MoneyS5
{
    public class MoneyS5ConnectorManager : DataConnectorManager
    {
        MoneyS5ConnectorManagerSettings _settings;
        MoneyS5Setuper _setuper;

        public MoneyS5ConnectorManager(DesignerInfrastructure infrastructure)
            : base(infrastructure)
        {
            Settings = new MoneyS5ConnectorManagerSettings();
            // The settings are reloaded here so that the stored values are in place before
            // GenerateConfig or IsConnected copies them into the setuper.
            Settings.Reload();
            Setuper = DataConnectorDeployer.Deploy<MoneyS5Setuper>(typeof(MoneyS5Connector));
            // Every schema file is expected under the "exchangeclient" folder of the application
            // root, one file per import or export direction.
            CatalogueImportSchemaPath = Path.Combine(Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, @"exchangeclient"), @"catalogue_moneyS5.xml");
            OrdersImportSchemaPath = Path.Combine(Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, @"exchangeclient"), @"orders_moneyS5.xml");
            CustomerImportSchemaPath = Path.Combine(Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, @"exchangeclient"), @"customer_moneyS5.xml");
            CustomerExportSchemaPath = Path.Combine(Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, @"exchangeclient"), @"customer_moneyS5_export.xml");
            OrdersExportSchemaPath = Path.Combine(Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, @"exchangeclient"), @"orders_moneyS5_export.xml");
            StoreStatesImportSchemaPath = Path.Combine(Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, @"exchangeclient"), @"storeStates_moneyS5.xml");
        }

        public MoneyS5ConnectorManagerSettings Settings
        {
            get { return _settings; }
            // The setters are private, so within this class Settings and Setuper are assigned only
            // in the constructor.
            private set { _settings = value; }
        }
        public MoneyS5Setuper Setuper
        {
            get { return _setuper; }
            private set { _setuper = value; }
        }

        public override Quaretix.InShop.DataConnectors.Configurations.Designer.ValidResult GenerateConfig()
        {
            Setuper.IsLogServiceEnable = Settings.LogServiceEnable;
            // The MoneyS5 log file is placed in the export template location, so that location
            // must already be set on the setuper.
            Setuper.MoneyLogFile = Path.Combine(Setuper.ExportLocations.TemplateLocation, @"MoneyS5Log.txt");

            Setuper.SQLServerName = Settings.SQLServerName;
            Setuper.SQLInstanceName = Settings.SQLInstanceName;
            Setuper.SQLLocalAtribute = Settings.SQLLocalAtribute;
            Setuper.SQLAuthorization = Settings.SQLAuthorization;
            Setuper.SQLID = Settings.SQLID;
            Setuper.SQLPassword = Settings.SQLPassword;
            Setuper.SQLDB = Settings.SQLDB;
            Setuper.eShopGUID = Settings.eShopGUID;
            Setuper.eShopName = Settings.eShopName;
            Setuper.PreferenceWraper.UsePriceWithVat = Settings.UsePriceWithVat;
            Setuper.PreferenceWraper.OrderDateTimeIgnoreTo = Settings.OrderDateTimeIgnoreTo;
            Setuper.PreferenceWraper.WithAlreadyExportedOrders = Settings.WithAlreadyExportedOrders;
            Setuper.PreferenceWraper.NewLevelParentLevel = Settings.Level;
            Setuper.PreferenceWraper.NewLevelParentLevelType = Settings.LevelType;
            
            Setuper.PreferenceWraper.ImportCategoryImg = Settings.ImportCategoryImg;
            Setuper.ImportLocations.SourceFileLocationImgCategory = Settings.SourceFileLocationImgCategory;
            // The image and database source locations are cleared on the export side and taken
            // from the settings only on the import side.
            Setuper.ExportLocations.SourceFileLocationImgCategory = string.Empty;
            
            Setuper.PreferenceWraper.ImportProductImg = Settings.ImportProductImg;
            Setuper.ImportLocations.SourceFileLocationImgProduct = Settings.SourceFileLocationImgProduct;
            Setuper.ExportLocations.SourceFileLocationImgProduct = string.Empty;
            Setuper.PreferenceWraper.ImportProductImgDB = Settings.ImportProductImgDB;
            Setuper.PreferenceWraper.ImportProductAttachmentDB = Settings.ImportProductAttachmentDB;

            Setuper.ImportLocations.SourceFileLocationFromDB = Settings.SourceFileLocationFromDB;
            Setuper.ExportLocations.SourceFileLocationFromDB = string.Empty;
            Setuper.PreferenceWraper.PrioritizeImageFromDB = Settings.PrioritizeImageFromDB;

            // The standard VAT rate record supplies its country rates as the default standard-rate
            // mapping.
            var standardRate = Infrastructure.BusinessCore.GetVatRate("VATRATE_STANDARD");
            PrepareDefaultStandardRateMapping(Setuper.DefaultStandardRateMapping, standardRate.CountryVATRates);

            PrepareMapping(Setuper.RateTypesMapping, Settings.VatRateMapping);
            PrepareMapping(Setuper.PricelistMapping, Settings.PriceListMapping);
            PrepareMapping(Setuper.CurrencyMapping, Settings.CurrencyMapping);
            PrepareMapping(Setuper.LanguagesMapping, Settings.CurrencyMapping);
            PrepareMapping(Setuper.CountryMapping, Settings.CountryMapping);
            PrepareMapping(Setuper.LanguagesMapping, Settings.LanguagesMapping);
            PrepareMapping(Setuper.PaymentTypesMapping, Settings.PaymentsMapping);
            PrepareMapping(Setuper.DeliveryMethodsMapping, Settings.DeliveryMethodsMapping);

            // Each transfer rule loads its schema values from the database before validation, so
            // Valid sees the current values.
            foreach(var rules in Setuper.TransferRulesSetting.Objects)
            {
                ExportSchemaSetuper.LoadSchemaValuesFromDb(rules);
            }

            // The validation result is returned whether or not it passed; the configuration is
            // saved only when it is valid.
            var valid = Setuper.Valid();
            if (valid.IsValid)
                Setuper.Save();
            return valid;
        }

        public override bool IsConnected()
        {
            // Only the connection and e-shop identity values are copied, so a connection test does
            // not touch the mappings or preferences.
            Setuper.SQLServerName = Settings.SQLServerName;
            Setuper.SQLInstanceName = Settings.SQLInstanceName;
            Setuper.SQLLocalAtribute = Settings.SQLLocalAtribute;
            Setuper.SQLAuthorization = Settings.SQLAuthorization;
            Setuper.SQLID = Settings.SQLID;
            Setuper.SQLPassword = Settings.SQLPassword;
            Setuper.SQLDB = Settings.SQLDB;
            Setuper.eShopGUID = Settings.eShopGUID;
            Setuper.eShopName = Settings.eShopName;

            return Setuper.IsConnected();
        }

        protected override DataConnectorConvertor GetConvertor()
        {
            // A new convertor is created on each call and receives this manager together with the
            // business core.
            return new MoneyS5ConnectorConvertor(Infrastructure.BusinessCore, this);
        }
    }
}
