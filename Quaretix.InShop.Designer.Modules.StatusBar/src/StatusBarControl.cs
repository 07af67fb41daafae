/*
 * Status strip for the designer that shows an info text, the active profile, a drop-down of the
 * profile's languages, the default currency and warehouse, shop and user labels. Everything is
 * read from the static InstanceInfo.Infrastructure, which must be set before construction because
 * the constructor already reads it. The StatusBar module creates this control, adds its
 * StatusStrip to the client area and writes label texts through the exposed properties. Picking a
 * language stores it in Infrastructure and the SQL configuration; ShowLanguages rebuilds the menu
 * and UpdateSelectedLanguages checks the active entry, falling back to the profile's default
 * language.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Globální statusbar Indicko Designeru.
    /// </summary>
  public partial class StatusBarControl: UserControl
  {
      /// <summary>
      /// Filled by ShowLanguages with the primary key of the language whose IsDefault value is
      /// true; it stays 0 until such a language is seen, and the last one listed wins if several
      /// are marked.
      /// </summary>
      int deflangid = 0; // kod defaultniho jazyka
    public StatusBarControl()
    {
      InitializeComponent();
      statusLabelInfo.Text = String.Empty;
      statusLabelShopName.Text = String.Empty;
      statusLabelUserName.Text = String.Empty;
      statusStrip.CanOverflow = true;
      btnActiveLanguage.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(72);
      ShowLanguages();
      ShowDefaultCurrency();
      ShowActiveProfile();
    }

    /// <summary>
    /// The StatusBar module adds this strip to its client area and disposes it separately before
    /// disposing the control.
    /// </summary>
    public System.Windows.Forms.StatusStrip StatusStrip
    {
        get { return statusStrip; }
    }
    
    public System.Windows.Forms.ToolStripLabel StatusLabelInfo
    {
      get { return statusLabelInfo; }
    }

    public System.Windows.Forms.ToolStripLabel StatusLabelShopName
    {
      get { return statusLabelShopName; }
    }

    public System.Windows.Forms.ToolStripLabel StatusLabelUserName
    {
        get { return statusLabelUserName; }
    }

    public System.Windows.Forms.ToolStripLabel StatusLabelWarehouse
    {
        get { return statusLabelWarehouse; }
    }

    /// <summary>
    /// Rebuilds the menu from scratch, so calling it again drops the old items; with no active
    /// profile the menu stays empty. Each item's text is "Name (ExternalID)" and its Tag holds the
    /// Language object, which the click handler and UpdateSelectedLanguages read back.
    /// </summary>
    public void ShowLanguages()
    {
        btnActiveLanguage.DropDownItems.Clear();

        if (InstanceInfo.Infrastructure.BusinessCore.ActiveProfile == null)
            return;

        BasicCollection languages = (BasicCollection)((BaseBusinessObject)InstanceInfo.Infrastructure.BusinessCore.ActiveProfile).GetValue("ProfileLanguages");

        // vytvorime menu polozky
        for (int i = 0; i <= languages.Count - 1; i++)
        {
            ToolStripMenuItem subItem = new ToolStripMenuItem();
            subItem.Text = String.Format("{0} ({1})",
                (languages[i] as BaseBusinessObject).GetValue("Language.Name"),
                (languages[i] as BaseBusinessObject).GetValue("Language.ISObject.ExternalID")
                );
            subItem.Tag = (languages[i] as BaseBusinessObject).GetValue("Language");
            bool isDefaultLang = !(bool)(languages[i] as BaseBusinessObject).GetValue("IsDefault");
            if (!isDefaultLang)
                deflangid = (subItem.Tag as Language).PrimaryKey;
            subItem.Click += new EventHandler(menuItem_Click);
            subItem.CheckedChanged += new EventHandler(menuItem_CheckedChanged);
            btnActiveLanguage.DropDownItems.Add(subItem);
        }
        // nastavime vybrany jazyk
        UpdateSelectedLanguages();


    }

    /// <summary>
    /// Zobrazi defaultni profil
    /// </summary>
    public void ShowActiveProfile()
    {
        if (InstanceInfo.Infrastructure.BusinessCore.ActiveProfile == null)
            lblProfile.Visible = false;
        else
        {
            // If reading TextID throws, the label is hidden and its text set to empty.
            string profilename = string.Empty;
            try
            {
                profilename = (string)((BaseBusinessObject)InstanceInfo.Infrastructure.BusinessCore.ActiveProfile).GetValue("TextID");
            }
            catch
            {
                lblProfile.Visible = false;
            }
            lblProfile.Text = profilename;
            lblCurrency.Visible = true;
        }
    }

    /// <summary>
    /// The name comes from the selected language's attributes; if reading it throws, the ISObject
    /// TextID is used instead. A non-empty code is appended, e.g. name "Euro" and code "EUR" give
    /// "Euro (EUR)".
    /// </summary>
    public void ShowDefaultCurrency()
    {
        if (InstanceInfo.Infrastructure.DefaultCurrency == null)
            lblCurrency.Visible = false;
        else
        {
            string currencyname = string.Empty;
            try
            {
                currencyname = InstanceInfo.Infrastructure.DefaultCurrency.SelectedLangAttrs.Name;
            }
            catch
            {
                currencyname = InstanceInfo.Infrastructure.DefaultCurrency.ISObject.TextID;
            }
            if (InstanceInfo.Infrastructure.DefaultCurrency.Code != string.Empty)
                currencyname += " (" + InstanceInfo.Infrastructure.DefaultCurrency.Code + ")";

            lblCurrency.Text = currencyname;
            lblCurrency.Visible = true;
        }
    }

    /// <summary>
    /// Stores the chosen language in Infrastructure and persists its IDLanguage under
    /// core.Settings/ActiveLanguage; the finally block restores the cursor even when writing the
    /// configuration throws.
    /// </summary>
    private void menuItem_Click(Object sender, EventArgs e)
    {
      System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
      try
      {
        //zapiseme aktivni jazyk do konfigurace
        InstanceInfo.Infrastructure.ActiveLanguage = (Language)((ToolStripMenuItem)sender).Tag;
        InstanceInfo.Infrastructure.SQLConfig.WriteValue("core.Settings", "ActiveLanguage", InstanceInfo.Infrastructure.ActiveLanguage.IDLanguage);
        InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
      }
      finally
      {
        System.Windows.Forms.Cursor.Current = Cursors.Default;
      }            
    }

    private void menuItem_CheckedChanged(Object sender, EventArgs e)
    {
    }

    /// <summary>
    /// The first pass checks the item whose IDLanguage equals the active language, unchecks items
    /// before it and stops at the match, leaving later items untouched. With no match, the item
    /// with deflangid is checked and made the active language, and its id is written to the
    /// configuration without calling ApplyChanges.
    /// </summary>
    public void UpdateSelectedLanguages()
    {
      bool found = false;
      for (int i = 0; i <= btnActiveLanguage.DropDownItems.Count - 1;i++ )
      {
          found = ((Language)btnActiveLanguage.DropDownItems[i].Tag).IDLanguage == InstanceInfo.Infrastructure.ActiveLanguage.IDLanguage;
        ((ToolStripMenuItem)btnActiveLanguage.DropDownItems[i]).Checked = found;
        if (found)
        {
          btnActiveLanguage.Text = btnActiveLanguage.DropDownItems[i].Text;          
          break; // nasli jsme vybrany jazyk
        }
      }
      //pokud nemame default a neni vybran zadny jazyk, nastavime default
      if (!found)
        for (int i = 0; i < btnActiveLanguage.DropDownItems.Count;i++)
          if ((btnActiveLanguage.DropDownItems[i].Tag as Language).IDLanguage == deflangid)
          {
            ((ToolStripMenuItem)btnActiveLanguage.DropDownItems[i]).Checked = true;
            btnActiveLanguage.Text = btnActiveLanguage.DropDownItems[i].Text;
            InstanceInfo.Infrastructure.ActiveLanguage = btnActiveLanguage.DropDownItems[i].Tag as Language;
            InstanceInfo.Infrastructure.SQLConfig.WriteValue("core.Settings", "ActiveLanguage", InstanceInfo.Infrastructure.ActiveLanguage.IDLanguage);

          }
    }

    private void btnActiveLanguage_Click(object sender, EventArgs e)
    {

    }
  }
}
