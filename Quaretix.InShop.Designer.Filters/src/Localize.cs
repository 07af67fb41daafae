namespace Quaretix.InShop
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class Localize
	{
		public const int FilterNewIdentificator = 5690;
		public const int FilterEditIdentificator = 5691;
		public const int FilterDetailIdentificator = 5692;
	}
}
