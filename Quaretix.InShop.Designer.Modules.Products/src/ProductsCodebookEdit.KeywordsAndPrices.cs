/*
 * Handles the product editor's lookups, keyword list, descriptions, prices and category tree. Each
 * user change is written straight into the Product behind ActualItemObject, and DataChanged is
 * called where the product was changed. Keywords are kept in lbKeyWords. After every add, update
 * or delete they are joined with commas into the Keywords field of the language chosen in
 * tbLangAttrs. Prices are handled per currency: ShowCurrencies fills cbCurrencies and keeps a
 * parallel list of currency IDs in its Tag, and every price getter and setter indexes that list
 * with SelectedIndex, so ShowCurrencies must run before ShowPrices or any price access. The value
 * int.MinValue marks a price side as unset, and a price whose net and VAT values are both unset is
 * removed from the product.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.Modules
{
    public partial class ProductsCodebookEdit : UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener
    {
        #region svojstva
        /// <summary>
        /// Exposes the infrastructure field, which this code uses for codebook dialogs, language
        /// strings, business core lookups and exception logging.
        /// </summary>
        public DesignerInfrastructure Infrastructure
        {
            get { return this.infrastructure; }
            set { this.infrastructure = value; }
        }

        /// <summary>
        /// Typed view of actualItem. The getter casts, so it throws InvalidCastException if
        /// actualItem holds anything other than a Product, and it returns null when actualItem is
        /// null.
        /// </summary>
        public Product ActualItemObject
        {
            get { return (Product)actualItem; }
            set { actualItem = value; }
        }
        #endregion

        private void btnSelectVATRate_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the VAT rate codebook for picking. The product changes only when exactly
                // one item comes back, so an empty or multiple result leaves it as it was.
                List<BaseBusinessObject> selectedTypes = CodebookHelper.ShowCodebookForSelection(false, new VATRatesCodebook(), infrastructure, null);
                if (selectedTypes.Count == 1)
                {
                    // The chosen item is cast straight to VATRate, which relies on this codebook
                    // returning VAT rate objects.
                    ActualItemObject.VATRate = (VATRate)selectedTypes[0];
                    leVATRate.Text = ActualItemObject.VATRate.Description;
                    DataChanged();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void btnSelectManufacturer_Click(object sender, EventArgs e)
        {
            try
            {
                // Same single-pick pattern as the VAT rate button, here for the manufacturer; the
                // label shows the manufacturer's Name.
                List<BaseBusinessObject> selectedTypes = CodebookHelper.ShowCodebookForSelection(false, new ManufacturersCodebook(), infrastructure, null);
                if (selectedTypes.Count == 1)
                {
                    ActualItemObject.Manufacturer = (Manufacturer)selectedTypes[0];
                    leManufacturer.Text = ActualItemObject.Manufacturer.Name;
                    DataChanged();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void btnSelectSupplier_Click(object sender, EventArgs e)
        {
            try
            {
                // Same single-pick pattern again, for the supplier; the label shows the supplier's
                // Name.
                List<BaseBusinessObject> selectedTypes = CodebookHelper.ShowCodebookForSelection(false, new SuppliersCodebook(), infrastructure, null);
                if (selectedTypes.Count == 1)
                {
                    ActualItemObject.Supplier = (Supplier)selectedTypes[0];
                    leSupplier.Text = ActualItemObject.Supplier.Name;
                    DataChanged();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        /// <summary>
        /// Runs before the master form closes. When the description tab is shown and one of its
        /// editors has focus, the matching Leave handler is called directly. This copies the text
        /// being edited into the language attributes, and reports it through DataChanged, before
        /// closing.
        /// </summary>
        void IMasterEditControl.BeforeMasterFormClosing()
        {
            if (this.tcMain.SelectedTab == this.tpDescription)
            {
                if (ActiveControl == this.weDescription) tbDescription_Leave(this.weDescription, EventArgs.Empty);
                if (ActiveControl == this.weEnhancedDescription) tbEnhancedDescription_Leave(this.weEnhancedDescription, EventArgs.Empty);
            }
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateKeywordButtons();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void UpdateKeywordButtons()
        {
            // Adding needs a language chosen in tbLangAttrs, because keywords are stored per
            // language; a language ID of -1 disables the button.
            this.btnAddKeyWord.Enabled = !(tbLangAttrs.GetSelectedLanguageID() == -1);
            // Update and delete need at least one item and a selected index; SelectedIndex is -1
            // when nothing is selected.
            this.btnUpdateKeyWord.Enabled = (this.lbKeyWords.Items.Count > 0) && !(this.lbKeyWords.SelectedIndex < 0);
            this.btnDeleteKeyWord.Enabled = (this.lbKeyWords.Items.Count > 0) && !(this.lbKeyWords.SelectedIndex < 0);
        }

        /// <summary>
        /// Joins all list items with a bare comma and no spaces, e.g. items Red and Blue give
        /// "Red,Blue"; an empty list gives an empty string. This is the form written to the
        /// Keywords attribute.
        /// </summary>
        private string GetKeywords()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < lbKeyWords.Items.Count; i++)
            {
                sb.Append(lbKeyWords.Items[i]);
                if (i < lbKeyWords.Items.Count - 1) sb.Append(",");
            }
            return sb.ToString();
        }

        private void btnAddKeyWord_Click(object sender, EventArgs e)
        {
            try
            {
                string result = string.Empty;
                // Drops the old selection first, so what ends up selected comes from this input.
                lbKeyWords.SelectedItems.Clear();
                if (InputQuery.Show(infrastructure.LanguageManager.GetString(498), null, infrastructure.LanguageManager.GetString(2368), infrastructure.LanguageManager.GetString(500), string.Empty, infrastructure, out result))
                {
                    // The input may hold several keywords separated by commas; empty pieces are
                    // dropped and each piece is trimmed. Example: with Red and Blue in the list,
                    // the input "blue, Green,," selects the existing Blue instead of adding a
                    // duplicate, then appends Green and selects it.
                    foreach (string kw in result.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        bool keyWordFound = false;
                        string keyWord = kw.Trim();
                        // The duplicate check is case-insensitive through ToLower on both sides,
                        // which follows the current culture's casing rules.
                        for (int loop = 0; loop < lbKeyWords.Items.Count; loop++)
                            if (((string)lbKeyWords.Items[loop]).ToLower().CompareTo(keyWord.ToLower()) == 0)
                            {
                                keyWordFound = true;
                                lbKeyWords.SelectedIndex = loop;
                                break;
                            }

                        if (!keyWordFound)
                        {
                            lbKeyWords.Items.Add(keyWord);
                            // IndexOf finds the first equal string, which is the entry just added,
                            // because a case-insensitive duplicate would have been caught above.
                            if (lbKeyWords.Items.IndexOf(keyWord) > -1)
                            {
                                lbKeyWords.ClearSelected();
                                lbKeyWords.SelectedIndex = lbKeyWords.Items.IndexOf(keyWord);
                            }
                        }
                    }
                    // Writes the whole list back into the attribute of the selected language. If
                    // GetLanguageAttribute returns null, only the list changes, but DataChanged is
                    // still called.
                    ProductBaseLangAttrs kwLangAttr = (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());
                    if (kwLangAttr != null)
                    {
                        kwLangAttr.Keywords = GetKeywords();
                    }
                    DataChanged();
                }
                // Runs whether or not the dialog was confirmed, so the buttons match the cleared
                // or new selection.
                UpdateKeywordButtons();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void btnUpdateKeyWord_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.lbKeyWords.SelectedIndex != -1)
                {
                    string keyWord = (string)this.lbKeyWords.SelectedItem;
                    // The dialog is prefilled with the selected keyword and returns the edited
                    // text in keyWord; the list changes only when it returns true.
                    if (InputQuery.Show(infrastructure.LanguageManager.GetString(501), null, infrastructure.LanguageManager.GetString(502), infrastructure.LanguageManager.GetString(500), keyWord, infrastructure, out keyWord))
                    {
                        int index = this.lbKeyWords.SelectedIndex;
                        // The edited item is removed first, and its position is kept in index,
                        // where the replacement pieces are inserted.
                        this.lbKeyWords.Items.RemoveAt(this.lbKeyWords.SelectedIndex);
                        // For each comma-separated piece, any case-insensitive equal entry is
                        // removed, and index is shifted down by one when that entry sat before it.
                        // The piece is then inserted at index. Because every piece goes in at the
                        // same index, pieces end up in reverse order: A, B, C with B edited to
                        // "x,y" becomes A, y, x, C.
                        foreach (string kw in keyWord.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            keyWord = kw.Trim();
                            // Walks backwards so that removing an item does not skip the one after
                            // it.
                            for (int loop = lbKeyWords.Items.Count - 1; loop >= 0; loop--)
                                if (((string)lbKeyWords.Items[loop]).ToLower().CompareTo(keyWord.ToLower()) == 0)
                                {
                                    lbKeyWords.Items.RemoveAt(loop);
                                    if (loop < index) index--;
                                }
                            this.lbKeyWords.Items.Insert(index, keyWord);
                        }
                        this.lbKeyWords.SelectedItems.Clear();
                        // Math.Min keeps the selection in range. If every piece was empty, the
                        // edited item is simply gone; if the list is now empty, Count - 1 = -1 and
                        // the selection is cleared.
                        this.lbKeyWords.SelectedIndex = Math.Min(index, this.lbKeyWords.Items.Count - 1);
                        ProductBaseLangAttrs kwLangAttr = (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());
                        if (kwLangAttr != null)
                        {
                            kwLangAttr.Keywords = GetKeywords();
                        }
                        DataChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void btnDeleteKeyWord_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.lbKeyWords.SelectedIndex != -1)
                {
                    if (this.lbKeyWords.SelectedItems.Count > 0)
                    {
                        // Builds the comma-and-space list of the selected keywords that is
                        // formatted into the confirmation text of string 503.
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < this.lbKeyWords.SelectedItems.Count; i++)
                        {
                            sb.Append((string)this.lbKeyWords.SelectedItems[i]);
                            if (i < this.lbKeyWords.SelectedItems.Count - 1) sb.Append(", ");
                        }
                        DialogResult dr = StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(504), String.Format(infrastructure.LanguageManager.GetString(503), sb.ToString()), MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dr == DialogResult.Yes)
                        {
                            // Goes from the end so removals do not shift items still to be
                            // checked. An item is removed when its value is found among the
                            // selected items.
                            for (int loop = this.lbKeyWords.Items.Count - 1; loop >= 0; loop--)
                                if (!(this.lbKeyWords.SelectedItems.IndexOf(this.lbKeyWords.Items[loop]) < 0))
                                    this.lbKeyWords.Items.RemoveAt(loop);
                            this.lbKeyWords.SelectedItems.Clear();
                            // The first remaining keyword becomes selected, so update and delete
                            // stay usable.
                            if (this.lbKeyWords.Items.Count > 0) this.lbKeyWords.SelectedIndex = 0;
                        }
                        ProductBaseLangAttrs kwLangAttr = (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());
                        if (kwLangAttr != null)
                        {
                            kwLangAttr.Keywords = GetKeywords();
                        }
                        DataChanged();
                    }
                    UpdateKeywordButtons();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void tbDescription_Leave(object sender, EventArgs e)
        {
            try
            {
                // Finds the attribute for the language selected in tbLangAttrs; when none is
                // returned, the editor text is not stored.
                ProductBaseLangAttrs olda = (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());
                if (olda != null)
                {
                    string desc = getXhtmlBody(weDescription);
                    // Only a real difference is written and reported, so leaving the editor
                    // without edits does not mark the product as changed.
                    if (olda.Description != desc)
                    {
                        olda.Description = desc;
                        DataChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void tbEnhancedDescription_Leave(object sender, EventArgs e)
        {
            try
            {
                ProductBaseLangAttrs olda = (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());
                if (olda != null)
                {
                    // Same steps as tbDescription_Leave, but for the enhanced description editor
                    // and the EnhancedDescription field.
                    string desc = getXhtmlBody(weEnhancedDescription);
                    if (olda.EnhancedDescription != desc)
                    {
                        olda.EnhancedDescription = desc;
                        DataChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        /// <summary>
        /// Fills cbCurrencies with one name per currency and stores the IDs in a List&lt;int&gt; in
        /// its Tag in the same order, so combo index i maps to the ID of currencies[i].
        /// </summary>
        private void ShowCurrencies()
        {
            int newIndex = 0;
            // BeginUpdate, with EndUpdate in the finally block, suspends redrawing while the items
            // are rebuilt, even if the loop throws.
            this.cbCurrencies.BeginUpdate();
            try
            {
                cbCurrencies.Items.Clear();
                cbCurrencies.Tag = new List<int>();
                CurrencyCollection currencies = infrastructure.BusinessCore.GetCurrencies();
                for (int i = 0; i < currencies.Count; i++)
                {
                    string currencyName = string.Empty;
                    try
                    {
                        // Reading SelectedLangAttrs.Name may throw; the catch then searches the
                        // currency's language attributes for the infrastructure's default
                        // language.
                        currencyName = currencies[i].SelectedLangAttrs.Name;
                    }
                    catch
                    {
                        for (int langLoop = 0; langLoop < currencies[i].LanguageDependant.LanguageAttrs.Count; langLoop++)
                            if (((LanguageAttrs)currencies[i].LanguageDependant.LanguageAttrs[langLoop]).IDLanguage == infrastructure.DefaultLanguage.IDLanguage)
                            {
                                currencyName = ((LanguageAttrs)currencies[i].LanguageDependant.LanguageAttrs[langLoop]).Name;
                                break;
                            }
                        // If no default-language name was found, or the one found was empty, the
                        // currency's TextID is shown instead.
                        if (currencyName == string.Empty) currencyName = currencies[i].ISObject.TextID;
                    }
                    cbCurrencies.Items.Add(currencyName);
                    // Preselects the currency that the price module reports as active, read
                    // through InstanceInfo.Infrastructure rather than the infrastructure field;
                    // with no match, newIndex stays 0 and the first currency is selected.
                    if (currencies[i].IDCurrency == InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveCurrency.IDCurrency) newIndex = i;
                    (cbCurrencies.Tag as List<int>).Add(currencies[i].IDCurrency);
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
            finally
            {
                this.cbCurrencies.EndUpdate();
            }
            // The selection is set only after the list is complete and redrawing has resumed. With
            // no currencies the combo keeps no selection, and the price methods that index the Tag
            // list with it would then throw on index -1.
            if (cbCurrencies.Items.Count > 0) cbCurrencies.SelectedIndex = newIndex;
        }

        /// <summary>
        /// Linear search of the price-list IDs kept in dgPriceLists.Tag. Returns the position of
        /// idPriceList, or -1 if it is absent. Tag must hold a List&lt;int&gt;, otherwise the
        /// as-cast yields null and the loop throws.
        /// </summary>
        private int GetPriceGridRowIndex(int idPriceList)
        {
            int rowIndex = -1;
            for (int i = 0; i < (dgPriceLists.Tag as List<int>).Count; i++)
                if ((dgPriceLists.Tag as List<int>)[i] == idPriceList)
                {
                    rowIndex = i;
                    break;
                }
            return rowIndex;
        }


        /// <summary>
        /// Puts the same format on all six price fields; e.g. the symbol "EUR" gives "{0} EUR". A
        /// null currency leaves the formats unchanged.
        /// </summary>
        private void UpdatePriceFormat(Currency currency)
        {
            if (currency != null)
            {
                ceEndPrice.CurrencyFormat = ceEndPriceWithVat.CurrencyFormat = ceRecPrice.CurrencyFormat =
                    ceRecPriceWithVat.CurrencyFormat = ceBuyingPrice.CurrencyFormat =
                    ceBuyingPriceWithVat.CurrencyFormat = "{0} " + currency.Symbol;
            }
        }

        /// <summary>
        /// Maps a grid row to its PriceList by taking the ID at that position in dgPriceLists.Tag
        /// and searching the business core's price lists for it. Returns null when the tag list is
        /// empty, the index is past its end, or no list has that ID.
        /// </summary>
        private PriceList GetPriceListFromGridIndex(int index)
        {
            PriceList pricelist = null;
            if ((dgPriceLists.Tag as List<int>).Count > 0 && (dgPriceLists.Tag as List<int>).Count > index)
            {
                PriceListCollection priceLists = infrastructure.BusinessCore.GetPriceLists();
                for (int i = 0; i < priceLists.Count; i++)
                    if (priceLists[i].IDPriceList == (dgPriceLists.Tag as List<int>)[index])
                    {
                        pricelist = priceLists[i];
                        break;
                    }
            }
            return pricelist;
        }

        /// <summary>
        /// Finds the end price for the product's end price list in the currency selected in
        /// cbCurrencies. Unlike the buying and recommended lookups it does not require MinAmount 0,
        /// so the first price matching list and currency is returned. No match gives int.MinValue,
        /// the unset marker.
        /// </summary>
        private double GetEndPriceValue(bool withVat)
        {
            Price foundPrice = null;
            // Falls back to the profile's DefaultPriceListID when IDEndPriceList is not positive;
            // the profile value is cast to int, so it has to hold a boxed int.
            int iePriceListID = ActualItemObject.IDEndPriceList > 0 ? ActualItemObject.IDEndPriceList : (int)infrastructure.BusinessCore.ActiveProfile.GetValue("DefaultPriceListID");
            int ieCurrencyID = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];
            for (int loop = 0; loop < ActualItemObject.Prices.Count; loop++)
            {
                Price p = ActualItemObject.Prices[loop];
                if (p.IDPriceList == iePriceListID && p.IDCurrency == ieCurrencyID)
                {
                    foundPrice = p;
                    break;
                }
            }
            if (withVat)
                return foundPrice != null ? foundPrice.ValueWithVat : int.MinValue;
            else
                return foundPrice != null ? foundPrice.Value : int.MinValue;
        }

        /// <summary>
        /// Writes the net or VAT side of the end price, found the same way as in GetEndPriceValue.
        /// With no match, a new price is created only for a real value. It is added for the
        /// selected currency and the list from GetPriceListWithEndPricesEx, not the iePriceListID
        /// used for the search.
        /// </summary>
        private void SetEndPriceValue(bool withVat, double value)
        {
            Price foundPrice = null;
            int iePriceListID = ActualItemObject.IDEndPriceList > 0 ? ActualItemObject.IDEndPriceList : (int)infrastructure.BusinessCore.ActiveProfile.GetValue("DefaultPriceListID");
            int ieCurrencyID = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];
            for (int loop = 0; loop < ActualItemObject.Prices.Count; loop++)
            {
                Price p = ActualItemObject.Prices[loop];
                if (p.IDPriceList == iePriceListID && p.IDCurrency == ieCurrencyID)
                {
                    foundPrice = p;
                    break;
                }
            }
            if (foundPrice == null && value != int.MinValue)
            {
                Currency currency = infrastructure.BusinessCore.GetCurrency(ieCurrencyID);
                foundPrice = ActualItemObject.AddNewPrice(currency, ActualItemObject.GetPriceListWithEndPricesEx());
            }
            // Example: a price with Value 100 and ValueWithVat 121 stays after ValueWithVat is set
            // to int.MinValue. When Value is then also set to int.MinValue, both sides are unset
            // and the price is removed from Prices.
            if (foundPrice != null)
            {
                if (withVat) foundPrice.ValueWithVat = value;
                else foundPrice.Value = value;

                if (foundPrice.Value == int.MinValue && foundPrice.ValueWithVat == int.MinValue)
                {
                    //musíme smazat, protoze jsou hodnoty nastaveny na unset
                    int idxToRemove = ActualItemObject.Prices.IndexOf(foundPrice);
                    if (idxToRemove != -1)
                        ActualItemObject.Prices.Remove(idxToRemove);
                }

            }
            // CheckAmountPrices(false) runs after every end price write, whether a price was
            // changed, added, removed or not found.
            CheckAmountPrices(false);
        }

        /// <summary>
        /// Pairs each net field with its VAT field. When the sender holds the unset value
        /// int.MinValue, the partner's NullString becomes language string 73, otherwise 2225. A
        /// sender outside the six price fields changes nothing.
        /// </summary>
        private void PriceValueUpdated(CurrencyEdit sender)
        {
            CurrencyEdit s = null;

            if (sender == ceEndPrice) s = ceEndPriceWithVat;
            else
            if (sender == ceEndPriceWithVat) s = ceEndPrice;
            else
            if (sender == ceBuyingPrice) s = ceBuyingPriceWithVat;
            else
            if (sender == ceBuyingPriceWithVat) s = ceBuyingPrice;
            else
            if (sender == ceRecPrice) s = ceRecPriceWithVat;
            else
            if (sender == ceRecPriceWithVat) s = ceRecPrice;
            if (s != null)
            {
                double value = sender.Value;
                if (value == int.MinValue)
                    s.NullString = infrastructure.LanguageManager.GetString(73);
                else
                    s.NullString = infrastructure.LanguageManager.GetString(2225);
            }
        }

        /// <summary>
        /// Looks up the recommended price in the selected currency. It uses the product's
        /// recommended list, or the price module's default one when IDRecommendedPriceList is not
        /// positive, and counts only prices whose MinAmount is 0. A list ID of int.MinValue, or no
        /// match, gives int.MinValue.
        /// </summary>
        private double GetRecommendedPriceValue(bool withVat)
        {
            Price foundPrice = null;
            int iePriceListID = ActualItemObject.IDRecommendedPriceList > 0 ? ActualItemObject.IDRecommendedPriceList : infrastructure.BusinessCore.PriceModule.DefRecommendedPriceList.IDPriceList;
            int ieCurrencyID = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];
            if (iePriceListID != int.MinValue)
            {
                for (int loop = 0; loop < ActualItemObject.Prices.Count; loop++)
                {
                    Price p = ActualItemObject.Prices[loop];
                    if (p.IDPriceList == iePriceListID && p.IDCurrency == ieCurrencyID && p.MinAmount == 0)
                    {
                        foundPrice = p;
                        break;
                    }
                }
                if (withVat)
                    return foundPrice != null ? foundPrice.ValueWithVat : int.MinValue;
                else
                    return foundPrice != null ? foundPrice.Value : int.MinValue;
            }
            else
            {
                return int.MinValue;
            }
        }

        /// <summary>
        /// Same find, create and remove steps as SetEndPriceValue, with MinAmount 0 in the match. A
        /// new price goes to the recommended list fetched by ID through GetPriceList, and
        /// CheckAmountPrices is not called.
        /// </summary>
        private void SetRecommendedPriceValue(bool withVat, double value)
        {
            Price foundPrice = null;
            int iePriceListID = ActualItemObject.IDRecommendedPriceList > 0 ? ActualItemObject.IDRecommendedPriceList : infrastructure.BusinessCore.PriceModule.DefRecommendedPriceList.IDPriceList;
            int ieCurrencyID = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];
            for (int loop = 0; loop < ActualItemObject.Prices.Count; loop++)
            {
                Price p = ActualItemObject.Prices[loop];
                if (p.IDPriceList == iePriceListID && p.IDCurrency == ieCurrencyID && p.MinAmount == 0)
                {
                    foundPrice = p;
                    break;
                }
            }
            if (foundPrice == null && value != int.MinValue)
            {
                Currency currency = infrastructure.BusinessCore.GetCurrency(ieCurrencyID);
                PriceList priceList = infrastructure.BusinessCore.GetPriceList(iePriceListID);
                foundPrice = ActualItemObject.AddNewPrice(currency, priceList);
            }
            if (foundPrice != null)
            {
                if (withVat) foundPrice.ValueWithVat = value;
                else foundPrice.Value = value;

                if (foundPrice.Value == int.MinValue && foundPrice.ValueWithVat == int.MinValue)
                {
                    //musíme smazat, protoze jsou hodnoty nastaveny na unset
                    int idxToRemove = ActualItemObject.Prices.IndexOf(foundPrice);
                    if (idxToRemove != -1)
                        ActualItemObject.Prices.Remove(idxToRemove);
                }
            }
        }

        /// <summary>
        /// Buying price counterpart of GetRecommendedPriceValue, using IDBuyingPriceList or the
        /// price module's default buying list; it has no int.MinValue check on the list ID.
        /// </summary>
        private double GetBuyingPriceValue(bool withVat)
        {
            Price foundPrice = null;
            int iePriceListID = ActualItemObject.IDBuyingPriceList > 0 ? ActualItemObject.IDBuyingPriceList : infrastructure.BusinessCore.PriceModule.DefBuyingPriceList.IDPriceList;
            int ieCurrencyID = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];
            for (int loop = 0; loop < ActualItemObject.Prices.Count; loop++)
            {
                Price p = ActualItemObject.Prices[loop];
                if (p.IDPriceList == iePriceListID && p.IDCurrency == ieCurrencyID && p.MinAmount == 0)
                {
                    foundPrice = p;
                    break;
                }
            }
            if (withVat)
                return foundPrice != null ? foundPrice.ValueWithVat : int.MinValue;
            else
                return foundPrice != null ? foundPrice.Value : int.MinValue;
        }

        /// <summary>
        /// Sets the buying price like SetRecommendedPriceValue: an unset value never creates a
        /// price, and unset on both sides removes it.
        /// </summary>
        private void SetBuyingPriceValue(bool withVat, double value)
        {
            Price foundPrice = null;
            int iePriceListID = ActualItemObject.IDBuyingPriceList > 0 ? ActualItemObject.IDBuyingPriceList : infrastructure.BusinessCore.PriceModule.DefBuyingPriceList.IDPriceList;
            int ieCurrencyID = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];
            for (int loop = 0; loop < ActualItemObject.Prices.Count; loop++)
            {
                Price p = ActualItemObject.Prices[loop];
                if (p.IDPriceList == iePriceListID && p.IDCurrency == ieCurrencyID && p.MinAmount == 0)
                {
                    foundPrice = p;
                    break;
                }
            }
            if (foundPrice == null && value != int.MinValue)
            {
                Currency currency = infrastructure.BusinessCore.GetCurrency(ieCurrencyID);
                PriceList priceList = infrastructure.BusinessCore.GetPriceList(iePriceListID);
                foundPrice = ActualItemObject.AddNewPrice(currency, priceList);
            }
            if (foundPrice != null)
            {
                if (withVat) foundPrice.ValueWithVat = value;
                else foundPrice.Value = value;

                if (foundPrice.Value == int.MinValue && foundPrice.ValueWithVat == int.MinValue)
                {
                    //musíme smazat, protoze jsou hodnoty nastaveny na unset
                    int idxToRemove = ActualItemObject.Prices.IndexOf(foundPrice);
                    if (idxToRemove != -1)
                        ActualItemObject.Prices.Remove(idxToRemove);
                }
            }
        }

        private void ShowPrices()
        {
            try
            {
                // With no loaded item there is nothing to show.
                if (actualItem == null) return;

                // Needs a selected currency: with SelectedIndex -1 the Tag list indexer throws,
                // and the exception is only logged.
                int ieCurrencyID = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];
                //vrati aktivni menu
                Currency ieSelectedCurrency = infrastructure.BusinessCore.GetCurrency(ieCurrencyID);
                UpdatePriceFormat(ieSelectedCurrency);

                // All field values are assigned between lockDirectPriceFields and
                // unlockDirectPriceFields; the unlock sits in finally, so it runs even if a getter
                // throws.
                lockDirectPriceFields();
                try
                {
                    ceEndPrice.Value = GetEndPriceValue(false);
                    ceEndPriceWithVat.Value = GetEndPriceValue(true);
                    int iePriceListID = ActualItemObject.GetPriceListWithEndPrices();
                    int buyingPL = (ActualItemObject.IDBuyingPriceList > 0 ? ActualItemObject.IDBuyingPriceList : infrastructure.BusinessCore.PriceModule.DefBuyingPriceList.IDPriceList);
                    int recPL = ActualItemObject.IDRecommendedPriceList > 0 ? ActualItemObject.IDRecommendedPriceList : infrastructure.BusinessCore.PriceModule.DefRecommendedPriceList.IDPriceList;
                    // Buying and recommended fields are editable only when their list has a
                    // positive ID and differs from the list holding the end prices. Example: if
                    // GetPriceListWithEndPrices returns 5 and the buying list is also 5, the
                    // buying fields and label are disabled, while a recommended list 7 stays
                    // enabled.
                    bool buyAvailable = iePriceListID != buyingPL && buyingPL > 0;
                    bool recPriceAvailable = recPL != iePriceListID && recPL > 0;
                    ceBuyingPrice.Value = GetBuyingPriceValue(false);
                    ceBuyingPriceWithVat.Value = GetBuyingPriceValue(true);
                    ceBuyingPrice.Enabled = buyAvailable;
                    ceBuyingPriceWithVat.Enabled = buyAvailable;
                    lBuyingPrice.Enabled = buyAvailable;
                    ceRecPrice.Value = GetRecommendedPriceValue(false);
                    ceRecPriceWithVat.Value = GetRecommendedPriceValue(true);

                    ceRecPrice.Enabled = recPriceAvailable;
                    ceRecPriceWithVat.Enabled = recPriceAvailable;
                    lRecPrice.Enabled = recPriceAvailable;
                }
                finally
                {
                    unlockDirectPriceFields();
                }

                // The price-list and amount-price views are refreshed for the same currency once
                // the direct fields are filled.
                ShowAllPriceLists(ieCurrencyID);
                ShowAmountPrices(ieCurrencyID);
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        /// <summary>
        /// Checks the tree node of every level the product is in. disableCategoryCheckEvent is set
        /// meanwhile, so categoryTreeView_AfterCheck ignores these checks made by code and neither
        /// adds levels again nor calls DataChanged.
        /// </summary>
        private void ShowProductCategories()
        {
            disableCategoryCheckEvent = true;
            categoryTreeView.BeginUpdate();
            try
            {
                categoryTreeView.ClearCheckBoxes();
                TreeNode levelNode = null;

                for (int i = 0; i < ActualItemObject.Inlevels.Count; i++)
                {
                    levelNode = categoryTreeView.GetLevelNode(ActualItemObject.Inlevels[i].Level.IDLevel);
                    // Levels with no node in the tree are skipped.
                    if (levelNode != null)
                    {
                        levelNode.Checked = true;
                        levelNode.EnsureVisible();
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
            finally
            {
                categoryTreeView.EndUpdate();
            }
            // Reset after the finally block; the try catches every exception, so this line is
            // reached even after a logged error.
            disableCategoryCheckEvent = false;
        }

        /// <summary>
        /// Copies a user's check change onto the product. A checked node adds its Level; an
        /// unchecked one removes the Inlevels entry with the same IDLevel. A node without a level
        /// changes nothing on the product, though DataChanged is still called.
        /// </summary>
        private void categoryTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (disableCategoryCheckEvent) return;
            // Shows the wait cursor during the change; the finally restores the default cursor
            // whatever happens.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                Level level;
                if (e.Node.Checked)
                {
                    level = categoryTreeView.GetLevel(e.Node);
                    if (level != null) ActualItemObject.AddNewLevel(level);
                }
                else
                {
                    level = categoryTreeView.GetLevel(e.Node);
                    if (level != null)
                    {
                        int idx = -1;
                        for (int i = 0; i < ActualItemObject.Inlevels.Count; i++)
                            if (ActualItemObject.Inlevels[i].Level.IDLevel == level.IDLevel)
                            {
                                idx = i;
                                break;
                            }
                        ActualItemObject.Inlevels.Remove(idx);
                    }
                }
                DataChanged();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// When the product's total save state is anything other than UNCHANGED,
        /// removeInsertedFiles is called; the tree's node states are saved in every case.
        /// </summary>
        public void MasterFormClosing()
        {
            if (ActualItemObject.GetTotalSaveState() != EnumSaveState.UNCHANGED)
            {
                removeInsertedFiles();
            }
            categoryTreeView.DoSaveNodeStates();
        }
    }
}
