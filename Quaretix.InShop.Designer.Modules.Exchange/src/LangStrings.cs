namespace Quaretix.InShop.Designer.Modules.Exchange
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class LangStrings
	{
		public const int ERROR_CAPTION = 5710;
	}
}
