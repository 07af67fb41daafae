/*
 * Covers the price-list, related-product and parameter parts of the product editor. Selecting a
 * price-list row sets the checked state of three toggle buttons from the product's buying, end and
 * recommended price lists, and shows a recalculated net/gross price. Toggling a button either
 * assigns that list and clears the other two, or clears it; the edit is then reported through
 * DataChanged. Relation rows are reordered by swapping the Ordering values of two coupled products
 * and redrawing. Parameters are listed in sorted order through index lists that map list positions
 * to collection positions, the selected parameter decides which type-specific editor is shown, and
 * measurement units are stored in SQL configuration as one comma-separated string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Misc;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.PriceModule;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules
{
    using String = System.String;
    public partial class ProductsCodebookEdit : System.Windows.Forms.UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener
    {
        #region Metody a data

        /// <summary>
        /// Keeps the three price-list buttons in step with the selected grid row. The row comes
        /// from SelectedCells[0], while UpdateRecalcPrices reads CurrentCell.
        /// </summary>
        private void dgPriceLists_SelectionChanged(Object sender, EventArgs e)
        {
            // Any exception, including one from resolving the row's price list, is logged and
            // leaves the buttons as they were set so far.
            try
            {
                // With no selected cell, none of the buttons can act on a row, so all three are
                // disabled. The price label is left as it was.
                if (dgPriceLists.SelectedCells.Count == 0)
                {
                    btnNakupniCenik.Enabled = false;
                    btnKoncovyCenik.Enabled = false;
                    btnDoporucenyKoncovyCenik.Enabled = false;
                    return;
                }
                else
                {
                    btnNakupniCenik.Enabled = true;
                    btnKoncovyCenik.Enabled = true;
                    btnDoporucenyKoncovyCenik.Enabled = true;
                }

                // A null price list leaves every button unchecked, because each check below starts
                // with pl != null.
                PriceList pl = GetPriceListFromGridIndex(dgPriceLists.SelectedCells[0].RowIndex);

                // A button is checked only when the product's list of that kind has the same
                // IDPriceList as the row's list. Identity is compared by ID, not by reference.
                btnNakupniCenik.Checked = (pl != null) && (ActualItemObject.BuyingPriceList != null) && (ActualItemObject.BuyingPriceList.IDPriceList == pl.IDPriceList);
                btnKoncovyCenik.Checked = (pl != null) && (ActualItemObject.EndPriceList != null) && (ActualItemObject.EndPriceList.IDPriceList == pl.IDPriceList);
                btnDoporucenyKoncovyCenik.Checked = (pl != null) && (ActualItemObject.RecommendedPriceList != null) && (ActualItemObject.RecommendedPriceList.IDPriceList == pl.IDPriceList);

                // Refreshes the price label for the same grid change.
                UpdateRecalcPrices();
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Shows the selected row's price as a net/gross pair in lPrice. It returns without
        /// touching the label while eventsDisabled is set, or when there is no valid current row or
        /// the grid has no Tag.
        /// </summary>
        private void UpdateRecalcPrices()
        {
            try
            {
                if(!eventsDisabled)
                {
                    // RowIndex is checked against both bounds of Rows, so a stale CurrentCell left
                    // behind after a rebind cannot reach GetPrice. The grid's Tag must also be
                    // set.
                    if (dgPriceLists.CurrentCell != null && dgPriceLists.CurrentCell.RowIndex > -1 && dgPriceLists.Tag != null && dgPriceLists.CurrentCell.RowIndex < dgPriceLists.Rows.Count)
                    {
                        Price p = GetPrice(dgPriceLists.CurrentCell.RowIndex);
                        // The price is shown when at least one of Value and ValueWithVat differs
                        // from Int32.MinValue. A price with both equal to Int32.MinValue, or no
                        // price at all, hides the label.
                        if (p != null && (p.Value != Int32.MinValue || p.ValueWithVat != Int32.MinValue))
                        {
                            lPrice.Visible = true;

                            // The VAT rate is looked up by the product's IDVATRate in the active
                            // VAT country's rate table. actualItem is cast to Product here, while
                            // the rest of the file uses ActualItemObject.
                            CountryVATRate vatCR = InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(((this.actualItem as Product)).IDVATRate);

                            // The calculator gets the price's currency and that rate, and receives
                            // both stored values before CalculatePricesForVat runs. The label then
                            // shows the calculator's values rather than the raw stored ones.
                            Quaretix.InShop.Modules.PriceModule.CalcPrice calc = new Quaretix.InShop.Modules.PriceModule.CalcPrice(InstanceInfo.Infrastructure.BusinessCore, p.Currency, vatCR);
                            calc.Value = p.Value;
                            calc.ValueWithVat = p.ValueWithVat;
                            calc.CalculatePricesForVat(vatCR);

                            // Language string 2227 is a format with two slots. Slot 0 gets the net
                            // value and slot 1 the VAT-inclusive value, both formatted by the
                            // price's own currency.
                            lPrice.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2227), p.Currency.FormatPrice(calc.Value), p.Currency.FormatPrice(calc.ValueWithVat));
                        }
                        else
                        {
                            lPrice.Visible = false;
                        }
                    }
                }
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Toggles the selected row's price list as the product's BuyingPriceList.
        /// stripBuying.Checked is the button's state before this click is applied.
        /// </summary>
        private void btnNakupniCenik_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgPriceLists.SelectedCells.Count == 0) return;
                // The price is looked up in the default currency only. A price that exists only in
                // another currency counts as missing here.
                Price p = GetPrice(dgPriceLists.SelectedCells[0].RowIndex, infrastructure.DefaultCurrency.IDCurrency);
                if (!stripBuying.Checked)
                {
                    // When assigning, the row needs a price in the default currency, meaning a
                    // Price with at least one value other than Int32.MinValue. Otherwise string
                    // 761 is filled with the row's column-1 value and the currency's language name
                    // (or its TextID when no language attributes exist), and shown as a warning.
                    if (p == null || p.Value == Int32.MinValue && p.ValueWithVat == Int32.MinValue)
                    {
                        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(764), String.Format(infrastructure.LanguageManager.GetString(761), dgPriceLists.Rows[dgPriceLists.SelectedCells[0].RowIndex].Cells[1].Value,
                                                                             infrastructure.DefaultCurrency.SelectedLangAttrs != null ? infrastructure.DefaultCurrency.SelectedLangAttrs.Name : infrastructure.DefaultCurrency.ISObject.TextID), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // Assigning a buying list clears the end and recommended lists, so these
                        // handlers leave at most one of the three set.
                        ActualItemObject.BuyingPriceList = GetPriceListFromGridIndex(dgPriceLists.SelectedCells[0].RowIndex);
                        ActualItemObject.RecommendedPriceList = null;
                        ActualItemObject.EndPriceList = null;
                        ShowPrices();
                    }
                }
                else
                {
                    // Unchecking clears only the buying list and leaves the other two as they
                    // were.
                    ActualItemObject.BuyingPriceList = null;
                    ShowPrices();
                }
                // Runs on every path past the selection check, including right after the warning,
                // when nothing on the product changed.
                DataChanged();
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }


        /// <summary>
        /// Same flow as the buying-list handler, applied to EndPriceList with warning string 762
        /// and the stripEndPrice state.
        /// </summary>
        private void btnKoncovyCenik_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgPriceLists.SelectedCells.Count == 0) return;
                Price p = GetPrice(dgPriceLists.SelectedCells[0].RowIndex, infrastructure.DefaultCurrency.IDCurrency);
                if (!stripEndPrice.Checked)
                {
                    if (p == null || p.Value == Int32.MinValue && p.ValueWithVat == Int32.MinValue)
                    {
                        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(764), String.Format(infrastructure.LanguageManager.GetString(762), dgPriceLists.Rows[dgPriceLists.SelectedCells[0].RowIndex].Cells[1].Value,
                                                                             infrastructure.DefaultCurrency.SelectedLangAttrs != null ? infrastructure.DefaultCurrency.SelectedLangAttrs.Name : infrastructure.DefaultCurrency.ISObject.TextID), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // Setting the end list clears the recommended and buying lists.
                        ActualItemObject.EndPriceList = GetPriceListFromGridIndex(dgPriceLists.SelectedCells[0].RowIndex);
                        ActualItemObject.RecommendedPriceList = null;
                        ActualItemObject.BuyingPriceList = null;
                        ShowPrices();
                    }
                }
                else
                {
                    ActualItemObject.EndPriceList = null;
                    ShowPrices();
                }
                DataChanged();
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Same flow again, for RecommendedPriceList with warning string 763 and the stripRecPrice
        /// state.
        /// </summary>
        private void btnDoporucenyKoncovyCenik_Click(object sender, EventArgs e)
        {
            try
            {
                if (dgPriceLists.SelectedCells.Count == 0) return;
                Price p = GetPrice(dgPriceLists.SelectedCells[0].RowIndex, infrastructure.DefaultCurrency.IDCurrency);
                if (!stripRecPrice.Checked)
                {
                    if (p == null || p.Value == Int32.MinValue && p.ValueWithVat == Int32.MinValue)
                    {
                        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(764), String.Format(infrastructure.LanguageManager.GetString(763), dgPriceLists.Rows[dgPriceLists.SelectedCells[0].RowIndex].Cells[1].Value,
                                                                             infrastructure.DefaultCurrency.SelectedLangAttrs != null ? infrastructure.DefaultCurrency.SelectedLangAttrs.Name : infrastructure.DefaultCurrency.ISObject.TextID), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // Setting the recommended list clears the end and buying lists.
                        ActualItemObject.RecommendedPriceList = GetPriceListFromGridIndex(dgPriceLists.SelectedCells[0].RowIndex);
                        ActualItemObject.EndPriceList = null;
                        ActualItemObject.BuyingPriceList = null;
                        ShowPrices();
                    }
                }
                else
                {
                    ActualItemObject.RecommendedPriceList = null;
                    ShowPrices();
                }
                DataChanged();
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Moves the selected relation one row down by swapping its Ordering with the next row's
        /// item. The grid order itself comes from the redraw that follows.
        /// </summary>
        private void Relations_MoveSelectedItemDown()
        {
            try
            {
                // The selected row must exist. With no selected row, or on the last row where
                // selectedItem + 1 is out of range, the lookups throw and the catch logs the
                // exception without changing anything.
                int selectedItem = dgRelations.SelectedRows[0].Index;
                BasicCollection col = (BasicCollection)dgRelations.Tag;
                // The collection's Tag holds a List<Int32> that maps grid rows to collection
                // indexes. For example, if rows map as [2, 0, 1], row 0 is col[2] and row 1 is
                // col[0].
                CoupledProduct cp = (CoupledProduct)col[(col.Tag as List<Int32>)[selectedItem]];
                // PrepareForUpdate is called on both items before their Ordering is written.
                cp.PrepareForUpdate();
                CoupledProduct cp2 = (CoupledProduct)col[(col.Tag as List<Int32>)[selectedItem + 1]];
                cp2.PrepareForUpdate();

                // Plain three-step swap. For example, orderings 3 and 4 become 4 and 3.
                Int16 tempOrdering = cp.Ordering;
                cp.Ordering = cp2.Ordering;
                cp2.Ordering = tempOrdering;
                DataChanged();

                // The redraw rebuilds the rows from the new orderings, so the moved item is at
                // selectedItem + 1, and the current cell follows it there.
                ShowProductRelations();
                dgRelations.CurrentCell = dgRelations.Rows[selectedItem + 1].Cells[0];
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Mirror of the move-down method, swapping with the previous row. On row 0 the
        /// selectedItem - 1 lookup throws and the catch logs it.
        /// </summary>
        private void Relations_MoveSelectedItemUp()
        {
            try
            {
                int selectedItem = dgRelations.SelectedRows[0].Index;
                BasicCollection col = (BasicCollection)dgRelations.Tag;
                CoupledProduct cp = (CoupledProduct)col[(col.Tag as List<Int32>)[selectedItem]];
                cp.PrepareForUpdate();
                CoupledProduct cp2 = (CoupledProduct)col[(col.Tag as List<Int32>)[selectedItem - 1]];
                cp2.PrepareForUpdate();

                Int16 tempOrdering = cp.Ordering;
                cp.Ordering = cp2.Ordering;
                cp2.Ordering = tempOrdering;
                DataChanged();

                ShowProductRelations();
                // After the redraw the moved item sits one row higher, and the current cell is
                // placed on it.
                dgRelations.CurrentCell = dgRelations.Rows[selectedItem - 1].Cells[0];
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// The inner catch logs any failure, and the finally restores the cursor even if logging
        /// throws.
        /// </summary>
        private void btnUp_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                try
                {
                    Relations_MoveSelectedItemUp();
                }
                catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Same cursor and logging wrapper as btnUp_Click, around the move-down.
        /// </summary>
        private void btnDown_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                try
                {
                    Relations_MoveSelectedItemDown();
                }
                catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Metoda ulozi seznam mernych jednotek do konfigurace
        /// </summary>
        private void SaveMeasurementUnits()
        {
            // Joins the combo box items in display order with commas and no trailing comma. For
            // example, items " ks" and "m " are stored as "ks,m".
            try
            {
                StringBuilder stb = new StringBuilder();
                for (int i = 0; i < leMernaJednotka.Items.Count; i++)
                {
                    stb.Append(leMernaJednotka.Items[i].ToString().Trim());
                    if (i != leMernaJednotka.Items.Count - 1) stb.Append(","); //vsechny s vyjimkou posledni, za posledni nedam carku
                }
                // An empty list writes an empty string under the key rather than removing the key.
                infrastructure.SQLConfig.WriteValue("Modules.Global", MEASUREMENT_UNIT_KEYNAME, stb.ToString());
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Metoda provede nacteni seznamu mernych jednotek z konfigurace a naplneni do comboboxu
        /// </summary>
        private void LoadMeasurementUnits()
        {
            // BeginUpdate and EndUpdate in the finally keep the box from redrawing while items are
            // replaced, even when loading fails.
            leMernaJednotka.BeginUpdate();
            try
            {
                leMernaJednotka.Items.Clear();
                // RemoveEmptyEntries drops blank pieces, so "ks,,m" loads two items. The trailing
                // spaces trimmed on save are not trimmed again on load.
                if (infrastructure.SQLConfig.ValueExists("Modules.Global", MEASUREMENT_UNIT_KEYNAME)) //v konfiguraci je seznam ulozeny
                    leMernaJednotka.Items.AddRange(infrastructure.SQLConfig.ReadString("Modules.Global", MEASUREMENT_UNIT_KEYNAME).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                else //v konfiguraci neni nic, nactu tedy defaultni z jazykove zavisleho retezce
                    leMernaJednotka.Items.AddRange(infrastructure.LanguageManager.GetString(765).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));

            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
            finally { leMernaJednotka.EndUpdate(); }
        }

        /// <summary>
        /// A selection change is handled exactly like leaving the control.
        /// </summary>
        private void leMernaJednotka_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                leMernaJednotka_Leave(sender, e);
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        private void leMernaJednotka_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Only the Return key commits, by running the Leave handler with fresh EventArgs.
                if (e.KeyCode == Keys.Return) leMernaJednotka_Leave(sender, new EventArgs());
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Clears the combo box and saves the empty list, so the stored value becomes an empty
        /// string.
        /// </summary>
        private void btnResetMeasureUnits_Click(object sender, EventArgs e)
        {
            try
            {
                leMernaJednotka.Items.Clear();
                SaveMeasurementUnits();
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Lets the user pick properties from the properties codebook and adds each one as a
        /// product parameter, then redraws the list if anything changed.
        /// </summary>
        private void btnAddParameter_Click(object sender, EventArgs e)
        {
            try
            {
                try
                {

                    // The index is read before the dialog opens so that the selection can be
                    // restored when nothing is added.
                    int oldIndex = lbParameters.SelectedIndex; //zapamatovat si pred dialogem
                    List<BaseBusinessObject> selectedParams = CodebookHelper.ShowCodebookForSelection(true, new PropertiesCodebook(), infrastructure);
                    int addedParams = 0;
                    bool reCheckRequired = false;
                    // Each selected property is added on its own. A property that is already
                    // refined on the product raises EPropertyRefinementExists, which shows a
                    // warning naming its TextID and lets the loop continue. Any other exception
                    // ends the loop and is logged by the outer catch.
                    if (selectedParams.Count > 0)
                    {
                        Cursor.Current = Cursors.WaitCursor;
                        for (int i = 0; i < selectedParams.Count; i++)
                        {
                            try
                            {
                                ActualItemObject.AddNewProductParameter((Property)selectedParams[i]); //proste se pokus nacist, mam try
                                addedParams++;
                            }catch(EPropertyRefinementExists)
                            {
                                Property property = (Property)selectedParams[i];
                                StandardHTMLDialog.Show(String.Format(infrastructure.LanguageManager.GetString(867), property.ISObject.TextID),
                                      String.Format(infrastructure.LanguageManager.GetString(866), property.ISObject.TextID),
                                      MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        // Runs whenever something was selected, even when every pick was a
                        // duplicate.
                        DataChanged();
                    }
                    // The validity recheck returns true when it changed something in the
                    // parameters, and that alone is enough to trigger a redraw.
                    if (ActualItemObject.ProductParameters.ReCheckItemsValidity()) reCheckRequired = true; //pokud proste doslo k nejake zmene ve vlastnostech
                    if (addedParams > 0)
                    {
                        reCheckRequired = true;
                        // After an addition, the index to select is set to the old item count. For
                        // example, with 3 parameters and one added, index 3 of the four redrawn
                        // items is selected.
                        oldIndex = lbParameters.Items.Count;
                    }
                    if (reCheckRequired) ShowProductParameters(oldIndex); //pokud proste doslo k nejake zmene ve vlastnostech
                }
                catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Redraws with no preferred selection, which selects the first item when there is one.
        /// </summary>
        private void ShowProductParameters()
        {
            ShowProductParameters(-1);
        }

        /// <summary>
        /// Rebuilds the parameter list box and grid from ActualItemObject.ProductParameters in
        /// sorted order, then refreshes the detail panel. The collection is registered with the
        /// business event listener and the master edit form only while the rebuild runs; the
        /// finally unregisters it.
        /// </summary>
        private void ShowProductParameters(int selectedIndex)
        {
            lbParameters.BeginUpdate();
            try
            {
                try
                {
                    RegisterCollection(ActualItemObject.ProductParameters);
                    lbParameters.Items.Clear();

                    //seradim si aktualni indexy
                    ParameterIndexes.Clear();
                    // ParameterIndexes starts as 0..Count-1 and is sorted with the comparer, which
                    // needs ActualProduct set first. Entry i is the collection index shown at list
                    // position i.
                    for (int i = 0; i < ActualItemObject.ProductParameters.Count; i++)
                        ParameterIndexes.Add(i);
                    ProductParameterComparer productParameterComparer = new ProductParameterComparer();
                    productParameterComparer.ActualProduct = ActualItemObject;
                    ParameterIndexes.Sort(productParameterComparer);

                    //vlastnosti do listboxu
                    for (int i = 0; i < ActualItemObject.ProductParameters.Count; i++)
                        lbParameters.Items.Add(ActualItemObject.ProductParameters[ParameterIndexes[i]]);
                    //vlastnosti do DG
                    dgParameters.AutoGenerateColumns = false;
                    // The grid is rebound after the list box, and ShowSelectedProductProperty
                    // selects grid rows by list index.
                    RebindDGParameters();

                    // -1 means first item. An index past the end also falls back to the first
                    // item. An empty list gets no selection, and the detail panel then hides.
                    if (selectedIndex == -1)
                    {
                        if (lbParameters.Items.Count > 0)
                            lbParameters.SelectedIndex = 0;
                    }
                    else
                    {
                        if (selectedIndex < lbParameters.Items.Count && lbParameters.Items.Count > 0) //nastavit podle predchoziho indexu
                            lbParameters.SelectedIndex = selectedIndex;
                        else if (lbParameters.Items.Count > 0) //pokud index uz neexistuje, tak dame prvni
                            lbParameters.SelectedIndex = 0;
                    }
                }
                catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
            }
            finally
            {
                UnRegisterCollection(ActualItemObject.ProductParameters);
                lbParameters.EndUpdate();
            }
            // Runs outside the try and after EndUpdate, so the panel reflects the final selection
            // even when the rebuild failed.
            ShowSelectedProductProperty();
        }

        /// <summary>
        /// Copies only the ProductPropertyRefinement items into a new BindingList and keeps their
        /// order. Other types and null entries are skipped, so an empty or unrelated list gives an
        /// empty result.
        /// </summary>
        private BindingList<ProductPropertyRefinement> getPropertiesBindingList(System.Collections.IList items)
        {
            BindingList<ProductPropertyRefinement> list = new BindingList<ProductPropertyRefinement>();

            foreach (Object item in items)
            {
                if (item is ProductPropertyRefinement)
                {
                    list.Add(item as ProductPropertyRefinement);
                }
            }
            return list;
        }

        /// <summary>
        /// Turns the business event listener on and registers the collection with it and with the
        /// master edit form. Without a master form, only the listener registration is done, and the
        /// missing form is logged.
        /// </summary>
        private void RegisterCollection(BasicCollection basicCollection)
        {
            try
            {
                //zapnu EventListener
                infrastructure.BusinessCore.EventListenerEnabled = true;
                //a zaregistruju kolekci
                infrastructure.BusinessCore.EventListener.RegisterObject(basicCollection);
                if (masterEditForm != null)
                {
                    masterEditForm.AddRegisteredCollection(basicCollection);
                }
                else
                {
                    ProtocolSender.Instance.LogEvent("masterEditForm byl null v 'private void RegisterCollection(BasicCollection basicCollection)' v ProductsCodebookEdit");
                }
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Counterpart of RegisterCollection. It also sets EventListenerEnabled to true, then
        /// unregisters the collection from the listener and the form, logging when the form is
        /// null.
        /// </summary>
        private void UnRegisterCollection(BasicCollection basicCollection)
        {
            try
            {
                //zapnu EventListener
                infrastructure.BusinessCore.EventListenerEnabled = true;
                //a odregistruju kolekci
                infrastructure.BusinessCore.EventListener.UnRegisterObject(basicCollection);
                if (masterEditForm != null)
                {
                    masterEditForm.RemoveRegisteredCollection(basicCollection);
                }
                else
                {
                    ProtocolSender.Instance.LogEvent("masterEditForm byl null v 'private void UnRegisterObject(BasicCollection basicCollection)' v ProductsCodebookEdit");
                }
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Fills the detail panel for the parameter selected in the list box and shows only the
        /// editor controls whose property type matches it.
        /// </summary>
        private void ShowSelectedProductProperty()
        {
            try
            {
                // With no selection, every editor, the info panel and the delete button are hidden
                // or disabled and the name is cleared.
                if (lbParameters.SelectedItem == null)
                {
                    btnDeleteParameter.Enabled = false;
                    foreach (UserControl u in propertySettings)
                        u.Visible = false;
                    lblParameterName.Text = String.Empty;
                    pnlParamInfo.Visible = false;
                    lblParameterInfo.Visible = false;
                    return;
                }
                // Validity is rechecked on the refinement and on its property before anything is
                // displayed.
                ActualObjectProperty.ReCheckItemValidity();
                ActualObjectProperty.Property.ReCheckItemValidity();

                // Selects the grid row at the list's index, when that row exists in the grid.
                if (lbParameters.SelectedIndex != -1 && lbParameters.SelectedIndex < dgParameters.Rows.Count) //pokud to podle indexu lze vybrat, tak to udelat
                    dgParameters.Rows[lbParameters.SelectedIndex].Selected = true;

                lblParameterInfo.Visible = true;
                ProductPropertyRefinement selectedPoperty = (ProductPropertyRefinement)lbParameters.SelectedItem;
                // Any failure while reading the name for the selected language, such as missing
                // language attributes, falls back to the property's TextID.
                try
                {
                    lblParameterName.Text = selectedPoperty.Property.LanguageDependant.GetLangAttr(tbLangAttrs.GetSelectedLanguage()).Name;
                }
                catch
                {
                    lblParameterName.Text = selectedPoperty.Property.ISObject.TextID;
                }
                // An empty unit shows language string 73 in gray text instead.
                if (selectedPoperty.Property.Unit == string.Empty)
                {
                    leMeasurementUnit.Text = infrastructure.LanguageManager.GetString(73);
                    leMeasurementUnit.ForeColor = SystemColors.GrayText;
                }
                else
                {
                    leMeasurementUnit.Text = selectedPoperty.Property.Unit;
                    leMeasurementUnit.ForeColor = SystemColors.ControlText;
                }

                // Without language attributes, or with an empty description, the same placeholder
                // is shown and the scrollbar is removed.
                if (selectedPoperty.Property.LanguageDependant.GetLangAttr(tbLangAttrs.GetSelectedLanguage()) != null 
                    && !String.IsNullOrEmpty(selectedPoperty.Property.LanguageDependant.GetLangAttr(tbLangAttrs.GetSelectedLanguage()).Description))
                {
                    leDesc.Text = selectedPoperty.Property.LanguageDependant.GetLangAttr(tbLangAttrs.GetSelectedLanguage()).Description;
                    leDesc.ForeColor = SystemColors.ControlText;
                    leDesc.ScrollBars = ScrollBars.Vertical;
                }
                else
                {
                    leDesc.Text = infrastructure.LanguageManager.GetString(73);
                    leDesc.ForeColor = SystemColors.GrayText;
                    leDesc.ScrollBars = ScrollBars.None;
                }

                pnlParamInfo.Visible = true;
                btnDeleteParameter.Enabled = true;

                // Every editor in propertySettings must implement IProductPropertyInterface, or
                // the cast throws. All editors whose PropertyType equals the property's Type get
                // this control as CodebookEdit and show their data; the rest are hidden.
                foreach (UserControl u in propertySettings)
                {
                    IProductPropertyInterface pi = (IProductPropertyInterface)u;

                    if ((int)pi.PropertyType == ActualObjectProperty.Property.Type)
                    {
                        pi.CodebookEdit = this;
                        pi.ShowData();
                        u.BackColor = Color.Transparent;
                        u.Visible = true;
                    }
                    else
                        u.Visible = false;
                }
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Returns the first editor whose PropertyType matches the selected parameter's property
        /// type, or null when none does. A parameter must be selected, because ActualObjectProperty
        /// is dereferenced.
        /// </summary>
        private IProductPropertyInterface getSelectedPropertyEditor()
        {
            for (int i = 0; i < propertySettings.Count; i++)
            {
                if ((int)((IProductPropertyInterface)propertySettings[i]).PropertyType == ActualObjectProperty.Property.Type)
                {
                    return (IProductPropertyInterface)propertySettings[i];
                }
            }
            return null;
        }

        /// <summary>
        /// vykresleni listboxu s vlastnostmi
        /// </summary>
        private void lbParameters_DrawItem(Object sender, DrawItemEventArgs e)
        {
            // Both GDI objects are created inside the try and disposed in the finally, whether
            // drawing succeeds or not.
            SolidBrush brush = null;
            StringFormat format = null;
            try
            {
                // The background is drawn before the index check, so an empty slot (index -1) is
                // still cleared.
                e.DrawBackground();

                if (e.Index == -1) return;
                // A 16x16 icon goes at the item's left edge, and the text starts 20 px further
                // right.
                e.Graphics.DrawImage(Properties.Resources.kostka, e.Bounds.X, e.Bounds.Y, 16, 16);
                string strForDraw = String.Empty;
                // The name comes from the selected language, with the same TextID fallback the
                // detail panel uses.
                try
                {
                    strForDraw = ((ProductPropertyRefinement)((ListBox)sender).Items[e.Index]).Property.LanguageDependant.GetLangAttr(tbLangAttrs.GetSelectedLanguage()).Name;
                }
                catch
                {
                    strForDraw = ((ProductPropertyRefinement)((ListBox)sender).Items[e.Index]).Property.ISObject.TextID;
                }

                // The text is kept to one line, vertically centred, and cut with an ellipsis when
                // too wide.
                format = new StringFormat();
                format.Trimming = StringTrimming.EllipsisCharacter;
                format.LineAlignment = StringAlignment.Center;
                format.Alignment = StringAlignment.Near;
                format.FormatFlags |= StringFormatFlags.NoWrap;
                // Highlight text colour is used for selected items and normal control text for the
                // rest.
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    brush = new SolidBrush(SystemColors.HighlightText);
                else
                    brush = new SolidBrush(SystemColors.ControlText);

                e.Graphics.DrawString(strForDraw, ((ListBox)sender).Font, brush, new RectangleF(e.Bounds.X + 20, e.Bounds.Y, e.Bounds.Width - 20, e.Bounds.Height), format);
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
            finally
            {
                if (brush != null)
                    brush.Dispose();
                if (format != null)
                    format.Dispose();
            }
        }

        private void lbParameters_SelectedIndexChanged(Object sender, EventArgs e)
        {
            ShowSelectedProductProperty();
        }

        /// <summary>
        /// Removes the selected parameter's property from the product, then redraws the list with
        /// the first item selected.
        /// </summary>
        private void btnDeleteParameter_Click(Object sender, EventArgs e)
        {
            try
            {
                if (lbParameters.SelectedItem == null) return;

                ActualItemObject.RemoveParameter(((ProductPropertyRefinement)lbParameters.SelectedItem).Property);
                DataChanged();
                ShowProductParameters();
            }
            catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
        }

        /// <summary>
        /// Null when nothing is selected. It throws if the selected item is not a
        /// ProductPropertyRefinement.
        /// </summary>
        public ProductPropertyRefinement ActualObjectProperty { get { return (ProductPropertyRefinement)lbParameters.SelectedItem; } }
        /// <summary>
        /// Same cast applied to the selectable-parameters list box.
        /// </summary>
        public ProductPropertyRefinement ActualObjectSelectableProperty { get { return (ProductPropertyRefinement)lbSelectableParameters.SelectedItem; } }

        /// <summary>
        /// Passes through the language currently chosen in tbLangAttrs.
        /// </summary>
        public Int32 GetSelectedLanguageID()
        { //vhodne pouzit pro zmenu jazyka v ComboboxLangEditboxu a ListBoxu, kde se daji zadavat vlastnosti produktu
            return tbLangAttrs.GetSelectedLanguageID();
        }

        #endregion

        #region Vybor vlastnosti plus jeji smazani

        /// <summary>
        /// Rebuilds the selectable-parameter list from ActualItemObject.SelectableProps in the
        /// order given by SelParameterIndexes. Unlike ShowProductParameters, it registers no
        /// collection and always selects the first item when there is one.
        /// </summary>
        private void ShowProductSelectableParameters()
        {
            lbSelectableParameters.BeginUpdate();
            try
            {
                try
                {
                    lbSelectableParameters.Items.Clear();
                    // As with ParameterIndexes, entry i is the SelectableProps index shown at list
                    // position i, after sorting with a comparer that has ActualProduct set.
                    SelParameterIndexes.Clear();
                    for (int i = 0; i < ActualItemObject.SelectableProps.Count; i++)
                        SelParameterIndexes.Add(i);
                    ProductSelectableParameterComparer productSelectableParameterComparer = new ProductSelectableParameterComparer();
                    productSelectableParameterComparer.ActualProduct = ActualItemObject;
                    SelParameterIndexes.Sort(productSelectableParameterComparer);

                    for (int i = 0; i < ActualItemObject.SelectableProps.Count; i++)
                        lbSelectableParameters.Items.Add(ActualItemObject.SelectableProps[SelParameterIndexes[i]]);

                    if (lbSelectableParameters.Items.Count > 0)
                        lbSelectableParameters.SelectedIndex = 0;

                    // The grid is rebound only after the list box is filled.
                    RebindDGSelectableParameters();
                }
                catch (Exception ex) { ProtocolSender.Instance.LogException(ex, infrastructure); }
            }
            finally
            {
                lbSelectableParameters.EndUpdate();
            }
            // Runs after EndUpdate, even when the rebuild failed, so the detail view matches the
            // list's final state.
            ShowSelectedProductSelectableProperty();
        }
        #endregion
    }
}
