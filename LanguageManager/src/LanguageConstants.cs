/*
 * Gives named constants for the integer text ids that LanguageManager.GetString looks up, so
 * callers pass a constant instead of a bare number.
 */
namespace Quaretix.InShop.Designer
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	public static class LanguageConstants
	{
		public const int Parameters = 5280;
		public const int Keywords = 5281;
		public const int Description = 5282;
		public const int EnhancedDescription = 5283;
		public const int HideLevel = 5284;
		public const int LevelSaleForbidden = 5285;
		public const int Image = 5286;
		/// <summary>
		/// The ids do not form one range: most lie in 5280..5293, while a few use much lower ids
		/// (318..319, 549..551).
		/// </summary>
		public const int Thumbnail_not_set = 549;
		public const int IMG_HINT_NOT_AVAIL = 550;
		public const int IMGINFO = 551;
		public const int Yes = 318;
		public const int No = 319;
		public const int Not_culture_dependant = 5287;
		public const int MessageBoxError = 5288;
		public const int Message_Access_Denied = 5289;
		public const int Message_Access_Denied_Ask = 5290;
		public const int Message_Protocol_err = 5291;
		public const int Message_Protocol_was_not_send = 5292;
		public const int Message_Protocol_was_send = 5293;
	}
}
