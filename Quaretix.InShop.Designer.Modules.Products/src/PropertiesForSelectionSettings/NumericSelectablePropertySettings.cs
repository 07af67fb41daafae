/*
 * Edits the default number of the selectable property currently chosen in the products codebook,
 * following the same flow as the date editor. CodebookEdit must be assigned first; its setter
 * localizes the label. ShowData loads DefaultNumber into the edit, or disables the edit and label
 * when no property is chosen. The edit starts at Int32.MinValue, which its value handler treats as
 * empty and turns into 0 before storing DB_DefaultNumber, raising OnDataChanged and calling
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
    public partial class NumericSelectablePropertySettings : UserControl, IProductSelectablePropertyInterface
    {
        public event EventHandler OnDataChanged;

        public NumericSelectablePropertySettings()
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
            get { return EnumPropertyType.NUMERIC; }
        }

        public void ShowData()
        {
            ulPropertyName.Text = codebookEdit.Infrastructure.LanguageManager.GetString(809/*Název vlastnosti*/);
            if (codebookEdit.ActualObjectSelectableProperty != null)
            {
                ceValue.Enabled = lblValue.Enabled = true;
                if (codebookEdit.ActualObjectSelectableProperty.DefaultNumber == Int32.MinValue)
                    ceValue.Value = codebookEdit.ActualObjectSelectableProperty.DefaultNumber;
                else
                    ceValue.Value = codebookEdit.ActualObjectSelectableProperty.DefaultNumber;
            }
            else
            {
                ceValue.Enabled = lblValue.Enabled = false;
            }
        }

        /// <summary>
        /// Int32.MinValue is the edit's empty value, so a cleared edit is stored as 0 rather than
        /// as the marker. For example, deleting the text gives MinValue and saves 0.
        /// </summary>
        private void ceValue_OnValueChanged(object sender, EventArgs e)
        {
            if (ceValue.Value == Int32.MinValue)
                ceValue.Value = 0;
            // Every accepted edit goes straight into the property object; there is no separate
            // save step in this control.
            codebookEdit.ActualObjectSelectableProperty.DB_DefaultNumber = ceValue.Value;
            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
            codebookEdit.DataChanged();
        }
    }
}
