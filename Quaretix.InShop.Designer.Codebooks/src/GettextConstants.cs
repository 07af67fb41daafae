namespace Quaretix.InShop.Designer.Codebooks
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class GettextConstants
	{
		public const int ApplicationTitle = 0;
		public const int CannotOpenFile = 2665;
		public const int ServiceActive = 3529;
		public const int ServiceNotActive = 3530;
		public const int ServiceStatusUnknown = 3532;
		public const int ServiceNotVerified = 3533;
		public const int VerifyingService = 3535;
		public const int ServiceCheckInProgress = 3543;
		public const int ServiceNotActivated = 3544;
		public const int ShopServerCannotBeChecked = 3722;
	}
}
