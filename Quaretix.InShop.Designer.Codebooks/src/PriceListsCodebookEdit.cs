/*
 * Edits a price list. The name field writes TextID, and the read-only description field only shows
 * Description. The type combo stores its selected index as the type, and the supplier combo maps
 * onto a cached supplier list. New items start as UNASSIGNED and take the supplier of a supplier
 * price-list codebook when opened from one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Editace ceniku: nazev (TextID), popis (Description je tentyz TextID, jen ke cteni), typ ceniku a dodavatel.
    /// </summary>
    public class PriceListsCodebookEdit : CodebookEditControl
    {
        private const int TEXT_NAME = 742;
        private const int TEXT_DESCRIPTION = 491;
        private const int TEXT_TYPE = 695;
        private const int TEXT_SUPPLIER = 693;

        private AVLabeledEdit leName;
        private AVLabeledEdit leDescription;
        private ComboBox cbType;
        private Label lblType;
        private ComboBox cbSupplier;
        private Label lblSupplier;
        private SupplierCollection suppliers;

        public PriceListsCodebookEdit()
        {
            leName = AddTextField("leName", 0, 300);
            leDescription = AddTextField("leDescription", 1, 300);
            // It is read-only because StoreData never writes Description back.
            leDescription.ReadOnly = true;
            cbType = AddComboBox("cbType", 2, 200);
            lblType = AddLabel(cbType, string.Empty);
            // Items follow the order Enum.GetNames returns, and the selected index is stored
            // directly as the type, so the code relies on the combo position equalling the enum
            // value.
            foreach (string name in Enum.GetNames(typeof(PriceList.EnumPriceListType)))
                cbType.Items.Add(name);
            cbSupplier = AddComboBox("cbSupplier", 3, 300);
            lblSupplier = AddLabel(cbSupplier, string.Empty);
            this.Size = new Size(330, 200);
        }

        public PriceList ActualPriceList
        {
            get { return ActualItem as PriceList; }
        }

        public override void UpdateGUI()
        {
            leName.LabelText = GetText(TEXT_NAME);
            leDescription.LabelText = GetText(TEXT_DESCRIPTION);
            lblType.Text = GetText(TEXT_TYPE);
            lblSupplier.Text = GetText(TEXT_SUPPLIER);
        }

        public override BaseBusinessObject CreateNewItem()
        {
            PriceList priceList = Infrastructure.BusinessCore.CreateNewPriceList();
            priceList.Type = (short)PriceList.EnumPriceListType.UNASSIGNED;
            // masterEditForm may be null, and its codebook is used only when it is a
            // SupplierPriceListsCodebook.
            SupplierPriceListsCodebook codebook = masterEditForm != null ? masterEditForm.objCodebook as SupplierPriceListsCodebook : null;
            if (codebook != null)
                priceList.Supplier = codebook.Supplier;
            return priceList;
        }

        protected override void LoadData()
        {
            leName.Text = ActualPriceList.TextID;
            leDescription.Text = ActualPriceList.Description;
            int type = ActualPriceList.Type;
            // A stored type outside the combo range, such as -1 or a value past the last name,
            // selects UNASSIGNED instead of throwing.
            cbType.SelectedIndex = type >= 0 && type < cbType.Items.Count ? type : (int)PriceList.EnumPriceListType.UNASSIGNED;

            // Suppliers are read once per editor and reused on later loads. StoreData indexes the
            // same list, so it has to stay the list the combo was filled from.
            if (suppliers == null)
                suppliers = Infrastructure.BusinessCore.GetSuppliers();
            cbSupplier.Items.Clear();
            // Entry 0 is the empty choice for no supplier, so supplier i sits at combo index i +
            // 1. For example, a match at suppliers[2] selects index 3; with no match, the empty
            // entry stays selected.
            cbSupplier.Items.Add(string.Empty);
            int selected = 0;
            for (int i = 0; i < suppliers.Count; i++)
            {
                cbSupplier.Items.Add(suppliers[i].Name);
                if (suppliers[i].PrimaryKey == ActualPriceList.IDSupplier)
                    selected = i + 1;
            }
            cbSupplier.SelectedIndex = selected;
        }

        protected override bool CheckData(bool showMessage)
        {
            if (leName.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leName, TEXT_NAME);
            return true;
        }

        protected override void StoreData()
        {
            ActualPriceList.TextID = leName.Text.Trim();
            ActualPriceList.Type = (short)cbType.SelectedIndex;
            // Index 0 stores no supplier, and index 3 maps back to suppliers[2].
            ActualPriceList.Supplier = cbSupplier.SelectedIndex > 0 ? suppliers[cbSupplier.SelectedIndex - 1] : null;
        }
    }
}
