namespace Quaretix.InShop.Designer.Codebooks
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class StandardLanguageStringsEnum
	{
		public const int Attention = 5300;
		public const int InputLanguageDesignerInfoMessage = 5301;
		public const int LanguageCannotBeDeleted = 5302;
		public const int LanguageIsInputLanguage = 5303;
		public const int Languages = 5304;
		public const int LanguagesCaption = 5305;
		public const int RemoveLanguage = 5306;
		public const int RestrictionLanguageCountCaption = 5307;
		public const int RestrictionLanguageCountError = 5308;
		public const int SetAsBasic = 5309;
		public const int SetAsBasicLanguage = 5310;
		public const int SettingInputLanguage = 5311;
		public const int SettingInputLanguageCAPTION = 5312;
	}
}
