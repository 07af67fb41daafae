/*
 * Numeric text IDs for the tag properties module, passed as the number to
 * LanguageManager.GetString. The values run without gaps from 5580 to 5593, directly below the CSS
 * settings block that starts at 5600. Only six numbers are left before those blocks would collide.
 */
namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class LanguageStrings
	{
		public const int ColumnName_properties = 5580;
		public const int ColumnName_value = 5581;
		public const int Common_No = 5582;
		public const int Common_Property = 5583;
		public const int Common_Value = 5584;
		public const int Common_Yes = 5585;
		public const int ConfigLocalizationLanguages_Profiles = 5586;
		public const int FileFormat_PropertyStructure = 5587;
		public const int FormFieldName_InfoText = 5588;
		public const int LayoutModuleConfigTagProperties_Position_Auto = 5589;
		public const int LayoutModuleConfigTagProperties_Position_BottomLeft = 5590;
		public const int LayoutModuleConfigTagProperties_Position_BottomRight = 5591;
		public const int LayoutModuleConfigTagProperties_Position_TopLeft = 5592;
		public const int LayoutModuleConfigTagProperties_Position_TopRight = 5593;
	}
}
