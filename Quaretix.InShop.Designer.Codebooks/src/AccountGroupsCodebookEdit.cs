/*
 * Edit panel for one customer group, with name, price-list and discount fields plus a button.
 * LoadData copies the group into the fields, CheckData validates the name and StoreData writes the
 * fields back. The price-list combo carries an empty first entry, so combo index n stands for
 * priceLists[n - 1]. LoadData and StoreData both depend on that offset.
 */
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
        /// <summary>
        /// These text IDs serve both as the field labels and in the empty-field message from
        /// CheckData.
        /// </summary>
        private const int TEXT_NAME = 742;
        private const int TEXT_PRICELIST = 724;
        private const int TEXT_DISCOUNT = 1421;

        private AVLabeledEdit leName;
        private ComboBox cbPriceList;
        private Label lblPriceList;
        private LabeledCurrencyEdit leDiscount;
        private Button btnShowAccounts;
        /// <summary>
        /// Fetched on the first LoadData and kept for the life of the control, so the combo indexes
        /// that StoreData reads always refer to the same list.
        /// </summary>
        private PriceListCollection priceLists;

        public AccountGroupsCodebookEdit()
        {
            leName = AddTextField("leName", 0, 300);
            cbPriceList = AddComboBox("cbPriceList", 1, 300);
            lblPriceList = AddLabel(cbPriceList, string.Empty);
            leDiscount = AddNumberField("leDiscount", 2, 120);
            btnShowAccounts = new Button();
            // The button sits 12 pixels under the discount field, and the control's height ends 10
            // pixels below the button.
            btnShowAccounts.Location = new Point(FIELD_LEFT, leDiscount.Bottom + 12);
            btnShowAccounts.Name = "btnShowAccounts";
            btnShowAccounts.Size = new Size(220, 23);
            btnShowAccounts.Click += new EventHandler(btnShowAccounts_Click);
            this.Controls.Add(btnShowAccounts);
            this.Size = new Size(330, btnShowAccounts.Bottom + 10);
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
            btnShowAccounts.Text = Infrastructure.LanguageManager.GetString(this, "btnShowAccounts");
        }

        public override BaseBusinessObject CreateNewItem()
        {
            return Infrastructure.BusinessCore.CreateAccountGroup(AccountGroup.EnumAccountGroupType.STANDARD);
        }

        protected override void LoadData()
        {
            leName.Text = ActualAccountGroup.Name;
            leDiscount.Value = ActualAccountGroup.AccountGroupDiscount;
            // The accounts are put into a stored group only.
            btnShowAccounts.Enabled = ActualAccountGroup.PrimaryKey > 0;

            if (priceLists == null)
                priceLists = Infrastructure.BusinessCore.GetPriceLists();
            cbPriceList.Items.Clear();
            // Index 0 means no price list.
            cbPriceList.Items.Add(string.Empty);
            int selected = 0;
            for (int i = 0; i < priceLists.Count; i++)
            {
                cbPriceList.Items.Add(priceLists[i].TextID);
                // For example, a match at i = 2 selects combo index 3. With no match, the empty
                // entry stays selected.
                if (priceLists[i].PrimaryKey == ActualAccountGroup.IDPriceList)
                    selected = i + 1;
            }
            cbPriceList.SelectedIndex = selected;
        }

        protected override bool CheckData(bool showMessage)
        {
            // A name made only of spaces counts as empty.
            if (leName.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leName, TEXT_NAME);
            return true;
        }

        protected override void StoreData()
        {
            ActualAccountGroup.Name = leName.Text.Trim();
            // Reverses the offset: index 3 gives priceLists[2], and index 0 clears the price list.
            ActualAccountGroup.PriceList = cbPriceList.SelectedIndex > 0 ? priceLists[cbPriceList.SelectedIndex - 1] : null;
            ActualAccountGroup.AccountGroupDiscount = leDiscount.Value;
        }

        protected override void SaveItem(bool checkVersion)
        {
            base.SaveItem(checkVersion);
            // Reached only when the base save returns without an exception. It lifts the
            // unsaved-group restriction that LoadData set.
            btnShowAccounts.Enabled = true;
        }

        public override string CurrentWindowText
        {
            // Unsaved groups give an empty title.
            get { return ActualAccountGroup != null && ActualAccountGroup.PrimaryKey > 0 ? ActualAccountGroup.Name : string.Empty; }
        }

        /// <summary>
        /// Zobrazi ucty ve skupine (codebook modulu Zakaznici), kde se zakaznici do skupiny pridavaji a odebiraji.
        /// </summary>
        private void btnShowAccounts_Click(object sender, EventArgs e)
        {
            try
            {
                // The Guid selects the target module, which receives the current group as its
                // single argument.
                Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7B5C485D-35E2-437b-96D9-74874800D58E}"), "ShowAccountsInAccountGroup", new object[] { ActualAccountGroup });
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }
    }
}
