/*
 * Lets the user browse text groups and their user texts in a tree and edit the value of the
 * selected text for the active profile and language. The constructor creates the layout module,
 * localizes the controls, builds the tree with LoadTexts, and then loads profiles, which refreshes
 * the node icons through UpdateTexts. Selecting a node runs ShowTextInfo to fill the edit fields.
 * Edits enable the update button, and tvTexts_BeforeSelect may save the pending edit, depending on
 * the auto-save mode, before the selection moves. A shared counter, eventsLock, makes change
 * handlers ignore changes the code makes itself. Search walks a flattened copy of the tree, and
 * export and import are passed to another module through the inter-module invoker.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.UrlReferences;
using Quaretix.InShop.LayoutModule;
using System.IO;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.Utils;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	public partial class ModuleControl : UserControl
	{
    /// <summary>
    /// Guids of files written while images in the edited HTML were parsed. It is passed by ref to
    /// ParseAndSaveImages, reset to null on each selection, and emptied by removeInsertedFiles
    /// after those files are deleted.
    /// </summary>
    List<Guid> _insertedFiles;
    /// <summary>
    /// Image references of the selected text across all languages, recorded before editing so
    /// removeUnusedDescriptionImages can compare them with the state after a save. Null means no
    /// snapshot has been taken yet for the current selection.
    /// </summary>
    List<KeyValuePair<int, string>> _prevDescriptionImages;
    /// <summary>
    /// Set to null wherever the description snapshot is reset or taken, and passed by ref to
    /// RemoveUnusedDescriptionImages together with _prevDescriptionImages.
    /// </summary>
    List<KeyValuePair<int, string>> _prevEnhDescriptionImages;

		/// <summary>
		/// Created once in CreateComponentsEx. It supplies profiles, text groups, new user texts
		/// and identifier lookups, so it must exist before UpdateGUI, LoadTexts or LoadProfiles
		/// run.
		/// </summary>
		private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
		private ProfileCollection profiles;
    /// <summary>
    /// Cache of the distinct template sets used by the skins of all profiles. LoadTexts rebuilds it
    /// on every call, and isUsedTemplate and isTextVisible build it only when it is still null.
    /// </summary>
    private List<TemplateSet> _usedTemplates;
    /// <summary>
    /// Created on first use. Later calls reuse it, so the options file is read again only when a
    /// forced reload is requested.
    /// </summary>
    private TemplateOptionsProvider templateOptionsProvider;

    /// <summary>
    /// Nesting counter rather than a flag, so nested locks balance. Example: the view combo handler
    /// locks (1), LoadTexts selects a node, ShowTextInfo locks again (2) and unlocks (1), and the
    /// handler's finally returns the count to 0.
    /// </summary>
    private int eventsLock = 0;
    /// <summary>
    /// Property names handed to FormPlacementManager.LoadProperties, so the auto-save mode and its
    /// temporary marker and timestamp are restored together.
    /// </summary>
    private string[] PropertiesToSave = new string[] { "AutoSaveChanges",  "AutoSaveIsTemporary", "AutoSaveAskedTime" };
    /// <summary>
    /// Copied into BusinessCore.ActiveProfile by UpdateTexts, and that active profile decides which
    /// language texts are read for icons and search.
    /// </summary>
    private Profile SelectedProfile = null;

    /// <summary>
    /// Ask shows a question in tvTexts_BeforeSelect, Always saves the pending edit without asking,
    /// and Never skips the save.
    /// </summary>
    public enum AutoSaveModeEnum { Ask, Always, Never};

    /// <summary>
    /// The order matches the four items added to both view combos. getSelectedPriority relies on
    /// index 0 to 3 mapping to these values in turn.
    /// </summary>
    public enum TextPriorityEnum { Merchant, Navigation, System, All };

		/// <summary>
		/// The order of calls matters. UpdateGUI fills the view combos while events are locked, so
		/// their handler does not rebuild the tree too early. LoadTexts runs before LoadProfiles
		/// because UpdateTexts returns at once on an empty tree.
		/// </summary>
		public ModuleControl()
		{
			InitializeComponent();

			CreateComponentsEx();
			UpdateGUI();
			LoadTexts();
			LoadProfiles();

      //--- add toolstrip for importing and exporting data
      DataExchangeStrip DES = new DataExchangeStrip();
      // Index 3 places the exchange strip after the search label, search box and search button,
      // and before the first separator.
      toolStrip2.Items.Insert(3, DES);
      // Full download, full upload and upload of changes are turned on, while download of changes
      // and synchronization are off. Infrastructure is assigned before LoadStrips reads the
      // structure.
      DataExchangeStrip.SyncStructure ss = default(DataExchangeStrip.SyncStructure);
      ss.DownloadAll = true;
      ss.SyncType = "LAYOUT";
      ss.UploadAll = true;
      ss.UploadChanges = true;
      ss.DownloadChanges = false;
      ss.SyncEnabled = false;
      DES.Infrastructure = InstanceInfo.Infrastructure;
      DES.LoadStrips(ss);
		}


    /// <summary>
    /// Each call must be matched by unlockEvents in a finally block. Otherwise the counter stays
    /// above zero and every guarded handler stops reacting.
    /// </summary>
    private void lockEvents()
    {
      eventsLock++;
    }


    private void unlockEvents()
    {
      // The counter never drops below zero, so an extra unlock has no effect.
      if (eventsLock > 0) eventsLock--;
    }


    private bool isEventsLocked()
    {
      return eventsLock > 0;
    }

    
    private void CreateComponentsEx()
    {
      layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(InstanceInfo.Infrastructure.DbEngine,InstanceInfo.Infrastructure.LogObject,InstanceInfo.Infrastructure.CacheManager, InstanceInfo.Infrastructure.BusinessCore);
    }


    /// <summary>
    /// After the stored properties are restored, a temporary Always or Never choice from an earlier
    /// day falls back to Ask, using the same test as tvTexts_BeforeSelect.
    /// </summary>
    public void LoadSettings()
    {
      InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, string.Empty, PropertiesToSave);

      if(AutoSaveChanges != AutoSaveModeEnum.Ask && AutoSaveIsTemporary)
      {
        if (needResetTemporaryAutoSave())
          AutoSaveChanges = AutoSaveModeEnum.Ask;
      }
    }


    /// <summary>
    /// No property list is passed here, so what gets stored is decided by FormPlacementManager for
    /// this control.
    /// </summary>
    public void SaveSettings()
    {
      InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, string.Empty);
    }


    /// <summary>
    /// Runs under the event lock, so setting SelectedIndex on the two view combos and assigning the
    /// auto-save mode do not trigger LoadTexts or enable the update button. Assigning
    /// AutoSaveChanges also sets the split button's image and tooltip through the property setter.
    /// </summary>
    private void UpdateGUI()
    {
      lockEvents();
      try
      {
        AutoSaveChanges = AutoSaveModeEnum.Ask;

        tpStructure.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1127);
        tpSlimProfile.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1128);
        tpSlimText.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1129);
        gbText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1125);
        btnUpdateText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1126);
        tpText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1130);
        tpSlimTextEdit.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1131);
        lblDefText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1132);
        cbUseText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1133);
        // The chained assignment gives the button the same string for its caption and its tooltip.
        btnAddText.ToolTipText = btnAddText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1197);
        btnDeleteText.ToolTipText = btnDeleteText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1198);
        textEditToolBar1.btnEdit.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2847);
        textEditToolBar1.btnLoadFile.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2848);

        tsSearchLabel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2251);

        leTextID.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1509);
        leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1510);

        // These four items must stay in TextPriorityEnum order. tsSelView2 gets the same list so
        // that both combos can mirror each other by index.
        tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2236));
        tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2237));
        tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2238));
        tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2239));

        tsSelView2.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2236));
        tsSelView2.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2237));
        tsSelView2.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2238));
        tsSelView2.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2239));

        tsSelView.SelectedIndex = 0;
        tsSelView2.SelectedIndex = 0;

        tsSelView2.ToolTipText = getText("tsSelView.ToolTipText");
        tsSelViewLabel.Text = getText("tsSelViewLabel");

        AVLabeledEdit.SetWidthOfComboBox(tsSelView);
        AVLabeledEdit.SetWidthOfComboBox(tsSelView2);

        // Only the exact value "1" shows the add and remove buttons. A missing key or any other
        // value hides them, and ShowTextInfo also uses that visibility to decide whether
        // non-built-in texts are editable.
        string cfgAllowed = "0";
        if (InstanceInfo.Infrastructure.ConfigManager.ValueExists("Restrictions", "AddTexts"))
          cfgAllowed = InstanceInfo.Infrastructure.ConfigManager.ReadValue("Restrictions", "AddTexts");
        tsAddText.Visible = tsRemoveText.Visible = cfgAllowed == "1"; // default is "0"

        textEditToolBar1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
        textEditToolBar1.FormPlacementManager = InstanceInfo.Infrastructure.FormPlacementManager;

        btnExportData.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2924);
        btnImportData.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2925);

        btnExportData.ToolTipText = getText("btnExportData.ToolTipText");
        btnImportData.ToolTipText = getText("btnImportData.ToolTipText");
        btnImportCSVData.ToolTipText = btnImportCSVData.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2927);
        btnImportXmlData.ToolTipText = btnImportXmlData.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2926);

        avGradientPanel2.DoubleBufferedEnabled = false;
        ThemeColorManager.ThemeForm(this);

        tsAutoSaveMain.Text = getText("tsAutoSave.Ask");
        tsAutoSaveAlways.Text = getText("tsAutoSave.Always");
        tsAutoSaveNever.Text = getText("tsAutoSave.Never");

      }
      finally { unlockEvents(); }
    }

    /// <summary>
    /// The profile is stored before the lock check, so SelectedProfile stays current even when the
    /// selection is changed by code. Only unlocked changes refresh the icons.
    /// </summary>
    private void cbProfiles_SelectedIndexChanged(object sender, EventArgs e)
    {
      SelectedProfile = cbProfiles.SelectedItem as Profile;
      if (isEventsLocked()) return;

      UpdateTexts();
    }

    /// <summary>
    /// Also wired to tbOriginalText. Only edits made while unlocked enable the button, because
    /// ShowTextInfo fills these boxes under the lock and then disables it.
    /// </summary>
    private void tbText_TextChanged(object sender, EventArgs e)
    {
      if (!isEventsLocked())
        btnUpdateText.Enabled = true;
    }

    /// <summary>
    /// Shared by both HTML boxes. It trims leading and trailing whitespace when focus leaves.
    /// </summary>
    private void tbText_Leave(object sender, EventArgs e)
    {
      ((TextBox)sender).Text = ((TextBox)sender).Text.Trim();
    }

    /// <summary>
    /// With exactly one profile, that profile is selected directly and the profile picker and its
    /// header are hidden, so no selection event runs UpdateTexts here. With zero profiles the
    /// picker is shown empty and SelectedProfile is left unchanged.
    /// </summary>
    private void LoadProfiles()
    {
      this.profiles = layoutModule.GetProfiles();

      if (profiles.Count == 1)
      {
        SelectedProfile = profiles[0] as Profile;
        tpSlimProfile.Visible = false;
        panel2.Visible = false;
      }
      else
      {
        tpSlimProfile.Visible = true;
        panel2.Visible = true;

        cbProfiles.BeginUpdate();
        try
        {
          cbProfiles.Items.Clear();
          for (int i = 0; i <= profiles.Count - 1; i++)
            cbProfiles.Items.Add(profiles[i]);

          if (profiles.Count > 0)
          {
            // This fires cbProfiles_SelectedIndexChanged. At this point in the constructor the
            // tree is already loaded, so UpdateTexts runs against the profile that the handler
            // has just set.
            cbProfiles.SelectedIndex = 0;
            // Reassigns the same profile the selection handler has just stored.
            SelectedProfile = cbProfiles.SelectedItem as Profile;
          }
        }
        finally { cbProfiles.EndUpdate(); }
      }
    }


    /// <summary>
    /// Walks every group node and looks up each child's UserText by IDUserText in the group's
    /// SelectedUserTexts. Not found gives image 0, found with UseUserText false gives 1, and found
    /// with UseUserText true gives 2. Example: a child with ID 15 that is listed and uses its own
    /// text gets image 2. Because it ends by re-showing the selected text, it also resets the image
    /// snapshot for that text.
    /// </summary>
    public void UpdateTexts()
    {
      // An empty tree means nothing to mark, and it also skips refreshing the edit panel.
      if (tvTexts.Nodes.Count == 0) return;

      tvTexts.BeginUpdate();
      try
      {
        // je treba nastavit profil, jinak selectedUserTexts nebude mit nactene textlanguage (pokud jsou v db)
        // a AllUserTexts nebude moci z selectedUserTexts zjistit, ze ma provazat existujici selectedUserText
        // s novym AllUserText, protoze selectedUserText je o jeden profil pozadu a nastavi se z nej false!
        TextGroup tg;
        // NextNode moves only across top-level group nodes. The inner loop covers their text
        // children, since the tree has just these two levels.
        TreeNode tn = tvTexts.Nodes[0];
        while (tn != null)
        {
          tg = (tn.Tag as TextGroup);
          InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = SelectedProfile;

          UserTextForGroupCollection utgc = tg.SelectedUserTexts;
          bool isOk = false;
          bool useText = false;
          // The inner search breaks at the first ID match. isOk is reset for each child so that an
          // earlier match does not carry over.
          for (int i = 0; i <= tn.Nodes.Count - 1; i++)
          {
            isOk = false;
            for (int j = 0; j <= utgc.Count - 1; j++)
            {
              if (((UserText)utgc[j]).IDUserText.CompareTo(((UserText)tn.Nodes[i].Tag).IDUserText) == 0)
              {
                useText = ((UserText)utgc[j]).UserLanguageText.UseUserText;
                isOk = true;
                break;
              }
            }

            if (isOk)
            {
              if (useText == false)
              {
                tn.Nodes[i].ImageIndex = 1;
                tn.Nodes[i].SelectedImageIndex = 1;
              }
              else
              {
                tn.Nodes[i].ImageIndex = 2;
                tn.Nodes[i].SelectedImageIndex = 2;
              }
            }
            else
            {
              tn.Nodes[i].ImageIndex = 0;
              tn.Nodes[i].SelectedImageIndex = 0;
            }
          }
          tn = tn.NextNode;
        }
      }
      finally { tvTexts.EndUpdate(); }

      // Re-reads the selected text so the checkbox and the fields reflect the profile that has
      // just been applied.
      if (tvTexts.SelectedNode != null)
        ShowTextInfo();
    }

    /// <summary>
    /// First gathers distinct skins from every skin usage condition of every profile, keyed by
    /// IDSkin with the first one kept. It then keeps distinct template sets by IDTemplateSet and
    /// skips skins without one. Example: skin 7 and skin 9 both using template set 3 across two
    /// profiles give a single entry.
    /// </summary>
    private List<TemplateSet> getUsedTemplateSets()
    {
      List<TemplateSet> retVal = new List<TemplateSet>();
      Dictionary<int, bool> tmp = new Dictionary<int, bool>();

      Dictionary<int, Skin> skins = new Dictionary<int, Skin>();
      ProfileCollection pfls = layoutModule.GetProfiles();

      foreach (Profile pfl in pfls)
      {
        foreach (SkinUsageCondition suc in pfl.AllSkinUsageConditions)
          if (!skins.ContainsKey(suc.IDSkin))
            skins.Add(suc.IDSkin, suc.Skin);
      }

      int idSkin;
      Skin skin;
      foreach (var key in skins.Keys)
      {
        idSkin = key;
        skin = skins[idSkin];

        if (skin.TemplateSet != null)
        {
          if (!tmp.ContainsKey(skin.TemplateSet.IDTemplateSet))
          {
            retVal.Add(skin.TemplateSet);
            tmp.Add(skin.TemplateSet.IDTemplateSet, true);
          }
        }
      }

      return retVal;
    }


    /// <summary>
    /// The comparison ignores case by lowering both names. The cache is built on first use.
    /// </summary>
    private bool isUsedTemplate(string name)
    {
      if (_usedTemplates == null)      
        _usedTemplates = getUsedTemplateSets();

      foreach (TemplateSet tmpl in _usedTemplates)
        if (tmpl.Name.ToLower() == name.ToLower())
          return true;

      return false;
    }


    private static string getTemplateOptionsXmlFileName()
    {
      // The config folder is resolved one level above the designer's Bin folder.
      string templateOptCfgDir = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Bin, @"..\config");
      return Path.Combine(templateOptCfgDir, "TemplateOptions_cfg.xml");
    }


    /// <summary>
    /// A new provider is made when none exists or when a reload is forced. Load is called only if
    /// the options file exists.
    /// </summary>
    private void EnsureTemplateOptionsXmlLoaded(bool force)
    {
      string filename;
      if ((templateOptionsProvider == null) || (force == true))
      {
        templateOptionsProvider = new TemplateOptionsProvider();
        filename = getTemplateOptionsXmlFileName();
        if (File.Exists(filename))
        {
          templateOptionsProvider.Load(filename);
        }
      }
    }


    /// <summary>
    /// When the options could not be loaded, every text counts as visible. Otherwise the provider
    /// decides using the cached template sets.
    /// </summary>
    private bool isTextVisible(UserText userText)
    {
      EnsureTemplateOptionsXmlLoaded(false);
      if ((templateOptionsProvider == null) || (templateOptionsProvider.Loaded == false))
        return true;

      if(_usedTemplates == null)
        _usedTemplates = getUsedTemplateSets();


      return templateOptionsProvider.getIsUserTextVisible(userText, _usedTemplates);

    }

    /// <summary>
    /// Reads only tsSelView, because the shared handler keeps tsSelView2 at the same index. Index
    /// -1 or any unexpected value falls back to Merchant.
    /// </summary>
    private TextPriorityEnum getSelectedPriority()
    {
      switch (tsSelView.SelectedIndex)
      {
        case 0: 
          return TextPriorityEnum.Merchant;
        case 1:
          return TextPriorityEnum.Navigation;
        case 2:
          return TextPriorityEnum.System;
        case 3:
          return TextPriorityEnum.All;
      }
      return TextPriorityEnum.Merchant;
    }


    /// <summary>
    /// Merchant, Navigation and System map to 1, 2 and 3. All maps to int.MinValue, which is
    /// assigned to the collection's Priority in LoadTexts.
    /// </summary>
    private int getPriorityAsInt(TextPriorityEnum priority)
    {
      switch (priority)
      {
        case TextPriorityEnum.Merchant:
          return 1;
        case TextPriorityEnum.Navigation:
          return 2;
        case TextPriorityEnum.System:
          return 3;
        case TextPriorityEnum.All:
          break;
      }
      return int.MinValue;
    }


    /// <summary>
    /// Rebuilds the whole tree from the database. A group is added only if at least one of its
    /// texts passes isTextVisible. Texts start with image 0 until UpdateTexts sets their real
    /// icons. Selecting the first group at the end fires AfterSelect, and ShowTextInfo then hides
    /// the edit box because a group node is selected.
    /// </summary>
    public void LoadTexts()
    {
      tvTexts.BeginUpdate();
      try
      {
        Cursor = Cursors.WaitCursor;

        // Refreshed on every rebuild so that visibility reflects the current skins of all
        // profiles.
        _usedTemplates = getUsedTemplateSets();

        tvTexts.Nodes.Clear();

        TextGroupCollection texts = layoutModule.GetTextGroups();
        texts.OrderByPriority = true;

        foreach (TextGroup tg in texts)
        {
          TreeNode tn = new TreeNode();
          tn.Tag = tg;
          tn.ImageIndex = 3;
          tn.SelectedImageIndex = 3;
          tn.Text = tg.ISObject.TextID;

          AllUserTextForGroupCollection utgc = tg.AllUserTexts;
          utgc.OrderByPriority = true;
          // The filter chosen in the view combo limits which texts the group's collection yields.
          TextPriorityEnum selectedPriority  = getSelectedPriority();
          utgc.Priority = getPriorityAsInt(selectedPriority);
          
          
          if (utgc.Count > 0)
          {

            foreach (UserText ut in utgc)
            {
              // je viditelna jen pokud je pouzita v nektere ze sablon pouzivanych nektery nastavenym layoutem
              if (isTextVisible(ut))
              {
                TreeNode userTextNode = new TreeNode();
                userTextNode.Tag = ut;
                // Text nodes use the control's regular font, while group nodes keep the tree's
                // bold font set in the designer.
                userTextNode.NodeFont = this.Font;
                userTextNode.Text = ut.ISObject.TextID;
                userTextNode.ImageIndex = 0;
                userTextNode.SelectedImageIndex = 0;
                tn.Nodes.Add(userTextNode);
              }
            }

            // pridani do tree
            if (tn.Nodes.Count > 0)
            {
              tvTexts.Nodes.Add(tn);
              tn.Collapse();
            }
          }
        }

        if (tvTexts.Nodes.Count > 0)
          tvTexts.SelectedNode = (TreeNode)tvTexts.Nodes[0];
      }
      finally { 
        Cursor = Cursors.Default;
        tvTexts.EndUpdate();
      }
    }

    /// <summary>
    /// Shows each profile's TextID in the picker instead of the object's default string.
    /// </summary>
    private void cbProfiles_Format(object sender, System.Windows.Forms.ListControlConvertEventArgs e)
    {
      e.Value = ((Quaretix.InShop.LayoutModule.Profile)e.ListItem).ISObject.TextID;
    }

    private void tvTexts_AfterSelect(object sender, TreeViewEventArgs e)
    {
      ShowTextInfo();
    }

    /// <summary>
    /// Runs under the event lock, so filling the fields does not mark the text as changed. For a
    /// text node it resets image tracking, takes a fresh image snapshot, writes the text's images
    /// to the temp folder for the editor toolbar, sets read-only states and fills the fields. For a
    /// group node it hides the edit box.
    /// </summary>
    private void ShowTextInfo()
    {
      lockEvents();
      try
      {
        if (tvTexts.SelectedNode == null)
        {
          // With no selection, both the add and remove buttons are disabled.
          tsAddText.Enabled = tsRemoveText.Enabled = false;
          return;
        }
        else
          tsAddText.Enabled = true;

        if (tvTexts.SelectedNode.Level > 0)
        {
          // These are reset so that the snapshot and the list of inserted files belong to the
          // newly selected text.
          _insertedFiles = null;
          _prevDescriptionImages = null;
          _prevEnhDescriptionImages = null;

          UserText utgc = (UserText)tvTexts.SelectedNode.Tag;

          HtmlImageHelper imgHelper = new HtmlImageHelper(utgc, InstanceInfo.Infrastructure, GetSelectedLanguage());
          // Because the snapshot was just cleared, it is always taken again here, before any
          // editing.
          EnsurePrevDescriptionImages(imgHelper);
          string tempDir = InstanceInfo.Infrastructure.DesignerPaths.Temp;
          imgHelper.SaveImagesToDir(tempDir);

          textEditToolBar1.InsertImageEnabled = true;
          textEditToolBar1.LocalImages = imgHelper.GetDescriptionPictures();
          textEditToolBar1.LocalImagesRoot = tempDir;
          // Built-in texts cannot be removed.
          tsRemoveText.Enabled = !utgc.ISObject.BuiltIn;

          // Read-only is the default. Only when the add and remove feature is turned on in the
          // configuration can a non-built-in text's name, identifier and default text be edited.
          leTextID.ReadOnly = true;
          leTextIdentifier.ReadOnly = true;
          tbOriginalText.ReadOnly = true;

          if (tsRemoveText.Visible)
          {
            leTextID.ReadOnly = utgc.ISObject.BuiltIn;
            leTextIdentifier.ReadOnly = utgc.ISObject.BuiltIn;
            tbOriginalText.ReadOnly = utgc.ISObject.BuiltIn;
          }
          // A text with no language value for the active profile shows a placeholder default text,
          // an unchecked checkbox and an empty value, but still shows its name and identifier.
          if (utgc.UserLanguageText != null)
          {
            tbOriginalText.HtmlText = utgc.UserLanguageText.DefaultText;
            cbUseText.Checked = utgc.UserLanguageText.UseUserText;
            tbText.HtmlText = utgc.UserLanguageText.Text;
            leTextID.Text = utgc.ISObject.TextID;
            leTextIdentifier.Text = utgc.UserTextIdentifier;
          }
          else
          {
            tbOriginalText.HtmlText = InstanceInfo.Infrastructure.LanguageManager.GetString(73);
            cbUseText.Checked = false;
            tbText.HtmlText = string.Empty;
            leTextID.Text = utgc.ISObject.TextID;
            leTextIdentifier.Text = utgc.UserTextIdentifier;
          }
          // tbText is editable only when the text's own value is used. Setting cbUseText.Checked
          // above also fires its handler, which toggles the editor toolbar but cannot enable the
          // button while locked.
          tbText.Enabled = cbUseText.Checked;
          tbOriginalText.Enabled = true;
          btnUpdateText.Enabled = false;
          gbText.Visible = true;
        }
        else
        {
          gbText.Visible = false;
          tsAddText.Enabled = false;
        }
      }
      finally { unlockEvents(); }
    }

		/// <summary>
		/// Checks in turn that the name is not empty, that the identifier is not empty, and that no
		/// other text uses the identifier. Each failure shows an error, focuses the field and stops
		/// without saving. It is also called from tvTexts_BeforeSelect, where SelectedNode is still
		/// the old node, so the pending edit is saved to the text being left.
		/// </summary>
		private void btnUpdateText_Click(object sender, EventArgs e)
		{
			if (tvTexts.SelectedNode == null) return;

			UserText utgc = (UserText)tvTexts.SelectedNode.Tag;

			// It checks the UserText object, not the edit box. The Leave handlers of the name and
			// identifier fields copy their values into that object when focus moves.
			if (utgc.ISObject.TextID == String.Empty)
			{
				StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512), InstanceInfo.Infrastructure.LanguageManager.GetString(1511), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				leTextID.Focus();
				return;
			}

      if (utgc.UserTextIdentifier == String.Empty)
      {
        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512), InstanceInfo.Infrastructure.LanguageManager.GetString(1513), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        leTextIdentifier.Focus();
        return;
      }

      // The text's own key is passed along with the identifier so that the check is made against
      // the existing text.
      if (TextIdentifierExists(utgc.UserTextIdentifier, utgc.PrimaryKey))
      {
        StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512), String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1514), utgc.UserTextIdentifier), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        leTextIdentifier.Focus();
        return;
      }

            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // Has no effect when ShowTextInfo already took the snapshot. Otherwise it records
                // the image state before anything is saved.
                EnsurePrevDescriptionImages();
              
              
                string userText = tbText.HtmlText;
                // The HTML returned by the image parser, not the raw box content, is what gets
                // stored. Files it saves are recorded in _insertedFiles.
                userText = parseImagesInHtml(tbText.HtmlText);

                if (utgc.UserLanguageText != null)
                {
                    // PrepareForUpdate is called before any field changes, in both branches.
                    utgc.PrepareForUpdate();

                    utgc.UserLanguageText.UseUserText = cbUseText.Checked;
                    utgc.UserLanguageText.Text = userText;
                    // The default text is written only for non-built-in texts, so a built-in
                    // default is never overwritten from the read-only box.
                    if (!utgc.ISObject.BuiltIn)
                        utgc.UserLanguageText.DefaultText = tbOriginalText.HtmlText;
                    
                    utgc.Save(false);
                   
                }
                else
                {
                    // When no language value exists for the active profile and language, one is
                    // created before its fields are filled.
                    utgc.PrepareForUpdate();
                    utgc.CreateUserLanguageText();
                    utgc.UserLanguageText.UseUserText = cbUseText.Checked;
                    utgc.UserLanguageText.Text = userText;
                    if (!utgc.ISObject.BuiltIn)
                        utgc.UserLanguageText.DefaultText = tbOriginalText.HtmlText;

                    utgc.Save(false);
                }

                // if done by hand, update in edit box
                if (tbText.HtmlText != userText)
                    tbText.HtmlText = userText;


                // This runs after the save, so the comparison with the earlier snapshot sees the
                // references that are now stored.
                removeUnusedDescriptionImages();

                ((TextGroup)tvTexts.SelectedNode.Parent.Tag).Save();
                (((TextGroup)tvTexts.SelectedNode.Parent.Tag).SelectedUserTexts).Refresh();

                // The node caption follows TextID, which leTextID_Leave may have changed.
                tvTexts.SelectedNode.Text = utgc.ISObject.TextID;
                btnUpdateText.Enabled = false;

                // Refreshes the icons for the new UseUserText state and re-shows the text, which
                // disables the button again.
                UpdateTexts();
            }
            finally
            {
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
		}

    /// <summary>
    /// This is not guarded by the lock, so the enabled state of the editor and its toolbar follows
    /// the checkbox even while ShowTextInfo fills it.
    /// </summary>
    private void cbUseText_CheckedChanged(object sender, EventArgs e)
    {
      tbText.Enabled = cbUseText.Checked;
      textEditToolBar1.Enabled = cbUseText.Checked;

      if (!isEventsLocked())
        btnUpdateText.Enabled = true;
    }


    private void btnAddText_Click(object sender, EventArgs e)
    {
      AddNewText();
    }


    /// <summary>
    /// Prompts for a name, offering a default built from the current time without zero padding.
    /// Example: at 9:05:07 the pieces are "9", "5" and "7", giving "957" as the format argument.
    /// Cancelling the prompt returns. A taken identifier shows an error where OK prompts again
    /// (mode 0) and Cancel aborts (mode 2). A free identifier ends the loop (mode 1).
    /// </summary>
    private void AddNewText()
    {
      if (tvTexts.SelectedNode == null) return;

      string generatedName = String.Empty;

      short displayMode = 0;
      do
      {
        generatedName = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1202), (DateTime.Now.Hour.ToString() + DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString()));
        if (!Quaretix.InShop.Designer.GUI.Dialogs.InputQuery.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1199), InstanceInfo.Infrastructure.LanguageManager.GetString(1200), " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1201), InstanceInfo.Infrastructure.LanguageManager.GetString(1200), generatedName, InstanceInfo.Infrastructure, out generatedName)) return;
        // Uniqueness is checked on the normalized form, the same form later stored as
        // UserTextIdentifier.
        if (TextIdentifierExists(Quaretix.Utils.DiacriticRemover.NormalizeToStringIdentifier(generatedName)))
        {
          if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512), String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1514), generatedName), System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.OK)
            displayMode = 0;
          else
            displayMode = 2;
        }
        else
          displayMode = 1;
      } while (displayMode == 0);

      if (displayMode == 2) return;


      TextGroup tg;
      // The new text goes into the selected group, or into the parent group when a text node is
      // selected.
      if (tvTexts.SelectedNode.Level == 0)
        tg = (TextGroup)tvTexts.SelectedNode.Tag;
      else
        tg = (TextGroup)tvTexts.SelectedNode.Parent.Tag;

      Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      try
      {
        // The text is saved with UseUserText off and a placeholder default text before being added
        // to the group, and the group is then saved.
        UserText utgc = (UserText)layoutModule.CreateUserText();
        utgc.PrepareForUpdate();
        utgc.ISObject.TextID = generatedName;
        utgc.UserTextIdentifier = Quaretix.Utils.DiacriticRemover.NormalizeToStringIdentifier(generatedName);
        utgc.CreateUserLanguageText();
        utgc.UserLanguageText.UseUserText = false;
        utgc.UserLanguageText.DefaultText = InstanceInfo.Infrastructure.LanguageManager.GetString(1203);
        utgc.Save(false);

        tg.PrepareForUpdate();
        tg.Add(utgc);

        tg.Save();

        // The tree is rebuilt and recoloured. If the priority filter or template visibility hides
        // the new text, SelectText finds nothing and the first group stays selected.
        LoadTexts();
        UpdateTexts();

        SelectText(utgc.PrimaryKey);
      }
      finally { Cursor.Current = System.Windows.Forms.Cursors.Default; }
    }

    /// <summary>
    /// Searches only the text nodes under each group, compares the given key with each text's
    /// IDUserText, and selects the first match. That selection raises the tree's select events.
    /// </summary>
    private void SelectText(int textID)
    {
      for (int i = 0; i <= tvTexts.Nodes.Count - 1; i++)
      {
        for (int j = 0; j <= tvTexts.Nodes[i].Nodes.Count - 1; j++)
        {
          if (((UserText)tvTexts.Nodes[i].Nodes[j].Tag).IDUserText == textID)
          {
            tvTexts.SelectedNode = tvTexts.Nodes[i].Nodes[j];
            return;
          }
        }
      }
    }


    /// <summary>
    /// Ignores an empty selection or a group node. Otherwise it marks the text as deleted, saves it
    /// and rebuilds the tree without asking for confirmation.
    /// </summary>
    private void btnDeleteText_Click(object sender, EventArgs e)
    {
      if (tvTexts.SelectedNode == null || tvTexts.SelectedNode.Tag is TextGroup) return;

      Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      try
      {
        UserText utgc = (UserText)tvTexts.SelectedNode.Tag;
        utgc.PrepareForUpdate();
        utgc.SignedAsDeleted(false);
        utgc.Save(false);

        LoadTexts();
        UpdateTexts();
      }
      finally { Cursor.Current = System.Windows.Forms.Cursors.Default; }
    }

    /// <summary>
    /// Shared by the name and identifier fields. Unlocked edits enable the update button.
    /// </summary>
    private void leTextID_TextChanged(object sender, EventArgs e)
    {
      if (!isEventsLocked())
        btnUpdateText.Enabled = true;
    }

    /// <summary>
    /// Trims the name and writes it straight into the selected UserText. It reaches the database
    /// only when btnUpdateText_Click saves.
    /// </summary>
    private void leTextID_Leave(object sender, EventArgs e)
    {
      if (tvTexts.SelectedNode.Tag is TextGroup) return;

      leTextID.Text = leTextID.Text.Trim();

      UserText utgc = (UserText)tvTexts.SelectedNode.Tag;
      if (utgc == null) return;

      utgc.ISObject.TextID = leTextID.Text;
    }

    /// <summary>
    /// Normalizes the identifier and writes it into the UserText, then shows a red warning label
    /// when it is empty or used by another text. Otherwise it restores the normal label and colour.
    /// </summary>
    private void leTextIdentifier_Leave(object sender, EventArgs e)
    {
      if (tvTexts.SelectedNode.Tag is TextGroup) return;

      leTextIdentifier.Text = Quaretix.Utils.DiacriticRemover.NormalizeToStringIdentifier(leTextIdentifier.Text.Trim());

      UserText utgc = (UserText)tvTexts.SelectedNode.Tag;
      if (utgc == null) return;

      utgc.UserTextIdentifier = leTextIdentifier.Text;
      if (utgc.UserTextIdentifier == String.Empty)
      {
        leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1516);
        leTextIdentifier.Label.ForeColor = Color.Red;
      }
      else if (TextIdentifierExists(utgc.UserTextIdentifier, utgc.PrimaryKey))
      {
        leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1515);
        leTextIdentifier.Label.ForeColor = Color.Red;
      }
      else
      {
        leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1510);
        leTextIdentifier.Label.ForeColor = SystemColors.ControlText;
      }
      
    }

    /// <summary>
    /// Asks the database whether the identifier is already used. AddNewText uses this form because
    /// the new text has no key yet.
    /// </summary>
    private bool TextIdentifierExists(string id)
    {
      Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      bool retval = false;
      try
      {
        retval = layoutModule.IsUserTextInDB(id);
      }
      finally { Cursor.Current = System.Windows.Forms.Cursors.Default; }

      return retval;
    }

    /// <summary>
    /// Passes the existing text's key with the identifier. The editing paths use this form.
    /// </summary>
    private bool TextIdentifierExists(string id, int textID)
    {
      Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      bool retval;
      try
      {
        retval = layoutModule.IsUserTextInDB(id, textID);
      }
      finally { Cursor.Current = System.Windows.Forms.Cursors.Default; }

      return retval;
    }

    private void tsSelView_SelectedIndexChanged(object sender, EventArgs e)
    {
    }

    private void tpSlimText_Paint(object sender, PaintEventArgs e)
    {

    }

    /// <summary>
    /// Shared by both view combos. The lock stops the mirror assignment from re-entering this
    /// handler. After syncing the other combo, the tree is rebuilt with the new filter.
    /// </summary>
    private void tsSelView_SelectedIndexChanged_1(object sender, EventArgs e)
    {
      if (isEventsLocked()) return;

      lockEvents();
      try
      {
        if (sender == tsSelView)
          tsSelView2.SelectedIndex = tsSelView.SelectedIndex;
        else
          tsSelView.SelectedIndex = tsSelView2.SelectedIndex;

        LoadTexts();
      }
      finally { unlockEvents(); }
    }

    private void tsSearchLabel_Click(object sender, EventArgs e)
    {

    }

    private void btnSearch_Click(object sender, EventArgs e)
    {        
      DoSearch(SearchModeEnum.AutoContinue);
    }


    public enum SearchModeEnum { AutoContinue, Continue, FromStart};

    /// <summary>
    /// Does nothing for an empty or whitespace query. When a continued search reaches the end, the
    /// user is asked whether to restart from the top. If still nothing is found and the filter is
    /// not All, switching to All is offered and the search runs again from the start. The final
    /// not-found message appears unless the user declined either question.
    /// </summary>
    private void DoSearch(SearchModeEnum mode)
    {
      string text2Search = tsSearch.Text.Trim();
      if (text2Search != String.Empty)
      {
        SearchModeEnum usedMode = mode;
        TreeNode tn = FindText(text2Search, tvTexts.SelectedNode, mode, out usedMode);

        if (tn != null)
        {
          tvTexts.SelectedNode = tn;
          // Setting TopNode scrolls the match to the top of the visible tree.
          tvTexts.TopNode = tn;
        }
        else
        {
          bool toNextMessage = true;
          if (usedMode == SearchModeEnum.Continue)
          {
            DialogResult dr = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2253), String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2254), this.Text), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
              tn = FindText(text2Search, tvTexts.SelectedNode, SearchModeEnum.FromStart, out usedMode);
              if (tn != null)
              {
                tvTexts.SelectedNode = tn;
                tvTexts.TopNode = tn;
                return;
              }               
            }
            else
            {
              toNextMessage = false;
            }
          }

          if (getSelectedPriority() != TextPriorityEnum.All)
          {
            string priotityText = getText("TextFilter." + getSelectedPriority().ToString());
            string queryToggleToAllTextsWhenNotFound = String.Format(getText("queryToggleToAllTextsWhenNotFound"), text2Search, priotityText);
            DialogResult dr = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2253), queryToggleToAllTextsWhenNotFound, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
              // Setting index 3 fires the shared view handler, which mirrors the index and
              // rebuilds the tree with all texts before this search from the start.
              tsSelView.SelectedIndex = 3;
              tn = FindText(tsSearch.Text.Trim(), tvTexts.SelectedNode, SearchModeEnum.FromStart, out usedMode);
              if (tn != null)
              {
                tvTexts.SelectedNode = tn;
                tvTexts.TopNode = tn;
                return;
              }
            }
            else toNextMessage = false;

          }



          if(toNextMessage)
          StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2253), String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2255), tsSearch.Text.Trim()), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

        }
      }
    }

    /// <summary>
    /// Flattens the tree depth-first, each node followed by its children, so the list order matches
    /// the order shown in the tree.
    /// </summary>
    private void PrepareTreeCollection(ref List<TreeNode> nodes, TreeNode node)
    {
      nodes.Add(node);
      
      foreach (TreeNode subNode in node.Nodes)
        PrepareTreeCollection(ref nodes, subNode);
    }

    /// <summary>
    /// Only text nodes can match, so groups never do. The case-insensitive substring test covers
    /// the name, the identifier, and the language value for the active profile and language. The
    /// own text is checked only when UseUserText is set, while the default text is always checked.
    /// </summary>
    private bool FindInTreeNode(string Text, TreeNode node)
    {
      if (node.Tag != null && node.Tag is UserText)
      {
        UserText ut = node.Tag as UserText;
        if (ut.TextID.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1) return true;
        if (ut.UserTextIdentifier.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1) return true;
        UserLanguageText utl = ut.AllUserLanguageTexts.GetByProfileAndLang((InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile), InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage);
        if (utl != null)
        {
          if(utl.DefaultText.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1) return true;
          if(utl.UseUserText)
            if(utl.Text.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1) return true;
        }
      }
      return false;
    }


    /// <summary>
    /// Starts just after the selected node when the mode is not FromStart and either the mode is
    /// Continue or, for AutoContinue, the selected node itself matches. In every other case it
    /// starts at index 0. Example: for [G1, T1, T2, G2, T3] with T2 matching under AutoContinue,
    /// the scan starts at G2. If T2 did not match, it starts at G1 and usedMode stays FromStart, so
    /// no wrap-around question is asked.
    /// </summary>
    private TreeNode FindText(string Text, TreeNode SelectedNode, SearchModeEnum mode, out SearchModeEnum usedMode)
    {
      usedMode = SearchModeEnum.FromStart;
      // Load all nodes to list
      if (tvTexts.Nodes.Count > 0)
      {
        List<TreeNode> tnList = new List<TreeNode>();
        for (int i = 0; i < tvTexts.Nodes.Count; i++)
          PrepareTreeCollection(ref tnList, tvTexts.Nodes[i]);

        TreeNode tnFoundNode = SelectedNode;
        int tnOriginalIndex = -1;
        if (SelectedNode != null && mode != SearchModeEnum.FromStart)
        {
          if (mode == SearchModeEnum.Continue || FindInTreeNode(Text, SelectedNode))
          {
            tnOriginalIndex = tnList.IndexOf(tnFoundNode);
            if (tnOriginalIndex != -1)
              usedMode = SearchModeEnum.Continue;
          }
        }
        try
        {
          Cursor = System.Windows.Forms.Cursors.WaitCursor;
          for (int i = tnOriginalIndex + 1; i < tnList.Count; i++ )
          if (FindInTreeNode(Text, tnList[i]))
            return tnList[i];
        }
        finally { Cursor = System.Windows.Forms.Cursors.Default; }
      }
      return null;
    }

    private void tsSearch_Enter(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Wired to the control and to most child controls. F3 continues the search from the current
    /// node, and Ctrl+F moves focus to the search box when it can be selected.
    /// </summary>
    private void ModuleControl_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.F3) 
      {
        DoSearch(SearchModeEnum.Continue);
        e.SuppressKeyPress = true;
        e.Handled = true;
      }
      if (e.KeyCode == Keys.F && e.Control)
      {
        if (tsSearch.CanSelect)
        {
          tsSearch.Focus();
          e.SuppressKeyPress = true;
          e.Handled = true;
        }
      }
    }

    /// <summary>
    /// Enter runs the same search as the button, with AutoContinue, and F3 forces Continue.
    /// </summary>
    private void tsSearch_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Return)
        btnSearch_Click(sender, e);
      if (e.KeyCode == Keys.F3)
        DoSearch(SearchModeEnum.Continue);
      
    }

    /// <summary>
    /// Calls ExportData on the module identified by the fixed Guid, passing the data kind and this
    /// module instance's unique ID.
    /// </summary>
    private void btnExportData_Click(object sender, EventArgs e)
    {
      InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), "ExportData", new object[] { "UserText", InstanceInfo.ModuleInstance.ModuleUniqueID.ToString() });
    }

    private void btnImportData_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Calls the XML import of the same module. Unlike the CSV import, no icon refresh follows.
    /// </summary>
    private void btnImportXmlData_Click(object sender, EventArgs e)
    {
      InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), "ImportXMLData", new object[] { "UserText" });
    }

    private void btnImportCSVData_Click(object sender, EventArgs e)
    {
      InstanceInfo.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod(new Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}"), "ImportCSVData", new object[] { "UserText" });
      // UpdateTexts recolours only the nodes already in the tree. It does not rebuild the tree.
      UpdateTexts();
    }

    private void toolStrip2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {

    }

    /// <summary>
    /// Hovering moves focus to the tree, which raises Leave on the edit fields, so their values
    /// reach the UserText object before a click changes the selection.
    /// </summary>
    private void tvTexts_MouseEnter(object sender, EventArgs e)
    {   
      if(sender is TreeView)
      {
        TreeView tv = sender as TreeView;
        tv.Focus();
      }

    }

    /// <summary>
    /// Looks up the key with the "LayoutModuleConfigTexts." prefix. For example, "tsAutoSave.Ask"
    /// becomes "LayoutModuleConfigTexts.tsAutoSave.Ask". The bare key is returned when there is no
    /// language manager or the lookup gives null or empty.
    /// </summary>
    private string getText(string key)
    {
      if (InstanceInfo.Infrastructure.LanguageManager != null)
      {
        string retVal;
        retVal = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigTexts." + key);
        if (!String.IsNullOrEmpty(retVal))
          return retVal;
      }
      return key;
    }

    /// <summary>
    /// True when the stored time falls on an earlier day of the year or in an earlier year.
    /// Example: stored on day 100 and now day 101 gives true. Stored on day 360 of one year and now
    /// day 5 of the next fails the day test but passes the year test.
    /// </summary>
    private bool needResetTemporaryAutoSave()
    {
      return AutoSaveAskedTime.DayOfYear < DateTime.Now.DayOfYear || AutoSaveAskedTime.Year < DateTime.Now.Year;
    }

    /// <summary>
    /// Acts only when a text node is being left while the update button is enabled, which means it
    /// has unsaved edits. An expired temporary choice first falls back to Ask.
    /// </summary>
    private void tvTexts_BeforeSelect(object sender, TreeViewCancelEventArgs e)
    {
      if (tvTexts.SelectedNode != null && btnUpdateText.Enabled)
      {
        UserText ut = tvTexts.SelectedNode.Tag as UserText;
        if (ut != null)
        {
          bool saveIt = false;
          if (AutoSaveChanges != AutoSaveModeEnum.Ask && AutoSaveIsTemporary)
          {
            if (needResetTemporaryAutoSave())
            {
              AutoSaveChanges = AutoSaveModeEnum.Ask;
            }
          }

          if (AutoSaveChanges == AutoSaveModeEnum.Ask)
          {
            string captionText = getText("captionQuerySaveChangedText");
            string queryText = getText("querySaveChangedText");
            bool showOncePerTime = false;

            if (StandardHTMLDialog.Show(captionText, queryText, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, InstanceInfo.Infrastructure.LanguageManager, true, ref showOncePerTime) == DialogResult.Yes)
            {
              saveIt = true;
            }
            // Ticking the dialog's once option turns the answer into a temporary mode. Example:
            // Yes gives Always and No gives Never, stamped with the current time and stored until
            // the day changes.
            if (showOncePerTime)
            {
              if (saveIt)
                AutoSaveChanges = AutoSaveModeEnum.Always;
              else
                AutoSaveChanges = AutoSaveModeEnum.Never;
              AutoSaveIsTemporary = true;
              AutoSaveAskedTime = DateTime.Now;
              SaveSettings();
            }
          }
          else if (AutoSaveChanges == AutoSaveModeEnum.Always)
          {
            saveIt = true;
          }
          // The save runs before the selection moves, so btnUpdateText_Click still reads the old
          // node.
          if (saveIt)
            btnUpdateText_Click(sender, e);
        }
      }
    }

    /// <summary>
    /// Backing field for AutoSaveChanges. The setter also swaps the split button's image and
    /// tooltip to match the mode.
    /// </summary>
    private AutoSaveModeEnum autoSaveChanges = AutoSaveModeEnum.Ask;
    public AutoSaveModeEnum AutoSaveChanges 
    { 
      get { return autoSaveChanges; } 
      set { 
        autoSaveChanges = value;
        switch (value)
        {
          case AutoSaveModeEnum.Always:
            tsAutoSaveMain.ToolTipText = getText("tsAutoSave.Always.ToolTipText");
            tsAutoSaveMain.Image = Properties.Resources.drive_go;
            break;
          case AutoSaveModeEnum.Ask:
            tsAutoSaveMain.Image = Properties.Resources.drive_ask;
            tsAutoSaveMain.ToolTipText = getText("tsAutoSave.Ask.ToolTipText");            
            break;
          case AutoSaveModeEnum.Never:
            tsAutoSaveMain.Image = Properties.Resources.drive_error;
            tsAutoSaveMain.ToolTipText = getText("tsAutoSave.Never.ToolTipText");            
            break;
          default:
            break;
        }
      }
    }
    /// <summary>
    /// Set only when the mode comes from the once option in tvTexts_BeforeSelect. Choosing Always
    /// or Never from the menu clears it.
    /// </summary>
    bool _autoSaveIsTemporary = false;
    /// <summary>
    /// Holds DateTime's default value until a temporary choice is first stored.
    /// </summary>
    DateTime _autoSaveAskedTime;

    private void tsAutoSave_Click(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// A menu choice is permanent, so it does not expire at the change of day.
    /// </summary>
    private void tsAutoSaveAlways_Click(object sender, EventArgs e)
    {
      AutoSaveChanges = AutoSaveModeEnum.Always;
      AutoSaveIsTemporary = false;
    }

    /// <summary>
    /// Ask never expires, so the temporary flag is left as it is.
    /// </summary>
    private void tsAutoSaveAsk_Click(object sender, EventArgs e)
    {
      AutoSaveChanges = AutoSaveModeEnum.Ask;
    }

    private bool AutoSaveIsTemporary
    {
      get { return _autoSaveIsTemporary; }
      set { _autoSaveIsTemporary = value; }
    }

    private DateTime AutoSaveAskedTime
    {
      get { return _autoSaveAskedTime; }
      set { _autoSaveAskedTime = value; }
    }

    private void tsAutoSaveNever_Click(object sender, EventArgs e)
    {
      AutoSaveChanges = AutoSaveModeEnum.Never;
      AutoSaveIsTemporary = false;
    }
    #region Auxilliary

    /// <summary>
    /// Null when nothing is selected or when a group node is selected.
    /// </summary>
    private UserText CurrentUserText
    {
      get
      {
        if (tvTexts.SelectedNode != null && tvTexts.SelectedNode.Tag is UserText)
        {
          return (UserText)tvTexts.SelectedNode.Tag;
        }
        return null;
      }
    }


    /// <summary>
    /// Returns the business core's active language, not a choice made in this control.
    /// </summary>
    private Language GetSelectedLanguage()
    {
        return InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage;
    }

    private List<Language> getAllLanguages()
    {
        List<Language> retVal = new List<Language>();
        foreach (Language lang in InstanceInfo.Infrastructure.BusinessCore.GetLanguages())
        {
            retVal.Add(lang);
        }

        return retVal;
    }

    /// <summary>
    /// Takes the snapshot for the current text only when none exists yet.
    /// </summary>
    private void EnsurePrevDescriptionImages()
    {
      // backups
      if (_prevDescriptionImages == null)
      {
        HtmlImageHelper imgHelper = new HtmlImageHelper(CurrentUserText, InstanceInfo.Infrastructure, GetSelectedLanguage());
        EnsurePrevDescriptionImages(imgHelper);
      }
    }
    /// <summary>
    /// Ulozi seznam nactenych obrazku na stranu, plus jejich seznamy z ostatnich jazykovych mutaci
    /// </summary>
    /// <param name="imgHelper"></param>
    private void EnsurePrevDescriptionImages(HtmlImageHelper imgHelper)
    {
      // Only the first call after a reset records the snapshot. Later calls keep it, so it still
      // shows the state before editing.
      if (_prevDescriptionImages == null)
      {
        List<Language> languages = getAllLanguages();
        _prevDescriptionImages = imgHelper.getDescriptionFiles(URLReference.EnumUrlReferenceType.DESCRIPTIONFILES, languages);
        _prevEnhDescriptionImages = null;
      }
    }

    /// <summary>
    /// Builds a new helper for the current text and language on each call. _insertedFiles is passed
    /// by ref, so the helper may create the list or add to it.
    /// </summary>
    private string parseImagesInHtml(string htmlCode)
    {
      URLReference.EnumUrlReferenceType refType = URLReference.EnumUrlReferenceType.DESCRIPTIONFILES;
      HtmlImageHelper imgHelper = new HtmlImageHelper(CurrentUserText, InstanceInfo.Infrastructure, GetSelectedLanguage());
      return imgHelper.ParseAndSaveImages(refType, htmlCode, true, ref _insertedFiles, false);
    }
    /// <summary>
    /// Porovna seznam obrazku pred a po, a smaze ty, ktere nejsou referencovane
    /// </summary>
    private void removeUnusedDescriptionImages()
    {
      HtmlImageHelper imgHelper = new HtmlImageHelper(CurrentUserText, InstanceInfo.Infrastructure, GetSelectedLanguage());
      List<Language> languages = getAllLanguages();
      imgHelper.RemoveUnusedDescriptionImages(ref _prevDescriptionImages, ref _prevEnhDescriptionImages, languages);
    }
    /// <summary>
    /// Does nothing when the list is null or empty. Otherwise it deletes each file at once from the
    /// SQL file system and then empties the list.
    /// </summary>
    private void removeInsertedFiles()
    {
      if (_insertedFiles != null && _insertedFiles.Count > 0)
      {
        Designer.SQLFS.SQLFileSystem sqlfs = new Designer.SQLFS.SQLFileSystem(InstanceInfo.Infrastructure);
        foreach (Guid guid in _insertedFiles)
          sqlfs.DeleteFileImmediately(guid);

        _insertedFiles.Clear();
      }
    }
    #endregion

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Disposes the designer's component container only on an explicit dispose, then lets the
      // base class release the control.
      if( disposing && (components != null) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }
	}
}
