/*
 * Edits a supplier's name and, once the supplier has a positive primary key, hosts a
 * SupplierPriceListsCodebook in a panel below the name field. LoadData, CheckData and StoreData
 * move the name between the field and the supplier, trimming it on the way back. The embedded
 * codebook is created on the first load of a keyed supplier and reused for later ones.
 * MasterFormClosing finalizes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Editace dodavatele: nazev a ceniky dodavatele (SupplierPriceListsCodebook).
    /// </summary>
    public class SuppliersCodebookEdit : CodebookEditControl
    {
        private const int TEXT_NAME = 742;

        private AVLabeledEdit leName;
        private Panel pnlPriceLists;
        private SupplierPriceListsCodebook priceListsCodebook;

        public SuppliersCodebookEdit()
        {
            leName = AddTextField("leName", 0, 300);
            pnlPriceLists = new Panel();
            pnlPriceLists.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Placed one ROW_HEIGHT below the name row and anchored on all four sides, so the
            // panel resizes with the edit control.
            pnlPriceLists.Location = new Point(FIELD_LEFT, 18 + ROW_HEIGHT);
            pnlPriceLists.Name = "pnlPriceLists";
            pnlPriceLists.Size = new Size(560, 300);
            this.Size = new Size(584, 380);
            this.Controls.Add(pnlPriceLists);
        }

        public Supplier ActualSupplier
        {
            get { return ActualItem as Supplier; }
        }

        public override void UpdateGUI()
        {
            leName.LabelText = GetText(TEXT_NAME);
        }

        public override BaseBusinessObject CreateNewItem()
        {
            return Infrastructure.BusinessCore.CreateSupplier();
        }

        protected override void LoadData()
        {
            leName.Text = ActualSupplier.Name;

            // The supplier's price lists can be edited only once the supplier exists.
            pnlPriceLists.Visible = ActualSupplier.PrimaryKey > 0;
            if (ActualSupplier.PrimaryKey <= 0)
                return;
            if (priceListsCodebook == null)
            {
                // On the first keyed load, the supplier is attached before InstantiateCodebook
                // places the codebook in the panel.
                priceListsCodebook = new SupplierPriceListsCodebook();
                priceListsCodebook.Supplier = ActualSupplier;
                CodebookHelper.InstantiateCodebook(pnlPriceLists, true, priceListsCodebook, Infrastructure, Infrastructure.InterModuleMethodInvoker);
            }
            else
            {
                // Later loads reuse the instance: switching Supplier and calling PrepareData
                // reloads it instead of adding a second codebook to the panel.
                priceListsCodebook.Supplier = ActualSupplier;
                priceListsCodebook.PrepareData();
            }
        }

        protected override bool CheckData(bool showMessage)
        {
            // A whitespace-only name counts as empty.
            if (leName.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leName, TEXT_NAME);
            return true;
        }

        protected override void StoreData()
        {
            ActualSupplier.Name = leName.Text.Trim();
        }

        public override string CurrentWindowText
        {
            get { return ActualSupplier != null && ActualSupplier.PrimaryKey > 0 ? ActualSupplier.Name : string.Empty; }
        }

        public override void MasterFormClosing()
        {
            // Null for a control that never loaded a keyed supplier, so there is then nothing to
            // finalize.
            if (priceListsCodebook != null)
                priceListsCodebook.FinalizeCodebook();
        }
    }
}
