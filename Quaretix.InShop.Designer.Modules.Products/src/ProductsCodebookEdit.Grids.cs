/*
 * Handles the grid and editor events of the product editing control: the related-products grid,
 * the two parameter grids, change notifications about other business objects, and description
 * editor warnings. Related products come in by a typed suggestion, a cell edit or drag and drop,
 * and each path adds a CoupledProduct to ActualItemObject with the significance from
 * getCurrentSignificance and marks the editor changed with DataChanged. The relations grid keeps
 * its collection in dgRelations.Tag and each row's coupling in that row's Tag. Rows whose Tag is
 * null are painted grey and show a hint tooltip, while rows tagged with a CoupledProduct cannot be
 * edited. A relations cell edit disables the master form's Cancel when it starts and enables it
 * again when it ends, and parameter values are shown per selected language but changed only
 * through separate property editors.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules
{
	public partial class ProductsCodebookEdit : System.Windows.Forms.UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener
	{
		#region colSuggest

        /// <summary>
        /// The dialog works on the object returned by Clone(). CopyTo writes it back into
        /// Infrastructure.BusinessCore.DeliveryTimeSettings only when the dialog returns OK, and
        /// any other result drops the dialog's changes.
        /// </summary>
        void btnSetupDeliveryTime_Click(object sender, EventArgs e)
        {
            
            var f = new DeliveryTimeSettingForm();
            f.Setting = Infrastructure.BusinessCore.DeliveryTimeSettings.Clone();
            if (f.ShowDialog() == DialogResult.OK)
                f.Setting.CopyTo(Infrastructure.BusinessCore.DeliveryTimeSettings);
        }

        /// <summary>
        /// Nothing is written while eventsDisabled is set or when no product is loaded. Otherwise
        /// the picked date goes into NextSupply and DataChanged marks the editor as modified.
        /// </summary>
        void dtNextSupply_ValueChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled && ActualItemObject != null)
            {
                ActualItemObject.NextSupply = dtNextSupply.Value;
                this.DataChanged();
            }
        }

        private void dgRelations_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (dgRelations.CurrentCell.ColumnIndex == 1)
            {
                var edit = e.Control as DataGridViewTextBoxEditingControl;
            }
        }

        /// <summary>
        /// Runs when the suggest text box loses focus. If a product was picked, the cell held in
        /// the box's Tag gets the typed text, and the product is coupled with the current
        /// significance.
        /// </summary>
        private void tb_Leave(object sender, EventArgs e)
        {
            var tb = sender as PKSuggestTextBox;
            var cell = tb.Tag as DataGridViewCell;
            if (tb.SelectedObject !=null)
            {
                cell.Value = tb.Text;
                BasicCollection relations = (BasicCollection)dgRelations.Tag;
                int ordering = this.GetMaxRelationOrdering();
                CoupledProduct.EnumCoupledSignficance sign = this.getCurrentSignificance();
				// Any exception from AddNewCoupledProduct is swallowed, so a rejected product
				// leaves only the text in the cell and no coupling. The Ordering of a new coupling
				// is the current maximum relation ordering plus TAB_OWNFILES, cast to short.
				try
				{
					CoupledProduct coupledProduct = 
						this.ActualItemObject.AddNewCoupledProduct(tb.SelectedObject as Product, sign);
                    coupledProduct.Ordering = (short)(ordering+TAB_OWNFILES);
				}
				catch{ }
            }
            // The box is hidden whether or not a product was picked or the coupling succeeded.
            tb.Hide();
        }

        private void tb_OnNeedUpdateList(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The sender is either a suggest cell, whose column is found in dgRelations by its
        /// ColumnIndex, or the suggest column itself. The column's ShowProperty chooses which
        /// product field the typed text is matched against. For any other sender, SuggestList is
        /// left unset.
        /// </summary>
        private void colSuggestName_ObjectListNeeded(object sender, SuggestListNeededEventArgs e)
        {
            string text = e.Text;
            DataGridViewSuggestColumn c = null;
            if (sender is DataGridViewSuggestCell)
            {
                DataGridViewSuggestCell cell = sender as DataGridViewSuggestCell;
               
                c = dgRelations.Columns[cell.ColumnIndex] as DataGridViewSuggestColumn;
            }
            else if (sender is DataGridViewSuggestColumn)
            {
                 c = sender as DataGridViewSuggestColumn;
            }
            if (c!=null)
            {
                
                string filterProperty =c.ShowProperty ;
                e.SuggestList = getProductCollection(filterProperty, text);
            }
        }
   
        /// <summary>
        /// Builds the suggestion list. If startsWithName is "name" in any letter case, the match is
        /// on the product name; for any other field it is on the catalogue number. Results are
        /// sorted by the configured constraint "Product" plus startsWithName. For example,
        /// "CatalogueNumber" with "AB" filters catalogue numbers starting with AB and sorts by the
        /// "ProductCatalogueNumber" constraint.
        /// </summary>
        IList  getProductCollection(string startsWithName, string startsWith)
        {
            var products = new ProductCollection(InstanceInfo.Infrastructure.BusinessCore,"AllProducts");
		    if (startsWithName.ToLower() == "name")
			    products.StartsWith = startsWith;
		    else
			    products.CatalogueNumberStartsWith = startsWith;
            // The query is capped at 100 products before filtering, so the returned list never
            // holds more than 100 items.
            products.MaxCount = 100;
            products.ViewFilter.Ordering.Add(new Quaretix.InShop.BusinessLayer.DynSql.Ordering(
                InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("Product" + startsWithName)));
            var pc = products.GetView() as ProductCollection;
            List<Product> prds = new List<Product>();
            for (int i = 0; i < pc.Count; i++)
            {
                Product p = pc[i] as Product;
                // Null entries and the product being edited are dropped, so the product cannot be
                // suggested as its own relation. The list can therefore be shorter than the query
                // result.
                if (p != null && p.IDProduct != this.ActualItemObject.IDProduct)
                    prds.Add(p);
                else
                {
                }
            }
            return prds;

        }

		#endregion

		#region dgRelationsEditBoxActions
		private void dgRelationsEditBox_KeyUp(object sender, KeyEventArgs e)
		{
			TextBox editBox = sender as TextBox;
			string editText = editBox.Text;
			ProductCollection candidates = new ProductCollection(InstanceInfo.Infrastructure.BusinessCore, "AllProducts");
			candidates.StartsWith = editText;
			candidates.MaxCount = 100;
			string[] names = getPropertyArray(candidates, "Name", false);
		}

		private void dgRelationsEditBox_TextChanged(object sender, EventArgs e)
		{
			TextBox editBox = sender as TextBox;
			string editText = editBox.Text;
			ProductCollection products = new ProductCollection(InstanceInfo.Infrastructure.BusinessCore,"AllProducts");
			products.StartsWith = editText;
			products.MaxCount = 100;
            string[] array = getPropertyArray(products, "Name", false);
		}

        /// <summary>
        /// Reads the named property of each product through GetValue and returns the string forms
        /// in collection order. When includeEmpty is false, null values and empty strings are
        /// skipped. When it is true, a null becomes an empty string and empty strings are kept,
        /// giving exactly one entry per product.
        /// </summary>
        private string[] getPropertyArray(ProductCollection products, string property, bool includeEmpty)
        {
            List<string> ret = new List<string>();
            for (int i = 0; i < products.Count; i++)
            {
                Product prod = (Product)products[i];
                object prodProp = prod.GetValue(property);
                if (prodProp != null)
                {
                    string name = prodProp.ToString();
                    if (!string.IsNullOrEmpty(name) || includeEmpty)
                        ret.Add(name);
                }
                else
                {
                    if (includeEmpty)
                        ret.Add(string.Empty);
                }
            }
            return ret.ToArray();
        }

		#endregion

		/// <summary>
		/// A row whose Tag holds a CoupledProduct is already a saved coupling, so its edit is
		/// cancelled. Any exception while reading the row is swallowed and leaves the edit allowed.
		/// </summary>
		private void dgRelations_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			BasicCollection bc = (BasicCollection)dgRelations.Tag;
			if (bc != null)
			{
				try
				{
					object collectionItem = dgRelations.Rows[e.RowIndex].Tag;
					if (collectionItem != null)
					{
						CoupledProduct cp = collectionItem as CoupledProduct;
						if (cp != null) e.Cancel = true;		// jiz neupravujeme adresu/ polozku
					}
				}
				catch
				{ }
			}
            // Cancel on the master form is disabled only when the edit really starts; CellEndEdit
            // enables it again.
            if (!e.Cancel) this.MasterEditForm.DisableCancel();
		}

		private void dgRelations_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void dgRelations_CellErrorTextNeeded(object sender, DataGridViewCellErrorTextNeededEventArgs e)
		{
		}


		/// <summary>
		/// Acts only on the two product columns, 1 and 2. A Product value in a row that is empty or
		/// holds only a Product becomes a new coupling. A product already banded in the grid's
		/// collection is rejected with a message, its row is cleared and Cancel is restored.
		/// Otherwise the coupling is added, the row is filled and tagged, and a new empty row
		/// follows.
		/// </summary>
		private void dgRelations_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
            if (e.RowIndex >= 0 && e.ColumnIndex > 0 && e.ColumnIndex <= 2)		// aktualni editace v comboboxu
			{
                object value = dgRelations.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
				if (value != null)
				{
					if (value is Product)
					{
						object collectionItem = dgRelations.Rows[e.RowIndex].Tag;
						if (collectionItem == null || collectionItem is Product)
						{
                            var product = value as Product;
                            var sign = getCurrentSignificance();
                            var ordering = GetMaxRelationOrdering();
                            var cp= dgRelations.Tag as CoupledProductCollection;
                            if (cp != null)
                            {
                                // The duplicate check runs only when the grid's Tag is a
                                // CoupledProductCollection; with any other Tag, the product is
                                // added without it.
                                if (cp.ContainsBanded(product))
                                {
                                    string msg = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString("ProductsCodebookEdit.msgProductAlreadyBanded"),
				                        product.CatalogueNumber);
			                        string caption =
				                        InstanceInfo.Infrastructure.LanguageManager.GetString("ProductsCodebookEdit.captionProductAlreadyBanded");
			                        MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    this.clearRelationsGridRow(e.RowIndex);
                                    this.MasterEditForm.EnableCancel();
                                    return;
                                }
                            }
							CoupledProduct coupledProduct = 
								ActualItemObject.AddNewCoupledProduct(product, sign);
                            // The coupling's Ordering is GetMaxRelationOrdering plus TAB_OWNFILES,
                            // the same rule tb_Leave uses, cast to short.
                            coupledProduct.Ordering = (short)(ordering + TAB_OWNFILES);
                            // Columns 1 and 2 both hold the product object itself, and column 3
                            // holds its manufacturer name. Setting these values raises
                            // CellValueChanged, which applies the same mirroring.
                            dgRelations.Rows[e.RowIndex].Cells[1].Value = coupledProduct.BandedProduct;
                            dgRelations.Rows[e.RowIndex].Cells[2].Value = coupledProduct.BandedProduct;
                            dgRelations.Rows[e.RowIndex].Cells[3].Value = coupledProduct.BandedProduct.ManufacturerName;
                            // Tagging the row with the coupling makes CellBeginEdit refuse later
                            // edits of it, and stops CellPainting and the tooltip handler from
                            // treating it as the empty input row.
                            dgRelations.Rows[e.RowIndex].Tag = coupledProduct;
                            this.DataChanged();
                            // A fresh empty row is appended so the next related product can be
                            // typed in.
                            this.addEmptyRelationRow();
                            UpdateRelationButtons();
						}
					}
				}
			}
            // Pairs with DisableCancel in CellBeginEdit; the duplicate branch, which returns
            // early, calls it before returning.
            this.MasterEditForm.EnableCancel();
		}

        private void dgRelations_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (!this.dgRelations.CurrentCell.IsInEditMode)
            {
            }
        }

   
		private void dgRelations_NewRowNeeded(object sender, DataGridViewRowEventArgs e)
		{
		}

        /// <summary>
        /// Keeps the two product columns in step. A value in column 1 is copied to column 2 and the
        /// other way round. Column 3 shows the product's manufacturer name, or is emptied when the
        /// value is not a Product.
        /// </summary>
        private void dgRelations_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            
            if (e.RowIndex >= 0 && e.ColumnIndex > 0 && e.ColumnIndex <= 2)		// aktualni editace v comboboxu
            {
                object value = dgRelations.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                if (e.ColumnIndex == 1)
                    dgRelations.Rows[e.RowIndex].Cells[2].Value = value;
                else
                    dgRelations.Rows[e.RowIndex].Cells[1].Value = value;
                if (value is Product)
                {
                    dgRelations.Rows[e.RowIndex].Cells[3].Value = (value as Product).ManufacturerName;
                }
                else
                    dgRelations.Rows[e.RowIndex].Cells[3].Value = string.Empty;
            }
        }

        /// <summary>
        /// Custom painting applies only to data rows whose Tag is null, meaning rows with no
        /// coupling yet, and only to columns after the first. All other cells keep the grid's
        /// default painting.
        /// </summary>
        private void dgRelations_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {

            if (e.RowIndex >= 0 && e.ColumnIndex > 0)
            {
                object value = dgRelations.Rows[e.RowIndex].Tag;
                if (value == null)
                {
                    bool drawFocus = false;
                    DataGridViewPaintParts parts = e.PaintParts;
                    // If the current cell is in this row but in another column, the cell is
                    // painted without focus and selection background, and its text is drawn again
                    // in grey. For any other cell of such a row, all parts are painted and the
                    // focus rectangle is added on top.
                    if (this.dgRelations.CurrentCell.RowIndex == e.RowIndex && this.dgRelations.CurrentCell.ColumnIndex != e.ColumnIndex)
                    {   // vsechna pole v aktualnim radku seda barva
                        e.CellStyle.ForeColor = Color.Black;
                        parts -= DataGridViewPaintParts.Focus;
                        parts -= DataGridViewPaintParts.SelectionBackground;
                    }
                    else
                    {
                        drawFocus = true;
                    }
                    
                    e.Paint(e.ClipBounds, parts );
                    if (drawFocus)
                        e.Paint(e.ClipBounds, DataGridViewPaintParts.Focus);
                    else if (e.ColumnIndex > 0 )
                    {
                        // The height of "H" in the cell font gives the line height, and offset
                        // centres the text vertically. For example, a 22-pixel cell with a
                        // 13-pixel line gives (22 - 13) / 2 = 4 by integer division.
                        SizeF strSize = e.Graphics.MeasureString("H", e.CellStyle.Font);
                        float height = strSize.Height;
                        int offset = (e.CellBounds.Height - (int)height) / 2;
                        e.Graphics.DrawString(
                            e.FormattedValue.ToString(), e.CellStyle.Font,
                            Brushes.Gray, e.CellBounds.X + 1, e.CellBounds.Y + offset);
                    }
                    // Setting Handled stops the grid from painting the cell again over this
                    // drawing.
                    e.Handled = true;
                }
            }
            else
            {
            }
        }

        #region drop DnD
        /// <summary>
        /// Only drag data of type BaseCodebook.DragData whose DragName is "PRODUCT", in any letter
        /// case, is accepted, and it is offered as a Link. Everything else, including drags without
        /// such data, gets no drop effect.
        /// </summary>
        private void dgRelations_DragOver(object sender, DragEventArgs e)
        {
            BaseCodebook.DragData data = (BaseCodebook.DragData)e.Data.GetData(typeof(BaseCodebook.DragData));
            if (data != null && data.DragName.ToUpper() == "PRODUCT")
                e.Effect = DragDropEffects.Link;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Couples every dropped object, taken as a Product, with the current significance. An
        /// ESelfBandedProduct skips just that item, while any other exception leaves the loop.
        /// </summary>
        private void dgRelations_DragDrop(object sender, DragEventArgs e)
        {
            BaseCodebook.DragData data = (BaseCodebook.DragData)e.Data.GetData(typeof(BaseCodebook.DragData));
            if (data.DragName.ToUpper() == "PRODUCT")
            {
                CoupledProduct.EnumCoupledSignficance sign = this.getCurrentSignificance();
                int addedRows = 0;
                for (int id = 0; id < data.Data.Length; id++)
                {
                    Product product = data.Data[id] as Product;
                    try
                    {
                        ActualItemObject.AddNewCoupledProduct(product, sign);
                        addedRows++;
                    }
                    catch (ESelfBandedProduct)
                    {
                    }
                }
                // DataChanged is raised only if at least one product was added. The grid is
                // rebuilt by ShowProductRelations either way, so rows reflect the product's actual
                // couplings.
                if (addedRows > 0)
                    this.DataChanged();
                this.ShowProductRelations();
            }

        }

        /// <summary>
        /// Rows with no coupling in their Tag show the localized hint in every column after the
        /// first. Coupled rows get no tooltip from this handler.
        /// </summary>
        private void dgRelations_CellToolTipTextNeeded(object sender, DataGridViewCellToolTipTextNeededEventArgs e)
        {

            if (e.RowIndex >= 0 && e.ColumnIndex > 0)
            {
                object value = dgRelations.Rows[e.RowIndex].Tag;
                if (value == null)
                {
                    e.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString("ProductsCodebookEdit.dgRelations.ToolTip");
                }
            }
        }
        #endregion

        private void tcRelationTypes_Selecting(object sender, TabControlCancelEventArgs e)
        {
        }

        /// <summary>
        /// The one relations panel is moved onto the newly selected tab page and refilled, so a
        /// single grid serves every relation tab.
        /// </summary>
        private void tcRelationTypes_Selected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage != null)
                panelRelations.Parent = e.TabPage;
            ShowProductRelations();

        }


        private void dgParameters_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Formats the value column (index 2) by property type for the selected language. A
        /// trailing " *" marks a value taken from a default rather than set on the product. This
        /// covers the property's default text, a DB_ date or number equal to MinValue, and a null
        /// DB_DefaultBool.
        /// </summary>
        private void dgParameters_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 2 && e.RowIndex >= 0)
            {
                int IDLanguage = this.GetSelectedLanguageID();

                ProductPropertyRefinement refinement = dgParameters.Rows[e.RowIndex].DataBoundItem as ProductPropertyRefinement;
                // For VALUELIST and STRING, the product's text for the language is shown. If it is
                // missing, the property's default text for that language is shown with " *". If
                // neither exists, the cell is empty.
                if (refinement.Property.Type == (int)EnumPropertyType.VALUELIST || refinement.Property.Type == (int)EnumPropertyType.STRING)
                {
                    e.FormattingApplied = true;
                    object ret = refinement.GetParamValueForLang(IDLanguage);
                    if (ret != null)
                        e.Value = ret.ToString();
                    else
                    {
                        if (refinement.Property.DefaultPropertyTextValue != null)
                        {
                            ret = refinement.Property.DefaultPropertyTextValue.GetValueForLang(IDLanguage);
                            if (ret != null)
                            {
                                e.Value = ret.ToString() + " *";
                                return;
                            }
                        }

                        e.Value = string.Empty;
                    }
                }
                else if (refinement.Property.Type == (int)EnumPropertyType.DATETIMEINTERVAL)
                {
                    e.FormattingApplied = true;
                    // Interval ends are joined with an em dash. For example, NumberFrom 5 and
                    // NumberTo 10 show "5—10", or "5—10 *" when DB_NumberFrom is int.MinValue.
                    e.Value = refinement.DateFrom.ToString() + "—" + refinement.DateTo.ToString();
                    if (refinement.DB_DateFrom == DateTime.MinValue)
                        e.Value = e.Value + " *";
                }
                else if (refinement.Property.Type == (int)EnumPropertyType.DATETIME)
                {
                    e.FormattingApplied = true;
                    e.Value = refinement.DefaultDate.ToString();
                    if (refinement.DB_DefaultDate == DateTime.MinValue)
                        e.Value = e.Value + " *";
                }
                else if (refinement.Property.Type == (int)EnumPropertyType.NUMERICINTERVAL)
                {
                    e.FormattingApplied = true;
                    e.Value = refinement.NumberFrom.ToString() + "—" + refinement.NumberTo.ToString();
                    if (refinement.DB_NumberFrom == int.MinValue)
                        e.Value = e.Value + " *";
                }
                else if (refinement.Property.Type == (int)EnumPropertyType.LOGICAL)
                {
                    e.FormattingApplied = true;
                    // DefaultValue is cast straight to bool, so for LOGICAL properties it has to
                    // hold a bool. The text shown is the localized Yes or No.
                    if ((bool)refinement.DefaultValue)
                        e.Value = infrastructure.LanguageManager.GetString("Yes");
                    else
                        e.Value = infrastructure.LanguageManager.GetString("No");
                    if (refinement.DB_DefaultBool == null)
                        e.Value = e.Value + " *";
                }
                else
                {
                    // Other types show ParamValue, or DefaultValue with " *" when ParamValue is
                    // null. If both are null, FormattingApplied is still set and e.Value is left
                    // as the grid passed it.
                    e.FormattingApplied = true;
                    if (refinement.ParamValue != null)
                        e.Value = refinement.ParamValue.ToString();
                    else if (refinement.DefaultValue != null)
                        e.Value = refinement.DefaultValue.ToString() + " *";
                }
            }

        }

        /// <summary>
        /// Copies the grid selection into the list box by row index, which relies on grid rows and
        /// list box items being in the same order.
        /// </summary>
        private void dgParameters_SelectionChanged(object sender, EventArgs e)
        {
            if (dgParameters.SelectedRows.Count > 0)
                lbParameters.SelectedIndex = dgParameters.SelectedRows[0].Index;
        }

        private void dgSelectableParameters_SelectionChanged(object sender, EventArgs e)
        {
            if (dgSelectableParameters.SelectedRows.Count > 0)
                lbSelectableParameters.SelectedIndex = dgSelectableParameters.SelectedRows[0].Index;
        }

        /// <summary>
        /// For STRING, the same language and default-text fallback as in dgParameters applies. For
        /// VALUELIST, each text value refinement is translated to the selected language, a missing
        /// translation becomes an empty string, and the results are joined with commas. For
        /// example, red, an untranslated value and blue give "red,,blue". Other types keep default
        /// formatting.
        /// </summary>
        private void dgSelectableParameters_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 2 && e.RowIndex >= 0)
            {
                int IDLanguage = this.GetSelectedLanguageID();

                ProductPropertyRefinement refinement = dgSelectableParameters.Rows[e.RowIndex].DataBoundItem as ProductPropertyRefinement;
                if (refinement.Property.Type == (int)EnumPropertyType.STRING)
                {
                    e.FormattingApplied = true;
                    object ret = refinement.GetParamValueForLang(IDLanguage);
                    if (ret != null)
                        e.Value = ret.ToString();
                    else
                    {
                        if (refinement.Property.DefaultPropertyTextValue != null)
                        {
                            ret = refinement.Property.DefaultPropertyTextValue.GetValueForLang(IDLanguage);
                            if (ret != null)
                            {
                                e.Value = ret.ToString() + " *";
                                return;
                            }
                        }
                        e.Value = string.Empty;
                    }
                }
                if (refinement.Property.Type == (int)EnumPropertyType.VALUELIST)
                {
                    e.FormattingApplied = true;
                    List<string> translations = new List<string>();
                    foreach (ProductPropertyTextValueRefinement proptVal in refinement.ProductPropertyTextValueRefinements)
                    {
                        object ret = proptVal.PropertyTextValue.GetValueForLang(IDLanguage);
                        if (ret != null)
                            translations.Add(ret.ToString());
                        else
                            translations.Add(string.Empty);
                    }
                    string text = string.Empty;
                    for (int i = 0; i < translations.Count; i++)
                    {
                        string value = translations[i];
                        text = text + value;
                        if (i < translations.Count - 1) text = text + ",";
                    }
                    e.Value = text;
                }
            }
        }
        #region data grid stuff

        /// <summary>
        /// In-grid editing is always cancelled. For a data row, focus moves to the editor from
        /// getSelectedPropertyEditor, so values change only through that editor.
        /// </summary>
        private void dgParameters_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                IProductPropertyInterface editor = getSelectedPropertyEditor();
                editor.Focus();
            }
            e.Cancel = true;
        }

        /// <summary>
        /// Tab also jumps to the selected property's editor and is marked handled instead of moving
        /// to the next cell.
        /// </summary>
        private void dgParameters_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                IProductPropertyInterface editor = getSelectedPropertyEditor();
                editor.Focus();
                e.Handled = true;
                return;
            }
        }

        private void dgParameters_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
            }
        }

        #endregion

        private void lblParameterName_TextChanged(object sender, EventArgs e)
        {
        }

        private void tsParamsInfo_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the definition behind the selected parameter in the properties editor, then shows
        /// the selected parameter again.
        /// </summary>
        private void tsEditParam_Click(object sender, EventArgs e)
        {
            if (ActualObjectProperty != null)
            {
                editProperty(ActualObjectProperty.Property);
                ShowSelectedProductProperty();
            }
        }

        /// <summary>
        /// Shows a PropertiesCodebookEdit for this one property, with an empty PropertyCollection
        /// from the business core. onPropertyEdited is passed as the callback for the updated
        /// object.
        /// </summary>
        private void editProperty(Property property)
        {
            Quaretix.InShop.BusinessLayer.PropertyCollection pc = infrastructure.BusinessCore.GetEmptyCollection(typeof(Quaretix.InShop.BusinessLayer.PropertyCollection)) as Quaretix.InShop.BusinessLayer.PropertyCollection;
            CodebookHelper.ShowEditFormForOneItem(property, pc, typeof(PropertiesCodebookEdit),
                typeof(PropertiesCodebookEdit).Name, infrastructure,
                new ObjectUpdatedDelegate(onPropertyEdited));
        }

        /// <summary>
        /// When the edited property is the one behind the selected parameter or selectable
        /// parameter, that refinement's Property is replaced by a new Property built from the
        /// business core and the same IDProperty. The selectable grid then has its binding reset
        /// and is redrawn with its parent, so its formatting runs again with the new definition.
        /// </summary>
        private void onPropertyEdited(BaseBusinessObject bbo)
        {
            Property property = bbo as Property;
            if (property != null)
            {
                if (ActualObjectProperty!=null)
                    if (property.IDProperty == ActualObjectProperty.IDProperty)
                    {
                        ActualObjectProperty.Property = new Property(infrastructure.BusinessCore, property.IDProperty);
                    }
                    
                if (ActualObjectSelectableProperty != null)
                    if (property.IDProperty == ActualObjectSelectableProperty.IDProperty)
                    {
                        ActualObjectSelectableProperty.Property = 
                            new Property(infrastructure.BusinessCore, property.IDProperty);
                        if (dgSelectableParameters.DataSource is BindingSource)
                        {
                            (dgSelectableParameters.DataSource as BindingSource).ResetBindings(false);
                        }
                        dgSelectableParameters.Refresh();
                        dgSelectableParameters.Invalidate();
                        dgSelectableParameters.Parent.Refresh();
                    }
            }
        }

        private void tsEditSelectableParam_Click(object sender, EventArgs e)
        {
            if (ActualObjectSelectableProperty != null)
            {
                editProperty(ActualObjectSelectableProperty.Property);
                ShowSelectedProductSelectableProperty();
                dgSelectableParameters.Refresh();
            }
        }

        /// <summary>
        /// The amount and price text handlers mark the editor changed only when eventsDisabled is
        /// not set.
        /// </summary>
        private void leAmount_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled)
                this.DataChanged();
        }

        private void leDefaultAmount_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled)
                this.DataChanged();
        }

        private void lePrice_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled)
                this.DataChanged();
        }

        private void lePriceVAT_TextChanged(object sender, EventArgs e)
        {
            if (!eventsDisabled)
                this.DataChanged();
        }
        #region IChangesListener Members

        /// <summary>
        /// Declares the business types this editor listens to for change notifications. Only
        /// deletions of VATRate, Property and PropertyTextValue are acted on in ApplyChanges.
        /// </summary>
        List<Type> IChangesListener.GetDependTypes()
        {
            List<Type> ret = new List<Type>();
            ret.Add(typeof(Manufacturer));
            ret.Add(typeof(Product));
            ret.Add(typeof(Discount));
            ret.Add(typeof(VATRate));
            ret.Add(typeof(Supplier));
            ret.Add(typeof(PriceList));
            ret.Add(typeof(Property));
            ret.Add(typeof(PropertyTextValue));
            ret.Add(typeof(Level));
            return ret;
        }

        /// <summary>
        /// Only DELETED items are handled, and each match refreshes the affected object. Afterwards
        /// the GUI is updated once if anything was refreshed, and the list is cleared, so the
        /// caller's items are consumed.
        /// </summary>
        void IChangesListener.ApplyChanges(List<ChangeItem> items)
        {
            bool needUpdate = false;
            foreach (ChangeItem item in items)
            {
                if (item.ActionState == EnumSaveState.DELETED)
                {

                    // Items are matched by lower-cased type name, so VATRate becomes "vatrate".
                    // Deleted items of the other listed types, such as Manufacturer, fall through
                    // unhandled.
                    switch (item.Type.Name.ToLower())
                    {
                        case "vatrate":
                            if (ActualItemObject.IDVATRate == item.Key)
                            {
                                ActualItemObject.VATRate.Refresh();
                                needUpdate = true;
                            }
                            break;
                        case "property":
                            // In each of the three collections, only the first refinement with the
                            // deleted IDProperty is refreshed before the loop breaks.
                            for (int i = 0; i < ActualItemObject.ProductPropertyRefinements.Count; i++)
                            {
                                if (ActualItemObject.ProductPropertyRefinements[i].IDProperty == item.Key)
                                {
                                    ActualItemObject.ProductPropertyRefinements[i].Property.Refresh();
                                    needUpdate = true;
                                    break;
                                }
                            }
                            for (int i = 0; i < ActualItemObject.SelectableProps.Count; i++)
                            {
                                if (ActualItemObject.SelectableProps[i].IDProperty == item.Key)
                                {
                                    ActualItemObject.SelectableProps[i].Property.Refresh();
                                    needUpdate = true;
                                    break;
                                }
                            }
                            for (int i = 0; i < ActualItemObject.ProductParameters.Count; i++)
                            {
                                if (ActualItemObject.ProductParameters[i].IDProperty == item.Key)
                                {
                                    ActualItemObject.ProductParameters[i].Property.Refresh();
                                    needUpdate = true;
                                    break;
                                }
                            }
                            break;
                        case "propertytextvalue":
                            // A deleted text value is searched for only under parameters whose
                            // IDProperty equals the item's ParentID, and at most one value per
                            // matching parameter is refreshed.
                            for (int i = 0; i < ActualItemObject.ProductParameters.Count; i++)
                            {
                                if (ActualItemObject.ProductParameters[i].IDProperty == item.ParentID)
                                {
                                    for (int j = 0; j < ActualItemObject.ProductParameters[i].ProductPropertyTextValueRefinements.Count; j++)
                                    {
                                        var ppir = ActualItemObject.ProductParameters[i].ProductPropertyTextValueRefinements[j];
                                        if (ppir.IDPropertyTextValue == item.Key)
                                        {
                                            ppir.PropertyTextValue.Refresh();
                                            needUpdate = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            if (needUpdate)
                UpdateGUIData();
            items.Clear();
        }

        #endregion

        private void tsRelations_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        #region WYSIWYG GUI NASTROJE
        
        /// <summary>
        /// Prefixes the key with "ProductsCodebookEdit." before the lookup. For example,
        /// "DescriptionWarning.DataLost" reads "ProductsCodebookEdit.DescriptionWarning.DataLost".
        /// </summary>
        private string getText(string key)
        {
            return InstanceInfo.Infrastructure.LanguageManager.GetString( "ProductsCodebookEdit."+key );
        }

        /// <summary>
        /// The warning text key is built from the enum member's name. DataLost is added as a strong
        /// warning and any other value as a normal one, both with "description" as the last
        /// argument.
        /// </summary>
        private void weDescription_OnWarning(object sender, WYSIWYGEditor.WarningEventArgs e)
        {
            string warning = getText("DescriptionWarning." + e.warning.ToString());
            switch (e.warning)
            {
                case WYSIWYGEditor.WarningEnum.DataLost:
                    warningPanel1.AddStrongWarning(warning, null, null, "description");
                    break;                
                default:
                    warningPanel1.AddWarning(warning, null, null, "description"); 
                    break;
            }
        }

        /// <summary>
        /// Works like the description handler but uses the EnhDescriptionWarning key prefix. The
        /// last argument is still "description".
        /// </summary>
        private void weEnhancedDescription_OnWarning(object sender, WYSIWYGEditor.WarningEventArgs e)
        {
            string warning = getText("EnhDescriptionWarning." + e.warning.ToString());
            switch (e.warning)
            {
                case WYSIWYGEditor.WarningEnum.DataLost:
                    warningPanel1.AddStrongWarning(warning, null, null, "description");
                    break;                
                default:
                    warningPanel1.AddWarning(warning, null, null, "description");
                    break;
            }
        }
        #endregion

        private void rbOnlyEndPrice_CheckedChanged(object sender, EventArgs e)
        {

        }
	}
}
