namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
  using System;
  using System.Drawing;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;

  using Quaretix.InShop.LayoutModule;
  using Quaretix.InShop.Designer.GUI.Dialogs;
  using Quaretix.InShop.Designer.Modules.EnquiryModule.Properties;
  using Quaretix.InShop.Designer.Modules.LayoutModule;

  public partial class EnquirySettings : Form
  {
    /// <summary>
    /// This key selects the per-language text group edited on the texts tab.
    /// </summary>
    private const string TextGroupID = "Enquiry_Texts";

    private TagGroups tgGroups = null;

    /// <summary>
    /// Obsahuje aktuální globální konfiguraci anket
    /// </summary>
    private Tag tg = null;

    /// <summary>
    /// Zajišťuje vypnutí událostí grafického objektu
    /// </summary>
    private bool disableevents = false;

    /// <summary>
    /// Tady uložím náhled na textový bok pro texty pro jednotlivé jazykové verze
    /// </summary>
    private TextGroupControl textGroupControl = null;

    /// <summary>
    /// Initializes a new instance of the class
    /// </summary>
    public EnquirySettings()
    {
      InitializeComponent();
      // UpdateGui must run first because it fills cbEnquiryPosition with its two items.
      // UpdateGuiData then sets SelectedIndex to 0 or 1, which would throw on an empty list.
      UpdateGui();
      UpdateGuiData();
    }
    /// <summary>
    /// munipuluje otevření tlačítka OK
    /// </summary>
    private void DataChanged()
    {
      // OK stays disabled until the first real edit, and FormClosing reads that state to decide
      // whether to ask before discarding.
      btnOK.Enabled = true;
    }

    /// <summary>
    /// Načteí konfiguraci anket
    /// </summary>
    private void UpdateGuiData()
    {
      // Setting Checked and SelectedIndex below raises the CheckedChanged and SelectedIndexChanged
      // handlers. This flag makes them skip writing back into tg and enabling OK while values are
      // only being loaded.
      disableevents = true;
      try
      {
        // Načtení konfirace LayoutModulu
        LayoutModule lm = new LayoutModule(
            InstanceInfo.Infrastructure.DbEngine,
            InstanceInfo.Infrastructure.LogObject,
            InstanceInfo.Infrastructure.CacheManager,
            InstanceInfo.Infrastructure.BusinessCore);

        // Načtení skupiny tagů pro anketu
        tgGroups = lm.GetTagGroups("ENQUIRY");
        // Without the tag group there is nothing to edit. The whole form is disabled so no handler
        // can reach the null tg.
        if (tgGroups == null)
        {
          this.Enabled = false;
          return;
        }

        // Načtení tagu pro anketu
        tg = tgGroups.Tags.FindTag("ENQUIRYCONFIG");
        // Without the configuration tag the form is disabled in the same way.
        if (tg == null)
        {
          this.Enabled = false;
          return;
        }
        this.Enabled = true;

        // Povolit zobrazování anket
        chbEnquiryEnabled.Checked = (tg.GetTagValue("showenquiry") as bool?) ?? false;

        //Ovládání se zobrazováním ankety
        string sMode = (string)tg.GetTagValue("Mode");
        // A missing, null or unknown value selects the "new" option. Saving then writes "new" only
        // if the user changes the group.
        switch (sMode)
        {
          case "new":
          default:
            rbShowNew.Checked = true;
            break;
          case "random":
            rbShowRandom.Checked = true;
            break;
        }

        // Zobrazení výsleků hlasování
        sMode = (string)tg.GetTagValue("ShowResults");
        // Any value other than "none" or "procentual", including null, shows as "count".
        switch (sMode)
        {
          case "count":
          default:
            rbResultsCount.Checked = true;
            break;
          case "none":
            rbResultsNone.Checked = true;
            break;
          case "procentual":
            rbResultsProcentual.Checked = true;
            break;
        }

        // Kontrola unikátnosti hlasu
        sMode = (string)tg.GetTagValue("CheckUnique");
        // Any value other than "ipaddress" or "cookies", including null, shows as "all".
        switch (sMode)
        {
          case "all":
          default:
            rbCheckAll.Checked = true;
            break;
          case "ipaddress":
            rbIPAddress.Checked = true;
            break;
          case "cookies":
            rbCheckCookies.Checked = true;
            break;
        }

        // Způsob hlasování
        sMode = (string)tg.GetTagValue("AnswerSelectType");
        // Any value other than "link", including null, shows as "radio".
        switch (sMode)
        {
          case "radio":
          default:
            rbVoiceRadio.Checked = true;
            break;
          case "link":
            rbVoiceLink.Checked = true;
            break;
        }

        // Umístění ankety
        sMode = (string)tg.GetTagValue("PositionEnquiry");
        // Only "left" maps to index 0, and every other value maps to "right" at index 1. The
        // indices follow the item order added in UpdateGui.
        switch (sMode)
        {
          case "left":
            cbEnquiryPosition.SelectedIndex = 0;
            break;
          case "right":
          default:
            cbEnquiryPosition.SelectedIndex = 1;
            break;
        }

        // Zobrazovat nadpis bloku ankety
        object value = tg.GetTagValue("Caption_Enabled");
        // A missing or non-boolean value is shown as checked. It is written to tg only if the user
        // toggles the box.
        if (value != null && value is bool)
          chbLabelEnabled.Checked = (bool)value;
        else
          chbLabelEnabled.Checked = true;

        // Zobrazovat celkový počet hlasů
        value = tg.GetTagValue("SumVoice");
        if (value != null && value is bool)
          chbSumVoice.Checked = (bool)value;
        else
          chbSumVoice.Checked = true;

        // Zobrazovat neaktivní odkazy, pokud již návštěvník hlasoval
        value = tg.GetTagValue("VotedDisabled");
        if (value != null && value is bool)
          chbVotedDisabled.Checked = (bool)value;
        else
          chbVotedDisabled.Checked = true;

        //pro úpravu textů
        textGroupControl = new TextGroupControl(TextGroupID);
        // The page is cleared first so that it holds a single text editor filling the page.
        tpTexts.Controls.Clear();
        tpTexts.Controls.Add(textGroupControl);
        textGroupControl.Dock = DockStyle.Fill;

        // The dialog opens with no pending changes, so OK is disabled even though setting the
        // controls above went through their handlers.
        btnOK.Enabled = false;
      }
      finally
      {
        // Cleared in finally so the handlers work again even after the early returns or an
        // exception during loading.
        disableevents = false;
      }
    }

    /// <summary>
    /// Updatuje objekty grafického rozhraní
    /// </summary>
    private void UpdateGui()
    {
      // Předvolby
      this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3166);
      this.Icon = Quaretix.InShop.Designer.Modules.EnquiryModule.Properties.Resources.anketa_obecne_nastaveni;

      // Zobrazení ankety
      gbShowEnquiry.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3167);
      rbShowNew.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3168);
      rbShowRandom.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3169);

      // Zobrazení výsledků hlasování
      gbResults.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3170);
      rbResultsCount.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3172);
      rbResultsNone.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3171);
      rbResultsProcentual.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3173);

      // Způsob hlasování
      gbVoiceWay.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3178);
      rbVoiceLink.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3179);
      rbVoiceRadio.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3180);

      // Kontrola unikátnosti hlasu
      gbCheckUnique.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3174);
      rbCheckAll.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3177);
      rbCheckCookies.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3176);
      rbIPAddress.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3175);

      // Zobrazovat nadpis bloku ankety
      chbLabelEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3181);

      // Zakončení editace
      btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(74);
      btnOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(10);

      // Zobrazovat celkový počet hlasů
      chbSumVoice.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3184);

      // Zobrazovat neaktivní odkazy, pokud již návštěvník hlasoval
      chbVotedDisabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3185);

      // Povolit zobrazování anket
      chbEnquiryEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3237);

      // Umístění ankety
      lEnquiryPosition.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3238);
      cbEnquiryPosition.Items.Clear();
      // The item order fixes the meaning of SelectedIndex: 0 is left and 1 is right, as read and
      // written in this class.
      cbEnquiryPosition.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(3239)); // v levém sloupci
      cbEnquiryPosition.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(3240)); // v pravém sloupci

      // Karty
      tpConfiguration.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3245);
      tpTexts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3246);
    }

    private void groupBox2_Enter(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Ovládání se zobrazením výsledků hlasování
    /// </summary>
    /// <param name="sender">dodá je systém, není důležité</param>
    /// <param name="e">dodá je systém, není důležité</param>
    private void rbResultsNone_CheckedChanged(object sender, EventArgs e)
    {
      // All three result radios share this handler. It fires for both the button being unchecked
      // and the one being checked, and each call writes the value of whichever is checked now.
      if (!disableevents)
      {
        // Ovládání se zobrazením výsledků hlasování
        if (rbResultsNone.Checked)
          tg.SetTagValue("ShowResults", "none");
        else if (rbResultsCount.Checked)
          tg.SetTagValue("ShowResults", "count");
        else if (rbResultsProcentual.Checked)
          tg.SetTagValue("ShowResults", "procentual"); 

        DataChanged();
      }
    }

    private void groupBox4_Enter(object sender, EventArgs e)
    {

    }
    private void button1_Click(object sender, EventArgs e)
    {

    }

    private void EnquirySettings_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Ovládání se zobrazením ankety
    /// </summary>
    /// <param name="sender">dodá je systém, není důležité</param>
    /// <param name="e">dodá je systém, není důležité</param>
    private void rbShowNew_CheckedChanged(object sender, EventArgs e)
    {
      // This handler is shared by both display-mode radios, so it runs twice per switch, and both
      // calls write the same final value.
      if (!disableevents)
      {
        // Ovládání se zobrazením ankety
        if (rbShowNew.Checked)
          tg.SetTagValue("Mode", "new");
        else if (rbShowRandom.Checked)
          tg.SetTagValue("Mode", "random");

        DataChanged();
      }
    }

    /// <summary>
    /// Kontrola unikátnosti hlasovaní
    /// </summary>
    /// <param name="sender">dodá je systém, není důležité</param>
    /// <param name="e">dodá je systém, není důležité</param>
    private void rbCheckCookies_CheckedChanged(object sender, EventArgs e)
    {
      // This handler is shared by the three uniqueness radios and reads the checked one rather
      // than the sender.
      if (!disableevents)
      {
        // Kontrola unikátnosti hlasovaní
        if (rbCheckAll.Checked)
          tg.SetTagValue("CheckUnique", "all");
        else if (rbCheckCookies.Checked)
          tg.SetTagValue("CheckUnique", "cookies");
        else if (rbIPAddress.Checked)
          tg.SetTagValue("CheckUnique", "ipaddress");

        DataChanged();
      }
    }

    /// <summary>
    /// Způsob hlasování
    /// </summary>
    /// <param name="sender">dodá je systém, není důležité</param>
    /// <param name="e">dodá je systém, není důležité</param>
    private void rbVoiceLink_CheckedChanged(object sender, EventArgs e)
    {
      // This handler is shared by both voting-way radios. It writes the option that is currently
      // checked.
      if (!disableevents)
      {
        // Způsob hlasování
        if (rbVoiceLink.Checked)
          tg.SetTagValue("AnswerSelectType", "link");
        else if (rbVoiceRadio.Checked)
          tg.SetTagValue("AnswerSelectType", "radio");
        DataChanged();
      }
    }


    /// <summary>
    /// Zobrazit nadpis bloku ankety
    /// </summary>
    /// <param name="sender">dodá je systém, není důležité</param>
    /// <param name="e">dodá je systém, není důležité</param>
    private void chbLabelEnabled_CheckedChanged(object sender, EventArgs e)
    {
      if (false == disableevents)
      {
        // The boolean is stored as is, matching the "is bool" check used when loading.
        tg.SetTagValue("Caption_Enabled", chbLabelEnabled.Checked);
        DataChanged();
      }
    }

    /// <summary>
    /// Zavření form s potvrzením
    /// </summary>
    /// <param name="sender">dodá je systém, není důležité</param>
    /// <param name="e">dodá je systém, není důležité</param>
    private void EnquirySettings_FormClosing(object sender, FormClosingEventArgs e)
    {
      // The enabled OK button serves as the unsaved-changes marker. Closing by Cancel, Esc or the
      // window's close box gives DialogResult.Cancel. If changes are pending, answering No to the
      // question keeps the dialog open.
      if (((this.DialogResult == System.Windows.Forms.DialogResult.Cancel) && this.btnOK.Enabled))
      {
        e.Cancel = StandardHTMLDialog.Show(this.Text, InstanceInfo.Infrastructure.LanguageManager.GetString(3183), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
      }
    }

    /// <summary>
    /// Uloží konfigurační informace
    /// </summary>
    private void Save()
    {
      // tgGroups stays null when the module had no ENQUIRY tag group, and then nothing is saved.
      if (tgGroups != null)
      {
        tgGroups.Save(true);
      }
    }

    /// <summary>
    /// Zpracování po uzavření, v případě že byl dialog uzavřen uložením nastavení proběhne jeho uložení
    /// </summary>
    /// <param name="sender">dodá je systém, není důležité</param>
    /// <param name="e">dodá je systém, není důležité</param>
    private void EnquirySettings_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Edits go into tg as they happen but reach storage only here, so a dialog closed any other
      // way saves nothing.
      if (DialogResult == DialogResult.OK)
      {
        Save();
      }
    }

    /// <summary>
    /// Ovládání se zobrazením poočtu hlasů
    /// </summary>
    /// <param name="sender">dodá je systém, není důležité</param>
    /// <param name="e">dodá je systém, není důležité</param>
    private void chbSumVoice_CheckedChanged(object sender, EventArgs e)
    {
      if (disableevents == false)
      {
        // Zobrazovat celkový počet hlasů
        tg.SetTagValue("SumVoice", chbSumVoice.Checked);
        DataChanged();
      }
    }

    /// <summary>
    /// Ovládání se vypnutím hlasovací tlačítek
    /// </summary>
    /// <param name="sender">dodá je systém, není důležité</param>
    /// <param name="e">dodá je systém, není důležité</param>
    private void chbVotedDisabled_CheckedChanged(object sender, EventArgs e)
    {
      if (disableevents == false)
      {
        // Zobrazovat neaktivní odkazy, pokud již návštěvník hlasoval
        tg.SetTagValue("VotedDisabled", chbVotedDisabled.Checked);
        DataChanged();
      }
    }    

    /// <summary>
    /// Ovládání se zobrazování ankety
    /// </summary>
    /// <param name="sender">dodá je systém, není důležité</param>
    /// <param name="e">dodá je systém, není důležité</param>
    private void chbEnquiryEnabled_CheckedChanged(object sender, EventArgs e)
    {
      // This runs outside the disableevents guard on purpose, so that loading the stored value
      // also enables or disables the settings tabs.
      tcSettings.Enabled = chbEnquiryEnabled.Checked;
      if (disableevents == false)
      {        
        // Povolit zobrazování anket
        tg.SetTagValue("showenquiry", chbEnquiryEnabled.Checked);
        DataChanged();
      }
    }

    /// <summary>
    /// Ovládání se umístěním ankety
    /// </summary>
    /// <param name="sender">dodá je systém, není důležité</param>
    /// <param name="e">dodá je systém, není důležité</param>
    private void cbEnquiryPosition_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (!disableevents)
      {
        if (!disableevents)
        {
          // Only indices 0 and 1 are stored. With no selection (-1) nothing is written, but the
          // dialog is still marked as changed.
          switch (cbEnquiryPosition.SelectedIndex)
          {
            case 0:
              tg.SetTagValue("PositionEnquiry", "left");
              break;
            case 1:
              tg.SetTagValue("PositionEnquiry", "right");
              break;
          }
          DataChanged();
        }
      }
    }

    /// <summary>
    /// Uvolní GDI objekt
    /// </summary>
    /// <param name="handle">handle objektu</param>
    /// <returns>true při úspěchu</returns>
    [DllImport("gdi32.dll")]
    public static extern bool DeleteObject(IntPtr handle);

    /// <summary>
    /// Uvolní ikonu
    /// </summary>
    /// <param name="handle">handle ikony</param>
    /// <returns>true při úspěchu</returns>
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern bool DestroyIcon(IntPtr handle);
  }
}
