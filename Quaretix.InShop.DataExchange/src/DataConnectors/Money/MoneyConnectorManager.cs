/*
 * Manages the Money accounting connector by building its settings and setuper at construction,
 * then copying the stored user settings onto the setuper's connection properties and preferences
 * before each use. GenerateConfig performs the full copy, including file locations, value mappings
 * and per-object transfer rules, validates the result and saves it only when valid. IsConnected
 * copies a smaller set of values and delegates the connection test to the setuper. The converter
 * returned by GetConvertor works against this manager and the business core.
 */
using System.IO;

using Quaretix.InShop.Designer.Modules;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.MoneyConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;

namespace Quaretix.InShop.DataExchange.DataConnectors.Money
{
  public class MoneyConnectorManager : DataConnectorManager
  {
    /// <summary>
    /// Settings read from storage by Reload in the constructor; the source of every value copied
    /// onto the setuper.
    /// </summary>
    private MoneyConnectorManagerSettings _settings;
    /// <summary>
    /// Setuper receiving the copied values; the same instance serves GenerateConfig and
    /// IsConnected, so values set by one call remain on it for the next.
    /// </summary>
    private MoneySetuper _setuper;

    #region CTOR

    public MoneyConnectorManager(DesignerInfrastructure infrastructure)
      : base(infrastructure)
    {
      Settings = new MoneyConnectorManagerSettings();
      // Reload must run before any method reads Settings, since GenerateConfig and IsConnected
      // take every value from it.
      Settings.Reload();
      
      // Setuper obtained from the deployer for the MoneyConnector type; all later configuration is
      // written through it.
      Setuper = DataConnectorDeployer.Deploy<MoneySetuper>(typeof(MoneyConnector));

      // All five schema files sit in the exchangeclient folder under the application root, e.g.
      // root/exchangeclient/catalogue_money.xml; the nested Combine calls build that two-level
      // path.
      CatalogueImportSchemaPath = Path.Combine(Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "exchangeclient"), "catalogue_money.xml");
      OrdersImportSchemaPath = Path.Combine(Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "exchangeclient"), "orders_money.xml");
      CustomerImportSchemaPath = Path.Combine(Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "exchangeclient"), "customer_money.xml");
      CustomerExportSchemaPath = Path.Combine(Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "exchangeclient"), "customer_money_export.xml");
      OrdersExportSchemaPath = Path.Combine(Path.Combine(Infrastructure.DesignerPaths.ApplicationRoot, "exchangeclient"), "orders_money_export.xml");
    }

    #endregion

    #region Property definition

    public MoneyConnectorManagerSettings Settings
    {
      get { return _settings; }
      // Private setters, so within this class Settings and Setuper are assigned only in the
      // constructor.
      private set { _settings = value; }
    }

    public MoneySetuper Setuper
    {
      get { return _setuper; }
      private set { _setuper = value; }
    }

    #endregion

    #region === PŘEDNASTAVER ÚLOH ===

    public override ValidResult GenerateConfig()
    {
      Setuper.IsLogServiceEnable = Settings.LogServiceEnable;

      // The log file is placed in the export template folder, so ExportLocations.TemplateLocation
      // must already be set on the setuper when this runs.
      Setuper.MoneyLogFile = Path.Combine(Setuper.ExportLocations.TemplateLocation, "MoneyLog.txt");

      Setuper.Agenda = Settings.MoneyAgend;
      Setuper.Password = Settings.Password;
      Setuper.Year = Settings.MoneyYear;
      Setuper.AppPath = Settings.MoneyAppPath;
      // The accounting year is used when either the own-year option or the take-from-Money option
      // is on; e.g. false and true gives true.
      Setuper.PreferenceWraper.UseAccountingYear = Settings.UseAccountingYear || Settings.UseAccountingYearFromMoney;
      Setuper.PreferenceWraper.UsePriceWithVat = Settings.UsePriceWithVat;
      Setuper.PreferenceWraper.AccountingYearFrom = Settings.AccountingYearFrom;
      Setuper.PreferenceWraper.AccountingYearTo = Settings.AccountingYearTo;
      Setuper.PreferenceWraper.ExternalHomeCurrency = Settings.HomeCurrency;
      Setuper.PreferenceWraper.NewLevelParentLevel = Settings.Level;
      Setuper.PreferenceWraper.NewLevelParentLevelType = Settings.LevelType;
      Setuper.PreferenceWraper.OrderDescription = Settings.OrderDescription;
      Setuper.PreferenceWraper.ProductParameterAsSelectable = Settings.ProductParameterAsSelectable;
      Setuper.PreferenceWraper.SetDeliveryAddressInOrder = Settings.SetDeliveryAddressInOrder;
      Setuper.ImportLocations.StylesheetLocation = Settings.StylesheetLocation;
      // Import and export share one stylesheet location.
      Setuper.ExportLocations.StylesheetLocation = Settings.StylesheetLocation;
      Setuper.PreferenceWraper.LevelsOrdering = Settings.LevelsOrdering;
      Setuper.PreferenceWraper.IsDeliveryAddressAsItem = Settings.IsDeliveryAddressAsItem;
      Setuper.PreferenceWraper.DeliveryAddressItemDescription = Settings.DeliveryAddressItemDescription;
      Setuper.PreferenceWraper.UseRealStateStockStage = Settings.UseRealStateStockStage;
      Setuper.PreferenceWraper.CustomerMoneyCategory = Settings.CustomerMoneyCategory;
      Setuper.PreferenceWraper.UseDiscountAsAction = Settings.UseDiscountAsAction;
      Setuper.PreferenceWraper.UseTreeAsDepartment = Settings.UseTreeAsDepartment;
      Setuper.PreferenceWraper.UseCatNumfromPLU = Settings.UseCatNumfromPLU;
      Setuper.PreferenceWraper.ItemsInSetAsItemsInOrder = Settings.ItemsInSetAsItemsInOrder;
      Setuper.PreferenceWraper.DefaultAmountInStore = Settings.DefaultAmountInStore;

      Setuper.PreferenceWraper.OrderDescriptionFrom = Settings.OrderDescriptionFrom;
      Setuper.PreferenceWraper.ImportDataFromFiles = Settings.ImportDataFromFiles;
      
      // Source data files for importing customers, orders and products, paired with the
      // ImportDataFromFiles preference set just above.
      Setuper.ImportLocations.SourceFileCustomerData = Settings.DatFileImportCustomer;
      Setuper.ImportLocations.SourceFileOrderData = Settings.DatFileImportOrder;
      Setuper.ImportLocations.SourceFileProductData = Settings.DatFileImportProduct;

      // Each settings mapping is handed to PrepareMapping with the matching setuper mapping table,
      // covering VAT rates, price lists, currencies, countries and payment types.
      PrepareMapping(Setuper.RateTypesMapping, Settings.VatRateMapping);
      PrepareMapping(Setuper.PricelistMapping, Settings.PriceListMapping);
      PrepareMapping(Setuper.CurrencyMapping, Settings.CurrencyMapping);
      PrepareMapping(Setuper.CountryMapping, Settings.CountryMapping);
      PrepareMapping(Setuper.PaymentTypesMapping, Settings.PaymentsMapping);
      
      // Every transfer object's rules are reloaded from the database so the saved schema choices
      // are in place before validation.
      foreach (ObjectOfTransferPropertyRules item in Setuper.TransferRulesSetting.Objects)
      {
        ExportSchemaSetuper.LoadSchemaValuesFromDb(item);
      }

      // The configuration is saved only when validation passes; the result is returned either way.
      ValidResult result = Setuper.Valid();
      if (result.IsValid) Setuper.Save();
      return result;
    }

    public override bool IsConnected()
    {
      // Copies the connection and preference values again, leaving out mappings, import source
      // files, UseTreeAsDepartment, ImportDataFromFiles and transfer rules, then lets the setuper
      // test the connection with them.
      Setuper.IsLogServiceEnable = Settings.LogServiceEnable;

      Setuper.MoneyLogFile = Path.Combine(Setuper.ExportLocations.TemplateLocation, "MoneyLog.txt");

      Setuper.Agenda = Settings.MoneyAgend;
      Setuper.Password = Settings.Password;
      Setuper.Year = Settings.MoneyYear;
      Setuper.AppPath = Settings.MoneyAppPath;
      Setuper.PreferenceWraper.UseAccountingYear = Settings.UseAccountingYear || Settings.UseAccountingYearFromMoney;
      Setuper.PreferenceWraper.UsePriceWithVat = Settings.UsePriceWithVat;
      Setuper.PreferenceWraper.AccountingYearFrom = Settings.AccountingYearFrom;
      Setuper.PreferenceWraper.AccountingYearTo = Settings.AccountingYearTo;
      Setuper.PreferenceWraper.ExternalHomeCurrency = Settings.HomeCurrency;
      Setuper.PreferenceWraper.NewLevelParentLevel = Settings.Level;
      Setuper.PreferenceWraper.NewLevelParentLevelType = Settings.LevelType;
      Setuper.PreferenceWraper.OrderDescription = Settings.OrderDescription;
      Setuper.PreferenceWraper.ProductParameterAsSelectable = Settings.ProductParameterAsSelectable;
      Setuper.PreferenceWraper.SetDeliveryAddressInOrder = Settings.SetDeliveryAddressInOrder;
      Setuper.ImportLocations.StylesheetLocation = Settings.StylesheetLocation;
      Setuper.ExportLocations.StylesheetLocation = Settings.StylesheetLocation;
      Setuper.PreferenceWraper.LevelsOrdering = Settings.LevelsOrdering;
      Setuper.PreferenceWraper.IsDeliveryAddressAsItem = Settings.IsDeliveryAddressAsItem;
      Setuper.PreferenceWraper.DeliveryAddressItemDescription = Settings.DeliveryAddressItemDescription;
      Setuper.PreferenceWraper.UseRealStateStockStage = Settings.UseRealStateStockStage;
      Setuper.PreferenceWraper.CustomerMoneyCategory = Settings.CustomerMoneyCategory;
      Setuper.PreferenceWraper.UseDiscountAsAction = Settings.UseDiscountAsAction;
      Setuper.PreferenceWraper.UseCatNumfromPLU = Settings.UseCatNumfromPLU;
      Setuper.PreferenceWraper.ItemsInSetAsItemsInOrder = Settings.ItemsInSetAsItemsInOrder;
      Setuper.PreferenceWraper.DefaultAmountInStore = Settings.DefaultAmountInStore;
      Setuper.PreferenceWraper.OrderDescriptionFrom = Settings.OrderDescriptionFrom;

      return Setuper.IsConnected();
    }

    protected override DataConnectorConvertor GetConvertor()
    {
      // A new converter is created on each call, bound to the business core and to this manager.
      return new MoneyConnectorConvertor(Infrastructure.BusinessCore, this);
    }

    #endregion
  }
}
