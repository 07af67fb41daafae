/*
 * Edits the discount and margin sections of the product editor, along with several text,
 * parameter, price-list and lookup handlers of the same control. Every Show method copies the
 * state of ActualItemObject into its controls between lockEvents and unlockEvents. Every handler
 * returns early when eventsDisabled is set, so values written by a Show method are not pushed back
 * into the business object. When the flag is clear, handlers add, update or remove the matching
 * object on ActualItemObject and then call DataChanged. The fields actionDiscount,
 * discountToRecommendedPrice, minimalMarginToBuyingPrice and marginToBuyingPrice cache the objects
 * that the Show methods last read or the handlers last created, and the value handlers write
 * through them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Modules;
using System.Reflection.Emit;
using Quaretix.InShop.Designer.UrlReferences;
using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.ImageViewer;

namespace Quaretix.InShop.Designer.Modules
{
   public partial class ProductsCodebookEdit : UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener
   {
      #region Action discount
      /// <summary>
      /// Loads the action discount of the current item into the checkbox, percent box, price boxes
      /// and date pickers. The event lock is released in finally, even when an exception is logged.
      /// </summary>
      private void ShowProductActionDiscount()
      {
         lockEvents();
         try
         {
            // The percent and date handlers write through this cached reference, so it must be set
            // before those controls fire unlocked.
            actionDiscount = ActualItemObject.ActionDiscount;

            if (actionDiscount == null)
            {
               cbUseActionDiscount.Checked = false;
               dtpActionDiscountValidSince.Value = DateTime.Now;
               dtpActionDiscountValidThru.Value = DateTime.Now;
               dtpActionDiscountValidSince.Value = DateTime.MinValue;
               dtpActionDiscountValidThru.Value = DateTime.MinValue;
               // With no discount, the discount amount, the percent and the final price all show
               // zero.
               ceDiscountValue.Value = ceActionDiscount.Value = ceFinallyValue.Value = 0;
            }
            else
            {
               cbUseActionDiscount.Checked = true;
               ceActionDiscount.Value = actionDiscount.Value;
               // The net price is EndPriceValue when that is set, with int.MinValue treated as
               // unset. Otherwise VAT is removed from the gross price. For example, a gross of 121
               // at a VAT rate of 21 gives 121 / 121 * 100 = 100. If neither price is set,
               // fullPrice stays 0, so the final price and the discount amount are both 0.
               double fullPrice = 0;
               if (ActualItemObject.EndPriceValue != int.MinValue || ActualItemObject.EndPriceValueWithVat != int.MinValue)
               {
                  if (ActualItemObject.EndPriceValue != int.MinValue)
                     fullPrice = ActualItemObject.EndPriceValue;
                  else
                     fullPrice = (ActualItemObject.EndPriceValueWithVat) / (100 + ActualItemObject.VatRateValue) * 100;
               }
               // Worked example: a net price of 100 with a 15 percent discount gives a final price
               // of 100 * 0.85 = 85 and a discount amount of 100 - 85 = 15.
               ceFinallyValue.Value = fullPrice * (1 - actionDiscount.Value / 100);
               ceDiscountValue.Value = fullPrice - ceFinallyValue.Value;
               dtpActionDiscountValidSince.Value = actionDiscount.ValidSince;
               dtpActionDiscountValidThru.Value = actionDiscount.ValidThru;
               // A ValidSince of DateTime.MinValue means there is no start date, so the end picker
               // gets the picker's own lowest date. Otherwise the end picker cannot be set earlier
               // than the start date.
               if (dtpActionDiscountValidSince.Value == DateTime.MinValue)
                 dtpActionDiscountValidThru.MinDate = DateTimePicker.MinimumDateTime;
               else
               {
                 dtpActionDiscountValidThru.MinDate = dtpActionDiscountValidSince.Value;
               }
               ShowDiscountPrice();
            }

            // Both group boxes stay editable only while a discount exists. When events are locked,
            // this is the only place they are toggled.
            gbDiscountValue.Enabled = gbActionSeason.Enabled = cbUseActionDiscount.Checked;
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
         finally { unlockEvents(); }
      }

      /// <summary>
      /// Handles toggling of the action discount checkbox. The label visibility and the percent
      /// reset run even when events are locked, so Show calls also update the label. Adding or
      /// removing the discount on the item happens only when events are unlocked.
      /// </summary>
      private void cbUseActionDiscount_CheckedChanged(object sender, EventArgs e)
      {
         try
         {
            if (cbUseActionDiscount.Checked)
            {
               this.lblShowDiscountPrice.Visible = true;
               ShowDiscountPrice();
            }
            else
            {
               this.lblShowDiscountPrice.Visible = false;
               ceActionDiscount.Value = 0;
            }

            if (eventsDisabled) return;

            gbDiscountValue.Enabled = gbActionSeason.Enabled = cbUseActionDiscount.Checked;

            if (!cbUseActionDiscount.Checked)
            {
               if (ActualItemObject.ActionDiscount != null)
                  ActualItemObject.RemoveActionDiscount();
            }
            else
            {
               if (ActualItemObject.ActionDiscount == null)
               {
                  // A discount is created only when the item has none, so checking the box again
                  // keeps an existing discount. PrepareForUpdate is called before the new object
                  // receives the current start date, end date and percent from the controls.
                  actionDiscount = ActualItemObject.AddActionDiscount();
                  actionDiscount.PrepareForUpdate();

                  actionDiscount.ValidSince = dtpActionDiscountValidSince.Value;
                  actionDiscount.ValidThru = dtpActionDiscountValidThru.Value;
                  actionDiscount.Value = ceActionDiscount.Value;
               }
            }

            // When the discount is enabled, focus moves to the discount amount box and no
            // DataChanged call is made here. When it is disabled, the removal is reported at once.
            if (cbUseActionDiscount.Checked) ceDiscountValue.Focus(); else DataChanged();
            CheckAmountPrices(false);
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }

      /// <summary>
      /// Handles edits to the discount percentage. The value is capped at 100 and has no lower
      /// bound, so 120 is stored as 100. The capped value is written back to the box while events
      /// are locked, so the write does not re-enter this handler. The final price and discount
      /// amount are then recomputed the same way ShowProductActionDiscount computes them, and
      /// DataChanged runs only after the lock is released.
      /// </summary>
      private void ceActionDiscount_OnValueChanged(object sender, System.EventArgs e)
      {
         try
         {
            if (!eventsDisabled)
            {
               actionDiscount.Value = Math.Min(ceActionDiscount.Value, 100.0);
               lockEvents();
               try
               {
                  ceActionDiscount.Value = actionDiscount.Value;
                  double fullPrice = 0;
                  if (ActualItemObject.EndPriceValue != int.MinValue || ActualItemObject.EndPriceValueWithVat != int.MinValue)
                  {
                     if (ActualItemObject.EndPriceValue != int.MinValue)
                        fullPrice = ActualItemObject.EndPriceValue;
                     else
                        fullPrice = (ActualItemObject.EndPriceValueWithVat) / (100 + ActualItemObject.VatRateValue) * 100;
                  }
                  ceFinallyValue.Value = fullPrice * (1 - actionDiscount.Value / 100);
                  ceDiscountValue.Value = fullPrice - ceFinallyValue.Value;
                  ShowDiscountPrice();
               }
               finally { unlockEvents(); }
               DataChanged();
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }

      /// <summary>
      /// Moving the start date after the end date pulls the end date forward. For example, a start
      /// of day 10 with an end of day 5 leaves both on day 10. The full redisplay then also moves
      /// the end picker's MinDate to the new start date.
      /// </summary>
      private void dtpActionDiscountValidSince_ValueChanged(object sender, System.EventArgs e)
      {
         try
         {
            if (!eventsDisabled)
            {
               actionDiscount.ValidSince = dtpActionDiscountValidSince.Value;
               if (actionDiscount.ValidThru < actionDiscount.ValidSince)
                  actionDiscount.ValidThru = actionDiscount.ValidSince;
               ShowProductActionDiscount();
               DataChanged();
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }

      /// <summary>
      /// An end date chosen before the start date is snapped to the start date instead of being
      /// rejected. The redisplay then writes the corrected date back into the picker.
      /// </summary>
      private void dtpActionDiscountValidThru_ValueChanged(object sender, System.EventArgs e)
      {
         try
         {
            if (!eventsDisabled)
            {
               actionDiscount.ValidThru = dtpActionDiscountValidThru.Value;
               if (actionDiscount.ValidThru < actionDiscount.ValidSince)
                  actionDiscount.ValidThru = actionDiscount.ValidSince;
               ShowProductActionDiscount();
               DataChanged();
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }
      #endregion

      #region DiscountToRecommendedPrice
      /// <summary>
      /// Shows the discount to the recommended price only when the price module uses recommended
      /// prices, the item has a recommended price list and the item has no end price list. In any
      /// other case the checkbox and value box are hidden and the warning panel is shown.
      /// </summary>
      private void ShowDiscountToRecommendedPrice()
      {
         lockEvents();
         try
         {
            if ((infrastructure.BusinessCore.PriceModule.UsingRecommendedPrice) &&
                (ActualItemObject.RecommendedPriceList != null) &&
                (ActualItemObject.EndPriceList == null))
            {
               // Doporucena cena se pouziva a je k dispozici; neni pouzivana se slevami
               cbDiscountToRecommendedPrice.Visible =
                  ceDiscountToRecommendedPrice.Visible = true;
               pnlDiscountToRecommendedPriceWarning.Visible = false;

               // Cached for ceDiscountToRecommendedPrice_OnValueChanged, which writes the clamped
               // percentage through this reference.
               discountToRecommendedPrice = ActualItemObject.DiscountToRecommendedPrice;

               if (discountToRecommendedPrice == null)
               {
                  cbDiscountToRecommendedPrice.Checked = false;
               }
               else
               {
                  cbDiscountToRecommendedPrice.Checked = true;
                  // When the item has no such discount, the value box keeps whatever it showed
                  // before; only its enabled state changes.
                  ceDiscountToRecommendedPrice.Value = discountToRecommendedPrice.Value;
               }
               ceDiscountToRecommendedPrice.Enabled = cbDiscountToRecommendedPrice.Checked;
            }
            else
            {
               // Znazorni se nastaveni -> doporucena cena se nesmi pouzivat/nebo je null
               cbDiscountToRecommendedPrice.Visible =
                  ceDiscountToRecommendedPrice.Visible = false;
               pnlDiscountToRecommendedPriceWarning.Visible = true;

               // The checkbox is cleared while events are locked, so its handler returns early and
               // nothing is removed from the item here.
               cbDiscountToRecommendedPrice.Checked = false;
               ceDiscountToRecommendedPrice.Enabled = cbDiscountToRecommendedPrice.Checked;
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
         finally { unlockEvents(); }
      }

      /// <summary>
      /// Checking the box creates a discount on the item, prepares it for update and sets it to 0.
      /// Unchecking zeroes the box and removes the discount. The redisplay afterwards re-reads the
      /// item, so the controls match what was actually stored.
      /// </summary>
      private void cbDiscountToRecommendedPrice_CheckedChanged(object sender, EventArgs e)
      {
         try
         {
            if (eventsDisabled) return;

            ceDiscountToRecommendedPrice.Enabled = cbDiscountToRecommendedPrice.Checked;

            if (cbDiscountToRecommendedPrice.Checked)
            {
               discountToRecommendedPrice = ActualItemObject.AddDiscountToRecommendedPrice();

               discountToRecommendedPrice.PrepareForUpdate();
               discountToRecommendedPrice.Value = 0;
            }
            else
            {
               ceDiscountToRecommendedPrice.Value = 0;
               ActualItemObject.RemoveDiscountToRecommendedPrice();
            }

            ShowDiscountToRecommendedPrice();
            DataChanged();
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }

      private void ceDiscountToRecommendedPrice_OnValueChanged(object sender, EventArgs e)
      {
         try
         {
            if (eventsDisabled) return;
            // The stored percentage is clamped to the range 0 to 100, so -5 becomes 0 and 140
            // becomes 100. The redisplay that follows writes the clamped value back into the box.
            discountToRecommendedPrice.Value = Math.Max(0, Math.Min(ceDiscountToRecommendedPrice.Value, 100));
            DataChanged();
            ShowDiscountToRecommendedPrice();
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }

      /// <summary>
      /// Paints the warning panel with a horizontal gradient that runs from light red on the left
      /// to transparent on the right. The brush is disposed by the using block. The sender is cast
      /// to Panel, so this handler only works on Panel controls.
      /// </summary>
      private void pnlDiscountToRecommendedPriceWarning_Paint(object sender, PaintEventArgs e)
      {
         try
         {
            using (LinearGradientBrush brush = new LinearGradientBrush(((Panel)sender).ClientRectangle, Color.FromArgb(255, 220, 220), Color.Transparent, LinearGradientMode.Horizontal))
            {
               e.Graphics.FillRectangle(brush, ((Panel)sender).ClientRectangle);
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }
      #endregion

      #region MinimalMarginToBuyingPrice
      /// <summary>
      /// Shows the minimal margin over the buying price only when buying-price checking is enabled
      /// in the price module. Otherwise both controls are disabled and the checkbox is cleared.
      /// </summary>
      private void ShowMinimalMarginToBuyingPrice()
      {
         lockEvents();
         try
         {
            if (infrastructure.BusinessCore.PriceModule.CheckBuyingPriceEnabled)
            {
               minimalMarginToBuyingPrice = ActualItemObject.MinimalMarginToBuyingPrice;

               cbMinimalMarginToBuyingPrice.Enabled = true;
               if (minimalMarginToBuyingPrice != null)
               {
                  cbMinimalMarginToBuyingPrice.Checked = true;
                  ceMinimalMarginToBuyingPrice.Enabled = true;
                  ceMinimalMarginToBuyingPrice.Value = minimalMarginToBuyingPrice.Value;
               }
               else
               {
                  ceMinimalMarginToBuyingPrice.Enabled = false;
                  cbMinimalMarginToBuyingPrice.Checked = false;
               }
            }
            else
            {
               // Clearing the cache here means later value edits cannot write to a margin that is
               // no longer displayed.
               minimalMarginToBuyingPrice = null;
               cbMinimalMarginToBuyingPrice.Enabled =
                  ceMinimalMarginToBuyingPrice.Enabled = false;
               cbMinimalMarginToBuyingPrice.Checked = false;
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
         finally { unlockEvents(); }
      }

      /// <summary>
      /// Checking the box adds a margin of 0 to the item, and unchecking zeroes the box and removes
      /// the margin. The value box is enabled together with the checkbox before the item is
      /// changed.
      /// </summary>
      private void cbMinimalMarginToBuyingPrice_CheckedChanged(object sender, EventArgs e)
      {
         try
         {
            if (eventsDisabled) return;

            ceMinimalMarginToBuyingPrice.Enabled = cbMinimalMarginToBuyingPrice.Checked;

            if (cbMinimalMarginToBuyingPrice.Checked)
            {
               minimalMarginToBuyingPrice = ActualItemObject.AddMinimalMarginToBuyingPrice();
               minimalMarginToBuyingPrice.PrepareForUpdate();
               minimalMarginToBuyingPrice.Value = 0;
            }
            else
            {
               ceMinimalMarginToBuyingPrice.Value = 0;
               ActualItemObject.RemoveMinimalMarginToToBuyingPrice();
            }

            ShowMinimalMarginToBuyingPrice();
            DataChanged();
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }

      /// <summary>
      /// Negative margins are stored as 0, and there is no upper limit. This handler has no
      /// try/catch block, so an exception here reaches the caller of the event.
      /// </summary>
      private void ceMinimalMarginToBuyingPrice_OnValueChanged(object sender, EventArgs e)
      {
         if (eventsDisabled) return;
         minimalMarginToBuyingPrice.Value = Math.Max(0, ceMinimalMarginToBuyingPrice.Value);
         DataChanged();
      }
      #endregion

      #region MarginToBuyingPrice
      /// <summary>
      /// Shows the margin over the buying price only when buying prices are used, the item has a
      /// buying price list and the item has no end price list. Otherwise the controls are hidden
      /// and the warning panel is shown instead.
      /// </summary>
      private void ShowMarginToBuyingPrice()
      {
         lockEvents();
         try
         {
            if ((infrastructure.BusinessCore.PriceModule.UsingBuyingPrice) &&
                (ActualItemObject.BuyingPriceList != null) &&
                (ActualItemObject.EndPriceList == null))
            {
               marginToBuyingPrice = ActualItemObject.MarginToBuyingPrice;

               cbMarginToBuyingPrice.Visible =
                  ceMarginToBuyingPrice.Visible = true;
               pnlMarginToBuyingPriceWarning.Visible = false;

               if (marginToBuyingPrice == null)
               {
                  ceMarginToBuyingPrice.Enabled = false;
                  cbMarginToBuyingPrice.Checked = false;
               }
               else
               {
                  ceMarginToBuyingPrice.Enabled = true;
                  cbMarginToBuyingPrice.Checked = true;
                  ceMarginToBuyingPrice.Value = marginToBuyingPrice.Value;
               }
            }
            else
            {
               // The cache is cleared whenever the section is unavailable, and the unchecked
               // branch of cbMarginToBuyingPrice_CheckedChanged tests it before removing anything.
               marginToBuyingPrice = null;

               cbMarginToBuyingPrice.Visible =
                  ceMarginToBuyingPrice.Visible = false;
               pnlMarginToBuyingPriceWarning.Visible = true;
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
         finally { unlockEvents(); }
      }

      /// <summary>
      /// Checking the box adds a margin of 0 and prepares it for update. Unchecking removes the
      /// margin only if one is cached. The redisplay then sets the enabled state of the value box
      /// from the item.
      /// </summary>
      private void cbMarginToBuyingPrice_CheckedChanged(object sender, EventArgs e)
      {
         try
         {
            if (eventsDisabled) return;

            if (cbMarginToBuyingPrice.Checked)
            {
               marginToBuyingPrice = ActualItemObject.AddMarginToBuyingPrice();
               marginToBuyingPrice.PrepareForUpdate();
               marginToBuyingPrice.Value = 0;
            }
            else
            {
               if (marginToBuyingPrice != null)
               {
                  ceMarginToBuyingPrice.Value = 0;
                  ActualItemObject.RemoveMarginToToBuyingPrice();
               }
            }

            ShowMarginToBuyingPrice();
            DataChanged();
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }

      /// <summary>
      /// Negative values are stored as 0. DataChanged runs before the redisplay, and the redisplay
      /// copies the stored value back into the box.
      /// </summary>
      private void ceMarginToBuyingPrice_OnValueChanged(object sender, EventArgs e)
      {
         try
         {
            marginToBuyingPrice.Value = Math.Max(0, ceMarginToBuyingPrice.Value);
            DataChanged();
            ShowMarginToBuyingPrice();
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }
      #endregion

      /// <summary>
      /// Shared TextChanged handler for the text fields. The items-in-package box is highlighted
      /// LightSalmon while whole-package sale is checked and its text is empty. The highlight is
      /// updated even while events are locked, so it also follows programmatic changes.
      /// </summary>
      private void TextBoxTextChanged(object sender, EventArgs e)
      {
         if (!eventsDisabled)
            DataChanged();

         this.leItemsInPackage.BackColor = cbWholePackage.Checked&&string.IsNullOrEmpty(this.leItemsInPackage.Text)
                                                        ? Color.LightSalmon : Color.White;
      }

      /// <summary>
      /// On leaving the field, the text is trimmed and stored in the language attributes for the
      /// language currently selected in tbLangAttrs. DataChanged fires only when the stored value
      /// actually differs. If no attribute object exists for that language, nothing is stored.
      /// </summary>
      private void tbFriendlyName_Leave(object sender, EventArgs e)
      {
         try
         {
            tbFriendlyName.Text = tbFriendlyName.Text.Trim();
            ProductBaseLangAttrs productBaseLangAttrs = (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());
            if (productBaseLangAttrs != null)
            {
               if (productBaseLangAttrs.FriendlyName != tbFriendlyName.Text)
               {
                  productBaseLangAttrs.FriendlyName = tbFriendlyName.Text;
                  if (!eventsDisabled) DataChanged();
               }
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }
      /// <summary>
      /// Works like tbFriendlyName_Leave, but for the Title field of the same language attributes.
      /// </summary>
      private void tbTitle_Leave(object sender, EventArgs e)
      {
         try
         {
            tbTitle.Text = tbTitle.Text.Trim();
            ProductBaseLangAttrs productBaseLangAttrs = (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());
            if (productBaseLangAttrs != null)
            {
               if (productBaseLangAttrs.Title != tbTitle.Text)
               {
                  productBaseLangAttrs.Title = tbTitle.Text;
                  if (!eventsDisabled) DataChanged();
               }
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }
      
      /// <summary>
      /// Works like tbFriendlyName_Leave, but for the PageDescription field.
      /// </summary>
      private void tbPageDescription_Leave(object sender, EventArgs e)
      {
         try
         {
            tbPageDescription.Text = tbPageDescription.Text.Trim();
            ProductBaseLangAttrs productBaseLangAttrs = (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());
            if (productBaseLangAttrs != null)
            {
               if (productBaseLangAttrs.PageDescription != tbPageDescription.Text)
               {
                  productBaseLangAttrs.PageDescription = tbPageDescription.Text;
                  if (!eventsDisabled) DataChanged();
               }
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }

      /// <summary>
      /// Routes title edits through the shared text handler, so they mark the data as changed and
      /// refresh the package highlight.
      /// </summary>
      private void tbTitle_TextChanged(object sender, EventArgs e)
      {
         TextBoxTextChanged(sender, e);
      }

      /// <summary>
      /// Handles chbTitleEnabled. Enabling an empty title prefills it with the product name and
      /// moves focus to it. Disabling clears the title and calls tbTitle_Leave directly, so the
      /// empty string reaches the language attributes without waiting for focus to leave the box.
      /// </summary>
      private void checkBox2_CheckedChanged(object sender, EventArgs e)
      {
         if (!eventsDisabled)
         {
            tbTitle.Enabled = chbTitleEnabled.Checked;
            if (chbTitleEnabled.Checked)
            {
               if (tbTitle.Text == string.Empty) tbTitle.Text = leProductName.Text;
               tbTitle.Focus();
            }else
            {
               tbTitle.Text = String.Empty;
               tbTitle_Leave(sender,e);
            }
         }
      }

      /// <summary>
      /// Works like the title toggle, except that it is not gated by eventsDisabled. Focus moves to
      /// the box only when the name was just prefilled.
      /// </summary>
      private void chbFriendlyNameEnabled_CheckedChanged(object sender, EventArgs e)
      {
         try
         {
            tbFriendlyName.Enabled = chbFriendlyNameEnabled.Checked;
            if (chbFriendlyNameEnabled.Checked)
            {
               if (tbFriendlyName.Text == string.Empty)
               {
                  tbFriendlyName.Text = leProductName.Text;
                  tbFriendlyName.Focus();
               }
            }
            else
            {
               tbFriendlyName.Text = string.Empty;
               tbFriendlyName_Leave(sender, e);
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }

      private void label2_Click(object sender, EventArgs e)
      {

      }

      private void panel21_Paint(object sender, PaintEventArgs e)
      {

      }

      /// <summary>
      /// Lets the user pick property group templates and adds every property in them as a
      /// selectable property. Duplicates raise EPropertyRefinementExists and are skipped without
      /// any message. A group with no properties triggers neither DataChanged nor a relist.
      /// </summary>
      private void btnAddPropFromGroup_Click(object sender, EventArgs e)
      {
         // Toto vrátí šablony skupin
         List<BaseBusinessObject> groups = CodebookHelper.ShowCodebookForSelection(false, new PropertyGroupsCodebook(), infrastructure, null);
         // Teď projdeme šablony skupin a u každé vložíme parametry
         Cursor.Current = Cursors.WaitCursor;
         try
         {
            for (int i = 0; i < groups.Count; i++)
            {
               PropertyGroup group = groups[i] as PropertyGroup;

               if (group.Properties.Count > 0)
               {
                  for (int j = 0; j < group.Properties.Count; j++)
                  {
                     try
                     {
                        this.ActualItemObject.AddNewSelectableProperty((Property)group.Properties[j]);
                     }
                     catch (EPropertyRefinementExists)
                     {
                        continue;
                     }
                  }
                  if (!eventsDisabled) DataChanged();
                  ShowProductSelectableParameters();
               }
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
         finally { Cursor.Current = Cursors.Default; }
      }

      /// <summary>
      /// Adds the properties of the chosen groups as product parameters. Each duplicate is reported
      /// with a warning dialog naming its text ID and is then skipped. The list is reloaded only
      /// when something was added or the validity recheck reports a change.
      /// </summary>
      private void btnAddFromGroup_Click(object sender, EventArgs e)
      {
         ShowProductParameters(); // Pokud nejsou zobrazeny, pak pozda zalohovani!!!

         // Toto vrátí šablony skupin
         List<BaseBusinessObject> groups = CodebookHelper.ShowCodebookForSelection(false, new PropertyGroupsCodebook(), infrastructure, null);
         // Teď projdeme šablony skupin a u každé vložíme parametry
         Cursor.Current = Cursors.WaitCursor;
         // The current selection is remembered so that it can be restored when the list is
         // reloaded.
         int slp = lbParameters.SelectedIndex;
         bool need2relist4sorting = false;
         try
         {
            int addedParams = 0;
            for (int i = 0; i < groups.Count; i++)
            {
               PropertyGroup group = groups[i] as PropertyGroup;

               if (group.Properties.Count > 0)
               {
                  for (int j = 0; j < group.Properties.Count; j++)
                  {
                     try
                     {
                        this.ActualItemObject.AddNewProductParameter((Property)group.Properties[j]);
                        addedParams++;
                     }
                     catch (EPropertyRefinementExists)
                     {
                        Property conflicting = (Property)group.Properties[j];
                        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(867), string.Format(infrastructure.LanguageManager.GetString(866), conflicting.ISObject.TextID), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        continue;
                     }
                  }
                  if (!eventsDisabled) DataChanged();
               }
            }
            // A true result from the validity recheck is enough to force a reload, even when no
            // parameter was added.
            if(this.ActualItemObject.ProductParameters.ReCheckItemsValidity())
               need2relist4sorting = true;
            if (addedParams > 0)
            {
               need2relist4sorting = true;
               // After additions, the selection index becomes the old entry count, one past the
               // last entry before the reload. For example, a list of 4 entries gives an index of
               // 4.
               slp = lbParameters.Items.Count;
            }

            if (need2relist4sorting)//nacitame to znova, aby se probehlo i razeni
               ShowProductParameters(slp);
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
         finally { Cursor.Current = Cursors.Default; }
      }

      private void dgPriceLists_CellContentClick(object sender, DataGridViewCellEventArgs e)
      {
 
      }

      /// <summary>
      /// A click in column 1 moves the current cell to column 2 of the same row. Header clicks have
      /// RowIndex -1 and are ignored.
      /// </summary>
      private void dgPriceLists_CellClick(object sender, DataGridViewCellEventArgs e)
      {
         try
         {
            if ((e.ColumnIndex == 1) && (e.RowIndex > -1))
            {
               dgPriceLists.CurrentCell = dgPriceLists[e.ColumnIndex + 1, e.RowIndex];
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }

      /// <summary>
      /// Refreshes the price list view and saves the state of rbAllPrice under the READALLPRICE key
      /// in the module's SQL configuration section.
      /// </summary>
      private void chbShowPrices_CheckedChanged(object sender, EventArgs e)
      {
         try
         {
            if (!eventsDisabled)
            {
               SetPriceListView();
               InstanceInfo.Infrastructure.SQLConfig.WriteValue(InstanceInfo.GetSQLConfigModuleSectionName(), "READALLPRICE", rbAllPrice.Checked);
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }

      private void chbRequired_CheckedChanged(object sender, EventArgs e)
      {

         // The selected list index is mapped through assemblyIndexes to the position of the
         // component group. The Required flag is written even while events are locked; only
         // DataChanged is gated.
         ComponentGroupForProduct component = ActualItemObject.ComponentGroupForProducts[assemblyIndexes[lbAssemblies.SelectedIndex]] as ComponentGroupForProduct;

         // The check box reads "not required" and is filled with !Required, so it is stored inverted.
         component.Required = !chbRequired.Checked;

         if (!this.eventsDisabled)
            DataChanged();
      }

      /// <summary>
      /// The Delete key clears the manufacturer on the item and in the box, and marks the data as
      /// changed without checking eventsDisabled.
      /// </summary>
      private void leManufacturer_KeyDown(object sender, KeyEventArgs e)
      {
         if (e.KeyCode == Keys.Delete)
         {
            ActualItemObject.Manufacturer = null;
            leManufacturer.Text = string.Empty;
            DataChanged();
         }
      }

      /// <summary>
      /// Same as the manufacturer handler, but for the supplier.
      /// </summary>
      private void leSupplier_KeyDown(object sender, KeyEventArgs e)
      {
         if (e.KeyCode == Keys.Delete)
         {
            ActualItemObject.Supplier = null;
            leSupplier.Text = string.Empty;
            DataChanged();
         }
      }

      private void leVATRate_KeyDown(object sender, KeyEventArgs e)
      {
      }

      private void checkBox1_CheckedChanged(object sender, EventArgs e)
      {
      }

      /// <summary>
      /// Writes the must-choose flag to the selected selectable parameter. Nothing happens when no
      /// parameter is selected.
      /// </summary>
      private void chbMustChoose_CheckedChanged(object sender, EventArgs e)
      {
         try
         {
            if (!eventsDisabled)
            {
               if (lbSelectableParameters.SelectedItem != null)
               {
                  ((ProductPropertyRefinement)lbSelectableParameters.SelectedItem).DB_MustChoose = chbMustChoose.Checked;
                  DataChanged();
               }
            }
         }
         catch (Exception x) { ProtocolSender.Instance.LogException(x, infrastructure); }
      }

      /// <summary>
      /// On leaving the own-fields box, its values are copied into the current item through the
      /// ISObjectBase cast.
      /// </summary>
      private void tbOwnFields_Leave(object sender, EventArgs e)
      {
         ownfields.UpdateObject(actualItem as ISObjectBase);
      }
   }
}
