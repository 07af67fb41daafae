/*
 * Lets the user choose the default text value of the current value-list product property from a
 * drop-down of that property's values. ShowData rebuilds the list from
 * codebookEdit.ActualObjectProperty and preselects the stored default while showing is set, so the
 * selection handler ignores those changes. A selection made by the user is written to
 * DefaultPropertyTextValue and raises OnDataChanged. CodebookEdit must be set before ShowData.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.PropertiesSettings
{
    /// <summary>
    /// Hodnota parametru typu seznam hodnot: vyber jedne z hodnot vlastnosti.
    /// </summary>
    public class ValueListPropertySettings : UserControl, IProductPropertyInterface
    {
        public event EventHandler OnDataChanged;

        private UnderlineLabel ulPropertyName = new UnderlineLabel();
        private ComboBox cbValue = new ComboBox();
        private bool showing = false;
        private ProductsCodebookEdit codebookEdit;

        public ValueListPropertySettings()
        {
            // DropDownList allows no typed text, so every selected item is one of the
            // PropertyTextValue objects added in ShowData, which the cast in the handler relies
            // on.
            cbValue.DropDownStyle = ComboBoxStyle.DropDownList;
            cbValue.Dock = DockStyle.Top;
            ulPropertyName.Dock = DockStyle.Top;
            Controls.Add(cbValue);
            Controls.Add(ulPropertyName);
            cbValue.SelectedIndexChanged += new EventHandler(cbValue_SelectedIndexChanged);
        }

        public ProductsCodebookEdit CodebookEdit
        {
            get { return codebookEdit; }
            set { codebookEdit = value; }
        }

        public EnumPropertyType PropertyType
        {
            get { return EnumPropertyType.VALUELIST; }
        }

        public void ShowData()
        {
            showing = true;
            try
            {
                // The list is cleared first, so with no current property it stays empty and the
                // label keeps its old text; the early return still runs finally and resets
                // showing.
                cbValue.Items.Clear();
                ProductPropertyRefinement refinement = codebookEdit.ActualObjectProperty;
                if (refinement == null) return;
                ulPropertyName.Text = refinement.PropertyName;
                PropertyTextValueCollection values = refinement.Property.PropertyTextValues;
                for (int i = 0; i < values.Count; i++)
                {
                    cbValue.Items.Add(values[i]);
                    // The default is matched by IDPropertyTextValue, not by object identity. If no
                    // value matches, or there is no default, nothing is selected.
                    if (refinement.DefaultPropertyTextValue != null && values[i].IDPropertyTextValue == refinement.DefaultPropertyTextValue.IDPropertyTextValue)
                        cbValue.SelectedIndex = i;
                }
            }
            finally
            {
                showing = false;
            }
        }

        /// <summary>
        /// Declared with new, so it replaces Control.Focus only for calls made through this type;
        /// focus goes to the combo box, and only when it can take it.
        /// </summary>
        public new void Focus()
        {
            if (cbValue.CanFocus) cbValue.Focus();
        }

        private void cbValue_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A cleared selection is ignored, so the stored default is never set to null from
            // here.
            if (showing || cbValue.SelectedItem == null) return;
            codebookEdit.ActualObjectProperty.DefaultPropertyTextValue = (PropertyTextValue)cbValue.SelectedItem;
            if (OnDataChanged != null)
                OnDataChanged(this, EventArgs.Empty);
        }
    }
}
