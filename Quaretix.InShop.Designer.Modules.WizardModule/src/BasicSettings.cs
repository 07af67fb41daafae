/*
 * A wizard page that loads shop settings into its edits when it is first shown and writes them
 * back when the page is saved. On Load it creates a layout module, takes the first profile from
 * it, and fills the shop name, default language, default currency and both mail addresses.
 * ValidAndSave first runs Validate, then saves the profile, re-marks which currency is root,
 * stores the shop name and writes the two mail tag values. Load must run before ValidAndSave
 * because profile, shopText and layoutModule are only set there.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.LayoutModule;
using ProtocolSender = Quaretix.InShop.Designer.Codebooks.ProtocolSender;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
	// Pocitat s tim, ze se nepouzivaji dva profily zaroven
	public partial class BasicSettings: UserControl, IWizardPage
	{		
		/// <summary>
		/// Regularni vyraz pro kontrolu e-mailove adresy
		/// </summary>
		private const string EmailPattern = @"^[a-zA-Z][\w\.-]*@[a-zA-Z0-9][\w\.-]*\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$";

		private const string CONFIG_SECTION_NAME = "Modules.WizardModule.FirstRunWizard";

		/// <summary>
		/// Composite format string with two placeholders, so String.Format needs two arguments.
		/// </summary>
		private const string SHOW_WIZARD_COMPUTER_USER_KEY = "DontShowFirstRunWizardAgain.{0}.{1}";

		/// <summary>
		/// Profil ktery se uziva a do ktereho se zapisuje
		/// </summary>
		private Profile profile = null;

		/// <summary>
		/// Created on Load; it supplies the profile and the MailBasic tag values that are read and
		/// written here.
		/// </summary>
		private Quaretix.InShop.LayoutModule.LayoutModule layoutModule = null;

		/// <summary>
		/// Nazev prodejny
		/// </summary>
		private UserText shopText = null;

		/// <summary>
		/// A bool for temporary disabling events
		/// </summary>
		private bool enableEvents = true;
		
		/// <summary>
		/// ID korenoveho zaznamu
		/// </summary>
		private int IDRootCurrency = Int32.MinValue;

		private DefaultWizard _wizard;


		public BasicSettings()
		{
			InitializeComponent();
		}

		#region Private metody
		/// <summary>
		/// Nacte parametry profilu primo do controlu v rozhrani okna
		/// </summary>
		private void LoadProfileParams()
		{
			// When the profile has no default language, language stays null and both edits show
			// the NoDefaultLanguageText string.
			ProfileLanguage defaultProfileLanguage = profile.ProfileLanguages.FindDefaultInProfile();
			Language language = null;
			if (defaultProfileLanguage != null)
			{
				language = InstanceInfo.Infrastructure.BusinessCore.GetLanguage(defaultProfileLanguage.IDLanguage);
			}

		    leDefaultLanguage.Text = language != null ? language.Name : InstanceInfo.Infrastructure.LanguageManager.GetString((int)StringId.NoDefaultLanguageText);
		    // A language without a currency also falls back to NoDefaultLanguageText, the same
		    // string used for a missing language.
		    leDefaultCurrency.Text = language != null && language.Currency != null ? language.Currency.Name : InstanceInfo.Infrastructure.LanguageManager.GetString((int)StringId.NoDefaultLanguageText);

            // Records the root as it is now; ValidAndSave later compares the chosen currency
            // against this value.
            IDRootCurrency = getRootCurrency();
		}

		/// <summary>
		/// Ziska ID korenoveho zaznamu
		/// </summary>
		/// <returns></returns>
        private int getRootCurrency()
        {
            // Linear scan that returns the ID of the first currency with IsRoot set; with no root
            // it returns -1, which differs from the field's initial Int32.MinValue.
            CurrencyCollection currencys = InstanceInfo.Infrastructure.BusinessCore.GetCurrencies();

			foreach( Quaretix.InShop.BusinessLayer.Currency currency in currencys )
            {
                if (currency.IsRoot == true)
                {
                    return currency.IDCurrency;                                       
                }
            }
            return -1;
        }

        /// <summary>
        /// Validates email string
        /// </summary>
        /// <param name="edit"></param>
        /// <returns></returns>
        private ValidationResult ValidEmail( AVLabeledEdit edit )
        {
            // The emptiness check runs first, so an empty field and a malformed address report the
            // same message.
            ValidationResult result = CheckInput(edit);
            if (result.Result)
            {
                bool isValid = Regex.IsMatch(edit.Text.Trim(), EmailPattern);
                if (!isValid)
                {
                    result.setError(String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString((int)StringId.TermsUndefinedByMask), edit.LabelText));
                    edit.Focus();
                    edit.SelectAll();
                }
            }
            return result;
        }

        /// <summary>
        /// Checks, if the edit is empty
        /// </summary>
        /// <param name="edit"></param>
        /// <returns></returns>
        private ValidationResult CheckInput(AVLabeledEdit edit)
        {
            ValidationResult result = new ValidationResult();
            // Text is not trimmed here, so whitespace-only input passes this check; ValidEmail
            // trims before matching.
            if (String.IsNullOrEmpty(edit.Text))
            {
                result.setError(String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString((int)StringId.TermsUndefinedByMask), edit.LabelText));
                edit.Focus();
            }
            return result;
        }
		#endregion

		#region IWizardPage Members

		/// <summary>
		/// A help key word, if the page containg any help
		/// </summary>
		public string HelpKeyword
		{
			get { return String.Empty; }
		}
		/// <summary>
		/// A key of page
		/// </summary>
		public static string Key
		{
			get { return "BasicSettings"; }
		}		
		/// <summary>
		/// A key used to mark and search a page itself
		/// </summary>
		public string PageKey
		{
			get { return Key; }
		}
		/// <summary>
		/// Page caption
		/// </summary>
		public string PageCaption
		{
			get
			{
                return InstanceInfo.Infrastructure.LanguageManager.GetString((int)StringId.BasicSettingsPageName); ;
			}
		}
		public string NavigatorCaption
		{
			get
			{
                return InstanceInfo.Infrastructure.LanguageManager.GetString((int)StringId.BasicSettingsNavigatesCaption);
			}
		}
		/// <summary>
		/// Recently used key of next page
		/// </summary>
		public string MainNextPageKey
		{
			// Always leads to the QuestionForServer page; NextPageKey returns the same key.
			get { return QuestionForServer.Key; }
		}		
		/// <summary>
		/// A key of the following page (or page group)
		/// </summary>
		public string NextPageKey
		{
			get { return MainNextPageKey; }
		}
		/// <summary>
		/// A wizard reference
		/// </summary>
		public DefaultWizard Wizard
		{
			get
			{
				return _wizard;
			}

			set
			{
				_wizard = value;
			}
		}

		#region Page validation and save
		/// <summary>
		/// The checks run in order and stop at the first failure, so focus lands on the first
		/// invalid edit.
		/// </summary>
		public ValidationResult Validate()
		{
            ValidationResult result = CheckInput( tbShopName );
            if ( result.Result == true )
            {
                result = ValidEmail( txMerchantReceiver );
                if ( result.Result == true )
                {
                    result = ValidEmail( txMerchantSender );
                }
            }
            return result;
		}

		public ValidationResult ValidAndSave()
		{
			try
			{
                ValidationResult result = Validate();

                if ( result.Result == true )
                {
                    // The profile is saved and made active before the currencies are changed.
                    profile.Save(false);
                    InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = profile;
                  
                    ProfileLanguage defLang = profile.ProfileLanguages.FindDefaultInProfile();
                    Language language = defLang != null ? InstanceInfo.Infrastructure.BusinessCore.GetLanguage(defLang.IDLanguage) : null;

                    if (language != null && language.Currency != null)
                    {
                        // Suppose the recorded root is 3. If the chosen currency is 5, notRoot is
                        // true: currency 5 gets rate 1 and IsRoot, and every other currency gets
                        // rate Int32.MinValue and IsRoot false. If the chosen currency is 3, the
                        // other currencies keep their rates.
                        bool notRoot = (language.Currency.IDCurrency != IDRootCurrency); 
                        foreach (Currency currency in InstanceInfo.Infrastructure.BusinessCore.GetCurrencies())
                        {
                            // Each currency is prepared and saved, including those whose values
                            // end up unchanged.
                            currency.PrepareForUpdate();

                            if (currency.IDCurrency == language.Currency.IDCurrency)
                            {
                                InstanceInfo.Infrastructure.DefaultCurrency = currency;

                                currency.RootCurrencyExchangeRate = 1;
                                currency.IsRoot = true;
                            }
                            else
                            {
                                if (notRoot)
                                    currency.RootCurrencyExchangeRate = Int32.MinValue;
                                currency.IsRoot = false;
                            }

                            currency.Save(false);
                        }
                    }

                    // The shop name is saved even when no default language or currency was found.
                    shopText.TextValue = tbShopName.Text;
                    shopText.Save();

                    // An exception from these lookups or saves is caught below. Anything saved
                    // before it, such as the profile and currencies, stays saved.
                    TagGroups groups = layoutModule.GetTagGroups().FindTagGroup("EmailCommunication");
                    Tag emailTag = groups.Tags.FindTag("MailBasic");
                    // Values are trimmed before storing, matching the trimmed text that ValidEmail
                    // checked.
                    emailTag.SetTagValue("RecipientAddress", txMerchantReceiver.Text.Trim());
                    emailTag.SetTagValue("SenderAddress", txMerchantSender.Text.Trim());

                    groups.Save();
                }
                return result;
			}
			catch (Exception exc)
			{
				// Every exception is logged and turned into a failed ValidationResult carrying its
				// message, so the wizard gets a result instead of an exception.
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
				return new ValidationResult(exc.Message);
			}	
		}	
		/// <summary>
		/// Called when the page was shown
		/// </summary>
		public void Shown()
		{
		}
		#endregion

		/// <summary>
		/// Flag if the wizard can be exited
		/// </summary>
		public bool CanClose
		{
			get { return true; }
		}
		/// <summary>
		/// Wizard closing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void WizardClosing(object sender, FormClosingEventArgs e)
		{
		}
		#endregion

		/// <summary>
		/// Creates ToolTip on demand
		/// </summary>
		/// <param name="control"></param>
		/// <param name="toolTipTitle"></param>
		/// <param name="toolTipCaption"></param>
		private void CreateToolTip(System.Windows.Forms.Control control, string toolTipTitle, string toolTipCaption)
		{
			// A new ToolTip is created on each call. It appears after 100 ms, stays for 10 s and
			// reshows after 500 ms.
			ToolTip part_toolTip = new ToolTip();

			part_toolTip.ShowAlways = true;
			part_toolTip.ToolTipTitle = toolTipTitle;
			part_toolTip.InitialDelay = 100;
			part_toolTip.AutoPopDelay = 10000;
			part_toolTip.ReshowDelay = 500;

			part_toolTip.SetToolTip(control, toolTipCaption);
		}

		#region Nastavenia jednotlivych controlu
		/// <summary>
		/// Loads pageview
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void WizardPageStart_Load(object sender, EventArgs e)
		{
			this.enableEvents = false;

			// The label is set before the tooltips because each tooltip uses the edit's LabelText
			// as its title.
			tbShopName.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString((int)StringId.ShopName);

			CreateToolTip(this.hlpShopName,
							this.tbShopName.LabelText,
							InstanceInfo.Infrastructure.LanguageManager.GetString((int)StringId.BasicAssistant_B_ShopName_Help));
			CreateToolTip(this.hlpDefaultLanguage,
							this.leDefaultLanguage.LabelText,
							InstanceInfo.Infrastructure.LanguageManager.GetString((int)StringId.BasicAssistant_B_Language_Help));
			CreateToolTip(this.hlpDefaultCurrency,
							this.leDefaultCurrency.LabelText,
							InstanceInfo.Infrastructure.LanguageManager.GetString((int)StringId.BasicAssistant_B_Language_Help));
			CreateToolTip(this.hlpMerchantReceiver,
							this.txMerchantReceiver.LabelText,
							InstanceInfo.Infrastructure.LanguageManager.GetString((int)StringId.BasicAssistant_B_Address_Help));
			CreateToolTip(this.hlpMerchantSender,
							this.txMerchantSender.LabelText,
							InstanceInfo.Infrastructure.LanguageManager.GetString((int)StringId.BasicAssistant_B_Address_Help));

			// profile
			layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine,
															InstanceInfo.Infrastructure.LogObject,
															InstanceInfo.Infrastructure.CacheManager,
														    InstanceInfo.Infrastructure.BusinessCore);

			// Only the first profile is used; the class comment assumes two profiles are never
			// used at the same time.
			profile = (Profile)layoutModule.GetProfiles()[0];

            // shopText is created only once, so a later Load reuses the same object.
            if (shopText == null)
                shopText = new UserText(InstanceInfo.Infrastructure.BusinessCore, "ShopName");
            // The text is looked up for the active profile and active language, not the profile
            // loaded above. When none is found the edit stays empty and salmon-coloured.
            UserLanguageText shopLanguageText = shopText.AllUserLanguageTexts.GetByProfileAndLang(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile, InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage);
            tbShopName.Text = shopLanguageText != null ? shopLanguageText.Text :string.Empty;
			
			LoadProfileParams();
		    // Both addresses are read from the MailBasic tag; ValidAndSave writes them back to the
		    // same tag keys.
		    txMerchantReceiver.Text = layoutModule.GetTag("MailBasic").GetTagValue("RecipientAddress").ToString();
			txMerchantSender.Text = layoutModule.GetTag("MailBasic").GetTagValue("SenderAddress").ToString();

			this.enableEvents = true;
		}

		private void btnDefaultLanguage_Click(object sender, EventArgs e)
		{
			// The dialog edits the shared profile directly and is disposed on close.
			// LoadProfileParams then refreshes the language and currency edits and the recorded
			// root.
			using (ProfileSupportedLanguages languageEdit = new ProfileSupportedLanguages())
			{
				languageEdit.Profile = profile;

				languageEdit.ShowDialog(this);
			}
			LoadProfileParams();
		}

		/// <summary>
		/// Toggles the color while change the info
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void avle_TextChanged(object sender, EventArgs e)
		{
			AVLabeledEdit cmbTemp = sender as AVLabeledEdit;
			// An empty edit turns LightSalmon and a filled one turns white, matching the salmon
			// colour the designer gives all edits at start.
			if (cmbTemp != null) cmbTemp.BackColor = String.IsNullOrEmpty(cmbTemp.Text) ? Color.LightSalmon : Color.White;				
		}

		/// <summary>
		/// Change icon mouse hover
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void hlpName_MouseHover(object sender, EventArgs e)
		{
			// Hovering shows the coloured help icon, and MouseLeave restores the grey one.
			if (sender is PictureBox) (sender as PictureBox).Image = global::WizardModule.Properties.Resources.Help_16x16;
		}

		/// <summary>
		/// Change icon mouse leave
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void hlpName_MouseLeave(object sender, EventArgs e)
		{
			if (sender is PictureBox) (sender as PictureBox).Image = global::WizardModule.Properties.Resources.Help_grey_16x16;
		}
		#endregion
	}
}
