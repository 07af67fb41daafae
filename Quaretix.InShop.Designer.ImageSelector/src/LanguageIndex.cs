namespace Quaretix.InShop.Designer.ImageSelector
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class LanguageIndex
	{
		public const int Basic_Title = 5640;
		public const int ImageSelectorGeneral_CheckURL = 5641;
		public const int ImageSelectorGeneral_URL = 5642;
		public const int ImageSelectorGeneral_WebTimeout = 5643;
	}
}
