/*
 * Gives code in the Codebooks namespace short integer names for entries of
 * Quaretix.InShop.Designer.StringId. Each entry is cast to int so it can go straight to an integer
 * text lookup.
 */
namespace Quaretix.InShop.Designer.Codebooks
{
	/// <summary>
	/// Texty, které kód v tomto jmenném prostoru čte pod jménem StringId; čísla jsou stejná jako u Quaretix.InShop.Designer.StringId.
	/// </summary>
	public static class StringId
	{
		/// <summary>
		/// The global:: prefix is required because inside this namespace a bare StringId would
		/// resolve to this class itself. Being const, the values are copied into callers at compile
		/// time, so a change to the outer StringId takes effect there only after those callers are
		/// rebuilt.
		/// </summary>
		public const int Error = (int)global::Quaretix.InShop.Designer.StringId.Error;
		public const int MassReplaceDisabled = (int)global::Quaretix.InShop.Designer.StringId.MassReplaceDisabled;
		public const int StartingCopyingOfValues = (int)global::Quaretix.InShop.Designer.StringId.StartingCopyingOfValues;
		public const int InformationText = (int)global::Quaretix.InShop.Designer.StringId.InformationText;
		public const int CopiedXRecordsYRecordsRemained = (int)global::Quaretix.InShop.Designer.StringId.CopiedXRecordsYRecordsRemained;
		public const int MassChangeFailed = (int)global::Quaretix.InShop.Designer.StringId.MassChangeFailed;
		public const int SearchDialogCaption = (int)global::Quaretix.InShop.Designer.StringId.SearchDialogCaption;
		public const int SearchDialogMessage = (int)global::Quaretix.InShop.Designer.StringId.SearchDialogMessage;
		public const int EditorOpenForManyItems = (int)global::Quaretix.InShop.Designer.StringId.EditorOpenForManyItems;
		public const int DeleteFilter = (int)global::Quaretix.InShop.Designer.StringId.DeleteFilter;
		public const int DeleteFilterQuestion = (int)global::Quaretix.InShop.Designer.StringId.DeleteFilterQuestion;
		public const int Yes = (int)global::Quaretix.InShop.Designer.StringId.Yes;
		public const int No = (int)global::Quaretix.InShop.Designer.StringId.No;
		public const int MessageCaptionError = (int)global::Quaretix.InShop.Designer.StringId.MessageCaptionError;
	}
}
