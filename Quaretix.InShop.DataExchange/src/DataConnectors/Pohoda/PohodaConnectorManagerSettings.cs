/*
 * Exposes the Pohoda connector's stored options as typed properties over a string-keyed settings
 * indexer. Each property carries a user-scoped attribute and a text default. Its getter and setter
 * read and write the indexer entry whose key repeats the property name. The settings system turns
 * each text default into the property's type: "false" and "true" become bool, digits become int, a
 * date text becomes DateTime, and a member name becomes an enum value. Nothing in the class
 * validates values or links one property to another, so combinations are left to the code that
 * reads them.
 */
using System;
using System.Configuration;
using Quaretix.inShop.DatabaseLayer.DBEngine;

namespace Quaretix.InShop.DataExchange.DataConnectors.Pohoda
{
  /// <summary>
  /// Values are read and written through SqlSettingsProvider under this group name; renaming the
  /// group or a property name leaves earlier saved values unread.
  /// </summary>
  [SettingsGroupName(PohodaConnectorManagerSettings.SettingsGroupName)]
  [SettingsProvider(typeof(Quaretix.inShop.DatabaseLayer.DBEngine.SqlSettingsProvider))]
  public class PohodaConnectorManagerSettings : DataConnectorSettings
  {
    /// <summary>
    /// Provider storage is keyed by this string, so changing it separates the settings from what is
    /// already stored.
    /// </summary>
    public const string SettingsGroupName = "Modules.EconomicsSystems.PohodaConnectorModule";

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool OrderFullConnection
    {
      // The indexer returns object; each getter casts to its declared type, so a stored value of
      // another type throws InvalidCastException when read.
      get { return (bool)this["OrderFullConnection"]; }
      // The setter stores the boxed value under the same literal key the getter reads. Both keys
      // must equal the property name, because the settings system looks properties up by that
      // name.
      set { this["OrderFullConnection"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string AppPath
    {
      // The default is empty text, so with nothing stored this returns "" rather than null.
      get { return (string)this["AppPath"]; }
      set { this["AppPath"] = value; }
    }

    /// <summary>
    /// This is the only property in the class with an SqlSetting attribute; its argument differs
    /// from the property name.
    /// </summary>
    [SqlSetting("Uset")]
    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string User
    {
      get { return (string)this["User"]; }
      set { this["User"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string Password
    {
      get { return (string)this["Password"]; }
      set { this["Password"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string Year
    {
      // The year is held as text, not as a number, so no parsing or range check happens here. Any
      // string written is returned unchanged.
      get { return (string)this["Year"]; }
      set { this["Year"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string DataFile
    {
      get { return (string)this["DataFile"]; }
      set { this["DataFile"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string Ico
    {
      // The value is kept as a string, so no numeric check or formatting is applied on read or
      // write.
      get { return (string)this["Ico"]; }
      set { this["Ico"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string OrderDescription
    {
      get { return (string)this["OrderDescription"]; }
      set { this["OrderDescription"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("true")]
    public bool UsePriceWithVat
    {
      // This flag and UseChargesWithVat are among the bool settings that default to true. An empty
      // store therefore yields true for them, while most other flags here yield false.
      get { return (bool)this["UsePriceWithVat"]; }
      set { this["UsePriceWithVat"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("true")]
    public bool UseChargesWithVat
    {
      get { return (bool)this["UseChargesWithVat"]; }
      set { this["UseChargesWithVat"] = value; }
    }

    /// <summary>
    /// The default is parsed from text into DateTime, so the result depends on how the provider
    /// converts "1.1.2000".
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("1.1.2000")]
    public DateTime OrderDateTimeIgnoreTo
    {
      get { return (DateTime)this["OrderDateTimeIgnoreTo"]; }
      set { this["OrderDateTimeIgnoreTo"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool WithAlreadyExportedOrders
    {
      // This flag, WithOrdersWithoutAddress and WithOrdersWithoutItems all default to false. With
      // nothing stored, all three are off. Each is read and written separately.
      get { return (bool)this["WithAlreadyExportedOrders"]; }
      set { this["WithAlreadyExportedOrders"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool WithOrdersWithoutAddress
    {
      get { return (bool)this["WithOrdersWithoutAddress"]; }
      set { this["WithOrdersWithoutAddress"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool WithOrdersWithoutItems
    {
      get { return (bool)this["WithOrdersWithoutItems"]; }
      set { this["WithOrdersWithoutItems"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool ProductParameterAsSelectable
    {
      get { return (bool)this["ProductParameterAsSelectable"]; }
      set { this["ProductParameterAsSelectable"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string ImportSourceFileLocation
    {
      // The default is empty text. Callers get "" when no location has been saved and must handle
      // that case themselves.
      get { return (string)this["ImportSourceFileLocation"]; }
      set { this["ImportSourceFileLocation"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool UseStorageTreeAsLevels
    {
      // This flag and UseTreeAsDepartment are independent. Nothing in this class stops both from
      // being true at once.
      get { return (bool)this["UseStorageTreeAsLevels"]; }
      set { this["UseStorageTreeAsLevels"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool UseTreeAsDepartment
    {
      get { return (bool)this["UseTreeAsDepartment"]; }
      set { this["UseTreeAsDepartment"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string MeasureUnitNameForSale
    {
      get { return (string)this["MeasureUnitNameForSale"]; }
      set { this["MeasureUnitNameForSale"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string MeasureUnitNameForSalePrice
    {
      // This unit name is stored separately from MeasureUnitNameForSale. Both default to empty
      // text and neither is derived from the other.
      get { return (string)this["MeasureUnitNameForSalePrice"]; }
      set { this["MeasureUnitNameForSalePrice"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("true")]
    public bool UseSaleAsPreferValue
    {
      // Like UsePriceWithVat, this flag defaults to true, so an empty store turns it on.
      get { return (bool)this["UseSaleAsPreferValue"]; }
      set { this["UseSaleAsPreferValue"] = value; }
    }

    /// <summary>
    /// The enum default is given by member name and parsed by the settings system, so renaming
    /// ProductImportRequestTypes.ByInternetFlag breaks the default.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("ByInternetFlag")]
    public Quaretix.InShop.PohodaConnectors.ProductImportRequestTypes ProductImportRequestType
    {
      // The cast requires the stored object to be of this enum type. A plain number or string
      // under this key would throw on read.
      get { return (Quaretix.InShop.PohodaConnectors.ProductImportRequestTypes)this["ProductImportRequestType"]; }
      set { this["ProductImportRequestType"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string ProductImportRequestValue
    {
      // This value is stored apart from ProductImportRequestType. Nothing here checks that it
      // suits the chosen request type.
      get { return (string)this["ProductImportRequestValue"]; }
      set { this["ProductImportRequestValue"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool SurnameToCompaneyName
    {
      get { return (bool)this["SurnameToCompaneyName"]; }
      set { this["SurnameToCompaneyName"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool UnregisteredToAddressbook
    {
      get { return (bool)this["UnregisteredToAddressbook"]; }
      set { this["UnregisteredToAddressbook"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string SettlingExtraPayCodes
    {
      // The codes are one plain string. This class does no splitting or parsing, so any separator
      // format is set by the code that reads it.
      get { return (string)this["SettlingExtraPayCodes"]; }
      set { this["SettlingExtraPayCodes"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string AuthorExtraPayCodes
    {
      // This is stored in the same way as SettlingExtraPayCodes, as one unparsed string with an
      // empty default. The two lists are not compared here.
      get { return (string)this["AuthorExtraPayCodes"]; }
      set { this["AuthorExtraPayCodes"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool IsExtraPayWithVat
    {
      // This defaults to false, unlike UsePriceWithVat and UseChargesWithVat, which default to
      // true.
      get { return (bool)this["IsExtraPayWithVat"]; }
      set { this["IsExtraPayWithVat"] = value; }
    }

    /// <summary>
    /// The default is stored as a literal placeholder string, not as empty text.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("{:ShowComment:}")]
    public string OrderComment
    {
      get { return (string)this["OrderComment"]; }
      set { this["OrderComment"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("")]
    public string OrderText
    {
      // This defaults to empty text, unlike OrderComment, whose default is a non-empty
      // placeholder.
      get { return (string)this["OrderText"]; }
      set { this["OrderText"] = value; }
    }

    /// <summary>
    /// Like the other enum settings, the default names a member of ProductImportNameFrom and must
    /// match it exactly.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("Name")]
    public Quaretix.InShop.PohodaConnectors.ProductImportNameFrom NameFrom
    {
      get { return (Quaretix.InShop.PohodaConnectors.ProductImportNameFrom)this["NameFrom"]; }
      set { this["NameFrom"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("Description")]
    public Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom DescriptionFrom
    {
      // The default is the member named Description. It is parsed from text, so that member must
      // keep this exact name.
      get { return (Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom)this["DescriptionFrom"]; }
      set { this["DescriptionFrom"] = value; }
    }

    /// <summary>
    /// Shares the ProductImportDescriptionFrom enum with DescriptionFrom but defaults to a
    /// different member.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("EnhancedDescription")]
    public Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom EnhancedDescriptionFrom
    {
      get { return (Quaretix.InShop.PohodaConnectors.ProductImportDescriptionFrom)this["EnhancedDescriptionFrom"]; }
      set { this["EnhancedDescriptionFrom"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool UseBatchAsProduct
    {
      // Batch handling is off by default. BatchProductType keeps its own default of 3 whether or
      // not this flag is set.
      get { return (bool)this["UseBatchAsProduct"]; }
      set { this["UseBatchAsProduct"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool UseCountMinusReceivedOrders
    {
      // This flag, UseCountMinusReservation and UseNotNegativeCount all default to false. They are
      // stored separately, so any mix of them can be saved.
      get { return (bool)this["UseCountMinusReceivedOrders"]; }
      set { this["UseCountMinusReceivedOrders"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool UseCountMinusReservation
    {
      get { return (bool)this["UseCountMinusReservation"]; }
      set { this["UseCountMinusReservation"] = value; }
    }

    [UserScopedSetting]
    [DefaultSettingValue("false")]
    public bool UseNotNegativeCount
    {
      // The flag is only stored here. No count is adjusted or clamped in this class.
      get { return (bool)this["UseNotNegativeCount"]; }
      set { this["UseNotNegativeCount"] = value; }
    }

    /// <summary>
    /// Plain integer default of 3, stored without a named enum.
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("3")]
    public int BatchProductType
    {
      get { return (int)this["BatchProductType"]; }
      set { this["BatchProductType"] = value; }
    }

    /// <summary>
    /// Cislo od ktereho se priraduji katalogova cisla
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue("0")]
    public int CatalogueNumberFrom
    {
      // The default of 0 is parsed from text into int. A stored value must box an int, or the cast
      // throws.
      get { return (int)this["CatalogueNumberFrom"]; }
      set { this["CatalogueNumberFrom"] = value; }
    }

    /// <summary>
    /// Zdrojová/cílová adresa pro import/export zákazníků
    /// </summary>
    [UserScopedSetting]
    [DefaultSettingValue(nameof(Quaretix.InShop.PohodaConnectors.CustomerImportExportAddressFromTo.ContactAddress))]
    public Quaretix.InShop.PohodaConnectors.CustomerImportExportAddressFromTo AddressFromTo
    {
      // The default comes from nameof, so the text follows the member name at compile time.
      // Renaming ContactAddress keeps this default valid, unlike the literal enum defaults above.
      get { return (Quaretix.InShop.PohodaConnectors.CustomerImportExportAddressFromTo)this["AddressFromTo"]; }
      set { this["AddressFromTo"] = value; }
    }
  }
}
