/*
 * Lets the user edit a DeliveryTimeSetting object that the caller must assign to Setting before
 * the form is shown, because showValues and acceptValues dereference it without a null check. When
 * the form is shown, showValues copies every Setting field into its control. The OK click runs
 * acceptValues, which writes the controls back and calls SaveSetting; Reset reloads the controls
 * from defaults. Two switch helpers translate between the detection enum and the combo box index,
 * and the handlers fired while values load set which inputs are enabled. The window's placement is
 * registered when the form is built and saved when it closes.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Languages;

using Quaretix.InShop.Designer.GUI.Components;
using System.Resources;


namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Okno pro volbu více možností zápisu doby dodání
    /// </summary>
    public partial class DeliveryTimeSettingForm : Form
    {
        /// <summary>
        /// Konstruktor DeliveryTimeSettingForm
        /// </summary>
        public DeliveryTimeSettingForm()
        {
            // Must run before UpdateGUI, which writes to the controls created here.
            InitializeComponent();

            this.UpdateGUI();

            // Pairs with the FormClosed handler, which calls SaveProperties for this same form.
            InstanceInfo.Infrastructure.FormPlacementManager.RegisterForm(this, null);
        }

        /// <summary>
        /// Null until the caller assigns it; showValues, acceptValues and btnReset_Click all use it
        /// unchecked.
        /// </summary>
        private DeliveryTimeSetting setting;
        /// <summary>
        /// Nastavení pro zápis hodnot
        /// </summary>
        public DeliveryTimeSetting Setting
        {
            get { return setting; }
            set { setting = value; }
        }

        /// <summary>
        /// Metoda obstarávající zápis lokalizovaného textu do prvků v rámci okna 
        /// </summary>
        public void UpdateGUI()
        {
            // Localization runs first so that the NullString assignments below replace the
            // designer texts; cePresetdelivery is not in this list and keeps the NullString set in
            // InitializeComponent.
            InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

            this.numMinAmountInStore.NullString = this.getText("EmptyValue");
            this.numNextSupplyPlusDays.NullString = this.getText("EmptyValue");
            this.numValueForForbidden.NullString = this.getText("EmptyValue");
            this.numValueForHidden.NullString = this.getText("EmptyValue");
            this.numValueForInStore.NullString = this.getText("EmptyValue");
            this.numValueForNotInStore.NullString = this.getText("EmptyValue");
            this.numValueForSaleForbidden.NullString = this.getText("EmptyValue");

            ThemeColorManager.ThemeForm(this);
        }

        /// <summary>
        /// Builds a "Normal" resource key by prefixing the form name, so "EmptyValue" is looked up
        /// as "DeliveryTimeSettingForm.EmptyValue"; with no language manager the bare key itself is
        /// returned and shown.
        /// </summary>
        private string getText(string key)
        {
            if (InstanceInfo.Infrastructure.LanguageManager != null)
            {
                string result = InstanceInfo.Infrastructure.LanguageManager.GetString("Normal",
                  "DeliveryTimeSettingForm." + key);
                return result;
            }

            return key;
        }

        #region private

        /// <summary>
        /// Mirror of acceptValues, run on Shown and after a reset; assigning control values here
        /// raises the change handlers, which set the enabled states and the description text.
        /// </summary>
        private void showValues()
        {
            this.checkUseValueForForbidden.Checked = Setting.UseValueForForbidden;
            this.numValueForForbidden.Value = Setting.ValueForForbidden;
            this.checkUseValueForHidden.Checked = Setting.UseValueForHidden;
            this.numValueForHidden.Value = Setting.ValueForHidden;
            this.checkUseValueForSaleForbidden.Checked = Setting.UseValueForSaleForbidden;
            this.numValueForSaleForbidden.Value = Setting.ValueForSaleForbidden;

            // Each Checked assignment that changes state raises rbModeAlways_CheckedChanged, so
            // the enabled state of the two value edits follows the loaded mode.
            this.rbModeAlways.Checked = Setting.Mode == DeliveryTimeSetting.DeliveryTimeUsage.ALWAYS;
            this.rbModeInStore.Checked = Setting.Mode == DeliveryTimeSetting.DeliveryTimeUsage.INSTORE;
            this.rbModeNotInStore.Checked = Setting.Mode == DeliveryTimeSetting.DeliveryTimeUsage.NOTINSTORE;

            this.numValueForInStore.Value = Setting.ValueForInStore;
            this.numValueForNotInStore.Value = Setting.ValueForNotInStore;

            // The SelectedIndexChanged handler runs only when the index actually changes; it
            // refreshes the description label and the min-amount controls.
            this.comboInStoreDetection.SelectedIndex = getComboInStoreDetectionIndex(Setting.NotInStoreDetection);
            this.numMinAmountInStore.Value = Setting.MinAmountInStore;

            this.checkUseNextSupply.Checked = Setting.UseNextSupplyDate;
            this.numNextSupplyPlusDays.Value = Setting.NextSupplyPlusDays;

            this.checkAutoNotInStore.Checked = Setting.AutoSetNotInStore;
            this.checkAutoOutOfSale.Checked = Setting.AutoSetUnAvailableForSale;

            this.chkPresetDelivery.Checked = Setting.UsePresetDelivery;
            this.cePresetdelivery.Value = Setting.PresetDeliveryTime;

            this.setInStoreEnabled();
        }

        /// <summary>
        /// Called from the OK click before the button's DialogResult closes the form, so the values
        /// are stored and saved by SaveSetting before the dialog returns.
        /// </summary>
        private void acceptValues()
        {
            Setting.UseValueForForbidden = this.checkUseValueForForbidden.Checked;
            Setting.ValueForForbidden = (double)this.numValueForForbidden.Value;
            
            Setting.UseValueForHidden = this.checkUseValueForHidden.Checked;
            Setting.ValueForHidden = (double)this.numValueForHidden.Value;

            Setting.UseValueForSaleForbidden = this.checkUseValueForSaleForbidden.Checked;
            Setting.ValueForSaleForbidden = (double)this.numValueForSaleForbidden.Value;

            // Any state in which neither of the first two radios is checked, including none
            // checked at all, is stored as NOTINSTORE.
            if (this.rbModeAlways.Checked)
                Setting.Mode = DeliveryTimeSetting.DeliveryTimeUsage.ALWAYS;
            else if (this.rbModeInStore.Checked)
                Setting.Mode = DeliveryTimeSetting.DeliveryTimeUsage.INSTORE;
            else
                Setting.Mode = DeliveryTimeSetting.DeliveryTimeUsage.NOTINSTORE;

            Setting.ValueForInStore = (double)this.numValueForInStore.Value;
            Setting.ValueForNotInStore = (double)this.numValueForNotInStore.Value;

            Setting.NotInStoreDetection = getDetectionByComboIndex(this.comboInStoreDetection.SelectedIndex);
            Setting.MinAmountInStore = (double)this.numMinAmountInStore.Value;

            Setting.UseNextSupplyDate = this.checkUseNextSupply.Checked;
            Setting.NextSupplyPlusDays = (double)this.numNextSupplyPlusDays.Value;

            // With FLAG detection the checkbox is disabled in the UI, and its stored value is
            // forced to false whatever it shows.
            if (Setting.NotInStoreDetection == DeliveryTimeSetting.NotInStoreDetectionEnum.FLAG)
                Setting.AutoSetNotInStore = false;
            else
                Setting.AutoSetNotInStore = this.checkAutoNotInStore.Checked;

            Setting.AutoSetUnAvailableForSale = this.checkAutoOutOfSale.Checked;

            Setting.UsePresetDelivery = this.chkPresetDelivery.Checked;
            Setting.PresetDeliveryTime = cePresetdelivery.Value;

            Setting.SaveSetting();
        }

        /// <summary>
        /// The index order must match the combo items in InitializeComponent: 0 ByFlag, 1
        /// ByAmountInStore, 2 Combine. A value outside the switch falls back to index 0.
        /// </summary>
        private int getComboInStoreDetectionIndex(DeliveryTimeSetting.NotInStoreDetectionEnum value)
        {
            switch (value)
            {
                case DeliveryTimeSetting.NotInStoreDetectionEnum.FLAG:
                    return 0;
                case DeliveryTimeSetting.NotInStoreDetectionEnum.AMOUNT:
                    return 1;
                case DeliveryTimeSetting.NotInStoreDetectionEnum.COMBINE:
                    return 2;
            }

            return 0;
        }

        /// <summary>
        /// Inverse of getComboInStoreDetectionIndex; index -1 (no selection) or any unknown index
        /// yields FLAG.
        /// </summary>
        private DeliveryTimeSetting.NotInStoreDetectionEnum getDetectionByComboIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return DeliveryTimeSetting.NotInStoreDetectionEnum.FLAG;
                case 1:
                    return DeliveryTimeSetting.NotInStoreDetectionEnum.AMOUNT;
                case 2:
                    return DeliveryTimeSetting.NotInStoreDetectionEnum.COMBINE;
            }

            return DeliveryTimeSetting.NotInStoreDetectionEnum.FLAG;
        }

        #endregion

        #region events

        private void DeliveryTimeSettingForm_Load(object sender, EventArgs e)
        {
        }

        private void DeliveryTimeSettingForm_Shown(object sender, EventArgs e)
        {
            this.showValues();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.acceptValues();
        }

        /// <summary>
        /// Shared by all three radio buttons. numValueForNotInStore is enabled only with
        /// rbModeInStore checked, and numValueForInStore only with rbModeNotInStore checked, so
        /// rbModeAlways leaves both disabled.
        /// </summary>
        private void rbModeAlways_CheckedChanged(object sender, EventArgs e)
        {
            this.numValueForNotInStore.Enabled = this.rbModeInStore.Checked;
            this.numValueForInStore.Enabled = this.rbModeNotInStore.Checked;
        }

        private void setInStoreEnabled()
        {
        }

        private void comboInStoreDetection_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For example, index 1 gives AMOUNT and the suffix "ByAmountInStore", and the label
            // then reads key
            // "DeliveryTimeSettingForm.InStoreDetection.Description.DetectionByAmountInStore".
            // FLAG disables the minimum-amount label, its edit and the auto "not in store"
            // checkbox.
            DeliveryTimeSetting.NotInStoreDetectionEnum detection = this.getDetectionByComboIndex(this.comboInStoreDetection.SelectedIndex);

            bool enabled = true;

            string suffix = string.Empty;
            switch (detection)
            {
                case DeliveryTimeSetting.NotInStoreDetectionEnum.FLAG:
                    suffix = "ByFlag";
                    enabled = false;
                    break;
                case DeliveryTimeSetting.NotInStoreDetectionEnum.AMOUNT:
                    suffix = "ByAmountInStore";
                    break;
                case DeliveryTimeSetting.NotInStoreDetectionEnum.COMBINE:
                    suffix = "Combine";
                    break;
            }

            this.lblMinAmountInStore.Enabled = enabled;
            this.numMinAmountInStore.Enabled = enabled;
            this.checkAutoNotInStore.Enabled = enabled;

            this.lblInStoreDetectionDescription.Text = getText("InStoreDetection.Description.Detection" + suffix);
        }

        #endregion

        private void DeliveryTimeSettingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, null);
        }

        /// <summary>
        /// Only the controls are refreshed here; this form calls SaveSetting only from
        /// acceptValues, so the user must still press OK.
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            this.Setting.ResetToDefault();
            this.showValues();
        }
    }
}
#pragma warning restore 1591
