/*
 * Validation and assembly-editing part of the product codebook editor control. CheckAmountPrices
 * builds a PriceCollection from the amount-price grid, checks each row against the product's end
 * or final price and against the preceding row, and posts its findings to warningPanel1 under the
 * "amountprices" group. CheckAssemblies and CheckAssembliesForProductTypeAssembly test the
 * product's component groups against the product type and show a dialog for the first problem
 * found. The remaining handlers edit the assembly selected in lbAssemblies, mapped to
 * ActualItemObject.ComponentGroupForProducts through assemblyIndexes. disableAssemblyEvents stops
 * the field handlers from writing back while ShowProductInfo loads values into the editors.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Filters;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.UrlReferences;
using Quaretix.InShop.Designer.WaitForm;


namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Control pro editaci kódovníku produktů
    /// </summary>
    public partial class ProductsCodebookEdit : UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener
    {

        #region Metody pro zobrazení dat

        /// <summary>
        /// Získá ComponentForProductCompGroup pro daný index ComponentInComponentGroup vybraného assembly
        /// </summary>
        /// <param name="index">index v ComponentInComponentGroups</param>
        private ComponentForProductCompGroup GetComponentForProductCompGroup(int index)
        {
            // Stays null for a negative index or when the selected assembly holds no entry for
            // that product, and callers test for null.
            ComponentForProductCompGroup component = null;
            if (index >= 0)
            {
                // assemblyIndexes turns the row selected in lbAssemblies into an index in
                // ComponentGroupForProducts, so lbAssemblies must have a selection before this
                // runs.
                ComponentGroupForProduct ass = ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]];

                // The listbox index points into the group's full list of possible components,
                // while ComponentForProductCompGroups holds only the ones attached to this
                // product. The two lists are matched by product primary key.
                int key = ass.ComponentGroup.ComponentInComponentGroups[index].Product.PrimaryKey;
                for (int i = 0; i < ass.ComponentForProductCompGroups.Count; i++)
                    if (ass.ComponentForProductCompGroups[i].Product.PrimaryKey == key)
                    {
                        // The first entry with a matching key wins. Any later duplicate is
                        // ignored.
                        component = ass.ComponentForProductCompGroups[i];
                        break;
                    }
            }

            return component;
        }

        #region Ceny

        /// <summary>
        /// Oveřuje, zda jsou ve skladových cenách platné řetězce a zobrazí
        /// chybové hlášení v opačném případě
        /// </summary>
        private bool CheckAmountPrices(bool showMessage)
        {
            // odstraňovat varování i v případě, že je nádstěž skryté
            invalidateAmountPriceWarnings();           

            // The finally block runs on every exit, including the early returns with false, so
            // stale amount-price warnings are always cleared.
            try
            {
                // When no currency is selected yet but amount prices exist, the currency combo and
                // the price grid are filled first, so the grid read below has rows.
                if (cbCurrencies.SelectedIndex == -1     // zadne varovani pouze, pokud už se aktualizovalo
                        && ActualItemObject.AmountEndPrices.Count > 0)
                {
                    // cbCurrencies.Tag holds the list of currency ids that matches the combo
                    // items. A null Tag means the currencies were never loaded.
                    if (cbCurrencies.Tag == null)
                        ShowCurrencies();

                    preparePricesTab();  // nastavení záložky s cenami do správného sloupce

                    ShowPrices();
                }

                // With no currency selected, nothing is checked and the method returns true.
                if (cbCurrencies.SelectedIndex > -1)     // aktualizuje se pouze, pokud se zobrazí záložka s cenami
                {
                    int currId = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];

                    // The prices come from the Price objects tagged on the grid rows, not from the
                    // product's stored collection, so edits not yet saved are checked as well.
                    Quaretix.InShop.BusinessLayer.PriceCollection prices = GetAmountPricesByGrid();

                    if (prices != null && prices.Count > 0)
                    {
                        bool minAmountMissing = false;
                        bool missingPrice = false;

                        // int.MinValue marks a price that was not entered. The end-price
                        // comparison is switched on only when the product has an end price with or
                        // without VAT.
                        bool warnEndPriceMissing = (ActualItemObject.EndPriceValue != int.MinValue) || ActualItemObject.EndPriceValueWithVat != int.MinValue;
                        // Double.MaxValue keeps the greater-than tests below from firing when
                        // there is no end price to compare against.
                        double finalPrice = Double.MaxValue;
                        double finalPriceVat = Double.MaxValue;
                        if (warnEndPriceMissing)
                        {
                            finalPrice = getFinalPrice(false).Value;
                            finalPriceVat = getFinalPrice(true).Value;
                        }

                        // The loop stops at the first row with no minimum amount or no price at
                        // all. Rows after it are not checked for the softer warnings.
                        for (int i = 0; i < prices.Count; i++)
                        {
                            Price price = prices[i];

                            // A minimum amount of 0 or less counts as missing.
                            if (price.MinAmount <= 0)
                            {
                                minAmountMissing = true;
                                break;
                            }

                            // A row is missing its price only when both the net value and the VAT
                            // value are unset. One of the two is enough.
                            if (price.Value == int.MinValue && price.ValueWithVat == int.MinValue)
                            {
                                missingPrice = true;
                                break;
                            }

                            // spravne je to maximalni celkova cena smi byt
                            if ((price.Value != int.MinValue && price.Value > finalPrice) ||
                                (price.ValueWithVat != int.MinValue && price.ValueWithVat > finalPriceVat))
                            {
                                // With an action discount, the warning speaks of the final price.
                                // Without one, it speaks of the end price.
                                if (ActualItemObject.ActionDiscount != null)
                                    addAmountPriceWarning("warningAmountPriceGreaterFinalPrice");
                                else
                                    addAmountPriceWarning("warningAmountPriceGreaterEndPrice");

                                // The offending cell is tinted only when the Price object is found
                                // among the grid rows.
                                int row = getAmountPriceRow(price);
                                if (row != -1)
                                {
                                    if (price.Value != int.MinValue && price.Value > finalPrice)
                                    {
                                        // Cell 2 holds the price without VAT and cell 3 the price
                                        // with VAT. Only the cell that exceeds its limit is
                                        // tinted.
                                        dgAmountPrices.Rows[i].Cells[2].Style.BackColor = Color.LightPink;
                                    }
                                    if (price.ValueWithVat != int.MinValue && price.ValueWithVat > finalPriceVat)
                                    {
                                        dgAmountPrices.Rows[i].Cells[3].Style.BackColor = Color.LightPink;
                                    }
                                }
                            }


                            // Each amount price is compared with the previous amount price
                            // returned by getPrevAmountPrice.
                            Price pricePrev = getPrevAmountPrice(price);

                            // množstevní slevy nesmí být vyšší, než předchozí množstevní slevy
                            if (pricePrev != null)
                            {
                                // A higher amount must not cost more per unit. For example, a
                                // previous price of 100 and a current price of 120 trigger the
                                // warning. Unset values are int.MinValue, so an unset current
                                // value never counts as greater.
                                if ((pricePrev.Value != int.MinValue && price.Value > pricePrev.Value) ||
                                    (pricePrev.ValueWithVat != int.MinValue && price.ValueWithVat > pricePrev.ValueWithVat))
                                {
                                    addAmountPriceWarning("warningAmountPriceGreaterPrevAmountPrice");

                                    formatAmountPriceRow(i);
                                }
                            }

                        }

                        // A missing minimum amount is reported before a missing price. Either one
                        // becomes a strong warning and fails the check, with a dialog only when
                        // showMessage is set.
                        if (minAmountMissing)
                        {
                            addAmountPriceWarning("msgAmountPriceMissingMinAmount", true);

                            if (showMessage)
                            {
                                string caption = getText("captionAmountPriceProblem");
                                string msg = getText("msgAmountPriceMissingMinAmount");
                                StandardHTMLDialog.Show(caption, msg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                            return false;
                        }

                        if (missingPrice)
                        {
                            addAmountPriceWarning("msgAmountPriceMissingPrice", true);

                            if (showMessage)
                            {
                                string caption = getText("captionAmountPriceProblem");
                                string msg = getText("msgAmountPriceMissingPrice");
                                StandardHTMLDialog.Show(caption, msg, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                            return false;
                        }
                    }
                    
                }
            }
            finally
            {
                // odstraní zbylá související varování, pokud už je nesplňuje
                warningPanel1.RemoveInvalid();
            }

            // Warnings about a price above the end price or above the previous price do not make
            // the check fail.
            return true;
        }

        /// <summary>
        /// Soft warning overload. It is not marked strong.
        /// </summary>
        private void addAmountPriceWarning(string textKey)
        {
            addAmountPriceWarning(textKey, false);
        }

        /// <summary>
        /// Every amount-price warning uses the same button text, the action "ReviewAmountPrices"
        /// and the group "amountprices". The group must match the key used in
        /// invalidateAmountPriceWarnings so that RemoveInvalid can clean these entries up.
        /// </summary>
        private void addAmountPriceWarning(string textKey, bool strong)
        {
            if (strong)
                warningPanel1.AddStrongWarning(getText(textKey), getText("warningBtnUpdateAmountPrices"), "ReviewAmountPrices", "amountprices");    
            else
                warningPanel1.AddWarning(getText(textKey), getText("warningBtnUpdateAmountPrices"), "ReviewAmountPrices", "amountprices");           
        }


        /// <summary>
        /// Marks the whole "amountprices" group as invalid. Warnings added again during the same
        /// check stay, and the rest are removed by RemoveInvalid.
        /// </summary>
        private void invalidateAmountPriceWarnings()
        {
            warningPanel1.Invalidate("amountprices");
        }
        #endregion

        #endregion

        #region Metody pro zobrazení podkládajících informací o produktu (ceny, ...)

        #region Kontrola platnosti dat
        /// <summary>
        /// Kontroluje, zda je zvolen pouze jeden produkt u sestav, které mají produkt typu doplněk
        /// </summary>
        /// <param name="productType">Typ produktu</param>
        private bool CheckAssembliesForProductTypeAssembly(EnumProductType productType)
        {
            // Checks the existing component groups against the productType passed in, not against
            // ActualItemObject.Type, so a type can be tested before it is stored. Only the first
            // problem is reported, and it returns false.
            bool ok = true;
            // The wait cursor is reset in finally, even when a dialog is shown or an exception
            // escapes.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                for (int i = 0; i < ActualItemObject.ComponentGroupForProducts.Count; i++)
                {
                    ComponentGroupForProduct cgfp = ActualItemObject.ComponentGroupForProducts[i];

                    // A configurable assembly allows at most one component per group. More than
                    // one shows the dialog named after the group.
                    if (productType == EnumProductType.CONFIGURABLEASSEMBLY)
                    {
                        if (cgfp.ComponentForProductCompGroups.Count > 1)
                        {
                            StandardHTMLDialog.Show(
                                InstanceInfo.Infrastructure.LanguageManager.GetString("Metaobjects_errorHeadline"),
                                String.Format(infrastructure.LanguageManager.GetString("designer.Product_Tab_Assemblies_AssemblyWithAddon"), (cgfp.ComponentGroup.SelectedLangAttrs != null) ? cgfp.ComponentGroup.SelectedLangAttrs.Name : cgfp.ComponentGroup.ISObject.TextID),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            ok = false;
                            break;
                        }
                    }

                    // For a standard product or an assembly component, any component group at all
                    // is an error. This test fires on the first pass of the loop.
                    if (productType == EnumProductType.ASSEMBLYCOMPONENT || productType == EnumProductType.STANDARTPRODUCT)
                    {
                        if (ActualItemObject.ComponentGroupForProducts.Count > 0)
                        {
                            StandardHTMLDialog.Show(
                                InstanceInfo.Infrastructure.LanguageManager.GetString("Metaobjects_errorHeadline"),
                                infrastructure.LanguageManager.GetString("designer.Product_Tab_Assemblies_StandardHavingAssembly"),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            ok = false;
                            break;
                        }

                        if (cgfp.ComponentForProductCompGroups.Count > 0)
                        {
                            StandardHTMLDialog.Show(
                                InstanceInfo.Infrastructure.LanguageManager.GetString("Metaobjects_errorHeadline"),
                                String.Format(infrastructure.LanguageManager.GetString("designer.Product_Tab_Assemblies_AddonHavingComponent"), (cgfp.ComponentGroup.SelectedLangAttrs != null) ? cgfp.ComponentGroup.SelectedLangAttrs.Name : cgfp.ComponentGroup.ISObject.TextID),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            ok = false;
                            break;
                        }
                    }
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return ok;
        }        


        #region control amount prices

        /// <summary>
        /// ManuallyFilled is set because the collection is filled here by hand from the grid rows.
        /// Rows whose first cell tag is not a Price are skipped.
        /// </summary>
        private Quaretix.InShop.BusinessLayer.PriceCollection GetAmountPricesByGrid()
        {
            PriceCollection prices = new PriceCollection(infrastructure.BusinessCore, "AmountPrices", ActualItemObject);
            prices.ManuallyFilled = true;

            // Rows are added in grid order, which is the order CheckAmountPrices walks.
            for (int i = 0; i < dgAmountPrices.Rows.Count; i++)
            {
                if (dgAmountPrices.Rows[i].Cells[0].Tag is Price)
                    prices.Add((Price)dgAmountPrices.Rows[i].Cells[0].Tag);
            }

            return prices;
        }

        /// <summary>
        /// The row is found by reference equality on the first cell's Tag. The result is -1 when
        /// the Price is not in the grid.
        /// </summary>
        private int getAmountPriceRow(Price amountPrice)
        {
            for (int i = 0; i < dgAmountPrices.Rows.Count; i++)
            {                
                if (dgAmountPrices.Rows[i].Cells[0].Tag == amountPrice)
                    return i;
            }

            return -1;
        }

        #endregion


        /// <summary>
        /// Kontroluje, že typ produktu Složená sestava má alespoň jednu sestavu
        /// </summary>
        private bool CheckAssemblies()
        {
            // Standard products and assembly components pass at once. For the other types, each
            // component group is checked in turn, and a dialog is shown for the problem that stops
            // the check.
            bool ok = true;
            Exception ex;
            try
            {
                // An exception while reading the type is only logged. The group checks below still
                // run.
                if (ActualItemObject.Type == (int)EnumProductType.STANDARTPRODUCT || ActualItemObject.Type == (int)EnumProductType.ASSEMBLYCOMPONENT)
                    return true;
            }
            catch (Exception exception)
            {
                ex = exception;
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                for (int i = 0; i < ActualItemObject.ComponentGroupForProducts.Count; i++)
                {
                    ComponentGroupForProduct cgfp = ActualItemObject.ComponentGroupForProducts[i];

                    // A plain assembly needs at least one component in every group.
                    if (ActualItemObject.Type == (int)EnumProductType.ASSEMBLY)
                    {
                        if (cgfp.ComponentForProductCompGroups.Count == 0)
                        {
                            StandardHTMLDialog.Show(
                                InstanceInfo.Infrastructure.LanguageManager.GetString("Product_Check_ComponentGroupForCompGroup_Title"),
                                String.Format(infrastructure.LanguageManager.GetString("Product_Check_ComponentGroupForCompGroup"), (cgfp.ComponentGroup.SelectedLangAttrs != null) ? cgfp.ComponentGroup.SelectedLangAttrs.Name : cgfp.ComponentGroup.ISObject.TextID),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            ok = false;
                            break;
                        }
                    }
                    else if (ActualItemObject.Type == (int)EnumProductType.CONFIGURABLEASSEMBLY)
                    {
                        if (cgfp.ComponentForProductCompGroups.Count == 0)
                        {
                            StandardHTMLDialog.Show(
                                InstanceInfo.Infrastructure.LanguageManager.GetString("Product_Check_ComponentGroupForCompGroup_Title"),
                                String.Format(infrastructure.LanguageManager.GetString("Product_Check_ComponentGroupForCompGroup"), (cgfp.ComponentGroup.SelectedLangAttrs != null) ? cgfp.ComponentGroup.SelectedLangAttrs.Name : cgfp.ComponentGroup.ISObject.TextID),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            ok = false;
                            break;
                        }
                        if (cgfp.ComponentForProductCompGroups.Count > 1)
                        {
                            StandardHTMLDialog.Show(
                                InstanceInfo.Infrastructure.LanguageManager.GetString("Product_Check_ComponentGroupForCompGroup_Title"),
                                String.Format(infrastructure.LanguageManager.GetString("Product_Check_ComponentGroupForCompGroup2"), (cgfp.ComponentGroup.SelectedLangAttrs != null) ? cgfp.ComponentGroup.SelectedLangAttrs.Name : cgfp.ComponentGroup.ISObject.TextID),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            ok = false;
                            break;
                        }
                    }

                    // Only configurable assemblies need a default component. Every other type sets
                    // defFound to true.
                    bool defFound = false;

                    if (ActualItemObject.Type == (int)EnumProductType.CONFIGURABLEASSEMBLY)
                    {
                        // !!! assembly components must have specified prices
                        for (int j = 0; j < cgfp.ComponentForProductCompGroups.Count; j++)
                        {
                            if (cgfp.ComponentForProductCompGroups[j].IsDefault)
                                defFound = true;

                            // A component set to use a given price must carry a price with or
                            // without VAT. Both being int.MinValue is an error.
                            if (cgfp.ComponentForProductCompGroups[j].ComponentOfProduct != null && cgfp.ComponentForProductCompGroups[j].ComponentOfProduct.UseGivenPrice)
                            {
                                if (cgfp.ComponentForProductCompGroups[j].ComponentOfProduct.Price == int.MinValue &&
                                    cgfp.ComponentForProductCompGroups[j].ComponentOfProduct.PriceWithVAT == int.MinValue)
                                {
                                    StandardHTMLDialog.Show(
                                        InstanceInfo.Infrastructure.LanguageManager.GetString("Product_Check_ComponentGroupForCompGroup_Title"),
                                        String.Format(infrastructure.LanguageManager.GetString("Product_Check_ComponentGroupForCompGroup3"), (cgfp.ComponentGroup.SelectedLangAttrs != null) ? cgfp.ComponentGroup.SelectedLangAttrs.Name : cgfp.ComponentGroup.ISObject.TextID,
                                            (cgfp.ComponentForProductCompGroups[j].ComponentOfProduct.Product.ProductBase.SelectedProductLangAttrs != null) ? cgfp.ComponentForProductCompGroups[j].ComponentOfProduct.Product.ProductBase.SelectedProductLangAttrs.Name : cgfp.ComponentForProductCompGroups[j].ComponentOfProduct.Product.ISObject.TextID),
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    ok = false;
                                    // This break leaves only the component loop, so the
                                    // default-component test still runs for this group. If a
                                    // default is found, the outer loop also goes on to the next
                                    // group.
                                    break;
                                }
                            }
                        }
                    }
                    else
                        defFound = true;

                    // A configurable assembly whose group has no component flagged IsDefault fails
                    // with its own message.
                    if (!defFound)
                    {
                        StandardHTMLDialog.Show(
                            InstanceInfo.Infrastructure.LanguageManager.GetString("Product_Check_ComponentGroupForCompGroup_Title"),
                            String.Format(infrastructure.LanguageManager.GetString("Product_Check_ComponentGroupForCompGroup4"), (cgfp.ComponentGroup.SelectedLangAttrs != null) ? cgfp.ComponentGroup.SelectedLangAttrs.Name : cgfp.ComponentGroup.ISObject.TextID),
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ok = false;
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged, and ok is returned as it stood when the exception was
                // thrown.
                ex = exception;
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return ok;
        }
        #endregion

        #region Další Události

        #region Tabulka ExtFiles

        #region ComponentInComponentGroups

        /// <summary>
        /// Získání indexu komponenty, která je v sadě udělána jako defaultní
        /// </summary>        
        private int GetDefaultComponentGroupIndex()
        {
            // Returns the position of the default component within the group's
            // ComponentInComponentGroups list, which is also its row in lbProducts. The result is
            // -1 when no component is flagged default.
            int index = -1;

            ComponentGroupForProduct ass = ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]];

            // The first default entry whose product appears in the group decides the result.
            for (int i = 0; i < ass.ComponentForProductCompGroups.Count; i++)
                if (ass.ComponentForProductCompGroups[i].IsDefault)
                {
                    int key = ass.ComponentForProductCompGroups[i].Product.PrimaryKey;
                    for (int j = 0; j < ass.ComponentGroup.ComponentInComponentGroups.Count; j++)
                        if (ass.ComponentGroup.ComponentInComponentGroups[j].Product.PrimaryKey == key)
                            return j;
                }

            return index;
        }
        #endregion

        #endregion

        #region Assemblies

        /// <summary>
        /// Nastaví produkt, který je v ComponentGroup na daném indexu defaultní,
        /// ostatním produktům příznak defaultní zruší
        /// </summary>
        private void SetDefaultProduct(int index)
        {
            // All default flags are cleared first, so at most one component stays default. If no
            // component matches the index, the flags stay cleared and DataChanged is not called.
            try
            {
                ComponentGroupForProduct assembly = ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]];

                for (int i = 0; i < assembly.ComponentForProductCompGroups.Count; i++)
                    if (assembly.ComponentForProductCompGroups[i].IsDefault)
                        assembly.ComponentForProductCompGroups[i].IsDefault = false;

                ComponentForProductCompGroup component = GetComponentForProductCompGroup(index);

                if (component != null)
                {
                    component.IsDefault = true;
                    DataChanged();
                    // The listbox highlight is taken again from the data, so it shows the
                    // component that is now default.
                    lbProducts.HighlightedItem = GetDefaultComponentGroupIndex();
                    ShowProductInfo();
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void btnSetDefaultAssProduct_Click(object sender, EventArgs e)
        {
            // Makes the component at the row selected in lbProducts the default.
            SetDefaultProduct(lbProducts.SelectedIndex);
        }

        private void lbProducts_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowProductInfo();
        }

        private void ShowProductInfo()
        {
            // Set while the editors are loaded so that the CheckedChanged and SelectedIndexChanged
            // handlers below do not write the loaded values back. It is reset in finally.
            disableAssemblyEvents = true;
            try
            {
                ComponentOfProduct component = GetComponentOfProduct(lbProducts.SelectedIndex);

                // With no component, every editor is disabled and the values are set to
                // int.MinValue, the unset marker.
                if (component == null)
                {
                    leAmount.Enabled = false;
                    cbUseGivenPrice.Enabled = false;
                    lblPriceRounding.Enabled = false;
                    cbPriceRounding.Enabled = false;
                    lblDiscountApplyWay.Enabled = false;
                    cbDiscountApplyWay.Enabled = false;
                    cbIncludeInWeightCalculator.Enabled = false;
                    lePriceVAT.Enabled = false;
                    lePrice.Enabled = false;
                    leAmount.Value = int.MinValue;                   
                    lePrice.Value = int.MinValue;
                    lePriceVAT.Value = int.MinValue;
                    btnSetDefaultAssProduct.Enabled = false;
                }
                else
                {
                    leAmount.Value = component.Amount;
                    cbUseGivenPrice.Checked = component.UseGivenPrice;
                    lePrice.Value = component.Price;
                    lePriceVAT.Value = component.PriceWithVAT;
                    cbIncludeInWeightCalculator.Checked = component.IncludeInWeightCalculation;
                    // The combo indexes are the stored codes themselves, so the item order of both
                    // combos must match the rounding and discount-apply codes.
                    cbPriceRounding.SelectedIndex = component.PriceRounding;
                    cbDiscountApplyWay.SelectedIndex = (int)component.ComponentDiscountApplyWay;

                    // The price editors are enabled only when the component uses a given price.
                    lePrice.Enabled = lePriceVAT.Enabled = cbUseGivenPrice.Checked;
                    leAmount.Enabled = true;
                    cbUseGivenPrice.Enabled = true;
                    lblPriceRounding.Enabled = true;
                    cbPriceRounding.Enabled = true;
                    lblDiscountApplyWay.Enabled = true;
                    cbDiscountApplyWay.Enabled = true;
                    cbIncludeInWeightCalculator.Enabled = true;

                    ComponentForProductCompGroup defProduct = GetComponentForProductCompGroup(lbProducts.SelectedIndex);

                    // The set-default button is enabled only when the selected component exists in
                    // this assembly and is not already the default.
                    if (defProduct == null)
                        btnSetDefaultAssProduct.Enabled = false;
                    else
                        btnSetDefaultAssProduct.Enabled = !defProduct.IsDefault;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
            finally
            {
                disableAssemblyEvents = false;
            }
        }

        private void btnDeleteAssembly_Click(object sender, EventArgs e)
        {
            try
            {
                // The entry at the mapped index is removed, and the listbox selection still has to
                // point at a real row. The assembly list is then shown again.
                ActualItemObject.ComponentGroupForProducts.Remove(assemblyIndexes[lbAssemblies.SelectedIndex]);
                DataChanged();
                ShowProductAssemblies(new int[] { });
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        #endregion

        /// <summary>
        /// Změna aktivní karty
        /// </summary>
        /// <param name="sender">parametr události</param>
        /// <param name="e">parametr události</param>
        private void tcMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Events are locked for the whole tab change and unlocked in finally.
            lockEvents();
            try
            {
                if (this.ActiveControl != null)
                    tcMain.SelectedTab.Focus();

                // The GUI state is updated before the data.
                UpdateGUI();
                UpdateGUIData();
                // On the description tab AcceptButton is cleared, so pressing Enter does not press
                // OK. Every other tab restores the OK button.
                if (tcMain.SelectedTab == tpDescription)
                    masterEditForm.AcceptButton = null;
                else
                    masterEditForm.AcceptButton = masterEditForm.OKButton;

            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
            finally
            {
                unlockEvents();
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// Each item's text is split at the first and second tab. The first part is drawn at the
        /// left edge, and the second is drawn in bold further right, trimmed with an ellipsis. An
        /// item without a tab throws when data[1] is read, and that exception is logged.
        /// </summary>
        private void lbProducts_CustomDrawItem(object sender, DrawItemEventArgs e)
        {
            try
            {
                string[] data = lbProducts.Items[e.Index].ToString().Split('\t');

                using (SolidBrush fg = new SolidBrush(e.ForeColor))
                {
                    e.Graphics.DrawString(data[0], lbProducts.Font, fg, e.Bounds);
                    using (StringFormat strFormat = new StringFormat())
                    using (Font fFont = new Font(lbProducts.Font, FontStyle.Bold))
                    {
                        Rectangle rect = e.Bounds;
                        // lbProducts.Tag can hold an extra int offset. For a Tag of 40, the bold
                        // text starts at TAB_OWNFILES + 40 to the right of the item's left edge.
                        if (lbProducts.Tag != null)
                            rect.X += TAB_OWNFILES + (int)lbProducts.Tag;
                        else
                            rect.X += TAB_OWNFILES;
                        // The width is reduced by the new X so that the bold text ends near the
                        // right edge, where longer text is cut with an ellipsis.
                        rect.Width -= rect.X;

                        strFormat.Trimming = StringTrimming.EllipsisCharacter;
                        strFormat.FormatFlags = StringFormatFlags.NoWrap;
                        e.Graphics.DrawString(data[1], fFont, fg, rect, strFormat);
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }
        
        #region ComponentInComponentGroups
        /// <summary>
        /// Checking the box copies the current editor values into the component's prices.
        /// Unchecking clears them to int.MinValue, the value CheckAssemblies treats as no price.
        /// </summary>
        private void cbUseGivenPrice_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!disableAssemblyEvents)
                {
                    ComponentOfProduct component = GetComponentOfProduct(lbProducts.SelectedIndex);
                    if (component != null)
                    {
                        if (cbUseGivenPrice.Checked)
                        {
                            component.Price = lePrice.Value;
                            component.PriceWithVAT = lePriceVAT.Value;
                            component.UseGivenPrice = true;
                            lePrice.Enabled = lePriceVAT.Enabled = true;
                        }
                        else
                        {
                            component.Price = int.MinValue;
                            component.PriceWithVAT = int.MinValue;
                            component.UseGivenPrice = false;
                            lePrice.Enabled = lePriceVAT.Enabled = false;
                        }

                        DataChanged();
                    }
                    else
                        lePrice.Enabled = lePriceVAT.Enabled = cbUseGivenPrice.Checked;
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void cbPriceRounding_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!disableAssemblyEvents)
                {
                    ComponentOfProduct component = GetComponentOfProduct(lbProducts.SelectedIndex);
                    if (component != null)
                    {
                        // The selected index is stored as the rounding code. When nothing is
                        // selected, -1 is stored.
                        component.PriceRounding = (short)cbPriceRounding.SelectedIndex;
                        DataChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void cbDiscountApplyWay_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (!disableAssemblyEvents)
                {
                    ComponentOfProduct component = GetComponentOfProduct(lbProducts.SelectedIndex);
                    if (component != null)
                    {
                        // The selected index is stored directly. ShowProductInfo reads it back
                        // with an int cast of ComponentDiscountApplyWay.
                        component.ComponentDiscountApplyWay = (short)cbDiscountApplyWay.SelectedIndex;
                        DataChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }

        private void cbIncludeInWeightCalculator_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!disableAssemblyEvents)
                {
                    ComponentOfProduct component = GetComponentOfProduct(lbProducts.SelectedIndex);
                    if (component != null)
                    {
                        // Only the flag is stored. Like the other field handlers, it calls
                        // DataChanged to mark the edit.
                        component.IncludeInWeightCalculation = cbIncludeInWeightCalculator.Checked;
                        DataChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }
        #endregion

        #endregion  
    }
}
