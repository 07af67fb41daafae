using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Editace skupiny zakazniku: nazev, cenik skupiny a sleva skupiny.
    /// </summary>
    public class AccountGroupsCodebookEdit : CodebookEditControl
    {
        private const int TEXT_NAME = 742;
        private const int TEXT_PRICELIST = 724;
        private const int TEXT_DISCOUNT = 1421;

        private AVLabeledEdit leName;
        private ComboBox cbPriceList;
        private Label lblPriceList;
        private LabeledCurrencyEdit leDiscount;
        private PriceListCollection priceLists;

        public AccountGroupsCodebookEdit()
        {
            leName = AddTextField("leName", 0, 300);
            cbPriceList = AddComboBox("cbPriceList", 1, 300);
            lblPriceList = AddLabel(cbPriceList, string.Empty);
            leDiscount = AddNumberField("leDiscount", 2, 120);
            this.Size = new Size(330, 160);
        }

        public AccountGroup ActualAccountGroup
        {
            get { return ActualItem as AccountGroup; }
        }

        public override void UpdateGUI()
        {
            leName.LabelText = GetText(TEXT_NAME);
            lblPriceList.Text = GetText(TEXT_PRICELIST);
            leDiscount.LabelText = GetText(TEXT_DISCOUNT);
        }

        public override BaseBusinessObject CreateNewItem()
        {
            return Infrastructure.BusinessCore.CreateAccountGroup(AccountGroup.EnumAccountGroupType.STANDARD);
        }

        protected override void LoadData()
        {
            leName.Text = ActualAccountGroup.Name;
            leDiscount.Value = ActualAccountGroup.AccountGroupDiscount;

            if (priceLists == null)
                priceLists = Infrastructure.BusinessCore.GetPriceLists();
            cbPriceList.Items.Clear();
            cbPriceList.Items.Add(string.Empty);
            int selected = 0;
            for (int i = 0; i < priceLists.Count; i++)
            {
                cbPriceList.Items.Add(priceLists[i].TextID);
                if (priceLists[i].PrimaryKey == ActualAccountGroup.IDPriceList)
                    selected = i + 1;
            }
            cbPriceList.SelectedIndex = selected;
        }

        protected override bool CheckData(bool showMessage)
        {
            if (leName.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leName, TEXT_NAME);
            return true;
        }

        protected override void StoreData()
        {
            ActualAccountGroup.Name = leName.Text.Trim();
            ActualAccountGroup.PriceList = cbPriceList.SelectedIndex > 0 ? priceLists[cbPriceList.SelectedIndex - 1] : null;
            ActualAccountGroup.AccountGroupDiscount = leDiscount.Value;
        }

        public override string CurrentWindowText
        {
            get { return ActualAccountGroup != null && ActualAccountGroup.PrimaryKey > 0 ? ActualAccountGroup.Name : string.Empty; }
        }
    }
}
