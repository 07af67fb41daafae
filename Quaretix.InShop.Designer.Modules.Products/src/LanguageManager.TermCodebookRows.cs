namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Jen obal textů, které kód tohoto projektu čte jako LanguageManager.TermCodebookRows.
	/// </summary>
	internal static class LanguageManager
	{
		/// <summary>
		/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
		/// </summary>
		internal enum TermCodebookRows
		{
			maximizeDetailArea = 5570,
			minimizeDetailArea = 5571,
		}
	}
}
