/*
 * Provides a wizard page for editing one warehouse's server connection settings: FTP address, user
 * and password, web address, and server user and password. On Load it localizes the labels,
 * attaches help tooltips and calls LoadSettings, which fills the edits from the config section
 * "Shop.Connection." plus the warehouse index and only then turns on change tracking. Typing marks
 * the page changed, raises DataChangedEvent and colours empty fields. The wizard calls
 * ValidAndSave, which requires all six fields to be non-empty before SaveSettings writes the
 * values, saves config.xml and asks another module to refresh. The test button and Ctrl+S also
 * save, without validation.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.IO;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Settings;
using Quaretix.InShop.Designer.Modules.WizardModule;
using Quaretix.InShop.Designer.Modules.Settings.SettingsControls;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Warehouses;



namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    [TabID(900100)]
    public partial class ServerComunicationSettings : UserControl, IWizardPage
    {
        #region Members
        /// <summary>
        /// Set by TextBoxTextChanged only once enableEvents is on; cleared by both LoadSettings and
        /// SaveSettings and exposed through DataChanged.
        /// </summary>
        private bool dataChanged = false;
        /// <summary>
        /// Key names inside the per-warehouse profile section; EXCHANGE_SECTION below is a fixed
        /// section not keyed by warehouse index and is used only for ALLOWLONGPATHNAMES.
        /// </summary>
        private const string FTP_SERVER_ADDRESS = "FtpAddress";
        private const string FTP_SERVER_UID = "FtpUser";
        private const string FTP_SERVER_PWD = "FtpPassword";
        private const string WWW_ADDRESS = "WWWAddress";
        private const string FTP_ENABLED = "FtpIsEnabled";
        private const string SERVER_UID = "ServerUser";
        private const string SERVER_PWD = "ServerPassword";
        private const string PASSIVEMODE = "PassiveMode";
        private const string EXCHANGE_SECTION = "Shop.Exchange.Config";
        private const string ALLOWLONGPATHNAMES = "AllowLongPathNames";

        /// <summary>
        /// No edit on this page shows these two flags; they are read by LoadSettings and written
        /// back unchanged by SaveSettings. When the profile section is missing, LoadSettings leaves
        /// them at their current values.
        /// </summary>
        private bool PassiveMode = true;
        private bool LongNamesEnabled = true;

        /// <summary>
        /// nastaveni vsech vstupnich prvku
        /// </summary>
        private bool enableEvents = false;

        #endregion

        #region Construction
        /// <summary>
        /// The label texts set here are assigned again in ServerComunicationSettings_Load.
        /// </summary>
        public ServerComunicationSettings()
        {
            InitializeComponent();
            this.DoubleBuffered = true; 

            // Labels are replaced by language-manager strings looked up by numeric id, so the
            // designer texts are only placeholders.
            this.leFTPAddress.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1170);
            this.leFTPUID.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1171);
            this.leFTPPWD.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1172);
            this.leWWWAddress.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1173);
            this.btnTestConnection.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1191);
            this.leServerUID.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1192);
            this.leServerPWD.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1193);
        }

        #endregion

        #region Properties
        public string Description
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(1165); }
        }

        /// <summary>
        /// Indikuje, zda došlo ke změně datového modelu
        /// </summary>
        public bool DataChanged
        {
            get { return dataChanged; }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Order matters: values are written into the config manager first, then the whole config
        /// is persisted to Config\config.xml under the application root, and only after that is the
        /// other module told to refresh. Exceptions are not caught here; ValidAndSave, the test
        /// button and the Ctrl+S handler each catch them.
        /// </summary>
        public bool SaveSettings()
		{
			string profileSection = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();		

			// Addresses and user names are trimmed before writing; the two passwords are written
			// exactly as typed, so leading or trailing spaces are kept.
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(profileSection, FTP_SERVER_ADDRESS, this.leFTPAddress.Text.Trim(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(profileSection, FTP_SERVER_UID, this.leFTPUID.Text.Trim(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(profileSection, FTP_SERVER_PWD, this.leFTPPWD.Text, true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(profileSection, WWW_ADDRESS, this.leWWWAddress.Text.Trim(), true);
			// The enabled flag is written as the literal "true" on every save, whatever the fields
			// contain.
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(profileSection, FTP_ENABLED, "true");
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(profileSection, SERVER_UID, this.leServerUID.Text.Trim(), true);
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(profileSection, SERVER_PWD, this.leServerPWD.Text, true);
			// bool.ToString yields "True" or "False", which Convert.ToBoolean in LoadSettings
			// parses back case-insensitively.
			InstanceInfo.Infrastructure.ConfigManager.WriteValue(profileSection, PASSIVEMODE, PassiveMode.ToString(), true);
            InstanceInfo.Infrastructure.ConfigManager.WriteValue(EXCHANGE_SECTION, ALLOWLONGPATHNAMES, LongNamesEnabled.ToString(), true);
			
			InstanceInfo.Infrastructure.ConfigManager.SaveConfig( Path.Combine( InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot, @"Config\config.xml" ) );
			
			// The module is addressed by GUID, and RefreshData runs after the file is saved, so it
			// sees the new values.
			InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("7EFB0106-BCE1-4b41-B918-4DE4D9D6FAA0"), @"RefreshData");

            dataChanged = false;
            return true;
        }

        /// <summary>
        /// Called from the Load handler after the labels are localized; it must run before
        /// enableEvents is set, so that filling the fields does not count as a user change.
        /// </summary>
        public bool LoadSettings()
		{
			string profileSection = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
			// Without a section for the current warehouse, all six fields are cleared instead of
			// read.
			if ( InstanceInfo.Infrastructure.ConfigManager.SectionExists( profileSection ) )
			{
				this.leFTPAddress.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(profileSection, FTP_SERVER_ADDRESS);
				this.leFTPUID.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(profileSection, FTP_SERVER_UID);
				this.leFTPPWD.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(profileSection, FTP_SERVER_PWD);
				this.leWWWAddress.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(profileSection, WWW_ADDRESS);
				this.leServerUID.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(profileSection, SERVER_UID);
				this.leServerPWD.Text = InstanceInfo.Infrastructure.ConfigManager.ReadValue(profileSection, SERVER_PWD);

				// Passive mode defaults to true and long path names to false when the stored value
				// is missing or empty. A non-empty value that is not a boolean makes
				// Convert.ToBoolean throw FormatException, which is not caught in this method or
				// in the Load handler.
				this.PassiveMode = string.IsNullOrEmpty(InstanceInfo.Infrastructure.ConfigManager.ReadValue(profileSection, PASSIVEMODE)) ? true : Convert.ToBoolean(InstanceInfo.Infrastructure.ConfigManager.ReadValue(profileSection, PASSIVEMODE));
                this.LongNamesEnabled = string.IsNullOrEmpty(InstanceInfo.Infrastructure.ConfigManager.ReadValue(EXCHANGE_SECTION, ALLOWLONGPATHNAMES)) ? false : Convert.ToBoolean(InstanceInfo.Infrastructure.ConfigManager.ReadValue(EXCHANGE_SECTION, ALLOWLONGPATHNAMES));
			}
			else
			{
				// The chained assignment sets every field to empty, and each assignment fires
				// TextChanged, which turns that edit LightSalmon.
				this.leFTPAddress.Text =
					this.leFTPPWD.Text =
					this.leFTPUID.Text =
					this.leWWWAddress.Text =
					this.leServerUID.Text =
					this.leServerPWD.Text = string.Empty;
			}
			// On a later call enableEvents is already true, so the Text assignments above raise
			// DataChangedEvent and set dataChanged; the next line resets the flag so a reload
			// never leaves the page marked changed.
			this.enableEvents = true;
			dataChanged = false;

			return true;
		}

        #endregion

        #region Private methods

        /// <summary>
        /// Only emptiness is checked; whitespace-only text passes. On failure the message is built
        /// from the edit's current label text and focus moves to that edit, so the user lands on
        /// the field being reported.
        /// </summary>
        private ValidationResult CheckInput(AVLabeledEdit edit)
        {
            ValidationResult result = new ValidationResult();

            if (string.IsNullOrEmpty(edit.Text))
            {
                result.setError(string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2626), edit.LabelText));
                edit.Focus();
            }
            return result;
        }

        private void ServerComunicationSettings_Paint(object sender, PaintEventArgs e)
        {
        }

        private void TextBoxesLeave(object sender, EventArgs e)
        {
			TextBox box = (TextBox)sender;
			box.Text = box.Text.Trim();
			int doubleSlashIndex = box.Text.IndexOf("://");
			if (doubleSlashIndex > 0)
				box.Text = box.Text.Substring(doubleSlashIndex + 3);
        }

        /// <summary>
        /// Shared TextChanged handler for all six edits.
        /// </summary>
        private void TextBoxTextChanged(object sender, EventArgs e)
        {
            try
            {
                // DataChangedEvent is raised with the edit that changed as the sender.
                if (this.enableEvents)
                {
                    dataChanged = true;

                    if (DataChangedEvent != null)
                        DataChangedEvent(sender);
                }

                // Recolouring happens even while enableEvents is false, so fields filled during
                // loading get the right colour.
                if (sender is AVLabeledEdit)
                {
                    AVLabeledEdit edit = sender as AVLabeledEdit;

                    // Empty stays LightSalmon, the designer's initial colour, matching the rule
                    // that Validate enforces.
                    if (string.IsNullOrEmpty(edit.Text))
                        edit.BackColor = Color.LightSalmon;
                    else
                        edit.BackColor = Color.White;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so a failing subscriber cannot break
                // typing.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Saves first, so the other module reads the values currently on screen from the config.
        /// The connection test runs only if CheckCommunicationSettings returns a bool true; any
        /// other result, including null or a non-bool, shows the error dialog instead.
        /// </summary>
        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            try
            {
                this.SaveSettings();
                object result = InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), "CheckCommunicationSettings");
                bool valid = false;
                if (result is bool)
                    valid = (bool)result;

                if (valid)
                {
                    InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), "TestConnectionToServer");
                }

                else
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3692), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            catch (Exception ex)
            {
                // Any failure, including one thrown by SaveSettings, is both shown to the user and
                // logged.
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnCreateNewInShop_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Ctrl+S saves without running Validate and then raises SaveTextEvent with the control
        /// that had focus. The same handler is attached to the page, the edits and the test button.
        /// </summary>
        private void SeCoSettings_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control && e.KeyCode == Keys.S)
                {
                    SaveSettings();
                    if (this.SaveTextEvent != null)
                        SaveTextEvent(sender);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }


        /// <summary>
        /// Each call creates a new ToolTip that is not stored anywhere. The delays are in
        /// milliseconds: it appears after 100 ms, stays up to 30 s and reappears after 500 ms.
        /// </summary>
        private void CreateToolTip(Control control, string toolTipTitle, string toolTipCaption)
        {
            ToolTip toolTip = new ToolTip();
            toolTip.ShowAlways = true;
            toolTip.ToolTipTitle = toolTipTitle;

            toolTip.InitialDelay = 100;
            toolTip.AutoPopDelay = 30000;
            toolTip.ReshowDelay = 500;

            toolTip.SetToolTip(control, toolTipCaption);
        }

        /// <summary>
        /// Tooltips take their titles from the button texts, so they are created after the test
        /// button's text is localized; LoadSettings runs last.
        /// </summary>
        private void ServerComunicationSettings_Load(object sender, EventArgs e)
        {

            this.Dock = DockStyle.Fill;
            this.lblServerComunicationSettings.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3627);
            this.leFTPAddress.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1170);
            this.leFTPUID.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1171);
            this.leFTPPWD.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1172);
            this.leWWWAddress.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1173);
            this.btnTestConnection.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1191);
            this.leServerUID.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1192);
            this.leServerPWD.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1193);

            CreateToolTip(hlpInsertReport, btnInsertReport.Text, InstanceInfo.Infrastructure.LanguageManager.GetString(4532));
            CreateToolTip(hlpTestConnection, btnTestConnection.Text, InstanceInfo.Infrastructure.LanguageManager.GetString(4533));
            this.LoadSettings();
        }

        #endregion

        #region IWizardPage Members

        /// <summary>
        /// PageKey, MainNextPageKey and NextPageKey all resolve to the static Key, so the page
        /// names itself as its next page.
        /// </summary>
        public string PageKey
        {
            get { return Key; }
        }

        public string MainNextPageKey
        {
            get { return Key; }
        }

        public string NextPageKey
        {
            get
            {
                return MainNextPageKey;
            }
        }

        public string PageCaption
        {
            get { return string.Empty; }
        }

        public string NavigatorCaption
        {
            get { return InstanceInfo.Infrastructure.LanguageManager.GetString(4514); }
        }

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

        private DefaultWizard _wizard;

        /// <summary>
        /// Fields are checked in array order and checking stops at the first one whose Result is
        /// false. That order decides which empty field is reported and focused; note that the
        /// server password is checked before the server user. The returned value is the result of
        /// the last field checked.
        /// </summary>
        public ValidationResult Validate()
        {
            ValidationResult result = new ValidationResult();
            
            AVLabeledEdit[] arr = new AVLabeledEdit[] { leFTPAddress, leFTPUID, leFTPPWD, leWWWAddress, leServerPWD, leServerUID };
            
            foreach (AVLabeledEdit edit in arr)
            {
                result = CheckInput(edit);
                if (!result.Result)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Saves only when validation passes; a failed validation is returned unchanged.
        /// </summary>
        public ValidationResult ValidAndSave()
        {
            try
            {
                ValidationResult result = this.Validate();
                if (result.Result)
                {
                    bool ret = SaveSettings();
                    if ( !ret )
                    {
                        DialogResult dr = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3629), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if ( dr == DialogResult.No )
                            result.setError( InstanceInfo.Infrastructure.LanguageManager.GetString(3629) );
                    }

    
                }
                return result;
            }
            catch (UnauthorizedAccessException uex)
            {
                ValidationResult result = new ValidationResult(uex.Message);

                if (OSSecurity.IsAdmin())
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(66) + "<BR><BR><BR>" + uex.Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    DialogResult result2 = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(3523) + "\n\n" + uex.Source + "\n" + uex.Message, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result2 == DialogResult.Yes)
                    {
                        if (OSSecurity.RestartElevated())
                        {
                            Application.ExitThread();
                        }
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                // Any other failure is logged and converted into a failed result rather than
                // rethrown.
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
                return new ValidationResult(e.Message);
            }
        }

        /// <summary>
        /// Static so the key can be read without an instance; the three page-key properties return
        /// it.
        /// </summary>
        public static string Key
        {
            get
            {
                return "ServerComunicationSettings";
            }
        }


        public string HelpKeyword
        {
            get
            {
                return string.Empty;
            }
        }

        #endregion

        #region IWizardPage Members

        #region IWizardPage Members

        /// <summary>
        /// No work is done when the page is shown; loading happens in the Load handler instead.
        /// </summary>
        public void Shown()
        {

        }

        public event DataChangedEventHandler DataChangedEvent;

        public event SaveTextEventHandler SaveTextEvent;

        /// <summary>
        /// The page never blocks closing, and WizardClosing does nothing.
        /// </summary>
        public bool CanClose
        {
            get { return true; }
        }

        public void WizardClosing(object sender, FormClosingEventArgs e)
        {
        
        }

        /// <summary>
        /// Copies all six values at once, overwriting any that are typed. Each assignment fires
        /// TextChanged, so after loading this marks the page changed.
        /// </summary>
        private void acceptTextSettings(TextCommunicationSettings textSettings)
        {
            this.leFTPAddress.Text = textSettings.getFtpAddress();
            this.leFTPUID.Text = textSettings.getFtpUID();
            this.leFTPPWD.Text = textSettings.getFtpPassword();
            this.leWWWAddress.Text = textSettings.getWWWAddress();
            this.leServerUID.Text = textSettings.getShopAdminUID();
            this.leServerPWD.Text = textSettings.getShopAdminPassword();
        }

        /// <summary>
        /// Clipboard text is used to pre-fill the report dialog only if it parses as valid
        /// settings; otherwise the dialog opens empty. After OK the dialog text is parsed again,
        /// and invalid text is ignored with no message, leaving the fields as they were.
        /// </summary>
        private void btnInsertReport_Click(object sender, EventArgs e)
        {
            string settingsText = string.Empty;
            IDataObject iData = Clipboard.GetDataObject();
            if (iData.GetDataPresent(DataFormats.StringFormat))
            {
                string clipText = (string)iData.GetData(DataFormats.StringFormat);
                TextCommunicationSettings textSettings = new TextCommunicationSettings(clipText);
                if (textSettings.isValid())
                {
                    settingsText = clipText;
                }
            }

            ServerConnectionReportForm reportForm = new ServerConnectionReportForm();
            reportForm.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;

            reportForm.ReportText = settingsText;
            DialogResult res = reportForm.ShowDialog();
            if (res == DialogResult.OK)
            {
                TextCommunicationSettings textSettings = new TextCommunicationSettings(reportForm.ReportText);
                if (textSettings.isValid())
                {
                    acceptTextSettings(textSettings);
                }
            }
        }

        private void btnCreateNewInShop_Click_1(object sender, EventArgs e)
        {
            Process p = new Process();

            try
            {
                p.StartInfo.FileName = "http://www.shop-vendor.example/order.aspx"; 
                p.Start();
            }
            catch (Exception ex)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2665), p.StartInfo.FileName), MessageBoxButtons.OK, MessageBoxIcon.Error);
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }          
        }

        /// <summary>
        /// Hovering shows the coloured help icon; MouseLeave below restores the grey one. The icon
        /// the designer loads from resources is not restored.
        /// </summary>
        private void hlpName_MouseHover(object sender, EventArgs e)
        {
            if (sender is PictureBox)
                (sender as PictureBox).Image = global::WizardModule.Properties.Resources.Help_16x16;
        }

        private void hlpName_MouseLeave(object sender, EventArgs e)
        {
            if (sender is PictureBox)
                (sender as PictureBox).Image = global::WizardModule.Properties.Resources.Help_grey_16x16;
        }

        #endregion
        #endregion

        #region EventHandler delegates

        /// <summary>
        /// Both page events pass only the sender, with no event arguments.
        /// </summary>
        public delegate void DataChangedEventHandler(object sender);

        public delegate void SaveTextEventHandler(object sender);

        #endregion
    }
}
