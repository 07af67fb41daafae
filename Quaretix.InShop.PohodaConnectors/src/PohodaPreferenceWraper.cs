using System.Collections.Generic;
using Quaretix.InShop.DataConnectors.Configurations;

namespace Quaretix.InShop.PohodaConnectors
{
    /// <summary>
    /// Zadefinuje chování pro nastavení konektoru pro práci s Pohodou. Hodnoty se ukládají jako text
    /// do PreferenceSection konfigurace, výčty pod názvem své hodnoty.
    /// </summary>
    public class PohodaPreferenceWraper : PreferenceWraper
    {
        public PohodaPreferenceWraper(List<Preference> preferenceCollection)
            : base(preferenceCollection)
        { }

        #region Účetní jednotka

        /// <summary>
        /// IČO účetní jednotky, do které se data přenášejí (atribut ico datového balíčku).
        /// </summary>
        public string Ico
        {
            get { return GetSavePreference("Ico").Value; }
            set { SavePreference("Ico", value); }
        }

        /// <summary>
        /// Účetní rok účetní jednotky.
        /// </summary>
        public string Year
        {
            get { return GetSavePreference("Year").Value; }
            set { SavePreference("Year", value); }
        }

        #endregion

        #region Import zboží

        /// <summary>
        /// Způsob výběru zásob z Pohody při importu zboží.
        /// </summary>
        public ProductImportRequestTypes ProductImportRequestType
        {
            get { return GetAsEnum<ProductImportRequestTypes>("ProductImportRequestType", ProductImportRequestTypes.None); }
            set { SavePreference("ProductImportRequestType", value); }
        }

        /// <summary>
        /// Hodnota, podle které se zásoby vybírají (viz ProductImportRequestType).
        /// </summary>
        public string ProductImportRequestValue
        {
            get { return GetSavePreference("ProductImportRequestValue").Value; }
            set { SavePreference("ProductImportRequestValue", value); }
        }

        /// <summary>
        /// Členění skladu se importuje jako úrovně katalogu.
        /// </summary>
        public bool UseStorageTreeAsLevels
        {
            get { return GetAsBoolean("UseStorageTreeAsLevels", false); }
            set { SavePreference("UseStorageTreeAsLevels", value); }
        }

        /// <summary>
        /// Nejvyšší úrovně stromu se importují jako oddělení.
        /// </summary>
        public bool UseTreeAsDepartment
        {
            get { return GetAsBoolean("UseTreeAsDepartment", false); }
            set { SavePreference("UseTreeAsDepartment", value); }
        }

        public string MeasureUnitNameForSale
        {
            get { return GetSavePreference("MeasureUnitNameForSale").Value; }
            set { SavePreference("MeasureUnitNameForSale", value); }
        }

        public string MeasureUnitNameForSalePrice
        {
            get { return GetSavePreference("MeasureUnitNameForSalePrice").Value; }
            set { SavePreference("MeasureUnitNameForSalePrice", value); }
        }

        /// <summary>
        /// Akční sleva se přebírá jako procento slevy (true), jinak jako akční cena.
        /// </summary>
        public bool UseSaleAsPreferValue
        {
            get { return GetAsBoolean("UseSaleAsPreferValue", false); }
            set { SavePreference("UseSaleAsPreferValue", value); }
        }

        /// <summary>
        /// Pole Pohody pro katalogové číslo: 0 = kód zásoby, 1 = EAN, 2 = PLU.
        /// </summary>
        public int CatalogueNumberFrom
        {
            get { return GetAsInteger("CatalogueNumberFrom", 0); }
            set { SavePreference("CatalogueNumberFrom", value); }
        }

        public ProductImportNameFrom NameFrom
        {
            get { return GetAsEnum<ProductImportNameFrom>("NameFrom", ProductImportNameFrom.Name); }
            set { SavePreference("NameFrom", value); }
        }

        public ProductImportDescriptionFrom DescriptionFrom
        {
            get { return GetAsEnum<ProductImportDescriptionFrom>("DescriptionFrom", ProductImportDescriptionFrom.Description); }
            set { SavePreference("DescriptionFrom", value); }
        }

        public ProductImportDescriptionFrom EnhancedDescriptionFrom
        {
            get { return GetAsEnum<ProductImportDescriptionFrom>("EnhancedDescriptionFrom", ProductImportDescriptionFrom.EnhancedDescription); }
            set { SavePreference("EnhancedDescriptionFrom", value); }
        }

        public bool UseBatchAsProduct
        {
            get { return GetAsBoolean("UseBatchAsProduct", false); }
            set { SavePreference("UseBatchAsProduct", value); }
        }

        public int BatchProductType
        {
            get { return GetAsInteger("BatchProductType", 0); }
            set { SavePreference("BatchProductType", value); }
        }

        /// <summary>
        /// Množství skladem se ponižuje o přijaté objednávky.
        /// </summary>
        public bool UseCountMinusReceivedOrders
        {
            get { return GetAsBoolean("UseCountMinusReceivedOrders", false); }
            set { SavePreference("UseCountMinusReceivedOrders", value); }
        }

        /// <summary>
        /// Množství skladem se ponižuje o rezervace.
        /// </summary>
        public bool UseCountMinusReservation
        {
            get { return GetAsBoolean("UseCountMinusReservation", false); }
            set { SavePreference("UseCountMinusReservation", value); }
        }

        public bool UseNotNegativeCount
        {
            get { return GetAsBoolean("UseNotNegativeCount", false); }
            set { SavePreference("UseNotNegativeCount", value); }
        }

        /// <summary>
        /// Texty produktů se porovnávají s jazykem ImportWithSelectedLanguagueID místo výchozího
        /// jazyka databáze.
        /// </summary>
        public bool ImportWithSelectedLanguague
        {
            get { return GetAsBoolean("ImportWithSelectedLanguague", false); }
            set { SavePreference("ImportWithSelectedLanguague", value); }
        }

        /// <summary>
        /// -1 znamená, že jazyk není zvolen.
        /// </summary>
        public int ImportWithSelectedLanguagueID
        {
            get { return GetAsInteger("ImportWithSelectedLanguagueID", -1); }
            set { SavePreference("ImportWithSelectedLanguagueID", value); }
        }

        #endregion

        #region Zákazníci

        public CustomerImportExportAddressFromTo AddressFromTo
        {
            get { return GetAsEnum<CustomerImportExportAddressFromTo>("AddressFromTo", CustomerImportExportAddressFromTo.ContactAddress); }
            set { SavePreference("AddressFromTo", value); }
        }

        /// <summary>
        /// Fyzická osoba se přenáší jako firma (příjmení se zkopíruje do názvu firmy).
        /// </summary>
        public bool SurnameToCompaneyName
        {
            get { return GetAsBoolean("SurnameToCompaneyName", false); }
            set { SavePreference("SurnameToCompaneyName", value); }
        }

        public bool UnregisteredToAddressbook
        {
            get { return GetAsBoolean("UnregisteredToAddressbook", false); }
            set { SavePreference("UnregisteredToAddressbook", value); }
        }

        #endregion

        #region Objednávky

        public string SettlingExtraPayCodes
        {
            get { return GetSavePreference("SettlingExtraPayCodes").Value; }
            set { SavePreference("SettlingExtraPayCodes", value); }
        }

        public string AuthorExtraPayCodes
        {
            get { return GetSavePreference("AuthorExtraPayCodes").Value; }
            set { SavePreference("AuthorExtraPayCodes", value); }
        }

        public bool IsExtraPayWithVat
        {
            get { return GetAsBoolean("IsExtraPayWithVat", false); }
            set { SavePreference("IsExtraPayWithVat", value); }
        }

        /// <summary>
        /// Formát poznámky objednávky pro OrderDescribeFormator, např. "{:ShowComment:}".
        /// </summary>
        public string OrderComment
        {
            get { return GetSavePreference("OrderComment").Value; }
            set { SavePreference("OrderComment", value); }
        }

        /// <summary>
        /// Formát textu objednávky pro OrderDescribeFormator.
        /// </summary>
        public string OrderText
        {
            get { return GetSavePreference("OrderText").Value; }
            set { SavePreference("OrderText", value); }
        }

        #endregion
    }

    /// <summary>
    /// Způsob výběru zásob z Pohody při importu zboží; hodnota výběru je ProductImportRequestValue.
    /// </summary>
    public enum ProductImportRequestTypes
    {
        /// <summary>Všechny zásoby.</summary>
        None,
        /// <summary>Zásoby s příznakem Internet.</summary>
        ByInternetFlag,
        /// <summary>Zásoba s daným ID.</summary>
        stockID_Eshop,
        /// <summary>Zásoby s daným PLU.</summary>
        PLU,
        /// <summary>Zásoby daného členění skladu včetně podřízených (cesta, např. Zboží/Nábytek).</summary>
        stockStore
    }

    /// <summary>
    /// Pole zásoby, ze kterého se bere název produktu.
    /// </summary>
    public enum ProductImportNameFrom
    {
        /// <summary>Název.</summary>
        Name,
        /// <summary>Doplňkový název.</summary>
        ShortName,
        /// <summary>Text pro e-shop (zkrácený název).</summary>
        Text
    }

    /// <summary>
    /// Pole zásoby, ze kterého se bere popis produktu.
    /// </summary>
    public enum ProductImportDescriptionFrom
    {
        /// <summary>Popis (průvodní text).</summary>
        Description,
        /// <summary>Popis 2.</summary>
        EnhancedDescription,
        /// <summary>Poznámka.</summary>
        Note,
        /// <summary>Nepřenášet.</summary>
        None
    }

    /// <summary>
    /// Adresa zákazníka, která se přenáší do adresáře Pohody a z něj.
    /// </summary>
    public enum CustomerImportExportAddressFromTo
    {
        ContactAddress,
        InvoiceAddress
    }
}
