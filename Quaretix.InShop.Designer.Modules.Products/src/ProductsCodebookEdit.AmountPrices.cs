/*
 * Keeps the product editor's quantity-tier price grid dgAmountPrices in step with the product's
 * amount prices, and handles the direct price fields, description-image bookkeeping and index
 * comparers for sorting product collections. Each grid row carries its Price in the Tag of column
 * 0, with minimum amount, net price and price with VAT in columns 1 to 3, and int.MinValue marking
 * an unset price. Adding, inserting and deleting rows also creates or removes the Price on
 * ActualItemObject and then calls DataChanged. formatAmountPriceRow and ValidateMinPriceRow
 * repaint a row from its Price, marking a missing amount in salmon and a suspicious price in pink.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.UrlReferences;

namespace Quaretix.InShop.Designer.Modules
{
	public partial class ProductsCodebookEdit : UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener
	{
		/// <summary>
		/// Fires when the grid asks for a new row; only a row without a Price in its Tag gets one,
		/// so an already bound row is not given a second price.
		/// </summary>
		private void dgAmountPrices_NewRowNeeded(object sender, DataGridViewRowEventArgs e)
		{
			Price amPrice = null;

			if (e.Row.Cells[0].Tag == null)
			{
				//vyhledny cenovej skupiny pro koncove ceny se slevami
				PriceList priceList = ActualItemObject.GetPriceListWithEndPricesEx();
				// cbCurrencies.Tag holds currency ids in the same order as the combo items, so the
				// selected position picks the currency id.
				int idCurrency = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];
				Currency currency = infrastructure.BusinessCore.GetCurrency(idCurrency);
				amPrice = ActualItemObject.AddNewAmountPrice(currency, priceList, -1);

				// A minimum amount of 0 counts as unset, so formatAmountPriceRow shows the
				// placeholder text on a salmon background until the user enters a quantity.
				amPrice.MinAmount = 0;
				e.Row.Cells[0].Tag = amPrice;
				formatAmountPriceRow(e.Row.Index);
				// Puts the cursor on the minimum amount column, the first value the user has to
				// fill in.
				dgAmountPrices.CurrentCell = (dgAmountPrices.Rows[e.Row.Index].Cells[1]);
				UpdateAmountPricesButtons();
				DataChanged();
			}
		}

		/// <summary>
		/// Appends an empty row at the end and binds a new amount price to it in the same way as
		/// dgAmountPrices_NewRowNeeded.
		/// </summary>
		private void btnAddAmountPrice_Click(object sender, EventArgs e)
		{
			int newRow = dgAmountPrices.Rows.Add();

			if(dgAmountPrices.Rows[newRow].Cells[0].Tag == null)
			{
				Price amPrice = null;
				//vyhledny cenovej skupiny pro koncove ceny se slevami
				PriceList priceList = ActualItemObject.GetPriceListWithEndPricesEx();
				int idCurrency = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];
				Currency currency = infrastructure.BusinessCore.GetCurrency(idCurrency);
				amPrice = ActualItemObject.AddNewAmountPrice(currency, priceList, -1);

				amPrice.MinAmount = 0;
				dgAmountPrices.Rows[newRow].Cells[0].Tag = amPrice;
				dgAmountPrices.CurrentCell = (dgAmountPrices.Rows[newRow].Cells[1]);
				formatAmountPriceRow(newRow);
				UpdateAmountPricesButtons();
				DataChanged();
			}
		}

		/// <summary>
		/// Inserts a row at iRow, or appends one and takes its new index, then binds a fresh Price
		/// to it; called for the Insert key, so the new row lands above the current one.
		/// </summary>
		private void AddAmountPriceRow(int iRow)
		{
			// With 3 rows and iRow 1 the row is inserted at index 1 and the old row 1 moves down
			// to index 2.
			if (dgAmountPrices.Rows.Count >= iRow - 1)
				dgAmountPrices.Rows.Insert(iRow, 1);
			else
				iRow = dgAmountPrices.Rows.Add();
			if (dgAmountPrices.Rows[iRow].Cells[0].Tag == null)
			{
				Price amPrice = null;
				//vyhledny cenovej skupiny pro koncove ceny se slevami
				PriceList priceList = ActualItemObject.GetPriceListWithEndPricesEx();
				int idCurrency = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];
				Currency currency = infrastructure.BusinessCore.GetCurrency(idCurrency);
				amPrice = ActualItemObject.AddNewAmountPrice(currency, priceList, -1);

				amPrice.MinAmount = 0;
				dgAmountPrices.Rows[iRow].Cells[0].Tag = amPrice;
				formatAmountPriceRow(iRow);
				dgAmountPrices.CurrentCell = (dgAmountPrices.Rows[iRow].Cells[1]);
				UpdateAmountPricesButtons();
				DataChanged();
			}
		}
		private void dgPriceLists_KeyPress(object sender, KeyPressEventArgs e)
		{
		}

		/// <summary>
		/// Returns -1 for an empty grid, else the first selected row, else the row of the current
		/// cell, else 0.
		/// </summary>
		private int getCurrentAmountPriceRow()
		{
			if (dgAmountPrices.Rows.Count == 0)
				return -1;
			else if (dgAmountPrices.SelectedRows.Count == 0)
			{
				if (dgAmountPrices.CurrentCell != null)
					return dgAmountPrices.CurrentCellAddress.Y;
				else
					return 0;
			}
			else
				return dgAmountPrices.SelectedRows[0].Index;
		}
		private void dgAmountPrices_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Insert)
			{
				int currentRow = getCurrentAmountPriceRow();
				// An empty grid gives -1, which becomes 0 so the first row is inserted at the top.
				if (currentRow < 0)
					currentRow = 0;
				AddAmountPriceRow(currentRow);
			}
		}

		/// <summary>
		/// Removes the tier under the cursor from both the product and the grid; with no rows it
		/// does nothing.
		/// </summary>
		private void btnDeleteAmountPrice_Click(object sender, EventArgs e)
		{
			int currentRow = getCurrentAmountPriceRow();

			if (currentRow != -1)
			{
				Price pAmount = dgAmountPrices.Rows[currentRow].Cells[0].Tag as Price;
				if (pAmount != null)
				{
					// The product's AmountEndPrices is looked up by IDPrice and then removed by
					// that position, not by the Price object.
					int idx = ActualItemObject.AmountEndPrices.IndexOf(pAmount.IDPrice);
					ActualItemObject.AmountEndPrices.Remove(idx);
				}
				// The grid row goes even when it carried no Price.
				dgAmountPrices.Rows.RemoveAt(currentRow);
				UpdateAmountPricesButtons();
				DataChanged();
			}
		}

		private void dgAmountPrices_Validating(object sender, CancelEventArgs e)
		{
		}

		private void dgAmountPrices_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
		{
		}

		/// <summary>
		/// CheckAmountPrices runs after the row's own colors are set.
		/// </summary>
		private void dgAmountPrices_RowValidated(object sender, DataGridViewCellEventArgs e)
		{
			ValidateMinPriceRow(e.RowIndex);
			CheckAmountPrices(false);
		}

		/// <summary>
		/// Repaints the tier's cells to flag problems and returns false only when the minimum
		/// amount is 0 or less. The pink marks for prices do not change the result. Only column 1's
		/// background is reset here, so columns 2 and 3 keep whatever color they had unless they
		/// are turned pink.
		/// </summary>
		private bool ValidateMinPriceRow(int iRow)
		{
			Color baseColor = Color.Empty;
			bool valid = true;
			// Row indexes start at 0, so an odd index such as 1 is the second, even line on screen
			// and gets the even-line theme color.
			if (iRow % 2 != 0)
			{
				baseColor = ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor; 
			}
			else
			{
				baseColor = ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor;
			}
			Price pAmount = dgAmountPrices.Rows[iRow].Cells[0].Tag as Price;
			if (pAmount == null)
				return valid;
			if (pAmount.MinAmount <= 0)
			{
				dgAmountPrices.Rows[iRow].Cells[1].Style.BackColor = Color.LightSalmon;
				valid = false;
			}
			else
			{
				dgAmountPrices.Rows[iRow].Cells[1].Style.BackColor = baseColor;
			}
			
			// compare with end price and with previous amount price
			bool hasEndPrices = (ActualItemObject.EndPriceValue != int.MinValue) || (ActualItemObject.EndPriceValueWithVat != int.MinValue);
			// The final prices are only compared when the product has an end price with or without
			// VAT; a tier price above them is marked pink.
			if (hasEndPrices)
			{ 
				double maxEndPrice = double.MaxValue;
				double maxEndPriceVat = double.MaxValue;

				maxEndPrice = getFinalPrice(false).Value;
				maxEndPriceVat = getFinalPrice(true).Value;

				if (pAmount.Value != int.MinValue && pAmount.Value > maxEndPrice)
				{
					dgAmountPrices.Rows[iRow].Cells[2].Style.BackColor = Color.LightPink;
				}
				if (pAmount.ValueWithVat != int.MinValue && pAmount.ValueWithVat > maxEndPriceVat)
				{
					dgAmountPrices.Rows[iRow].Cells[3].Style.BackColor = Color.LightPink;
				}
			}
			// A tier with a larger minimum amount should not cost more than the nearest smaller
			// tier. An unset pAmount.Value is int.MinValue and so is never greater and never
			// marked.
			Price prevAmountPrice = getPrevAmountPrice(pAmount);
			if(prevAmountPrice!=null)
			{
				if (prevAmountPrice.Value != int.MinValue  && pAmount.Value > prevAmountPrice.Value)
				{
					dgAmountPrices.Rows[iRow].Cells[2].Style.BackColor = Color.LightPink;
				}
				if (prevAmountPrice.ValueWithVat != int.MinValue && pAmount.ValueWithVat > prevAmountPrice.ValueWithVat)
				{
					dgAmountPrices.Rows[iRow].Cells[3].Style.BackColor = Color.LightPink;
				}
			}
			return valid;
		}

		/// <summary>
		/// Finds the other price in the grid whose minimum amount is the largest one not above
		/// aPrice's. With tiers 5, 10 and 20 and aPrice at 15 it returns the tier at 10. Because
		/// the test uses &gt;= and &lt;=, a tier with an equal amount counts, and on a tie the
		/// later one in the collection wins. Because maxMinAmount starts at 0, amounts below 0 are
		/// never returned; null means no such tier.
		/// </summary>
		private Price getPrevAmountPrice(Price aPrice)
		{
			double maxMinAmount = 0;
			PriceCollection priceCollection = GetAmountPricesByGrid();
			Price retPrice = null;
			for (int i = 0; i < priceCollection.Count; i++)
			{
				Price p = priceCollection[i];
				if ((p.MinAmount >= maxMinAmount) && (p.MinAmount <= aPrice.MinAmount) && (p != aPrice))
				{
					maxMinAmount = p.MinAmount;
					retPrice = p;
				}
			}
			return retPrice;
		}

		private void dgAmountPrices_RowLeave(object sender, DataGridViewCellEventArgs e)
		{
			ValidateMinPriceRow(e.RowIndex);
		}
		/// <summary>
		/// Gives the edited cell the info colors and swaps the formatted text for the raw number,
		/// so the editor starts from a plain value; unset or non-positive values show as 0. Any
		/// column other than 1 and 2 gets the price with VAT. Exceptions are logged and not
		/// rethrown.
		/// </summary>
		private void dgAmountPrices_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			try
			{
				e.Cancel = false;
				dgAmountPrices.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor = SystemColors.InfoText;
				dgAmountPrices.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = SystemColors.Info;
				Price pAmount = dgAmountPrices.Rows[e.RowIndex].Cells[0].Tag as Price;
				if (pAmount == null)
					dgAmountPrices.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = string.Empty;
				else
				{
					if (e.ColumnIndex == 1)
						dgAmountPrices.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = (pAmount.MinAmount <= 0) ? 0 : pAmount.MinAmount;
					else if (e.ColumnIndex == 2)
						dgAmountPrices.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = (pAmount.Value == int.MinValue) ? 0 : pAmount.Value;
					else
						dgAmountPrices.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = (pAmount.ValueWithVat == int.MinValue) ? 0 : pAmount.ValueWithVat;
				}
				// Starting an edit already marks the editor as changed.
				DataChanged();
			}
			catch (Exception ex)
			{
				ProtocolSender.Instance.LogException(ex, this.infrastructure);
			}
		}

		private void dgAmountPrices_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			formatAmountPriceRow(e.RowIndex);
		}

		/// <summary>
		/// Rebuilds the row's look from its Price. All four cells first go back to the line color
		/// for its parity, then the tier's texts, colors, icon and alignment are set, and the same
		/// pink checks as in ValidateMinPriceRow run last. A row without a Price only gets its
		/// background reset.
		/// </summary>
		private void formatAmountPriceRow(int iRow)
		{
			Color baseColor = Color.Empty;
			int actRow = iRow;
			if (actRow % 2 != 0)
			{
				DataGridViewCellStyle style = dgAmountPrices.Rows[actRow].Cells[0].Style;
				DataGridViewCellStyle style1 = dgAmountPrices.Rows[actRow].Cells[1].Style;
				DataGridViewCellStyle style2 = dgAmountPrices.Rows[actRow].Cells[2].Style;
				baseColor = ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor;
				dgAmountPrices.Rows[actRow].Cells[3].Style.BackColor = style2.BackColor = style1.BackColor = style.BackColor = baseColor;
			}
			else
			{
				DataGridViewCellStyle style = dgAmountPrices.Rows[actRow].Cells[0].Style;
				DataGridViewCellStyle style1 = dgAmountPrices.Rows[actRow].Cells[1].Style;
				DataGridViewCellStyle style2 = dgAmountPrices.Rows[actRow].Cells[2].Style;
				baseColor = ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor;
				dgAmountPrices.Rows[actRow].Cells[3].Style.BackColor = style2.BackColor = style1.BackColor = style.BackColor = baseColor;
			}
			Price pAmount = dgAmountPrices.Rows[iRow].Cells[0].Tag as Price;

			if (pAmount != null)
			{
				// A non-positive minimum amount is shown as placeholder text in gray on salmon,
				// not as a number.
				if (pAmount.MinAmount <= 0)
				{
					dgAmountPrices.Rows[iRow].Cells[1].Value = getText("EmptyPriceMinAmount");
					dgAmountPrices.Rows[iRow].Cells[1].Style.ForeColor = SystemColors.GrayText;
					dgAmountPrices.Rows[iRow].Cells[1].Style.BackColor = Color.LightSalmon;
				}
				else
				{
					dgAmountPrices.Rows[iRow].Cells[1].Style.ForeColor = SystemColors.ControlText;
					dgAmountPrices.Rows[iRow].Cells[1].Style.BackColor = baseColor;
				}
				if (pAmount.Value != int.MinValue)
				{
					dgAmountPrices.Rows[iRow].Cells[2].Value = pAmount.Currency.FormatPrice(pAmount.Value);
					dgAmountPrices.Rows[iRow].Cells[2].Style.ForeColor = SystemColors.ControlText;
				}
				else
				{
					// When only the price with VAT is set, the net column shows language string
					// 2225 in gray; the VAT column gets the same string when only the net price is
					// set.
					if (pAmount.ValueWithVat != int.MinValue)
					{
						dgAmountPrices.Rows[iRow].Cells[2].Value = InstanceInfo.Infrastructure.LanguageManager.GetString(2225);
						dgAmountPrices.Rows[iRow].Cells[2].Style.ForeColor = SystemColors.GrayText;
					}
				}
				if (pAmount.ValueWithVat != int.MinValue)
				{
					dgAmountPrices.Rows[iRow].Cells[3].Value = pAmount.Currency.FormatPrice(pAmount.ValueWithVat);
					dgAmountPrices.Rows[iRow].Cells[3].Style.ForeColor = SystemColors.ControlText;
				}
				else
				{
					if (pAmount.Value != int.MinValue)
					{
						dgAmountPrices.Rows[iRow].Cells[3].Value = InstanceInfo.Infrastructure.LanguageManager.GetString(2225);
					}
					else
					{
						// With neither price set, both price cells get the empty-price text on
						// salmon.
						dgAmountPrices.Rows[iRow].Cells[2].Style.BackColor = Color.LightSalmon;
						dgAmountPrices.Rows[iRow].Cells[3].Style.BackColor = Color.LightSalmon;
						dgAmountPrices.Rows[iRow].Cells[2].Value = getText("AmountPriceGrid.priceIsEmpty");
						dgAmountPrices.Rows[iRow].Cells[3].Value = getText("AmountPriceGrid.priceIsEmpty");
					}
				}
				
				dgAmountPrices.Rows[actRow].Cells[0].Value = imageList.Images[TAB_COMPONENTS];
				// The selection color of columns 0 and 1 matches column 0's background, so
				// selecting the row does not recolor those cells.
				dgAmountPrices.Rows[actRow].Cells[0].Style.SelectionBackColor = dgAmountPrices.Rows[actRow].Cells[1].Style.SelectionBackColor =
					dgAmountPrices.Rows[actRow].Cells[0].Style.BackColor;
				dgAmountPrices.Rows[actRow].Cells[1].Style.SelectionForeColor = SystemColors.ControlText;
				dgAmountPrices.Rows[actRow].Cells[0].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
				dgAmountPrices.Rows[actRow].Cells[1].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
				dgAmountPrices.Rows[actRow].Cells[2].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
				dgAmountPrices.Rows[actRow].Cells[3].Style.Alignment = DataGridViewContentAlignment.MiddleRight;

				bool hasEndPrices = (ActualItemObject.EndPriceValue != int.MinValue) || (ActualItemObject.EndPriceValueWithVat != int.MinValue);
				double maxEndPrice=double.MaxValue;
				double maxEndPriceVat=double.MaxValue;
				if(hasEndPrices)
				{
					maxEndPrice = getFinalPrice(false).Value;
					maxEndPriceVat = getFinalPrice(true).Value;

					if (pAmount.Value != int.MinValue && pAmount.Value > maxEndPrice)
					{
						dgAmountPrices.Rows[iRow].Cells[2].Style.BackColor = Color.LightPink;
					}
					if (pAmount.ValueWithVat != int.MinValue && pAmount.ValueWithVat > maxEndPriceVat)
					{
						dgAmountPrices.Rows[iRow].Cells[3].Style.BackColor = Color.LightPink;
					}
				}
				Price prevAmountPrice = getPrevAmountPrice(pAmount);
				if (prevAmountPrice != null)
				{
					if (prevAmountPrice.Value != int.MinValue && pAmount.Value > prevAmountPrice.Value)
					{
						dgAmountPrices.Rows[iRow].Cells[2].Style.BackColor = Color.LightPink;
					}
					if (prevAmountPrice.ValueWithVat != int.MinValue && pAmount.ValueWithVat > prevAmountPrice.ValueWithVat)
					{
						dgAmountPrices.Rows[iRow].Cells[3].Style.BackColor = Color.LightPink;
					}
				}
			}
		}
		/// <summary>
		/// Writes the net end price into the product and reloads every price list for the selected
		/// currency, unless events are disabled or the direct price fields are locked.
		/// PriceValueUpdated runs in every case. The other five price fields below follow the same
		/// pattern.
		/// </summary>
		private void ceEndPrice_OnValueChanged(object sender, EventArgs e)
		{
			if(!eventsDisabled && !directPriceFieldsDisabled())
			{
				SetEndPriceValue(false, ceEndPrice.Value);
				RefreshAllPrices();
				DataChanged();
			}
			PriceValueUpdated(sender as CurrencyEdit);
		}
		/// <summary>
		/// A counter, not a flag, so nested locks work: two locks and one unlock still leave the
		/// fields locked.
		/// </summary>
		private void lockDirectPriceFields()
		{
			_directPriceFieldsLock++;
		}
		private void unlockDirectPriceFields()
		{
			// Never goes below 0, so an extra unlock cannot cancel a later lock.
			if (_directPriceFieldsLock > 0) _directPriceFieldsLock--;
		}
		private bool directPriceFieldsDisabled()
		{
			return _directPriceFieldsLock > 0;
		}
		/// <summary>
		/// Redraws all price lists for the currency picked in cbCurrencies.
		/// </summary>
		private void RefreshAllPrices()
		{
			int idCurrency = (cbCurrencies.Tag as List<int>)[cbCurrencies.SelectedIndex];
			ShowAllPriceLists(idCurrency);
		}
		private void ceEndPriceWithVat_OnValueChanged(object sender, EventArgs e)
		{
			if (!eventsDisabled && !directPriceFieldsDisabled())
			{
				SetEndPriceValue(true, ceEndPriceWithVat.Value);
				RefreshAllPrices();
				DataChanged();
			}
			PriceValueUpdated(sender as CurrencyEdit);
		}

		private void ceRecPrice_OnValueChanged(object sender, EventArgs e)
		{
			if (!eventsDisabled && !directPriceFieldsDisabled())
			{
				SetRecommendedPriceValue(false, ceRecPrice.Value);
				RefreshAllPrices();
				DataChanged();
			}
			PriceValueUpdated(sender as CurrencyEdit);
		}

		private void ceRecPriceWithVat_OnValueChanged(object sender, EventArgs e)
		{
			if (!eventsDisabled && !directPriceFieldsDisabled())
			{
				SetRecommendedPriceValue(true, ceRecPriceWithVat.Value);
				RefreshAllPrices();
				DataChanged();
			}
			PriceValueUpdated(sender as CurrencyEdit);
		}

		private void ceBuyingPrice_OnValueChanged(object sender, EventArgs e)
		{
			if (!eventsDisabled && !directPriceFieldsDisabled())
			{
				SetBuyingPriceValue(false, ceBuyingPrice.Value);
				RefreshAllPrices();
				DataChanged();
			}
			PriceValueUpdated(sender as CurrencyEdit);
		}

		private void ceBuyingPriceWithVat_OnValueChanged(object sender, EventArgs e)
		{
			if (!eventsDisabled && !directPriceFieldsDisabled())
			{
				SetBuyingPriceValue(true, ceBuyingPriceWithVat.Value);
				RefreshAllPrices();
				DataChanged();
			}
			PriceValueUpdated(sender as CurrencyEdit);
		}

		private void dgAmountPrices_SelectionChanged(object sender, EventArgs e)
		{
			UpdateAmountPricesButtons();
		}
		/// <summary>
		/// Delete is enabled only when the grid has rows and a current row.
		/// </summary>
		private void UpdateAmountPricesButtons()
		{
			btnDeleteAmountPrice.Enabled = dgAmountPrices.Rows.Count > 0 && dgAmountPrices.CurrentRow != null;
		}

		private void cbCurrencies_Click(object sender, EventArgs e)
		{
		}

		private void ceEndPrice_TextChanged(object sender, EventArgs e)
		{
			
		}

		private void ceRecPrice_TextChanged(object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// Only the "ReviewAmountPrices" action is handled; other keys are ignored.
		/// </summary>
		private void warningPanel1_OnActionButtonClick(object sender, WarningButtonEventArgs e)
		{
			switch (e.Key)
			{
				case "ReviewAmountPrices":
					switchToAmountPrices();
					break;
			}
		}
		/// <summary>
		/// Selects the outer prices tab before the inner amount-prices tab so the grid is shown
		/// before it gets focus; focus is only set when the grid can take it.
		/// </summary>
		private void switchToAmountPrices()
		{
			tcMain.SelectedTab = tpPrices;
			tcPriceLists.SelectedTab = tpAmountPrices;
			if (dgAmountPrices.CanFocus)
			{
				dgAmountPrices.Focus();
			}
		}

		#region description html images
		/// <summary>
		/// Takes a snapshot of the description images once, while _prevDescriptionImages is still
		/// null; later calls keep the first snapshot.
		/// </summary>
		private void EnsurePrevDescriptionImages()
		{
			if (_prevDescriptionImages == null)
			{
				HtmlImageHelper imgHelper = new HtmlImageHelper(ActualItemObject, this.infrastructure, this.tbLangAttrs.GetSelectedLanguage());
				EnsurePrevDescriptionImages(imgHelper);
			}
		}
		/// <summary>
		/// Fills the normal and enhanced description file sets together for all languages, using
		/// the given helper.
		/// </summary>
		private void EnsurePrevDescriptionImages(HtmlImageHelper imgHelper)
		{
			if (_prevDescriptionImages == null)
			{
				_prevDescriptionImages = imgHelper.getDescriptionFiles(URLReference.EnumUrlReferenceType.DESCRIPTIONFILES, this.tbLangAttrs.Languages);
				_prevEnhDescriptionImages = imgHelper.getDescriptionFiles(URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES, this.tbLangAttrs.Languages);
			}
		}
		/// <summary>
		/// Picks the enhanced-description reference type for weEnhancedDescription and the plain
		/// description type for any other editor.
		/// </summary>
		private string getXhtmlBody(WYSIWYGEditor editor)
		{
			URLReference.EnumUrlReferenceType refType = URLReference.EnumUrlReferenceType.DESCRIPTIONFILES;
			if (editor == weEnhancedDescription)
				refType = URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES;
			return getXhtmlBody(editor, refType);
		}
		/// <summary>
		/// Returns the editor's XHTML body; when image insertion is on, the helper saves the body's
		/// images and returns the rewritten markup.
		/// </summary>
		private string getXhtmlBody(WYSIWYGEditor editor, Quaretix.InShop.BusinessLayer.URLReference.EnumUrlReferenceType refType)
		{
			String xhtml = editor.XhtmlBodyCode;

			// Save body images
			if (editor.InsertImageEnabled)
			{
				HtmlImageHelper imgHelper = new HtmlImageHelper(ActualItemObject, this.infrastructure, this.tbLangAttrs.GetSelectedLanguage());
				// The GUIDs of newly stored files are collected in _insertedFiles, which
				// removeInsertedFiles later deletes.
				return imgHelper.ParseAndSaveImages(refType, xhtml, true, ref _insertedFiles, false);
			}
			else
				return xhtml;
		}
		/// <summary>
		/// Passes both snapshots by reference to the helper, which compares them against the
		/// current languages to drop images no longer used.
		/// </summary>
		private void removeUnusedDescriptionImages()
		{
			HtmlImageHelper imgHelper = new HtmlImageHelper(ActualItemObject, this.infrastructure, this.tbLangAttrs.GetSelectedLanguage());
			imgHelper.RemoveUnusedDescriptionImages(ref _prevDescriptionImages, ref _prevEnhDescriptionImages, this.tbLangAttrs.Languages);
		}
		/// <summary>
		/// Deletes every file recorded in _insertedFiles at once and clears the list, so a second
		/// call deletes nothing; a null list is skipped.
		/// </summary>
		private void removeInsertedFiles()
		{
			if (_insertedFiles != null)
			{
				foreach (Guid guid in _insertedFiles)
				{
					sqlFileSystem.DeleteFileImmediately(guid);
				}
				_insertedFiles.Clear();
			}
		}

		#endregion description html images

		#region sorting of collections
		/// <summary>
		/// Sorts indexes into ActualProduct's component groups by GroupOrdering; ActualProduct must
		/// be set before Compare is called, and equal orderings compare as 0.
		/// </summary>
		public class ProductAssembliesComparer : IComparer<int>
		{
			public Product ActualProduct;

			public int Compare(int x, int y)
			{
				return ActualProduct.ComponentGroupForProducts[x].GroupOrdering.CompareTo((ActualProduct.ComponentGroupForProducts[y].GroupOrdering));
			}
		}

		public class ProductParameterComparer : IComparer<int>
		{
			public Product ActualProduct;

			public int Compare(int x, int y)
			{
				// Equal Ordering falls back to CollectionIndex, so parameters with the same
				// ordering keep a fixed order.
				int diff = ActualProduct.ProductParameters[x].Ordering.CompareTo((ActualProduct.ProductParameters[y].Ordering));
				if (diff == 0)
					diff = ActualProduct.ProductParameters[x].CollectionIndex.CompareTo(ActualProduct.ProductParameters[y].CollectionIndex);
				return diff;
			}
		}

		public class ProductSelectableParameterComparer : IComparer<int>
		{
			public Product ActualProduct;

			public int Compare(int x, int y)
			{
				int diff = ActualProduct.SelectableProps[x].Ordering.CompareTo((ActualProduct.SelectableProps[y].Ordering));
				if (diff == 0)
					diff = ActualProduct.SelectableProps[x].CollectionIndex.CompareTo(ActualProduct.SelectableProps[y].CollectionIndex);
				return diff;
			}
		}
		#endregion sorting of collections

		#region editing of the dates
		private void dtAddedOn_DropDown(object sender, EventArgs e)
		{
		}

		private void dtNextSupply_DropDown(object sender, EventArgs e)
		{
		}
		#endregion editing of the dates
	}
}
