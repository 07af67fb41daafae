/*
 * Handles the product editor's UI events: generating thumbnails, keeping the discount fields
 * consistent with each other, binding coupled products, and validating required and EAN inputs.
 * Most handlers write the edited value into ActualItemObject and then call DataChanged to mark the
 * editor dirty. The discount handlers, ShowDiscountPrice and getFinalPrice all read the product's
 * end prices, with int.MinValue meaning an unset value. When a handler sets other fields itself,
 * it does so between lockEvents and unlockEvents, and other handlers check eventsDisabled before
 * acting. Binding runs inside database transactions that are committed or rolled back through
 * DBEngineMod.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.Filters;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Modules.PriceModule;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.ImageSelector;
using System.IO;
using Quaretix.InShop.Designer.SQLFS;
using System.ComponentModel;

namespace Quaretix.InShop.Designer.Modules
{
  public partial class ProductsCodebookEdit : UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener
  {
    #region Events

    private void btnGenerateImage_Click(object sender, EventArgs e)
    {
      try
      {
        // The image comes from one of two sources. The list box is used first: its only item if it
        // holds exactly one, otherwise its selected item. If that gives nothing, the stored
        // picture found by IDPicture is used. extension stays empty for a list-box image, so
        // ShowThumbnailDialog then falls back to JPEG.
        Image currentImage = null;
        string extension = string.Empty;
        string oldThumbnailID = null;

        ImageListBoxItem item = null;
        if (imageListBox.Items.Count == 1)
        {
          item = (ImageListBoxItem)imageListBox.Items[0];
        }
        else if (imageListBox.Items.Count > 1 && imageListBox.SelectedIndex > -1)
        {
          item = (ImageListBoxItem)imageListBox.SelectedItem;
        }

        // The list-box item is used only when it has original bytes and a positive Size. Otherwise
        // currentImage stays null and the stored-picture path below may run.
        if (item != null && item.PictureFile != null && item.PictureFile.OriginalImage != null && item.PictureFile.Size > 0)
        {
          using (MemoryStream stream = new MemoryStream(item.PictureFile.OriginalImage))
          {
            currentImage = Image.FromStream(stream);
            stream.Close();
          }
        }
            
        // The stored picture file is used only when no image came from the list box. Any existing
        // thumbnail file is deleted once a new one has been made, so that the new one replaces it.
        if (ActualItemObject.IDPicture != string.Empty && currentImage==null)
        {
          SQLFile sqlFile = sqlFileSystem.GetFileByID(ActualItemObject.IDPicture);

          if (!string.IsNullOrEmpty(ActualItemObject.IDThumbnail))
          {
            oldThumbnailID = ActualItemObject.IDThumbnail;
          }


          // The stored file's extension is lower-cased here because ShowThumbnailDialog compares
          // it exactly with ".png" and ".gif".
          extension = sqlFile.OriginalExtension.ToLower();

          if (sqlFile.Data != null)
          {
            using (MemoryStream stream = new MemoryStream(sqlFile.Data))
            {
              currentImage = Image.FromStream(stream);
              stream.Close();
            }
          }
          else
          {
            if (ActualItemObject.Picture.StartsWith("http://"))
            {
              if (!ImageProcessor.GetImageFromUrl(ActualItemObject.Picture, InstanceInfo.Infrastructure,
                                                  out currentImage))
                if (currentImage == null)
                {
                  MessageBox.Show(Infrastructure.LanguageManager.GetString(StringId.ImageLoadErrorFromService));
                  return;
                }
            }
          }
        }


        if (currentImage != null)
        {
          ShowThumbnailDialog(currentImage, extension);
          // IDThumbnail changes only when the dialog was confirmed and ShowThumbnailDialog created
          // a new file. A cancelled dialog therefore keeps the old thumbnail. oldThumbnailID is
          // set only on the stored-picture path.
          if (oldThumbnailID != null && ActualItemObject.IDThumbnail != oldThumbnailID)
          {
            sqlFileSystem.DeleteFile(oldThumbnailID);
          }
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex,infrastructure);
      }
    }

    /// <summary>
    /// Opens the thumbnail editor on img. On OK, it writes the result to a temp file whose name and
    /// format follow extension, then builds a new SQL file for the product from that temp file.
    /// Cancelling changes nothing.
    /// </summary>
    private void ShowThumbnailDialog(Image img,string extension)
    {
      try
      {
        ThumbForm thumbForm = new ThumbForm();

        thumbForm.Tool.UpdateGuiData(img);
        if (thumbForm.ShowDialog() == DialogResult.OK)
        {
          string fullPath;
          // Any extension other than ".png" or ".gif", including the empty one from a list-box
          // image, saves as JPEG to "~thumb.jpg".
          System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Jpeg;
          if (extension == ".png")
          {
            fullPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Temp, "~thumb.png");
            format = System.Drawing.Imaging.ImageFormat.Png;
          }
          else if (extension == ".gif")
          {
            fullPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Temp, "~thumb.gif");
            format = System.Drawing.Imaging.ImageFormat.Gif;
          }
          else
          {
            fullPath = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Temp, "~thumb.jpg");
          }




          thumbForm.Tool.Thumbnail.Save(fullPath, format);

          // The new file is created under the product's ID at the Products level. The same file
          // object receives the thumbnail stream, its name metadata and the full temp-file data.
          SQLFile file = sqlFileSystem.CreateFile(SQLLevels.Products, ActualItemObject.IDProduct);

          using (MemoryStream stream = new MemoryStream())
          {
            int w, h, l;
            // CreateThumbnailFromFile writes into stream and returns the width and height that are
            // later stored as DataWidth and DataHeight. If it returns false, no thumbnail stream
            // is assigned.
            if (ImageProcessor.CreateThumbnailFromFile(fullPath, stream, infrastructure, out w, out h, out l))
            {
              file.AssignThumbnailFromStream(stream);
            }

            string fileName = Path.GetFileNameWithoutExtension(ActualItemObject.Picture);
           
            // The empty-extension case uses ".jpg" so the stored name matches the JPEG temp file.
            // For example, Picture "shoe.png" with extension ".png" gives Thumbnail
            // "shoe_thumb.png".
            if (string.IsNullOrEmpty(extension)) extension = ".jpg";
            ActualItemObject.Thumbnail = fileName + "_thumb" + extension;
            ActualItemObject.IDThumbnail = file.ID.ToString();

            file.OriginalFileName = Path.GetFileNameWithoutExtension(ActualItemObject.Thumbnail);
            file.OriginalExtension = Path.GetExtension(fullPath);
            file.OriginalPath = Path.GetDirectoryName(fullPath);

            sqlFileSystem.SetFileDescription(file, file.OriginalExtension);

            file.DataAssigned = true;
            file.AssignDataFromFile(fullPath);
            file.DataWidth = w;
            file.DataHeight = h;
            file.ImageType = 0;
          }

          // DataChanged marks the edit dirty, and ShowImagesInListBox redraws the list so the new
          // thumbnail appears.
          DataChanged();
          ShowImagesInListBox();
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex,infrastructure);
      }


    }

    private void btnAddPicture_DropDownOpened(object sender, EventArgs e)
    {
      // This is re-evaluated each time the drop-down opens, so generating a thumbnail is offered
      // only while the product has a stored picture ID.
      btnGenerateImage.Enabled = !string.IsNullOrEmpty(ActualItemObject.IDPicture);
    }

    /// <summary>
    /// Copies the language texts into the language selected in tbLangAttrs. If that language
    /// already has texts, the user must confirm first; answering No leaves everything unchanged.
    /// </summary>
    private void tbLangAttrs_OnCopyDefaultLangAttrs(object sender, EventArgs e)
    {
      if (tbLangAttrs.GetSelectedLanguage() != null)
      {
        if (ActualItem.ExistLangTexts(tbLangAttrs.GetSelectedLanguage()))
        {
          if (StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(StringId.Question), Infrastructure.LanguageManager.GetString(StringId.ExistTextsForSelectedLanguageWarning), MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            return;
        }

        ActualItem.CopyLangTexts(tbLangAttrs.GetSelectedLanguage());

        //aktualizace dat na zadek formulare
        UpdateGUIData();
        DataChanged();
      }
    }

    private void chbDiscountsDisabled_CheckedChanged(object sender, EventArgs e)
    {
      if (!eventsDisabled)
      {
        // Guarded by eventsDisabled so that setting the checkbox from code does not write back to
        // the product or mark it dirty.
        ActualItemObject.DiscountsDisabled = chbDiscountsDisabled.Checked;
        DataChanged();
      }
    }

    private void lbKeyWords_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The keyword buttons are only enabled here. A selection index of -1 does not disable them.
      if (lbKeyWords.SelectedIndex > -1)
      {
        btnUpdateKeyWord.Enabled = true;
        btnDeleteKeyWord.Enabled = true;
      }
    }

    private void ceActionDiscount_TextChanged(object sender, EventArgs e)
    {
      try
      {
        // The displayed action price is recalculated even while events are disabled. Only the
        // dirty flag depends on eventsDisabled.
        ShowDiscountPrice();
        if (!eventsDisabled)
        {
          DataChanged();
        }
      }
      catch (System.Exception ex)
      {
        ProtocolSender.Instance.LogException(ex,infrastructure);
      }
    }
    
    /// <summary>
    /// Computes the action price from the product's net and gross end prices, using the active
    /// currency and the VAT rate that matches IDVATRate. It reduces both by the ceActionDiscount
    /// percentage and shows them in the label. The net result is then mirrored into ceFinallyValue.
    /// </summary>
    private void ShowDiscountPrice()
    {
      try
      {
        CalcPrice newPrice = new CalcPrice(infrastructure.BusinessCore, infrastructure.BusinessCore.PriceModule.ActiveCurrency, infrastructure.BusinessCore.PriceModule.ActiveVatCountry.CountryVATRates.FindValueByVATRate(ActualItemObject.IDVATRate));

        newPrice.Value = ActualItemObject.EndPriceValue;
        newPrice.ValueWithVat = ActualItemObject.EndPriceValueWithVat;

        newPrice.CalculatePricesForVat(newPrice.CountryVatRate);


        // The percentage becomes a multiplier. For example, 15 gives 1.0 - 0.15 = 0.85, so a net
        // price of 200 becomes 170.
        newPrice.Multiply(1.0 - (double)ceActionDiscount.Value * 0.01);


        this.lblShowDiscountPrice.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(StringId.ShowActionPrice),
                                                       newPrice.Currency.FormatPrice(newPrice.Value),
                                                       newPrice.Currency.FormatPrice(newPrice.ValueWithVat)
                                                      );

        // ceFinallyValue is set inside lockEvents/unlockEvents, with the unlock in finally so an
        // exception cannot leave events locked. Its handler checks eventsDisabled before
        // recalculating the discount.
        lockEvents();
        try
        {
          this.ceFinallyValue.Value = newPrice.Value;
          CheckAmountPrices(false);
        }
        finally
        {
          unlockEvents();
        }
      }
      catch (System.Exception ex)
      {
        ProtocolSender.Instance.LogException(ex,infrastructure);
      }
    }
    
    private void tsbBindCopyItem_Click(object sender, EventArgs e)
    {
      try
      {
        // This transaction is committed inside BindItems, or rolled back when the new product is
        // not saved or an error occurs.
        infrastructure.BusinessCore.DBEngineMod.BeginTransaction();

        // A product that has only been inserted must be saved before other products can reference
        // it. The user may save it here (Yes), be told to fill in data (No), or cancel; every
        // answer except Yes rolls back the transaction opened above.
        if (actualItem.GetTotalSaveState() == EnumSaveState.INSERTED)
        {
          DialogResult newProductRes =
            StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.SavingErrorCaption),
                                    infrastructure.LanguageManager.GetString(StringId.NewProductMustBeSaved),
                                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

          switch (newProductRes)
          {
            case DialogResult.Abort:
              break;
            case DialogResult.Cancel:
              break;
            case DialogResult.No:
              StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.SavingErrorCaption),
                                      infrastructure.LanguageManager.GetString(StringId.ProductNameMustBe)+"<br><br>"+
                                      infrastructure.LanguageManager.GetString(StringId.ReturnProductDataAndSave), MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
              break;
            case DialogResult.Yes:
              // If validation fails, the transaction is rolled back here. The switch on
              // newProductRes does not roll back again because the answer was Yes.
              if(CheckNameAndCatalogueNumber())
              {
                actualItem.Save(true);
                BindItems();
              }
              else
              {
                infrastructure.BusinessCore.DBEngineMod.RollbackTransaction();
              }
              break;
            default:
              break;
          }
          if (newProductRes != DialogResult.Yes)
          {
            infrastructure.BusinessCore.DBEngineMod.RollbackTransaction();
          }
        }
        else
        {
          BindItems();
        }
      }
      catch (ESQLError esqq)
      {
        infrastructure.BusinessCore.DBEngineMod.RollbackTransaction();
        // A duplicate catalogue number is recognised by its message text, either on the error
        // itself or on its inner exception, and is shown to the user. Other SQL errors are only
        // logged.
        if (esqq.Message == "DUPLICATECATALOGUENUMBER" || (esqq.InnerException != null && esqq.InnerException.Message == "DUPLICATECATALOGUENUMBER"))
        {
          StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.SavingErrorCaption),
                                  infrastructure.LanguageManager.GetString(StringId.CatalogueNumberExist),
                                  MessageBoxButtons.OK,
                                  MessageBoxIcon.Error);
        }
        else
        {
          ProtocolSender.Instance.LogException(esqq, this.infrastructure,"Nebylo zachyceno jako DUPLICATECATALOGUENUMBER.");
        }
      }
      catch (EPrimaryObjectsNotSaved epons)
      {
        ProtocolSender.Instance.LogException(epons, this.infrastructure);
      }
      catch (Exception ex)
      {
        infrastructure.BusinessCore.DBEngineMod.RollbackTransaction();
        ProtocolSender.Instance.LogException(ex, this.infrastructure);
        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.SavingErrorCaption), ex.Message, MessageBoxButtons.OK,MessageBoxIcon.Error);
      }
    }
    
    /// <summary>
    /// Returns true only when both the catalogue number and the product name contain non-whitespace
    /// text. Otherwise it shows a warning, switches to the info tab, focuses the first missing
    /// field and returns false. Any exception is logged and also returns false, so callers do not
    /// save.
    /// </summary>
    private bool CheckNameAndCatalogueNumber()
    {
      try
      {
        // Both fields empty is checked first so the user gets one combined message naming both
        // fields. In that case focus goes to the product name.
        if (string.IsNullOrEmpty(leCatalogueNumber.Text.Trim()) && string.IsNullOrEmpty(leProductName.Text.Trim()))
        {
          StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.Warning),
                                  infrastructure.LanguageManager.GetString(StringId.CatalogueNameMustBe) + "<br><br>" +
                                  string.Format(infrastructure.LanguageManager.GetString(StringId.ProductProductNameMustBe), InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageName)+"<br><br>" +
                                  infrastructure.LanguageManager.GetString(StringId.ReturnProductDataAndSave),
                                  MessageBoxButtons.OK, MessageBoxIcon.Warning);

          tcMain.SelectTab("tpInfo");
          leProductName.Focus();
          return false;
        }

        if (string.IsNullOrEmpty(leCatalogueNumber.Text.Trim()))
        {
          StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.Warning),
                                  infrastructure.LanguageManager.GetString(StringId.CatalogueNameMustBe) + "<br><br>" +
                                  infrastructure.LanguageManager.GetString(StringId.ReturnProductDataAndSave), MessageBoxButtons.OK, MessageBoxIcon.Warning);

          tcMain.SelectTab("tpInfo");
          leCatalogueNumber.Focus();
          return false;
        }

        if (string.IsNullOrEmpty(leProductName.Text.Trim()))
        {
          StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.Warning),
                                  string.Format(infrastructure.LanguageManager.GetString(StringId.ProductProductNameMustBe), InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageName) + "<br><br>" +
                                  infrastructure.LanguageManager.GetString(StringId.ReturnProductDataAndSave), MessageBoxButtons.OK, MessageBoxIcon.Warning);

          tcMain.SelectTab("tpInfo");
          leProductName.Focus();
          return false;
        }
        return true;
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex,infrastructure);
        return false;
      }
    }

    /// <summary>
    /// Adds the current product as a coupled product to each relation selected in dgRelations and
    /// saves each of those products. It then commits a transaction it did not open, so a caller
    /// must already have called BeginTransaction.
    /// </summary>
    private void BindItems()
    {
      BasicCollection coupledProductColl = ((BasicCollection)dgRelations.Tag);
      if (dgRelations.SelectedRows.Count > 0)
      {
        WaitFormHelper wait = new WaitFormHelper(Infrastructure, false);
        wait.SetInfoLabel(Infrastructure.LanguageManager.GetString(StringId.BindingItems));
        wait.SetProgressBarMaxValue(dgRelations.SelectedRows.Count);
        wait.Show();

        for (int i = 0; i < dgRelations.SelectedRows.Count; i++)
        {
          // Grid row indexes are mapped to collection indexes through the List<int> kept in the
          // collection's Tag. The grid's row order can therefore differ from the collection's
          // order.
          CoupledProduct relationEdit = (CoupledProduct)coupledProductColl[(coupledProductColl.Tag as List<int>)[dgRelations.SelectedRows[i].Index]];

          relationEdit.BandedProduct.AddNewCoupledProduct(ActualItemObject, getCurrentSignificance());
          relationEdit.BandedProduct.Save();

          // The progress value is the zero-based loop index, so it reaches Count - 1 on the last
          // row.
          wait.SetProgressBarValue(i);
        }

        wait.Hide();
        wait.Dispose();
      }


      // The commit happens even when no rows were selected.
      infrastructure.BusinessCore.DBEngineMod.CommitTransaction();

      StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.Message),
                      infrastructure.LanguageManager.GetString(StringId.ItemsBinded), MessageBoxButtons.OK,
                      MessageBoxIcon.Information);
    }

    /// <summary>
    /// Uses the same save-first prompt as tsbBindCopyItem_Click but opens no transaction here.
    /// BindAllItems begins and ends its own, so nothing needs to be rolled back on No or Cancel.
    /// </summary>
    private void tsbBindCopyTable_Click(object sender, EventArgs e)
    {
      try
      {
        if (actualItem.GetTotalSaveState() == EnumSaveState.INSERTED)
        {
          DialogResult newProductRes =
            StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.SavingErrorCaption),
                                    infrastructure.LanguageManager.GetString(StringId.NewProductMustBeSaved),
                                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

          switch (newProductRes)
          {
            case DialogResult.Abort:
              break;
            case DialogResult.Cancel:
              break;
            case DialogResult.No:
              StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.SavingErrorCaption),
                                      infrastructure.LanguageManager.GetString(StringId.ProductNameMustBe)+"<br><br>"+
                                      infrastructure.LanguageManager.GetString(StringId.ReturnProductDataAndSave), MessageBoxButtons.OK,MessageBoxIcon.Information);
              break;
            case DialogResult.Yes:
              if(CheckNameAndCatalogueNumber())
              {
                actualItem.Save(true);
                BindAllItems();
              }
              break;
            default:
              break;
          }
        }
        else
        {
          BindAllItems();
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex,infrastructure);
      }
    }

    /// <summary>
    /// Links every product in the relation collection to the current product and to every other
    /// product in the collection, in one transaction. For entries A, B and C, A gets the current
    /// product plus B and C, B gets the current product plus A and C, and so on.
    /// </summary>
    private void BindAllItems()
    {
      BasicCollection coupledProductColl = ((BasicCollection) dgRelations.Tag);

      WaitFormHelper wait = new WaitFormHelper(Infrastructure, false);
      wait.SetInfoLabel(Infrastructure.LanguageManager.GetString(StringId.BindingItems));
      wait.SetProgressBarMaxValue(dgRelations.Rows.Count);
      wait.Show();

      // All saves in the loop share this transaction, so a failure on any product rolls back the
      // products already saved.
      infrastructure.BusinessCore.DBEngineMod.BeginTransaction();

      try
      {
        for (int i = 0; i < coupledProductColl.Count; i++)
        {
          CoupledProduct coupledProduct = coupledProductColl[i] as CoupledProduct;

          coupledProduct.BandedProduct.AddNewCoupledProduct(ActualItemObject, getCurrentSignificance());

          for (int j = 0; j < coupledProductColl.Count; j++)
          {
            if (i != j)
              coupledProduct.BandedProduct.AddNewCoupledProduct(
                (coupledProductColl[j] as CoupledProduct).BandedProduct, getCurrentSignificance());
          }
          coupledProduct.BandedProduct.Save();

          wait.SetProgressBarValue(i);
        }

        wait.Hide();
        wait.Dispose();

        infrastructure.BusinessCore.DBEngineMod.CommitTransaction();

        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.Message),
                                infrastructure.LanguageManager.GetString(StringId.ItemsBinded), MessageBoxButtons.OK);
      }
      catch (Exception ex)
      {
        if (wait != null) wait.Dispose();

        infrastructure.BusinessCore.DBEngineMod.RollbackTransaction();
        // When the edited item is a Product, its IDProduct is added to the log entry to identify
        // which product's binding failed.
        if (actualItem != null && actualItem is Product)
        {
          string produkt = string.Empty;

          Product p = actualItem as Product;
          produkt = "product.IDProduct: " + p.IDProduct; 
          ProtocolSender.Instance.LogException(ex, this.infrastructure,produkt);
        }
        else
          ProtocolSender.Instance.LogException(ex, this.infrastructure);
        StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(StringId.Message), ex.Message,
                                MessageBoxButtons.OK,MessageBoxIcon.Error);
      }
      finally
      {
        if (wait != null) wait.Dispose();
      }
    }

    /// <summary>
    /// Used for required text fields: a blank or whitespace-only value turns the edit light salmon,
    /// and any other value turns it white. The event is then passed to TextBoxTextChanged for the
    /// usual text handling.
    /// </summary>
    private void RequiredTextChanged(object sender, System.EventArgs e)
    {
      try
      {
        if (sender is AVLabeledEdit)
        {
          AVLabeledEdit labEdit = sender as AVLabeledEdit;
          if (string.IsNullOrEmpty(labEdit.Text.Trim()))
          {
            labEdit.BackColor = Color.LightSalmon;
          }
          else
          {
            labEdit.BackColor = Color.White;
          }
        }
        TextBoxTextChanged(sender, e);
      }
      catch (System.Exception ex)
      {
        ProtocolSender.Instance.LogException(ex,infrastructure);
      }
    }

    /// <summary>
    /// Recomputes the final price and discount percentage from an absolute discount amount. The net
    /// price is used when it is set, otherwise it is derived from the gross price and VatRateValue.
    /// If neither price is set, all three discount fields are zeroed.
    /// </summary>
    private void ceDiscountValue_OnValueChanged(object sender, System.EventArgs e)
    {
      try
      {
        if (!eventsDisabled)
        {
          lockEvents();
          try
          {
            double actualPriceValue = 0.0;

            if (this.ActualItemObject.EndPriceValue == int.MinValue && this.ActualItemObject.EndPriceValueWithVat == int.MinValue)
            {
              this.actionDiscount.Value = 0.0;
              this.ceDiscountValue.Value = 0.0;
              this.ceFinallyValue.Value = 0.0;
            }
            else
            {
              if (this.ActualItemObject.EndPriceValue != int.MinValue)
                actualPriceValue = this.ActualItemObject.EndPriceValue;
              else
                actualPriceValue = this.ActualItemObject.EndPriceValueWithVat / (100.0 + this.ActualItemObject.VatRateValue) * 100.0;
            }


            // The discount is capped at the price so the final price never goes below zero. With
            // price 200, a discount of 50 gives final 150 and 25 percent, while a discount of 250
            // becomes 200, final 0 and 100 percent.
            double actualDiscountValue = Math.Min(this.ceDiscountValue.Value, actualPriceValue);

            this.ceFinallyValue.Value = actualPriceValue - actualDiscountValue;

            // The zero check avoids dividing by zero when no price is set.
            this.ceActionDiscount.Value = actualPriceValue == 0.0 ? 0.0 : actualDiscountValue / actualPriceValue * 100.00;

            this.actionDiscount.Value = this.ceActionDiscount.Value;


            //prepocitani cen
            ShowDiscountPrice();
          }
          finally
          {
            unlockEvents();
          }
          DataChanged();
        }
      }
      catch (System.Exception ex)
      {
        ProtocolSender.Instance.LogException(ex,infrastructure);
      }
    }

    /// <summary>
    /// Returns the action price, net or gross as requested, or null when neither end price is set.
    /// The missing side is derived through VatRateValue. When ActionDiscountValue is unset, the
    /// undiscounted price is returned.
    /// </summary>
    private double? getFinalPrice(bool withVat)
    {
      double actualPriceValue = 0.0;

      if (this.ActualItemObject.EndPriceValue == int.MinValue && this.ActualItemObject.EndPriceValueWithVat == int.MinValue)
      {
        return null;
      }

      if (withVat)
      {
        if (this.ActualItemObject.EndPriceValueWithVat != int.MinValue)
                actualPriceValue = this.ActualItemObject.EndPriceValueWithVat;
              else
                actualPriceValue = this.ActualItemObject.EndPriceValue * (100.0 + this.ActualItemObject.VatRateValue) / 100.0;
      }
      else
      {
        if (this.ActualItemObject.EndPriceValue != int.MinValue)
          actualPriceValue = this.ActualItemObject.EndPriceValue;
        else
          actualPriceValue = this.ActualItemObject.EndPriceValueWithVat / (100.0 + this.ActualItemObject.VatRateValue) * 100.0;
      
      }

      double actualDiscountValue;

      if (this.ActualItemObject.ActionDiscountValue == int.MinValue)
      {
        actualDiscountValue = actualPriceValue;
      }
      else
      {
        // The discount is a percentage: gross 242 with ActionDiscountValue 10 returns 242 * 90 /
        // 100 = 217.8.
        return  actualPriceValue * (100 - this.ActualItemObject.ActionDiscountValue) / 100;

      }


      return actualDiscountValue;
    }

    /// <summary>
    /// Works backwards from a typed final price to the discount percentage and absolute discount
    /// amount, using the same net price as ceDiscountValue_OnValueChanged. Both computed fields are
    /// set while events are locked.
    /// </summary>
    private void ceFinallyValue_OnValueChanged(object sender, System.EventArgs e)
    {
      try
      {
        if (!eventsDisabled)
        {
          double actualPriceValue = 0.0;

          lockEvents();
          try
          {
            if (this.ActualItemObject.EndPriceValue == int.MinValue &&
                this.ActualItemObject.EndPriceValueWithVat == int.MinValue)
            {
              this.actionDiscount.Value = 0.0;
              this.ceDiscountValue.Value = 0.0;
              this.ceFinallyValue.Value = 0.0;
            }
            else
            {
              if (this.ActualItemObject.EndPriceValue != int.MinValue)
                actualPriceValue = this.ActualItemObject.EndPriceValue;
              else
                actualPriceValue = this.ActualItemObject.EndPriceValueWithVat/
                                   (100.0 + this.ActualItemObject.VatRateValue)*100.0;
            }


            double newActionDiscount = 0.0;

            // If the final price is at or below the price, the result is the percentage removed:
            // 150 of 200 gives 25. If it is above, the result is the final price as a percentage
            // of the price, so 250 of 200 gives 125.
            if (actualPriceValue != 0.0)
                newActionDiscount = this.ceFinallyValue.Value > actualPriceValue
                                ? this.ceFinallyValue.Value/actualPriceValue*100.0
                                : (actualPriceValue - this.ceFinallyValue.Value)/actualPriceValue*100.0;

            // Results over 100 become negative discounts, so 125 becomes -25 and the discount
            // amount -50. actionDiscount is additionally capped at 100, but ceDiscountValue is
            // computed from the uncapped value.
            newActionDiscount = newActionDiscount > 100 ? (newActionDiscount - 100)*(-1.0) : newActionDiscount;
            this.actionDiscount.Value = Math.Min(newActionDiscount, 100.0);
            this.ceDiscountValue.Value = actualPriceValue*(newActionDiscount/100.0);


            ShowProductActionDiscount();

            ShowDiscountPrice();
          }
          finally
          {
            unlockEvents();
          }
          DataChanged();
        }
      }
      catch (System.Exception ex)
      {
        ProtocolSender.Instance.LogException(ex,infrastructure);
      }
    }

    /// <summary>
    /// Keyboard shortcuts for the keyword list: Delete removes, Ctrl+U updates, and the
    /// numeric-keypad Add key adds. Each key is checked independently, and each calls the matching
    /// button handler directly.
    /// </summary>
    private void lbKeyWords_KeyUp(object sender, KeyEventArgs e)
    {
      try
      {
        if (e.KeyCode == Keys.Delete)
        {
          btnDeleteKeyWord_Click(sender, new EventArgs());
        }

        if (e.Control && e.KeyCode == Keys.U)
        {
          btnUpdateKeyWord_Click(sender, new EventArgs());
        }

        if (e.KeyCode == Keys.Add)
        {
          btnAddKeyWord_Click(sender, new EventArgs());
        }
      }
      catch (System.Exception ex)
      {
        ProtocolSender.Instance.LogException(ex,infrastructure);
      }
    }

    private void btnRefresh_Click(object sender, EventArgs e)
    {
      try
      {
        // Parameters are reloaded from their source before being redrawn, so the grid shows stored
        // values rather than the cached ones.
        ActualItemObject.ProductParameters.Refresh();
        ShowProductParameters();
      }
      catch (System.Exception ex)
      {
        ProtocolSender.Instance.LogException(ex,infrastructure);
      }
    }

    private void ProductsCodebookEdit_MouseHover(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Colours the EAN field as the user types and marks the edit dirty on every change. The value
    /// itself is copied to the product only in avleEAN_Leave. Empty text is white. Any other text
    /// is light salmon unless it is exactly 13 characters, parses as a long, and its last digit
    /// matches the check value computed from the first 12.
    /// </summary>
    private void avleEAN_TextChanged(object sender, EventArgs e)
    {
      try
      {
        if (!string.IsNullOrEmpty(this.avleEAN.Text))
        {
          this.avleEAN.BackColor = Color.LightSalmon;

          if (this.avleEAN.Text.Length == 13)
          {
            long result = 0;

            if (long.TryParse(this.avleEAN.Text, out result))
            {
              int liche = 0;
              int sude = 0;
              int number;
              // Only the first 12 characters are summed. Digits at even indexes (1st, 3rd, ...) go
              // to liche and the others to sude, which is weighted by 3 below.
              for (int i = 0; i < this.avleEAN.Text.Length - 1; i++)
              {
                if (i != this.avleEAN.Text.Length - 1)
                  if (int.TryParse(this.avleEAN.Text[i].ToString(), out number))
                  {
                    if (i % 2 == 0)
                      liche += number;
                    else
                      sude += number;
                  }
              }

              // The outer modulo maps a remainder of zero back to zero instead of TAB_OWNFILES
              // itself. The result is compared as text with the final character.
              int mod = ((TAB_OWNFILES - ((liche + (sude * 3)) % TAB_OWNFILES)) % TAB_OWNFILES);

              if (mod.ToString() == this.avleEAN.Text[this.avleEAN.Text.Length - 1].ToString())
              {
                this.avleEAN.BackColor = Color.LightGreen;
              }
            }
          }
        }
        else
          this.avleEAN.BackColor = Color.White;

        DataChanged();
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void avleEAN_Leave(object sender, EventArgs e)
    {
      try
      {
        // The trimmed text is written back into the field, and the product is updated and marked
        // dirty only when the EAN really changed. Leaving the field without editing therefore does
        // not make the item dirty.
        this.avleEAN.Text = this.avleEAN.Text.Trim();

        if (ActualItemObject.EAN != this.avleEAN.Text)
        {
          ActualItemObject.EAN = this.avleEAN.Text;
          DataChanged();
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void avleISBN_Leave(object sender, EventArgs e)
    {
      try
      {
        // The ISBN field is stored in ProductNo, trimmed and compared the same way as the EAN.
        this.avleISBN.Text = this.avleISBN.Text.Trim();

        if (ActualItemObject.ProductNo != this.avleISBN.Text)
        {
          ActualItemObject.ProductNo = this.avleISBN.Text;
          DataChanged();
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
      }
    }

    private void avleShortProductName_Leave(object sender, EventArgs e)
    {
      try
      {
        // The enhanced name is stored per language. It is written to the product-base language
        // attributes of the language selected in tbLangAttrs, and nothing is stored when that
        // language has no attribute object.
        this.avleEnhancedProductName.Text = this.avleEnhancedProductName.Text.Trim();
        ProductBaseLangAttrs langAtrrs =
          (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());

        if (langAtrrs != null)
        {
          if (langAtrrs.EnhancedName != this.avleEnhancedProductName.Text)
          {
            langAtrrs.EnhancedName = this.avleEnhancedProductName.Text;
            // Unlike the other Leave handlers, the dirty flag here is skipped while events are
            // disabled.
            if (!eventsDisabled) DataChanged();
          }
        }
      }
      catch (Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    private void weEnhancedDescription_CodeChanged(object sender, EventArgs e)
    {
      // Any change to the enhanced description editor's code marks the product as changed, with no
      // comparison against the stored value.
      DataChanged();
    }

    #endregion
  }
}
