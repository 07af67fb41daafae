/*
 * Edits a VAT rate's description and its per-country rates, shown in a grid with a read-only
 * country column and an editable rate column. Grid rows are tied to CountryVATRates by position
 * only: LoadData adds row i for rates[i], and StoreData writes row i back into rates[i]. Any
 * committed cell edit is reported through DataChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Editace sazby DPH: popis a vyse sazby v jednotlivych zemich.
    /// </summary>
    public class VATRatesCodebookEdit : CodebookEditControl
    {
        private const int TEXT_DESCRIPTION = 491;
        private const int TEXT_COUNTRY = 127;
        private const int TEXT_VATRATE = 700;

        private AVLabeledEdit leDescription;
        private DataGridView dgRates;
        private DataGridViewTextBoxColumn colCountry;
        private DataGridViewTextBoxColumn colRate;

        public VATRatesCodebookEdit()
        {
            leDescription = AddTextField("leDescription", 0, 300);

            dgRates = new DataGridView();
            colCountry = new DataGridViewTextBoxColumn();
            colRate = new DataGridViewTextBoxColumn();
            colCountry.Name = "colCountry";
            colCountry.ReadOnly = true;
            colCountry.Width = 180;
            colRate.Name = "colRate";
            colRate.Width = 90;
            colRate.ValueType = typeof(double);
            // Blocking added and deleted rows keeps the row count equal to the rates count, which
            // StoreData's index pairing relies on.
            dgRates.AllowUserToAddRows = false;
            dgRates.AllowUserToDeleteRows = false;
            dgRates.Columns.AddRange(new DataGridViewColumn[] { colCountry, colRate });
            dgRates.Location = new Point(FIELD_LEFT, 18 + ROW_HEIGHT);
            dgRates.Name = "dgRates";
            dgRates.RowHeadersVisible = false;
            dgRates.Size = new Size(300, 150);
            dgRates.CellValueChanged += new DataGridViewCellEventHandler(dgRates_CellValueChanged);
            this.Controls.Add(dgRates);
            // The control's height follows the grid's bottom edge plus a 10-pixel margin.
            this.Size = new Size(330, dgRates.Bottom + 10);
        }

        public VATRate ActualVATRate
        {
            get { return ActualItem as VATRate; }
        }

        public override void UpdateGUI()
        {
            leDescription.LabelText = GetText(TEXT_DESCRIPTION);
            colCountry.HeaderText = GetText(TEXT_COUNTRY);
            colRate.HeaderText = GetText(TEXT_VATRATE);
        }

        public override BaseBusinessObject CreateNewItem()
        {
            return Infrastructure.BusinessCore.CreateVatRate();
        }

        protected override void LoadData()
        {
            leDescription.Text = ActualVATRate.Description;
            // Rows are cleared first, so loading another VAT rate replaces them instead of
            // appending. A missing country shows as empty text.
            dgRates.Rows.Clear();
            CountryVATRateCollection rates = ActualVATRate.CountryVATRates;
            for (int i = 0; i < rates.Count; i++)
                dgRates.Rows.Add(rates[i].Country != null ? rates[i].Country.Name : string.Empty, rates[i].Rate);
        }

        protected override bool CheckData(bool showMessage)
        {
            if (leDescription.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leDescription, TEXT_DESCRIPTION);
            return true;
        }

        protected override void StoreData()
        {
            ActualVATRate.Description = leDescription.Text.Trim();
            CountryVATRateCollection rates = ActualVATRate.CountryVATRates;
            // Stops at the shorter of rates and rows. Example: 3 rates and 3 rows where row 1's
            // rate cell is null updates rates[0] and rates[2] and leaves rates[1] unchanged.
            for (int i = 0; i < rates.Count && i < dgRates.Rows.Count; i++)
            {
                object value = dgRates.Rows[i].Cells[colRate.Index].Value;
                if (value != null)
                    rates[i].Rate = Convert.ToDouble(value);
            }
        }

        public override string CurrentWindowText
        {
            get { return ActualVATRate != null && ActualVATRate.PrimaryKey > 0 ? ActualVATRate.Description : string.Empty; }
        }

        private void dgRates_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataChanged();
        }
    }
}
