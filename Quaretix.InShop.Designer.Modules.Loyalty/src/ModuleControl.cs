/*
 * Edits the loyalty-account settings: a LoyaltySetting is loaded from the business core, its
 * general, point-gain and point-spending parts are shown in controls on four tabs, user edits are
 * written back into that object, and it is stored on request. The accept methods copy every
 * control of one part into `Setting` at once, and the show methods do the reverse. All of them
 * share `Setting`, the `_eventsLock` counter and the dirty state held by the save button. Any code
 * that sets control values must hold the lock, so that the change handlers neither write back nor
 * mark the data as changed. The two preview panels are recalculated from `Setting` after each
 * accepted edit and briefly shown in bold.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using static Quaretix.InShop.Modules.PriceModule.CalcPrice;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.BusinessLayer.Loyalty;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;


namespace Quaretix.InShop.Designer.Modules.Loyalty {
    /// <summary>
    /// The localisation attribute gives the key prefix that `getText` also uses
    /// ("LoyaltySettingsModuleControl." + key), so the two must stay in step.
    /// </summary>
    [LocalisationAttribute(ControlName="LoyaltySettingsModuleControl")]
    public class ModuleControl : UserControl {
        /// <summary>
        /// Created in the constructor after `UpdateGUI` has already run, so handlers fired before
        /// that point see null; the accept methods guard against this.
        /// </summary>
        private  LoyaltySetting             Setting;
        /// <summary>
        /// Nesting counter, not a flag: each `lockEvents` must be paired with one `unlockEvents`,
        /// and handlers act only when it is zero. This keeps programmatic control updates from
        /// writing back into the settings or marking the data as changed.
        /// </summary>
        private int                 _eventsLock;
        /// <summary>
        /// Kept in step with `btnSaveChanges.Enabled` by `setDataChanged`; the rest of the code
        /// reads the button's state as the "unsaved changes" test.
        /// </summary>
        private bool                _dataChanged;
        /// <summary>
        /// Window properties restored by `LoadUserSetting`; entries are separated by ';'. The
        /// current list yields a single entry.
        /// </summary>
        private string[]            _SaveProperties;
        /// <summary>
        /// Created in the constructor rather than in `InitializeComponent`. Its service state
        /// decides whether `pnlContent` can be edited.
        /// </summary>
        private MSServiceStatusPanel msServiceStatusPanel;
        private TagGroupControl     tagGroupControl;
        /// <summary>
        /// Null until `UpdateGUI` creates it and places it on `tpTexts`; `ReloadSettings` checks
        /// for that.
        /// </summary>
        private TextGroupControl    textGroupControl;

        /// <summary>
        /// Requires `InstanceInfo.Infrastructure` to be set before construction, because its
        /// `ShopInfo`, `BusinessCore`, `FormPlacementManager`, `LanguageManager` and
        /// `DefaultCurrency` are all read from here on.
        /// </summary>
        public ModuleControl() {
            _eventsLock	   = 0;
            _dataChanged   = false;
            String tmpList = "infoPanel1.Visible";
            // Splitting a string with no ';' gives a one-element array, so only
            // `infoPanel1.Visible` is restored.
            _SaveProperties = tmpList.Split(';');

            // Must come first, since every later step uses the controls it creates. In the
            // designer code, initial values such as `Checked` or `Value` are assigned before their
            // handlers are attached, so those assignments fire no handlers.
            InitializeComponent();

            // The data exchange strip is added after `InitializeComponent`, so it sits after the
            // save button on the tool strip.
            Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip strip = new Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip();
            // Appended after the designer's `btnSaveChanges`, so the strip's buttons follow the
            // save button.
            toolStrip1.Items.Add(strip);
            // The structure is filled field by field below and then passed to `LoadStrips`. It
            // asks for the "LAYOUT" sync type, turns on download-all, upload-all and
            // upload-changes, and turns off download-changes and sync.
            Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip.SyncStructure param = default(Quaretix.InShop.Designer.GUI.Components.DataExchangeStrip.SyncStructure);
            // Hooked before `LoadStrips` so that uploads and syncs can save pending edits first;
            // see `BeforeAction`.
            strip.BeforeAction += new EventHandler(BeforeAction);
            param.DownloadAll = true;
            param.SyncType = "LAYOUT";
            param.UploadAll = true;
            param.UploadChanges = true;
            param.DownloadChanges = false;
            param.SyncEnabled = false;

            strip.Infrastructure = InstanceInfo.Infrastructure;
            strip.LoadStrips(param);

            // The panel gets the shop domain, a fixed label for this module and the
            // infrastructure. The exchange user and password are assigned right after, before the
            // first state check.
            msServiceStatusPanel = new MSServiceStatusPanel(InstanceInfo.Infrastructure.ShopInfo.Domain, "loyalty module", InstanceInfo.Infrastructure);
            // Hooked before the manual call below, so later state changes also update
            // `pnlContent`.
            msServiceStatusPanel.OnChangeState += new EventHandler(msServiceStatusPanel_OnChangeState);
            msServiceStatusPanel.ServerUser = InstanceInfo.Infrastructure.ShopInfo.ExchangeUser;
            msServiceStatusPanel.ServerPassword = InstanceInfo.Infrastructure.ShopInfo.ExchangePassword;
            // Called once by hand so `pnlContent` gets its enabled state from the initial service
            // state before any change event arrives.
            msServiceStatusPanel_OnChangeState(this, EventArgs.Empty);
            // Docked at the top, but its final position among the other top bars follows from the
            // `BringToFront` sequence below.
            msServiceStatusPanel.Dock = DockStyle.Top;
            this.Controls.Add(msServiceStatusPanel);

            // Docked controls are laid out by z-order. Bringing them to the front in this sequence
            // stacks the top-docked bars. `pnlContent` (Fill) is brought to the front last, so it
            // takes only the space that remains.
            tpMain.BringToFront();
            toolStrip1.BringToFront();
            msServiceStatusPanel.BringToFront();
            infoPanel1.BringToFront();
            pnlContent.BringToFront();

            // Everything loaded below sets control values; the lock stops those changes from being
            // treated as user edits.
            lockEvents();
            // The finally block releases the lock even if loading throws. Without it the counter
            // would stay above zero and every guarded handler would ignore user edits from then
            // on.
            try {
                // `UpdateGUI` runs before `Setting` exists, so it must not touch `Setting`.
                UpdateGUI();
                // A fresh object loaded through the business core. From here on the accept and
                // show methods can dereference `Setting`.
                Setting = new LoyaltySetting(InstanceInfo.Infrastructure.BusinessCore);

                // Restores `infoPanel1.Visible`, the one entry in `_SaveProperties`.
                LoadUserSetting();

                // Theming runs under the lock, so any value or text events it raises do not mark
                // data as changed.
                Quaretix.InShop.Designer.GUI.Components.ThemeColorManager.ThemeForm(this);

                // `ShowSettings` takes the lock again. The counter goes from 1 to 2 and back, so
                // handlers stay blocked for the whole load.
                ShowSettings();
                // Loading raises change handlers, so the dirty flag is cleared explicitly after
                // all values are shown.
                setDataChanged(false);

            } finally {
                unlockEvents();
            }
        }

        /// <summary>
        /// The settings content is editable only while the service is `ENABLED` on the shop server or its
        /// state is `UNCHECKED`. In every other state the panel is disabled.
        /// </summary>
        private void msServiceStatusPanel_OnChangeState(object sender, EventArgs e) {
            // The guard matters because the designer-created controls exist before this panel is
            // assigned.
            if (msServiceStatusPanel != null)
                pnlContent.Enabled = (msServiceStatusPanel.State == MSServiceStatusPanel.ServiceState.ENABLED
                                     || msServiceStatusPanel.State == MSServiceStatusPanel.ServiceState.UNCHECKED);

        }
        /// <summary>
        /// Prenacte nastaveni
        /// </summary>
        public void ReloadSettings() {
            // Replaces the in-memory settings with a fresh load, discarding unsaved edits without
            // asking.
            this.lockEvents();
            // As in the constructor, the finally block keeps the lock count balanced when loading
            // fails.
            try {
                Setting = new LoyaltySetting(InstanceInfo.Infrastructure.BusinessCore);
                ShowSettings();
                setDataChanged(false);
                // Tags are reloaded from their own source. This does not go through `Setting`.
                tagGroupControl1.LoadTags();
                // `textGroupControl` is created in `UpdateGUI`; the check covers a reload before
                // that has happened.
                if (this.textGroupControl != null) {
                    // `LoadTexts(null)` reloads the texts and `UpdateTexts` refreshes their
                    // display, both while the lock is held.
                    this.textGroupControl.LoadTexts(null);
                    this.textGroupControl.UpdateTexts();
                }
            } finally {
                this.unlockEvents();
            }
        }
        /// <summary>
        /// nacte parametry okna
        /// </summary>
        private void LoadUserSetting() {
            // An empty string is passed as the second argument both here and in `SaveUserSetting`,
            // so the load and the save use the same key.
            InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, string.Empty, _SaveProperties);
        }
        /// <summary>
        /// ulozi parametry okna
        /// </summary>
        private void SaveUserSetting() {
            // Unlike `LoadUserSetting`, no property list is passed here.
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, string.Empty);
        }
        /// <summary>
        /// Udalost pred synchronizaci - ta musi aktualizacni hodnoty ulozit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BeforeAction(object sender, EventArgs e) {
            // Saves only when there are unsaved changes (save button enabled), and only for the
            // sync and upload buttons; download actions go through without saving.
            if (sender != null &&
                sender is ToolStripButton &&
                btnSaveChanges.Enabled &&
                (((sender as ToolStripButton).Name == "tsSync") ||
                    ((sender as ToolStripButton).Name == "tsUploadAll") ||
                    ((sender as ToolStripButton).Name == "tsUploadChanges")))
            SaveSettings(true);
        }

        /// <summary>
        /// Ulozi veskere nastaveni modulu
        /// </summary>
        /// <param name="force">Jestlize je nastaveno na true, ulozi se bez dotazu, za ty je jestlize se nastaveni v modulu zmenilo.</param>
        /// <returns>true jestlize se data ulozila</returns>
        public bool SaveSettings(Boolean force) {
            // Window properties are stored on every call, even when the user then declines to save
            // the settings.
            SaveUserSetting();
            // With `force` set, the confirmation below is skipped and the method goes straight to
            // storing.
            bool accepted = force;
            // Without `force`, nothing is saved unless there are changes and the user confirms;
            // either refusal returns false before anything is written.
            if (!accepted) {
                // The enabled save button serves as the "unsaved changes" test, as it does in
                // `BeforeAction`.
                accepted = btnSaveChanges.Enabled;
                if (accepted) {
                    // When there is no language manager, `getText` gives empty strings, so the
                    // dialog appears with an empty message and caption.
                    string message = getText("msgQuerySaveChanges");
                    string caption = getText("captionQuerySaveChanges");
                    accepted = (MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
                    // Declining returns false, but the window properties stored by
                    // `SaveUserSetting` above remain saved.
                    if (!accepted) return false;
                } else return false;
            }
            // After a save the dirty flag is cleared and the module instance is refreshed, so both
            // see the stored state.
            Setting.SaveSetting();
            setDataChanged(false);
            (InstanceInfo.ModuleInstance as LoyaltySettingsModule).Refresh();
            return true;
        }

        /// <summary>
        /// Metoda pro ziskani a nastaveni titulku stranky 
        /// </summary>
        public string Title {
            // Only the header bar's text is read back. `lblTabDesc` is written by the setter and
            // never read here.
            get { return tpMain.Text; }
            set {
                // The same text is shown both in the header bar and in the description label.
                tpMain.Text = value;
                lblTabDesc.Text = value;
            }
        }

        /// <summary>
        /// Definuje "tezsi titulek" cele stranky 
        /// </summary>
        public string Subtitle {
            get { return lblSubtitle.Text; }
            set { lblSubtitle.Text = value; }
        }

        /// <summary>
        /// Metoda pro ziskani a nastaveni popisu modulu
        /// </summary>
        public string Infotext {
            // Returns the panel's current text, which may be text written by the tag panel rather
            // than the value last assigned to this property.
            get { return infoPanel1.Text; }
            set {
                // The text is cached in `_infoText`, because `tagGroupControl1` shares
                // `infoPanel1` and can overwrite its text; `tabMain_Selected` puts it back.
                _infoText = value;
                infoPanel1.Text = value;
            }
        }
        /// <summary>
        /// Aktualizuje GUI
        /// </summary>
        private void UpdateGUI() {
            // Runs first. The `CurrencyFormat` values assigned later in this method replace
            // whatever localisation set on those four edits.
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
            // Fallback format, used only if the currency lookup below is never reached.
            string format = "{0} Kč";

            // Infrastructure and info panel are assigned before `LoadTags`, so the tag control has
            // both when it loads.
            tagGroupControl1.Infrastructure = InstanceInfo.Infrastructure;
            tagGroupControl1.InfoPanel = infoPanel1;
            tagGroupControl1.LoadTags();

            // The group ID "Loyalty" matches `tagGroupControl1.TagGroupID`, so texts and tags
            // belong to the same module group.
            textGroupControl = new LayoutModule.TextGroupControl("Loyalty");
            // Added undocked and switched to `Fill` only after it has been placed on the tab page.
            textGroupControl.Dock = DockStyle.None;
            // Clearing first prevents a second text control from piling up on the same tab.
            tpTexts.Controls.Clear();
            // Text edits feed into the same dirty flag and save path as the settings tabs.
            textGroupControl.DataChangedEvent += new TextGroupControl.DataChangedEventHandler(textGroupControl_DataChangedEvent);
            textGroupControl.SaveTextEvent += new TextGroupControl.SaveTextEventHandler(textGroupControl_SaveTextEvent);
            tpTexts.Controls.Add(textGroupControl);
            textGroupControl.Dock = DockStyle.Fill;
            // Changing a format can change an edit's text. The lock stops
            // `ceBuyingExampleProductPrice_TextChanged` from running `recalculateBuyingExample`,
            // which reads `Setting`, still null when the constructor calls this method.
            lockEvents();
            try {
                // The "{0}" passed as an argument keeps a placeholder in the result for the edits
                // to fill. For example, a currency format of "{0} {1}" with symbol "Kč" gives "{0}
                // Kč", which then shows 100 as "100 Kč".
                format = String.Format(InstanceInfo.Infrastructure.DefaultCurrency.PriceWithCurrencyFormat, "{0}", InstanceInfo.Infrastructure.DefaultCurrency.Symbol);
                // Only the four money edits get the currency format. The point edits keep the
                // formats that `updatePointsFormat` manages.
                ceRateForGain.CurrencyFormat = format;
                ceExamplePrice.CurrencyFormat = format;
                ceRateForBuying.CurrencyFormat = format;
                ceBuyingExampleProductPrice.CurrencyFormat = format;
            } finally {
                unlockEvents();
            }
        }
        /// <summary>
        /// Event vyvolany pri pozadavku na ulozeni textu
        /// </summary>
        /// <param name="sender"></param>
        private void textGroupControl_SaveTextEvent(object sender) {
            // Passes `force` as false, so a save request from the text panel asks for confirmation
            // and does nothing when no change is pending.
            SaveSettings(false);
        }
        /// <summary>
        /// Event vyvolany pri zmene dat na panelu s texty
        /// </summary>
        /// <param name="sender"></param>
        private void textGroupControl_DataChangedEvent(object sender) {
            DataChanged();
        }
        /// <summary>
        /// Zobrazi nastaveni
        /// </summary>
        private void ShowSettings() {
            // Takes the lock for the entire display, so every control set below raises handlers
            // that ignore the change.
            lockEvents();
            try {
                // Obecne casti
                chkModuleEnabled.Checked = Setting.ModuleEnabled;
                // Under the lock, the only effect of this call is to make `tabMain.Enabled` match
                // the loaded value.
                chkModuleEnabled_CheckedChanged(this, EventArgs.Empty);

                chkAutoCreateAccount.Checked = Setting.AutoCreateAccount;
                chkAutoCreateAccount_CheckedChanged(this, EventArgs.Empty);

                // Ziskavani bodu
                showGainForOrderSetting();

                // Utrácení bodů
                showBuyingForPointsSetting();

                //Priklady
                recalculateGainExample(false);
                // Both previews are recalculated without bold markup, after the gain and buying
                // parts have been shown.
                recalculateBuyingExample(false);

            } finally {
                unlockEvents();
            }
        }

        /// <summary>
        /// Zazobrazi parametry ziskavani bodu z ceny nakupu
        /// </summary>
        private void showGainForOrderSetting() {
            // Each control set below fires its change handler. The handlers see the lock and do
            // not write back.
            GainForOrderSetting set = Setting.GainForOrderSetting;
            chkPointsGainForOrderEnabled.Checked = set.Enabled;
            // Called directly so the enabled state of the dependent controls and the bold font
            // follow the loaded value, whether or not `Checked` actually changed.
            chkPointsGainForOrderEnabled_CheckedChanged(this, EventArgs.Empty);

            // Setting `Value` also raises `TextChanged`, which runs `updatePointsFormat` without a
            // lock check. The point wording is therefore updated during loading too.
            ceAddXPoints.Value = set.MainRateMultiple;
            ceRateForGain.Value = set.MainRate;

            // Selecting an index here fires `cbOrderPointsSubmitting_SelectedIndexChanged`, which
            // writes the same value back into `Setting`.
            showOrderPointsSubmitting(set.OrderPointsSubmitting);

            showOrderPriceWithVat(set.OrderPriceWithVat);

            // The gain tab and the buying tab share `showRoundType`, each with its own combo box.
            showRoundType(cbOrderGainRoundType, set.RoundType);

            // Both cancel checkboxes share one handler, and that handler is guarded by the lock.
            chkCancelPointsWhenCancellingOrder.Checked = set.CancelPointsWhenCancellingOrder;

            chkCancelPointsWhenUnexecutableOrder.Checked = set.CancelPointsWhenUnexecutableOrder;

            showCustomerCoefficientUsage(set.CustomerCoefficientUsage);
            chkAlwaysRoundPointsToInt.Checked = set.AlwaysRoundPointsToInt;

            // This call marks up the result in bold; `ShowSettings` then recalculates without
            // markup.
            recalculateGainExample();
        }

        /// <summary>
        /// Indices must match the item order of `cbCustomerCoefficientUsage`. An unlisted value
        /// leaves the previous selection in place.
        /// </summary>
        private void showCustomerCoefficientUsage(CustomerCoefficientUsageEnum value) {
            // ONREQUIREDPRICE becomes index 0 and ONGAINEDPOINTS becomes index 1, which matches
            // `getCustomerCoefficientUsage`.
            switch (value) {
                case CustomerCoefficientUsageEnum.ONREQUIREDPRICE:
                    cbCustomerCoefficientUsage.SelectedIndex = 0;
                    break;
                case CustomerCoefficientUsageEnum.ONGAINEDPOINTS:
                    cbCustomerCoefficientUsage.SelectedIndex = 1;
                    break;
            }
        }

        /// <summary>
        /// Sets the combo through `getRoundTypeIndex`. Setting `SelectedIndex` fires that combo's
        /// change handler, so callers outside a lock trigger an accept.
        /// </summary>
        private void showRoundType(ComboBox combo, EnumRoundType value) {
            combo.SelectedIndex = getRoundTypeIndex(value);
        }

        /// <summary>
        /// Maps to the item order "floor", "ceiling". Unknown values fall back to `Ceiling`, the
        /// same default `getRoundType` uses.
        /// </summary>
        private int getRoundTypeIndex(EnumRoundType value) {
            // Starts at 1, so any value other than FLOOR selects "ceiling". For example, FLOOR
            // gives 0, CEILING gives 1 and any other value also gives 1.
            int index = 1;
            switch (value) {
                case EnumRoundType.FLOOR:
                    index = 0;
                    break;
                case EnumRoundType.CEILING:
                    index = 1;
                    break;
            }
            return index;
        }

        /// <summary>
        /// Index 1 is "WithVAT" and index 0 is "WithoutVAT" in `cbFromOrderPriceWithVat`.
        /// </summary>
        private void showOrderPriceWithVat(bool value) {
            // True selects "WithVAT" and false selects "WithoutVAT", which mirrors
            // `getOrderPriceWithVat`.
            if (value) 
                cbFromOrderPriceWithVat.SelectedIndex = 1; 
            else
                cbFromOrderPriceWithVat.SelectedIndex = 0;
        }

        /// <summary>
        /// Unlisted values select index 0, while `getOrderPointsSubmitting` maps an unknown index
        /// to `onexecute`, so the two defaults differ.
        /// </summary>
        private void showOrderPointsSubmitting(OrderPointsSubmittingEnum value) {
            // IMMEDIATELY gives 0 and WHENEXECUTED gives 1.
            int index = 0;
            switch (value) {
                case OrderPointsSubmittingEnum.IMMEDIATELY:
                    index = 0;
                    break;
                case OrderPointsSubmittingEnum.WHENEXECUTED:
                    index = 1;
                    break;
            }
            cbOrderPointsSubmitting.SelectedIndex = index;
        }

        /// <summary>
        /// Nacte data z komponent GUI do parametru modulu
        /// </summary>
        private void acceptGainForOrderSetting() {
            // Writes every gain field from the controls at once, so any one control's handler may
            // call it. Rounding is always switched on here, whatever was loaded.
            if (Setting == null) return;
            // Runs on every handled edit, so each field is overwritten from its control, not just
            // the one that changed.
            GainForOrderSetting set = Setting.GainForOrderSetting;
            set.Enabled = chkPointsGainForOrderEnabled.Checked;
            set.MainRateMultiple = ceAddXPoints.Value;
            set.MainRate = ceRateForGain.Value;
            // Every combo index is turned back into an enum by the matching `get…` helper, and
            // each helper has its own default for -1.
            set.OrderPointsSubmitting = getOrderPointsSubmitting(cbOrderPointsSubmitting.SelectedIndex);
            set.OrderPriceWithVat = getOrderPriceWithVat(cbFromOrderPriceWithVat.SelectedIndex);
            set.PointsRoundingEnabled = true;
            // A combo with no selection (-1) gives CEILING here.
            set.RoundType = getRoundType(cbOrderGainRoundType.SelectedIndex);
            set.CancelPointsWhenCancellingOrder = chkCancelPointsWhenCancellingOrder.Checked;
            set.CancelPointsWhenUnexecutableOrder = chkCancelPointsWhenUnexecutableOrder.Checked;
            set.CustomerCoefficientUsage = getCustomerCoefficientUsage(cbCustomerCoefficientUsage.SelectedIndex);
            set.AlwaysRoundPointsToInt = chkAlwaysRoundPointsToInt.Checked;
        }

        /// <summary>
        /// Any index other than 0, including -1 for no selection, becomes `ONGAINEDPOINTS`.
        /// </summary>
        private CustomerCoefficientUsageEnum getCustomerCoefficientUsage(int index) {
            // Mirrors `showCustomerCoefficientUsage`, where index 0 is ONREQUIREDPRICE and index 1
            // is ONGAINEDPOINTS.
            if (index == 0) return CustomerCoefficientUsageEnum.ONREQUIREDPRICE;
            return CustomerCoefficientUsageEnum.ONGAINEDPOINTS;
        }

        /// <summary>
        /// Index -1 (no selection) or any other unknown index gives `Ceiling`.
        /// </summary>
        private EnumRoundType getRoundType(int index) {
            // Index 0 gives FLOOR and index 1 gives CEILING. After `getRoundTypeIndex`, any enum
            // value comes back as one of these two.
            switch (index) {
                case 0:
                    return EnumRoundType.FLOOR;
                case 1:
                    return EnumRoundType.CEILING;
                default:
                    break;
            }
            return EnumRoundType.CEILING;
        }

        /// <summary>
        /// No selection (-1) counts as a price without VAT.
        /// </summary>
        private bool getOrderPriceWithVat(int index) {
            // Index 1 alone means a price with VAT.
            switch (index) {
                case 0:
                    return false;
                case 1:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Index 0 gives IMMEDIATELY. Every other index, including -1 when nothing is selected,
        /// gives WHENEXECUTED.
        /// </summary>
        private OrderPointsSubmittingEnum getOrderPointsSubmitting(int index) {
            switch (index) {
                case 0:
                    return OrderPointsSubmittingEnum.IMMEDIATELY;
                case 1:
                    return OrderPointsSubmittingEnum.WHENEXECUTED;
                default:
                    break;
            }
            return OrderPointsSubmittingEnum.WHENEXECUTED;
        }

        /// <summary>
        /// Shared handler for the rate edits, the rounding combo, the VAT combo, the coefficient
        /// combo and the integer-rounding checkbox. It ignores changes made while the lock is held.
        /// </summary>
        private void ceAddXPoints_ValueChanged(object sender, EventArgs e) {
            // Settings are accepted before the preview is recalculated, because the preview reads
            // `Setting` and not the controls.
            if (_eventsLock == 0) {
                acceptGainForOrderSetting();
                DataChanged();
                recalculateGainExample();
            }
        }

        /// <summary>
        /// The overload used by handlers, so every user change bolds the first result for a moment.
        /// </summary>
        private void recalculateGainExample() {
            recalculateGainExample(true);
        }

        /// <summary>
        /// Locked because setting the result edits fires their own change handlers. The first
        /// result uses a coefficient of 1 and the second uses `numCoef`. That field allows values
        /// from 0.01 in steps of 0.1 and defaults to 2.0, so by default it shows what a customer
        /// with coefficient 2 would gain.
        /// </summary>
        private void recalculateGainExample(bool markup) {
            this.lockEvents();
            try {
                // Needs `Setting` to exist; before construction has created it, this line would
                // throw.
                GainForOrderSetting set = Setting.GainForOrderSetting;
                double exPrice = ceExamplePrice.Value;
                // Reads `Setting`, not the controls, so the preview shows only values already
                // accepted into the settings.
                double gainPts = getGainForPrice(set, exPrice, 1);
                ceGainExamplePoints1.Value = gainPts;
                // The label repeats the VAT combo's displayed text, so the example sentence names
                // the same price kind that is selected above.
                lblExample2.Text = cbFromOrderPriceWithVat.Text;
                // `numCoef` is a decimal with two places and is converted to double for the
                // calculation. For example, the default 2.0 becomes 2.0 as a double.
                double customerCoeff = (double)this.numCoef.Value;
                double gainPtsWithCoeff = getGainForPrice(set, exPrice, customerCoeff);
                ceGainExamplePoints2.Value = gainPtsWithCoeff;

                if (markup) {
                    // Only the result without a coefficient is bolded. The result with `numCoef`
                    // is updated silently.
                    markupExampleResult(ceGainExamplePoints1);
                }
            } finally {
                unlockEvents();
            }
        }

        /// <summary>
        /// Bolds the control until `timer1` ticks (1500 ms). Disabling and then re-enabling the
        /// timer restarts the countdown.
        /// </summary>
        private void markupExampleResult(Control ctrl) {
            // Stopping the timer first means a tick already pending cannot reset the control that
            // is bolded next.
            timer1.Enabled = false;
            ctrl.Font = new Font(ctrl.Font, FontStyle.Bold);
            // Storing the control in `Tag` lets `timer1_Tick` know which control to reset.
            timer1.Tag = ctrl;
            timer1.Enabled = true;
        }

        /// <summary>
        /// Static so the preview calculation can be used without an instance of this control; it
        /// simply delegates to the settings object.
        /// </summary>
        public static double getGainForPrice(GainForOrderSetting GainForOrderSetting, double price, double customerCoeff) {
            // Calling this with a null settings object throws, because an instance method is
            // called on it.
            return GainForOrderSetting.getGainForPrice(price, customerCoeff);
        }

        private void lockEvents() {
            // Each call must be paired with one `unlockEvents` in a finally block. For example,
            // during construction the count rises 1 → 2 → 3 through `ShowSettings` and
            // `recalculateGainExample`, and it falls back to 0.
            _eventsLock++;
        }

        /// <summary>
        /// Never goes below zero, so an extra unlock cannot leave handlers permanently blocked.
        /// </summary>
        private void unlockEvents() {
            if (_eventsLock > 0) _eventsLock--;
        }

        /// <summary>
        /// No lock check here. The preview reads `Setting` and never calls `DataChanged`, so
        /// changing the example price does not mark the data as changed.
        /// </summary>
        private void ceExamplePrice_OnValueChanged(object sender, EventArgs e) {
            recalculateGainExample();
        }

        /// <summary>
        /// `tabMain.Enabled` is updated outside the lock check, so it also follows the value loaded
        /// in `ShowSettings`.
        /// </summary>
        private void chkModuleEnabled_CheckedChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {
                // Writes only the module flag. The gain and buying parts are not accepted here.
                Setting.ModuleEnabled = chkModuleEnabled.Checked;
                DataChanged();
            }

            tabMain.Enabled = chkModuleEnabled.Checked;

        }

        /// <summary>
        /// Only the enabled state and font change here; the value itself is read in
        /// `acceptGainForOrderSetting`.
        /// </summary>
        private void chkPointsGainForOrderEnabled_CheckedChanged(object sender, EventArgs e) {
            // Runs both for user clicks and for direct calls while loading. Five dependent
            // controls follow the checkbox.
            bool ok = chkPointsGainForOrderEnabled.Checked;
            lblOrderPointsSubmitting.Enabled = ok;
            cbOrderPointsSubmitting.Enabled = ok;
            chkCancelPointsWhenCancellingOrder.Enabled = ok;
            chkCancelPointsWhenUnexecutableOrder.Enabled = ok;
            gpPointsGainFromOrderPrice.Enabled = ok;
            if (ok)
                chkPointsGainForOrderEnabled.Font = new Font(chkPointsGainForOrderEnabled.Font, FontStyle.Bold);
            else
                chkPointsGainForOrderEnabled.Font = new Font(chkPointsGainForOrderEnabled.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Writes only `AutoCreateAccount`, and only outside the lock.
        /// </summary>
        private void chkAutoCreateAccount_CheckedChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {

                Setting.AutoCreateAccount = chkAutoCreateAccount.Checked;
                DataChanged();
            }
        }

        /// <summary>
        /// Changes made while the lock is held never mark the data as changed.
        /// </summary>
        private void DataChanged() {
            // For example, a value set inside `ShowSettings` reaches this with a count of 2 and
            // leaves the save button as it was.
            if (_eventsLock == 0) setDataChanged(true);
        }

        /// <summary>
        /// The save button is the visible form of this flag. `SaveSettings` and `BeforeAction` read
        /// the button, not the field.
        /// </summary>
        private void setDataChanged(bool value) {
            _dataChanged = value;
            btnSaveChanges.Enabled = value;
        }

        private void btnSelectLevel_Click(object sender, EventArgs e) {
            // Stays null when no department is stored, so the dialog opens without a preselection.
            Level CurrentlySelectedLevel = null;
            // Looked up through `GetLevelByExternalID`, as in `showSelectedDepartment`.
            if (!string.IsNullOrEmpty(Setting.BuyingForPointsSetting.SelectedDepartment))
                CurrentlySelectedLevel = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID(Setting.BuyingForPointsSetting.SelectedDepartment);
            // Only final-level categories can be picked; the current selection is preselected when
            // one is stored.
            Level level = CategorySelectorHelper.ShowDialog(null, CurrentlySelectedLevel, new List<EnumLevelType>(new EnumLevelType[] { EnumLevelType.CATEGORY }));
            // A cancelled dialog returns null and leaves the text, the stored value and the dirty
            // state unchanged.
            if (level != null) {
                // The field shows the level name and the tooltip shows its full `LevelPath`.
                this.avleNewLevelParentLevel.Text = level.Name;
                this.toolTip1.SetToolTip(this.avleNewLevelParentLevel, level.LevelPath);
                // The stored value is the chosen level's `UniqueID`.
                Setting.BuyingForPointsSetting.SelectedDepartment = level.UniqueID;
                btnUnselectLevel.Enabled = true;
                DataChanged();
            }
        }

        /// <summary>
        /// Clearing the text also triggers `avleNewLevelParentLevel_TextChanged`, which highlights
        /// the empty field.
        /// </summary>
        private void btnUnselectLevel_Click(object sender, EventArgs e) {
            // Not guarded by the lock, because it runs only from a button click.
            avleNewLevelParentLevel.Text = string.Empty;
            Setting.BuyingForPointsSetting.SelectedDepartment = string.Empty;
            DataChanged();
        }

        /// <summary>
        /// The price calculation panel is usable only when products without their own price in
        /// points are allowed; this runs during loading too.
        /// </summary>
        private void chbBuyingOnlyItemsWithPriceInPoints_CheckedChanged(object sender, EventArgs e) {
            // The buying-enabled handler also sets this panel and additionally requires buying to
            // be enabled. This line checks only this checkbox.
            panelBuyingPriceCalculation.Enabled = !chbBuyingOnlyItemsWithPriceInPoints.Checked;
            if (_eventsLock == 0) {
                acceptBuyingForPointsSetting();
                DataChanged();
                recalculateBuyingExample();
            }
        }

        /// <summary>
        /// Accepts the whole buying part, so `ItemsRange` in `Setting` matches the combo before the
        /// lines below read it.
        /// </summary>
        private void cbBuyingItemsRange_SelectedIndexChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {
                acceptBuyingForPointsSetting();
                DataChanged();
            }
            // Visibility is read from `Setting`, so during loading it reflects the stored range
            // rather than the combo box.
            panelRangeDetail.Visible = Setting.BuyingForPointsSetting.ItemsRange == BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment;
            // The resource key is built from the enum name, for example
            // "BuyingItemsRangeExplanation.AllItems"; every enum value needs a matching text.
            lblItemsRangeExplanation.Text = getText("BuyingItemsRangeExplanation." + Setting.BuyingForPointsSetting.ItemsRange.ToString());
        }

        /// <summary>
        /// Without a language manager an empty string is returned; the callers then format or
        /// display that empty text.
        /// </summary>
        private string getText(string key) {
            // The prefix matches `ControlName` in the class attribute. For example, the key
            // "lblBuyingExample2" is looked up as
            // "LoyaltySettingsModuleControl.lblBuyingExample2".
            if (InstanceInfo.Infrastructure.LanguageManager != null) {
                return InstanceInfo.Infrastructure.LanguageManager.GetString("LoyaltySettingsModuleControl." + key);
            } else
                return string.Empty;
        }

        /// <summary>
        /// Rounding is always switched on here. Index 0 of `cbPriceInPointsCalculateFrom` means
        /// catalogue price and index 1 of `cbProductPriceWithVat` means the price with VAT.
        /// </summary>
        private void acceptBuyingForPointsSetting() {
            // Skipped while `Setting` is null, which covers handlers that fire before the
            // constructor creates it.
            if (Setting == null) return;
            BuyingForPointsSetting set = Setting.BuyingForPointsSetting;
            set.Enabled = chbBuyItemsForPointsEnabled.Checked;
            // Index -1 maps to OnlyMarkedItems through `getBuyingItemsRange`.
            set.ItemsRange = getBuyingItemsRange(cbBuyingItemsRange.SelectedIndex);
            set.PriceRoundingEnabled = true;
            set.PriceInPointsCalculateFromCataloguePrice = cbPriceInPointsCalculateFrom.SelectedIndex == 0;
            set.OnlyItemsWithPriceInPoints = chbBuyingOnlyItemsWithPriceInPoints.Checked;
            set.FromPriceWithVat = cbProductPriceWithVat.SelectedIndex == 1;
            set.RateMultiple = cePriceInPointsMultiple.Value;
            set.Rate = ceRateForBuying.Value;
            set.RoundType = getRoundType(cbRoundTypeForBuying.SelectedIndex);
            set.MinPriceInPoints = ceBuyingMinPriceInPoints.Value;
            set.SaleForbiddenEnabled = chkSaleForbiddenEnabled.Checked;
            set.ShowHiddenCatalogueItems = chkShowHiddenCatalogueItems.Checked;
        }

        /// <summary>
        /// No selection (-1) falls back to `OnlyMarkedItems`.
        /// </summary>
        private BuyingForPointsSetting.BuyingItemsRangeEnum getBuyingItemsRange(int index) {
            // The indices follow the combo's items "AllItems", "OnlyMarkedItems" and
            // "InSelectedDepartment".
            switch (index) {
                case 0:
                    return BuyingForPointsSetting.BuyingItemsRangeEnum.AllItems;
                case 1:
                    return BuyingForPointsSetting.BuyingItemsRangeEnum.OnlyMarkedItems;
                case 2:
                    return BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment;
                default:
                    return BuyingForPointsSetting.BuyingItemsRangeEnum.OnlyMarkedItems;
            }
        }

        /// <summary>
        /// Everything below runs under the lock taken by `ShowSettings`. Handlers that are guarded
        /// by the lock only adjust enabled states, visibility and texts.
        /// </summary>
        private void showBuyingForPointsSetting() {
            BuyingForPointsSetting set = Setting.BuyingForPointsSetting;
            chbBuyItemsForPointsEnabled.Checked = set.Enabled;
            // Called directly so the enabled states and font match the loaded value; under the
            // lock it does not write back into `Setting`.
            chbBuyItemsForPointsEnabled_CheckedChanged(this, EventArgs.Empty);

            // Setting `SelectedIndex` fires `cbBuyingItemsRange_SelectedIndexChanged`. Under the
            // lock, that handler only updates the detail panel's visibility and the explanation
            // text from `Setting`.
            showBuyingItemsRange(set);

            // True selects the catalogue price at index 0, and false selects the customer price at
            // index 1.
            if (set.PriceInPointsCalculateFromCataloguePrice) cbPriceInPointsCalculateFrom.SelectedIndex = 0;
            else cbPriceInPointsCalculateFrom.SelectedIndex = 1;

            chbBuyingOnlyItemsWithPriceInPoints.Checked = set.OnlyItemsWithPriceInPoints;
            // Must run after `chbBuyItemsForPointsEnabled` is shown, because it re-enables the
            // price panel regardless of whether buying for points is enabled.
            chbBuyingOnlyItemsWithPriceInPoints_CheckedChanged(this, EventArgs.Empty);
            // True selects "WithVAT" at index 1, and false selects "WithoutVAT" at index 0.
            if (set.FromPriceWithVat) cbProductPriceWithVat.SelectedIndex = 1;
            else cbProductPriceWithVat.SelectedIndex = 0;

            // Changing the value fires the shared price handler, which is ignored under the lock,
            // and `TextChanged`, which updates the points wording.
            cePriceInPointsMultiple.Value = set.RateMultiple;
            ceRateForBuying.Value = set.Rate;

            showRoundType(cbRoundTypeForBuying, set.RoundType);

            // The minimum price edit also has its points wording updated through `TextChanged`.
            ceBuyingMinPriceInPoints.Value = set.MinPriceInPoints;

            chkShowHiddenCatalogueItems.Checked = set.ShowHiddenCatalogueItems;
            chkSaleForbiddenEnabled.Checked = set.SaleForbiddenEnabled;

            // Called with markup, so the buying result is bolded and `timer1` is restarted for
            // that control.
            recalculateBuyingExample();
        }

        /// <summary>
        /// The department display is refreshed only for `InSelectedDepartment`; for other ranges
        /// the panel is hidden by `cbBuyingItemsRange_SelectedIndexChanged`.
        /// </summary>
        private void showBuyingItemsRange(BuyingForPointsSetting buyingSetting) {
            // An unlisted range leaves the previous combo selection in place.
            switch (buyingSetting.ItemsRange) {
                case BuyingForPointsSetting.BuyingItemsRangeEnum.AllItems:
                    cbBuyingItemsRange.SelectedIndex = 0;
                    break;
                case BuyingForPointsSetting.BuyingItemsRangeEnum.OnlyMarkedItems:
                    cbBuyingItemsRange.SelectedIndex = 1;
                    break;
                case BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment:
                    cbBuyingItemsRange.SelectedIndex = 2;
                    showSelectedDepartment(buyingSetting);
                    break;
            }
        }

        /// <summary>
        /// The display is reset first, so an ID that cannot be resolved leaves an empty field with
        /// the clear button disabled.
        /// </summary>
        private void showSelectedDepartment(BuyingForPointsSetting buyingSetting) {
            // The field, tooltip and clear button are reset before the lookup, so a stale
            // department name never survives a reload.
            avleNewLevelParentLevel.Text = string.Empty;
            toolTip1.SetToolTip(avleNewLevelParentLevel, null);
            btnUnselectLevel.Enabled = false;
            if (buyingSetting.ItemsRange == BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment) {
                panelRangeDetail.Visible = true;
                // A null result, for an empty or unknown ID, keeps the field empty. The empty text
                // then makes `avleNewLevelParentLevel_TextChanged` highlight it.
                Level level = InstanceInfo.Infrastructure.BusinessCore.GetLevelByExternalID(buyingSetting.SelectedDepartment);
                if (level != null) {
                    avleNewLevelParentLevel.Text = level.Name;
                    toolTip1.SetToolTip(avleNewLevelParentLevel, level.LevelPath);
                    btnUnselectLevel.Enabled = true;
                }

            } else panelRangeDetail.Visible = false;
        }

        /// <summary>
        /// Accepts the whole buying part only outside the lock. The enabled states below are
        /// updated in every case, including during loading.
        /// </summary>
        private void chbBuyItemsForPointsEnabled_CheckedChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {
                acceptBuyingForPointsSetting();
                DataChanged();
            }
            // The bold font marks an enabled feature, the same way as on the gain tab.
            bool ok = chbBuyItemsForPointsEnabled.Checked;
            if (ok)
                chbBuyItemsForPointsEnabled.Font = new Font(chbBuyItemsForPointsEnabled.Font, FontStyle.Bold);
            else
                chbBuyItemsForPointsEnabled.Font = new Font(chbBuyItemsForPointsEnabled.Font, FontStyle.Regular);

            lblBuyingItemsRange.Enabled = ok;
            cbBuyingItemsRange.Enabled = ok;
            panelRangeDetail.Enabled = ok;
            chbBuyingOnlyItemsWithPriceInPoints.Enabled = ok;
            // The price panel needs both conditions, so it stays disabled when only products with
            // their own price in points are allowed.
            panelBuyingPriceCalculation.Enabled = ok && !chbBuyingOnlyItemsWithPriceInPoints.Checked;
        }

        private void recalculateBuyingExample() {
            recalculateBuyingExample(true);
        }

        /// <summary>
        /// Locked for the same reason as the gain example: setting the result value fires its own
        /// `TextChanged` handler.
        /// </summary>
        private void recalculateBuyingExample(bool markup) {
            lockEvents();
            try {
                // Reads the stored settings. Any control value not yet accepted is not reflected
                // in the example.
                BuyingForPointsSetting set = Setting.BuyingForPointsSetting;
                double exPrice = ceBuyingExampleProductPrice.Value;

                string priceTitle;
                // The key for the price kind follows the stored source: the catalogue price or the
                // customer price.
                if (set.PriceInPointsCalculateFromCataloguePrice) priceTitle = getText("CataloguePriceInExample");
                else priceTitle = getText("CustomerPriceInExample");
                // The "lblBuyingExample2" text must contain a {0} placeholder for the price kind.
                lblBuyingExample2.Text = string.Format(getText("lblBuyingExample2"), priceTitle);

                // The settings object computes the price in points. This control applies no
                // rounding or minimum of its own.
                double pts = set.getPriceInPointsForPrice(exPrice);
                ceBuyingExamplePriceInPoints.Value = pts;
                // A comma is appended to the VAT combo's text to finish the clause, for example
                // "WithVAT,".
                lblBuyingExample3.Text = cbProductPriceWithVat.Text + ",";
                if (markup) markupExampleResult(ceBuyingExamplePriceInPoints);
            } finally {
                unlockEvents();
            }
        }

        /// <summary>
        /// Shared handler for all price calculation inputs on the spending tab, including the rate,
        /// multiple, minimum, rounding and VAT controls.
        /// </summary>
        private void cbPriceInPointsCalculateFrom_SelectedIndexChanged(object sender, EventArgs e) {
            // All inputs that feed the price calculation share this handler, so each change
            // rewrites the whole buying part.
            if (_eventsLock == 0) {
                acceptBuyingForPointsSetting();
                DataChanged();
                recalculateBuyingExample();
            }
        }

        /// <summary>
        /// Reacts to `TextChanged` rather than `OnValueChanged`, so the preview updates as the user
        /// types.
        /// </summary>
        private void ceBuyingExampleProductPrice_TextChanged(object sender, EventArgs e) {
            // The lock check keeps the `CurrencyFormat` assignments in `UpdateGUI` and other
            // changes made by code from starting a recalculation.
            if (_eventsLock == 0)
                recalculateBuyingExample();
        }

        private void tpPointsUsing_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// Forces the save, so clicking the button stores without the confirmation dialog.
        /// </summary>
        private void btnSaveChanges_Click(object sender, EventArgs e) {
            SaveSettings(true);
        }

        /// <summary>
        /// An empty department while the range is `InSelectedDepartment` is highlighted in salmon
        /// and cannot be cleared further.
        /// </summary>
        private void avleNewLevelParentLevel_TextChanged(object sender, EventArgs e) {
            // The range is read from `Setting`, so the highlight follows the stored range even
            // when the combo shows something else during loading.
            if (string.IsNullOrEmpty(avleNewLevelParentLevel.Text) 
                && Setting.BuyingForPointsSetting.ItemsRange == BuyingForPointsSetting.BuyingItemsRangeEnum.InSelectedDepartment) {
                this.avleNewLevelParentLevel.BackColor = Color.LightSalmon;
                this.btnUnselectLevel.Enabled = false; 
            } else {
                this.avleNewLevelParentLevel.BackColor = SystemColors.Control;
                this.btnUnselectLevel.Enabled = true;
            }
        }

        /// <summary>
        /// Resets only the control stored in `Tag` by the most recent `markupExampleResult` call.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e) {
            // The stored control is cleared of bold, and the timer stops itself until the next
            // `markupExampleResult`.
            Control ctrl = timer1.Tag as Control;
            if (ctrl != null) {
                ctrl.Font = new Font(ctrl.Font, FontStyle.Regular);
            }
            timer1.Enabled = false;
        }

        /// <summary>
        /// All points edits share `updatePointsFormat`, each through its own `TextChanged` handler.
        /// </summary>
        private void cePriceInPointsMultiple_TextChanged(object sender, EventArgs e) {
            updatePointsFormat(sender);
        }

        /// <summary>
        /// Rewrites the edit's display format so the word for points agrees with the current
        /// number. The word "bod" in the format is replaced by the counted form from
        /// `FormatCountString`. Edits without their own format key use the `ceAddXPoints` format.
        /// </summary>
        private void updatePointsFormat(object sender) {
            Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceCurr = sender as Quaretix.InShop.Designer.GUI.Components.CurrencyEdit;
            if (ceCurr == null) return;
            string format = getText("CountOfPointsFormat");
            // Unlike `getText`, this line uses `LanguageManager` without a null check, so it
            // requires a language manager.
            string valText = InstanceInfo.Infrastructure.LanguageManager.FormatCountString(format, ceCurr.Value);
            // The key is built from the edit's name. For example, for `cePriceInPointsMultiple` it
            // is "LoyaltySettingsModuleControl.cePriceInPointsMultiple.CurrencyFormat".
            string trueFormat = getText(ceCurr.Name + ".CurrencyFormat");
            if (string.IsNullOrEmpty(trueFormat)) trueFormat = getText("ceAddXPoints.CurrencyFormat");
            // `Replace` changes every occurrence of "bod", including one that is part of a longer
            // word. For example, if `valText` were "bodů", the format "{0} bod" would become "{0}
            // bodů".
            trueFormat = trueFormat.Replace("bod", valText);
            ceCurr.CurrencyFormat = trueFormat;
        }

        private void ceBuyingMinPriceInPoints_TextChanged(object sender, EventArgs e) {
            updatePointsFormat(sender);
        }

        private void ceRateForGain_TextChanged(object sender, EventArgs e) {

        }

        private void ceAddXPoints_TextChanged(object sender, EventArgs e) {
            updatePointsFormat(sender);
        }

        private void ceExamplePoints_TextChanged(object sender, EventArgs e) {
            updatePointsFormat(sender);
        }

        private void ceBuyingExamplePriceInPoints_TextChanged(object sender, EventArgs e) {
            updatePointsFormat(sender);
        }

        /// <summary>
        /// Only the preview changes. The coefficient is an example input and is not part of the
        /// settings.
        /// </summary>
        private void numCoef_ValueChanged(object sender, EventArgs e) {
            recalculateGainExample();
        }

        /// <summary>
        /// Rewrites the whole buying part, like the other buying handlers.
        /// </summary>
        private void chkSaleForbiddenEnabled_CheckedChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {
                acceptBuyingForPointsSetting();
                DataChanged();
            }
        }

        private void chkShowHiddenCatalogueItems_CheckedChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {
                acceptBuyingForPointsSetting();
                DataChanged();
            }
        }

        /// <summary>
        /// Shared by both help icons. Hovering shows the coloured icon and leaving restores the
        /// grey one.
        /// </summary>
        private void helpPointsGainFromOrderPrice_MouseHover(object sender, EventArgs e) {
            PictureBox pb = sender as PictureBox;
            if (pb != null) {
                pb.Image = Designer.Modules.Loyalty.Properties.Resources.Help_16x16;
            }
        }

        private void helpPointsGainFromOrderPrice_MouseLeave(object sender, EventArgs e) {
            PictureBox pb = sender as PictureBox;
            if (pb != null) {
                pb.Image = Designer.Modules.Loyalty.Properties.Resources.Help_grey_16x16;
            }
        }

        /// <summary>
        /// Both cancel checkboxes on the gain tab are wired to this handler in the designer code.
        /// </summary>
        private void chkCancelPointsWhenUnexecutableOrder_CheckedChanged(object sender, EventArgs e) {
            if (_eventsLock == 0) {
                acceptGainForOrderSetting();
                DataChanged();
            }
        }
        /// <summary>
        /// Null until `Infotext` is assigned, so switching tabs before then sets the info panel's
        /// text to null.
        /// </summary>
        private String _infoText;

        /// <summary>
        /// Restores the module description whenever a tab other than `tpCommon` is selected, since
        /// the tag panel on that tab writes into `infoPanel1`.
        /// </summary>
        private void tabMain_Selected(object sender, TabControlEventArgs e) {
            // On `tpCommon` the tag panel's text is left in place.
            if (e.TabPage != tpCommon)
                infoPanel1.Text = _infoText;
        }

        /// <summary>
        /// This handler has no lock check and always writes into `Setting`. During loading,
        /// `DataChanged` still ignores the change, and the value written is the one just loaded.
        /// </summary>
        private void cbOrderPointsSubmitting_SelectedIndexChanged(object sender, EventArgs e) {
            // Because there is no lock check, an index change made by code before `Setting` exists
            // would throw here.
            Setting.GainForOrderSetting.OrderPointsSubmitting = getOrderPointsSubmitting(cbOrderPointsSubmitting.SelectedIndex);
            DataChanged();
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Disposes only the components in `components`, such as `timer1`. Child controls are
            // disposed by the base class.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModuleControl));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSaveChanges = new System.Windows.Forms.ToolStripButton();
            this.pnlDescription = new System.Windows.Forms.Panel();
            this.lblTabDesc = new System.Windows.Forms.Label();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.pnTopSeparator = new System.Windows.Forms.Panel();
            this.chkModuleEnabled = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tpPointsGain = new System.Windows.Forms.TabPage();
            this.chkCancelPointsWhenUnexecutableOrder = new System.Windows.Forms.CheckBox();
            this.chkCancelPointsWhenCancellingOrder = new System.Windows.Forms.CheckBox();
            this.cbOrderPointsSubmitting = new System.Windows.Forms.ComboBox();
            this.lblOrderPointsSubmitting = new System.Windows.Forms.Label();
            this.chkPointsGainForOrderEnabled = new System.Windows.Forms.CheckBox();
            this.gpPointsGainFromOrderPrice = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.chkAlwaysRoundPointsToInt = new System.Windows.Forms.CheckBox();
            this.cbCustomerCoefficientUsage = new System.Windows.Forms.ComboBox();
            this.lblCustomerCoefficientUsage = new System.Windows.Forms.Label();
            this.cbOrderGainRoundType = new System.Windows.Forms.ComboBox();
            this.lblForEach = new System.Windows.Forms.Label();
            this.ceAddXPoints = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lbAddXPoints = new System.Windows.Forms.Label();
            this.lblFromOrderPrice = new System.Windows.Forms.Label();
            this.ceRateForGain = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.cbFromOrderPriceWithVat = new System.Windows.Forms.ComboBox();
            this.chkCalculatePointsGainFromOrderPrice = new System.Windows.Forms.CheckBox();
            this.gpPointsGainFromOrderPriceTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.helpPointsGainFromOrderPrice = new System.Windows.Forms.PictureBox();
            this.pnlExample = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.lblExampleWithCorrCoeff2 = new System.Windows.Forms.Label();
            this.ceGainExamplePoints2 = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.numCoef = new System.Windows.Forms.NumericUpDown();
            this.lblExampleWithCorrCoef = new System.Windows.Forms.Label();
            this.lblExample = new System.Windows.Forms.Label();
            this.lblExample1 = new System.Windows.Forms.Label();
            this.lblExample2 = new System.Windows.Forms.Label();
            this.lblExample3 = new System.Windows.Forms.Label();
            this.ceExamplePrice = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.ceGainExamplePoints1 = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.tpPointsUsing = new System.Windows.Forms.TabPage();
            this.chkSaleForbiddenEnabled = new System.Windows.Forms.CheckBox();
            this.chkShowHiddenCatalogueItems = new System.Windows.Forms.CheckBox();
            this.panelRangeDetail = new System.Windows.Forms.Panel();
            this.btnUnselectLevel = new System.Windows.Forms.Button();
            this.avleNewLevelParentLevel = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.btnSelectLevel = new System.Windows.Forms.Button();
            this.lblItemsRangeExplanation = new System.Windows.Forms.Label();
            this.chbBuyingOnlyItemsWithPriceInPoints = new System.Windows.Forms.CheckBox();
            this.cbBuyingItemsRange = new System.Windows.Forms.ComboBox();
            this.lblBuyingItemsRange = new System.Windows.Forms.Label();
            this.chbBuyItemsForPointsEnabled = new System.Windows.Forms.CheckBox();
            this.panelBuyingPriceCalculation = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.ceBuyingMinPriceInPoints = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.cbPriceInPointsCalculateFrom = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.ceBuyingExampleProductPrice = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.ceBuyingExamplePriceInPoints = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.lblBuyingExample4 = new System.Windows.Forms.Label();
            this.lblBuyingExample3 = new System.Windows.Forms.Label();
            this.lblBuyingExample2 = new System.Windows.Forms.Label();
            this.cbRoundTypeForBuying = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cePriceInPointsMultiple = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
            this.lblPriceInPointsAdd = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.ceRateForBuying = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
            this.cbProductPriceWithVat = new System.Windows.Forms.ComboBox();
            this.panelBuyingPriceCalculationTitle = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.helpBuingPriceCalculation = new System.Windows.Forms.PictureBox();
            this.lblBuyingMinPriceInPoints = new System.Windows.Forms.Label();
            this.lblBuyingExample1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.tpCommon = new System.Windows.Forms.TabPage();
            this.tagGroupControl1 = new Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupControl();
            this.chkAutoCreateAccount = new System.Windows.Forms.CheckBox();
            this.tpTexts = new System.Windows.Forms.TabPage();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.pnlContent = new System.Windows.Forms.Panel();
            this.infoPanel1 = new Quaretix.InShop.Designer.GUI.Components.InfoPanel();
            this.tpMain = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.lblSubtitle = new System.Windows.Forms.Label();
            this.toolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.toolStrip1.SuspendLayout();
            this.pnlDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.pnTopSeparator.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabMain.SuspendLayout();
            this.tpPointsGain.SuspendLayout();
            this.gpPointsGainFromOrderPrice.SuspendLayout();
            this.gpPointsGainFromOrderPriceTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.helpPointsGainFromOrderPrice)).BeginInit();
            this.pnlExample.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCoef)).BeginInit();
            this.tpPointsUsing.SuspendLayout();
            this.panelRangeDetail.SuspendLayout();
            this.panelBuyingPriceCalculation.SuspendLayout();
            this.panelBuyingPriceCalculationTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.helpBuingPriceCalculation)).BeginInit();
            this.tpCommon.SuspendLayout();
            this.pnlContent.SuspendLayout();
            this.tpMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSaveChanges});
            this.toolStrip1.Location = new System.Drawing.Point(0, 25);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(728, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnSaveChanges
            // 
            this.btnSaveChanges.Enabled = false;
            this.btnSaveChanges.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveChanges.Image")));
            this.btnSaveChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveChanges.Name = "btnSaveChanges";
            this.btnSaveChanges.Size = new System.Drawing.Size(51, 22);
            this.btnSaveChanges.Text = "&Save";
            this.btnSaveChanges.Click += new System.EventHandler(this.btnSaveChanges_Click);
            // 
            // pnlDescription
            // 
            this.pnlDescription.BackColor = System.Drawing.Color.Transparent;
            this.pnlDescription.Controls.Add(this.lblTabDesc);
            this.pnlDescription.Controls.Add(this.pbImage);
            this.pnlDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDescription.Location = new System.Drawing.Point(0, 0);
            this.pnlDescription.Name = "pnlDescription";
            this.pnlDescription.Padding = new System.Windows.Forms.Padding(7);
            this.pnlDescription.Size = new System.Drawing.Size(728, 42);
            this.pnlDescription.TabIndex = 4;
            // 
            // lblTabDesc
            // 
            this.lblTabDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblTabDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblTabDesc.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTabDesc.Location = new System.Drawing.Point(39, 7);
            this.lblTabDesc.Name = "lblTabDesc";
            this.lblTabDesc.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.lblTabDesc.Size = new System.Drawing.Size(682, 28);
            this.lblTabDesc.TabIndex = 3;
            this.lblTabDesc.Text = "lblTabDesc";
            this.lblTabDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.Color.Transparent;
            this.pbImage.Dock = System.Windows.Forms.DockStyle.Left;
            this.pbImage.Image = global::Quaretix.InShop.Designer.Modules.Loyalty.Properties.Resources.clubcard_gif_32x32;
            this.pbImage.Location = new System.Drawing.Point(7, 7);
            this.pbImage.Margin = new System.Windows.Forms.Padding(5);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(32, 28);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pbImage.TabIndex = 2;
            this.pbImage.TabStop = false;
            // 
            // pnTopSeparator
            // 
            this.pnTopSeparator.Controls.Add(this.chkModuleEnabled);
            this.pnTopSeparator.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnTopSeparator.Location = new System.Drawing.Point(0, 42);
            this.pnTopSeparator.Name = "pnTopSeparator";
            this.pnTopSeparator.Size = new System.Drawing.Size(728, 31);
            this.pnTopSeparator.TabIndex = 19;
            // 
            // chkModuleEnabled
            // 
            this.chkModuleEnabled.AutoSize = true;
            this.chkModuleEnabled.Checked = true;
            this.chkModuleEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkModuleEnabled.Location = new System.Drawing.Point(43, 10);
            this.chkModuleEnabled.Name = "chkModuleEnabled";
            this.chkModuleEnabled.Size = new System.Drawing.Size(118, 17);
            this.chkModuleEnabled.TabIndex = 0;
            this.chkModuleEnabled.Text = "chkModuleEnabled";
            this.chkModuleEnabled.UseVisualStyleBackColor = true;
            this.chkModuleEnabled.CheckedChanged += new System.EventHandler(this.chkModuleEnabled_CheckedChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tabMain);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 73);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(728, 442);
            this.panel1.TabIndex = 21;
            // 
            // tabMain
            // 
            this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabMain.Controls.Add(this.tpPointsGain);
            this.tabMain.Controls.Add(this.tpPointsUsing);
            this.tabMain.Controls.Add(this.tpCommon);
            this.tabMain.Controls.Add(this.tpTexts);
            this.tabMain.Location = new System.Drawing.Point(18, 12);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(692, 416);
            this.tabMain.TabIndex = 0;
            this.tabMain.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabMain_Selected);
            // 
            // tpPointsGain
            // 
            this.tpPointsGain.AutoScroll = true;
            this.tpPointsGain.Controls.Add(this.chkCancelPointsWhenUnexecutableOrder);
            this.tpPointsGain.Controls.Add(this.chkCancelPointsWhenCancellingOrder);
            this.tpPointsGain.Controls.Add(this.cbOrderPointsSubmitting);
            this.tpPointsGain.Controls.Add(this.lblOrderPointsSubmitting);
            this.tpPointsGain.Controls.Add(this.chkPointsGainForOrderEnabled);
            this.tpPointsGain.Controls.Add(this.gpPointsGainFromOrderPrice);
            this.tpPointsGain.Location = new System.Drawing.Point(4, 22);
            this.tpPointsGain.Name = "tpPointsGain";
            this.tpPointsGain.Padding = new System.Windows.Forms.Padding(3);
            this.tpPointsGain.Size = new System.Drawing.Size(684, 390);
            this.tpPointsGain.TabIndex = 0;
            this.tpPointsGain.Text = "Gain";
            this.tpPointsGain.UseVisualStyleBackColor = true;
            // 
            // chkCancelPointsWhenUnexecutableOrder
            // 
            this.chkCancelPointsWhenUnexecutableOrder.AutoSize = true;
            this.chkCancelPointsWhenUnexecutableOrder.Location = new System.Drawing.Point(41, 117);
            this.chkCancelPointsWhenUnexecutableOrder.Name = "chkCancelPointsWhenUnexecutableOrder";
            this.chkCancelPointsWhenUnexecutableOrder.Size = new System.Drawing.Size(292, 17);
            this.chkCancelPointsWhenUnexecutableOrder.TabIndex = 10;
            this.chkCancelPointsWhenUnexecutableOrder.Text = "Zrušit body získané za objednávku, kterou nelze vyřídit.";
            this.chkCancelPointsWhenUnexecutableOrder.UseVisualStyleBackColor = true;
            this.chkCancelPointsWhenUnexecutableOrder.CheckedChanged += new System.EventHandler(this.chkCancelPointsWhenUnexecutableOrder_CheckedChanged);
            // 
            // chkCancelPointsWhenCancellingOrder
            // 
            this.chkCancelPointsWhenCancellingOrder.AutoSize = true;
            this.chkCancelPointsWhenCancellingOrder.Location = new System.Drawing.Point(41, 94);
            this.chkCancelPointsWhenCancellingOrder.Name = "chkCancelPointsWhenCancellingOrder";
            this.chkCancelPointsWhenCancellingOrder.Size = new System.Drawing.Size(331, 17);
            this.chkCancelPointsWhenCancellingOrder.TabIndex = 10;
            this.chkCancelPointsWhenCancellingOrder.Text = "Zrušit body získané za objednávku, je-li objednávka stornována.";
            this.chkCancelPointsWhenCancellingOrder.UseVisualStyleBackColor = true;
            this.chkCancelPointsWhenCancellingOrder.CheckedChanged += new System.EventHandler(this.chkCancelPointsWhenUnexecutableOrder_CheckedChanged);
            // 
            // cbOrderPointsSubmitting
            // 
            this.cbOrderPointsSubmitting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrderPointsSubmitting.FormattingEnabled = true;
            this.cbOrderPointsSubmitting.Items.AddRange(new object[] {
            "immediatelly",
            "onexecute"});
            this.cbOrderPointsSubmitting.Location = new System.Drawing.Point(217, 59);
            this.cbOrderPointsSubmitting.Name = "cbOrderPointsSubmitting";
            this.cbOrderPointsSubmitting.Size = new System.Drawing.Size(262, 21);
            this.cbOrderPointsSubmitting.TabIndex = 9;
            this.cbOrderPointsSubmitting.SelectedIndexChanged += new System.EventHandler(this.cbOrderPointsSubmitting_SelectedIndexChanged);
            // 
            // lblOrderPointsSubmitting
            // 
            this.lblOrderPointsSubmitting.AutoSize = true;
            this.lblOrderPointsSubmitting.Location = new System.Drawing.Point(38, 62);
            this.lblOrderPointsSubmitting.Name = "lblOrderPointsSubmitting";
            this.lblOrderPointsSubmitting.Size = new System.Drawing.Size(173, 13);
            this.lblOrderPointsSubmitting.TabIndex = 8;
            this.lblOrderPointsSubmitting.Text = "Získané body připisovat na v.účet:";
            // 
            // chkPointsGainForOrderEnabled
            // 
            this.chkPointsGainForOrderEnabled.AutoSize = true;
            this.chkPointsGainForOrderEnabled.Checked = true;
            this.chkPointsGainForOrderEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPointsGainForOrderEnabled.Location = new System.Drawing.Point(21, 24);
            this.chkPointsGainForOrderEnabled.Name = "chkPointsGainForOrderEnabled";
            this.chkPointsGainForOrderEnabled.Size = new System.Drawing.Size(222, 17);
            this.chkPointsGainForOrderEnabled.TabIndex = 7;
            this.chkPointsGainForOrderEnabled.Text = "Získávání bodů za objednávky povoleno";
            this.chkPointsGainForOrderEnabled.UseVisualStyleBackColor = true;
            this.chkPointsGainForOrderEnabled.CheckedChanged += new System.EventHandler(this.chkPointsGainForOrderEnabled_CheckedChanged);
            // 
            // gpPointsGainFromOrderPrice
            // 
            this.gpPointsGainFromOrderPrice.BackgroundImageEnabled = false;
            this.gpPointsGainFromOrderPrice.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPrice.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpPointsGainFromOrderPrice.Controls.Add(this.chkAlwaysRoundPointsToInt);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.cbCustomerCoefficientUsage);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.lblCustomerCoefficientUsage);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.cbOrderGainRoundType);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.lblForEach);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.ceAddXPoints);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.lbAddXPoints);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.lblFromOrderPrice);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.ceRateForGain);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.cbFromOrderPriceWithVat);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.chkCalculatePointsGainFromOrderPrice);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.gpPointsGainFromOrderPriceTitle);
            this.gpPointsGainFromOrderPrice.Controls.Add(this.pnlExample);
            this.gpPointsGainFromOrderPrice.DoubleBufferedEnabled = true;
            this.gpPointsGainFromOrderPrice.DrawBottomLine = true;
            this.gpPointsGainFromOrderPrice.DrawGradient = false;
            this.gpPointsGainFromOrderPrice.DrawLeftLine = true;
            this.gpPointsGainFromOrderPrice.DrawRightLine = true;
            this.gpPointsGainFromOrderPrice.DrawTopLine = false;
            this.gpPointsGainFromOrderPrice.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPrice.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPrice.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPrice.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPrice.GradientAngle = 90F;
            this.gpPointsGainFromOrderPrice.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpPointsGainFromOrderPrice.Image = null;
            this.gpPointsGainFromOrderPrice.ImageXPos = 4;
            this.gpPointsGainFromOrderPrice.ImageYPos = 3;
            this.gpPointsGainFromOrderPrice.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpPointsGainFromOrderPrice.Location = new System.Drawing.Point(41, 148);
            this.gpPointsGainFromOrderPrice.Margin = new System.Windows.Forms.Padding(0);
            this.gpPointsGainFromOrderPrice.Name = "gpPointsGainFromOrderPrice";
            this.gpPointsGainFromOrderPrice.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.gpPointsGainFromOrderPrice.Size = new System.Drawing.Size(582, 193);
            this.gpPointsGainFromOrderPrice.TabIndex = 6;
            this.gpPointsGainFromOrderPrice.Text = " ";
            this.gpPointsGainFromOrderPrice.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpPointsGainFromOrderPrice.ThemesEnabled = false;
            this.gpPointsGainFromOrderPrice.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // chkAlwaysRoundPointsToInt
            // 
            this.chkAlwaysRoundPointsToInt.AutoSize = true;
            this.chkAlwaysRoundPointsToInt.Location = new System.Drawing.Point(234, 121);
            this.chkAlwaysRoundPointsToInt.Name = "chkAlwaysRoundPointsToInt";
            this.chkAlwaysRoundPointsToInt.Size = new System.Drawing.Size(223, 17);
            this.chkAlwaysRoundPointsToInt.TabIndex = 45;
            this.chkAlwaysRoundPointsToInt.Text = "vypočítané body vždy zaokrouhlit na celé";
            this.chkAlwaysRoundPointsToInt.UseVisualStyleBackColor = true;
            this.chkAlwaysRoundPointsToInt.CheckedChanged += new System.EventHandler(this.ceAddXPoints_ValueChanged);
            // 
            // cbCustomerCoefficientUsage
            // 
            this.cbCustomerCoefficientUsage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCustomerCoefficientUsage.FormattingEnabled = true;
            this.cbCustomerCoefficientUsage.Items.AddRange(new object[] {
            "ONREQUIREDPRICE",
            "ONGAINEDPOINTS"});
            this.cbCustomerCoefficientUsage.Location = new System.Drawing.Point(233, 96);
            this.cbCustomerCoefficientUsage.Name = "cbCustomerCoefficientUsage";
            this.cbCustomerCoefficientUsage.Size = new System.Drawing.Size(316, 21);
            this.cbCustomerCoefficientUsage.TabIndex = 44;
            this.cbCustomerCoefficientUsage.SelectedIndexChanged += new System.EventHandler(this.ceAddXPoints_ValueChanged);
            // 
            // lblCustomerCoefficientUsage
            // 
            this.lblCustomerCoefficientUsage.AutoSize = true;
            this.lblCustomerCoefficientUsage.Location = new System.Drawing.Point(38, 100);
            this.lblCustomerCoefficientUsage.Name = "lblCustomerCoefficientUsage";
            this.lblCustomerCoefficientUsage.Size = new System.Drawing.Size(187, 13);
            this.lblCustomerCoefficientUsage.TabIndex = 43;
            this.lblCustomerCoefficientUsage.Text = "Použití korekčního koef. u zákazníka";
            // 
            // cbOrderGainRoundType
            // 
            this.cbOrderGainRoundType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrderGainRoundType.FormattingEnabled = true;
            this.cbOrderGainRoundType.Items.AddRange(new object[] {
            "floor",
            "ceiling"});
            this.cbOrderGainRoundType.Location = new System.Drawing.Point(213, 63);
            this.cbOrderGainRoundType.Name = "cbOrderGainRoundType";
            this.cbOrderGainRoundType.Size = new System.Drawing.Size(121, 21);
            this.cbOrderGainRoundType.TabIndex = 23;
            this.cbOrderGainRoundType.SelectedIndexChanged += new System.EventHandler(this.ceAddXPoints_ValueChanged);
            // 
            // lblForEach
            // 
            this.lblForEach.AutoSize = true;
            this.lblForEach.Location = new System.Drawing.Point(137, 67);
            this.lblForEach.Name = "lblForEach";
            this.lblForEach.Size = new System.Drawing.Size(61, 13);
            this.lblForEach.TabIndex = 22;
            this.lblForEach.Text = "za každých";
            // 
            // ceAddXPoints
            // 
            this.ceAddXPoints.AutoUpdateInterval = 500;
            this.ceAddXPoints.AutoUpdateValue = true;
            this.ceAddXPoints.CurrencyFormat = "{0} bod";
            this.ceAddXPoints.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceAddXPoints.IgnoreDecimalSeparator = false;
            this.ceAddXPoints.Location = new System.Drawing.Point(84, 64);
            this.ceAddXPoints.MaxLength = 20;
            this.ceAddXPoints.MinusValueEnabled = false;
            this.ceAddXPoints.Name = "ceAddXPoints";
            this.ceAddXPoints.NullString = "(nezadáno)";
            this.ceAddXPoints.NumberFormat = "#,##0.00";
            this.ceAddXPoints.Size = new System.Drawing.Size(47, 20);
            this.ceAddXPoints.TabIndex = 21;
            this.ceAddXPoints.Text = "1 bod";
            this.ceAddXPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceAddXPoints.TruncateNumberFormat = "#,##0.";
            this.ceAddXPoints.Value = 1D;
            this.ceAddXPoints.OnValueChanged += new System.EventHandler(this.ceAddXPoints_ValueChanged);
            this.ceAddXPoints.TextChanged += new System.EventHandler(this.ceAddXPoints_TextChanged);
            // 
            // lbAddXPoints
            // 
            this.lbAddXPoints.AutoSize = true;
            this.lbAddXPoints.Location = new System.Drawing.Point(35, 67);
            this.lbAddXPoints.Name = "lbAddXPoints";
            this.lbAddXPoints.Size = new System.Drawing.Size(43, 13);
            this.lbAddXPoints.TabIndex = 20;
            this.lbAddXPoints.Text = "Připsat ";
            // 
            // lblFromOrderPrice
            // 
            this.lblFromOrderPrice.AutoSize = true;
            this.lblFromOrderPrice.Location = new System.Drawing.Point(453, 67);
            this.lblFromOrderPrice.Name = "lblFromOrderPrice";
            this.lblFromOrderPrice.Size = new System.Drawing.Size(96, 13);
            this.lblFromOrderPrice.TabIndex = 19;
            this.lblFromOrderPrice.Text = "z ceny objednávky";
            // 
            // ceRateForGain
            // 
            this.ceRateForGain.AutoUpdateInterval = 500;
            this.ceRateForGain.AutoUpdateValue = true;
            this.ceRateForGain.CurrencyFormat = "{0} Kč";
            this.ceRateForGain.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceRateForGain.IgnoreDecimalSeparator = false;
            this.ceRateForGain.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceRateForGain.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceRateForGain.LabelSpacing = 8;
            this.ceRateForGain.LabelText = "";
            this.ceRateForGain.Location = new System.Drawing.Point(344, 64);
            this.ceRateForGain.MaxLength = 20;
            this.ceRateForGain.MinusValueEnabled = false;
            this.ceRateForGain.Name = "ceRateForGain";
            this.ceRateForGain.NullString = "(nezadáno)";
            this.ceRateForGain.NumberFormat = "#,##0.00";
            this.ceRateForGain.Size = new System.Drawing.Size(94, 20);
            this.ceRateForGain.TabIndex = 17;
            this.ceRateForGain.Text = "100 Kč";
            this.ceRateForGain.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceRateForGain.TruncateNumberFormat = "#,##0.";
            this.ceRateForGain.Value = 100D;
            this.ceRateForGain.OnValueChanged += new System.EventHandler(this.ceAddXPoints_ValueChanged);
            this.ceRateForGain.TextChanged += new System.EventHandler(this.ceRateForGain_TextChanged);
            // 
            // cbFromOrderPriceWithVat
            // 
            this.cbFromOrderPriceWithVat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFromOrderPriceWithVat.FormattingEnabled = true;
            this.cbFromOrderPriceWithVat.Items.AddRange(new object[] {
            "WithoutVAT",
            "WithVAT"});
            this.cbFromOrderPriceWithVat.Location = new System.Drawing.Point(253, 33);
            this.cbFromOrderPriceWithVat.Name = "cbFromOrderPriceWithVat";
            this.cbFromOrderPriceWithVat.Size = new System.Drawing.Size(121, 21);
            this.cbFromOrderPriceWithVat.TabIndex = 16;
            this.cbFromOrderPriceWithVat.SelectedIndexChanged += new System.EventHandler(this.ceAddXPoints_ValueChanged);
            // 
            // chkCalculatePointsGainFromOrderPrice
            // 
            this.chkCalculatePointsGainFromOrderPrice.AutoSize = true;
            this.chkCalculatePointsGainFromOrderPrice.Checked = true;
            this.chkCalculatePointsGainFromOrderPrice.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCalculatePointsGainFromOrderPrice.Enabled = false;
            this.chkCalculatePointsGainFromOrderPrice.Location = new System.Drawing.Point(17, 37);
            this.chkCalculatePointsGainFromOrderPrice.Name = "chkCalculatePointsGainFromOrderPrice";
            this.chkCalculatePointsGainFromOrderPrice.Size = new System.Drawing.Size(220, 17);
            this.chkCalculatePointsGainFromOrderPrice.TabIndex = 1;
            this.chkCalculatePointsGainFromOrderPrice.Text = "Počítat získané body z ceny objednávky";
            this.chkCalculatePointsGainFromOrderPrice.UseVisualStyleBackColor = true;
            // 
            // gpPointsGainFromOrderPriceTitle
            // 
            this.gpPointsGainFromOrderPriceTitle.BackgroundImageEnabled = false;
            this.gpPointsGainFromOrderPriceTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.gpPointsGainFromOrderPriceTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPriceTitle.Controls.Add(this.helpPointsGainFromOrderPrice);
            this.gpPointsGainFromOrderPriceTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpPointsGainFromOrderPriceTitle.DoubleBufferedEnabled = true;
            this.gpPointsGainFromOrderPriceTitle.DrawBottomLine = true;
            this.gpPointsGainFromOrderPriceTitle.DrawGradient = true;
            this.gpPointsGainFromOrderPriceTitle.DrawLeftLine = true;
            this.gpPointsGainFromOrderPriceTitle.DrawRightLine = false;
            this.gpPointsGainFromOrderPriceTitle.DrawTopLine = false;
            this.gpPointsGainFromOrderPriceTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpPointsGainFromOrderPriceTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPriceTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.gpPointsGainFromOrderPriceTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.gpPointsGainFromOrderPriceTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.gpPointsGainFromOrderPriceTitle.GradientAngle = 0F;
            this.gpPointsGainFromOrderPriceTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpPointsGainFromOrderPriceTitle.Image = null;
            this.gpPointsGainFromOrderPriceTitle.ImageXPos = 1;
            this.gpPointsGainFromOrderPriceTitle.ImageYPos = 0;
            this.gpPointsGainFromOrderPriceTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.gpPointsGainFromOrderPriceTitle.Location = new System.Drawing.Point(0, 1);
            this.gpPointsGainFromOrderPriceTitle.Margin = new System.Windows.Forms.Padding(1);
            this.gpPointsGainFromOrderPriceTitle.Name = "gpPointsGainFromOrderPriceTitle";
            this.gpPointsGainFromOrderPriceTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.gpPointsGainFromOrderPriceTitle.Size = new System.Drawing.Size(582, 16);
            this.gpPointsGainFromOrderPriceTitle.TabIndex = 15;
            this.gpPointsGainFromOrderPriceTitle.Text = "Výpočet bodů z ceny objednávky";
            this.gpPointsGainFromOrderPriceTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.gpPointsGainFromOrderPriceTitle.ThemesEnabled = false;
            this.gpPointsGainFromOrderPriceTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // helpPointsGainFromOrderPrice
            // 
            this.helpPointsGainFromOrderPrice.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpPointsGainFromOrderPrice.Image = ((System.Drawing.Image)(resources.GetObject("helpPointsGainFromOrderPrice.Image")));
            this.helpPointsGainFromOrderPrice.Location = new System.Drawing.Point(567, 1);
            this.helpPointsGainFromOrderPrice.Margin = new System.Windows.Forms.Padding(0);
            this.helpPointsGainFromOrderPrice.Name = "helpPointsGainFromOrderPrice";
            this.helpPointsGainFromOrderPrice.Size = new System.Drawing.Size(14, 14);
            this.helpPointsGainFromOrderPrice.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.helpPointsGainFromOrderPrice.TabIndex = 13;
            this.helpPointsGainFromOrderPrice.TabStop = false;
            this.helpPointsGainFromOrderPrice.MouseLeave += new System.EventHandler(this.helpPointsGainFromOrderPrice_MouseLeave);
            this.helpPointsGainFromOrderPrice.MouseHover += new System.EventHandler(this.helpPointsGainFromOrderPrice_MouseHover);
            // 
            // pnlExample
            // 
            this.pnlExample.BackColor = System.Drawing.SystemColors.ControlLight;
            this.pnlExample.BackgroundImageEnabled = false;
            this.pnlExample.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.pnlExample.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.pnlExample.Controls.Add(this.lblExampleWithCorrCoeff2);
            this.pnlExample.Controls.Add(this.ceGainExamplePoints2);
            this.pnlExample.Controls.Add(this.numCoef);
            this.pnlExample.Controls.Add(this.lblExampleWithCorrCoef);
            this.pnlExample.Controls.Add(this.lblExample);
            this.pnlExample.Controls.Add(this.lblExample1);
            this.pnlExample.Controls.Add(this.lblExample2);
            this.pnlExample.Controls.Add(this.lblExample3);
            this.pnlExample.Controls.Add(this.ceExamplePrice);
            this.pnlExample.Controls.Add(this.ceGainExamplePoints1);
            this.pnlExample.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlExample.DoubleBufferedEnabled = true;
            this.pnlExample.DrawBottomLine = true;
            this.pnlExample.DrawGradient = true;
            this.pnlExample.DrawLeftLine = true;
            this.pnlExample.DrawRightLine = false;
            this.pnlExample.DrawTopLine = false;
            this.pnlExample.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pnlExample.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.pnlExample.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.pnlExample.FrameRightColor = System.Drawing.Color.Gray;
            this.pnlExample.FrameTopColor = System.Drawing.Color.Gray;
            this.pnlExample.GradientAngle = 0F;
            this.pnlExample.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.pnlExample.Image = null;
            this.pnlExample.ImageXPos = 1;
            this.pnlExample.ImageYPos = 0;
            this.pnlExample.InnerMargin = new System.Windows.Forms.Padding(0);
            this.pnlExample.Location = new System.Drawing.Point(0, 142);
            this.pnlExample.Margin = new System.Windows.Forms.Padding(1);
            this.pnlExample.Name = "pnlExample";
            this.pnlExample.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.pnlExample.Size = new System.Drawing.Size(582, 51);
            this.pnlExample.TabIndex = 42;
            this.pnlExample.Text = " ";
            this.pnlExample.TextMargin = new System.Windows.Forms.Padding(0);
            this.pnlExample.ThemesEnabled = false;
            this.pnlExample.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblExampleWithCorrCoeff2
            // 
            this.lblExampleWithCorrCoeff2.AutoSize = true;
            this.lblExampleWithCorrCoeff2.Location = new System.Drawing.Point(418, 31);
            this.lblExampleWithCorrCoeff2.Name = "lblExampleWithCorrCoeff2";
            this.lblExampleWithCorrCoeff2.Size = new System.Drawing.Size(62, 13);
            this.lblExampleWithCorrCoeff2.TabIndex = 38;
            this.lblExampleWithCorrCoeff2.Text = "to změní na";
            // 
            // ceGainExamplePoints2
            // 
            this.ceGainExamplePoints2.AutoUpdateInterval = 1500;
            this.ceGainExamplePoints2.AutoUpdateValue = false;
            this.ceGainExamplePoints2.CurrencyFormat = "{0} bodů";
            this.ceGainExamplePoints2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceGainExamplePoints2.IgnoreDecimalSeparator = false;
            this.ceGainExamplePoints2.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceGainExamplePoints2.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceGainExamplePoints2.LabelSpacing = 8;
            this.ceGainExamplePoints2.LabelText = "";
            this.ceGainExamplePoints2.Location = new System.Drawing.Point(493, 28);
            this.ceGainExamplePoints2.MaxLength = 20;
            this.ceGainExamplePoints2.MinusValueEnabled = false;
            this.ceGainExamplePoints2.Name = "ceGainExamplePoints2";
            this.ceGainExamplePoints2.NullString = "(nezadáno)";
            this.ceGainExamplePoints2.NumberFormat = "#,##0.00";
            this.ceGainExamplePoints2.ReadOnly = true;
            this.ceGainExamplePoints2.Size = new System.Drawing.Size(76, 21);
            this.ceGainExamplePoints2.TabIndex = 39;
            this.ceGainExamplePoints2.Text = "1525 bodů";
            this.ceGainExamplePoints2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceGainExamplePoints2.TruncateNumberFormat = "#,##0.";
            this.ceGainExamplePoints2.Value = 1525D;
            // 
            // numCoef
            // 
            this.numCoef.DecimalPlaces = 2;
            this.numCoef.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numCoef.Location = new System.Drawing.Point(348, 28);
            this.numCoef.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numCoef.Name = "numCoef";
            this.numCoef.Size = new System.Drawing.Size(58, 21);
            this.numCoef.TabIndex = 36;
            this.numCoef.Value = new decimal(new int[] {
            20,
            0,
            0,
            65536});
            this.numCoef.ValueChanged += new System.EventHandler(this.numCoef_ValueChanged);
            // 
            // lblExampleWithCorrCoef
            // 
            this.lblExampleWithCorrCoef.AutoSize = true;
            this.lblExampleWithCorrCoef.Location = new System.Drawing.Point(234, 31);
            this.lblExampleWithCorrCoef.Name = "lblExampleWithCorrCoef";
            this.lblExampleWithCorrCoef.Size = new System.Drawing.Size(95, 13);
            this.lblExampleWithCorrCoef.TabIndex = 35;
            this.lblExampleWithCorrCoef.Text = "korekční koeficient";
            // 
            // lblExample
            // 
            this.lblExample.AutoSize = true;
            this.lblExample.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblExample.Location = new System.Drawing.Point(12, 10);
            this.lblExample.Name = "lblExample";
            this.lblExample.Size = new System.Drawing.Size(49, 13);
            this.lblExample.TabIndex = 34;
            this.lblExample.Text = "Příklad:";
            // 
            // lblExample1
            // 
            this.lblExample1.AutoSize = true;
            this.lblExample1.BackColor = System.Drawing.SystemColors.Control;
            this.lblExample1.Location = new System.Drawing.Point(73, 11);
            this.lblExample1.Name = "lblExample1";
            this.lblExample1.Size = new System.Drawing.Size(124, 13);
            this.lblExample1.TabIndex = 26;
            this.lblExample1.Text = "Bude-li cena objednávky";
            // 
            // lblExample2
            // 
            this.lblExample2.AutoSize = true;
            this.lblExample2.Location = new System.Drawing.Point(286, 11);
            this.lblExample2.Name = "lblExample2";
            this.lblExample2.Size = new System.Drawing.Size(51, 13);
            this.lblExample2.TabIndex = 29;
            this.lblExample2.Text = "bez DPH,";
            // 
            // lblExample3
            // 
            this.lblExample3.AutoSize = true;
            this.lblExample3.Location = new System.Drawing.Point(353, 11);
            this.lblExample3.Name = "lblExample3";
            this.lblExample3.Size = new System.Drawing.Size(132, 13);
            this.lblExample3.TabIndex = 30;
            this.lblExample3.Text = "bude zákazníkovi připsáno";
            // 
            // ceExamplePrice
            // 
            this.ceExamplePrice.AutoUpdateInterval = 500;
            this.ceExamplePrice.AutoUpdateValue = true;
            this.ceExamplePrice.CurrencyFormat = "{0} Kč";
            this.ceExamplePrice.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceExamplePrice.IgnoreDecimalSeparator = false;
            this.ceExamplePrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceExamplePrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceExamplePrice.LabelSpacing = 8;
            this.ceExamplePrice.LabelText = "";
            this.ceExamplePrice.Location = new System.Drawing.Point(203, 8);
            this.ceExamplePrice.MaxLength = 20;
            this.ceExamplePrice.MinusValueEnabled = false;
            this.ceExamplePrice.Name = "ceExamplePrice";
            this.ceExamplePrice.NullString = "(nezadáno)";
            this.ceExamplePrice.NumberFormat = "#,##0.00";
            this.ceExamplePrice.Size = new System.Drawing.Size(76, 21);
            this.ceExamplePrice.TabIndex = 28;
            this.ceExamplePrice.Text = "1525 Kč";
            this.ceExamplePrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceExamplePrice.TruncateNumberFormat = "#,##0.";
            this.ceExamplePrice.Value = 1525D;
            this.ceExamplePrice.OnValueChanged += new System.EventHandler(this.ceExamplePrice_OnValueChanged);
            // 
            // ceGainExamplePoints1
            // 
            this.ceGainExamplePoints1.AutoUpdateInterval = 1500;
            this.ceGainExamplePoints1.AutoUpdateValue = false;
            this.ceGainExamplePoints1.CurrencyFormat = "{0} bodů";
            this.ceGainExamplePoints1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceGainExamplePoints1.IgnoreDecimalSeparator = false;
            this.ceGainExamplePoints1.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceGainExamplePoints1.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceGainExamplePoints1.LabelSpacing = 8;
            this.ceGainExamplePoints1.LabelText = "";
            this.ceGainExamplePoints1.Location = new System.Drawing.Point(493, 8);
            this.ceGainExamplePoints1.MaxLength = 20;
            this.ceGainExamplePoints1.MinusValueEnabled = false;
            this.ceGainExamplePoints1.Name = "ceGainExamplePoints1";
            this.ceGainExamplePoints1.NullString = "(nezadáno)";
            this.ceGainExamplePoints1.NumberFormat = "#,##0.00";
            this.ceGainExamplePoints1.ReadOnly = true;
            this.ceGainExamplePoints1.Size = new System.Drawing.Size(76, 21);
            this.ceGainExamplePoints1.TabIndex = 32;
            this.ceGainExamplePoints1.Text = "1525 bodů";
            this.ceGainExamplePoints1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceGainExamplePoints1.TruncateNumberFormat = "#,##0.";
            this.ceGainExamplePoints1.Value = 1525D;
            this.ceGainExamplePoints1.TextChanged += new System.EventHandler(this.ceExamplePoints_TextChanged);
            // 
            // tpPointsUsing
            // 
            this.tpPointsUsing.AutoScroll = true;
            this.tpPointsUsing.Controls.Add(this.chkSaleForbiddenEnabled);
            this.tpPointsUsing.Controls.Add(this.chkShowHiddenCatalogueItems);
            this.tpPointsUsing.Controls.Add(this.panelRangeDetail);
            this.tpPointsUsing.Controls.Add(this.lblItemsRangeExplanation);
            this.tpPointsUsing.Controls.Add(this.chbBuyingOnlyItemsWithPriceInPoints);
            this.tpPointsUsing.Controls.Add(this.cbBuyingItemsRange);
            this.tpPointsUsing.Controls.Add(this.lblBuyingItemsRange);
            this.tpPointsUsing.Controls.Add(this.chbBuyItemsForPointsEnabled);
            this.tpPointsUsing.Controls.Add(this.panelBuyingPriceCalculation);
            this.tpPointsUsing.Location = new System.Drawing.Point(4, 22);
            this.tpPointsUsing.Name = "tpPointsUsing";
            this.tpPointsUsing.Padding = new System.Windows.Forms.Padding(3);
            this.tpPointsUsing.Size = new System.Drawing.Size(684, 390);
            this.tpPointsUsing.TabIndex = 1;
            this.tpPointsUsing.Text = "Utrácení bodů";
            this.tpPointsUsing.UseVisualStyleBackColor = true;
            this.tpPointsUsing.Click += new System.EventHandler(this.tpPointsUsing_Click);
            // 
            // chkSaleForbiddenEnabled
            // 
            this.chkSaleForbiddenEnabled.AutoSize = true;
            this.chkSaleForbiddenEnabled.Location = new System.Drawing.Point(41, 337);
            this.chkSaleForbiddenEnabled.Name = "chkSaleForbiddenEnabled";
            this.chkSaleForbiddenEnabled.Size = new System.Drawing.Size(218, 17);
            this.chkSaleForbiddenEnabled.TabIndex = 15;
            this.chkSaleForbiddenEnabled.Text = "I výrobky s příznakem \"Zakázán prodej\"";
            this.chkSaleForbiddenEnabled.UseVisualStyleBackColor = true;
            this.chkSaleForbiddenEnabled.CheckedChanged += new System.EventHandler(this.chkSaleForbiddenEnabled_CheckedChanged);
            // 
            // chkShowHiddenCatalogueItems
            // 
            this.chkShowHiddenCatalogueItems.AutoSize = true;
            this.chkShowHiddenCatalogueItems.Location = new System.Drawing.Point(41, 360);
            this.chkShowHiddenCatalogueItems.Name = "chkShowHiddenCatalogueItems";
            this.chkShowHiddenCatalogueItems.Size = new System.Drawing.Size(247, 17);
            this.chkShowHiddenCatalogueItems.TabIndex = 15;
            this.chkShowHiddenCatalogueItems.Text = "V katalogu za body zobrazovat i skryté položky";
            this.chkShowHiddenCatalogueItems.UseVisualStyleBackColor = true;
            this.chkShowHiddenCatalogueItems.CheckedChanged += new System.EventHandler(this.chkShowHiddenCatalogueItems_CheckedChanged);
            // 
            // panelRangeDetail
            // 
            this.panelRangeDetail.Controls.Add(this.btnUnselectLevel);
            this.panelRangeDetail.Controls.Add(this.avleNewLevelParentLevel);
            this.panelRangeDetail.Controls.Add(this.btnSelectLevel);
            this.panelRangeDetail.Location = new System.Drawing.Point(59, 79);
            this.panelRangeDetail.Name = "panelRangeDetail";
            this.panelRangeDetail.Size = new System.Drawing.Size(581, 54);
            this.panelRangeDetail.TabIndex = 12;
            // 
            // btnUnselectLevel
            // 
            this.btnUnselectLevel.Enabled = false;
            this.btnUnselectLevel.Location = new System.Drawing.Point(485, 16);
            this.btnUnselectLevel.Name = "btnUnselectLevel";
            this.btnUnselectLevel.Size = new System.Drawing.Size(20, 23);
            this.btnUnselectLevel.TabIndex = 54;
            this.btnUnselectLevel.Text = "×";
            this.btnUnselectLevel.UseVisualStyleBackColor = true;
            this.btnUnselectLevel.Click += new System.EventHandler(this.btnUnselectLevel_Click);
            // 
            // avleNewLevelParentLevel
            // 
            this.avleNewLevelParentLevel.AcceptsReturn = true;
            this.avleNewLevelParentLevel.AcceptsTab = true;
            this.avleNewLevelParentLevel.EmptyText = "";
            this.avleNewLevelParentLevel.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avleNewLevelParentLevel.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.avleNewLevelParentLevel.LabelSpacing = 8;
            this.avleNewLevelParentLevel.LabelText = "kategorie";
            this.avleNewLevelParentLevel.Location = new System.Drawing.Point(180, 18);
            this.avleNewLevelParentLevel.Name = "avleNewLevelParentLevel";
            this.avleNewLevelParentLevel.ReadOnly = true;
            this.avleNewLevelParentLevel.Size = new System.Drawing.Size(299, 20);
            this.avleNewLevelParentLevel.TabIndex = 53;
            this.avleNewLevelParentLevel.TextChanged += new System.EventHandler(this.avleNewLevelParentLevel_TextChanged);
            // 
            // btnSelectLevel
            // 
            this.btnSelectLevel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnSelectLevel.Image = global::Quaretix.InShop.Designer.Modules.Loyalty.Properties.Resources.folder;
            this.btnSelectLevel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSelectLevel.Location = new System.Drawing.Point(517, 18);
            this.btnSelectLevel.Name = "btnSelectLevel";
            this.btnSelectLevel.Size = new System.Drawing.Size(43, 21);
            this.btnSelectLevel.TabIndex = 52;
            this.btnSelectLevel.Text = "…";
            this.btnSelectLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSelectLevel.UseVisualStyleBackColor = true;
            this.btnSelectLevel.Click += new System.EventHandler(this.btnSelectLevel_Click);
            // 
            // lblItemsRangeExplanation
            // 
            this.lblItemsRangeExplanation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblItemsRangeExplanation.Location = new System.Drawing.Point(70, 90);
            this.lblItemsRangeExplanation.Name = "lblItemsRangeExplanation";
            this.lblItemsRangeExplanation.Size = new System.Drawing.Size(528, 48);
            this.lblItemsRangeExplanation.TabIndex = 14;
            this.lblItemsRangeExplanation.Text = "Za body bude možné získat všechny produkty kromě těch, u nichž to na kartě produk" +
    "tu zakážete.";
            // 
            // chbBuyingOnlyItemsWithPriceInPoints
            // 
            this.chbBuyingOnlyItemsWithPriceInPoints.AutoSize = true;
            this.chbBuyingOnlyItemsWithPriceInPoints.Checked = true;
            this.chbBuyingOnlyItemsWithPriceInPoints.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbBuyingOnlyItemsWithPriceInPoints.Location = new System.Drawing.Point(41, 141);
            this.chbBuyingOnlyItemsWithPriceInPoints.Name = "chbBuyingOnlyItemsWithPriceInPoints";
            this.chbBuyingOnlyItemsWithPriceInPoints.Size = new System.Drawing.Size(259, 17);
            this.chbBuyingOnlyItemsWithPriceInPoints.TabIndex = 13;
            this.chbBuyingOnlyItemsWithPriceInPoints.Text = "Jen produkty, které mají zadanou cenu v bodech";
            this.chbBuyingOnlyItemsWithPriceInPoints.UseVisualStyleBackColor = true;
            this.chbBuyingOnlyItemsWithPriceInPoints.CheckedChanged += new System.EventHandler(this.chbBuyingOnlyItemsWithPriceInPoints_CheckedChanged);
            // 
            // cbBuyingItemsRange
            // 
            this.cbBuyingItemsRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbBuyingItemsRange.FormattingEnabled = true;
            this.cbBuyingItemsRange.Items.AddRange(new object[] {
            "AllItems",
            "OnlyMarkedItems",
            "InSelectedDepartment"});
            this.cbBuyingItemsRange.Location = new System.Drawing.Point(274, 54);
            this.cbBuyingItemsRange.Name = "cbBuyingItemsRange";
            this.cbBuyingItemsRange.Size = new System.Drawing.Size(230, 21);
            this.cbBuyingItemsRange.TabIndex = 11;
            this.cbBuyingItemsRange.SelectedIndexChanged += new System.EventHandler(this.cbBuyingItemsRange_SelectedIndexChanged);
            // 
            // lblBuyingItemsRange
            // 
            this.lblBuyingItemsRange.AutoSize = true;
            this.lblBuyingItemsRange.Location = new System.Drawing.Point(38, 57);
            this.lblBuyingItemsRange.Name = "lblBuyingItemsRange";
            this.lblBuyingItemsRange.Size = new System.Drawing.Size(204, 13);
            this.lblBuyingItemsRange.TabIndex = 10;
            this.lblBuyingItemsRange.Text = "Určete, které produkty lze za body získat:";
            // 
            // chbBuyItemsForPointsEnabled
            // 
            this.chbBuyItemsForPointsEnabled.AutoSize = true;
            this.chbBuyItemsForPointsEnabled.Checked = true;
            this.chbBuyItemsForPointsEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbBuyItemsForPointsEnabled.Location = new System.Drawing.Point(21, 24);
            this.chbBuyItemsForPointsEnabled.Name = "chbBuyItemsForPointsEnabled";
            this.chbBuyItemsForPointsEnabled.Size = new System.Drawing.Size(244, 17);
            this.chbBuyItemsForPointsEnabled.TabIndex = 8;
            this.chbBuyItemsForPointsEnabled.Text = "Přidávat do košíku výrobky za body povoleno";
            this.chbBuyItemsForPointsEnabled.UseVisualStyleBackColor = true;
            this.chbBuyItemsForPointsEnabled.CheckedChanged += new System.EventHandler(this.chbBuyItemsForPointsEnabled_CheckedChanged);
            // 
            // panelBuyingPriceCalculation
            // 
            this.panelBuyingPriceCalculation.BackgroundImageEnabled = false;
            this.panelBuyingPriceCalculation.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculation.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.panelBuyingPriceCalculation.Controls.Add(this.ceBuyingMinPriceInPoints);
            this.panelBuyingPriceCalculation.Controls.Add(this.cbPriceInPointsCalculateFrom);
            this.panelBuyingPriceCalculation.Controls.Add(this.label8);
            this.panelBuyingPriceCalculation.Controls.Add(this.ceBuyingExampleProductPrice);
            this.panelBuyingPriceCalculation.Controls.Add(this.ceBuyingExamplePriceInPoints);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblBuyingExample4);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblBuyingExample3);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblBuyingExample2);
            this.panelBuyingPriceCalculation.Controls.Add(this.cbRoundTypeForBuying);
            this.panelBuyingPriceCalculation.Controls.Add(this.label5);
            this.panelBuyingPriceCalculation.Controls.Add(this.cePriceInPointsMultiple);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblPriceInPointsAdd);
            this.panelBuyingPriceCalculation.Controls.Add(this.label7);
            this.panelBuyingPriceCalculation.Controls.Add(this.ceRateForBuying);
            this.panelBuyingPriceCalculation.Controls.Add(this.cbProductPriceWithVat);
            this.panelBuyingPriceCalculation.Controls.Add(this.panelBuyingPriceCalculationTitle);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblBuyingMinPriceInPoints);
            this.panelBuyingPriceCalculation.Controls.Add(this.lblBuyingExample1);
            this.panelBuyingPriceCalculation.DoubleBufferedEnabled = true;
            this.panelBuyingPriceCalculation.DrawBottomLine = true;
            this.panelBuyingPriceCalculation.DrawGradient = false;
            this.panelBuyingPriceCalculation.DrawLeftLine = true;
            this.panelBuyingPriceCalculation.DrawRightLine = true;
            this.panelBuyingPriceCalculation.DrawTopLine = false;
            this.panelBuyingPriceCalculation.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculation.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculation.FrameRightColor = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculation.FrameTopColor = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculation.GradientAngle = 90F;
            this.panelBuyingPriceCalculation.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.panelBuyingPriceCalculation.Image = null;
            this.panelBuyingPriceCalculation.ImageXPos = 4;
            this.panelBuyingPriceCalculation.ImageYPos = 3;
            this.panelBuyingPriceCalculation.InnerMargin = new System.Windows.Forms.Padding(0);
            this.panelBuyingPriceCalculation.Location = new System.Drawing.Point(41, 175);
            this.panelBuyingPriceCalculation.Margin = new System.Windows.Forms.Padding(0);
            this.panelBuyingPriceCalculation.Name = "panelBuyingPriceCalculation";
            this.panelBuyingPriceCalculation.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.panelBuyingPriceCalculation.Size = new System.Drawing.Size(596, 147);
            this.panelBuyingPriceCalculation.TabIndex = 9;
            this.panelBuyingPriceCalculation.Text = " ";
            this.panelBuyingPriceCalculation.TextMargin = new System.Windows.Forms.Padding(0);
            this.panelBuyingPriceCalculation.ThemesEnabled = false;
            this.panelBuyingPriceCalculation.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ceBuyingMinPriceInPoints
            // 
            this.ceBuyingMinPriceInPoints.AutoUpdateInterval = 500;
            this.ceBuyingMinPriceInPoints.AutoUpdateValue = true;
            this.ceBuyingMinPriceInPoints.CurrencyFormat = "{0} bodů";
            this.ceBuyingMinPriceInPoints.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceBuyingMinPriceInPoints.IgnoreDecimalSeparator = false;
            this.ceBuyingMinPriceInPoints.Location = new System.Drawing.Point(158, 94);
            this.ceBuyingMinPriceInPoints.MaxLength = 20;
            this.ceBuyingMinPriceInPoints.MinusValueEnabled = false;
            this.ceBuyingMinPriceInPoints.Name = "ceBuyingMinPriceInPoints";
            this.ceBuyingMinPriceInPoints.NullString = "(nezadáno)";
            this.ceBuyingMinPriceInPoints.NumberFormat = "#,##0.00";
            this.ceBuyingMinPriceInPoints.Size = new System.Drawing.Size(75, 20);
            this.ceBuyingMinPriceInPoints.TabIndex = 37;
            this.ceBuyingMinPriceInPoints.Text = "10 bodů";
            this.ceBuyingMinPriceInPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceBuyingMinPriceInPoints.TruncateNumberFormat = "#,##0.";
            this.ceBuyingMinPriceInPoints.Value = 10D;
            this.ceBuyingMinPriceInPoints.OnValueChanged += new System.EventHandler(this.cbPriceInPointsCalculateFrom_SelectedIndexChanged);
            this.ceBuyingMinPriceInPoints.TextChanged += new System.EventHandler(this.ceBuyingMinPriceInPoints_TextChanged);
            // 
            // cbPriceInPointsCalculateFrom
            // 
            this.cbPriceInPointsCalculateFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPriceInPointsCalculateFrom.FormattingEnabled = true;
            this.cbPriceInPointsCalculateFrom.Items.AddRange(new object[] {
            "CataloguePrice",
            "CustomerPrice"});
            this.cbPriceInPointsCalculateFrom.Location = new System.Drawing.Point(154, 33);
            this.cbPriceInPointsCalculateFrom.Name = "cbPriceInPointsCalculateFrom";
            this.cbPriceInPointsCalculateFrom.Size = new System.Drawing.Size(198, 21);
            this.cbPriceInPointsCalculateFrom.TabIndex = 36;
            this.cbPriceInPointsCalculateFrom.SelectedIndexChanged += new System.EventHandler(this.cbPriceInPointsCalculateFrom_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(18, 36);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(128, 13);
            this.label8.TabIndex = 35;
            this.label8.Text = "Cenu v bodech počítat z ";
            // 
            // ceBuyingExampleProductPrice
            // 
            this.ceBuyingExampleProductPrice.AutoUpdateInterval = 700;
            this.ceBuyingExampleProductPrice.AutoUpdateValue = true;
            this.ceBuyingExampleProductPrice.CurrencyFormat = "{0} Kč";
            this.ceBuyingExampleProductPrice.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceBuyingExampleProductPrice.IgnoreDecimalSeparator = false;
            this.ceBuyingExampleProductPrice.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceBuyingExampleProductPrice.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceBuyingExampleProductPrice.LabelSpacing = 8;
            this.ceBuyingExampleProductPrice.LabelText = "";
            this.ceBuyingExampleProductPrice.Location = new System.Drawing.Point(246, 125);
            this.ceBuyingExampleProductPrice.MaxLength = 20;
            this.ceBuyingExampleProductPrice.MinusValueEnabled = false;
            this.ceBuyingExampleProductPrice.Name = "ceBuyingExampleProductPrice";
            this.ceBuyingExampleProductPrice.NullString = "(nezadáno)";
            this.ceBuyingExampleProductPrice.NumberFormat = "#,##0.00";
            this.ceBuyingExampleProductPrice.Size = new System.Drawing.Size(59, 20);
            this.ceBuyingExampleProductPrice.TabIndex = 28;
            this.ceBuyingExampleProductPrice.Text = "1525 Kč";
            this.ceBuyingExampleProductPrice.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceBuyingExampleProductPrice.TruncateNumberFormat = "#,##0.";
            this.ceBuyingExampleProductPrice.Value = 1525D;
            this.ceBuyingExampleProductPrice.TextChanged += new System.EventHandler(this.ceBuyingExampleProductPrice_TextChanged);
            // 
            // ceBuyingExamplePriceInPoints
            // 
            this.ceBuyingExamplePriceInPoints.AutoUpdateInterval = 1500;
            this.ceBuyingExamplePriceInPoints.AutoUpdateValue = false;
            this.ceBuyingExamplePriceInPoints.CurrencyFormat = "{0} bodů";
            this.ceBuyingExamplePriceInPoints.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceBuyingExamplePriceInPoints.IgnoreDecimalSeparator = false;
            this.ceBuyingExamplePriceInPoints.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceBuyingExamplePriceInPoints.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceBuyingExamplePriceInPoints.LabelSpacing = 8;
            this.ceBuyingExamplePriceInPoints.LabelText = "";
            this.ceBuyingExamplePriceInPoints.Location = new System.Drawing.Point(502, 125);
            this.ceBuyingExamplePriceInPoints.MaxLength = 20;
            this.ceBuyingExamplePriceInPoints.MinusValueEnabled = false;
            this.ceBuyingExamplePriceInPoints.Name = "ceBuyingExamplePriceInPoints";
            this.ceBuyingExamplePriceInPoints.NullString = "(nezadáno)";
            this.ceBuyingExamplePriceInPoints.NumberFormat = "#,##0.00";
            this.ceBuyingExamplePriceInPoints.ReadOnly = true;
            this.ceBuyingExamplePriceInPoints.Size = new System.Drawing.Size(74, 20);
            this.ceBuyingExamplePriceInPoints.TabIndex = 32;
            this.ceBuyingExamplePriceInPoints.Text = "1525 bodů";
            this.ceBuyingExamplePriceInPoints.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceBuyingExamplePriceInPoints.TruncateNumberFormat = "#,##0.";
            this.ceBuyingExamplePriceInPoints.Value = 1525D;
            this.ceBuyingExamplePriceInPoints.TextChanged += new System.EventHandler(this.ceBuyingExamplePriceInPoints_TextChanged);
            // 
            // lblBuyingExample4
            // 
            this.lblBuyingExample4.AutoSize = true;
            this.lblBuyingExample4.Location = new System.Drawing.Point(372, 128);
            this.lblBuyingExample4.Name = "lblBuyingExample4";
            this.lblBuyingExample4.Size = new System.Drawing.Size(124, 13);
            this.lblBuyingExample4.TabIndex = 30;
            this.lblBuyingExample4.Text = "bude jej možné získat za";
            // 
            // lblBuyingExample3
            // 
            this.lblBuyingExample3.AutoSize = true;
            this.lblBuyingExample3.Location = new System.Drawing.Point(307, 128);
            this.lblBuyingExample3.Name = "lblBuyingExample3";
            this.lblBuyingExample3.Size = new System.Drawing.Size(69, 13);
            this.lblBuyingExample3.TabIndex = 29;
            this.lblBuyingExample3.Text = "včetně DPH,";
            // 
            // lblBuyingExample2
            // 
            this.lblBuyingExample2.AutoSize = true;
            this.lblBuyingExample2.BackColor = System.Drawing.SystemColors.Control;
            this.lblBuyingExample2.Location = new System.Drawing.Point(68, 128);
            this.lblBuyingExample2.Name = "lblBuyingExample2";
            this.lblBuyingExample2.Size = new System.Drawing.Size(170, 13);
            this.lblBuyingExample2.TabIndex = 26;
            this.lblBuyingExample2.Text = "Bude-li cena produktu před slevou";
            // 
            // cbRoundTypeForBuying
            // 
            this.cbRoundTypeForBuying.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRoundTypeForBuying.FormattingEnabled = true;
            this.cbRoundTypeForBuying.Items.AddRange(new object[] {
            "floor",
            "ceiling"});
            this.cbRoundTypeForBuying.Location = new System.Drawing.Point(231, 63);
            this.cbRoundTypeForBuying.Name = "cbRoundTypeForBuying";
            this.cbRoundTypeForBuying.Size = new System.Drawing.Size(121, 21);
            this.cbRoundTypeForBuying.TabIndex = 23;
            this.cbRoundTypeForBuying.SelectedIndexChanged += new System.EventHandler(this.cbPriceInPointsCalculateFrom_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(155, 67);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 13);
            this.label5.TabIndex = 22;
            this.label5.Text = "za každých";
            // 
            // cePriceInPointsMultiple
            // 
            this.cePriceInPointsMultiple.AutoUpdateInterval = 500;
            this.cePriceInPointsMultiple.AutoUpdateValue = true;
            this.cePriceInPointsMultiple.CurrencyFormat = "{0} bodů";
            this.cePriceInPointsMultiple.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cePriceInPointsMultiple.IgnoreDecimalSeparator = false;
            this.cePriceInPointsMultiple.Location = new System.Drawing.Point(75, 64);
            this.cePriceInPointsMultiple.MaxLength = 20;
            this.cePriceInPointsMultiple.MinusValueEnabled = false;
            this.cePriceInPointsMultiple.Name = "cePriceInPointsMultiple";
            this.cePriceInPointsMultiple.NullString = "(nezadáno)";
            this.cePriceInPointsMultiple.NumberFormat = "#,##0.00";
            this.cePriceInPointsMultiple.Size = new System.Drawing.Size(75, 20);
            this.cePriceInPointsMultiple.TabIndex = 21;
            this.cePriceInPointsMultiple.Text = "10 bodů";
            this.cePriceInPointsMultiple.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.cePriceInPointsMultiple.TruncateNumberFormat = "#,##0.";
            this.cePriceInPointsMultiple.Value = 10D;
            this.cePriceInPointsMultiple.OnValueChanged += new System.EventHandler(this.cbPriceInPointsCalculateFrom_SelectedIndexChanged);
            this.cePriceInPointsMultiple.TextChanged += new System.EventHandler(this.cePriceInPointsMultiple_TextChanged);
            // 
            // lblPriceInPointsAdd
            // 
            this.lblPriceInPointsAdd.AutoSize = true;
            this.lblPriceInPointsAdd.Location = new System.Drawing.Point(17, 67);
            this.lblPriceInPointsAdd.Name = "lblPriceInPointsAdd";
            this.lblPriceInPointsAdd.Size = new System.Drawing.Size(54, 13);
            this.lblPriceInPointsAdd.TabIndex = 20;
            this.lblPriceInPointsAdd.Text = "Započítat";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(462, 67);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 13);
            this.label7.TabIndex = 19;
            this.label7.Text = "z ceny produktu";
            // 
            // ceRateForBuying
            // 
            this.ceRateForBuying.AutoUpdateInterval = 500;
            this.ceRateForBuying.AutoUpdateValue = true;
            this.ceRateForBuying.CurrencyFormat = "{0} Kč";
            this.ceRateForBuying.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ceRateForBuying.IgnoreDecimalSeparator = false;
            this.ceRateForBuying.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.ceRateForBuying.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.ceRateForBuying.LabelSpacing = 8;
            this.ceRateForBuying.LabelText = "";
            this.ceRateForBuying.Location = new System.Drawing.Point(362, 64);
            this.ceRateForBuying.MaxLength = 20;
            this.ceRateForBuying.MinusValueEnabled = false;
            this.ceRateForBuying.Name = "ceRateForBuying";
            this.ceRateForBuying.NullString = "(nezadáno)";
            this.ceRateForBuying.NumberFormat = "#,##0.00";
            this.ceRateForBuying.Size = new System.Drawing.Size(94, 20);
            this.ceRateForBuying.TabIndex = 17;
            this.ceRateForBuying.Text = "1 Kč";
            this.ceRateForBuying.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ceRateForBuying.TruncateNumberFormat = "#,##0.";
            this.ceRateForBuying.Value = 1D;
            this.ceRateForBuying.OnValueChanged += new System.EventHandler(this.cbPriceInPointsCalculateFrom_SelectedIndexChanged);
            // 
            // cbProductPriceWithVat
            // 
            this.cbProductPriceWithVat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProductPriceWithVat.FormattingEnabled = true;
            this.cbProductPriceWithVat.Items.AddRange(new object[] {
            "WithoutVAT",
            "WithVAT"});
            this.cbProductPriceWithVat.Location = new System.Drawing.Point(362, 33);
            this.cbProductPriceWithVat.Name = "cbProductPriceWithVat";
            this.cbProductPriceWithVat.Size = new System.Drawing.Size(121, 21);
            this.cbProductPriceWithVat.TabIndex = 16;
            this.cbProductPriceWithVat.SelectedIndexChanged += new System.EventHandler(this.cbPriceInPointsCalculateFrom_SelectedIndexChanged);
            // 
            // panelBuyingPriceCalculationTitle
            // 
            this.panelBuyingPriceCalculationTitle.BackgroundImageEnabled = false;
            this.panelBuyingPriceCalculationTitle.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.panelBuyingPriceCalculationTitle.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculationTitle.Controls.Add(this.helpBuingPriceCalculation);
            this.panelBuyingPriceCalculationTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBuyingPriceCalculationTitle.DoubleBufferedEnabled = true;
            this.panelBuyingPriceCalculationTitle.DrawBottomLine = true;
            this.panelBuyingPriceCalculationTitle.DrawGradient = true;
            this.panelBuyingPriceCalculationTitle.DrawLeftLine = true;
            this.panelBuyingPriceCalculationTitle.DrawRightLine = false;
            this.panelBuyingPriceCalculationTitle.DrawTopLine = false;
            this.panelBuyingPriceCalculationTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.panelBuyingPriceCalculationTitle.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculationTitle.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.panelBuyingPriceCalculationTitle.FrameRightColor = System.Drawing.Color.Gray;
            this.panelBuyingPriceCalculationTitle.FrameTopColor = System.Drawing.Color.Gray;
            this.panelBuyingPriceCalculationTitle.GradientAngle = 0F;
            this.panelBuyingPriceCalculationTitle.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.panelBuyingPriceCalculationTitle.Image = null;
            this.panelBuyingPriceCalculationTitle.ImageXPos = 1;
            this.panelBuyingPriceCalculationTitle.ImageYPos = 0;
            this.panelBuyingPriceCalculationTitle.InnerMargin = new System.Windows.Forms.Padding(0);
            this.panelBuyingPriceCalculationTitle.Location = new System.Drawing.Point(0, 1);
            this.panelBuyingPriceCalculationTitle.Margin = new System.Windows.Forms.Padding(1);
            this.panelBuyingPriceCalculationTitle.Name = "panelBuyingPriceCalculationTitle";
            this.panelBuyingPriceCalculationTitle.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.panelBuyingPriceCalculationTitle.Size = new System.Drawing.Size(596, 16);
            this.panelBuyingPriceCalculationTitle.TabIndex = 15;
            this.panelBuyingPriceCalculationTitle.Text = "Výpočet ceny v bodech z ceny výrobku";
            this.panelBuyingPriceCalculationTitle.TextMargin = new System.Windows.Forms.Padding(0);
            this.panelBuyingPriceCalculationTitle.ThemesEnabled = false;
            this.panelBuyingPriceCalculationTitle.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // helpBuingPriceCalculation
            // 
            this.helpBuingPriceCalculation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpBuingPriceCalculation.Image = ((System.Drawing.Image)(resources.GetObject("helpBuingPriceCalculation.Image")));
            this.helpBuingPriceCalculation.Location = new System.Drawing.Point(581, 1);
            this.helpBuingPriceCalculation.Margin = new System.Windows.Forms.Padding(0);
            this.helpBuingPriceCalculation.Name = "helpBuingPriceCalculation";
            this.helpBuingPriceCalculation.Size = new System.Drawing.Size(14, 14);
            this.helpBuingPriceCalculation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.helpBuingPriceCalculation.TabIndex = 13;
            this.helpBuingPriceCalculation.TabStop = false;
            this.helpBuingPriceCalculation.MouseLeave += new System.EventHandler(this.helpPointsGainFromOrderPrice_MouseLeave);
            this.helpBuingPriceCalculation.MouseHover += new System.EventHandler(this.helpPointsGainFromOrderPrice_MouseHover);
            // 
            // lblBuyingMinPriceInPoints
            // 
            this.lblBuyingMinPriceInPoints.AutoSize = true;
            this.lblBuyingMinPriceInPoints.Location = new System.Drawing.Point(18, 97);
            this.lblBuyingMinPriceInPoints.Name = "lblBuyingMinPriceInPoints";
            this.lblBuyingMinPriceInPoints.Size = new System.Drawing.Size(130, 13);
            this.lblBuyingMinPriceInPoints.TabIndex = 38;
            this.lblBuyingMinPriceInPoints.Text = "Minimální cena v bodech:";
            // 
            // lblBuyingExample1
            // 
            this.lblBuyingExample1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lblBuyingExample1.BackgroundImageEnabled = false;
            this.lblBuyingExample1.ColorGradientEnd = System.Drawing.SystemColors.ControlLightLight;
            this.lblBuyingExample1.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.lblBuyingExample1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblBuyingExample1.DoubleBufferedEnabled = true;
            this.lblBuyingExample1.DrawBottomLine = true;
            this.lblBuyingExample1.DrawGradient = true;
            this.lblBuyingExample1.DrawLeftLine = true;
            this.lblBuyingExample1.DrawRightLine = false;
            this.lblBuyingExample1.DrawTopLine = false;
            this.lblBuyingExample1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblBuyingExample1.FrameBottomColor = System.Drawing.SystemColors.ControlLight;
            this.lblBuyingExample1.FrameLeftColor = System.Drawing.SystemColors.ControlLight;
            this.lblBuyingExample1.FrameRightColor = System.Drawing.Color.Gray;
            this.lblBuyingExample1.FrameTopColor = System.Drawing.Color.Gray;
            this.lblBuyingExample1.GradientAngle = 0F;
            this.lblBuyingExample1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.lblBuyingExample1.Image = null;
            this.lblBuyingExample1.ImageXPos = 1;
            this.lblBuyingExample1.ImageYPos = 0;
            this.lblBuyingExample1.InnerMargin = new System.Windows.Forms.Padding(0);
            this.lblBuyingExample1.Location = new System.Drawing.Point(0, 123);
            this.lblBuyingExample1.Margin = new System.Windows.Forms.Padding(1);
            this.lblBuyingExample1.Name = "lblBuyingExample1";
            this.lblBuyingExample1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lblBuyingExample1.Size = new System.Drawing.Size(596, 24);
            this.lblBuyingExample1.TabIndex = 41;
            this.lblBuyingExample1.Text = " Příklad:";
            this.lblBuyingExample1.TextMargin = new System.Windows.Forms.Padding(0);
            this.lblBuyingExample1.ThemesEnabled = false;
            this.lblBuyingExample1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tpCommon
            // 
            this.tpCommon.Controls.Add(this.tagGroupControl1);
            this.tpCommon.Controls.Add(this.chkAutoCreateAccount);
            this.tpCommon.Location = new System.Drawing.Point(4, 22);
            this.tpCommon.Name = "tpCommon";
            this.tpCommon.Padding = new System.Windows.Forms.Padding(3);
            this.tpCommon.Size = new System.Drawing.Size(684, 390);
            this.tpCommon.TabIndex = 2;
            this.tpCommon.Text = "Obecné nastavení";
            this.tpCommon.UseVisualStyleBackColor = true;
            // 
            // tagGroupControl1
            // 
            this.tagGroupControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tagGroupControl1.FixedInfoText = null;
            this.tagGroupControl1.InfoPanel = null;
            this.tagGroupControl1.Infrastructure = null;
            this.tagGroupControl1.Location = new System.Drawing.Point(6, 50);
            this.tagGroupControl1.Name = "tagGroupControl1";
            this.tagGroupControl1.Size = new System.Drawing.Size(661, 334);
            this.tagGroupControl1.TabIndex = 1;
            this.tagGroupControl1.TagGroupID = "Loyalty";
            this.tagGroupControl1.TagGroups = null;
            // 
            // chkAutoCreateAccount
            // 
            this.chkAutoCreateAccount.AutoSize = true;
            this.chkAutoCreateAccount.Location = new System.Drawing.Point(21, 27);
            this.chkAutoCreateAccount.Name = "chkAutoCreateAccount";
            this.chkAutoCreateAccount.Size = new System.Drawing.Size(548, 17);
            this.chkAutoCreateAccount.TabIndex = 0;
            this.chkAutoCreateAccount.Text = "Defaultně povolit věrnostní účet (noví zákazníci se vytvářejí s tímto defaultním " +
    "nastavením věrnostního účtu)";
            this.chkAutoCreateAccount.UseVisualStyleBackColor = true;
            this.chkAutoCreateAccount.CheckedChanged += new System.EventHandler(this.chkAutoCreateAccount_CheckedChanged);
            // 
            // tpTexts
            // 
            this.tpTexts.Location = new System.Drawing.Point(4, 22);
            this.tpTexts.Name = "tpTexts";
            this.tpTexts.Padding = new System.Windows.Forms.Padding(3);
            this.tpTexts.Size = new System.Drawing.Size(684, 390);
            this.tpTexts.TabIndex = 3;
            this.tpTexts.Text = "tpTexts";
            this.tpTexts.UseVisualStyleBackColor = true;
            // 
            // timer1
            // 
            this.timer1.Interval = 1500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // pnlContent
            // 
            this.pnlContent.Controls.Add(this.panel1);
            this.pnlContent.Controls.Add(this.pnTopSeparator);
            this.pnlContent.Controls.Add(this.pnlDescription);
            this.pnlContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContent.Location = new System.Drawing.Point(0, 135);
            this.pnlContent.Name = "pnlContent";
            this.pnlContent.Size = new System.Drawing.Size(728, 515);
            this.pnlContent.TabIndex = 22;
            // 
            // infoPanel1
            // 
            this.infoPanel1.AutoHide = false;
            this.infoPanel1.BackgroundImageEnabled = false;
            this.infoPanel1.DefaultParagraphBottomMargin = ((float)(5));
            this.infoPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoPanel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.infoPanel1.HelpTopic = null;
            this.infoPanel1.LanguageManager = null;
            this.infoPanel1.Location = new System.Drawing.Point(0, 50);
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.Owner = null;
            this.infoPanel1.ResourceManager = null;
            this.infoPanel1.ShowButtonContainer = this.tpMain;
            this.infoPanel1.Size = new System.Drawing.Size(728, 85);
            this.infoPanel1.TabIndex = 20;
            this.infoPanel1.Visible = false;
            // 
            // tpMain
            // 
            this.tpMain.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpMain.BackgroundImageEnabled = false;
            this.tpMain.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpMain.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpMain.Controls.Add(this.lblSubtitle);
            this.tpMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpMain.DoubleBufferedEnabled = true;
            this.tpMain.DrawBottomLine = true;
            this.tpMain.DrawGradient = false;
            this.tpMain.DrawLeftLine = false;
            this.tpMain.DrawRightLine = false;
            this.tpMain.DrawTopLine = false;
            this.tpMain.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.tpMain.ForeColor = System.Drawing.Color.White;
            this.tpMain.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpMain.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpMain.FrameRightColor = System.Drawing.Color.Gray;
            this.tpMain.FrameTopColor = System.Drawing.Color.Gray;
            this.tpMain.GradientAngle = 90F;
            this.tpMain.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpMain.Image = null;
            this.tpMain.ImageXPos = 4;
            this.tpMain.ImageYPos = 3;
            this.tpMain.InnerMargin = new System.Windows.Forms.Padding(0);
            this.tpMain.Location = new System.Drawing.Point(0, 0);
            this.tpMain.Name = "tpMain";
            this.tpMain.Size = new System.Drawing.Size(728, 25);
            this.tpMain.TabIndex = 2;
            this.tpMain.Text = "avThickPanel1";
            this.tpMain.TextMargin = new System.Windows.Forms.Padding(0);
            this.tpMain.ThemesEnabled = true;
            this.tpMain.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // lblSubtitle
            // 
            this.lblSubtitle.AutoSize = true;
            this.lblSubtitle.BackColor = System.Drawing.Color.Transparent;
            this.lblSubtitle.Font = new System.Drawing.Font("Arial", 12F);
            this.lblSubtitle.Location = new System.Drawing.Point(162, 4);
            this.lblSubtitle.Name = "lblSubtitle";
            this.lblSubtitle.Size = new System.Drawing.Size(12, 18);
            this.lblSubtitle.TabIndex = 1;
            this.lblSubtitle.Text = " ";
            // 
            // toolTip1
            // 
            this.toolTip1.Image = null;
            this.toolTip1.OwnerDraw = true;
            // 
            // ModuleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.pnlContent);
            this.Controls.Add(this.infoPanel1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tpMain);
            this.Name = "ModuleControl";
            this.Size = new System.Drawing.Size(728, 650);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlDescription.ResumeLayout(false);
            this.pnlDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.pnTopSeparator.ResumeLayout(false);
            this.pnTopSeparator.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tabMain.ResumeLayout(false);
            this.tpPointsGain.ResumeLayout(false);
            this.tpPointsGain.PerformLayout();
            this.gpPointsGainFromOrderPrice.ResumeLayout(false);
            this.gpPointsGainFromOrderPrice.PerformLayout();
            this.gpPointsGainFromOrderPriceTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.helpPointsGainFromOrderPrice)).EndInit();
            this.pnlExample.ResumeLayout(false);
            this.pnlExample.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numCoef)).EndInit();
            this.tpPointsUsing.ResumeLayout(false);
            this.tpPointsUsing.PerformLayout();
            this.panelRangeDetail.ResumeLayout(false);
            this.panelRangeDetail.PerformLayout();
            this.panelBuyingPriceCalculation.ResumeLayout(false);
            this.panelBuyingPriceCalculation.PerformLayout();
            this.panelBuyingPriceCalculationTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.helpBuingPriceCalculation)).EndInit();
            this.tpCommon.ResumeLayout(false);
            this.tpCommon.PerformLayout();
            this.pnlContent.ResumeLayout(false);
            this.tpMain.ResumeLayout(false);
            this.tpMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// The header bar. Its text is the `Title` property, and the constructor brings it to the
        /// front first among the docked bars.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpMain;
        private System.Windows.Forms.ToolStrip toolStrip1;
        /// <summary>
        /// Disabled in the designer. `setDataChanged` then enables it whenever there are unsaved
        /// changes.
        /// </summary>
        private System.Windows.Forms.ToolStripButton btnSaveChanges;
        private System.Windows.Forms.Panel pnlDescription;
        private System.Windows.Forms.Label lblTabDesc;
        private System.Windows.Forms.PictureBox pbImage;
        private System.Windows.Forms.Panel pnTopSeparator;
        /// <summary>
        /// Shared with `tagGroupControl1`. It starts hidden, and its visibility is the window
        /// property that `LoadUserSetting` restores.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.InfoPanel infoPanel1;
        private System.Windows.Forms.CheckBox chkModuleEnabled;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Disabled as a whole while `chkModuleEnabled` is cleared.
        /// </summary>
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tpPointsGain;
        private System.Windows.Forms.TabPage tpPointsUsing;
        private System.Windows.Forms.TabPage tpCommon;
        private System.Windows.Forms.CheckBox chkAutoCreateAccount;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpPointsGainFromOrderPrice;
        private System.Windows.Forms.CheckBox chkCalculatePointsGainFromOrderPrice;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpPointsGainFromOrderPriceTitle;
        private System.Windows.Forms.PictureBox helpPointsGainFromOrderPrice;
        private System.Windows.Forms.ComboBox cbFromOrderPriceWithVat;
        private System.Windows.Forms.Label lblFromOrderPrice;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceRateForGain;
        private System.Windows.Forms.CheckBox chkPointsGainForOrderEnabled;
        private System.Windows.Forms.ComboBox cbOrderPointsSubmitting;
        private System.Windows.Forms.Label lblOrderPointsSubmitting;
        private System.Windows.Forms.ComboBox cbOrderGainRoundType;
        private System.Windows.Forms.Label lblForEach;
        /// <summary>
        /// Its point wording starts as "{0} bod" and is rewritten by `updatePointsFormat` whenever
        /// its text changes.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceAddXPoints;
        private System.Windows.Forms.Label lbAddXPoints;
        private System.Windows.Forms.Label lblSubtitle;
        private System.Windows.Forms.CheckBox chkCancelPointsWhenCancellingOrder;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceGainExamplePoints1;
        private System.Windows.Forms.Label lblExample3;
        private System.Windows.Forms.Label lblExample2;
        /// <summary>
        /// The example input for the gain preview, with a default of 1525. Its value changes only
        /// refresh the preview.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceExamplePrice;
        private System.Windows.Forms.Label lblExample1;
        private System.Windows.Forms.CheckBox chbBuyItemsForPointsEnabled;
        /// <summary>
        /// Enabled only when buying for points is on and products without their own price in points
        /// are allowed.
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel panelBuyingPriceCalculation;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceBuyingExampleProductPrice;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceBuyingExamplePriceInPoints;
        private System.Windows.Forms.Label lblBuyingExample4;
        private System.Windows.Forms.Label lblBuyingExample3;
        private System.Windows.Forms.Label lblBuyingExample2;
        private System.Windows.Forms.ComboBox cbRoundTypeForBuying;
        private System.Windows.Forms.Label label5;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit cePriceInPointsMultiple;
        private System.Windows.Forms.Label lblPriceInPointsAdd;
        private System.Windows.Forms.Label label7;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceRateForBuying;
        private System.Windows.Forms.ComboBox cbProductPriceWithVat;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel panelBuyingPriceCalculationTitle;
        private System.Windows.Forms.PictureBox helpBuingPriceCalculation;
        private System.Windows.Forms.ComboBox cbBuyingItemsRange;
        private System.Windows.Forms.Label lblBuyingItemsRange;
        /// <summary>
        /// Holds the department picker. It is visible only for the InSelectedDepartment range.
        /// </summary>
        private System.Windows.Forms.Panel panelRangeDetail;
        private System.Windows.Forms.Button btnUnselectLevel;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit avleNewLevelParentLevel;
        private System.Windows.Forms.Button btnSelectLevel;
        private System.Windows.Forms.CheckBox chbBuyingOnlyItemsWithPriceInPoints;
        private System.Windows.Forms.ComboBox cbPriceInPointsCalculateFrom;
        private System.Windows.Forms.Label label8;
        private Quaretix.InShop.Designer.GUI.Components.MKToolTip toolTip1;
        private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceBuyingMinPriceInPoints;
        private System.Windows.Forms.Label lblBuyingMinPriceInPoints;
        private System.Windows.Forms.Label lblItemsRangeExplanation;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel pnlExample;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel lblBuyingExample1;
        /// <summary>
        /// A one-shot timer with a 1500 ms interval, used only to remove the bold markup from
        /// preview results.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.CheckBox chkShowHiddenCatalogueItems;
        private System.Windows.Forms.ComboBox cbCustomerCoefficientUsage;
        private System.Windows.Forms.Label lblCustomerCoefficientUsage;
        private System.Windows.Forms.CheckBox chkAlwaysRoundPointsToInt;
        private System.Windows.Forms.Label lblExampleWithCorrCoeff2;
        private Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit ceGainExamplePoints2;
        /// <summary>
        /// Its minimum is 0.01, its step is 0.1 and its default is 2.0. It feeds the second gain
        /// result.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numCoef;
        private System.Windows.Forms.Label lblExampleWithCorrCoef;
        private System.Windows.Forms.Label lblExample;
        private System.Windows.Forms.CheckBox chkSaleForbiddenEnabled;
        private System.Windows.Forms.CheckBox chkCancelPointsWhenUnexecutableOrder;
        /// <summary>
        /// Enabled only in the states of `msServiceStatusPanel` listed in
        /// `msServiceStatusPanel_OnChangeState`. It is docked Fill and brought to the front last.
        /// </summary>
        private System.Windows.Forms.Panel pnlContent;
        /// <summary>
        /// Bound to the "Loyalty" tag group. `UpdateGUI` gives it the infrastructure and the shared
        /// info panel before loading its tags.
        /// </summary>
        private Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.TagGroupControl tagGroupControl1;
        /// <summary>
        /// Empty in the designer. `UpdateGUI` clears it and adds the text group control.
        /// </summary>
        private System.Windows.Forms.TabPage tpTexts;
    }
}
