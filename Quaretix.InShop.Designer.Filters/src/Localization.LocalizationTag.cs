namespace Quaretix.InShop.Designer.SettingControls
{
	/// <summary>
	/// Jen obal textů, které kód tohoto projektu čte jako Localization.LocalizationTag.
	/// </summary>
	internal static class Localization
	{
		/// <summary>
		/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
		/// </summary>
		internal static class LocalizationTag
		{
			public const int LANG_AND = 5670;
			public const int LANG_NAND = 5671;
			public const int LANG_OR = 5672;
			public const int LANG_NOR = 5673;
			public const int LANG_LEVELSETTING_LOGOP = 5674;
			public const int LANG_LEVELSETTING_DELETE_LOGOP = 5675;
			public const int LANG_LEVELSETTING_LOGOP_AND = 5676;
			public const int LANG_LEVELSETTING_LOGOP_NAND = 5677;
			public const int LANG_LEVELSETTING_LOGOP_OR = 5678;
			public const int LANG_LEVELSETTING_LOGOP_NOR = 5679;
		}
	}
}
