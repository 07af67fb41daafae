namespace Quaretix.InShop.Designer.Resources
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class StringsKeys
	{
		public const int SQLB_DEFAULT_NAME = 5760;
	}
}
