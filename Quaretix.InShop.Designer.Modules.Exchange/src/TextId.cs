namespace Quaretix.InShop.Designer.Modules.Exchange
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class TextId
	{
		public const int ImportSchemaFormLoadTitle = 5720;
	}
}
