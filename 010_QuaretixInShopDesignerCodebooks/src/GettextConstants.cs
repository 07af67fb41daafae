namespace Quaretix.InShop.Designer.Codebooks
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class GettextConstants
	{
		public const int GC_0 = 0;
		public const int GC_2665 = 2665;
		public const int GC_3529 = 3529;
		public const int GC_3530 = 3530;
		public const int GC_3532 = 3532;
		public const int GC_3533 = 3533;
		public const int GC_3535 = 3535;
		public const int GC_3543 = 3543;
		public const int GC_3544 = 3544;
		public const int GC_3722 = 3722;
	}
}
