/*
 * Lets the user choose whether a product property uses its property's default number or a value of
 * its own. DB_DefaultNumber holding Int32.MinValue means "use the default"; any other value is the
 * own number. showData fills the controls with eventsDisabled set, so its own Checked and Value
 * changes do not loop back into AcceptData. User changes to the radio buttons, the hidden checkbox
 * or the edit go through AcceptData, which writes DB_DefaultNumber and raises OnDataChanged.
 * ShowData also keeps a reloaded copy of the stored record so btnReset can restore it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules.Properties;

namespace Quaretix.InShop.Designer.Modules.PropertiesSettings
{
    public partial class NumericPropertySettings : UserControl, IProductPropertyInterface
    {
        /// <summary>
        /// Copy of the property loaded by its primary key in ShowData; null for newly inserted
        /// properties, which makes reset do nothing.
        /// </summary>
        ProductPropertyRefinement originalObject;

        public NumericPropertySettings()
        {
            InitializeComponent();
        }

        public event EventHandler OnDataChanged;

        void UpdateGUI()
        {
            lblValue.Text = codebookEdit.Infrastructure.LanguageManager.GetString(776/*Implicitní hodnota*/);
            cbUseDefault.Text = codebookEdit.Infrastructure.LanguageManager.GetString(775/*použít výchozí hodnotu*/);
            codebookEdit.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        private ProductsCodebookEdit codebookEdit;
        public ProductsCodebookEdit CodebookEdit
        {
            get { return codebookEdit; }
            set
            {
                codebookEdit = value;
                this.UpdateGUI();
            }
        }

        public EnumPropertyType PropertyType
        {
            get { return EnumPropertyType.NUMERIC; }
        }

        /// <summary>
        /// Supplies lblDefValue: the linked property's DefaultValue as text, or an em dash when no
        /// property is selected.
        /// </summary>
        private string getDefaultValue()
        {
            if (codebookEdit.ActualObjectProperty != null)
            {
                return codebookEdit.ActualObjectProperty.Property.DefaultValue.ToString();
            }
            else
                return "—";
        }

        /// <summary>
        /// ActualObjectProperty must not be null here, since its save state is read directly. Reset
        /// starts enabled only when the object is already UPDATED.
        /// </summary>
        public void ShowData()
        {
            showData();
            // An inserted property has no stored row to reload, so there is nothing to reset to.
            if (codebookEdit.ActualObjectProperty.GetTotalSaveState() != EnumSaveState.INSERTED)
                originalObject = new ProductPropertyRefinement(codebookEdit.Infrastructure.BusinessCore, codebookEdit.ActualObjectProperty.PrimaryKey);
            else
                originalObject = null;
            btnReset.Enabled = codebookEdit.ActualObjectProperty.GetTotalSaveState() == EnumSaveState.UPDATED;
            if (ceValue.CanFocus)
            {
                ceValue.SelectAll();
            }
        }

        private void ResetData()
        {
            // The snapshot's values overwrite the edited object, the controls are redrawn, and the
            // reset button follows the resulting save state.
            if (originalObject != null)
            {
                originalObject.CopyTo(codebookEdit.ActualObjectProperty);
                showData();
                btnReset.Enabled = codebookEdit.ActualObjectProperty.GetTotalSaveState() == EnumSaveState.UPDATED;
                if (OnDataChanged != null)
                    OnDataChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The try/finally restores event handling even if filling a control throws. Example:
        /// DB_DefaultNumber equal to Int32.MinValue checks rbUseDefault and shows DefaultNumber; a
        /// stored 12.5 checks rbUseOwn and shows 12.5. The edit stays enabled in both cases.
        /// </summary>
        private void showData()
        {
            eventsDisabled = true;
            try
            {
                ulPropertyName.Text = codebookEdit.Infrastructure.LanguageManager.GetString(809/*Název vlastnosti*/);

                lblDefValue.Text = getDefaultValue();
                if (codebookEdit.ActualObjectProperty != null)
                {
                    if (codebookEdit.ActualObjectProperty.DB_DefaultNumber == Int32.MinValue)
                    {
                        cbUseDefault.Checked = true;
                        rbUseDefault.Checked = true;
                        lblValue.Enabled = ceValue.Enabled = true;
                        ceValue.Value = codebookEdit.ActualObjectProperty.DefaultNumber;
                    }
                    else
                    {
                        cbUseDefault.Checked = false;
                        rbUseOwn.Checked = true;
                        lblValue.Enabled = ceValue.Enabled = true;
                        ceValue.Value = codebookEdit.ActualObjectProperty.DB_DefaultNumber;
                    }
                }
            }
            finally
            {
                eventsDisabled = false;
            }
        }

        /// <summary>
        /// Shared by cbUseDefault and both radio buttons. It stores the choice first and then
        /// redisplays, so picking the default makes the edit show DefaultNumber.
        /// </summary>
        private void cbUseDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsDisabled)
                return;
            AcceptData();
            showData();
        }

        /// <summary>
        /// Puts the caret in the value edit with its text selected so typing replaces it.
        /// </summary>
        public void Focus()
        {
            ceValue.Focus();
            ceValue.SelectAll();
        }

        /// <summary>
        /// Choosing the default stores the Int32.MinValue marker; otherwise the edit's number is
        /// stored. Reset is enabled whenever a snapshot exists, without checking the save state.
        /// </summary>
        private void AcceptData()
        {
            if (codebookEdit == null) return;
            if (rbUseDefault.Checked)
                codebookEdit.ActualObjectProperty.DB_DefaultNumber = Int32.MinValue;
            else
                codebookEdit.ActualObjectProperty.DB_DefaultNumber = ceValue.Value;
            btnReset.Enabled = originalObject != null;
            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
        }

        private void ceValue_OnValueChanged(object sender, EventArgs e)
        {
            if (eventsDisabled)
                return;
            // Typing a number implies an own value. If the default was chosen, checking rbUseOwn
            // runs the shared CheckedChanged handler before AcceptData runs here.
            rbUseOwn.Checked = true; 
            AcceptData();
        }

        /// <summary>
        /// True only while showData fills the controls.
        /// </summary>
        private bool eventsDisabled = false;

        private void NumericPropertySettings_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Reselects the value each time the control is shown, but only when the edit can
                // currently take focus.
                if (ceValue.CanFocus)
                {
                    ceValue.SelectAll();
                }
            }
        }

        private void btnReset_EnabledChanged(object sender, EventArgs e)
        {
            // Shows the grey undo icon while reset is unavailable.
            if (btnReset.Enabled)
                btnReset.Image = Resources.Undo_16x16;
            else
                btnReset.Image = Resources.Undo_grey_16x16;
        }

        private void btnReset_Click(object sender, EventArgs e)
        {
            ResetData();
        }
    }
}
