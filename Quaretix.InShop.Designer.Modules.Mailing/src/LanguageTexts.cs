/*
 * Names the numeric text keys that the mailing module passes to LanguageManager.GetString; Mailing
 * uses TabMailing for its tree item caption.
 */
namespace Quaretix.InShop.Designer.Modules.Mailing
{
	/// <summary>
	/// Čísla textů jazykové mutace pro LanguageManager.GetString; každé číslo má svůj text v tabulce CzechStringTable.
	/// </summary>
	internal static class LanguageTexts
	{
		/// <summary>
		/// The values run without gaps from 5490 to 5519, following the alphabetical order of the
		/// names. Lookup is by number alone, so each value must stay unique here: a duplicate would
		/// make two captions show the same text, and renumbering an existing constant changes which
		/// text it shows.
		/// </summary>
		public const int CaptionExchange = 5490;
		public const int CaptionExchangeError = 5491;
		public const int CaptionExhangeBlocked = 5492;
		public const int DesignerModuleControlButton_BCompleteMailing = 5493;
		public const int DesignerModuleControlButton_BSend = 5494;
		public const int DesignerModuleControlCheckBox_CbWithPreview = 5495;
		public const int DesignerModuleControlGroupPanel_GpLastMailingState = 5496;
		public const int DesignerModuleControlGroupPanel_GpNewMailSending = 5497;
		public const int DesignerModuleControlLabelText_LabelState_Ended = 5498;
		public const int DesignerModuleControlLabelText_LabelState_Running = 5499;
		public const int DesignerModuleControlLabel_LDate = 5500;
		public const int DesignerModuleControlLabel_LMessage = 5501;
		public const int DesignerModuleControlLabel_LNotSendedCount = 5502;
		public const int DesignerModuleControlLabel_LSendedCount = 5503;
		public const int DesignerModuleControlLabel_LState = 5504;
		public const int DesignerModuleControlTabControlPage_TabMailingConfig = 5505;
		public const int DesignerModuleControlTabControlPage_TabMailingControl = 5506;
		public const int ExchangeActionsAreBlocked = 5507;
		public const int ExchangeCanceled = 5508;
		public const int ExchangeCompleted = 5509;
		public const int ExchangeCompletedWithWarning = 5510;
		public const int ExchangeFailure = 5511;
		public const int MailingAutoMailTexts = 5512;
		public const int MailingConfirmationCaption = 5513;
		public const int MailingConfirmationText = 5514;
		public const int MailingTabDesc = 5515;
		public const int MailingTestConfirmationCaption = 5516;
		public const int MailingTestConfirmationText = 5517;
		public const int TabMailing = 5518;
		public const int TabNewsEmailUnregistered = 5519;
	}
}
