/*
 * Edits the default yes/no value of the selectable property that the products codebook editor
 * currently has open. CodebookEdit must be set before ShowData. ShowData copies the stored default
 * into the check box while the showing flag is set, so the check-change handler writes back only
 * changes the user makes. A user change is stored on the property, raises OnDataChanged and then
 * tells the codebook editor that data changed.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.PropertiesForSelectionSettings
{
    /// <summary>
    /// Vychozi hodnota volitelneho parametru typu ano/ne.
    /// </summary>
    public class BooleanSelectablePropertySettings : UserControl, IProductSelectablePropertyInterface
    {
        public event EventHandler OnDataChanged;

        private UnderlineLabel ulPropertyName = new UnderlineLabel();
        private CheckBox chbDefault = new CheckBox();
        private bool showing = false;
        private ProductsCodebookEdit codebookEdit;

        public BooleanSelectablePropertySettings()
        {
            chbDefault.Dock = DockStyle.Top;
            ulPropertyName.Dock = DockStyle.Top;
            // Controls docked to the top that are added later end up nearer the top edge, so the
            // label shows above the check box.
            Controls.Add(chbDefault);
            Controls.Add(ulPropertyName);
            chbDefault.CheckedChanged += new EventHandler(chbDefault_CheckedChanged);
        }

        public ProductsCodebookEdit CodebookEdit
        {
            get { return codebookEdit; }
            set
            {
                codebookEdit = value;
                chbDefault.Text = codebookEdit.Infrastructure.LanguageManager.GetString(865/*Předdefinováná hodnota*/);
            }
        }

        public EnumPropertyType PropertyType
        {
            get { return EnumPropertyType.LOGICAL; }
        }

        public void ShowData()
        {
            showing = true;
            try
            {
                ulPropertyName.Text = codebookEdit.Infrastructure.LanguageManager.GetString(806/*Název parametru*/);
                // With no property selected, the box is disabled and keeps the checked state it
                // had before.
                chbDefault.Enabled = codebookEdit.ActualObjectSelectableProperty != null;
                if (codebookEdit.ActualObjectSelectableProperty != null)
                    chbDefault.Checked = codebookEdit.ActualObjectSelectableProperty.DefaultBool;
            }
            finally
            {
                showing = false;
            }
        }

        private void chbDefault_CheckedChanged(object sender, EventArgs e)
        {
            // Setting Checked in ShowData fires this handler; without this guard, showing data
            // would write it back and mark the record as changed.
            if (showing) return;
            // The value is written to DB_DefaultBool, while ShowData reads DefaultBool.
            codebookEdit.ActualObjectSelectableProperty.DB_DefaultBool = chbDefault.Checked;
            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
            codebookEdit.DataChanged();
        }
    }
}
