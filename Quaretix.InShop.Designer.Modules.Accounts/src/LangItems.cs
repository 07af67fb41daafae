/*
 * Gives names to language text numbers for LanguageManager.GetString, so callers use names instead
 * of bare numbers; 111 and 115 are also used directly as constants in AccountEdit.
 */
namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class LangItems
	{
		public const int ContactAddress_Label = 111;
		public const int DeliveryAddress_Label = 112;
		public const int Properties_Label = 114;
		public const int Note_Label = 115;
		public const int Discount_Label = 1421;
		public const int DefaultLanguage_Label = 218;
		public const int DefaultCurrency_Label = 219;
		public const int DefaultPriceList_Label = 220;
		public const int DefaultPaymentMethod_Label = 221;
		public const int DefaultDeliveryMethod_Label = 222;
		public const int AccountGroups_Label = 224;
		public const int NotEntered_Message = 148;
		public const int Generic_MissingResource = 223;
		public const int I_Cell_Phone = 152;
		public const int I_Email = 149;
		public const int I_Fax = 151;
		public const int I_Invoice_Address = 113;
		public const int I_Phone = 150;
	}
}
