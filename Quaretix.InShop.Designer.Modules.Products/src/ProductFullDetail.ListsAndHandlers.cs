/*
 * Fills the product detail control's text boxes and lists from the loaded product and the business
 * core, and wires its UI events to display and layout routines. The currency combo and the
 * category list each keep a parallel list in their Tag that is index-aligned with Items; selection
 * and owner-draw code read it back. Flags and keywords become sorted, comma-separated text, or a
 * greyed placeholder when there is nothing to show. Product images are loaded from the SQL file
 * system for the product's level and wrapped in a single list item. Most event handlers wrap one
 * call in a try/catch that logs the exception through ProtocolSender instead of letting it escape
 * the event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Properties;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Designer.ImageViewer;

namespace Quaretix.InShop.Designer.Modules {
    public partial class ProductFullDetail : UserControl {

        /// <summary>
        /// Rebuilds cbCurrencies from every currency the business core returns and preselects the
        /// active one. Tag holds the IDCurrency values in the same order as Items, so combo index i
        /// maps to the ID of the i-th currency. If the active currency is not in the collection,
        /// selIndex stays 0 and the first currency is selected.
        /// </summary>
        private void ShowCurrencies() {
            int selIndex = 0;

            // BeginUpdate suspends repainting while the items are rebuilt, and the finally block
            // calls EndUpdate even if fetching currencies throws.
            cbCurrencies.BeginUpdate();
            try {

                cbCurrencies.Items.Clear();
                // A fresh ID list replaces the old Tag, so after Clear the IDs cannot drift out of
                // step with Items.
                cbCurrencies.Tag = new List<int>();

                CurrencyCollection currencies = infrastructure.BusinessCore.GetCurrencies();
                for (int i = 0; i <= currencies.Count - 1; i++) {

                    string caption = string.Empty;
                    // Worked example for the fallback: with no selected attributes, entries for
                    // languages 2 and 5, and a default language of 5, the caption is the name from
                    // the language-5 entry. If that name is itself empty, the caption still falls
                    // through to TextID.
                    if (currencies[i].SelectedLangAttrs != null) caption = currencies[i].SelectedLangAttrs.Name;
                    else {

                        //nejdriv zkusit jestli je pro hlavni jazyk
                        for (int j = 0; j <= currencies[i].LanguageDependant.LanguageAttrs.Count - 1; j++)
                            if (((LanguageAttrs)currencies[i].LanguageDependant.LanguageAttrs[j]).IDLanguage == infrastructure.DefaultLanguage.IDLanguage) {
                                caption = ((LanguageAttrs)currencies[i].LanguageDependant.LanguageAttrs[j]).Name;
                                break;
                            }

                        //nepovedlo se ziskat element pro hlavni jazyk, pouzit textovou konstantu                        
                        if (caption == string.Empty) caption = currencies[i].ISObject.TextID;
                    }

                    // The caption and the ID are appended in the same iteration, which keeps Items
                    // and the Tag list aligned index for index.
                    cbCurrencies.Items.Add(caption);
                    //zjistit aktivni menu
                    if (currencies[i].IDCurrency == InstanceInfo.Infrastructure.BusinessCore.PriceModule.ActiveCurrency.IDCurrency) selIndex = i;
                    (cbCurrencies.Tag as List<int>).Add(currencies[i].IDCurrency);
                }
            }
            finally {
                cbCurrencies.EndUpdate();
            }
            // Items.Clear reset the selection to -1, so setting any valid index here raises
            // SelectedIndexChanged and, through cbCurrencies_SelectedIndexChanged, ShowPrices. The
            // count check avoids an out-of-range index when there are no currencies.
            if (cbCurrencies.Items.Count > 0) cbCurrencies.SelectedIndex = selIndex;
        }

        /// <summary>
        /// Collects a localized label for each true flag on the product, then writes them to
        /// tbFlags as one sorted, comma-separated line.
        /// </summary>
        private void ShowFlags() {
            List<string> flags = new List<string>();
            if (product.Action) flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Action));
            if (product.Hidden) flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Hidden));
            if (product.New) flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_New));
            if (product.NotInStore) flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_NotInStore));
            if (product.Preparing) flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Preparing));
            if (product.PriceHidden) flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_PriceHidden));
            if (product.Sale) flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Sale));
            if (product.SaleForbidden) flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_SaleForbidden));
            // The else binds to the inner ValueExists test. The built-in Sign1 label is therefore
            // used only when the flag is set and no OWNFIELD/nproductsigns_1 caption is
            // configured; a configured caption replaces it. Sign2 and Sign3 follow the same
            // pattern.
            if (product.Sign1) if (infrastructure.SQLConfig.ValueExists("OWNFIELD", "nproductsigns_1")) flags.Add(infrastructure.SQLConfig.ReadString("OWNFIELD", "nproductsigns_1"));
                    else flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Sign1));
            if (product.Sign2) if (infrastructure.SQLConfig.ValueExists("OWNFIELD", "nproductsigns_2")) flags.Add(infrastructure.SQLConfig.ReadString("OWNFIELD", "nproductsigns_2"));
                    else flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Sign2));
            if (product.Sign3) if (infrastructure.SQLConfig.ValueExists("OWNFIELD", "nproductsigns_3")) flags.Add(infrastructure.SQLConfig.ReadString("OWNFIELD", "nproductsigns_3"));
                    else flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Sign3));
            if (product.Tip) flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Tip));
            if (product.FreeShipping) flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_FreeShipping));
            if (product.FreeShippingForOrder) flags.Add(infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_FreeShippingForOrder));

            // Sorting is done on the localized text, so the displayed order depends on the
            // language rather than on the order of the checks above. For example, Sale, Action and
            // New become "Action, New, Sale".
            flags.Sort();
            StringBuilder sb = new StringBuilder();
            // The separator is added between items only, so three flags produce two ", "
            // separators and no trailing comma.
            for (int i = 0; i <= flags.Count - 1; i++) {
                sb.Append(flags[i]);
                if (i != flags.Count - 1) sb.Append(", ");
            }

            // An empty result shows a placeholder in GrayText. Because the same box is reused for
            // each product, the else branch must restore ControlText.
            if (sb.Length == 0) {
                tbFlags.Text = infrastructure.LanguageManager.GetString(SystemStringID.txtProducts_Flags_NotFlagged);
                tbFlags.ForeColor = SystemColors.GrayText;
            } else {
                tbFlags.Text = sb.ToString();
                tbFlags.ForeColor = SystemColors.ControlText;
            }
        }

        /// <summary>
        /// Splits on commas and drops empty entries, so ",a,,b," gives a and b. Entries are not
        /// trimmed, so a space after a comma stays part of the keyword. rawKeywords must not be
        /// null, or Split throws a NullReferenceException.
        /// </summary>
        private void ShowKeywords(string rawKeywords) {
            List<string> keywords = new List<string>(rawKeywords.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            keywords.Sort();
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i <= keywords.Count - 1; i++) {
                sb.Append(keywords[i]);
                if (i != keywords.Count - 1) sb.Append(", ");
            }

            // Uses the same placeholder and colour reset as the flags box, for the case where no
            // keywords survive the split.
            if (sb.Length == 0) {
                tbKeywords.Text = infrastructure.LanguageManager.GetString(SystemStringID.txtProducts_Keywords_NoKeywords);
                tbKeywords.ForeColor = SystemColors.GrayText;
            } else {
                tbKeywords.Text = sb.ToString();
                tbKeywords.ForeColor = SystemColors.ControlText;
            }
        }

        /// <summary>
        /// Lists the name of each level the product belongs to. The Tag holds one bool per added
        /// item: true when the name came from SelectedLevelLangAttrs, false when it fell back to
        /// the default language. lbCategories_DrawItem reads this flag to pick the icon and text
        /// colour.
        /// </summary>
        private void ShowCategories() {
            lbCategories.BeginUpdate();
            try {
                lbCategories.Items.Clear();
                lbCategories.Tag = new List<bool>();

                for (int i = 0; i <= product.Inlevels.Count - 1; i++) {
                    bool isLocalised = true;
                    string name = string.Empty;
                    if (product.Inlevels[i].Level.SelectedLevelLangAttrs != null) name = product.Inlevels[i].Level.SelectedLevelLangAttrs.Name;
                    else {
                        LevelLangAttrs langAttrs = product.Inlevels[i].Level.GetLevelLangAttrs(infrastructure.DefaultLanguage.IDLanguage);
                        if (langAttrs != null) {
                            name = langAttrs.Name;
                            isLocalised = false;
                        }
                    }
                    // A level with no name from either source is skipped and gets no bool, so
                    // Items and Tag stay aligned. A list index can therefore differ from the
                    // Inlevels index.
                    if (name != string.Empty) {
                        lbCategories.Items.Add(name);
                        (lbCategories.Tag as List<bool>).Add(isLocalised);
                    }
                }
            }
            finally {
                lbCategories.EndUpdate();
            }
        }

        /// <summary>
        /// Clicking an image opens the clicked file in a new AsyncImageViewer, using this control's
        /// infrastructure.
        /// </summary>
        private void imageListBox_MouseImageClick(object sender, SQLFile sqlFile, short imgType) {
            AsyncImageViewer aiv = new AsyncImageViewer();
            aiv.ShowImage(sqlFile, infrastructure);
        }

        /// <summary>
        /// When the product has a thumbnail ID or a picture ID, reloads the files for the product's
        /// level and shows one item pairing the two; otherwise the picture panel is hidden.
        /// </summary>
        private void ShowImagesInListBox() {
            if (product.IDThumbnail != String.Empty || product.IDPicture != String.Empty) {
                // Clearing before LoadFilesFromLevel makes the GetFileByID lookups below run
                // against the files just loaded for this product.
                sqlFileSystem.Clear();
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.Products, product.IDProduct);
                imageListBox.BeginUpdate();
                try {
                    imageListBox.Items.Clear();
                    if (product.IDThumbnail != String.Empty || product.IDPicture != String.Empty) {
                        SQLFile thumbnailFile = null;
                        SQLFile pictureFile = null;

                        if (product.IDThumbnail != String.Empty) 
                        {
                            thumbnailFile = sqlFileSystem.GetFileByID(product.IDThumbnail);
                        }
                        if (product.IDPicture != String.Empty) 
                        {
                            pictureFile = sqlFileSystem.GetFileByID(product.IDPicture);
                        }
                        // An ID that is empty, or not found, gives way to a blank SQLFile with
                        // DataAssigned false, so ImageListBoxItem always receives two non-null
                        // files. For example, a thumbnail ID with an empty picture ID yields a
                        // real thumbnail and a blank picture.
                        if (thumbnailFile == null) 
                        {
                            thumbnailFile = new SQLFile();
                            thumbnailFile.DataAssigned = false;
                        }

                        if (pictureFile == null) 
                        {
                            pictureFile = new SQLFile();
                            pictureFile.DataAssigned = false;
                        }

                        ImageListBoxItem imageItem = new ImageListBoxItem(thumbnailFile, pictureFile);
                        imageListBox.Items.Add(imageItem);
                        pnlPicture.Visible = true;
                    }
                }
                finally {
                    imageListBox.EndUpdate();
                }
            } else pnlPicture.Visible = false;
        }

        /// <summary>
        /// The toolbar buttons and group double-click handlers map onto five resize routines.
        /// Pictures goes to ResizePicture; both description groups go to ResizeDescriptions;
        /// constraints and prices go to ResizePrices; postage and properties go to
        /// ResizeProperties; categories and parameters go to ResizeFirstLine.
        /// </summary>
        private void btnResizePicture_Click(object sender, EventArgs e) {
            try {
                ResizePicture();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnResizeDescriptions_Click(object sender, EventArgs e) {
            try {
                ResizeDescriptions();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnResizePrices_Click(object sender, EventArgs e) {
            try {
                ResizePrices();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnResizeProperties_Click(object sender, EventArgs e) {
            try {
                ResizeProperties();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void btnResizeFirstLine_Click(object sender, EventArgs e) {
            try {
                ResizeFirstLine();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Double-clicking a group box has the same effect as the matching resize button. Errors
        /// are logged the same way.
        /// </summary>
        private void gpPictures_DoubleClick(object sender, EventArgs e) {
            try {
                ResizePicture();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void gpEnhancedDescription_DoubleClick(object sender, EventArgs e) {
            try {
                ResizeDescriptions();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void gpDescription_DoubleClick(object sender, EventArgs e) {
            try {
                ResizeDescriptions();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void gpProductsConstraints_DoubleClick(object sender, EventArgs e) {
            try {
                ResizePrices();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void gpPostage_DoubleClick(object sender, EventArgs e) {
            try {
                ResizeProperties();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void gpCategories_DoubleClick(object sender, EventArgs e) {
            try {
                ResizeFirstLine();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void gpParameters_DoubleClick(object sender, EventArgs e) {
            try {
                ResizeFirstLine();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void gpProperties_DoubleClick(object sender, EventArgs e) {
            try {
                ResizeProperties();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void gpPrices_DoubleClick(object sender, EventArgs e) {
            try {
                ResizePrices();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// The chained assignment gives all four containers half the client area's width. Integer
        /// division rounds down, so a width of 805 gives each container 402.
        /// </summary>
        private void pnlClientArea_Resize(object sender, EventArgs e) {
            try {
                pnlParamsContainer.Width = pnlPropertiesContainer.Width = pnlPricesContainer.Width = pnlDescription.Width = pnlClientArea.Width / 2;
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void tsPriceLists_Resize(object sender, EventArgs e) {
            try {
                // Stretches the currency combo to fill the strip, less the label and a 10 pixel
                // margin. For example, a 300 px strip with a 60 px label gives a 230 px combo.
                cbCurrencies.Width = tsPriceLists.Width - lblCurrency.Width - 10;
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Runs both on user selection and when ShowCurrencies sets SelectedIndex, so prices are
        /// redrawn for the currency at the chosen index.
        /// </summary>
        private void cbCurrencies_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                ShowPrices();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        private void tsRelations_Resize(object sender, EventArgs e) {
            try {
                // Sizes the relations combo the same way as the currency combo: strip width minus
                // label width minus 10.
                cbRelations.Width = tsRelations.Width - lblRelations.Width - 10;
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Each change of relation selection re-renders the product relations.
        /// </summary>
        private void cbRelations_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                ShowProductRelations();
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Owner-draws each category. Image 0 marks a localized name and image 1 a default-language
        /// fallback; fallbacks are also drawn in GrayText. The bool comes from the Tag list filled
        /// by ShowCategories.
        /// </summary>
        private void lbCategories_DrawItem(object sender, DrawItemEventArgs e) {
            try {
                e.DrawBackground();
                e.Graphics.DrawImage(ilImages.Images[(lbCategories.Tag as List<bool>)[e.Index] ? 0 : 1], e.Bounds.X, e.Bounds.Y);

                using (SolidBrush textBrush = new SolidBrush((lbCategories.Tag as List<bool>)[e.Index] ? SystemColors.ControlText : SystemColors.GrayText))
                using (StringFormat textFormat = new StringFormat()) {
                    textFormat.Alignment = StringAlignment.Near;
                    textFormat.LineAlignment = StringAlignment.Center;
                    textFormat.FormatFlags = StringFormatFlags.NoWrap;
                    textFormat.Trimming = StringTrimming.EllipsisCharacter;

                    // The text starts 17 px right of the item edge to clear the icon. It stays on
                    // one line, is centered vertically, and is cut with an ellipsis when too long.
                    // The using blocks dispose the brush and format after each draw.
                    e.Graphics.DrawString(lbCategories.Items[e.Index].ToString(), lbCategories.Font, textBrush, new RectangleF(e.Bounds.X + 17, e.Bounds.Y + 1, e.Bounds.Width - 17, e.Bounds.Height), textFormat);
                }
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Moves keyboard focus to any panel the mouse enters. Senders that are not panels are
        /// ignored.
        /// </summary>
        private void panel_MouseEnter(object sender, EventArgs e) {
            try {
                if (sender is Panel) {
                    Panel p = sender as Panel;
                    p.Focus();
                }
            } catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Exceptions thrown by the attached handler are caught here and logged, not propagated.
        /// </summary>
        private void picEditPictures_Click(object sender, EventArgs e) {

            try {

                if (product != null) {
                    // The edit click is forwarded through the editProductProperty handler only when a
                    // product is loaded and a handler is attached.
                    if (editProductProperty != null) editProductProperty(sender, e);
                }
            }
            catch (Exception ex) {
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Hovering over an edit picture swaps in the alternate icon, and PicEdit_MouseLeave
        /// restores the other resource image. Neither handler has a try/catch.
        /// </summary>
        void PicEdit_MouseEnter(object sender, EventArgs e) {
            if (sender is PictureBox) {
                PictureBox p = sender as PictureBox;
                p.Image = Resources.editovat_detail_10;
            }            
        }

        void PicEdit_MouseLeave(object sender, EventArgs e) {
            if (sender is PictureBox) {
                PictureBox p = sender as PictureBox;
                p.Image = Resources.editovat_detail_11;
            }
        }

    }
}
