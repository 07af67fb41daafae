namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class StrId
	{
		public const int _100 = 100;
		public const int _1448 = 1448;
		public const int _1780 = 1780;
		public const int _1781 = 1781;
		public const int _1782 = 1782;
		public const int _1796 = 1796;
		public const int _1797 = 1797;
		public const int _228 = 228;
		public const int _229 = 229;
		public const int _230 = 230;
		public const int _2356 = 2356;
		public const int _2401 = 2401;
		public const int _2402 = 2402;
		public const int _3050 = 3050;
		public const int _3051 = 3051;
		public const int _3052 = 3052;
		public const int _3053 = 3053;
		public const int _3054 = 3054;
		public const int _3055 = 3055;
		public const int _3056 = 3056;
		public const int _3057 = 3057;
		public const int _3058 = 3058;
		public const int _3059 = 3059;
		public const int _3060 = 3060;
		public const int _3061 = 3061;
		public const int _3062 = 3062;
		public const int _3063 = 3063;
		public const int _3064 = 3064;
		public const int _3662 = 3662;
		public const int _3663 = 3663;
		public const int _3664 = 3664;
		public const int _3665 = 3665;
		public const int _526 = 526;
		public const int _527 = 527;
		public const int _70 = 70;
	}
}
