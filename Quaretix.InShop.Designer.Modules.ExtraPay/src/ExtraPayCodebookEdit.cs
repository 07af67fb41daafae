/*
 * Edits one Discount item through a description box, a pair of absolute/percent radio buttons and
 * three currency fields. UpdateGUIData copies the item into the controls with its values
 * sign-flipped, and UpdateObject validates the controls, writes them back with the sign flipped
 * again and saves the item. Every edit event goes through DataChanged, which marks the control
 * dirty and notifies the master edit form, except while disableEvents is set during loading. The
 * host must set MasterEditForm, Infrastructure and ActualItem before IndexChanged loads data.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
  public partial class ExtraPayCodeBookEdit : UserControl, IMasterEditControl
  {
    /// <summary>
    /// Marks an empty currency field; it matches the Value the designer gives each
    /// LabeledCurrencyEdit, and it is passed through unnegated so an empty field stays empty in
    /// both directions.
    /// </summary>
    private const double NullCurrencyValue = -2147483648d;

    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Cleared after each load in IndexChanged and after a successful save, and set only when
    /// DataChanged runs with a master form attached.
    /// </summary>
    bool dataChanged = false;
    /// <summary>
    /// Needed because filling the controls in code raises the same TextChanged/CheckedChanged
    /// events as user edits.
    /// </summary>
    bool disableEvents = false; //pokud je nastaveno na true, neprovadi se DataChanged 

    public ExtraPayCodeBookEdit()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Uses an as-cast, so if ActualItem is not a Discount this returns null and UpdateGUIData or
    /// UpdateObject would throw on access.
    /// </summary>
    public Discount ActualDiscountItem
    {
      get { return actualItem as Discount; }
      set { actualItem = value; }
    }

    /// <summary>
    /// Replaces the Czech captions set in the designer with language-manager strings, looked up by
    /// numeric ID.
    /// </summary>
    public void UpdateGUI()
    {
      leDescription.LabelText     = InstanceInfo.Infrastructure.LanguageManager.GetString(2467);
      rbAbsolute.Text             = InstanceInfo.Infrastructure.LanguageManager.GetString(2475);
      rbProcent.Text              = InstanceInfo.Infrastructure.LanguageManager.GetString(2473);
      ceProcentValue.LabelText    = InstanceInfo.Infrastructure.LanguageManager.GetString(2474);
      ceWithoutVat.LabelText      = InstanceInfo.Infrastructure.LanguageManager.GetString(2476);
      ceWithVat.LabelText         = InstanceInfo.Infrastructure.LanguageManager.GetString(2477);
      groupBox1.Text              = InstanceInfo.Infrastructure.LanguageManager.GetString(2478);
    }

    /// <summary>
    /// Does nothing while loading or before a master form is assigned; otherwise it flags the
    /// control dirty and forwards the notification.
    /// </summary>
    public void DataChanged()
    {
      if (!disableEvents)
      {
        if (masterEditForm != null)
        {
          dataChanged = true;
          masterEditForm.DataChanged();
        }
      }
    }

    public string CurrentWindowText
    {
      get
      {
        // Add mode gets one caption and every other mode gets the other; this reads the
        // infrastructure field, so Infrastructure must already be set.
        return (editorMode == EditorModes.Add) ? 
          infrastructure.LanguageManager.GetString(2461) :
          infrastructure.LanguageManager.GetString(2462);
      }
    }

    /**
    * Provede kontrolu dat pred jejich ulozenim.
    * 
    * @return Pokud jsou data OK, vraci true, v opacnem pripade vraci false.
    */
    private bool CheckData()
    {
      // Passes when the selected mode has a value that is neither zero nor empty; in absolute mode
      // either field is enough, e.g. without-VAT empty and with-VAT 50 gives true, while percent
      // mode with 0 gives false.
      return (rbProcent.Checked && (ceProcentValue.Value != 0) && (ceProcentValue.Value != NullCurrencyValue))
                 || (rbAbsolute.Checked && (ceWithoutVat.Value != 0) && (ceWithoutVat.Value != NullCurrencyValue)) 
                 || (rbAbsolute.Checked && (ceWithVat.Value != 0) && (ceWithVat.Value != NullCurrencyValue));
    }

    public void MasterFormClosing()
    {
    }

    void IMasterEditControl.BeforeMasterFormClosing()
    {
    }

    #region IMasterEditControl Members
    private DesignerInfrastructure infrastructure;
    public DesignerInfrastructure Infrastructure
    {
      get { return infrastructure; }
      set { infrastructure = value; }
    }

    private InterModuleMethodInvoker invoker;
    public InterModuleMethodInvoker Invoker
    {
      get { return invoker; }
      set { invoker = value; }
    }

    public void IndexChanged()
    {
      if (actualItem == null) return;

      // UpdateGUIData also sets and resets this flag itself; dataChanged is cleared afterwards so
      // loading never counts as an edit.
      disableEvents = true;
      UpdateGUIData();
      disableEvents = false;
      dataChanged = false;
    }

    public void ActiveLanguageChanged()
    {
    }

    public void DefaultCurrencyChanged()
    {
    }

    private void UpdateGUIData()
    {
      if (actualItem == null) return;
      disableEvents = true;
      try
      {
        leDescription.Text = ActualDiscountItem.ISObject.TextID;
        // Setting both buttons fires rbProcent_CheckedChanged, which enables the matching fields;
        // DataChanged is suppressed here.
        rbAbsolute.Checked = ActualDiscountItem.IsAbsolute;
        rbProcent.Checked = !ActualDiscountItem.IsAbsolute; 

        // Stored values are negated on display, e.g. an item Value of -5 shows as 5 %; only the
        // active mode's fields are written, and the others keep whatever they showed before.
        if (rbProcent.Checked)
        {
          ceProcentValue.Value = ActualDiscountItem.Value == NullCurrencyValue ? NullCurrencyValue : -ActualDiscountItem.Value;
        }
        else
        {
          ceWithoutVat.Value = ActualDiscountItem.Value == NullCurrencyValue ? NullCurrencyValue : -ActualDiscountItem.Value;
          ceWithVat.Value = ActualDiscountItem.ValueWithVat == NullCurrencyValue? NullCurrencyValue : -ActualDiscountItem.ValueWithVat;
        }      
      }
      finally
      {
        disableEvents = false;
      }
    }

    private BaseBusinessObject actualItem;
    public BaseBusinessObject ActualItem
    {
      get { return actualItem; }
      set { actualItem = value; 
      }
    }

    public bool UpdateObject(bool showMessage, bool checkVersion)
    {
      // The value check runs before the description check, so an item with both problems reports
      // only the value.
      bool result = CheckData();   
      if (!result)
      {
        StandardHTMLDialog.Show(
          InstanceInfo.Infrastructure.LanguageManager.GetString(2481),
          InstanceInfo.Infrastructure.LanguageManager.GetString(2482), 
          MessageBoxButtons.OK, 
          MessageBoxIcon.Hand);
        
        if (rbProcent.Checked)
          ceProcentValue.Focus();
        else
          ceWithoutVat.Focus();
        return false;
      }

      if (String.IsNullOrEmpty(leDescription.Text.Trim()))
      {
        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2481),
          InstanceInfo.Infrastructure.LanguageManager.GetString(2483), 
          MessageBoxButtons.OK, 
          MessageBoxIcon.Hand);
        leDescription.Focus();
        return false;
      }

      // The description is stored as typed; the trim above only tests for blankness.
      ActualDiscountItem.TextID = leDescription.Text;
      ActualDiscountItem.IsAbsolute = rbAbsolute.Checked;
      if (rbAbsolute.Checked)
      {
        // In absolute mode one of the two fields may be empty, so the sentinel is preserved rather
        // than negated.
        ActualDiscountItem.Value = ceWithoutVat.Value == NullCurrencyValue ? NullCurrencyValue : -ceWithoutVat.Value;
        ActualDiscountItem.ValueWithVat = ceWithVat.Value == NullCurrencyValue ? NullCurrencyValue : -ceWithVat.Value;
      }
      else
      {
        // No sentinel test is needed because CheckData already required a nonzero, non-empty
        // percent value.
        ActualDiscountItem.Value = -ceProcentValue.Value;
        ActualDiscountItem.ValueWithVat = NullCurrencyValue;
      }
      ActualDiscountItem.CustomerDiscount = true; //příplatky označím jako slevu zákazníka, aby bylo možné definovat obecný příplatek
      ActualDiscountItem.Save(true);
      dataChanged = false;

      return true;

    }

    public bool IsDataChanged
    {
      get { return dataChanged; }
    }

    public UserControl ClientUserControl
    {
      get { return this; }
    }

    private EditorModes editorMode;
    public EditorModes EditorMode
    {
      get { return editorMode; }
      set { editorMode = value; }
    }

    private IMasterEditForm masterEditForm;
    public IMasterEditForm MasterEditForm
    {
      set { masterEditForm = value; }
    }


    public BaseBusinessObject CreateNewItem()
    {
      Discount result = infrastructure.BusinessCore.CreateDiscount();
      // Requires this control to be hosted in a MasterEditForm whose Codebook is an
      // ExtraPayCodeBook; otherwise an as-cast yields null and this line throws.
      result.DiscountType = (short)(((this.ParentForm as MasterEditForm).Codebook as ExtraPayCodeBook).DiscountType);
      return result;
    }

    public void FocusDefaultControl()
    {
    }

    public BaseBusinessObject OnActualItemChanging(BaseBusinessObject item)
    {
      return item;
    }

    public bool RefreshItemInCollection(int index, SortedCollection dataCollection)
    {
      return false;
    }
    #endregion

    private void leDescription_TextChanged(object sender, EventArgs e)
    {
      DataChanged();
    }

    /// <summary>
    /// Shared by both radio buttons; enabling follows rbAbsolute, so exactly one value mode is
    /// editable.
    /// </summary>
    private void rbProcent_CheckedChanged(object sender, EventArgs e)
    {
      DataChanged();
      ceProcentValue.Enabled = !rbAbsolute.Checked;
      ceWithoutVat.Enabled = rbAbsolute.Checked;
      ceWithVat.Enabled = rbAbsolute.Checked;
    }

    /// <summary>
    /// Shared by all three currency fields.
    /// </summary>
    private void ceProcentValue_TextChanged(object sender, EventArgs e)
    {
      DataChanged();
    }
  }
}
