/*
 * Gives names to the text numbers passed to LanguageManager.GetString within this assembly, so
 * callers can write StrId.AddPoints instead of a bare number.
 */
namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class StrId
	{
		/// <summary>
		/// Entries are sorted by the number read as text, not by value, so 1448 comes before 228
		/// and 3665 before 526. Keep that order when adding one.
		/// </summary>
		public const int CustomersHeader = 100;
		public const int Customer = 1448;
		public const int AccountListFooter = 1780;
		public const int AccountListTemplate = 1781;
		public const int PageNumberHeader = 1782;
		public const int AccountLabelsTemplate = 1796;
		public const int AccountLabelsFooter = 1797;
		public const int NewCustomer = 228;
		public const int Company = 229;
		public const int Person = 230;
		public const int CustomersCaption = 2356;
		public const int DeleteCustomerCaption = 2401;
		public const int CustomerHasOrdersCannotDelete = 2402;
		public const int LoyaltyProgram = 3050;
		public const int SuspendLoyaltyAccount = 3051;
		public const int ActivateLoyaltyAccount = 3052;
		public const int AddPoints = 3053;
		public const int SetPoints = 3054;
		public const int LoyaltyAccountState = 3055;
		/// <summary>
		/// The state names use 3056 to 3059 and the related confirmation texts use 3061 to 3064.
		/// Two names given the same number would show the same text.
		/// </summary>
		public const int StateDefault = 3056;
		public const int StateActive = 3057;
		public const int StateBlocked = 3058;
		public const int StateSuspended = 3059;
		public const int LoyaltyProgramCaption = 3060;
		public const int ConfirmSetDefaultState = 3061;
		public const int ConfirmActivate = 3062;
		public const int ConfirmSuspend = 3063;
		public const int ConfirmBlock = 3064;
		public const int CustomerHasOrdersQuestion = 3662;
		public const int BlockCustomerAccount = 3663;
		public const int DeleteCustomerWithOrders = 3664;
		public const int DoNothing = 3665;
		public const int DeletingItems = 526;
		public const int LoadingData = 527;
		public const int DeleteItemCaption = 70;
	}
}
