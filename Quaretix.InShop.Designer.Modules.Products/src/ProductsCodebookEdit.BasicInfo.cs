/*
 * Editor handlers for a product's basic data: each control event writes its value into
 * ActualItemObject (a Product) and calls DataChanged, which sets dataChanged and notifies
 * masterEditForm unless eventsDisabled is set. Per-language texts (name, descriptions, keywords)
 * live in ProductBase.ProductBaseLangAttrs, and tbLangAttrs picks which language entry the shared
 * controls show. Adding, switching or deleting a language commits or rebuilds those entries,
 * refreshes the tab and repaints through UpdateGUIData. Most handlers wrap their work in try/catch
 * and pass failures to ProtocolSender.Instance.LogException, so a failing handler is logged
 * instead of being thrown to the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.UrlReferences;
namespace Quaretix.InShop.Designer.Modules
{
  public partial class ProductsCodebookEdit : UserControl, IAcceptIntegratedModuleEditor, IMasterEditControl, IChangesListener
  {
    /// <summary>
    /// Pokud jsou ve collection Language jazyka, které nejsou v databázi, jsou smazány
    /// </summary>
    private void DeleteDeletedLanguages()
    {
      // Compares every attribute entry with every language in the database, a nested linear
      // search. The loop runs backwards so that Remove(j) does not shift the entries still to be
      // visited, and it stops at index 1, so the entry at index 0 is kept without being checked.
      LanguageCollection allLangs = infrastructure.BusinessCore.GetLanguages();
      for(int j=ActualItemObject.ProductBase.ProductBaseLangAttrs.Count-1;j>0;j--)
      {
        // Set as soon as a database language with the same IDLanguage is found; if it stays false
        // the entry is removed.
        bool includes=false;
        for(int i=0;i<allLangs.Count;i++)
        {
          if(allLangs[i].IDLanguage==ActualItemObject.ProductBase.ProductBaseLangAttrs[j].IDLanguage)
          {
            includes=true;
            break;
          }
        }
        if(!includes)
          ActualItemObject.ProductBase.ProductBaseLangAttrs.Remove(j);
      }
    }

    #region IAcceptMasterEditor Members

    /// <summary>
    /// Set by DataChanged; nothing in these handlers resets it, apart from
    /// tbLangAttrs_OnLanguageChanged restoring its earlier value.
    /// </summary>
    public bool IsDataChanged
    {
      get
      {
        return dataChanged;
      }
    }

    /// <summary>
    /// Returns the control itself so the hosting editor can place it.
    /// </summary>
    public UserControl ClientUserControl
    {
      get
      {
        return this;
      }
    }

    public EditorModes EditorMode
    {
      get
      {
        return editorMode;
      }
      set
      {
        editorMode = value;
      }
    }

    public IMasterEditForm MasterEditForm
    {
      get
      {
        return masterEditForm;
      }
      set
      {
        masterEditForm = value;
      }
    }

    /// <summary>
    /// Builds an unsaved product for the "new" action: the business core creates it, PrefillValues
    /// fills defaults and AddNewLevel puts it under sourceLevel. When preset delivery is switched
    /// on, its delivery time is also set from the settings, so a preset of 3 gives the new product
    /// DeliveryTime 3.
    /// </summary>
    public BaseBusinessObject CreateNewItem()
    {
      Product newProduct = infrastructure.BusinessCore.CreateNewProduct();
      newProduct.PrefillValues();
      newProduct.AddNewLevel(sourceLevel);
      if(infrastructure.BusinessCore.DeliveryTimeSettings.UsePresetDelivery)
        newProduct.DeliveryTime=infrastructure.BusinessCore.DeliveryTimeSettings.PresetDeliveryTime;
      return newProduct;
    }

    public void FocusDefaultControl()
    {
      leProductName.Focus();
    }

    /// <summary>
    /// Returns false and leaves dataCollection unchanged.
    /// </summary>
    public bool RefreshItemInCollection(int index, SortedCollection dataCollection)
    {
      return false;
    }
    #endregion

    /// <summary>
    /// Switching the language only repaints the shared controls with another language's texts. The
    /// dataChanged value is saved and restored around the refresh so that handlers fired while the
    /// controls are refilled do not leave the local flag set by a plain switch.
    /// </summary>
    private void tbLangAttrs_OnLanguageChanged(object sender, EventArgs e)
    {
      try
      {
        bool dataChangedValue = dataChanged;
        if(ownfields != null) ownfields.UpdateLangAttrs();
        UpdateGUIData();
        dataChanged = dataChangedValue;
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    private void OwnFields_DataChanged(object sender, EventArgs e)
    {
      DataChanged();
    }


    /// <summary>
    /// Marks the product as changed, then gives ownfields the attribute entry of the language now
    /// selected in tbLangAttrs.
    /// </summary>
    private void OwnFields_OnLangAttrsChanged(object sender, EventArgs e)
    {
      try
      {
        DataChanged();
        ProductBaseLangAttrs productBaseLangAttr = (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());
        ownfields.UpdateLanguageAttributeValues(productBaseLangAttr);
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// Before the language picker opens, the current control values (name, the XHTML bodies of both
    /// description editors and the keywords) are written into the selected language's entry. This
    /// keeps edits made in that language when the selection changes, and DataChanged fires only for
    /// values that really differ.
    /// </summary>
    private void tbLangAttrs_OnAddLanguageClicked(object sender, EventArgs e)
    {
      try
      {
        ProductBaseLangAttrs prodBaseLangAttrs = (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());
        if(prodBaseLangAttrs != null)
        {
          if(prodBaseLangAttrs.Name != leProductName.Text)
          {
            prodBaseLangAttrs.Name = leProductName.Text;
            DataChanged();
          }

          string productDescription = getXhtmlBody(weDescription);
          if(prodBaseLangAttrs.Description != productDescription)
          {
            prodBaseLangAttrs.Description = productDescription;
            DataChanged();
          }

          string productEnhDescription = getXhtmlBody(weEnhancedDescription);
          if(prodBaseLangAttrs.EnhancedDescription != productEnhDescription)
          {
            prodBaseLangAttrs.EnhancedDescription = productEnhDescription;
            DataChanged();
          }
          // GetKeywords is called once for the comparison and again for the assignment.
          if(prodBaseLangAttrs.Keywords != GetKeywords())
          {
            prodBaseLangAttrs.Keywords = GetKeywords();
            DataChanged();
          }
        }

        // Opens the languages codebook; only the first selected item is used below.
        List<BaseBusinessObject> selectedItems=
          CodebookHelper.ShowCodebookForSelection(false,new LanguagesCodebook(),infrastructure,invoker);
        // Runs before the empty-selection return, so entries for languages missing from the
        // database are pruned even when the dialog is cancelled.
        DeleteDeletedLanguages();
        if(selectedItems.Count==0) return;

        // If the product already has an entry for the chosen language, the tab just switches to
        // it. Otherwise an entry is created, the tab's language list is rebuilt from the
        // collection, and the new language is selected.
        if(tbLangAttrs.LanguageExists(((Language)selectedItems[0]).IDLanguage))
        {
          tbLangAttrs.SelectLanguage(((Language)selectedItems[0]).IDLanguage);
          UpdateGUIData();
          leProductName.Focus();
        }
        else
        {
          ActualItemObject.AddNewProductAttrs((Language)selectedItems[0]);
          tbLangAttrs.RefreshLanguages(ActualItemObject.ProductBase.ProductBaseLangAttrs);
          tbLangAttrs.SelectLanguage(((Language)selectedItems[0]).IDLanguage);
          UpdateGUIData();
          leProductName.Focus();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// Same steps as the "new language" branch of the add handler, but does nothing when no product
    /// is loaded.
    /// </summary>
    private void AddLangAttrs(Language lang)
    {
      if(ActualItemObject != null)
      {
        ActualItemObject.AddNewProductAttrs(lang);
        tbLangAttrs.RefreshLanguages(ActualItemObject.ProductBase.ProductBaseLangAttrs);
        tbLangAttrs.SelectLanguage(lang.IDLanguage);
        UpdateGUIData();
        leProductName.Focus();
      }
    }

    /// <summary>
    /// Deletes the selected language's entry after a Yes/No confirmation whose message is formatted
    /// with that language's name.
    /// </summary>
    private void tbLangAttrs_OnDeleteLanguageClicked(object sender, EventArgs e)
    {
      try
      {
        if(ActualItemObject != null)
        {
          // -1 from GetSelectedLanguageID means no language is selected, so there is nothing to
          // delete.
          if(tbLangAttrs.GetSelectedLanguageID() == -1) return;

          if (
            StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(186),
                                    String.Format(infrastructure.LanguageManager.GetString(188),
                                                  ((ProductBaseLangAttrs)
                                                   tbLangAttrs.GetLanguageAttribute(
                                                     ActualItemObject.LanguageAttrs,
                                                     tbLangAttrs.GetSelectedLanguageID())).
                                                    Language.Name), MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question, infrastructure.LanguageManager) == DialogResult.Yes)
          {
            // The image helper is built for the selected language; EnsurePrevDescriptionImages
            // runs on it before DeleteLangAttrs removes that language's data.
            HtmlImageHelper imgHelper = new HtmlImageHelper(ActualItemObject, infrastructure,tbLangAttrs.GetSelectedLanguage());
            EnsurePrevDescriptionImages(imgHelper);
            imgHelper.DeleteLangAttrs(tbLangAttrs.GetSelectedLanguageID());

            // Removes by the combo box index, so this relies on the combo listing languages in the
            // same order as ProductBaseLangAttrs.
            int selInd = tbLangAttrs.ComboBoxSelectedIndex;
            ActualItemObject.ProductBase.ProductBaseLangAttrs.RemoveAt(selInd);

            tbLangAttrs.RefreshLanguages(ActualItemObject.ProductBase.ProductBaseLangAttrs);
            // After the removal the list is rebuilt and the first remaining language is selected
            // and shown.
            tbLangAttrs.SelectLanguage(ActualItemObject.ProductBase.ProductBaseLangAttrs[0].IDLanguage);
            UpdateGUIData();
            leProductName.Focus();
          }
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// Supplies the display text for each ProductFlag in the flags list from localized strings.
    /// Sign1 to Sign3 use a custom label from the OWNFIELD section of SQLConfig when the matching
    /// key exists, and fall back to the default label otherwise. A flag with no case here leaves
    /// e.Value as the list produced it.
    /// </summary>
    private void lbFlags_Format(object sender, ListControlConvertEventArgs e)
    {
      try
      {
        switch((ProductFlag)e.ListItem)
        {
          case ProductFlag.Action:
            e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Action);
            break;
          case ProductFlag.Hidden:
            e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Hidden);
            break;
          case ProductFlag.New:
            e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_New);
            break;
          case ProductFlag.NotInStore:
            e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_NotInStore);
            break;
          case ProductFlag.Preparing:
            e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Preparing);
            break;
          case ProductFlag.PriceHidden:
            e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_PriceHidden);
            break;
          case ProductFlag.Sale:
            e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Sale);
            break;
          case ProductFlag.SaleForbidden:
            e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_SaleForbidden);
            break;
          case ProductFlag.Sign1:
            if(infrastructure.SQLConfig.ValueExists("OWNFIELD","nproductsigns_1")) e.Value=infrastructure.SQLConfig.ReadString("OWNFIELD","nproductsigns_1");
            else e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Sign1);
            break;
          case ProductFlag.Sign2:
            if(infrastructure.SQLConfig.ValueExists("OWNFIELD","nproductsigns_2")) e.Value=infrastructure.SQLConfig.ReadString("OWNFIELD","nproductsigns_2");
            else e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Sign2);
            break;
          case ProductFlag.Sign3:
            if(infrastructure.SQLConfig.ValueExists("OWNFIELD","nproductsigns_3")) e.Value=infrastructure.SQLConfig.ReadString("OWNFIELD","nproductsigns_3");
            else e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Sign3);
            break;
          case ProductFlag.Tip:
            e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_Tip);
            break;
          case ProductFlag.FreeShipping:
            e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_FreeShipping);
            break;
          case ProductFlag.FreeShippingForOrder:
            e.Value = infrastructure.LanguageManager.GetString(SystemStringID.lblProducts_Flags_FreeShippingForOrder);
            break;
          case ProductFlag.Forbidden:
            e.Value = infrastructure.LanguageManager.GetString(3897);
            break;
          case ProductFlag.XmlForbidden:
            e.Value = infrastructure.LanguageManager.GetString(3898);
            break;
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// On leaving the field the unit is trimmed and stored, so " kg " becomes "kg". A non-empty
    /// unit not yet in the drop-down is added as a choice, the editors' formats are updated, and
    /// the list is persisted by SaveMeasurementUnits.
    /// </summary>
    private void leMernaJednotka_Leave(object sender, EventArgs e)
    {
      try
      {

        if(ActualItemObject != null && !eventsDisabled)
        {
          leMernaJednotka.Text = leMernaJednotka.Text.Trim();
          ActualItemObject.MeasurementUnit = leMernaJednotka.Text;
          if(ActualItemObject.MeasurementUnit != string.Empty)
            if(leMernaJednotka.Items.IndexOf(ActualItemObject.MeasurementUnit) == -1)
              leMernaJednotka.Items.Add(ActualItemObject.MeasurementUnit);
          DataChanged();
          UpdateMeasureUnit();

          SaveMeasurementUnits();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// Does nothing while eventsDisabled is set or when no master form is attached, so control
    /// updates made while loading never mark the product as edited.
    /// </summary>
    public void DataChanged()
    {
      if(!eventsDisabled)
      {
        if(masterEditForm != null)
        {
          dataChanged = true;
          masterEditForm.DataChanged();
        }
      }
    }

    /// <summary>
    /// A chained assignment gives four numeric editors the format "{0} " plus the unit. With unit
    /// "kg" they show "{0} kg"; an empty or null unit uses localized string 631 instead.
    /// </summary>
    private void UpdateMeasureUnit()
    {
      lePriceAmount.CurrencyFormat =
        leItemsInPackage.CurrencyFormat = leItemsInStore.CurrencyFormat = leUnitAmount.CurrencyFormat =  "{0} " +
                                                                                                     (String.IsNullOrEmpty(
                                                                                                       ActualItemObject.
                                                                                                         MeasurementUnit)
                                                                                                        ? InstanceInfo.Infrastructure.LanguageManager.GetString(631)
                                                                                                        :
                                                                                                          ActualItemObject
                                                                                                            .
                                                                                                            MeasurementUnit);
      leItemsInPackage.CurrencyFormat = lePriceAmount.CurrencyFormat;
      // When only whole packages are sold, the unit-amount editor alone gets a different suffix,
      // localized string 2785.
      if(ActualItemObject.OnlySellWholePackages)
      {
        leUnitAmount.CurrencyFormat = "{0} " + infrastructure.LanguageManager.GetString(2785);
      }
    }

    /// <summary>
    /// int.MinValue is treated as an empty editor and skips the format choice. Otherwise the format
    /// is picked by value: exactly 1 uses string 748, values above 1 and below 5 use 749 (3 or 2.5
    /// give 749), and anything else uses 750 (0 or 5 give 750). The format is updated even while
    /// events are disabled, but the value is stored only when they are enabled.
    /// </summary>
    private void leWarranty_OnValueChanged(object sender, EventArgs e)
    {
      try
      {
        double itemsInStore = ((CurrencyEdit)((LabeledCurrencyEdit)sender)).Value;
        if(itemsInStore != int.MinValue)
        {
          if(itemsInStore == 1)
            ((CurrencyEdit)((LabeledCurrencyEdit)sender)).CurrencyFormat = infrastructure.LanguageManager.GetString(748);
          else
          {
            if(itemsInStore > 1 && itemsInStore < 5)
              ((CurrencyEdit)((LabeledCurrencyEdit)sender)).CurrencyFormat = infrastructure.LanguageManager.GetString(749);
            else
              ((CurrencyEdit)((LabeledCurrencyEdit)sender)).CurrencyFormat = infrastructure.LanguageManager.GetString(750);
          }
        }

        if(ActualItemObject != null && !eventsDisabled)
        {
          ActualItemObject.Guarantee = leWarranty.Value;
          DataChanged();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// Same range rule as the warranty handler, using strings 751, 752 and 753, with the value
    /// stored in DeliveryTime.
    /// </summary>
    private void leDeliveryTime_OnValueChanged(object sender, EventArgs e)
    {
      try
      {
        double itemsInStore = ((CurrencyEdit)((LabeledCurrencyEdit)sender)).Value;
        if(itemsInStore != int.MinValue)
        {
          if(itemsInStore == 1)
            ((CurrencyEdit)((LabeledCurrencyEdit)sender)).CurrencyFormat = infrastructure.LanguageManager.GetString(751);
          else
          {
            if(itemsInStore > 1 && itemsInStore < 5)
              ((CurrencyEdit)((LabeledCurrencyEdit)sender)).CurrencyFormat = infrastructure.LanguageManager.GetString(752);
            else
              ((CurrencyEdit)((LabeledCurrencyEdit)sender)).CurrencyFormat = infrastructure.LanguageManager.GetString(753);
          }
        }

        if(ActualItemObject != null && !eventsDisabled)
        {
          ActualItemObject.DeliveryTime = leDeliveryTime.Value;
          DataChanged();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// Keeps the parameters panel at half the client area's width; integer division makes a width
    /// of 801 give 400.
    /// </summary>
    private void pnl1ClientArea_Resize(object sender, EventArgs e)
    {
      try
      {
        pnlParamsContainer.Width = pnl1ClientArea.Width/2;
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// Like the other value handlers below: the value is copied only when a product is loaded and
    /// events are enabled, and every copy marks the product as changed.
    /// </summary>
    private void leUnitAmount_OnValueChanged(object sender, EventArgs e)
    {
      try
      {
        if(ActualItemObject != null && !eventsDisabled)
        {
          ActualItemObject.PieceAmount = leUnitAmount.Value;
          DataChanged();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    private void lePriceAmount_OnValueChanged(object sender, EventArgs e)
    {
      try
      {
        if(ActualItemObject != null && !eventsDisabled)
        {
          ActualItemObject.AmountUnit = lePriceAmount.Value;
          DataChanged();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// The selected index is cast straight to EnumProductType, so the combo items must follow the
    /// enum's order. If CheckAssembliesForProductTypeAssembly rejects the type, the combo is put
    /// back to the stored type and the product stays unchanged.
    /// </summary>
    private void cbType_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        if(ActualItemObject != null && !eventsDisabled)
        {
          if(CheckAssembliesForProductTypeAssembly((EnumProductType)cbType.SelectedIndex))
          {
            ActualItemObject.Type = (short)cbType.SelectedIndex;
            DataChanged();
          }
          else
          {
            cbType.SelectedIndex = (int)ActualItemObject.Type;
          }
          // The Components tab is removed for main grouping and standard products and added back
          // for the other types; IndexOf checks keep it from being removed twice or added twice.
          if(ActualItemObject.Type == (int)EnumProductType.MAINGROUPINGPRODUCT || ActualItemObject.Type == (int)EnumProductType.STANDARTPRODUCT)
          {
            if(tcMain.TabPages.IndexOf(tpComponents) >= 0)
              tcMain.TabPages.Remove(tpComponents);
          }
          else
          {
            if(tcMain.TabPages.IndexOf(tpComponents) == -1)
              tcMain.TabPages.Add(tpComponents);
          }
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// The index is stored as the kind, so the combo items must follow the kind numbering.
    /// </summary>
    private void cbKind_SelectedIndexChanged(object sender, EventArgs e)
    {
      try
      {
        if(ActualItemObject != null && !eventsDisabled)
        {
          ActualItemObject.Kind = (short)cbKind.SelectedIndex;
          DataChanged();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    private void dtAddedOn_ValueChanged(object sender, EventArgs e)
    {
      try
      {
        if(ActualItemObject != null && !eventsDisabled)
        {
          ActualItemObject.AddedOn = dtAddedOn.Value;
          DataChanged();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    private void leItemsInStore_OnValueChanged(object sender, EventArgs e)
    {
      try
      {
        if(ActualItemObject != null && !eventsDisabled)
        {
          ActualItemObject.AmountInStore = leItemsInStore.Value;
          DataChanged();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    private void leMass_OnValueChanged(object sender, EventArgs e)
    {
      try
      {
        if(ActualItemObject != null && !eventsDisabled)
        {
          ActualItemObject.Weight = leMass.Value;
          DataChanged();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    private void lePackageMass_OnValueChanged(object sender, EventArgs e)
    {
      try
      {
        if(ActualItemObject != null && !eventsDisabled)
        {
          ActualItemObject.PackingWeight = lePackageMass.Value;
          DataChanged();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    private void leItemsInPackage_OnValueChanged(object sender, EventArgs e)
    {
      if(ActualItemObject != null && !eventsDisabled)
      {
        ActualItemObject.PiecesInPackage = leItemsInPackage.Value;
        DataChanged();
      }
    }

    private void cbOnePackage_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if(ActualItemObject != null && !eventsDisabled)
        {
          ActualItemObject.AlwaysSeparatePack = cbOnePackage.Checked;
          DataChanged();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// Switching whole-package selling converts the unit amount between pieces and packages,
    /// rounding up. With 12 pieces per package, 30 becomes ceiling(30/12) = 3 when the box is
    /// checked, and 3 becomes 36 when it is unchecked. The conversion runs only when both the
    /// pieces per package and the piece amount are positive.
    /// </summary>
    private void cbWholePackage_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if(ActualItemObject != null && !eventsDisabled)
        {
          ActualItemObject.OnlySellWholePackages = cbWholePackage.Checked;
          UpdateMeasureUnit();

          #region // korekce počtu řádků
          if(ActualItemObject.PiecesInPackage > 0 && ActualItemObject.PieceAmount > 0)
          {
            if(ActualItemObject.OnlySellWholePackages)
            {
              if(ActualItemObject.PiecesInPackage > 0)
                leUnitAmount.Value = Math.Ceiling(leUnitAmount.Value/ActualItemObject.PiecesInPackage);
            }
            else
            {
              if(ActualItemObject.PiecesInPackage > 0)
                leUnitAmount.Value = Math.Ceiling(leUnitAmount.Value*ActualItemObject.PiecesInPackage);
            }
          }
          #endregion

          DataChanged();
        }
        // Runs outside the event guard, so it also applies while loading: the items-in-package
        // editor is tinted when whole-package selling is on but the editor is empty.
        leItemsInPackage.BackColor = cbWholePackage.Checked && string.IsNullOrEmpty(leItemsInPackage.Text)
                                       ? Color.LightSalmon
                                       : Color.White;
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    private void cbAllInOnePack_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        if(!eventsDisabled)
        {
          ActualItemObject.AllInOnePack = cbAllInOnePack.Checked;
          DataChanged();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// Unlike the other handlers there is no eventsDisabled or null check here, so the property is
    /// written even while loading; DataChanged itself still does nothing while events are disabled.
    /// </summary>
    private void cbSupportPartialPacking_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        ActualItemObject.SupportPartialPacking = cbSupportPartialPacking.Checked;
        DataChanged();
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// ItemCheck is raised before the list applies the new state, so e.NewValue is read instead of
    /// the list's current check state.
    /// </summary>
    private void lbFlags_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      try
      {
        switch((ProductFlag)lbFlags.Items[e.Index])
        {
          case ProductFlag.Action:
            ActualItemObject.Action = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
          case ProductFlag.Hidden:
            ActualItemObject.Hidden = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
          case ProductFlag.New:
            ActualItemObject.New = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
          case ProductFlag.NotInStore:
            ActualItemObject.NotInStore = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
          case ProductFlag.Preparing:
            ActualItemObject.Preparing = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
          case ProductFlag.PriceHidden:
            ActualItemObject.PriceHidden = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
          case ProductFlag.Sale:
            ActualItemObject.Sale = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
          case ProductFlag.SaleForbidden:
            ActualItemObject.SaleForbidden = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
          case ProductFlag.Sign1:
            ActualItemObject.Sign1 = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
          case ProductFlag.Sign2:
            ActualItemObject.Sign2 = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
          case ProductFlag.Sign3:
            ActualItemObject.Sign3 = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
          case ProductFlag.Tip:
            ActualItemObject.Tip = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
          case ProductFlag.FreeShipping:
            ActualItemObject.FreeShipping = e.NewValue == CheckState.Checked;
            if(!ActualItemObject.FreeShipping)
              SetFlagInList(ProductFlag.FreeShippingForOrder,false);
            DataChanged();
            break;
          case ProductFlag.FreeShippingForOrder:
            ActualItemObject.FreeShippingForOrder = e.NewValue == CheckState.Checked;
            if(ActualItemObject.FreeShippingForOrder)
              SetFlagInList(ProductFlag.FreeShipping,true);
            DataChanged();
            break;
          case ProductFlag.Forbidden:
            ActualItemObject.Forbidden = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
          case ProductFlag.XmlForbidden:
            ActualItemObject.XMLForbidden = e.NewValue == CheckState.Checked;
            DataChanged();
            break;
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }


    /// <summary>
    /// Trims the name and writes it to the selected language's entry. If the product has no entry
    /// for that language yet, one is first created for the active language and the lookup is
    /// repeated after the tab is refreshed.
    /// </summary>
    private void leProductName_Leave(object sender, EventArgs e)
    {
      try
      {
        leProductName.Text = leProductName.Text.Trim();
        ProductBaseLangAttrs prodBaseLangAttrs = (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());
        if(prodBaseLangAttrs == null && ActualItemObject != null)
        {
          ActualItemObject.AddNewProductAttrs(InstanceInfo.Infrastructure.ActiveLanguage);
          tbLangAttrs.RefreshLanguages(ActualItemObject.ProductBase.ProductBaseLangAttrs);
          prodBaseLangAttrs = (ProductBaseLangAttrs)tbLangAttrs.GetLanguageAttribute(ActualItemObject.ProductBase.ProductBaseLangAttrs, tbLangAttrs.GetSelectedLanguageID());
        }
        if(prodBaseLangAttrs != null)
        {
          if(prodBaseLangAttrs.Name != leProductName.Text)
          {
            prodBaseLangAttrs.Name = leProductName.Text;
            // The product-level Name follows the edit only when it is already non-null.
            if(ActualItemObject.Name!=null)
              ActualItemObject.Name = leProductName.Text;
            DataChanged();
          }
        }
        else if(ActualItemObject.Name!=null)
        {
          ActualItemObject.Name = leProductName.Text;
          DataChanged();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }

    /// <summary>
    /// The catalogue number is trimmed, and DataChanged fires only when the value really differs,
    /// so tabbing through the field does not mark the product as edited.
    /// </summary>
    private void leCatalogueNumber_Leave(object sender, EventArgs e)
    {
      try
      {
        leCatalogueNumber.Text = leCatalogueNumber.Text.Trim();
        if(ActualItemObject.CatalogueNumber != leCatalogueNumber.Text)
        {
          ActualItemObject.CatalogueNumber = leCatalogueNumber.Text;
          DataChanged();
        }
      }
      catch(Exception ex)
      {
        ProtocolSender.Instance.LogException(ex, infrastructure);
      }
    }
  }
}
