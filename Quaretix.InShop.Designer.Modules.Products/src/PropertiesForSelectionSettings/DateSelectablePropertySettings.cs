/*
 * Edits the default date of the selectable property currently chosen in the products codebook.
 * CodebookEdit has to be assigned before ShowData or any picker change, because both reach
 * everything through codebookEdit; assigning it also localizes the label. ShowData fills the
 * picker from ActualObjectSelectableProperty, or disables the picker and its label when nothing is
 * selected. A picker change writes DB_DefaultDate back, raises OnDataChanged, then calls
 * codebookEdit.DataChanged().
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.PropertiesForSelectionSettings
{
    public partial class DateSelectablePropertySettings : UserControl, IProductSelectablePropertyInterface
    {
        public event EventHandler OnDataChanged;

        public DateSelectablePropertySettings()
        {
            InitializeComponent();
        }

        void UpdateGUI()
        {
            lblValue.Text = codebookEdit.Infrastructure.LanguageManager.GetString(865/*Předdefinováná hodnota*/);
        }

        ProductsCodebookEdit codebookEdit;
        public ProductsCodebookEdit CodebookEdit
        {
            get { return codebookEdit; }
            set
            {
                codebookEdit = value;
                UpdateGUI();
            }
        }

        public EnumPropertyType PropertyType
        {
            get { return EnumPropertyType.DATETIME; }
        }

        public void ShowData()
        {
            ulPropertyName.Text = codebookEdit.Infrastructure.LanguageManager.GetString(806/*Název parametru*/);
            // With no selectable property chosen, the picker stays disabled, so the value handler
            // below is not reached through the user.
            if (codebookEdit.ActualObjectSelectableProperty != null)
            {
                dtpDate.Enabled = lblValue.Enabled = true;
                // An unset date (DateTime.MinValue) is below the picker's range, so the current date is shown instead.
                if (codebookEdit.ActualObjectSelectableProperty.DefaultDate == DateTime.MinValue)
                    dtpDate.Value = DateTime.Now;
                else
                    dtpDate.Value = codebookEdit.ActualObjectSelectableProperty.DefaultDate;
            }
            else
            {
                dtpDate.Enabled = lblValue.Enabled = false;
            }
        }

        /// <summary>
        /// This also runs when ShowData assigns a different Value, so displaying a property writes
        /// the shown date back into DB_DefaultDate, including the current date chosen for an unset
        /// one.
        /// </summary>
        private void dtpDate_ValueChanged(object sender, EventArgs e)
        {
            codebookEdit.ActualObjectSelectableProperty.DB_DefaultDate = dtpDate.Value;
            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
            codebookEdit.DataChanged();

        }

    }
}
