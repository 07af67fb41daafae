/*
 * Runs the data-exchange settings dialog. It loads saved agenda, file, stock-count and
 * customer-handling settings into the controls, keeps the agenda checkboxes consistent through
 * cascading ItemCheck rules, and packs the user's choices into a PreExchange object in
 * SaveSettings. When a shop address is configured, a background worker probes the shop's exchange
 * web service, and the completion handler warns if the server reports an older version than the
 * client. Closing with OK runs a chain of checks that can cancel the close. Loading and saving
 * both map list indices 0 to 4 to the bit flags 1, 2, 16, 8 and 4.
 */
namespace Quaretix.InShop.Designer.Modules.Exchange
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;
    using Quaretix.InShop.Designer.Codebooks;
    using Quaretix.InShop.DataExchange;
    using Quaretix.InShop.DataTransfer;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.GUI.Dialogs;
    using Quaretix.InShop.Global;
    using Quaretix.InShop.LayoutModule;
    using System.Xml;

    public partial class ExchangeProps : Form
    {
        /// <summary>
        /// Written by backgroundWorker1_DoWork and read by backgroundWorker1_RunWorkerCompleted
        /// once the worker finishes; it stays empty when the server could not be reached at all,
        /// and the completion handler then skips the version comparison.
        /// </summary>
        private string ServerVersion = string.Empty;

        /// <summary>
        /// InitializeComponent must run first because InitForm reads and writes the controls it
        /// creates and may start backgroundWorker1, which needs urlLink.Text already set.
        /// </summary>
        public ExchangeProps()
        {
            this.InitializeComponent();
            this.InitForm();
            this.lblExchType.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(0xb57);

            // When the manager-count limit is exceeded the form still opens, but the Spustit (OK)
            // button is disabled, so the user can only cancel.
            if (!CheckRestrictionCurrentManagerCount())
            {
                this.button2.Enabled = false;
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(0xDB8), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Returns false only when the restriction checker lists an invalid restriction keyed
        /// "currentmanager_count", compared case-insensitively via ToLower; any other invalid
        /// restriction, no list at all, or an exception (logged) yields true.
        /// </summary>
        private bool CheckRestrictionCurrentManagerCount()
        {
            var res = true;

            try
            {
                //otestuj, zda zadny limit nebyl prekrocen
                RestrictionsInfo restrictionsInfo = RestrictionChecker.CheckRestrictions(InstanceInfo.Infrastructure.DbEngine);

                if (restrictionsInfo.InvalidRestrictions != null && restrictionsInfo.InvalidRestrictions.Count > 0)
                {
                    foreach (RestrictionChecker.RestrictionValidityInfo restrictionValidityInfo in restrictionsInfo.InvalidRestrictions)
                    {
                        if (restrictionValidityInfo.Key.ToLower() == "currentmanager_count")
                        {                            
                            return false;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                ProtocolSender.Instance.LogException(exp, InstanceInfo.Infrastructure);
            }

            return res;
        }

        /// <summary>
        /// Fills the form from an existing PreExchange; it is meant to be called after the
        /// constructor, because it overwrites the choices InitForm() loaded from the SQL settings.
        /// </summary>
        public void InitForm(PreExchange prop)
        {
            switch (prop.ExchangeMethod)
            {
                case EnumExchangeMethod.SYNCHRONISATION:
                    this.cbExchType.SelectedIndex = 0;
                    break;
                case EnumExchangeMethod.DOWNLOADFROMSERVERTODB:
                    this.cbExchType.SelectedIndex = 1;
                    break;
                case EnumExchangeMethod.UPLOADTOSERVERFROMDB:
                    this.cbExchType.SelectedIndex = 2;
                    break;
            }

            // The unchecking order 0, 2, 1, 4, 3 matters because cblExchAgends_ItemCheck reverts
            // an uncheck of item 1 while item 2 is checked, and of item 3 while any of 0, 1, 2 or
            // 4 is checked. Unchecking item 4 also re-enables chbExchFiles.
            cblExchAgends.SetItemChecked(0, false);
            cblExchAgends.SetItemChecked(2, false);
            cblExchAgends.SetItemChecked(1, false);
            cblExchAgends.SetItemChecked(4, false);
            cblExchAgends.SetItemChecked(3, false);

            // (n | b) == n holds exactly when bit b is already set in n. For example,
            // ExchangeTypeNum 18 = 16 + 2 checks items 2 and 1, and the ItemCheck cascade then
            // checks item 3 as well.
            if ((prop.ExchangeTypeNum | 1) == prop.ExchangeTypeNum) cblExchAgends.SetItemChecked(0, true);
            if ((prop.ExchangeTypeNum | 2) == prop.ExchangeTypeNum) cblExchAgends.SetItemChecked(1, true);
            if ((prop.ExchangeTypeNum | 16) == prop.ExchangeTypeNum) cblExchAgends.SetItemChecked(2, true);
            if ((prop.ExchangeTypeNum | 8) == prop.ExchangeTypeNum) cblExchAgends.SetItemChecked(3, true);
            if ((prop.ExchangeTypeNum | 4) == prop.ExchangeTypeNum) cblExchAgends.SetItemChecked(4, true);


            // When the mode is not ALL, unchecking rbExchAllData leaves whichever radio button was
            // checked before (by default rbExchChangeData from the designer).
            this.rbExchAllData.Checked = (prop.ExchangeMode == (int)EnumExchangeMode.ALL);
            this.chbExchFiles.Checked = true;
            // The "from date" radio button and picker are shown only when the caller asks for a
            // start date, and rbExchSelected is preselected only for CHANGES mode in that case.
            this.rbExchSelected.Visible = prop.SelectDateFrom;
            this.dtFrom.Visible = prop.SelectDateFrom;
            if ((prop.ExchangeMode == (int)EnumExchangeMode.CHANGES) && prop.SelectDateFrom)
            {
                this.rbExchSelected.Checked = true;
            }
        }

        /// <summary>
        /// Loads the defaults for the dialog from the connection config section of the current
        /// warehouse and from the SQL-stored "Modules.Settings" section, then forces the exchange
        /// type to index 0 and restores the saved window placement.
        /// </summary>
        private void InitForm()
        {
            string settingsSection = string.Format("Modules.{0}", "Settings");
            string section = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
            string wwwAddress;

            // The header text and the link are set only when the connection section exists. The
            // background version probe starts only if the address read from it is non-empty.
            if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(section))
            {
                wwwAddress = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, WWW_ADDRESS);
                this.tpHeader.Text = this.tpHeader.Text + " - " + wwwAddress;
                this.urlLink.Text = wwwAddress;
                if (!string.IsNullOrEmpty(wwwAddress))
                    this.backgroundWorker1.RunWorkerAsync();
            }


            // A missing "SynchAgends" value falls back to 7 = 1 + 2 + 4, which checks items 0, 1
            // and 4. Through the ItemCheck cascade this also checks item 3 and locks chbExchFiles
            // as checked.
            int syncAgends = InstanceInfo.Infrastructure.SQLConfig.ValueExists(settingsSection, "SynchAgends") ? InstanceInfo.Infrastructure.SQLConfig.ReadInteger(settingsSection, "SynchAgends") : 7;
            // Each SetItemChecked here raises cblExchAgends_ItemCheck, so the dependent items and
            // chbExchFiles change as a side effect of loading.
            if ((syncAgends | 1) == syncAgends) cblExchAgends.SetItemChecked(0, true);
            if ((syncAgends | 2) == syncAgends) cblExchAgends.SetItemChecked(1, true);
            if ((syncAgends | 16) == syncAgends) cblExchAgends.SetItemChecked(2, true);
            if ((syncAgends | 8) == syncAgends) cblExchAgends.SetItemChecked(3, true);
            if ((syncAgends | 4) == syncAgends) cblExchAgends.SetItemChecked(4, true);

            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(settingsSection, "SynchCountOnStoreEnabled"))
                this.chbExchCatCountStore.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(settingsSection, "SynchCountOnStoreEnabled");
            else
                this.chbExchCatCountStore.Checked = false;

            // chbExchFiles is disabled at this point when item 4 was just checked above, so the
            // stored "SynchFilesEnabled" value is applied only when the web-configuration agenda
            // is off.
            if (this.chbExchFiles.Enabled)
            {
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(settingsSection, "SynchFilesEnabled"))
                    this.chbExchFiles.Checked = InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(settingsSection, "SynchFilesEnabled");
                else
                    this.chbExchFiles.Checked = true;
            }


            // The stored integer is used directly as the combo index, so it must lie within 0 to 2
            // for the three items in cbExchCheckCusts.
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(settingsSection, "SynchCheckCustomers"))
                this.cbExchCheckCusts.SelectedIndex = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(settingsSection, "SynchCheckCustomers");
            else
                this.cbExchCheckCusts.SelectedIndex = 0;
            // At this point cbExchType.SelectedIndex is still -1, so this call matches no case.
            // The next line changes the index from -1 to 0, which raises SelectedIndexChanged and
            // hides the data-range group for synchronisation.
            this.cbExchType_SelectedIndexChanged(this.cbExchType, EventArgs.Empty);

            this.cbExchType.SelectedIndex = 0;
            // Placement is keyed by the logged-in account; ExchangeProps_FormClosed saves it with
            // the same key.
            InstanceInfo.Infrastructure.FormPlacementManager.LoadFormPlacement(this, InstanceInfo.Infrastructure.BusinessCore.UserSession.IDAccount);
            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// Builds a PreExchange from the current controls, and is meant to be read after the dialog
        /// returns OK. An unselected exchange type (-1) leaves ExchangeMethod at its default.
        /// </summary>
        internal PreExchange SaveSettings()
        {
            PreExchange info = new PreExchange();
            info.SendNewsLetter = false;
            switch (this.cbExchType.SelectedIndex)
            {
                case 0:
                    info.ExchangeMethod = EnumExchangeMethod.SYNCHRONISATION;
                    break;
                case 1:
                    info.ExchangeMethod = EnumExchangeMethod.DOWNLOADFROMSERVERTODB;
                    break;
                case 2:
                    info.ExchangeMethod = EnumExchangeMethod.UPLOADTOSERVERFROMDB;
                    break;
            }
            info.CheckImportCustAndOrders = this.cbExchCheckCusts.SelectedIndex;
            info.SyncAgend = 0;

            // Uses the same bit mapping that InitForm reads. For example, Katalog + Objednávky +
            // Nastavení gives 1 + 16 + 8 = 25.
            if (this.cblExchAgends.GetItemChecked(0)) info.SyncAgend++;
            if (this.cblExchAgends.GetItemChecked(1)) info.SyncAgend += 2;
            if (this.cblExchAgends.GetItemChecked(2)) info.SyncAgend += 16;
            if (this.cblExchAgends.GetItemChecked(3)) info.SyncAgend += 8;
            if (this.cblExchAgends.GetItemChecked(4)) info.SyncAgend += 4;

            info.UpdateStoreCount = this.chbExchCatCountStore.Checked;
            info.WithFiles = this.chbExchFiles.Checked;
            // For a download (index 1), cbExchType_SelectedIndexChanged has set this hidden
            // checkbox to checked, so RewriteAllOnClient is true there and false for the other two
            // types.
            info.RewriteAllOnClient = this.chbExchRewriteAllOnClient.Checked;
            info.RewriteAllOnServer = this.chbExchRewriteAllOnServer.Checked;
            // chbSendMail becomes enabled only once item 0 (Katalog) fires ItemCheck. Until then
            // SendNewsLetter keeps the false set above and ShowPreview is not assigned.
            if (this.chbSendMail.Enabled)
            {
                info.SendNewsLetter = this.chbSendMail.Checked;
                info.ShowPreview = this.chbShowPreview.Checked;
            }
            // The three radio buttons share gbExchDataRange, so at most one is checked. DateFrom
            // is set only for rbExchSelected, which reports CHANGES mode together with the picked
            // start date.
            if (this.rbExchAllData.Checked)
            {
                info.ExchangeMode = (int)EnumExchangeMode.ALL;
            }
            if (this.rbExchChangeData.Checked)
            {
                info.ExchangeMode = (int)EnumExchangeMode.CHANGES;
            }
            if ((!this.rbExchAllData.Checked && !this.rbExchChangeData.Checked) && this.rbExchSelected.Checked)
            {
                info.ExchangeMode = (int)EnumExchangeMode.CHANGES;
                info.DateFrom = this.dtFrom.Value;
            }
            return info;
        }

        /// <summary>
        /// Builds a LayoutModule on the shared infrastructure and reads the "MailBasic" tag. The
        /// result is true only when both RecipientAddress and SenderAddress are non-empty.
        /// </summary>
        private bool CheckEmailAddressess()
        {
            LayoutModule module = new LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
            return (!string.IsNullOrEmpty(module.GetTag("MailBasic").GetTagValue("RecipientAddress").ToString()) && !string.IsNullOrEmpty(module.GetTag("MailBasic").GetTagValue("SenderAddress").ToString()));
        }

        /// <summary>
        /// A demo licence always passes. Otherwise any invalid restriction returns false after
        /// showing MSRestrictionListBox modally over this form, and an exception is logged and
        /// leaves the result true.
        /// </summary>
        private bool CheckRestrictions()
        {
            bool res = true;

            try
            {
                MSRestrictions.Instance.TryLoadData();
                if (MSRestrictions.Instance.IsDemo)
                {
                    res = true;
                }
                else
                {
                    //otestuj, zda zadny limit nebyl prekrocen
                    RestrictionsInfo restrictionsInfo = RestrictionChecker.CheckRestrictions(InstanceInfo.Infrastructure.DbEngine);
                    if (restrictionsInfo.InvalidRestrictions != null && restrictionsInfo.InvalidRestrictions.Count > 0)
                    {
                        res = false;
                        MSRestrictionListBox restrictionListBox = new MSRestrictionListBox(InstanceInfo.Infrastructure);

                        restrictionListBox.StartPosition = FormStartPosition.CenterParent;
                        restrictionListBox.ShowDialog(this);
                    }
                    else
                        res = true;
                }
            }
            catch (Exception exp)
            {
                ProtocolSender.Instance.LogException(exp, InstanceInfo.Infrastructure);
            }

            return res;
        }

        /// <summary>
        /// Adjusts which options are visible for each exchange type: synchronisation (0) hides the
        /// data range, download (1) shows it, and export (2) shows it and offers "rewrite all on
        /// server" only when "Vše" is selected.
        /// </summary>
        private void cbExchType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                switch (this.cbExchType.SelectedIndex)
                {
                    case 0:
                        this.gbExchDataRange.Visible = false;
                        this.chbExchRewriteAllOnServer.Visible = false;
                        this.chbExchRewriteAllOnClient.Visible = false;
                        this.chbExchRewriteAllOnClient.Checked = false;
                        break;

                    // The client-side rewrite flag is forced on for downloads and off for the
                    // other types, although it stays hidden in all three. SaveSettings still
                    // copies it into RewriteAllOnClient.
                    case 1:
                        this.gbExchDataRange.Visible = true;
                        this.chbExchRewriteAllOnServer.Visible = false;
                        this.chbExchRewriteAllOnClient.Visible = false;
                        this.chbExchRewriteAllOnClient.Checked = true;
                        break;

                    case 2:
                        this.gbExchDataRange.Visible = true;
                        this.chbExchRewriteAllOnServer.Visible = this.rbExchAllData.Checked;
                        this.chbExchRewriteAllOnClient.Visible = false;
                        this.chbExchRewriteAllOnClient.Checked = false;
                        break;
                }
            }
            catch (Exception exp)
            {
                ProtocolSender.Instance.LogException(exp, InstanceInfo.Infrastructure);
            }

        }

        /// <summary>
        /// Wired to both rbExchChangeData and rbExchAllData. Choosing rbExchSelected unchecks one
        /// of them, so that choice reaches this handler too and keeps the server-rewrite checkbox
        /// in step with the data range.
        /// </summary>
        private void rbExchChangeData_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                switch (this.cbExchType.SelectedIndex)
                {
                    case 0:
                        this.chbExchRewriteAllOnServer.Visible = false;
                        this.chbExchRewriteAllOnClient.Visible = false;
                        break;

                    case 1:
                        this.chbExchRewriteAllOnServer.Visible = false;
                        this.chbExchRewriteAllOnClient.Visible = false;
                        break;

                    case 2:
                        // chbExchRewriteAllOnServer is only hidden, not unchecked, so a value
                        // ticked earlier still reaches SaveSettings and the closing checks.
                        this.chbExchRewriteAllOnServer.Visible = this.rbExchAllData.Checked;
                        this.chbExchRewriteAllOnClient.Visible = false;
                        break;
                }
            }
            catch (Exception exp)
            {
                ProtocolSender.Instance.LogException(exp, InstanceInfo.Infrastructure);
            }

        }

        /// <summary>
        /// Saves the window placement under the same account key used by LoadFormPlacement in
        /// InitForm. A failure is only logged, so closing is never blocked.
        /// </summary>
        private void ExchangeProps_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                InstanceInfo.Infrastructure.FormPlacementManager.SaveFormPlacement(this, InstanceInfo.Infrastructure.BusinessCore.UserSession.IDAccount);
            }
            catch (Exception exp)
            {
                ProtocolSender.Instance.LogException(exp, InstanceInfo.Infrastructure);
            }

        }

        /// <summary>
        /// Enforces agenda dependencies while a check is being changed. Item 3 (configuration) is
        /// checked automatically whenever 0, 1, 2 or 4 is checked and cannot be unchecked while any
        /// of them is checked. Orders (2) pull in customers (1), and web configuration (4) locks
        /// chbExchFiles. Setting e.NewValue overrides the user's click, and SetItemChecked calls
        /// made here raise this handler again for the target item.
        /// </summary>
        private void cblExchAgends_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                switch (e.Index)
                {
                    case 0://katalog
                        if (e.NewValue == CheckState.Checked)
                            cblExchAgends.SetItemChecked(3, true); //zaskrtnu konfiguraci pokud je potreba

                        if (this.cbExchType.SelectedIndex == 1)
                        {
                            chbSendMail.Enabled = true;
                        }
                        else
                        {
                            chbSendMail.Enabled = true;
                        }

                        break;
                    case 1://zakaznici
                        if (e.NewValue == CheckState.Checked)
                            cblExchAgends.SetItemChecked(3, true); //zaskrtnu konfiguraci pokud je potreba
                        // Customers cannot be unchecked while orders are checked; the click is
                        // reverted by restoring CheckState.Checked.
                        if ((e.NewValue == CheckState.Unchecked) && (cblExchAgends.GetItemChecked(2)))
                        {
                            e.NewValue = CheckState.Checked;
                            break;
                        }
                        break;
                    case 2://objednavky
                        // Checking orders also checks customers, and that nested SetItemChecked in
                        // turn runs the customers case for item 1.
                        if (e.NewValue == CheckState.Checked)
                        {
                            cblExchAgends.SetItemChecked(3, true);//zaskrtnu konfiguraci pokud je potreba
                            cblExchAgends.SetItemChecked(1, true);//zaskrtnu zakazniky
                        }
                        break;
                    case 3://konfigurace
                        // Every branch below keeps configuration checked while a dependent agenda
                        // is checked; the first matching dependent ends the case.
                        if ((e.NewValue == CheckState.Unchecked) && (cblExchAgends.GetItemChecked(0)))
                        {//katalog
                            e.NewValue = CheckState.Checked;
                            break;
                        }
                        if ((e.NewValue == CheckState.Unchecked) && (cblExchAgends.GetItemChecked(1)))
                        {//zakaznici
                            e.NewValue = CheckState.Checked;
                            break;
                        }
                        if ((e.NewValue == CheckState.Unchecked) && (cblExchAgends.GetItemChecked(2)))
                        {//objednavky
                            e.NewValue = CheckState.Checked;
                            break;
                        }
                        if ((e.NewValue == CheckState.Unchecked) && (cblExchAgends.GetItemChecked(4)))
                        {//web
                            e.NewValue = CheckState.Checked;
                            break;
                        }
                        break;
                    case 4://web
                        // chbExchFiles is checked whether item 4 is being checked or unchecked. It
                        // is disabled only while the web-configuration agenda is checked, so the
                        // file transfer cannot be turned off then.
                        if (e.NewValue == CheckState.Checked)
                            cblExchAgends.SetItemChecked(3, true);//zaskrtnu konfiguraci pokud je potreba
                        chbExchFiles.Checked = true;
                        //v prepocetu na graficke zpracovani musi zaskrtnout i z datovy prenos
                        chbExchFiles.Enabled = (e.NewValue != CheckState.Checked);
                        break;
                }
            }
            catch (Exception exp)
            {
                ProtocolSender.Instance.LogException(exp, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// The preview option can be changed only while sending the news message is checked; its
        /// own checked state is left unchanged.
        /// </summary>
        private void chbSendMail_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                chbShowPreview.Enabled = chbSendMail.Checked;
            }
            catch (Exception exp)
            {
                ProtocolSender.Instance.LogException(exp, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Runs only meaningful checks when closing with OK (Spustit), cancelling the close by
        /// setting e.Cancel. An exception is logged and leaves e.Cancel as it was, so the form then
        /// closes.
        /// </summary>
        private void ExchangeProps_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (this.DialogResult == DialogResult.OK)
                {
                    // At least one agenda must be selected. CheckSelectedAgenda shows its own
                    // message, so this only cancels.
                    if (this.CheckSelectedAgenda() == false)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Applies to synchronisation and export only. CheckRestrictions runs only when
                    // CheckAgends returns false, and the close is cancelled only if that
                    // restriction check also fails.
                    if (((this.cbExchType.SelectedIndex == 2 || this.cbExchType.SelectedIndex == 0) && !this.CheckAgends()) && (!this.CheckRestrictions()))
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Every type except download (index 1) needs both mail addresses configured in
                    // the "MailBasic" layout tag; otherwise a message is shown and the close is
                    // cancelled.
                    if ((this.cbExchType.SelectedIndex != 1) && (!this.CheckEmailAddressess()))
                    {
                        Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0x91D), InstanceInfo.Infrastructure.LanguageManager.GetString(0xAD5), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        e.Cancel = true;
                        return;
                    }
                }
                // Downloading all data asks for confirmation, and any answer other than Yes
                // cancels the close.
                if (((this.cbExchType.SelectedIndex == 1) && this.rbExchAllData.Checked) && (this.DialogResult == DialogResult.OK))
                {
                    e.Cancel = (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0x91D), InstanceInfo.Infrastructure.LanguageManager.GetString(0x91E), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes);
                }
                // Exporting with "rewrite all on server" while customers or orders are selected
                // asks for confirmation, and any answer other than Yes cancels the close.
                if (((this.cbExchType.SelectedIndex == 2) && this.chbExchRewriteAllOnServer.Checked) && ((this.DialogResult == DialogResult.OK) && (this.cblExchAgends.GetItemChecked(1) || this.cblExchAgends.GetItemChecked(2))))
                {
                    e.Cancel = (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0x91D), InstanceInfo.Infrastructure.LanguageManager.GetString(0x91F), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes);
                }
                if (((this.cbExchType.SelectedIndex == 2) && (this.rbExchAllData.Checked && this.chbExchRewriteAllOnServer.Checked)) && ((this.DialogResult == DialogResult.OK) && (this.cblExchAgends.GetItemChecked(1) || this.cblExchAgends.GetItemChecked(2))))
                {
                    e.Cancel = (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0x91D), InstanceInfo.Infrastructure.LanguageManager.GetString(0x91F), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes);
                }
            }
            catch (Exception exp)
            {
                ProtocolSender.Instance.LogException(exp, InstanceInfo.Infrastructure);
            }

        }
        private bool CheckAgends()
        {
            bool res = false;

            try
            {
            }
            catch (Exception exp)
            {
                ProtocolSender.Instance.LogException(exp, InstanceInfo.Infrastructure);
            }
            return res;
        }

        /// <summary>
        /// Returns true on the first checked agenda found by the loop. If none is found it shows a
        /// message and returns false, and an exception is logged and also yields false.
        /// </summary>
        private bool CheckSelectedAgenda()
        {
            try
            {
                for (int i = 0; i < (this.cblExchAgends.Items.Count + -1); i++)
                {
                    if (this.cblExchAgends.GetItemChecked(i))
                    {
                        return true;
                    }
                }
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(0), InstanceInfo.Infrastructure.LanguageManager.GetString(0xF11), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception exp)
            {
                ProtocolSender.Instance.LogException(exp, InstanceInfo.Infrastructure);
            }
            return false;
        }

        private void cblExchAgends_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// urlLink.Text holds the bare shop address read from the config, so the scheme is
        /// prepended before it is opened with the shell.
        /// </summary>
        private void urlLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://" + this.urlLink.Text);
        }

        /// <summary>
        /// Runs on the worker thread. It first calls HelloWorld only to see whether the service
        /// answers, then asks GetAppVersion for the server version. The online flag separates an
        /// unreachable server (ServerVersion stays empty) from a reachable one whose version
        /// request or parsing failed.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            bool online = false;
            string url = "http://" + this.urlLink.Text + "/inshop/webservices/exchange.asmx/GetAppVersion";
            try
            {
                WebClient wc = new WebClient();                
                wc.DownloadString("http://" + this.urlLink.Text + "/inshop/webservices/exchange.asmx/HelloWorld");
                online = true;

                // A GetAppVersion reply whose Result is not "true" makes getVersionFromXml return
                // an empty string, which the completion handler treats like an unknown version.
                string xml = wc.DownloadString(url);
                this.ServerVersion = getVersionFromXml(xml);
            }
            catch (Exception)
            {
                // Any exception after HelloWorld succeeded records the fixed version string
                // "4.2.9", so the completion handler compares against that instead of skipping the
                // check.
                if (online)
                {
                    //povedlo se sice pripojit a s vysledkem neco udelat, ale je to stara verze bez autodetekce
                    this.ServerVersion = "4.2.9";
                }
            }
        }


        private string getNodeValue(XmlNode rootNode, string name)
        {
            return getNodeValue(rootNode, name, null);
        }
        /// <summary>
        /// The name is an XPath relative to rootNode, resolved through nsmgr when prefixed. The
        /// result is the node's trimmed inner text, or null when no node matches.
        /// </summary>
        private string getNodeValue(XmlNode rootNode, string name, XmlNamespaceManager nsmgr)
        {
            XmlNode n = rootNode.SelectSingleNode(name, nsmgr);
            if (n != null)
                return n.InnerText.Trim();
            else
                return null;
        }
        private int asInt(string value)
        {
            return asInt(value, int.MinValue);
        }
        private int asInt(string value, int defValue)
        {
            int result = defValue;

            if (int.TryParse(value, out result))
                return result;
            else
                return result;
        }

        /// <summary>
        /// Keeps the version up to, but not including, the third dot, so "5.1.3.1234" becomes
        /// "5.1.3". A string with fewer than three dots is returned unchanged, and null is returned
        /// as null.
        /// </summary>
        private string removeReleaseRemark(string version)
        {
            if (version == null)
                return version;
            int delimiters = 0;
            for (int i = 0; i < version.Length; i++)
            {
                char ch = version[i];
                if (ch=='.')
                {
                    delimiters++;
                    if (delimiters == 3)
                        return version.Substring(0,i);
                }
            }
            return version;
        }

        /// <summary>
        /// Looks up a localized text under the "ExchangeProps." prefix; when no language manager is
        /// available the bare key itself is returned.
        /// </summary>
        private string getText(string key)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null)
                return InstanceInfo.Infrastructure.LanguageManager.GetString("ExchangeProps." + key);
            else
                return key;
        }

        /// <summary>
        /// Runs on the UI thread after the probe. When the client's product version is newer than
        /// the server's, it warns the user, and answering No closes the dialog; DialogResult is not
        /// OK then, so the OK-only closing checks are skipped.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!string.IsNullOrEmpty(this.ServerVersion))
            {
                AppEnvironmentInfo aei = AppEnvironmentInfo.Get(InstanceInfo.Infrastructure);
                string Version = removeReleaseRemark(aei.ProductVersion);
                System.Version clientVersion;
                System.Version serverVersion;
                // A numeric System.Version comparison is preferred because a string comparison
                // orders "5.10.0" before "5.9.0". For example, client 5.10.0 against server 5.9.0
                // gives compare = 1 numerically, which triggers the warning. The string comparison
                // is used only when either side fails to parse.
                int compare = (System.Version.TryParse(Version, out clientVersion) && System.Version.TryParse(this.ServerVersion, out serverVersion))
                    ? clientVersion.CompareTo(serverVersion)
                    : Version.CompareTo(this.ServerVersion);
                if (compare > 0)
                {
                    string title = getText("captionOldServer");
                    string msg = string.Format(getText("msgOldServerWarning"), Version, this.ServerVersion, urlLink.Text);
                    if (Quaretix.InShop.Designer.GUI.Dialogs.StandardHTMLDialog.Show(title, msg, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        this.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Parses the GetAppVersion reply, with no XML resolver set, so no external resources are
        /// loaded. The service namespace is bound to the prefix "ns" for all XPath lookups. The
        /// major, minor and sub version elements are joined with dots only when the Result element
        /// equals exactly "true".
        /// </summary>
        private string getVersionFromXml(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            // create a namespace manager and add the service namespace:
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("ns", "http://tempuri.org/");

            XmlNode nodeResult = doc.SelectSingleNode("/ns:AppVersion/ns:Result", nsmgr);
            if (nodeResult != null && nodeResult.InnerText == "true")
            {
                XmlNode nodeVersion = doc.SelectSingleNode("/ns:AppVersion", nsmgr);

                int major = asInt(getNodeValue(nodeVersion, "ns:MajorVersion", nsmgr));
                int minor = asInt(getNodeValue(nodeVersion, "ns:MinorVersion", nsmgr));
                int sub = asInt(getNodeValue(nodeVersion, "ns:SubVersion", nsmgr));
                // For example, MajorVersion 5, MinorVersion 2 and SubVersion 0 give "5.2.0", which
                // System.Version.TryParse in the completion handler can read.
                return major.ToString() + "." + minor.ToString() + "." + sub.ToString();
                
            }

            // An empty string here means "no usable version", and
            // backgroundWorker1_RunWorkerCompleted then shows no warning.
            return string.Empty;
        }
    }
}
