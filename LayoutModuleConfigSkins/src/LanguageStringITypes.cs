/*
 * Numeric text IDs for the CSS settings components, passed as the number to
 * LanguageManager.GetString. The values run without gaps from 5600 to 5615. A new constant takes
 * the next free number, because a reused number would fetch another entry's text.
 */
namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class LanguageStringITypes
	{
		/// <summary>
		/// This block starts right above 5593, the last ID in TagProperties LanguageStrings.
		/// </summary>
		public const int STR_FLOAT_COMP_INFO = 5600;
		public const int STR_FLOAT_COMP_ITEM_LEFT = 5601;
		public const int STR_FLOAT_COMP_ITEM_RIGHT = 5602;
		public const int STR_FLOAT_COMP_ITEM_NONE = 5603;
		public const int STR_FLOAT_COMP_ITEM_INHERIT = 5604;
		public const int STR_HTML_Example = 5605;
		public const int STR_VSCOMP_GB_ITEMS = 5606;
		public const int STR_VSCOMP_RB_BASELINE = 5607;
		public const int STR_VSCOMP_RB_SUB = 5608;
		public const int STR_VSCOMP_RB_SUPER = 5609;
		public const int STR_VSCOMP_RB_TOP = 5610;
		public const int STR_VSCOMP_RB_TEXT_TOP = 5611;
		public const int STR_VSCOMP_RB_MIDDLE = 5612;
		public const int STR_VSCOMP_RB_BOTTOM = 5613;
		public const int STR_VSCOMP_RB_TEXT_BOTTOM = 5614;
		public const int STR_VSCOMP_RB_INHERIT = 5615;
	}
}
