/*
 * Edits the date default of one product property. Two radio buttons choose between inheriting the
 * property's default and storing an own date in DB_DefaultDate, where DateTime.MinValue stands for
 * inheriting. The host sets CodebookEdit first, then calls ShowData, which draws the current
 * object and keeps originalObject for the reset button. User changes go through the handlers into
 * AcceptData, which writes the object and raises OnDataChanged. The eventsDisabled flag stops
 * showData's own control updates from feeding back into those handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Properties;

namespace Quaretix.InShop.Designer.Modules.PropertiesSettings
{
    public partial class DatePropertySettings : UserControl, IProductPropertyInterface
    {
        public DatePropertySettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set through CodebookEdit. Every other member dereferences it, so it must be assigned
        /// before ShowData or any event handler runs.
        /// </summary>
        private ProductsCodebookEdit codebookEdit;

        public event EventHandler OnDataChanged;

        private void UpdateGUI()
        {
            lblValue.Text = codebookEdit.Infrastructure.LanguageManager.GetString(776);
            cbUseDefault.Text = codebookEdit.Infrastructure.LanguageManager.GetString(775);
            codebookEdit.Infrastructure.LanguageManager.LocalizeControl(this);
        }

        public ProductsCodebookEdit CodebookEdit
        {
            get
            {
                return codebookEdit;
            }
            set
            {
                codebookEdit = value;
                // Assigning runs UpdateGUI at once, so the value needs a non-null Infrastructure
                // with its LanguageManager.
                UpdateGUI();
            }
        }

        public BusinessLayer.EnumPropertyType PropertyType
        {
            get
            {
                return BusinessLayer.EnumPropertyType.DATETIME;
            }
        }

        /// <summary>
        /// Source that ResetData copies back onto the edited object. It is null for an object whose
        /// save state is INSERTED, and then reset does nothing.
        /// </summary>
        private BusinessLayer.ProductPropertyRefinement originalObject;

        /// <summary>
        /// Zobrazi data v GUI.
        /// </summary>
        public void ShowData()
        {
            // showData tolerates a null ActualObjectProperty, but the save-state checks below do
            // not, so ShowData needs an object to be selected.
            showData();

            // ulozime si originalni objekt jen pokud je objekt perzistentni (kvuli rychlosti)
            if (codebookEdit.ActualObjectProperty.GetTotalSaveState() != BusinessLayer.EnumSaveState.INSERTED)
            {
                originalObject = new Quaretix.InShop.BusinessLayer.ProductPropertyRefinement(codebookEdit.Infrastructure.BusinessCore, codebookEdit.ActualObjectProperty.PrimaryKey);
            }
            else
                originalObject = null;

            // Reset starts enabled only when the object already has unsaved updates (UPDATED).
            // INSERTED or unchanged objects start with it greyed.
            btnReset.Enabled = codebookEdit.ActualObjectProperty.GetTotalSaveState() == BusinessLayer.EnumSaveState.UPDATED;
        }

        /// <summary>
        /// Provede reset dat.
        /// </summary>
        private void ResetData()
        {
            if (originalObject != null)
            {
                // Overwrites the edited object with the stored copy, then redraws. The save state
                // is read again afterwards because the copy may change it.
                originalObject.CopyTo(codebookEdit.ActualObjectProperty);
                showData();

                btnReset.Enabled = codebookEdit.ActualObjectProperty.GetTotalSaveState() == BusinessLayer.EnumSaveState.UPDATED;
                if (OnDataChanged != null)
                    OnDataChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Focus na vhodny control.
        /// </summary>
        public void Focus()
        {
            dtpDate.Focus();
        }


        /// <summary>
        /// True while showData sets control values, so the CheckedChanged and ValueChanged handlers
        /// return at once instead of writing back and redrawing in a loop.
        /// </summary>
        private bool eventsDisabled = false;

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
        /// Zobrazi data v GUI.
        /// </summary>
        private void showData()
        {
            eventsDisabled = true;
            try
            {
                ulPropertyName.Text = codebookEdit.Infrastructure.LanguageManager.GetString(806);

                lblDefValue.Text = getDefaultValue();

                if (codebookEdit.ActualObjectProperty != null)
                {
                    // DB_DefaultDate equal to DateTime.MinValue marks "use the property default".
                    // AcceptData writes that same value when rbUseDefault is checked, so both
                    // places must keep the same marker.
                    if (codebookEdit.ActualObjectProperty.DB_DefaultDate == DateTime.MinValue)
                    {
                        cbUseDefault.Checked = true;
                        rbUseDefault.Checked = true;
                        // The picker stays enabled in both modes, because picking a date is itself
                        // how the user switches to an own date (see dtpDate_ValueChanged).
                        lblValue.Enabled = dtpDate.Enabled = true;
                        // In default mode the picker shows DefaultDate so the user has a starting
                        // value if they switch to an own date. An unset date (DateTime.MinValue) is
                        // below the picker's range, so the current date is shown instead.
                        dtpDate.Value = codebookEdit.ActualObjectProperty.DefaultDate == DateTime.MinValue ? DateTime.Now : codebookEdit.ActualObjectProperty.DefaultDate;
                    }
                    else
                    {
                        cbUseDefault.Checked = false;
                        rbUseOwn.Checked = true;
                        lblValue.Enabled = dtpDate.Enabled = true;
                        dtpDate.Value = codebookEdit.ActualObjectProperty.DB_DefaultDate;
                    }
                }
            }
            finally
            {
                eventsDisabled = false;
            }
        }

        /// <summary>
        /// Wired to both radio buttons and the hidden check box, so one click may run it once per
        /// button whose state changes. AcceptData reads only rbUseDefault, so each run stores the
        /// same result, and showData then redraws from the object.
        /// </summary>
        private void cbUseDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (eventsDisabled) return;

            AcceptData();
            showData();
        }
              
        /// <summary>
        /// Potvrdi data zadana v GUI a ulozi je do objektu.
        /// </summary>
        private void AcceptData()
        {
            if (rbUseDefault.Checked)
                codebookEdit.ActualObjectProperty.DB_DefaultDate = DateTime.MinValue;
            else
                codebookEdit.ActualObjectProperty.DB_DefaultDate = dtpDate.Value;

            // After any edit, reset is offered whenever a stored copy exists, even if the edit
            // restored the old value.
            btnReset.Enabled = originalObject != null;

            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
        }       

        private void btnReset_Click(object sender, EventArgs e)
        {
            ResetData();
        }

        private void btnReset_EnabledChanged(object sender, EventArgs e)
        {
            if (btnReset.Enabled)
                btnReset.Image = Resources.Undo_16x16;
            else
                btnReset.Image = Resources.Undo_grey_16x16;
        }

        private void dtpDate_ValueChanged(object sender, EventArgs e)
        {
            if (eventsDisabled) return;
            // Checking rbUseOwn first runs cbUseDefault_CheckedChanged when the mode changes,
            // which already stores the picked date. The following AcceptData covers the case where
            // the button was already checked.
            rbUseOwn.Checked = true;
            AcceptData();
        }
    }
}
