/*
 * Shows and edits a product's prices and product relations inside the product editor control,
 * using three grids: dgPriceLists (one row per price list for the currency selected in
 * cbCurrencies), dgAmountPrices (quantity-discount prices of the end-price list) and dgRelations
 * (coupled products of the selected relation tab). dgPriceLists.Tag holds a List<int> that maps
 * each grid row to a price-list ID, and cbCurrencies.Tag maps each combo index to a currency ID;
 * the lookup helpers, the repaint code and the edit handlers all rely on these two lists.
 * ShowAllPriceLists fixes the row order on its first run and afterwards only repaints. An edit
 * starts in CellBeginEdit, which swaps the formatted text for the raw number; CellParsing then
 * writes the parsed value into a Price object on ActualItemObject, creating the price if it is
 * missing. Relations are shown sorted by their Ordering, with one blank row always kept at the end
 * of the grid.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Utils;

#endregion using directives

namespace Quaretix.InShop.Designer.Modules
{
    public partial class ProductsCodebookEdit : UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener
    {
        #region price lists

        /// <summary>
        /// Fills dgPriceLists for one currency in two passes: the first colours, labels and marks
        /// the role of each row, and the second writes the price values. The row order is built
        /// only while onlyRefreshPrice is false.
        /// </summary>
        private void ShowAllPriceLists(int currencyID)
        {
            // Y stores the price-list ID from the row mapping, not the row index. The point is
            // only used at the end, to decide whether UpdateRecalcPrices runs.
            Point selectedCell;
            if (dgPriceLists.SelectedCells.Count > 0) selectedCell = new Point(dgPriceLists.SelectedCells[0].ColumnIndex, ((List<int>)dgPriceLists.Tag)[dgPriceLists.SelectedCells[0].RowIndex]);
            else selectedCell = new Point(-1, -1);

            // The mapping list is created on first use and then kept. Later calls clear and refill
            // this same instance, so every helper that reads dgPriceLists.Tag sees the new order.
            if (dgPriceLists.Tag == null) dgPriceLists.Tag = new List<int>();
            List<int> priceListIDs = dgPriceLists.Tag as List<int>;

            // The order is rebuilt once. Setting onlyRefreshPrice below keeps the same rows in
            // place on later calls, for example after a currency change, and those calls only
            // repaint.
            if(!onlyRefreshPrice)
            {
                priceListIDs.Clear();
                PriceListCollection pricelists = infrastructure.BusinessCore.GetPriceLists();
                // The row count comes from the full price-list collection, and the loops below add
                // each of those IDs to the mapping once.
                dgPriceLists.RowCount = pricelists.Count;

                // The product's role lists go first in the fixed order buying, end, recommended;
                // IndexOf keeps out duplicates when one list has several roles. Example: lists A,
                // B, C, D, with C as both buying and end list and only B holding a price, give the
                // order C, B, A, D.
                if (ActualItemObject.BuyingPriceList != null)
                {
                    if (priceListIDs.IndexOf(ActualItemObject.BuyingPriceList.IDPriceList) == -1)
                    {
                        priceListIDs.Add(ActualItemObject.BuyingPriceList.IDPriceList);
                    }
                    stripBuying.Checked = true;
                }

                if (ActualItemObject.EndPriceList != null)
                {
                    if (priceListIDs.IndexOf(ActualItemObject.EndPriceList.IDPriceList) == -1) priceListIDs.Add(ActualItemObject.EndPriceList.IDPriceList);
                    stripEndPrice.Checked = true;
                }

                if (ActualItemObject.RecommendedPriceList != null)
                {
                    if (priceListIDs.IndexOf(ActualItemObject.RecommendedPriceList.IDPriceList) == -1) priceListIDs.Add(ActualItemObject.RecommendedPriceList.IDPriceList);
                    stripRecPrice.Checked = true;
                }
                // Only when the product has no role lists, the default price list from the active
                // profile is put on top instead.
                if(ActualItemObject.RecommendedPriceList==null &&
                   ActualItemObject.EndPriceList==null &&
                   ActualItemObject.BuyingPriceList==null)
                        if (priceListIDs.IndexOf((int) InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.GetValue("DefaultPriceListID")) == -1)
                            priceListIDs.Add((int) InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.GetValue("DefaultPriceListID"));

                // Next come the lists that hold a price in this currency with a net or gross value
                // set. The break stops at the first price found for a list, even when that price
                // is unspecified.
                for (int i = 0; i < pricelists.Count; i++)
                    for (int j = 0; j < ActualItemObject.Prices.Count; j++)
                        if (ActualItemObject.Prices[j].IDPriceList == pricelists[i].IDPriceList && ActualItemObject.Prices[j].IDCurrency == currencyID)
                        {
                            if (ActualItemObject.Prices[j].Value != ProductConstants.NOT_SPECIFIED_PRICE ||
                                ActualItemObject.Prices[j].ValueWithVat != ProductConstants.NOT_SPECIFIED_PRICE)
                            {
                                if (priceListIDs.IndexOf(pricelists[i].IDPriceList) == -1) priceListIDs.Add(pricelists[i].IDPriceList);
                            }
                            break;
                        }

                // All other price lists follow in collection order, so every list gets a row.
                for (int i = 0; i < pricelists.Count; i++)
                    if (priceListIDs.IndexOf(pricelists[i].IDPriceList) == -1) priceListIDs.Add(pricelists[i].IDPriceList);

                onlyRefreshPrice = true;
            }

            StringBuilder sb = new StringBuilder();

            // First pass: it sets name, placeholder text, colours, icon and role label for each
            // mapped row. sb collects the role names for the current row.
            for (int i = 0; i < priceListIDs.Count; i++)
            {
                sb.Length = 0;
                PriceList current = GetPriceListFromGridIndex(i);

                if (current != null && current.ISObject != null) dgPriceLists.Rows[i].Cells[1].Value = current.ISObject.TextID;
                // Both price cells start with localized text 73 in gray. The second pass replaces
                // it only where a value is specified.
                dgPriceLists.Rows[i].Cells[3].Value = dgPriceLists.Rows[i].Cells[2].Value = infrastructure.LanguageManager.GetString(73);

                dgPriceLists.Rows[i].Cells[1].Style.ForeColor = System.Drawing.SystemColors.ControlText;
                dgPriceLists.Rows[i].Cells[2].Style.ForeColor = System.Drawing.SystemColors.GrayText;
                dgPriceLists.Rows[i].Cells[3].Style.ForeColor = System.Drawing.SystemColors.GrayText;

                Color bkColor;
                // Odd zero-based indexes are the second, fourth… visible lines, which is why they
                // get the even-line theme colour.
                if (i % 2 != 0)
                {
                    dgPriceLists.Rows[i].Cells[3].Style.BackColor = bkColor = ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor;
                    dgPriceLists.Rows[i].Cells[2].Style.BackColor = bkColor = bkColor;
                    dgPriceLists.Rows[i].Cells[1].Style.BackColor = bkColor = bkColor;
                    dgPriceLists.Rows[i].Cells[0].Style.BackColor = bkColor;
                }
                else
                {
                    dgPriceLists.Rows[i].Cells[3].Style.BackColor = bkColor = ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor;
                    dgPriceLists.Rows[i].Cells[2].Style.BackColor = bkColor = bkColor;
                    dgPriceLists.Rows[i].Cells[1].Style.BackColor = bkColor = bkColor;
                    dgPriceLists.Rows[i].Cells[0].Style.BackColor = bkColor;
                }

                // Default icon. Each matching role block below overwrites colour and icon, so when
                // a list has several roles the last matching block decides its look, while sb
                // keeps every role name.
                dgPriceLists.Rows[i].Cells[0].Value = imageList.Images[9];
                // Buying role: light red tint, TAB_OWNFILES icon, label 758.
                if (ActualItemObject.BuyingPriceList != null)
                    if (ActualItemObject.BuyingPriceList.IDPriceList == current.IDPriceList)
                    {
                        dgPriceLists.Rows[i].Cells[3].Style.BackColor = bkColor = Color.FromArgb(255, 235, 235);
                        dgPriceLists.Rows[i].Cells[2].Style.BackColor = bkColor = bkColor;
                        dgPriceLists.Rows[i].Cells[1].Style.BackColor = bkColor = bkColor;
                        dgPriceLists.Rows[i].Cells[0].Style.BackColor = bkColor;
                        dgPriceLists.Rows[i].Cells[0].Value = imageList.Images[TAB_OWNFILES];
                        if (sb.Length > 0) sb.Append(", "); sb.Append(infrastructure.LanguageManager.GetString(758));
                    }

                // End-price role: light yellow tint, TAB_COMPONENTS icon, label 759.
                if (ActualItemObject.EndPriceList != null)
                    if (ActualItemObject.EndPriceList.IDPriceList == current.IDPriceList)
                    {
                        dgPriceLists.Rows[i].Cells[3].Style.BackColor = bkColor = Color.FromArgb(255, 255, 235);
                        dgPriceLists.Rows[i].Cells[2].Style.BackColor = bkColor = bkColor;
                        dgPriceLists.Rows[i].Cells[1].Style.BackColor = bkColor = bkColor;
                        dgPriceLists.Rows[i].Cells[0].Style.BackColor = bkColor;
                        dgPriceLists.Rows[i].Cells[0].Value = imageList.Images[TAB_COMPONENTS];
                        if (sb.Length > 0)
                            sb.Append(", ");
                        sb.Append(infrastructure.LanguageManager.GetString(759));
                    }

                // Recommended role: light green tint, icon 12, label 760.
                if (ActualItemObject.RecommendedPriceList != null)
                    if (ActualItemObject.RecommendedPriceList.IDPriceList == current.IDPriceList)
                    {
                        dgPriceLists.Rows[i].Cells[3].Style.BackColor = bkColor = Color.FromArgb(235, 255, 235);
                        dgPriceLists.Rows[i].Cells[2].Style.BackColor = bkColor = bkColor;
                        dgPriceLists.Rows[i].Cells[1].Style.BackColor = bkColor = bkColor;
                        dgPriceLists.Rows[i].Cells[0].Style.BackColor = bkColor;
                        dgPriceLists.Rows[i].Cells[0].Value = imageList.Images[12];
                        if (sb.Length > 0)
                            sb.Append(", ");
                        sb.Append(infrastructure.LanguageManager.GetString(760));
                    }

                // Mirrors the ordering rule: the default-list marker appears only when the product
                // has none of the three role lists.
                if(ActualItemObject.RecommendedPriceList==null &&
                   ActualItemObject.EndPriceList==null &&
                   ActualItemObject.BuyingPriceList==null)
                        if ((int) Infrastructure.BusinessCore.ActiveProfile.GetValue("DefaultPriceListID") == current.IDPriceList)
                        {
                            dgPriceLists.Rows[i].Cells[3].Style.BackColor = bkColor = Color.FromArgb(255, 255, 243);
                            dgPriceLists.Rows[i].Cells[2].Style.BackColor = bkColor = bkColor;
                            dgPriceLists.Rows[i].Cells[1].Style.BackColor = bkColor = bkColor;
                            dgPriceLists.Rows[i].Cells[0].Style.BackColor = bkColor;
                            dgPriceLists.Rows[i].Cells[0].Value = imageList.Images[13];

                            if (sb.Length > 0) sb.Append(", "); sb.Append(infrastructure.LanguageManager.GetString(2224));
                        }


                // A row with roles shows as the name, five spaces, then the role names in
                // parentheses, for example "Name     (r1, r2)".
                if (sb.Length > 0) dgPriceLists.Rows[i].Cells[1].Value = current.ISObject.TextID + "     (" + sb.ToString() + ")";

                // Cells 0 and 1 keep their role or stripe colour when selected, so selecting a row
                // does not hide its marking.
                dgPriceLists.Rows[i].Cells[0].Style.SelectionBackColor = dgPriceLists.Rows[i].Cells[1].Style.SelectionBackColor = dgPriceLists.Rows[i].Cells[0].Style.BackColor;
                dgPriceLists.Rows[i].Cells[1].Style.SelectionForeColor = System.Drawing.SystemColors.ControlText;

                dgPriceLists.Rows[i].Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgPriceLists.Rows[i].Cells[1].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dgPriceLists.Rows[i].Cells[2].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgPriceLists.Rows[i].Cells[3].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            }

            // Second pass: it writes values from the base price (MinAmount <= 0) of each list in
            // the selected currency. Rows without such a price keep the gray placeholder.
            for (int i = 0; i < priceListIDs.Count; i++)
            {
                Price current = GetPrice(i);

                if (current != null)
                {
                    if (current.Value != ProductConstants.NOT_SPECIFIED_PRICE)
                    {
                        dgPriceLists.Rows[i].Cells[2].Value = current.Currency.FormatPrice(current.Value);
                        dgPriceLists.Rows[i].Cells[2].Style.ForeColor = System.Drawing.SystemColors.ControlText;
                    }
                    else
                    {
                        // When only the gross value is set, the net cell shows localized text 2225
                        // instead of a number. The gross-column branch below does the same the
                        // other way round.
                        if (current.ValueWithVat != ProductConstants.NOT_SPECIFIED_PRICE)
                        {
                            dgPriceLists.Rows[i].Cells[2].Value = InstanceInfo.Infrastructure.LanguageManager.GetString(2225);
                        }
                        
                    }
                    if (current.ValueWithVat != ProductConstants.NOT_SPECIFIED_PRICE)
                    {
                        dgPriceLists.Rows[i].Cells[3].Value = current.Currency.FormatPrice(current.ValueWithVat);
                        dgPriceLists.Rows[i].Cells[3].Style.ForeColor = System.Drawing.SystemColors.ControlText;
                    }
                    else
                    {
                        if (current.Value != ProductConstants.NOT_SPECIFIED_PRICE)
                        {
                            dgPriceLists.Rows[i].Cells[3].Value = InstanceInfo.Infrastructure.LanguageManager.GetString(2225);
                        }
                    }
                }
            }

            // The recalculation runs only when a cell was selected before the refresh.
            if (selectedCell.X > -1 && selectedCell.Y > -1) 
            {
                UpdateRecalcPrices();
            }
        }

        #region Ceny podle mnozstevnich slev

        /// <summary>
        /// Rebuilds dgAmountPrices from scratch with the amount prices of the product's end-price
        /// list in the given currency.
        /// </summary>
        private void ShowAmountPrices(int currencyID)
        {
            int idPriceList = ActualItemObject.GetPriceListWithEndPrices();
            dgAmountPrices.Rows.Clear();
            PriceCollection prices= GetAmountPrices(currencyID, idPriceList);
            for (int i=0; i<prices.Count; i++)
            {
                int row = dgAmountPrices.Rows.Add();
                // Cell 0 keeps a reference to the Price object. dgPriceLists_CellParsing reads it
                // back to know which price an amount-grid edit changes.
                dgAmountPrices.Rows[row].Cells[0].Tag = prices[i];
                // Typing the value cells as double lets the grid sort and format them as numbers.
                dgAmountPrices.Rows[row].Cells[1].ValueType = typeof(double);
                dgAmountPrices.Rows[row].Cells[1].Value = prices[i].MinAmount;
                dgAmountPrices.Rows[row].Cells[2].ValueType = typeof(double);
                dgAmountPrices.Rows[row].Cells[2].Value = prices[i].Value;
                dgAmountPrices.Rows[row].Cells[3].ValueType = typeof(double);
                dgAmountPrices.Rows[row].Cells[3].Value = prices[i].ValueWithVat;

                formatAmountPriceRow(row);
            }
            // The buttons and the amount-price check are refreshed only after all rows exist.
            UpdateAmountPricesButtons();
            CheckAmountPrices(false);
        }

        /// <summary>
        /// Returns a new, manually filled collection with the amount end prices of one price list
        /// and currency, ordered by rising MinAmount.
        /// </summary>
        private PriceCollection GetAmountPrices(int currencyID, int idPriceList)
        {
            PriceCollection prices = new PriceCollection(Infrastructure.BusinessCore, "AmountPrices", ActualItemObject);
            prices.ManuallyFilled = true;

            // SortCollection returns positions, not items. For MinAmounts 10, 2, 5 it returns [1,
            // 2, 0], and the loop reads the prices through those positions so that the result
            // comes out ordered.
            List<int> sortedAmountPrices=BasicCollectionSorter.SortCollection(ActualItemObject.AmountEndPrices, "MinAmount", SortMode.Ascending);

            for (int i = 0; i < ActualItemObject.AmountEndPrices.Count; i++)
            {
                Price p = ActualItemObject.AmountEndPrices[sortedAmountPrices[i]];
                if (p.IDPriceList == idPriceList && p.IDCurrency == currencyID)
                {
                    prices.Add(p);
                }
            }

            return prices;
        }

        #endregion Ceny podle mnozstevnich slev

        /// <summary>
        /// Before editing, the formatted text or placeholder is swapped for the raw number, so the
        /// user edits a plain value. The cell is also painted in the Info colours to show that it
        /// is being edited.
        /// </summary>
        private void dgPriceLists_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            try
            {
                e.Cancel = false;

                dgPriceLists.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = SystemColors.InfoText;
                dgPriceLists.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = SystemColors.Info;

                Price current = GetPrice(e.RowIndex);

                // With no price the editor starts empty. An unspecified value starts as 0. Column
                // 2 edits the net value and any other column edits the gross value.
                if (current == null) dgPriceLists.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = "";
                else
                    if (e.ColumnIndex == 2)
                        dgPriceLists.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = current.Value == ProductConstants.NOT_SPECIFIED_PRICE ? 0 : current.Value;
                    else dgPriceLists.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = current.ValueWithVat == ProductConstants.NOT_SPECIFIED_PRICE ? 0 : current.ValueWithVat;

                // The editor is marked as changed when editing starts, even if the value then
                // stays the same.
                DataChanged();

            }
            catch (Exception ex)
            { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Only records which cell was edited, as a (column, row) point in the timer's Tag, and
        /// starts the timer, so the follow-up work runs after the grid has finished the end-edit
        /// event.
        /// </summary>
        private void dgPriceLists_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                timeFocusSender.Tag = new Point(e.ColumnIndex, e.RowIndex);
                timeFocusSender.Enabled = true;
            }
            catch (Exception ex)
            { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Normalizes both '.' and ',' to the current UI culture's currency decimal separator, then
        /// keeps only digits and that separator. With ',' as separator, "1..5" becomes "1,,5", then
        /// "1,5".
        /// </summary>
        private string RemoveAlphabetFromString(string value)
        {
            string decSep = System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator;

            // The doubled-separator replace runs once, so three or more separators in a row are
            // only partly collapsed.
            value = value.Trim().Replace(".", decSep).Replace(",", decSep).Replace(decSep + decSep, decSep);

            string allowedChars = "0123456789" + System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator;
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < value.Length; i++) if (allowedChars.IndexOf(value[i]) >= 0) sb.Append(value[i]);

            return sb.ToString();
        }

        /// <summary>
        /// Returns the first price of the product for this price list and the selected currency, at
        /// any MinAmount. If there is none, it adds a new price, so an edit on an empty row creates
        /// the record.
        /// </summary>
        private Price CreateOrGetPrice(int gridRowIndex, int idPriceList)
        {
            int currencyID = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];
            Price current = null;

            for (int i = 0; i < ActualItemObject.Prices.Count; i++)
                if (ActualItemObject.Prices[i].IDPriceList == idPriceList && ActualItemObject.Prices[i].IDCurrency == currencyID)
                {
                    current = ActualItemObject.Prices[i];
                    break;
                }

            if (current == null) current = ActualItemObject.AddNewPrice(infrastructure.BusinessCore.GetCurrency(currencyID), infrastructure.BusinessCore.GetPriceList(idPriceList));

            return current;
        }

        /// <summary>
        /// Looks up the base price (MinAmount &lt;= 0) for a grid row in the currently selected
        /// currency. It returns null when the product has no such price.
        /// </summary>
        private Price GetPrice(int gridRowIndex)
        {
            // Rows past the end of the mapping return null instead of throwing, so the repaint and
            // begin-edit code can call this for any row.
            if (gridRowIndex >= (dgPriceLists.Tag as List<int>).Count) return null;
            int idPriceList = (dgPriceLists.Tag as List<int>)[gridRowIndex];

            int currencyID = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];
            Price current = null;

            for (int i = 0; i < ActualItemObject.Prices.Count; i++)
                if (ActualItemObject.Prices[i].IDPriceList == idPriceList && ActualItemObject.Prices[i].IDCurrency == currencyID && ActualItemObject.Prices[i].MinAmount <= 0)
                {
                    current = ActualItemObject.Prices[i];
                    break;
                }

            return current;
        }

        /// <summary>
        /// Same lookup with a currency chosen by the caller. There is no bounds check here, so the
        /// row must exist in the mapping.
        /// </summary>
        private Price GetPrice(int gridRowIndex, int currencyID)
        {
            int idPriceList = (dgPriceLists.Tag as List<int>)[gridRowIndex];

            Price current = null;

            for (int i = 0; i < ActualItemObject.Prices.Count; i++)
                if (ActualItemObject.Prices[i].IDPriceList == idPriceList && ActualItemObject.Prices[i].IDCurrency == currencyID && ActualItemObject.Prices[i].MinAmount <= 0)
                {
                    current = ActualItemObject.Prices[i];
                    break;
                }

            return current;
        }

        /// <summary>
        /// Parses typed text for both price grids and writes it straight into the Price object. It
        /// sets ParsingApplied so the grid stores the parsed number instead of the text.
        /// </summary>
        private void dgPriceLists_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    // The direct price fields stay locked while the value is written. The finally
                    // block unlocks them even when parsing or writing throws.
                    lockDirectPriceFields();

                    try
                    {
                        double number = 0;
                        string val = string.Empty;
                        bool emptyCell = false;

                        // Only digits, ',' and '.' are kept. A cell left with none of them counts
                        // as empty.
                        val = RemoveAlphabet(e.Value.ToString().Trim());
                        emptyCell = val == string.Empty;

                        // Parsing is tried three ways: as typed, with '.' changed to ',', and with
                        // ',' changed to '.'. With a comma-decimal culture, "12,5 EUR" becomes
                        // "12,5" and parses to 12.5 on the first try.
                        if (!double.TryParse(val, out number))
                            if (!double.TryParse(val.Replace('.', ','), out number))
                                double.TryParse(val.Replace(',', '.'), out number);

                        // A zero result is accepted only if the culture-normalized form also
                        // parses, so "0" is still accepted. Otherwise ParsingApplied stays false
                        // and the grid falls back to its own parsing.
                        if (emptyCell || number != 0 || double.TryParse(RemoveAlphabetFromString(val), out number))
                        {
                            Price current = null;

                            // In the amount grid, the price comes from the row's cell 0 tag. In
                            // dgPriceLists, it is found or created from the row's mapped
                            // price-list ID.
                            if (sender == dgAmountPrices)
                            {
                                current = dgAmountPrices.Rows[e.RowIndex].Cells[0].Tag as Price;
                            }
                            else
                            {
                                int idPriceList = (dgPriceLists.Tag as List<int>)[e.RowIndex];
                                current = CreateOrGetPrice(e.RowIndex, idPriceList);
                            }

                            switch (e.ColumnIndex)
                            {
                                // Column 1 is the minimum amount. An empty cell sets it to 2.
                                case 1:
                                    double oldMinAmount=current.MinAmount;

                                    if (emptyCell) number = 2;

                                    // A changed minimum on a price that is not newly inserted is
                                    // not edited in place. The old price is removed from
                                    // AmountEndPrices by its ID, and a new amount price with the
                                    // same net and gross values takes its place.
                                    if (oldMinAmount != number && (((BaseBusinessObject)current).GetTotalSaveState() != EnumSaveState.INSERTED))
                                    {//zalozit novou, hodnota se musi zachovat.
                                        Price oldPrice = current;
                                        int idCurrency = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];

                                        int index = ActualItemObject.AmountEndPrices.IndexOf(current.IDPrice);
                                        ActualItemObject.AmountEndPrices.Remove(index);

                                        Currency cur = infrastructure.BusinessCore.GetCurrency(idCurrency);
                                        current = ActualItemObject.AddNewAmountPrice(cur, ActualItemObject.GetPriceListWithEndPricesEx(),-1);

                                        current.MinAmount = 0;
                                        current.Value = oldPrice.Value;
                                        current.ValueWithVat = oldPrice.ValueWithVat;

                                        dgAmountPrices.Rows[e.RowIndex].Cells[0].Tag = current;//priradit zpet index noveho.
                                    }
                                    

                                    current.MinAmount = number;
                                    break;
                                case 2:
                                    // Clearing a value column stores NOT_SPECIFIED_PRICE, which
                                    // the repaint code shows as the gray placeholder or as text
                                    // 2225.
                                    if (emptyCell) number = ProductConstants.NOT_SPECIFIED_PRICE;
                                    current.Value = number;
                                    break;
                                case 3:
                                    if (emptyCell) number = ProductConstants.NOT_SPECIFIED_PRICE;
                                    current.ValueWithVat = number;
                                    break;
                            }

                            // Parsed values are applied and the editor is marked as changed. Text
                            // that fails parsing reaches neither the Price object nor DataChanged.
                            e.ParsingApplied = true;
                            DataChanged();
                        }
                        else e.ParsingApplied = false;
                    }
                    finally
                    {
                        unlockDirectPriceFields();
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        /// <summary>
        /// Keeps only digits, ',' and '.', in the order typed, without normalizing them. For
        /// example "1 250,5 EUR" becomes "1250,5".
        /// </summary>
        private string RemoveAlphabet(string value)
        {
            string allowedChars = "0123456789,.";
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < value.Length; i++)
                if (allowedChars.IndexOf(value[i]) >= 0) sb.Append(value[i]);

            return sb.ToString();
        }

        /// <summary>
        /// A new currency re-renders the prices. Failures are logged and not passed on to the event
        /// source.
        /// </summary>
        private void cbCurrencies_SelectedIndexChanged(object sender, EventArgs e)
        {
            try { ShowPrices(); }
            catch (Exception ex)
            { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        #endregion price lists

        #region relations

        /// <summary>
        /// Maps the relation type of a tab to the coupling significance stored on CoupledProduct.
        /// Any unlisted type falls back to RECOMMENDED.
        /// </summary>
        private static CoupledProduct.EnumCoupledSignficance TranslateToEnum(ProductsRelationsType relType)
        {
            switch (relType)
            {
                case ProductsRelationsType.AlternativeProducts: return CoupledProduct.EnumCoupledSignficance.ALTERNATIVE;
                case ProductsRelationsType.BandedProducts: return CoupledProduct.EnumCoupledSignficance.BANDED;
                case ProductsRelationsType.GroupedProducts: return CoupledProduct.EnumCoupledSignficance.GROUPED;
                case ProductsRelationsType.RecommendedProducts: return CoupledProduct.EnumCoupledSignficance.RECOMMENDED;
                case ProductsRelationsType.SpeciallyRecommendedProducts: return CoupledProduct.EnumCoupledSignficance.SPECIALLYRECOMMENDED;
                default: return CoupledProduct.EnumCoupledSignficance.RECOMMENDED;
            }
        }

        /// <summary>
        /// Fills dgRelations with the coupled products of the selected relation type, sorted by
        /// their Ordering, followed by one blank row.
        /// </summary>
        private void ShowProductRelations()
        {
            try
            {
                // Returns early while the control or grids are being disposed, or before the grid
                // has at least two columns, so no cells are written into a grid that is not ready.
                if (this.Disposing || tcRelationTypes.Disposing || dgRelations.Disposing || dgRelations.Columns.Count < 2) return;
                if (actualItem == null) return;

                ProductsRelationsType currentType = getCurrentRelationsType();

                BasicCollection current = getCurrentRelatedCollection();
                dgRelations.Tag = current;

                // A relation type without a collection still gets a single blank row.
                if (current == null)
                {
                    dgRelations.RowCount = 0;
                    addEmptyRelationRow();
                    return;
                }

                // The extra row is the blank row at the end of the grid. Its cells are cleared
                // after the loop.
                dgRelations.RowCount = current.Count + 1;                 //+RelEmpty - vzdy na konci tabulky
                // The sorted index list is stored in the collection's Tag. Row i shows the item at
                // position Tag[i], not at position i.
                current.Tag = BasicCollectionSorter.SortCollection(current, "Ordering", SortMode.Ascending);

                for (int i = 0; i < current.Count; i++)
                {
                    Product product = null;
                    int index = (current.Tag as List<int>)[i];
                    // Items are cast to CoupledProduct. A row whose coupled product is null keeps
                    // its default cells and gets no Tag.
                    CoupledProduct current2 = current[index] as CoupledProduct;
                    product = current2.BandedProduct;

                    if (product != null)
                    {
                        string pName = string.Empty;
                        try { pName = product.ProductBase.GetLangAttrs(GetSelectedLanguageID()).Name; }
                        catch (Exception ex)
                        {
                            ProtocolSender.Instance.LogException(ex, infrastructure);
                        }

                        dgRelations.Rows[i].Tag = current2;
                        // Cells 1 and 2 both receive the Product object itself, not text. Cell 3
                        // gets the manufacturer name, or an empty string when there is no
                        // manufacturer.
                        dgRelations.Rows[i].Cells[1].Value = product;
                        dgRelations.Rows[i].Cells[2].Value = product;
                        dgRelations.Rows[i].Cells[3].Value = product.Manufacturer != null ? product.Manufacturer.Name : string.Empty;

                        dgRelations.Rows[i].Cells[0].Value = imageList.Images[8];
                        dgRelations.Rows[i].Cells[1].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        dgRelations.Rows[i].Cells[2].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        dgRelations.Rows[i].Cells[3].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        dgRelations.Rows[i].Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                        Color bkColor;
                        // Rows use the same alternating theme colours as the price-list grid.
                        if (i % 2 != 0)
                        {
                            dgRelations.Rows[i].Cells[3].Style.BackColor = bkColor = ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor;
                            dgRelations.Rows[i].Cells[2].Style.BackColor = bkColor = bkColor;
                            dgRelations.Rows[i].Cells[1].Style.BackColor = bkColor = bkColor;
                            dgRelations.Rows[i].Cells[0].Style.BackColor = bkColor;
                        }
                        else
                        {
                            dgRelations.Rows[i].Cells[3].Style.BackColor = bkColor = ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor;
                            dgRelations.Rows[i].Cells[2].Style.BackColor = bkColor = bkColor;
                            dgRelations.Rows[i].Cells[1].Style.BackColor = bkColor = bkColor;
                            dgRelations.Rows[i].Cells[0].Style.BackColor = bkColor;
                        }

                        for (int j = 0; j < dgRelations.Columns.Count; j++)
                        {
                            dgRelations.Rows[i].Cells[j].Style.ForeColor = System.Drawing.SystemColors.ControlText;

                        }
                    }
                }

                // Clears the trailing blank row so it never shows values left over from an earlier
                // fill.
                int lastRowEmpty = dgRelations.Rows.Count - 1;
                clearRelationsGridRow(lastRowEmpty);
                UpdateRelationButtons();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        /// <summary>
        /// Returns the product collection that matches the selected relation tab. An unmatched type
        /// gives null, which ShowProductRelations handles.
        /// </summary>
        private BasicCollection getCurrentRelatedCollection()
        {
            BasicCollection retval = null;
            switch (getCurrentRelationsType())
            {
                case ProductsRelationsType.BandedProducts: retval = ActualItemObject.BandedProducts; break;
                case ProductsRelationsType.GroupedProducts: retval = ActualItemObject.GroupedProducts; break;
                case ProductsRelationsType.RecommendedProducts: retval = ActualItemObject.RecommendedProducts; break;
                case ProductsRelationsType.SpeciallyRecommendedProducts: retval = ActualItemObject.SpeciallyRecommendedProducts; break;
                case ProductsRelationsType.AlternativeProducts: retval = ActualItemObject.AlternateProducts; break;
            }
            return retval;
        }

        /// <summary>
        /// Adds a row and clears the last row of the grid, so the grid ends with a blank row.
        /// </summary>
        private void addEmptyRelationRow()
        {
            int rowIndex = dgRelations.Rows.Add();
            int lastRowEmpty = dgRelations.Rows.Count - 1;
            clearRelationsGridRow(lastRowEmpty);
        }

        #endregion relations


    }
}
