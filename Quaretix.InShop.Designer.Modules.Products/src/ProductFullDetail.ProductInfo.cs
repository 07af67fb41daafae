/*
 * Fills the product detail control with data from one Product. UpdateGUI sets every caption,
 * tooltip, relation-type choice and grid header from LanguageManager, then calls ShowCurrencies.
 * ShowProductInfo, also reached through RefreshDetail, redraws only when the product or its
 * ChangedOn timestamp is newer than the last display. It fills the names, descriptions, codebook
 * labels and numeric fields, treating int.MinValue as an absent value shown greyed, and then hands
 * off to ShowPrices, ShowProperties and the other section painters. The fields product, oldProduct
 * and dateShowing carry state between calls, and ShowPrices needs cbCurrencies to already hold a
 * List<int> Tag and a valid selection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.Modules.Aukro;



namespace Quaretix.InShop.Designer.Modules {
    public partial class ProductFullDetail : UserControl {

         #region Interface

        /// <summary>
        /// Update všechy GUI texty
        /// </summary>
        public void UpdateGUI() {
            // The SQL file system is created lazily on the first UpdateGUI call and then reused by
            // later calls, which skip this step.
            if (sqlFileSystem == null)
                sqlFileSystem = new Quaretix.InShop.Designer.SQLFS.SQLFileSystem(infrastructure);

            //Titulky gropubboxů
            gpParameters.Text = infrastructure.LanguageManager.GetString(690);
            gpCategories.Text = infrastructure.LanguageManager.GetString(691);
            
            //Popisky parametrů
            leManufacturer.LabelText = infrastructure.LanguageManager.GetString(692);
            leSupplier.LabelText = infrastructure.LanguageManager.GetString(693);
            leMernaJednotka.LabelText = infrastructure.LanguageManager.GetString(694);
            leChanedOn.LabelText = infrastructure.LanguageManager.GetString(933);
            
            leType.LabelText = infrastructure.LanguageManager.GetString(695);
            leKind.LabelText = infrastructure.LanguageManager.GetString(696);
            leWarranty.LabelText = infrastructure.LanguageManager.GetString(697);
            leAddedOn.LabelText = infrastructure.LanguageManager.GetString(698);

            leDeliveryTime.LabelText = infrastructure.LanguageManager.GetString(699);
            leVATRate.LabelText =  infrastructure.LanguageManager.GetString(700);
            leItemsInStore.LabelText = infrastructure.LanguageManager.GetString(701);

            //titulky groupboxů
            gpFlags.Text = infrastructure.LanguageManager.GetString(702);
            gpProperties.Text = infrastructure.LanguageManager.GetString(703);
            gpPostage.Text = infrastructure.LanguageManager.GetString(704);
            gpPrices.Text = infrastructure.LanguageManager.GetString(705);
            gpProductsConstraints.Text = infrastructure.LanguageManager.GetString(706);
            gpDescription.Text = infrastructure.LanguageManager.GetString(707);
            gpEnhancedDescription.Text = infrastructure.LanguageManager.GetString(708);
            gpPictures.Text = infrastructure.LanguageManager.GetString(709);
            gpKeywords.Text = infrastructure.LanguageManager.GetString(710);

            //tool tips
            toolTip.SetToolTip(picEditCategories, infrastructure.LanguageManager.GetString(3581)); //Edit
            toolTip.SetToolTip(picEditCommonProperties, infrastructure.LanguageManager.GetString(3581));
            toolTip.SetToolTip(picEditKeyWords, infrastructure.LanguageManager.GetString(3581));
            toolTip.SetToolTip(picEditFlags, infrastructure.LanguageManager.GetString(3581));
            toolTip.SetToolTip(picEditProperties, infrastructure.LanguageManager.GetString(3581));
            toolTip.SetToolTip(picEditPost, infrastructure.LanguageManager.GetString(3581));
            toolTip.SetToolTip(picEditPrices, infrastructure.LanguageManager.GetString(3581));
            toolTip.SetToolTip(picEditRelations, infrastructure.LanguageManager.GetString(3581));
            toolTip.SetToolTip(picEditDescription, infrastructure.LanguageManager.GetString(3581));
            toolTip.SetToolTip(picEditLongDescription, infrastructure.LanguageManager.GetString(3581));
            toolTip.SetToolTip(picEditPictures, infrastructure.LanguageManager.GetString(3581));

            colPropValue.HeaderText = infrastructure.LanguageManager.GetString(2324);
            colProperty.HeaderText = infrastructure.LanguageManager.GetString(2323);

            leMass.LabelText = infrastructure.LanguageManager.GetString(716);
            lePackageMass.LabelText = infrastructure.LanguageManager.GetString(717);
            leItemsInPackage.LabelText = infrastructure.LanguageManager.GetString(718);

            leOnePackage.LabelText = infrastructure.LanguageManager.GetString(719);
            leWholePackage.LabelText = infrastructure.LanguageManager.GetString(720);
            leAllInOnePack.LabelText = infrastructure.LanguageManager.GetString(723);
            leSupportPartialPacking.LabelText = infrastructure.LanguageManager.GetString(729);

            leUnitAmount.LabelText = infrastructure.LanguageManager.GetString(731);
            lePriceAmount.LabelText = infrastructure.LanguageManager.GetString(730);

            // A fresh list is stored in cbRelations.Tag and filled in step with Items, so Items[i]
            // and the list entry at index i always describe the same relation type. For example,
            // index 1 maps to SpeciallyRecommendedProducts.
            List<ProductsRelationsType> tryps = new List<ProductsRelationsType>();

            cbRelations.Tag = tryps; //Abych ved tom dalminovi jaky je to v itemu
            lblRelations.Text = infrastructure.LanguageManager.GetString(737);
            // Items are cleared before the three entries are added, so repeated UpdateGUI calls
            // never duplicate them and the new Tag list stays aligned with Items.
            cbRelations.Items.Clear();

            cbRelations.Items.Add(infrastructure.LanguageManager.GetString(740)); //recommended
            (cbRelations.Tag as List<ProductsRelationsType>).Add(ProductsRelationsType.RecommendedProducts);

            cbRelations.Items.Add(infrastructure.LanguageManager.GetString(741)); //Hit                    
            (cbRelations.Tag as List<ProductsRelationsType>).Add(ProductsRelationsType.SpeciallyRecommendedProducts);

            cbRelations.Items.Add(infrastructure.LanguageManager.GetString(645)); //alternative            
            (cbRelations.Tag as List<ProductsRelationsType>).Add(ProductsRelationsType.AlternativeProducts);
            
            // Selecting the first entry makes recommended products the default relation type.
            // Setting SelectedIndex raises the combo's selection-changed event whenever the index
            // actually changes.
            cbRelations.SelectedIndex = 0;

            lblCurrency.Text = infrastructure.LanguageManager.GetString(727);
            // Columns 0 to 2 are the price list name, the value and the value with VAT, matching
            // the cells that ShowPrices writes. Column 3 carries the icon.
            dgPriceLists.Columns[0].HeaderText = infrastructure.LanguageManager.GetString(724);
            dgPriceLists.Columns[1].HeaderText = infrastructure.LanguageManager.GetString(725);
            dgPriceLists.Columns[2].HeaderText = infrastructure.LanguageManager.GetString(726);
            dgPriceLists.Columns[3].HeaderText = string.Empty;
            // DisplayIndex only moves the column on screen; code still addresses the icon as
            // Cells[3].
            dgPriceLists.Columns[3].DisplayIndex = 0; //Odsuneme Picture         

            dgRelations.Columns[0].HeaderText = infrastructure.LanguageManager.GetString(742);
            dgRelations.Columns[1].HeaderText = infrastructure.LanguageManager.GetString(743);
            dgRelations.Columns[2].HeaderText = infrastructure.LanguageManager.GetString(744);
            dgRelations.Columns[3].HeaderText = string.Empty;
            dgRelations.Columns[3].DisplayIndex = 0; //Odsuneme Picture     

            // Currencies are filled last. ShowPrices later reads cbCurrencies.Tag and
            // SelectedIndex, so this call must come before any product is shown.
            ShowCurrencies();
        }

        /// <summary>
        /// Aktualizuje informace o produktu
        /// </summary>
        /// <param name="product">Product</param>
        public void RefreshDetail(Product product) {
            // Clearing oldProduct defeats the same-reference test in ShowProductInfo, so the
            // detail is fully redrawn even when the same unchanged product object is passed again.
            oldProduct = null;
            ShowProductInfo(product);
        }

        /// <summary>
        /// Returns an empty string when there is no Aukro provider or its login data check fails. A
        /// null auction state gives string 4364, and each of the four known states maps to its own
        /// string. Any other enum value leaves the result empty. It reads the product field, so it
        /// must run after ShowProductInfo has assigned it.
        /// </summary>
        string GetAuctionStatus() {
            string result = string.Empty;
            if (aukroProvider != null && aukroProvider.CheckFillLoginData()) {
                EnumAuctionState? status = aukroProvider.GetAuctionStateOfProduct(product.IDProduct);
                if (status.HasValue) {
                    switch (status.Value) {
                        case EnumAuctionState.NotRunning: result = infrastructure.LanguageManager.GetString(4363); break;
                        case EnumAuctionState.Running: result = infrastructure.LanguageManager.GetString(4361); break;
                        case EnumAuctionState.WillRun: result = infrastructure.LanguageManager.GetString(4362); break;
                        case EnumAuctionState.Ended: result = infrastructure.LanguageManager.GetString(4360); break;
                    }
                }
                else
                    result = infrastructure.LanguageManager.GetString(4364); //Žádná aukce není v systému vedena
            }
            return result;
        }        
        
        /// <summary>
        /// Zobrazeni informačního obsahu produktu
        /// </summary>
        ///<param name="product">Produkt pro zobrazeni</param>
        public void ShowProductInfo(Product product) {
            // A null product is ignored and the previously shown product stays on screen.
            if(product == null)
                return;
            // Redraw happens only for a different object, or for the same object changed after the
            // last display. For example, if the product was shown at 10:00 and saved at 10:05,
            // ChangedOn exceeds dateShowing and the detail is refreshed; an unchanged repeat call
            // does nothing.
            if((product != oldProduct) || (product.ChangedOn > dateShowing)) {                
        
                // The timestamp is taken before filling, so any change stamped after this moment
                // triggers a redraw on the next call.
                dateShowing = DateTime.Now;

                this.product = product;
                oldProduct = product;

                // The code is 0 when the selected language attributes are used, 1 when the
                // default-language entry is found, and 2 when neither exists. Only 0 gives the
                // coloured cube icon and the normal name colour; 1 and 2 both show grey.
                int iNameFound = 0;
                if (product.ProductBase.SelectedProductLangAttrs != null)
                {
                    tbProductName.Text = product.ProductBase.SelectedProductLangAttrs.Name;
                    tbDescription.Text = product.ProductBase.SelectedProductLangAttrs.Description;
                    tbEnhancedDescription.Text = product.ProductBase.SelectedProductLangAttrs.EnhancedDescription;
                    ShowKeywords(product.ProductBase.SelectedProductLangAttrs.Keywords);                    
                }
                else
                {
                    iNameFound = 2;
                    // The scan is linear and stops at the first attribute set whose language
                    // equals the infrastructure default.
                    for (int i = 0; i <= product.ProductLangAttrs.Count - 1; i++)
                    {
                        if (product.ProductLangAttrs[i].IDLanguage == infrastructure.DefaultLanguage.IDLanguage)
                        {
                            tbProductName.Text = product.ProductLangAttrs[i].Name;
                            tbDescription.Text = product.ProductLangAttrs[i].Description;
                            tbEnhancedDescription.Text = product.ProductLangAttrs[i].EnhancedDescription;
                            ShowKeywords(product.ProductLangAttrs[i].Keywords);
                            iNameFound = 1;
                            break;
                        }
                    }

                    if (iNameFound == 2)
                    {
                        // With no usable language data, the name gets a fallback string and the
                        // other boxes are emptied. The keywords box is cleared directly rather
                        // than through ShowKeywords.
                        tbProductName.Text = infrastructure.LanguageManager.GetString(711);
                        tbDescription.Text = string.Empty;
                        tbEnhancedDescription.Text = string.Empty;
                        tbKeywords.Text = string.Empty;
                    }
                }

                // An empty status hides both the auction label text and its icon.
                string sAukro = GetAuctionStatus();
                if (string.IsNullOrEmpty(sAukro))
                {
                    lAukroState.Text = string.Empty;
                    pbAukro.Visible = false;
                }
                else
                {                    
                    lAukroState.Text = sAukro;
                    pbAukro.Visible = true;
                }

               
                // Only iNameFound 0 selects the brown cube; 1 and 2 both select the
                // black-and-white one.
                pbImage.Image = iNameFound == 0 ? Resources.cube_brown_32 : Resources.cube_bw_32;
                    

               
                // The descriptions panel is shown only when at least one of the two description
                // boxes received text from whichever branch filled them above.
                pnlDescriptions.Visible = tbDescription.Text != string.Empty || tbEnhancedDescription.Text != string.Empty;
                
                tbCatalogueNumber.Text = product.CatalogueNumber;
                tbProductName.ForeColor = iNameFound == 0 ? SystemColors.ControlText : SystemColors.GrayText;

                // A missing manufacturer, supplier or an empty measurement unit shows placeholder
                // string 73 in grey text instead of a name.
                leManufacturer.Text = product.Manufacturer != null ? product.Manufacturer.Name : infrastructure.LanguageManager.GetString(73);
                leManufacturer.ForeColor = product.Manufacturer == null ? SystemColors.GrayText : SystemColors.ControlText;
                leSupplier.Text = product.Supplier != null ? product.Supplier.Name : infrastructure.LanguageManager.GetString(73);
                leSupplier.ForeColor = product.Supplier == null ? SystemColors.GrayText : SystemColors.ControlText;
                leMernaJednotka.Text = product.MeasurementUnit != string.Empty ? product.MeasurementUnit : infrastructure.LanguageManager.GetString(73);
                leMernaJednotka.ForeColor = product.MeasurementUnit == string.Empty ? SystemColors.GrayText : SystemColors.ControlText;
                // The amount is formatted together with the product's measurement unit. The label
                // turns grey when the amount is int.MinValue, the marker this code uses everywhere
                // for an unset number.
                lePriceAmount.Text = infrastructure.LanguageManager.FormatNumber(product.AmountUnit, product.MeasurementUnit);
                lePriceAmount.ForeColor = product.AmountUnit == int.MinValue ? SystemColors.GrayText : SystemColors.ControlText;
                leUnitAmount.Text = infrastructure.LanguageManager.FormatNumber(product.PieceAmount, product.MeasurementUnit);
                leUnitAmount.ForeColor = product.PieceAmount == int.MinValue ? SystemColors.GrayText : SystemColors.ControlText;
                leChanedOn.Text = product.ChangedOn.ToString();

                //ZBOZI = 1, SLUZBA = 3, POPLATEK = 2, JINE = 0

                switch (product.Type)
                {
                    // Only Type values 0 to 3 set the label; any other value leaves the text from
                    // the previously shown product.
                    case 1: leType.Text = infrastructure.LanguageManager.GetString(683); break;
                    case 3: leType.Text = infrastructure.LanguageManager.GetString(684); break;
                    case 2: leType.Text = infrastructure.LanguageManager.GetString(685); break;
                    case 0: leType.Text = infrastructure.LanguageManager.GetString(686); break;
                }

                //STANDARDNI = 1, IMPORT = 0, EXPORT = 2

                switch (product.Kind)
                {
                    // Kind values 0 to 5 each have their own string; any other value keeps the
                    // previous product's text.
                    case 1: leKind.Text = infrastructure.LanguageManager.GetString(687); break;
                    case 0: leKind.Text = infrastructure.LanguageManager.GetString(688); break;
                    case 2: leKind.Text = infrastructure.LanguageManager.GetString(689); break;
                    case 3: leKind.Text = infrastructure.LanguageManager.GetString(4365); break;
                    case 4: leKind.Text = infrastructure.LanguageManager.GetString(4366); break;
                    case 5: leKind.Text = infrastructure.LanguageManager.GetString(4367); break;
                }

                // The warranty count is inserted into template 712 through FormatCountString. An
                // int.MinValue warranty shows placeholder 73 in grey.
                leWarranty.Text = product.Guarantee != int.MinValue ? infrastructure.LanguageManager.FormatCountString(infrastructure.LanguageManager.GetString(712), product.Guarantee) : infrastructure.LanguageManager.GetString(73);
                leWarranty.ForeColor = product.Guarantee == int.MinValue ? SystemColors.GrayText : SystemColors.ControlText;
                leAddedOn.Text = product.AddedOn.ToLongDateString();
                // The delivery time follows the same pattern as the warranty, using template 713.
                leDeliveryTime.Text = product.DeliveryTime != int.MinValue ? infrastructure.LanguageManager.FormatCountString(infrastructure.LanguageManager.GetString(713), product.DeliveryTime) : infrastructure.LanguageManager.GetString(73);
                leDeliveryTime.ForeColor = product.DeliveryTime == int.MinValue ? SystemColors.GrayText : SystemColors.ControlText;
                // Unlike the other fields, a missing VAT rate shows an empty label rather than the
                // placeholder, and its colour is not changed.
                leVATRate.Text = product.VATRate != null ? product.VATRate.Description : string.Empty;
                if (product.AmountInStore == int.MinValue)
                    leItemsInStore.Text = infrastructure.LanguageManager.GetString(73);
                else leItemsInStore.Text = string.Format(infrastructure.LanguageManager.GetString(715), product.AmountInStore.ToString("#,##0.##"), product.MeasurementUnit);                
                leItemsInStore.ForeColor = product.AmountInStore == int.MinValue ? SystemColors.GrayText : SystemColors.ControlText;
                ShowFlags();

                // The weight uses unit string 627 rather than the product's measurement unit. It
                // turns grey when it is int.MinValue, and the package weight is handled the same
                // way.
                leMass.Text = infrastructure.LanguageManager.FormatNumber(product.Weight, infrastructure.LanguageManager.GetString(627), 4);
                leMass.ForeColor = product.Weight == int.MinValue ? SystemColors.GrayText : SystemColors.ControlText;
                lePackageMass.Text = infrastructure.LanguageManager.FormatNumber(product.PackingWeight, infrastructure.LanguageManager.GetString(627), 4);
                lePackageMass.ForeColor = product.PackingWeight == int.MinValue ? SystemColors.GrayText : SystemColors.ControlText;
                // Each of the four packing flags is shown as one of two fixed strings, 721 when
                // true and 722 when false.
                leOnePackage.Text = product.AlwaysSeparatePack ? infrastructure.LanguageManager.GetString(721) : infrastructure.LanguageManager.GetString(722);
                leWholePackage.Text = product.OnlySellWholePackages ? infrastructure.LanguageManager.GetString(721) : infrastructure.LanguageManager.GetString(722);
                leAllInOnePack.Text = product.AllInOnePack ? infrastructure.LanguageManager.GetString(721) : infrastructure.LanguageManager.GetString(722);
                leSupportPartialPacking.Text = product.SupportPartialPacking ? infrastructure.LanguageManager.GetString(721) : infrastructure.LanguageManager.GetString(722);
                leItemsInPackage.Text = infrastructure.LanguageManager.FormatNumber(product.PiecesInPackage, product.MeasurementUnit);
                leItemsInPackage.ForeColor = product.PiecesInPackage == int.MinValue ? SystemColors.GrayText : SystemColors.ControlText;

                // The remaining sections are painted by their own methods after all header fields
                // are set. ShowPrices depends on the currency combo filled by UpdateGUI.
                ShowPrices();
                
                ShowCategories();
                ShowProductRelations();
                ShowImagesInListBox();
                ShowProperties();
            }           
        }

        /// <summary>
        /// Lists the product's parameters in the property grid in the comparer's order. Any
        /// exception is logged instead of propagated, so the grid may be left partly filled.
        /// </summary>
        private void ShowProperties()
        {
            try
            {
                if (product == null)
                    return;
                dgvProperties.Rows.Clear();
                // A list of positions is sorted instead of the parameter collection itself, so
                // product.ProductParameters keeps its own order while the grid shows the sorted
                // one.
                List<int> indexy = new List<int>();
                ProductsCodebookEdit.ProductParameterComparer comparer = new ProductsCodebookEdit.ProductParameterComparer();
                // The comparer is given the current product before sorting; it is handed only
                // indexes, not parameters.
                comparer.ActualProduct = product;

                for (int i = 0; i <= product.ProductParameters.Count - 1; i++)
                    indexy.Add(i);

                indexy.Sort(comparer);

                // The grid is visible whenever any parameters exist, even if every one is skipped
                // below for lacking a property name.
                dgvProperties.Visible = product.ProductParameters.Count > 0;

                int iii;

                for (int i = 0; i < product.ProductParameters.Count; i++)
                {   
                    // Parameters with no property or an empty property name get no row, so the row
                    // count can be lower than the parameter count.
                    if (product.ProductParameters[indexy[i]].Property != null && !string.IsNullOrEmpty(product.ProductParameters[indexy[i]].Property.Name))
                    {
                        iii = dgvProperties.Rows.Add();
                        ProductPropertyRefinement ppr = product.ProductParameters[indexy[i]];
                        dgvProperties[0, iii].Value = ppr.Property.Name;
                        if (ppr.Property.Type == 1)
                        {
                            // Type 1 values are unboxed to bool and shown as Yes or No. A
                            // DefaultValue that is not a bool throws InvalidCastException, which
                            // ends up in the catch below.
                            if ((bool)ppr.DefaultValue)
                                dgvProperties[1, iii].Value = infrastructure.LanguageManager.GetString("Yes");
                            else
                                dgvProperties[1, iii].Value = infrastructure.LanguageManager.GetString("No");

                        }
                        else
                            if (ppr.Property.Type == 6)
                            {
                                // Type 6 shows a date range as the two dates joined by an em dash.
                                dgvProperties[1, iii].Value = ppr.DateFrom.ToString() + "—" + ppr.DateTo.ToString();
                            }
                            else
                                if (ppr.Property.Type == 5)
                                {
                                    // Type 5 shows a numeric range; for example, NumberFrom 10 and
                                    // NumberTo 20 appear as 10—20.
                                    dgvProperties[1, iii].Value = ppr.NumberFrom.ToString() + "—" + ppr.NumberTo.ToString();
                                }
                                else
                                    dgvProperties[1, iii].Value = product.ProductParameters[indexy[i]].DefaultValue;
                    }
                }
            }

            catch (Exception e) {
                // The error is reported through ProtocolSender with the infrastructure context and
                // is not rethrown to the caller.
                ProtocolSender.Instance.LogException(e, infrastructure);
            }

        }

        /// <summary>
        /// Fills the price list grid for the currently selected currency, ordering rows by the role
        /// of each price list. It returns at once when no product has been shown yet.
        /// </summary>
        private void ShowPrices()
        {
            if (product == null)
                return;
            (product.Prices as ProductPriceCollection).IDCurrency = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];

            // The collection's IDCurrency is set from the ID list in cbCurrencies.Tag at the
            // selected index before any price value is read below.
            ProductPriceCollection priceCollection = (ProductPriceCollection)product.Prices;
            // The grid holds one row per price entry, and rows are addressed by position in the
            // loop further down.
            dgPriceLists.RowCount = priceCollection.Count;
            // The grid's Tag list of price list IDs is created once, then cleared and rebuilt on
            // each call; its order decides which price list goes into which row.
            if (dgPriceLists.Tag == null)
                dgPriceLists.Tag = new List<int>();
            List<int> pripustne = dgPriceLists.Tag as List<int>;
            pripustne.Clear();

            // The buying, end and recommended price lists come first, each added only if not
            // already present, so one list serving two roles appears once.
            if (product.BuyingPriceList != null)
                pripustne.Add(product.BuyingPriceList.IDPriceList);
            if (product.EndPriceList != null && pripustne.IndexOf(product.EndPriceList.IDPriceList) == -1)
                pripustne.Add(product.EndPriceList.IDPriceList);
            if (product.RecommendedPriceList != null && pripustne.IndexOf(product.RecommendedPriceList.IDPriceList) == -1)
                pripustne.Add(product.RecommendedPriceList.IDPriceList);

            
            int iii;
            // Next come the price lists with either a net or a VAT value set. For example, with
            // entries A (value 5), B (no values) and C (value 3), and C as the buying list, the
            // order becomes C, A, B.
            for (int i = 0; i <= priceCollection.Count - 1; i++)
                    if (priceCollection[i].Value != int.MinValue || priceCollection[i].ValueWithVat != int.MinValue)
                        if (pripustne.IndexOf(priceCollection[i].IDPriceList) == -1)
                            pripustne.Add(priceCollection[i].IDPriceList);

            
            // The final pass appends every remaining ID, so each price list in the collection gets
            // a position.
            for (int i = 0; i <= priceCollection.Count - 1; i++)
                    if (pripustne.IndexOf(priceCollection[i].IDPriceList) == -1)
                        pripustne.Add(priceCollection[i].IDPriceList);
            
            
            
            // For row i, the entry whose IDPriceList equals the i-th ordered ID is located. When
            // no entry matches, that row is left with whatever it held before.
            for (int i = 0; i <= priceCollection.Count - 1; i++)
            {
                iii = -1;
                for (int j = 0; j <= priceCollection.Count - 1; j++)
                    if (priceCollection[j].IDPriceList == pripustne[i])
                    {
                        iii = j;

                        dgPriceLists.Rows[i].Cells[0].Value = priceCollection[iii].PriceList.ISObject.TextID;
                        // Both price columns use the entry's currency formatting; an int.MinValue
                        // value shows placeholder 73 and is greyed just below.
                        dgPriceLists.Rows[i].Cells[1].Value = priceCollection[iii].Value != int.MinValue ? priceCollection[iii].Currency.FormatPrice(priceCollection[iii].Value) : infrastructure.LanguageManager.GetString(73);
                        dgPriceLists.Rows[i].Cells[2].Value = priceCollection[iii].ValueWithVat != int.MinValue ? priceCollection[iii].Currency.FormatPrice(priceCollection[iii].ValueWithVat) : infrastructure.LanguageManager.GetString(73);
                        dgPriceLists.Rows[i].Cells[3].Value = ilImages.Images[3];
                        dgPriceLists.Rows[i].Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        dgPriceLists.Rows[i].Cells[1].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                        dgPriceLists.Rows[i].Cells[2].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                        dgPriceLists.Rows[i].Cells[3].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

                        dgPriceLists.Rows[i].Cells[0].Style.ForeColor = SystemColors.ControlText;
                        if (priceCollection[iii].Value == int.MinValue)
                            dgPriceLists.Rows[i].Cells[1].Style.ForeColor = SystemColors.GrayText;
                        else
                            dgPriceLists.Rows[i].Cells[1].Style.ForeColor = SystemColors.ControlText;
                        if (priceCollection[iii].ValueWithVat == int.MinValue)
                            dgPriceLists.Rows[i].Cells[2].Style.ForeColor = SystemColors.GrayText;
                        else
                            dgPriceLists.Rows[i].Cells[2].Style.ForeColor = SystemColors.ControlText;

                        // The row index is zero-based, so i = 1, the second row, receives the
                        // even-line theme colour. The chained assignments copy that one colour to
                        // all four cells.
                        if (i % 2 != 0)
                        {
                            DataGridViewCellStyle cs1 = dgPriceLists.Rows[i].Cells[0].Style;
                            DataGridViewCellStyle cs2 = dgPriceLists.Rows[i].Cells[1].Style;
                            DataGridViewCellStyle cs3 = dgPriceLists.Rows[i].Cells[2].Style;
                            Color c;
                            dgPriceLists.Rows[i].Cells[3].Style.BackColor = c = ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor;
                            cs3.BackColor = c = c;
                            cs2.BackColor = c = c;
                            cs1.BackColor = c;
                        }
                        else
                        {
                            DataGridViewCellStyle cs1 = dgPriceLists.Rows[i].Cells[0].Style;
                            DataGridViewCellStyle cs2 = dgPriceLists.Rows[i].Cells[1].Style;
                            DataGridViewCellStyle cs3 = dgPriceLists.Rows[i].Cells[2].Style;
                            Color c;
                            dgPriceLists.Rows[i].Cells[3].Style.BackColor = c = ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor;
                            cs3.BackColor = c = c;
                            cs2.BackColor = c = c;
                            cs1.BackColor = c;
                        }
                        // This collects the role labels of the price list, which are appended to
                        // its name afterwards.
                        StringBuilder info = new StringBuilder();
                        // A buying, end or recommended price list overrides the alternating
                        // background with its own fixed colour and swaps the column 3 icon. If one
                        // list has two roles, both labels are added, comma-separated, and the
                        // later block's colour and icon win.
                        if (product.BuyingPriceList != null)
                            if (priceCollection[iii].IDPriceList == product.BuyingPriceList.IDPriceList)
                            {
                                DataGridViewCellStyle cs1 = dgPriceLists.Rows[i].Cells[0].Style;
                                DataGridViewCellStyle cs2 = dgPriceLists.Rows[i].Cells[1].Style;
                                DataGridViewCellStyle cs3 = dgPriceLists.Rows[i].Cells[2].Style;
                                Color c;
                                dgPriceLists.Rows[i].Cells[3].Style.BackColor = c = Color.FromArgb(255, 235, 235);
                                cs3.BackColor = c = c;
                                cs2.BackColor = c = c;
                                cs1.BackColor = c;
                                dgPriceLists.Rows[i].Cells[3].Value = ilImages.Images[4];
                                if (info.Length > 0)
                                    info.Append(", ");
                                info.Append(infrastructure.LanguageManager.GetString(758));
                            }
                        if (product.EndPriceList != null)
                            if (priceCollection[iii].IDPriceList == product.EndPriceList.IDPriceList)
                            {
                                DataGridViewCellStyle cs1 = dgPriceLists.Rows[i].Cells[0].Style;
                                DataGridViewCellStyle cs2 = dgPriceLists.Rows[i].Cells[1].Style;
                                DataGridViewCellStyle cs3 = dgPriceLists.Rows[i].Cells[2].Style;
                                Color c;
                                dgPriceLists.Rows[i].Cells[3].Style.BackColor = c = Color.FromArgb(255, 255, 235);
                                cs3.BackColor = c = c;
                                cs2.BackColor = c = c;
                                cs1.BackColor = c;
                                dgPriceLists.Rows[i].Cells[3].Value = ilImages.Images[5];
                                if (info.Length > 0)
                                    info.Append(", ");
                                info.Append(infrastructure.LanguageManager.GetString(759));
                            }                        
                        if (product.RecommendedPriceList != null)
                            if (priceCollection[iii].IDPriceList == product.RecommendedPriceList.IDPriceList)
                            {
                                DataGridViewCellStyle cs1 = dgPriceLists.Rows[i].Cells[0].Style;
                                DataGridViewCellStyle cs2 = dgPriceLists.Rows[i].Cells[1].Style;
                                DataGridViewCellStyle cs3 = dgPriceLists.Rows[i].Cells[2].Style;
                                Color c;
                                dgPriceLists.Rows[i].Cells[3].Style.BackColor = c = Color.FromArgb(235, 255, 235);
                                cs3.BackColor = c = c;
                                cs2.BackColor = c = c;
                                cs1.BackColor = c;
                                dgPriceLists.Rows[i].Cells[3].Value = ilImages.Images[6];
                                if (info.Length > 0)
                                    info.Append(", ");
                                info.Append(infrastructure.LanguageManager.GetString(760));
                            }

                        // Role labels follow the name after five spaces in parentheses, for
                        // example name     (label, label).
                        if (info.Length > 0)
                            dgPriceLists.Rows[i].Cells[0].Value = priceCollection[iii].PriceList.ISObject.TextID + "     (" + info.ToString() + ")";
                        info = null;

                        // The selection colours are copied from the normal colours, so selecting a
                        // row does not change its appearance.
                        for (int ii = 0; ii <= dgPriceLists.Columns.Count - 1; ii++)
                        {
                           dgPriceLists.Rows[i].Cells[ii].Style.SelectionBackColor = dgPriceLists.Rows[i].Cells[ii].Style.BackColor;
                           dgPriceLists.Rows[i].Cells[ii].Style.SelectionForeColor = dgPriceLists.Rows[i].Cells[ii].Style.ForeColor;                           
                        }


                        // The search stops at the first matching entry, so if an ID appears twice
                        // in the collection only its first entry is displayed.
                        break;
                    }

            }
        }
        #endregion

    } //public partial class ProductFullDetail : UserControl 
} //namespace Quaretix.InShop.Designer.Modules 
