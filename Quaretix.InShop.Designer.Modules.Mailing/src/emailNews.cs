/*
 * Edits the news-subscription form settings, which are kept as properties of one layout tag, and
 * exports the subscribed e-mail addresses from the web server to XML or CSV. UpdateGui must run
 * first: it localises captions, adds the data-exchange strip and places the text-group control on
 * the texts tab. UpdateGuiData then loads the tag group and fills the controls, with
 * _DisableEvents set so that handlers do not write back. After that, each handler copies its
 * control's value into the tag with SetTagValue and calls DataChanged, which enables the save
 * button. Save persists the whole tag group and disables the button again. Each export handler
 * asks for a file, fetches the addresses through DownloadAddress and writes them with WriteToXML
 * or WriteToCSV while a wait form shows progress.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Modules.LayoutModule;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Mailing.NewsService;
using Quaretix.InShop.Designer.WaitForm;

namespace Quaretix.InShop.Designer.Modules.Mailing
{
  public partial class emailNews : UserControl
  {
    /// <summary>
    /// Text-group editor created in UpdateGui and hosted on the texts tab. Its save event leads to
    /// Save and its change event leads to DataChanged, so its edits share the same save-button
    /// state as the settings tab.
    /// </summary>
    private TextGroupControl txControl = null;
    /// <summary>
    /// True only while UpdateGuiData fills the controls. Setting Checked or Text from code raises
    /// the same events as user input, and this flag keeps those loaded values from being written
    /// back into the tag or marking the data as changed.
    /// </summary>
    private bool _DisableEvents = false;
    /// <summary>
    /// objekt tagGroups
    /// </summary>
    private TagGroups tagGroups = null;
    /// <summary>
    /// The tag whose properties every handler reads and writes. UpdateGuiData sets it from
    /// tagGroups, so the write-back handlers need a successful load before the user edits anything.
    /// </summary>
    private Tag tag = null;  
    /// <summary>
    /// Identifier of the tag group that UpdateGuiData requests from the layout module.
    /// </summary>
    private const string TAGGROUPS_GENERAL = "C47FB6FB-5DBD-453D-BAE4-F9ABD8D23D71";
    /// <summary>
    /// Name of the tag looked up inside that group.
    /// </summary>
    private const string TAG_News = "NewsTaking";

    #region contructor
    /// <summary>
    /// Constructor
    /// </summary>
    public emailNews()
    {
      InitializeComponent();
    }

    private void emailNews_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// The single place that marks unsaved edits. Save turns the button off again, and a failed
    /// save turns it back on.
    /// </summary>
    private void DataChanged()
    {
      btnSave.Enabled = true;
    }
    /// <summary>
    /// Uložení vzhledu
    /// </summary>
    public void UpdateGui()
    {
      // Adds a data-exchange strip to the existing toolbar. Its BeforeAction event saves pending
      // edits first, so an exchange works on the stored state.
      DataExchangeStrip exchangeStrip = new DataExchangeStrip();
      tsTools.Items.Add(exchangeStrip);
      // The sync options are filled in completely before LoadStrips receives them: layout type,
      // upload of everything and of changes, download of everything but not of changes, and
      // syncing turned off.
      DataExchangeStrip.SyncStructure structure = new DataExchangeStrip.SyncStructure();
      exchangeStrip.BeforeAction += new EventHandler(BeforeAction);
      structure.DownloadAll = true;
      structure.SyncType = "LAYOUT";
      structure.UploadAll = true;
      structure.UploadChanges = true;
      structure.DownloadChanges = false;
      structure.SyncEnabled = false;
      exchangeStrip.Infrastructure = InstanceInfo.Infrastructure;
      exchangeStrip.LoadStrips(structure);

      // These captions come from the language manager by numeric id and replace the designer
      // texts.
      gbBasicSetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3230);
      gbOtherFields.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3231);

      tsCSV.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3236);
      tsXml.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3235);
      tsDownloadEmails.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3234);
      btnSave.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3233);

      // texty
      lblFormPosition.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3646);
      cbCaptcha.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3112);
      cbConfirmEmail.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3647);
      cbInfoEmailEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3648);
      tbInfoEmail.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(3649);
      cbShowCaption.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3650);     

      // texty
      gbBasicSetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3230);
      cbFormEnabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3651);
      // The field checkboxes share one localised caption with the field number appended, so the
      // int 1 is concatenated as text. When the tag is later found, UpdateGuiData overwrites these
      // captions with the tag's property labels.
      cbField1Enabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3652) + 1;
      cbField2Enabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3652) + 2;
      cbField3Enabled.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3652) + 3;
              
      // Texty
      txControl = new TextGroupControl("NEWSTAKING");
      // Fills the whole texts tab, which has no other controls.
      txControl.Dock = DockStyle.Fill;
      // Saving inside the text control persists the whole tag group, including unsaved edits from
      // the settings tab. A plain text change only enables the save button.
      txControl.SaveTextEvent += new Quaretix.InShop.Designer.Modules.LayoutModule.TextGroupControl.SaveTextEventHandler(txControl_SaveTextEvent);
      txControl.DataChangedEvent += new Quaretix.InShop.Designer.Modules.LayoutModule.TextGroupControl.DataChangedEventHandler(txControl_DataChangedEvent);
      tpNewsMailTexts.Controls.Add(txControl);
      tpNewsMailTexts.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3541);
      tpNewsMailSetting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3540);

      //Add languages
      InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);

      //Theme for new components
      ThemeColorManager.ThemeForm(this);
    }

    /// <summary>
    /// Runs before the exchange strip performs its action, so the current edits are stored before
    /// data is exchanged.
    /// </summary>
    private void BeforeAction(object sender, EventArgs e)
    {
      Save();
    }

    private void txControl_DataChangedEvent(object sender)
    {
      DataChanged();
    }

    private void txControl_SaveTextEvent(object sender)
    {
      // If Save throws, the exception is not passed on; the save button stays enabled so the user
      // can try again.
      try
      {
        Save();
      }
      catch (Exception ex)
      {
        btnSave.Enabled = true;
      }
    }

    /// <summary>
    /// Načtení dat
    /// </summary>
    public void UpdateGuiData()
    {
      // Set before any control is touched. It is reset in finally, so the handlers become active
      // again even when loading throws.
      _DisableEvents = true;
      // Becomes true only when both the group and the tag exist. Otherwise the controls keep the
      // values set by the designer and UpdateGui.
      bool found = false;
      try
      {
        // This layout module is built from the shared infrastructure services and is used here
        // only to read the tag group.
        Quaretix.InShop.LayoutModule.LayoutModule layout = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine, InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
        // Kept in a field because Save later calls Save on this same group object.
        this.tagGroups = layout.GetTagGroups(TAGGROUPS_GENERAL);
        if (this.tagGroups != null)
        {
          this.tag = tagGroups.Tags.FindTag(TAG_News);
          if (this.tag != null)
            found = true;
        }
        if (found)
        {
          //formular upravitelny
          cbFormEnabled.Checked = (bool)this.tag.GetTagValue("ShowForm");
          // For each property, the label and tooltip come from the tag's own metadata, which
          // overrides the localised caption set in UpdateGui.
          cbFormEnabled.Text = this.tag.GetTagPropLabel("ShowForm");
          toolTip.SetToolTip(cbFormEnabled, this.tag.GetTagPropDescription("ShowForm"));

          //pozice formular
          var TagPropPos = tag.GetTagProperty("Positionform");
          // The designer's two items are replaced by pairs built by index: item i shows
          // PossibleTexts[i] and carries PossibleValues[i] as a string. The two lists are read as
          // having equal length.
          cbFormPosition.Items.Clear();
          for (int i = 0; i < TagPropPos.PossibleTexts.Count; i++)
          {
            cbFormPosition.Items.Add(new FormPositionItem(TagPropPos.PossibleTexts[i], TagPropPos.PossibleValues[i].ToString()));
          }

          //nactu ulozenou polohu formulare
          string footerOrCollumn = (string)tag.GetTagValue("Footer");
          // A missing or empty stored value is treated as "footerandcols".
          if (string.IsNullOrEmpty(footerOrCollumn)) { footerOrCollumn = "footerandcols"; }
          // The value is compared case-insensitively, and any unknown value selects the
          // footer-and-columns option. Checking a radio button here runs
          // rbFooterOnlyFooter_CheckedChanged, which still sets the enabled state of the column
          // controls because that part is outside the _DisableEvents check.
          switch (footerOrCollumn.ToLower())
          {
            case "footer":
              rbFooterOnlyFooter.Checked = true;
              break;
            case "cols":
              rbFooterColls.Checked = true;
              break;
            default:
              rbFooterCollsFooter.Checked = true;
              break;
          }

          // Selects the entry whose value matches the stored value. If there is no match, IndexOf
          // gives -1 and the combo box is left with no selection.
          cbFormPosition.SelectedIndex = TagPropPos.PossibleValues.IndexOf(TagPropPos.GetTagPropertyValue());
          toolTip.SetToolTip(cbFormPosition, TagPropPos.Description);

          //captcha
          cbCaptcha.Checked = (bool)this.tag.GetTagValue("Captcha");
          cbCaptcha.Text = this.tag.GetTagPropLabel("Captcha");
          toolTip.SetToolTip(cbCaptcha, this.tag.GetTagPropDescription("Captcha"));
          //email confirm
          cbConfirmEmail.Checked = (bool)this.tag.GetTagValue("ConfirmEmail");
          // Setting Checked just above raises cbConfirmEmail_CheckedChanged, but the write-back is
          // skipped while events are disabled.
          cbConfirmEmail.Text = this.tag.GetTagPropLabel("ConfirmEmail");
          toolTip.SetToolTip(cbConfirmEmail, this.tag.GetTagPropDescription("ConfirmEmail"));
          //informativni email
          cbInfoEmailEnabled.Checked = (bool)this.tag.GetTagValue("InfoEmailEnabled");
          // If the loaded flag is true, the change event enables tbInfoEmail even during loading.
          // If it stays false, no event fires and the box stays disabled as in the designer.
          cbInfoEmailEnabled.Text = this.tag.GetTagPropLabel("InfoEmailEnabled");
          toolTip.SetToolTip(cbInfoEmailEnabled, this.tag.GetTagPropDescription("InfoEmailEnabled"));
          //email pro informativni email
          tbInfoEmail.Text = (string)this.tag.GetTagValue("InfoEmail");
          // The text box's TextChanged handler fires on this load too, but it writes nothing while
          // _DisableEvents is set.
          tbInfoEmail.LabelText = this.tag.GetTagPropLabel("InfoEmail");
          toolTip.SetToolTip(tbInfoEmail, this.tag.GetTagPropDescription("InfoEmail"));
          //zobrazeni pole 1
          cbField1Enabled.Checked = (bool)this.tag.GetTagValue("Text1Enabled");
          // The three field checkboxes enable their text boxes in the same way, through their
          // CheckedChanged handlers, even during loading.
          cbField1Enabled.Text = this.tag.GetTagPropLabel("Text1Enabled");
          toolTip.SetToolTip(cbField1Enabled, this.tag.GetTagPropDescription("Text1Enabled"));
          //zobrazeni pole 2
          cbField2Enabled.Checked = (bool)this.tag.GetTagValue("Text2Enabled");
          cbField2Enabled.Text = this.tag.GetTagPropLabel("Text2Enabled");
          toolTip.SetToolTip(cbField2Enabled, this.tag.GetTagPropDescription("Text2Enabled"));
          //zobrazeni pole 3
          cbField3Enabled.Checked = (bool)this.tag.GetTagValue("Text3Enabled");
          cbField3Enabled.Text = this.tag.GetTagPropLabel("Text3Enabled");
          toolTip.SetToolTip(cbField3Enabled, this.tag.GetTagPropDescription("Text3Enabled"));
          //napis pole 1
          txField1.Text = (string)this.tag.GetTagValue("Text1");
          // The field names are loaded after their checkboxes. Each text box may still be disabled
          // at this point, which does not prevent setting its text.
          txField1.LabelText = this.tag.GetTagPropLabel("Text1");
          toolTip.SetToolTip(txField1, this.tag.GetTagPropDescription("Text1"));
          //napis pole 2
          txField2.Text = (string)this.tag.GetTagValue("Text2");
          txField2.LabelText = this.tag.GetTagPropLabel("Text2");
          toolTip.SetToolTip(txField2, this.tag.GetTagPropDescription("Text2"));
          //napis pole 3
          txField3.Text = (string)this.tag.GetTagValue("Text3");
          txField3.LabelText = this.tag.GetTagPropLabel("Text3");
          toolTip.SetToolTip(txField3, this.tag.GetTagPropDescription("Text3"));         
          //zobrazit nadpis
          cbShowCaption.Checked = (bool)this.tag.GetTagValue("Caption_Enabled");
          // The caption checkbox gets only a tooltip from the tag, so it keeps the localised text
          // from UpdateGui.
          toolTip.SetToolTip(cbShowCaption, this.tag.GetTagPropDescription("Caption_Enabled"));
        }
      }
      finally
      {
        _DisableEvents = false;
      }
    }
    #endregion
    #region save data
    /// <summary>
    /// Uloží své nastavení pokud je nastavené
    /// </summary>
    public void Save()
    {
      // Before a successful load there is no group to save, and the call only disables the button.
      if(tagGroups!=null)
        tagGroups.Save();
      // Reached only when tagGroups.Save does not throw. On an exception, btnSave_Click and
      // txControl_SaveTextEvent re-enable the button.
      btnSave.Enabled = false;
    }
    #endregion
    #region saving the data
    #region checbox role
    private void chbFormEnabled_CheckedChanged(object sender, EventArgs e)
    {
      // Both setting groups follow the master checkbox. This is outside the flag check, so the
      // loaded value enables them as well; in the designer they start disabled.
      gbBasicSetting.Enabled = cbFormEnabled.Checked;
      gbOtherFields.Enabled = cbFormEnabled.Checked;
      if (!_DisableEvents)
      {
        this.tag.SetTagValue("showForm", this.cbFormEnabled.Checked);
        DataChanged();
      }
    }

    private void cbFormPosition_SelectedIndexChanged(object sender, EventArgs e)
    {
      // SelectedItem is null when nothing is selected, for example after a -1 index. In that case
      // nothing is written.
      if (!_DisableEvents && cbFormPosition.SelectedItem != null)
      {
        // Stores the item's Value, taken from PossibleValues, not the text shown to the user.
        this.tag.SetTagValue("PositionForm", ((FormPositionItem)cbFormPosition.SelectedItem).Value);
        DataChanged();
      }
    }

    private void cbFormPosition_Format(object sender, ListControlConvertEventArgs e)
    {
      if (e.ListItem is DictionaryEntry) e.Value = ((DictionaryEntry)e.ListItem).Key;
    }

    private void cbCaptcha_CheckedChanged(object sender, EventArgs e)
    {
      if (!_DisableEvents)
      {
        this.tag.SetTagValue("Captcha", this.cbCaptcha.Checked);
        DataChanged();
      }
    }

    private void cbConfirmEmail_CheckedChanged(object sender, EventArgs e)
    {
      if (!_DisableEvents)
      {
        this.tag.SetTagValue("ConfirmEmail", this.cbConfirmEmail.Checked);
        DataChanged();
      }

    }

    private void chbInfoemailenabled_CheckedChanged(object sender, EventArgs e)
    {
      // The address box is editable only while informational e-mails are turned on.
      this.tbInfoEmail.Enabled = cbInfoEmailEnabled.Checked;
      if (!_DisableEvents)
      {
        this.tag.SetTagValue("InfoEmailEnabled", this.cbInfoEmailEnabled.Checked);
        DataChanged();
      }
    }

    private void txInfoEmail_TextChanged(object sender, EventArgs e)
    {
      if (!_DisableEvents)
      {
        // Writes on every keystroke, so the tag always holds the current text.
        this.tag.SetTagValue("InfoEmail", tbInfoEmail.Text);
        DataChanged();
      }
    }

    private void chbField1Enabled_CheckedChanged(object sender, EventArgs e)
    {
      // Each field checkbox enables its matching name box. Fields 2 and 3 repeat this pattern.
      this.txField1.Enabled = cbField1Enabled.Checked;
      if (!_DisableEvents)
      {
        this.tag.SetTagValue("Text1Enabled", this.cbField1Enabled.Checked);
        DataChanged();
      }
    }

    private void chbField2Enabled_CheckedChanged(object sender, EventArgs e)
    {
      this.txField2.Enabled = cbField2Enabled.Checked;
      if (!_DisableEvents)
      {
        this.tag.SetTagValue("Text2Enabled", this.cbField2Enabled.Checked);
        DataChanged();
      }
    }

    private void chbField3Enabled_CheckedChanged(object sender, EventArgs e)
    {
      this.txField3.Enabled = cbField3Enabled.Checked;
      if (!_DisableEvents)
      {
        this.tag.SetTagValue("Text3Enabled", this.cbField3Enabled.Checked);
        DataChanged();
      }
    }

    #endregion
    #region textboxes
    private void txField1_TextChanged(object sender, EventArgs e)
    {
      if (!_DisableEvents)
      {
        this.tag.SetTagValue("Text1", this.txField1.Text);
        DataChanged();
      }
    }

    private void txField2_TextChanged(object sender, EventArgs e)
    {
      if (!_DisableEvents)
      {
        this.tag.SetTagValue("Text2", this.txField2.Text);
        DataChanged();
      }
    }

    private void txField3_TextChanged(object sender, EventArgs e)
    {
      if (!_DisableEvents)
      {
        this.tag.SetTagValue("Text3", this.txField3.Text);
        DataChanged();
      }
    }
    #endregion
    #region save button
    private void btnSave_Click(object sender, EventArgs e)
    {
      try
      {
        Save();
        btnSave.Enabled = false;
      }
      catch (Exception ex)
      {
        // A failed save keeps the button enabled so the edits can be saved again.
        btnSave.Enabled = true;
      }
    }
    #endregion
    #endregion
    #region getwww
    /// <summary>
    /// funkce pro ziskani nastaveni WWW
    /// </summary>
    /// <returns></returns>
    private string GetWWW(out string username, out string password)
    {
      // When the section for the current warehouse index is missing, the address, user name and
      // password all come back as empty strings. For example, index 2 reads the section
      // "Shop.Connection.2".
      string www = string.Empty;
      username = string.Empty;
      password = string.Empty;
      string section = "Shop.Connection." + InstanceInfo.Infrastructure.WarehouseIndex.ToString();
      if (InstanceInfo.Infrastructure.ConfigManager.SectionExists(section))
      {
        www = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "WWWAddress");
        username = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "ServerUser");
        password = InstanceInfo.Infrastructure.ConfigManager.ReadValue(section, "ServerPassword");
      }
      return www;
    }
    #endregion
    /*** Exchange ***/
    #region export formatu

    private void toolStripDropDownButton1_Click(object sender, EventArgs e)
    {

    }
    /// <summary>
    /// funkce pro ulozeni process pro export formatu XML
    /// </summary>
    private void veFormátuXMLToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The progress bar has three states: 0 before the download, 1 after the download and 2 after
      // the file is written. The wait form is shown only after the user picks a file.
      using (WaitFormHelper formHelper = new WaitFormHelper(InstanceInfo.Infrastructure, true))
        try
        {
          SaveFileDialog SaveDialog = new SaveFileDialog();
          SaveDialog.DefaultExt = ".xml";
          SaveDialog.Filter = "Xml soubor|*.xml";
          if (SaveDialog.ShowDialog(this) == DialogResult.OK)
          {
            formHelper.SetProgressBarMaxValue(2);
            formHelper.SetProgressBarValue(0);
            formHelper.Show();
            formHelper.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(3241));
            NewsResult result = DownloadAddress();
            formHelper.SetProgressBarValue(1);
            formHelper.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(3242));
            // The file is written only when the server reports success. Otherwise the server's
            // Error text is put into the localised error message.
            if (result != null && result.Result)
            {
              WriteToXML(result, SaveDialog.FileName);
              formHelper.SetProgressBarValue(2);
              formHelper.Hide();
              formHelper.Dispose();
              // The confirmation shows only the file name, not the full path.
              StandardHTMLDialog.Show(ParentForm.Text, String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3243), System.IO.Path.GetFileName(SaveDialog.FileName)), MessageBoxButtons.OK);
            }
            else
            {
              formHelper.Hide();
              formHelper.Dispose();
              StandardHTMLDialog.Show(ParentForm.Text, String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3244), result.Error), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
          }
        }
        catch (Exception ex)
        {
          // Any exception during the dialog, download or write is logged and its message is shown
          // to the user.
          formHelper.Hide();
          formHelper.Dispose();
          ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
          StandardHTMLDialog.Show(ParentForm.Text, String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3244), ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
          if (formHelper != null) formHelper.Dispose();
        }
    }
    /// <summary>
    /// funkce pro ulozeni process pro export formatu CSV
    /// </summary>
    private void veFormátuCSVToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Follows the XML export step for step, with a CSV writer and filter, and a LogException
      // call without the infrastructure argument.
      using (WaitFormHelper formHelper = new WaitFormHelper(InstanceInfo.Infrastructure, true))
        try
        {
          SaveFileDialog SaveDialog = new SaveFileDialog();
          SaveDialog.DefaultExt = ".csv";
          SaveDialog.Filter = "CSV soubor|*.csv";
          if (SaveDialog.ShowDialog(this) == DialogResult.OK)
          {
            formHelper.SetProgressBarMaxValue(2);
            formHelper.SetProgressBarValue(0);
            formHelper.Show();
            formHelper.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(3241));
            NewsResult result = DownloadAddress();
            formHelper.SetProgressBarValue(1);
            formHelper.SetInfoLabel(InstanceInfo.Infrastructure.LanguageManager.GetString(3242));
            if (result != null && result.Result)
            {
              WriteToCSV(result, SaveDialog.FileName);
              formHelper.SetProgressBarValue(2);
              formHelper.Hide();
              formHelper.Dispose();
              StandardHTMLDialog.Show(ParentForm.Text, String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3243), System.IO.Path.GetFileName(SaveDialog.FileName)), MessageBoxButtons.OK);
            }
            else
            {
              formHelper.Hide();
              formHelper.Dispose();
              StandardHTMLDialog.Show(ParentForm.Text, String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3244), result.Error), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
          }
        }
        catch (Exception ex)
        {
          ProtocolSender.Instance.LogException(ex);
          formHelper.Hide();
          formHelper.Dispose();
          StandardHTMLDialog.Show(ParentForm.Text, String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(3244), ex.Message), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        finally
        {
          if (formHelper != null) formHelper.Dispose();
        }
    }
    /// <summary>
    /// zapisuje zvolene columny do csv
    /// </summary>
    private void WriteToCSV(NewsResult result, string FileName)
    {
      try
      {
        // With append set to false, an existing file is overwritten. The file is written as UTF-8.
        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(FileName, false, Encoding.UTF8))
        {
          // Header row with five columns separated by semicolons.
          sw.WriteLine("Email;Text1;Text2;Text3;AddedOn");
          foreach (RegisteredEmail item in result.Emails)
          {
            // Every value is wrapped in double quotes, and embedded quotes are doubled, so a Text1
            // of a"b becomes "a""b". AddedOn is formatted with the current culture's ToString.
            sw.WriteLine(String.Format("\"{0}\";\"{1}\";\"{2}\";\"{3}\";\"{4}\"", item.Email.Replace("\"", "\"\""), item.Text1.Replace("\"", "\"\""), item.Text2.Replace("\"", "\"\""), item.Text3.Replace("\"", "\"\""), item.AddedOn.ToString().Replace("\"", "\"\"")));
          }
          sw.Close();
        }
      }
      catch (Exception ex)
      {
        // Write errors are shown in a dialog here and are not passed to the caller.
        StandardHTMLDialog.Show(ParentForm.Text, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }
    /// <summary>
    /// zapisuje do xml documentu
    /// </summary>
    private void WriteToXML(NewsResult result, string FileName)
    {
      try
      {
        // Overwrites any existing file and writes UTF-8 XML.
        using (System.Xml.XmlTextWriter xw = new System.Xml.XmlTextWriter(FileName, Encoding.UTF8))
        {
          xw.WriteStartDocument();
          // The layout is one EMAILS root with one Item per address, and each Item has five child
          // elements. The writer escapes special characters in the values.
          xw.WriteStartElement("EMAILS");
          foreach (RegisteredEmail item in result.Emails)
          {
            xw.WriteStartElement("Item");
            xw.WriteElementString("Email", item.Email);
            xw.WriteElementString("Text1", item.Text1);
            xw.WriteElementString("Text2", item.Text2);
            xw.WriteElementString("Text3", item.Text3);
            xw.WriteElementString("AddedOn", item.AddedOn.ToString());
            xw.WriteEndElement();
          }
          // Closes any elements that are still open, including the EMAILS root.
          xw.WriteEndDocument();
          xw.Close();
        }
      }
      catch (Exception ex)
      {
        StandardHTMLDialog.Show(ParentForm.Text, ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }
    /// <summary>
    /// Nacte web sluzbu z WWW paralezu Inshopu
    /// </summary>
    private NewsResult DownloadAddress()
    {
      string Username, Password;
      // The configuration supplies both the server host and the credentials sent with the request.
      string www = GetWWW(out Username, out Password);
      NewsService.NewsService historyService = new NewsService.NewsService();
      // The host from configuration is put into a fixed plain-HTTP path to the news web service.
      historyService.Url = string.Format("http://{0}/inshop/webservices/newsservice.asmx", www);
      // The returned NewsResult carries the success flag, an error text and the registered e-mails
      // used by both writers.
      return historyService.GetXml(Username, Password);
    }
    #endregion
    #region textbox click
    #region zobrazit nadpis
    private void chbCaption_CheckedChanged(object sender, EventArgs e)
    {
      if (!_DisableEvents)
      {
        this.tag.SetTagValue("Caption_Enabled", this.cbShowCaption.Checked);
        DataChanged();
      }
    }
    #endregion
    #endregion

    #region Tag Positionform
    /// <summary>
    /// opsluhuje nastaveni formulare mailing
    /// </summary>
    private void rbFooterOnlyFooter_CheckedChanged(object sender, EventArgs e)
    {
      // All three radio buttons share this handler. Switching buttons fires it for both the
      // unchecked and the checked one, and each call writes the value that matches the button now
      // checked: "footer", "cols" or "footerandcols", the same strings UpdateGuiData reads.
      if (!_DisableEvents)
      {
        if (rbFooterOnlyFooter.Checked) tag.SetTagValue("Footer", "footer");
        else if (rbFooterColls.Checked) tag.SetTagValue("Footer", "cols");
        else tag.SetTagValue("Footer", "footerandcols");
        DataChanged();
      }
      // The column choice matters only when the form also appears in a column, so it is disabled
      // for the footer-only option.
      lblFormPosition.Enabled = !rbFooterOnlyFooter.Checked;
      cbFormPosition.Enabled = !rbFooterOnlyFooter.Checked;
    }
    #endregion
  }
}
