/*
 * Edits a goods property. The name and description are read through ReadLanguageText, while the
 * unit and two order flags are plain fields. The value type is picked from a combo filled with the
 * EnumPropertyType names, and the stored type is offset by one from the combo index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Editace parametru zbozi: nazev a popis v aktivnim jazyce, jednotka, typ hodnoty a priznaky
    /// pouziti v objednavce.
    /// </summary>
    public class PropertiesCodebookEdit : CodebookEditControl
    {
        private const int TEXT_NAME = 742;
        private const int TEXT_DESCRIPTION = 491;
        private const int TEXT_TYPE = 695;

        private AVLabeledEdit leName;
        private AVLabeledEdit leDescription;
        private AVLabeledEdit leUnit;
        private ComboBox cbType;
        private Label lblType;
        private CheckBox cbMustChoose;
        private CheckBox cbWriteToOrder;

        public PropertiesCodebookEdit()
        {
            leName = AddTextField("leName", 0, 300);
            leDescription = AddTextField("leDescription", 1, 300);
            leUnit = AddTextField("leUnit", 2, 100);
            cbType = AddComboBox("cbType", 3, 200);
            lblType = AddLabel(cbType, string.Empty);
            foreach (string name in Enum.GetNames(typeof(EnumPropertyType)))
                cbType.Items.Add(name);
            cbMustChoose = AddCheckBox("cbMustChoose", 4, 300);
            cbWriteToOrder = AddCheckBox("cbWriteToOrder", 5, 300);
            // It sits 24 pixels under the must-choose box instead of at its own row position.
            cbWriteToOrder.Top = cbMustChoose.Top + 24;
            this.Size = new Size(330, 250);
        }

        public Property ActualProperty
        {
            get { return ActualItem as Property; }
        }

        public override void UpdateGUI()
        {
            leName.LabelText = GetText(TEXT_NAME);
            leDescription.LabelText = GetText(TEXT_DESCRIPTION);
            leUnit.LabelText = Infrastructure.LanguageManager.GetString(this, "leUnit");
            lblType.Text = GetText(TEXT_TYPE);
            cbMustChoose.Text = Infrastructure.LanguageManager.GetString(this, "cbMustChoose");
            cbWriteToOrder.Text = Infrastructure.LanguageManager.GetString(this, "cbWriteToOrder");
        }

        public override BaseBusinessObject CreateNewItem()
        {
            Property property = Infrastructure.BusinessCore.CreateProperty();
            // New properties start as STRING, the same type LoadData falls back to.
            property.Type = (short)EnumPropertyType.STRING;
            return property;
        }

        protected override void LoadData()
        {
            leName.Text = ReadLanguageText(() => ActualProperty.Name);
            leDescription.Text = ReadLanguageText(() => ActualProperty.Description);
            leUnit.Text = ActualProperty.Unit;
            // EnumPropertyType starts at 1, the combo at 0.
            int type = ActualProperty.Type - 1;
            // With Type 1 the combo selects index 0. A stored 0 gives -1, and a value past the
            // last name gives an index out of range; in both cases the combo shows STRING instead.
            cbType.SelectedIndex = type >= 0 && type < cbType.Items.Count ? type : (int)EnumPropertyType.STRING - 1;
            // The type of a saved property fixes how its values are stored, so it is chosen only once.
            cbType.Enabled = ActualProperty.PrimaryKey <= 0;
            cbMustChoose.Checked = ActualProperty.MustChoose;
            cbWriteToOrder.Checked = ActualProperty.WriteToOrder;
        }

        protected override bool CheckData(bool showMessage)
        {
            if (leName.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leName, TEXT_NAME);
            return true;
        }

        protected override void StoreData()
        {
            ActualProperty.Name = leName.Text.Trim();
            ActualProperty.Description = leDescription.Text.Trim();
            ActualProperty.Unit = leUnit.Text.Trim();
            // Index 0 stores Type 1. A disabled combo keeps the loaded index, so a saved property
            // writes back the type it was loaded with, or STRING if that was out of range.
            ActualProperty.Type = (short)(cbType.SelectedIndex + 1);
            ActualProperty.MustChoose = cbMustChoose.Checked;
            ActualProperty.WriteToOrder = cbWriteToOrder.Checked;
        }

        public override string CurrentWindowText
        {
            // An unsaved property gives an empty window title.
            get { return ActualProperty != null && ActualProperty.PrimaryKey > 0 ? ActualProperty.Name : string.Empty; }
        }
    }
}
