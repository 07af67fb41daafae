namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class LangID
	{
		public const int CategoryName = 5740;
		public const int Error = 5741;
		public const int ItemNotExistsErrWarning = 5742;
	}
}
