namespace Quaretix.InShop.Designer.Modules.Aukro
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class eStringID
	{
		public const int AgendModuleName = 5650;
		public const int AgendTreeItem2Name = 5651;
		public const int AgendTreeItem3Name = 5652;
		public const int ChangePasswordCaption = 5653;
		public const int ChangePasswordText = 5654;
		public const int EmptyNotificationCaption = 5655;
		public const int GoToFirmDataMsg = 5656;
		public const int HidePasswordLabel = 5657;
		public const int PasswordEmptyError = 5658;
		public const int PasswordLabel = 5659;
	}
}
