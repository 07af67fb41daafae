/*
 * Names the numeric text keys that the connector module passes to LanguageManager.GetString, so
 * forms refer to texts by name. InfoForm reads Caption and Description, and MoneyFinderForm reads
 * InvalidMoneyFile.
 */
namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class LMKey
	{
		/// <summary>
		/// The values run without gaps from 5420 to 5486 in the alphabetical order of the names,
		/// ending below 5490, where the mailing module's keys begin. Each value must stay unique
		/// here, and renumbering a constant changes the text shown everywhere that constant is
		/// used.
		/// </summary>
		public const int AddDeliveryInAsItem = 5420;
		public const int AdvancedConfiguration = 5421;
		public const int AutomaticallyFindCustomer = 5422;
		/// <summary>
		/// Window title of InfoForm, set on Load.
		/// </summary>
		public const int Caption = 5423;
		public const int CatNumFromPLU = 5424;
		public const int CommunicationSetting = 5425;
		public const int CountriesMapping = 5426;
		public const int CountryMappingInfo = 5427;
		public const int CountryName = 5428;
		public const int CurrenciesMapping = 5429;
		public const int CurrencyCode = 5430;
		public const int CurrencyMappingInfo = 5431;
		public const int CustomerMoneyCategory = 5432;
		public const int Customers = 5433;
		public const int DefaultAmountInStore = 5434;
		/// <summary>
		/// Body text of InfoForm, set as its label text on Load.
		/// </summary>
		public const int Description = 5435;
		public const int DescriptionOfOrder = 5436;
		public const int Export = 5437;
		public const int ExportOrderDescriptionFrom_FirstItem = 5438;
		public const int ExportOrderDescriptionFrom_Standard = 5439;
		public const int ExportOrderYear_FromMoney = 5440;
		public const int ExportOrderYear_Manually = 5441;
		public const int ExportOrderYear_None = 5442;
		public const int ExportSettings = 5443;
		public const int History = 5444;
		public const int HomeCurrency = 5445;
		public const int IdentifierOfAll = 5446;
		public const int Import = 5447;
		public const int ImportSettings = 5448;
		/// <summary>
		/// Warning that MoneyFinderForm shows when OK is pressed with a path to a file that does
		/// not exist.
		/// </summary>
		public const int InvalidMoneyFile = 5449;
		public const int ItemCategory = 5450;
		public const int Items = 5451;
		public const int ItemsInSetAsItemsInOrder = 5452;
		public const int LevelsOrdering = 5453;
		public const int LevelsOrdering_KeyOrder = 5454;
		public const int LevelsOrdering_NameAscending = 5455;
		public const int LevelsOrdering_NameDescending = 5456;
		public const int LogServiceAlert = 5457;
		public const int LogServiceEnable = 5458;
		public const int MapCountry = 5459;
		public const int MapCurrency = 5460;
		public const int MapPriceList = 5461;
		public const int MapVatRate = 5462;
		public const int MoneyAgenda = 5463;
		public const int MoneyYear = 5464;
		public const int Orders = 5465;
		public const int OrdersCreatedTo = 5466;
		public const int PreferenceSettings = 5467;
		public const int PriceListMappingInfo = 5468;
		public const int PriceListName = 5469;
		public const int PriceListsMapping = 5470;
		public const int ProductParameterAsSelectable = 5471;
		public const int RefreshList = 5472;
		public const int ResetTransferRule = 5473;
		public const int Save = 5474;
		public const int SettingChanged = 5475;
		public const int StockStageInfo = 5476;
		public const int TbsbSetupWizard = 5477;
		public const int TemplatesLocation = 5478;
		public const int UseAssumeState = 5479;
		public const int UseDiscountAsAction = 5480;
		public const int UseGrossPrices = 5481;
		public const int UseRealState = 5482;
		public const int UseTreeAsDepartment = 5483;
		public const int VATRatesMapping = 5484;
		public const int VatRate = 5485;
		public const int VatRateMappingInfo = 5486;
	}
}
