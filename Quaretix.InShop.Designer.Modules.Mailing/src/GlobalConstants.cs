namespace Quaretix.InShop.Designer.Modules.Mailing
{
	/// <summary>
	/// Konstanty modulu rozesilani: skupina textu a skupina tagu automatickych e-mailu (LayoutModule)
	/// a slozka konfiguracnich souboru datove vymeny (vedle slozky programu).
	/// </summary>
	internal static class GlobalConstants
	{
		public const string EmailTextGroupID = "MAILING";
		public const string EmailTagGroupID = "MAILING";
		public const string ExchangeClientExchangeDir = @"..\ExchangeClient";
	}
}
