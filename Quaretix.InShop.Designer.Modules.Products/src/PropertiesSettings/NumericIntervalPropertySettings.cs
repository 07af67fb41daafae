/*
 * Edits a product property's numeric interval: either inherit the property's own range or store a
 * minimum and maximum for this item. In the stored fields DB_NumberFrom/DB_NumberTo,
 * Int32.MinValue marks the inherited range. CodebookEdit must be set first, which localizes the
 * captions, and ShowData then fills the fields and snapshots the stored record for the reset
 * button. User edits flow through AcceptData into ActualObjectProperty and raise OnDataChanged.
 * The disableEvents flag keeps the control's own writes in showData from re-entering AcceptData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Properties;

namespace Quaretix.InShop.Designer.Modules.PropertiesSettings
{
    public partial class NumericIntervalPropertySettings : UserControl, IProductPropertyInterface
    {
        public NumericIntervalPropertySettings()
        {
            InitializeComponent();
        }
        public event EventHandler OnDataChanged;
        private void UpdateGUI()
        {
            cbUseDefault.Text = codebookEdit.Infrastructure.LanguageManager.GetString(775);
            leMinValue.LabelText = codebookEdit.Infrastructure.LanguageManager.GetString(834);
            leMaxValue.LabelText = codebookEdit.Infrastructure.LanguageManager.GetString(835);
            leMinValue.NullString = String.Empty;
            leMaxValue.NullString = String.Empty;
            leDefMinValue.LabelText = codebookEdit.Infrastructure.LanguageManager.GetString(834);
            leDefMaxValue.LabelText = codebookEdit.Infrastructure.LanguageManager.GetString(835);
            leDefMinValue.NullString = String.Empty;
            leDefMaxValue.NullString = String.Empty;
            codebookEdit.Infrastructure.LanguageManager.LocalizeControl(this);
        }
        private ProductsCodebookEdit codebookEdit;
        /// <summary>
        /// Copy of the record as reloaded by primary key; stays null for newly inserted records, so
        /// ResetData does nothing for them.
        /// </summary>
        ProductPropertyRefinement originalObject;
        public ProductsCodebookEdit CodebookEdit
        {
            get { return codebookEdit; }
            set { codebookEdit = value; UpdateGUI(); }
        }
        public EnumPropertyType PropertyType
        {
            get { return EnumPropertyType.NUMERICINTERVAL; }
        }
        public void ShowData()
        {
            showData();
            // An inserted record has no stored version to reload.
            if (codebookEdit.ActualObjectProperty.GetTotalSaveState() != EnumSaveState.INSERTED)
            {
                originalObject = new ProductPropertyRefinement(codebookEdit.Infrastructure.BusinessCore, codebookEdit.ActualObjectProperty.PrimaryKey);
            }
            else
                originalObject = null;
            // Reset is offered only while the record's total state is UPDATED.
            btnReset.Enabled = codebookEdit.ActualObjectProperty.GetTotalSaveState() == EnumSaveState.UPDATED;
        }
        private void ResetData()
        {
            if (originalObject != null)
            {
                // Overwrites the edited object with the snapshot, then refreshes the fields,
                // re-evaluates the button and notifies listeners, in that order.
                originalObject.CopyTo(codebookEdit.ActualObjectProperty);
                showData();
                btnReset.Enabled = codebookEdit.ActualObjectProperty.GetTotalSaveState() == EnumSaveState.UPDATED;
                if (OnDataChanged != null) OnDataChanged(this, EventArgs.Empty);
            }
        }
        private void showData()
        {
            if (codebookEdit == null) return;
            disableEvents = true;
            try
            {
                ulPropertyName.Text = codebookEdit.Infrastructure.LanguageManager.GetString(810);
                leDefMinValue.Value = codebookEdit.ActualObjectProperty.Property.NumberFrom;
                leDefMaxValue.Value = codebookEdit.ActualObjectProperty.Property.NumberTo;

                if (codebookEdit.ActualObjectProperty != null)
                {
                    // A sentinel in either bound counts as inherited, even if the other bound
                    // holds a value.
                    if (codebookEdit.ActualObjectProperty.DB_NumberFrom == Int32.MinValue ||
                        codebookEdit.ActualObjectProperty.DB_NumberTo == Int32.MinValue)
                    {
                        cbUseDefault.Checked = true;
                        rbUseDefault.Checked = true;
                        leMinValue.Enabled = leMaxValue.Enabled = true;
                        // The stored fields hold the sentinel here, so NumberTo/NumberFrom are
                        // shown instead.
                        leMaxValue.Value = codebookEdit.ActualObjectProperty.NumberTo;
                        leMinValue.Value = codebookEdit.ActualObjectProperty.NumberFrom;
                    }
                    else
                    {
                        cbUseDefault.Checked = false;
                        rbUseOwn.Checked = true;
                        leMinValue.Enabled = leMaxValue.Enabled = true;
                        leMaxValue.Value = codebookEdit.ActualObjectProperty.DB_NumberTo;
                        leMinValue.Value = codebookEdit.ActualObjectProperty.DB_NumberFrom;
                    }
                }
            }
            finally
            {
                // Runs even if filling throws, so later user edits are not silently ignored.
                disableEvents = false;
            }
        }
        bool disableEvents = false;
        /// <summary>
        /// Shared by cbUseDefault and both radio buttons; switching radios raises it on each, so
        /// AcceptData may run twice. Each pass writes the chosen mode and then redraws.
        /// </summary>
        private void cbUseDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
            {
                AcceptData();
                showData();
            }
        }
        public void Focus()
        {
            leMinValue.Focus();
            leMinValue.SelectAll();
        }
        /// <summary>
        /// Own mode normalizes before storing: an empty field (sentinel) becomes 0, and the maximum
        /// is forced above the minimum. Example: min 10, max 5 gives max 11; both empty gives min
        /// 0, max 1.
        /// </summary>
        void AcceptData()
        {
            if (codebookEdit == null) return;
            if (rbUseDefault.Checked)
            {
                codebookEdit.ActualObjectProperty.DB_NumberTo = Int32.MinValue;
                codebookEdit.ActualObjectProperty.DB_NumberFrom = Int32.MinValue;
            }
            else
            {
                if (leMaxValue.Value == Int32.MinValue)
                    leMaxValue.Value = 0;
                if (leMinValue.Value == Int32.MinValue)
                    leMinValue.Value = 0;
                if (leMaxValue.Value <= leMinValue.Value)
                    leMaxValue.Value = leMinValue.Value + 1;
                codebookEdit.ActualObjectProperty.DB_NumberTo = leMaxValue.Value;
                codebookEdit.ActualObjectProperty.DB_NumberFrom = leMinValue.Value;
            }
            if (OnDataChanged != null) OnDataChanged(this, EventArgs.Empty);
        }
        private void leMinValue_TextChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Bound to both value edits, so typing in either field switches to own values. If that
        /// changes the radio, the checked-changed handler has already stored and redrawn before
        /// this AcceptData runs.
        /// </summary>
        private void leMaxValue_OnValueChanged(object sender, EventArgs e)
        {
            if (disableEvents) return;
            rbUseOwn.Checked = true;
            AcceptData();
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            ResetData();
        }

        /// <summary>
        /// Swaps the icon for the greyed variant so the disabled state is visible.
        /// </summary>
        private void btnReset_EnabledChanged(object sender, EventArgs e)
        {
            if (btnReset.Enabled)
                btnReset.Image = Resources.Undo_16x16;
            else
                btnReset.Image = Resources.Undo_grey_16x16;
        }
    }
}
