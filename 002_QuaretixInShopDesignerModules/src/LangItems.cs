namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class LangItems
	{
		public const int Account111_Label = 111;
		public const int Account112_Label = 112;
		public const int Account114_Label = 114;
		public const int Account115_Label = 115;
		public const int Account1421_Label = 1421;
		public const int Account218_Label = 218;
		public const int Account219_Label = 219;
		public const int Account220_Label = 220;
		public const int Account221_Label = 221;
		public const int Account222_Label = 222;
		public const int Account224_Label = 224;
		public const int Customer148_Message = 148;
		public const int Generic_MissingResource = 223;
		public const int I_Cell_Phone = 152;
		public const int I_Email = 149;
		public const int I_Fax = 151;
		public const int I_Invoice_Address = 113;
		public const int I_Phone = 150;
	}
}
