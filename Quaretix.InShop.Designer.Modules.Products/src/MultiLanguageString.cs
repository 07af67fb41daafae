namespace Quaretix.InShop.Designer.Modules.PropertiesForSelectionSettings
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class MultiLanguageString
	{
		public const int idDesigner_DateTime_format = 823;
		public const int id_Charge = 871;
		public const int id_Charges = 874;
		public const int id_Date = 5560;
		public const int id_Each = 872;
		public const int id_Property_Name = 5561;
		public const int id_Units = 873;
		public const int id_Use_Charges_For_Each_Unit = 870;
		public const int id_Value = 847;
		public const int id_Values_in_Days_Format_Template = 5562;
	}
}
