/*
 * A wizard page where the user picks the currency of imported prices and the price list they go
 * into. On its first LoadConfig it fills both combos from the business core, preselecting the
 * active currency and the profile's default price list. It then overrides those choices with the
 * keys saved in SQL config. ValidateForm requires both selections and then calls FillData, which
 * writes the chosen keys into the shared ImportData and saves them back to SQL config for the next
 * run. FillData uses the data captured by LoadConfig, so LoadConfig must run first.
 */
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
	public partial class PriceImportWizzItem : UserControl, IWizzardItem
	{
        private ImportData data = null;
        /// <summary>
        /// Filling and restoring happen only once per instance, so a later LoadConfig, such as
        /// after Back, keeps whatever the user had selected.
        /// </summary>
        private bool FirstRun = true;

		public PriceImportWizzItem()
		{
			InitializeComponent();
		}

        #region IWizzardItem Members

        /// <summary>
        /// Validation has a side effect: once both combos have a selection, the choices are copied
        /// into the shared data and SQL config right away.
        /// </summary>
        bool IWizzardItem.ValidateForm()
        {
            bool ok = cbCurrencies.SelectedItem != null && cbPriceLists.SelectedItem != null;
            if (ok) ((IWizzardItem)this).FillData();

            return ok;
        }

        void IWizzardItem.LoadConfig(IExchangeData ExchangeData)
        {
            (this.ParentForm as WizzForm).PictureVisible = true;
            // Kept for FillData; if the wizard passes anything other than ImportData, this becomes
            // null.
            data = ExchangeData as ImportData;
            int loc;

            if (FirstRun)
            {
                UpdateGui();
                // A saved key replaces the default picked in UpdateGui; if no item has that key,
                // the UpdateGui selection stays.
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "PRICEIMPORT_CURRENCY"))
                {
                    loc = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(InstanceInfo.GetSQLConfigModuleSectionName(), "PRICEIMPORT_CURRENCY");
                    for (int cnt = 0; cnt < cbCurrencies.Items.Count; cnt++)
                        if ((cbCurrencies.Items[cnt] as Currency).PrimaryKey == loc)
                        {
                            cbCurrencies.SelectedIndex = cnt;
                            break;
                        }
                }
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(InstanceInfo.GetSQLConfigModuleSectionName(), "PRICEIMPORT_PRICELIST"))
                {
                    loc = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(InstanceInfo.GetSQLConfigModuleSectionName(), "PRICEIMPORT_PRICELIST");
                    for (int cnt = 0; cnt < cbPriceLists.Items.Count; cnt++)
                        if ((cbPriceLists.Items[cnt] as PriceList).PrimaryKey == loc)
                        {
                            cbPriceLists.SelectedIndex = cnt;
                            break;
                        }
                }
                
            }
            FirstRun = false;
        }

        void UpdateGui()
        {
            lCurrency.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangePriceTypeID);
            lPriceList.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangeCurrencyID);
            lHeader.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ExchangePricelistsClarificationID);


            // Stays -1 when no currency matches the active one, and SelectedIndex -1 leaves the
            // combo empty, so ValidateForm fails until the user picks one.
            int sel = -1;
            // The try/finally makes sure EndUpdate runs and the combo repaints even if loading
            // throws.
            cbCurrencies.BeginUpdate();
            try
            {
                cbCurrencies.Items.Clear();

                CurrencyCollection cc = InstanceInfo.Infrastructure.BusinessCore.GetCurrencies();
                for (int cnt = 0; cnt < cc.Count; cnt++)
                {
                    cbCurrencies.Items.Add(cc[cnt]);
                    if (cc[cnt].PrimaryKey == InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveCurrency.IDCurrency)
                        sel = cnt;
                }
                cbCurrencies.SelectedIndex = sel;
            }
            finally { cbCurrencies.EndUpdate(); }
            
            cbPriceLists.BeginUpdate();
            try
            {
                cbPriceLists.Items.Clear();

                PriceListCollection pl = InstanceInfo.Infrastructure.BusinessCore.GetPriceLists();
                // The active profile's DefaultPriceListID value is cast to int and matched against
                // each price list's key to choose the initial selection.
                int defIndex = (int)(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile).GetValue("DefaultPriceListID");
                sel = -1;
                for (int cnt = 0; cnt < pl.Count; cnt++)
                {
                    cbPriceLists.Items.Add(pl[cnt]);
                    if (pl[cnt].PrimaryKey == defIndex) sel = cnt;
                }
                cbPriceLists.SelectedIndex = sel;
            }
            finally { cbPriceLists.EndUpdate(); }
        }

        void IWizzardItem.FillData()
        {
            // SpecialConds is created only when missing, so an existing object and its other
            // settings are reused.
            if ((data.SpecialConds) == null) data.SpecialConds = new SpecialImportProduct();
            // A missing selection is stored as key 0.
            data.SpecialConds.PriceListForPriceImport = cbPriceLists.SelectedItem != null ? (cbPriceLists.SelectedItem as PriceList).PrimaryKey : 0;
            data.SpecialConds.CurrencyForPriceImport = cbCurrencies.SelectedItem != null ? (cbCurrencies.SelectedItem as Currency).PrimaryKey : 0;
            
            // These persisted keys are what LoadConfig restores on the next first run.
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "PRICEIMPORT_CURRENCY", cbCurrencies.SelectedItem != null ? (cbCurrencies.SelectedItem as Currency).PrimaryKey : 0);
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "PRICEIMPORT_PRICELIST", cbPriceLists.SelectedItem != null ? (cbPriceLists.SelectedItem as PriceList).PrimaryKey : 0);
        }

        /// <summary>
        /// This page never blocks the wizard from closing.
        /// </summary>
        bool IWizzardItem.CancelAction()
        {
            return true;
        }

        private void cbCurrencies_Format(object sender, ListControlConvertEventArgs e)
        {
            // Combo items show as the text ID followed by the code in parentheses, for example
            // "Euro (EUR)".
            e.Value = string.Format("{0} ({1})", (e.ListItem as Currency).TextID, (e.ListItem as Currency).Code);
        }

        private void cbPriceLists_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = (e.ListItem as PriceList).TextID;
        }

        #endregion
    }
}
