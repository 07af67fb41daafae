namespace Quaretix.InShop.Designer.Modules.WizardModule
{
	/// <summary>
	/// Jen obal textů, které kód tohoto projektu čte jako LanguageMessage.Types.
	/// </summary>
	internal static class LanguageMessage
	{
		/// <summary>
		/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
		/// </summary>
		internal static class Types
		{
			public const int FirstRunWizard_Start_CBDontShowAgain = 5730;
			public const int FirstRunWizard_TitlePage_Start_Caption = 5731;
			public const int FirstRunWizard_TitlePage_Start_Navigator = 5732;
		}
	}
}
