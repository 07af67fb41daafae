/*
 * Configures and validates the Pohoda data connector for the designer. The constructor loads the
 * stored settings, deploys a PohodaSetuper and builds the paths of the import and export schema
 * files. GenerateConfig copies the settings onto the setuper, loads the transfer rule values,
 * validates the setuper and saves it only when it is valid. GetPreparedConnector builds a
 * PohodaConnector only after that succeeds, while IsConnected copies just the connection fields
 * before testing the link. The settings object and the setuper are shared state that every method
 * reads or writes.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.PohodaConnectors;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.DataExchange.DataConnectors.Pohoda
{
    public class PohodaConnectorManager : DataConnectorManager
    {
        /// <summary>
        /// Both fields are set once in the constructor and read by the later methods; the private
        /// setters keep outside code from replacing them.
        /// </summary>
        private PohodaConnectorManagerSettings _settings;
        private PohodaSetuper _setuper;

        public PohodaConnectorManager(DesignerInfrastructure infrastructure) : base(infrastructure)
        {
            // Reload runs before any setting is read, so the stylesheet check below and every
            // later copy see the stored values.
            Settings = new PohodaConnectorManagerSettings();
            Settings.Reload();

            // The setuper returned for the connector type is kept and reused by every later call.
            Setuper = DataConnectorDeployer.Deploy<PohodaSetuper>(typeof(PohodaConnector));

            // A null or empty stylesheet location falls back to the one the newly deployed setuper
            // holds in its export locations, so GenerateConfig later copies that path to both
            // import and export.
            if (String.IsNullOrEmpty(Settings.StylesheetLocation))
                Settings.StylesheetLocation = Setuper.ExportLocations.StylesheetLocation;

            // Konstrukce cest k schematum pro import 
            this.CatalogueImportSchemaPath = System.IO.Path.Combine(
                    System.IO.Path.Combine(this.Infrastructure.DesignerPaths.ApplicationRoot, "exchangeclient"), "catalogue_pohoda.xml");

            // Each schema path has the form ApplicationRoot, then exchangeclient, then the file
            // name; for example, a root of C:\App gives C:\App\exchangeclient\orders_pohoda.xml.
            this.OrdersImportSchemaPath = System.IO.Path.Combine(
                    System.IO.Path.Combine(this.Infrastructure.DesignerPaths.ApplicationRoot, "exchangeclient"), "orders_pohoda.xml");

            this.CustomerImportSchemaPath = System.IO.Path.Combine(
                    System.IO.Path.Combine(this.Infrastructure.DesignerPaths.ApplicationRoot, "exchangeclient"), "customer_pohoda.xml");

            // Konstrukce cest k exportním schematům
            this.CustomerExportSchemaPath = System.IO.Path.Combine(
                    System.IO.Path.Combine(this.Infrastructure.DesignerPaths.ApplicationRoot, "exchangeclient"), "customer_pohoda_export.xml");

            this.OrdersExportSchemaPath = System.IO.Path.Combine(
                    System.IO.Path.Combine(this.Infrastructure.DesignerPaths.ApplicationRoot, "exchangeclient"), "orders_pohoda_export.xml");

        }

        public PohodaConnectorManagerSettings Settings
        {
            get { return _settings; }
            private set { _settings = value; }
        }

        public PohodaSetuper Setuper
        {
            get { return _setuper; }
            private set { _setuper = value; }
        }

        /// <summary>
        /// Runs GenerateConfig first, which also saves the setuper when it is valid. The out result
        /// is always set, and null is returned when validation failed, so callers must check either
        /// validResult or the null.
        /// </summary>
        public override DataConnector GetPreparedConnector(out ValidResult validResult)
        {
            validResult = this.GenerateConfig();
            if (validResult.IsValid)
                return new PohodaConnector(DataConnectorDeployer.GetConfigPath(typeof(PohodaConnector)), new DataConnectorRelationDatabase(this.Infrastructure.DbEngine,"PohodaConnector"), getDataStore());

            return null;

        }

        /// <summary>
        /// Pushes the current settings into the setuper, validates it and saves it. Each call
        /// overwrites the setuper's values, so the settings object is the source of truth. Nothing
        /// is saved when Valid reports errors or the language check adds one.
        /// </summary>
        public override ValidResult GenerateConfig()
        {
            Setuper.IsLogServiceEnable = this.Settings.LogServiceEnable;
            Setuper.PreferenceWraper.ExternalHomeCurrency = this.Settings.HomeCurrency;
            Setuper.PreferenceWraper.NewLevelParentLevel = this.Settings.Level;
            Setuper.PreferenceWraper.NewLevelParentLevelType = this.Settings.LevelType;
            Setuper.AppPath = this.Settings.AppPath;
            Setuper.User = this.Settings.User;
            Setuper.Password = this.Settings.Password;
            Setuper.DataFile = this.Settings.DataFile;

            // Locations are prepared only when an app folder is set. The import and stylesheet
            // locations are assigned after this call, so the settings' values are the ones left in
            // those fields.
            if (!String.IsNullOrEmpty(Settings.ConnectorAppFolder))
                DataConnectorDeployer.PrepateLocations(Setuper, Settings.ConnectorAppFolder);


            Setuper.ImportLocations.SourceFileLocation = this.Settings.ImportSourceFileLocation;
            Setuper.ImportLocations.StylesheetLocation = this.Settings.StylesheetLocation;
            // Import and export share one stylesheet location taken from the settings.
            Setuper.ExportLocations.StylesheetLocation = this.Settings.StylesheetLocation;
            Setuper.PreferenceWraper.NameFrom = this.Settings.NameFrom;
            Setuper.PreferenceWraper.DescriptionFrom = this.Settings.DescriptionFrom;
            Setuper.PreferenceWraper.EnhancedDescriptionFrom = this.Settings.EnhancedDescriptionFrom;
            Setuper.PreferenceWraper.UseBatchAsProduct = this.Settings.UseBatchAsProduct;
            Setuper.PreferenceWraper.BatchProductType = this.Settings.BatchProductType;
            Setuper.PreferenceWraper.UseCountMinusReceivedOrders = this.Settings.UseCountMinusReceivedOrders;
            Setuper.PreferenceWraper.UseCountMinusReservation = this.Settings.UseCountMinusReservation;
            Setuper.PreferenceWraper.UseNotNegativeCount = this.Settings.UseNotNegativeCount;
            Setuper.PreferenceWraper.CatalogueNumberFrom = this.Settings.CatalogueNumberFrom;
            Setuper.PreferenceWraper.Ico = Settings.Ico;
            Setuper.PreferenceWraper.Year = Settings.Year;
            Setuper.PreferenceWraper.ProductParameterAsSelectable = this.Settings.ProductParameterAsSelectable;
            Setuper.PreferenceWraper.PackingAsOrderItem = this.Settings.PackingAsOrderItem;
            Setuper.PreferenceWraper.PostageAsOrderItem = this.Settings.PostageAsOrderItem;
            Setuper.PreferenceWraper.PaymentAsOrderItem = this.Settings.PaymentAsOrderItem;
            Setuper.PreferenceWraper.PackingAsOrderItemText = this.Settings.PackingAsOrderItemText;
            Setuper.PreferenceWraper.PostageAsOrderItemText = this.Settings.PostageAsOrderItemText;
            Setuper.PreferenceWraper.PaymentAsOrderItemText = this.Settings.PaymentAsOrderItemText;
            Setuper.PreferenceWraper.UsePriceWithVat = this.Settings.UsePriceWithVat;
            Setuper.PreferenceWraper.UseChargesWithVat = this.Settings.UseChargesWithVat;
            Setuper.PreferenceWraper.OrderDateTimeIgnoreTo = this.Settings.OrderDateTimeIgnoreTo;
            Setuper.PreferenceWraper.WithAlreadyExportedOrders = this.Settings.WithAlreadyExportedOrders;
            Setuper.PreferenceWraper.WithOrdersWithoutAddress = this.Settings.WithOrdersWithoutAddress;
            Setuper.PreferenceWraper.WithOrdersWithoutItems = this.Settings.WithOrdersWithoutItems;
            Setuper.PreferenceWraper.UseStorageTreeAsLevels = this.Settings.UseStorageTreeAsLevels;
            Setuper.PreferenceWraper.UseTreeAsDepartment = this.Settings.UseTreeAsDepartment;
            Setuper.PreferenceWraper.MeasureUnitNameForSale = this.Settings.MeasureUnitNameForSale;
            Setuper.PreferenceWraper.MeasureUnitNameForSalePrice = this.Settings.MeasureUnitNameForSalePrice;
            Setuper.PreferenceWraper.UseSaleAsPreferValue = this.Settings.UseSaleAsPreferValue;
            Setuper.PreferenceWraper.AddressFromTo = this.Settings.AddressFromTo;
            Setuper.PreferenceWraper.ProductImportRequestType = this.Settings.ProductImportRequestType;
            Setuper.PreferenceWraper.ProductImportRequestValue = this.Settings.ProductImportRequestValue;
            Setuper.PreferenceWraper.SurnameToCompaneyName = Settings.SurnameToCompaneyName;
            Setuper.PreferenceWraper.UnregisteredToAddressbook = this.Settings.UnregisteredToAddressbook;
            Setuper.PreferenceWraper.SettlingExtraPayCodes = Settings.SettlingExtraPayCodes;
            Setuper.PreferenceWraper.AuthorExtraPayCodes = Settings.AuthorExtraPayCodes;
            Setuper.PreferenceWraper.IsExtraPayWithVat = this.Settings.IsExtraPayWithVat;
            Setuper.PreferenceWraper.PackingAsOrderItemVatRate = this.Settings.PackingAsOrderItemVatRate;
            Setuper.PreferenceWraper.PostageAsOrderItemVatRate = this.Settings.PostageAsOrderItemVatRate;
            Setuper.PreferenceWraper.PaymentAsOrderItemVatRate = this.Settings.PaymentAsOrderItemVatRate;
            Setuper.PreferenceWraper.OrderComment = this.Settings.OrderComment;
            Setuper.PreferenceWraper.OrderText = this.Settings.OrderText;
            Setuper.PreferenceWraper.ImportWithSelectedLanguague = this.Settings.ImportWithSelectedLanguague;
            Setuper.PreferenceWraper.ImportWithSelectedLanguagueID = this.Settings.ImportWithSelectedLanguagueID;
            Setuper.PreferenceWraper.ImportDataFromFiles = this.Settings.ImportDataFromFiles;

            // The customer, order and product data files are set on the import locations alongside
            // SourceFileLocation.
            Setuper.ImportLocations.SourceFileCustomerData = Settings.DatFileImportCustomer;
            Setuper.ImportLocations.SourceFileOrderData = Settings.DatFileImportOrder;
            Setuper.ImportLocations.SourceFileProductData = Settings.DatFileImportProduct;
            // Each mapping from the settings is passed to PrepareMapping together with the
            // matching setuper mapping: VAT rates, price lists, currencies, countries and payment
            // types.
            this.PrepareMapping(Setuper.RateTypesMapping, Settings.VatRateMapping);
            this.PrepareMapping(Setuper.PricelistMapping, Settings.PriceListMapping);
            this.PrepareMapping(Setuper.CurrencyMapping, Settings.CurrencyMapping);
            this.PrepareMapping(Setuper.CountryMapping, Settings.CountryMapping);
            this.PrepareMapping(Setuper.PaymentTypesMapping, Settings.PaymentsMapping);

            // Every transfer rule object has its schema values loaded from the database before
            // validation, so Valid and Save see them.
            foreach (ObjectOfTransferPropertyRules ruleList in Setuper.TransferRulesSetting.Objects)
            {
                ExportSchemaSetuper.LoadSchemaValuesFromDb(ruleList);
            }

            ValidResult localValidResult = Setuper.Valid();

            // Zkontrolovat i nastavení naopak.
            // Když je importováno s uvedením jazyka, ten jazyk musí existovat.
            ValidateSelectedLanguague(localValidResult);

            // Save runs only after both checks, so an invalid setup is not persisted, but the
            // setuper in memory keeps the copied values either way.
            if (localValidResult.IsValid)
            { 
                Setuper.Save();
            }
            return localValidResult;
        }

        /// <summary>
        /// Adds an error to validResult when import with a selected language is on and the chosen
        /// ID matches none of the active profile's languages. A disabled flag or an ID of -1 skips
        /// the check, and a null validResult means a mismatch is found but not reported.
        /// </summary>
        private void ValidateSelectedLanguague(ValidResult validResult)
        {
            if (Settings.ImportWithSelectedLanguague && Settings.ImportWithSelectedLanguagueID != -1)
            {
                BusinessLayer.BasicCollection profileLanguages =(BusinessLayer.BasicCollection) ((BusinessLayer.BaseBusinessObject)Infrastructure.BusinessCore.ActiveProfile).GetValue("ProfileLanguages");
                bool profileLanguagueValid = false;

                // Scans the profile's languages and stops at the first whose IDLanguage equals the
                // configured ID. For example, with profile IDs 1 and 3, a setting of 3 matches at
                // index 1, while a setting of 2 leaves profileLanguagueValid false.
                for (int i = 0; i <= profileLanguages.Count - 1; i++)
                {
                    BusinessLayer.Language ln = ((profileLanguages[i] as BusinessLayer.BaseBusinessObject).GetValue("Language") as BusinessLayer.Language);
                    if (Settings.ImportWithSelectedLanguagueID == ln.IDLanguage)
                    {
                        profileLanguagueValid = true;
                        break;
                    }
                }

                if (!profileLanguagueValid && validResult != null)
                    ((List<String>)validResult).Add("Není správně nastaven předdefinovaný jazyk.");
            }
        }

        /// <summary>
        /// Copies only the leading subset of settings that GenerateConfig also copies first, plus
        /// Ico and Year, then asks the setuper to test the link. It neither validates the remaining
        /// settings nor saves.
        /// </summary>
        public override bool IsConnected()
        {
            Setuper.IsLogServiceEnable = this.Settings.LogServiceEnable;
            Setuper.PreferenceWraper.ExternalHomeCurrency = this.Settings.HomeCurrency;
            Setuper.PreferenceWraper.NewLevelParentLevel = this.Settings.Level;
            Setuper.PreferenceWraper.NewLevelParentLevelType = this.Settings.LevelType;
            Setuper.AppPath = this.Settings.AppPath;
            Setuper.User = this.Settings.User;
            Setuper.Password = this.Settings.Password;
            Setuper.DataFile = this.Settings.DataFile;
            Setuper.PreferenceWraper.Ico = Settings.Ico;
            Setuper.PreferenceWraper.Year = Settings.Year;

            return Setuper.IsConnected();
        }


        /// <summary>
        /// The convertor receives the business core and this manager instance.
        /// </summary>
        protected override DataConnectorConvertor GetConvertor()
        {
            return new PohodaConnectorConvertor(this.Infrastructure.BusinessCore, this);
        }
    }
}
