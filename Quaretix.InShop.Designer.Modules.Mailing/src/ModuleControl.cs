/*
 * Hosts the mailing module's user control. On construction it fills captions from the language
 * manager, builds the texts, configuration and unregistered-customer news tabs, restores saved
 * placement, and fills the last-mailing panel from the EXCH_sp_read_last_Mailing stored procedure.
 * The send, complete and test buttons each create an ExchangeForm, wire its completion callback to
 * ExchangeCompleted, mark an exchange as running and start the action asynchronously. All these
 * paths share the _ExchangeRunning flag: ExchangeInit sets it, CheckExchange and bSend_Click
 * refuse new work while it is set, and ExchangeCompleted clears it before tearing down the form
 * and reloading the status panel.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.DataExchange;
using System.IO;
using System.Drawing;
using System.Data.SqlClient;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using System.Data;


namespace Quaretix.InShop.Designer.Modules.Mailing
{
    public partial class ModuleControl : UserControl
    {
        /// <summary>
        /// The exchange window currently in use. Each exchange method overwrites it with a new
        /// form, and DisposeExchangeForm closes it and resets it to null once the exchange reports
        /// completion.
        /// </summary>
        private ExchangeForm exchangeForm = null;
        /// <summary>
        /// Created in UpdateGUI and used in LoadSettings, so it is null until UpdateGUI has run.
        /// </summary>
        private emailNews emailNews = null;
        private Quaretix.InShop.Designer.Modules.LayoutModule.TextGroupControl txControl = null;
        private Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupControl groupControl = null;
        /// <summary>
        /// Set by ExchangeInit just before an exchange form is shown and cleared at the start of
        /// ExchangeCompleted. While it is true, CheckExchange throws and bSend_Click refuses to
        /// start a new mailing.
        /// </summary>
        private bool _ExchangeRunning = false;
       
        /// <summary>
        /// Lets code outside this class read or force the running flag. ExchangeCompleted also
        /// clears the flag through this setter.
        /// </summary>
        public bool ExchangeRunning
        {
            set { _ExchangeRunning = value; }
            get { return _ExchangeRunning; }
        }

        /// <summary>
        /// Always returns the same embedded resource image; nothing in this class changes it.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                return Properties.Resources.email_edit;
            }
        }

        /// <summary>
        /// Names of the control properties whose values FormPlacementManager restores in
        /// LoadSettings, separated by semicolons. The current string splits into the single entry
        /// "infoPanel1.Visible".
        /// </summary>
        private string[] PropertiesForSave;

        public ModuleControl()
        {
            InitializeComponent();
            PropertiesForSave = "infoPanel1.Visible".Split(';');

            // UpdateGUI must run before LoadSettings because it creates emailNews and
            // groupControl, which LoadSettings then fills with data. Swapping the two calls would
            // dereference null fields.
            UpdateGUI();
            LoadSettings();
        }

        /// <summary>
        /// Sets every caption from the language manager and then rebuilds the content of three tabs
        /// from fresh child controls. Each of those tabs is cleared first, so after this method it
        /// holds only the newly built control.
        /// </summary>
        private void UpdateGUI()
        {
            tpMain.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.TabMailing);
            lblTabDesc.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.MailingTabDesc);
            tMailingControl.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlTabControlPage_TabMailingControl);
            tMailingConfig.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlTabControlPage_TabMailingConfig);
            gpLastMailingState.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlGroupPanel_GpLastMailingState);
            lDate.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlLabel_LDate);
            lState.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlLabel_LState);
            lSendedCount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlLabel_LSendedCount);
            lNotSendedCount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlLabel_LNotSendedCount);
            lMessage.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlLabel_LMessage);
            bCompleteMailing.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlButton_BCompleteMailing);
            gpNewMailSending.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlGroupPanel_GpNewMailSending);
            cbWithPreview.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlCheckBox_CbWithPreview);
            bSend.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlButton_BSend);

            tpTexts.Controls.Clear();
            tpTexts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.MailingAutoMailTexts);
            // The texts tab edits the text group identified by GlobalConstants.EmailTextGroupID.
            txControl = new Quaretix.InShop.Designer.Modules.LayoutModule.TextGroupControl(GlobalConstants.EmailTextGroupID);
            txControl.Dock = DockStyle.Fill;
            tpTexts.Controls.Add(txControl);

            tMailingConfig.Controls.Clear();
            // The configuration tab edits the tag group GlobalConstants.EmailTagGroupID and is
            // handed infoPanel1, which lets tMailing_Selected pass control of the info text to
            // this control when its tab is chosen.
            groupControl = new Modules.LayoutModule.TagProperties.TagGroupControl();
            groupControl.Infrastructure = InstanceInfo.Infrastructure;
            groupControl.TagGroupID = GlobalConstants.EmailTagGroupID;
            groupControl.Dock = DockStyle.Fill;
            groupControl.InfoPanel = infoPanel1;
            groupControl.FixedInfoText = InstanceInfo.Infrastructure.LanguageManager.GetString("MailingModuleControl.FixedInfoText");
            tMailingConfig.Controls.Add(groupControl);

            tpNewsEmailUnregistered.Controls.Clear();
            emailNews = new emailNews();
            emailNews.Dock = DockStyle.Fill;
            // Only the captions are set up here; the control's data is loaded later, in
            // LoadSettings, through UpdateGuiData.
            emailNews.UpdateGui();
            tpNewsEmailUnregistered.Controls.Add(emailNews);
            tpNewsEmailUnregistered.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.TabNewsEmailUnregistered);

            // The info panel gets the language manager and the text for the sending tab, which is
            // the tab selected at start (SelectedIndex 0).
            infoPanel1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("MailingModuleControl.InfoText1");
            // Theming runs last, after all the child controls built above are already in place.
            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// Restores the saved placement properties, loads data into the child tabs, and fills the
        /// last-mailing panel from the first row of the stored procedure's result. Any exception is
        /// logged rather than shown. A failure in an earlier step skips the steps after it,
        /// including the status panel.
        /// </summary>
        private void LoadSettings()
        {
            try
            {
                // Restores the properties listed in PropertiesForSave under a key built from this
                // module instance's unique ID, the same key SaveSettings writes to.
                InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, InstanceInfo.ModuleInstance.ModuleUniqueID.ToString(), PropertiesForSave);
                emailNews.UpdateGuiData();
                groupControl.LoadTags();

                // naplneni  datovych prvku
                SqlDataReader dr = InstanceInfo.Infrastructure.DbEngine.ExecuteReader(CommandType.StoredProcedure, "EXCH_sp_read_last_Mailing");
                try
                {
                    // Only the first row is read; with no row, the status labels keep their
                    // previous text. Columns are read by position (1 progress text, 2 date, 3
                    // state, 4 total count, 5 done count), so the procedure's column order must
                    // stay as it is.
                    if (dr.Read())
                    {
                        lDate_Value.Text = dr.GetDateTime(2).ToString();
                        // exch_state
                        int exch_state = dr.GetInt32(3);
                        // State values below 3 count as a mailing still in progress. They show the
                        // running text in red and enable the button that completes the previous
                        // mailing. Any other value shows the ended text in green.
                        if (exch_state < 3)
                        {
                            bCompleteMailing.Enabled = true;
                            lState_Value.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlLabelText_LabelState_Running);
                            lState_Value.ForeColor = Color.Red;
                        }
                        else
                        {
                            lState_Value.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.DesignerModuleControlLabelText_LabelState_Ended);
                            lState_Value.ForeColor = Color.Green;
                        }

                        // A value equal to int.MinValue in either count column is treated as 0.
                        int exch_count = dr.GetInt32(4) == int.MinValue ? 0 : dr.GetInt32(4);
                        int exch_done = dr.GetInt32(5) == int.MinValue ? 0 : dr.GetInt32(5);
                        // The unsent count is the total minus the number done. For example, 120
                        // total and 95 done shows 25 unsent.
                        int not_sended = exch_count - exch_done;
                        // Clamped at zero, so 100 total and 130 done shows 0 unsent, not -30.
                        if (not_sended < 0) not_sended = 0;

                        lSendedCount_Value.Text = exch_done.ToString();
                        lSendedCount_Value.ForeColor = Color.Green;
                        lNotSendedCount_Value.Text = not_sended.ToString();
                        lNotSendedCount_Value.ForeColor = Color.Red;

                        string exch_progress = dr.GetString(1);
                        // A null progress text becomes empty so the read-only message box is
                        // simply cleared.
                        if (exch_progress == null) exch_progress = string.Empty;
                        rtbMessage_Value.Text = exch_progress;
                    }
                }
                finally
                {
                    // The reader is disposed even when reading a column throws; the exception then
                    // reaches the outer catch and is logged.
                    if (dr != null) dr.Dispose();
                }
            }
            catch (Exception e)
            {
                ProtocolSender.Instance.LogException(e, InstanceInfo.Infrastructure);
            }
        }
        
        /// <summary>
        /// Saves the control's placement under the same module-specific key that LoadSettings reads
        /// from.
        /// </summary>
        private void SaveSettings()
        {             
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, InstanceInfo.ModuleInstance.ModuleUniqueID.ToString());
        }

        /// <summary>
        /// Asks for confirmation and then completes the previous mailing. The exchange-running
        /// exceptions thrown by CheckExchange or CompleteMailingExchange are shown as error boxes
        /// instead of escaping the click handler.
        /// </summary>
        private void bCompleteMailing_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show("Dokončit odesílání předchozí zprávy?", "Dokončení předchozí zprávy", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                try
                {
                    // Throws ELocalExchangeRunning while another exchange from this control is
                    // still open, so no second form is started.
                    CheckExchange();
                    CompleteMailingExchange();
                }
                catch (ELocalExchangeRunning exchRunLoc)
                {
                    MessageBox.Show(exchRunLoc.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.CaptionExchangeError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (ERemoteExchangeRunning exchRunRemote)
                {
                    MessageBox.Show(exchRunRemote.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.CaptionExchangeError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }          
        }

        /// <summary>
        /// Starts the COMPLETEMAILING exchange. It subscribes ExchangeCompleted before the run
        /// starts, marks the exchange as running, shows the form without an owner, focuses it, and
        /// returns while the action runs asynchronously.
        /// </summary>
        private void CompleteMailingExchange()
        {
            try
            {
                exchangeForm = new ExchangeForm();
                // ExchangeCompleted is the only place that clears the running flag and disposes
                // this form, so this subscription must happen before RunActionAsync.
                exchangeForm.ExchangeClientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(ExchangeCompleted);
                exchangeForm.ExchangeClientControl.ExchangeMethod = EnumExchangeMethod.COMPLETEMAILING;
                try
                {
                    // The flag is set before the form is shown, so a second click arriving while
                    // the form is open is rejected by CheckExchange.
                    ExchangeInit();                    
                    exchangeForm.Show();
                    exchangeForm.Focus();
                    exchangeForm.ExchangeClientControl.RunActionAsync();
                }
                catch(ERemoteExchangeRunning exchRemoteRunning)
                {
                    MessageBox.Show(exchRemoteRunning.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.CaptionExchangeError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (ELocalExchangeRunning exchRunLoc)
            {
                MessageBox.Show(exchRunLoc.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.CaptionExchangeError), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
                
        /// <summary>
        /// Starts a new mailing after confirmation. Unlike the other handlers it tests
        /// ExchangeRunning itself and shows an informational dialog instead of throwing. Any other
        /// exception is logged.
        /// </summary>
        private void bSend_Click(object sender, EventArgs e)
        {
            try
            {
                if (ExchangeRunning)
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.CaptionExhangeBlocked), InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.ExchangeActionsAreBlocked), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // The new mailing starts only when the user answers Yes; No does nothing.
                    if (DialogResult.Yes == MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.MailingConfirmationText), InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.MailingConfirmationCaption), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                    {
                        SendNewMailingExchange();
                    }
                }
            }
            catch (ELocalExchangeRunning exchRunLoc)
            {
                MessageBox.Show(exchRunLoc.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.CaptionExchangeError), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }            
        }

        /// <summary>
        /// Starts the SENDNEWMAILING exchange. Unlike CompleteMailingExchange, it also sets the
        /// preview option, the protocol file path and the export schema path, and shows the form
        /// owned by this control's parent form.
        /// </summary>
        private void SendNewMailingExchange()
        {
            try
            {
                exchangeForm = new ExchangeForm();
                exchangeForm.ExchangeClientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(ExchangeCompleted);
                exchangeForm.ExchangeClientControl.ExchangeMethod = EnumExchangeMethod.SENDNEWMAILING;
                // The preview option is read once here, so changing the checkbox after the
                // exchange has started has no effect on it.
                exchangeForm.ExchangeClientControl.ShowMailingPreview = cbWithPreview.Checked;
                // The protocol is written to ExchangeProtocol.xml in the user's local designer
                // folder.
                exchangeForm.ExchangeClientControl.ProtocolPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");
                // The export schema is mailing.xml inside the exchange folder next to the running
                // executable.
                exchangeForm.ExchangeClientControl.ExportXmlSchema = Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), GlobalConstants.ExchangeClientExchangeDir), "mailing.xml");
                try
                {
                    ExchangeInit();
                    // Showing the form with the parent form as owner keeps it tied to the designer
                    // window.
                    exchangeForm.Show(this.ParentForm);
                    exchangeForm.ExchangeClientControl.RunActionAsync();
                }
                catch (ERemoteExchangeRunning exchRemoteRunning)
                {
                    MessageBox.Show(exchRemoteRunning.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.CaptionExchangeError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (ELocalExchangeRunning exchRunLoc)
            {
                MessageBox.Show(exchRunLoc.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.CaptionExchangeError), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void MailingConfigExchange()
        {
            try
            {
                exchangeForm = new ExchangeForm();
                exchangeForm.ExchangeClientControl.OnCompletedAction += new ExchangeClientControl.CompletedAction(ExchangeCompleted);
                exchangeForm.ExchangeClientControl.ExchangeMethod = EnumExchangeMethod.MAILINGCONFIG;
                exchangeForm.ExchangeClientControl.ProtocolPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.LocalUser, "ExchangeProtocol.xml");
                exchangeForm.ExchangeClientControl.ExportXmlSchema = Path.Combine(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), GlobalConstants.ExchangeClientExchangeDir), "mailing.xml");
                try
                {
                    ExchangeInit();                    
                    exchangeForm.Show();
                    exchangeForm.ExchangeClientControl.RunActionAsync();
                }
                catch (ERemoteExchangeRunning exchRemoteRunning)
                {
                    MessageBox.Show(exchRemoteRunning.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.CaptionExchangeError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch (ELocalExchangeRunning exchRunLoc)
            {
                MessageBox.Show(exchRunLoc.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.CaptionExchangeError), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }      

        /// <summary>
        /// Guard used before starting an exchange. It throws ELocalExchangeRunning with the
        /// localized "actions are blocked" text whenever the running flag is set.
        /// </summary>
        internal void CheckExchange()
        {
            if (_ExchangeRunning)
                throw new ELocalExchangeRunning(InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.ExchangeActionsAreBlocked));        
        }

        /// <summary>
        /// Marks an exchange as running; ExchangeCompleted is what clears the flag again.
        /// </summary>
        internal void ExchangeInit()
        {
            _ExchangeRunning = true;
        }

        /// <summary>
        /// Tears down the current exchange form; when no form exists it does nothing. Errors from
        /// DeInitCore or Close are ignored, while Dispose and resetting the field to null always
        /// run, so the next exchange starts from a clean field.
        /// </summary>
        private void DisposeExchangeForm()
        {
            if (exchangeForm != null)
            {
                try
                {
                    exchangeForm.ExchangeClientControl.DeInitCore();
                    exchangeForm.Close();
                }
                catch
                {
                }
                finally
                {
                    exchangeForm.Dispose();
                    exchangeForm = null;
                }
            }
        }

        /// <summary>
        /// Completion callback for every exchange. It clears the running flag, turns the result
        /// into a localized message and icon, disposes the form, shows the message, clears the
        /// cache and reloads the status panel. Any exception on this path is logged.
        /// </summary>
        private void ExchangeCompleted(ResultData Args)
        {
            try
            {
                string message = string.Empty;
                // The flag is cleared first, so new exchanges are allowed again even if a later
                // step throws.
                ExchangeRunning = false;
                System.Windows.Forms.MessageBoxIcon icon;

                switch (Args.Result)
                {
                    // prusvih
                    case EnumFinishState.ABORT:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.ExchangeFailure);
                        icon = System.Windows.Forms.MessageBoxIcon.Error;
                        break;
                    // vse OK
                    case EnumFinishState.SUCCESS:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.ExchangeCompleted);
                        icon = System.Windows.Forms.MessageBoxIcon.Information;
                        break;
                    case EnumFinishState.CANCELLED:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.ExchangeCanceled);
                        icon = MessageBoxIcon.Error;
                        break;

                    // nemusi byt chyba, muze byt jen varovani
                    case EnumFinishState.WITHERRORS:
                        {
                            
                            // WITHERRORS may be only a warning. When an error object is present,
                            // its message is appended on a new line after the localized warning
                            // text.
                            if (Args.Error != null)
                                message = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.ExchangeCompletedWithWarning) + "\n" + Args.Error.Message;
                            else
                                message = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.ExchangeCompletedWithWarning);

                            icon = System.Windows.Forms.MessageBoxIcon.Warning;
                        }
                        break;
                    // Any result not listed above is reported in the same way as ABORT.
                    default:
                        message = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.ExchangeFailure) ;
                        icon = System.Windows.Forms.MessageBoxIcon.Error;
                        break;
                }
                // The form is disposed before the modal message box appears, so the finished
                // exchange window is already gone while the user reads the result.
                DisposeExchangeForm();
                System.Windows.Forms.MessageBox.Show(message, InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.CaptionExchange), System.Windows.Forms.MessageBoxButtons.OK, icon);
                // The cache is cleared before LoadSettings so the reload reads fresh data, and the
                // status panel then shows the mailing that just ran.
                InstanceInfo.Infrastructure.CacheManager.ClearCache();
                LoadSettings();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Sets the shared info panel's text to match the selected tab. The configuration tab hands
        /// this over to groupControl, which was given infoPanel1 in UpdateGUI.
        /// </summary>
        private void tMailing_Selected(object sender, TabControlEventArgs e)
        {
            if (tMailing.SelectedTab == tMailingControl)
            {
                infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("MailingModuleControl.InfoText1");
            }
            else if (tMailing.SelectedTab == tMailingConfig)
            {
                groupControl.UpdateInfoPanelForCurrentProperty();
            }
            else if (tMailing.SelectedTab == tpTexts)
            {
                infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("MailingModuleControl.InfoText3");
            }
            else if (tMailing.SelectedTab == tpNewsEmailUnregistered)
            {
                infoPanel1.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("MailingModuleControl.InfoText4");   
            }
        }

        /// <summary>
        /// Each show or hide of the info panel saves placement right away, so its visibility is
        /// persisted without waiting for the control to close.
        /// </summary>
        private void infoPanel1_VisibleChanged(object sender, EventArgs e)
        {
            SaveSettings();
        }

        /// <summary>
        /// After its own confirmation this runs the same SENDNEWMAILING exchange as the send
        /// button, but checks the running flag through CheckExchange.
        /// </summary>
        private void btnSendTest_Click(object sender, EventArgs e)
        {
            if (DialogResult.Yes == MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.MailingTestConfirmationText), InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.MailingTestConfirmationCaption), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                try
                {
                    CheckExchange();
                    SendNewMailingExchange();
                }
                catch (ELocalExchangeRunning exchRunLoc)
                {
                    MessageBox.Show(exchRunLoc.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.CaptionExchangeError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (ERemoteExchangeRunning exchRunRemote)
                {
                    MessageBox.Show(exchRunRemote.Message, InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageTexts.CaptionExchangeError), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
