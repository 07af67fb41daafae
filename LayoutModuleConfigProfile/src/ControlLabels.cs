namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class ControlLabels
	{
		public const int DesignerConfirmText = 5750;
		public const int SaveChanges = 5751;
	}
}
