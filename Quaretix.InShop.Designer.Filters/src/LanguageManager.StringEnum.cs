namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Jen obal textů, které kód tohoto projektu čte jako LanguageManager.StringEnum.
	/// </summary>
	internal static class LanguageManager
	{
		/// <summary>
		/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
		/// </summary>
		internal static class StringEnum
		{
			public const int Save = 5700;
			public const int Cancel = 5701;
		}
	}
}
