/*
 * A split view for browsing and editing the user texts of one or more text groups, per profile.
 * The constructor builds the layout module, localizes the controls, fills a two-level tree (group
 * nodes at level 0, UserText nodes at level 1), loads profiles and then colours the text icons for
 * the chosen profile. Selecting a node fills the editor through ShowTextInfo, which mutes the
 * change handlers while it writes the controls. Later edits enable the update button, and
 * btnUpdateText_Click validates and saves the text. Adding and deleting texts rebuild the tree
 * through LoadTexts(null), and search flattens the tree in pre-order and scans forward from the
 * selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.LayoutModule;
using Quaretix.Utils;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
	public partial class TextGroupControl : UserControl
    {
        /// <summary>
        /// Raised with the changed control as sender when the text boxes or the use-text checkbox
        /// change while disableEvents is false.
        /// </summary>
        public delegate void DataChangedEventHandler(object sender);
        public event DataChangedEventHandler DataChangedEvent;

        /// <summary>
        /// A null group makes LoadTexts query the groups listed in TextGroupID instead of showing
        /// one supplied group.
        /// </summary>
        public TextGroupControl(string groupid) 
            : this (groupid, null)
        {
        }

        private IContainer components = null;
        /// <summary>
        /// Set true by ShowTextInfo while it writes the editor controls, so those programmatic
        /// writes neither enable the update button nor raise DataChangedEvent. It is cleared only
        /// on the branch where a node is selected.
        /// </summary>
        private bool disableEvents = false;
        /// <summary>
        /// Profile whose texts are shown. UpdateTexts copies it into BusinessCore.ActiveProfile
        /// before reading each group's SelectedUserTexts.
        /// </summary>
        private Profile SelectedProfile = null;

        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule;
        private ProfileCollection profiles;

		public TextGroupControl(string groupid, TextGroup myGroup)
		{
			// The order below matters. UpdateGUI sets tsSelView.SelectedIndex, which fires
			// tsSelView_SelectedIndexChanged_1 and so LoadTexts(null). That call needs
			// layoutModule and TextGroupID to be set already.
			InitializeComponent();
            CreateComponentsEx();

            //-- set ID of text group
            TextGroupID = groupid;

            //-- repaint gui
            UpdateGUI();

            //-- load texts in groups
            LoadTexts(myGroup);
            
            //-- load available profiles
            LoadProfiles();

            //-- update texts tree
            UpdateTexts();
            
            //-- synchronization
            DataExchangeStrip strip = new DataExchangeStrip();
            // Inserted at index 3, right after the search label, search box and search button and
            // before the two separators.
            toolStrip2.Items.Insert(3, strip);
            DataExchangeStrip.SyncStructure syncStruct = new DataExchangeStrip.SyncStructure();
            syncStruct.DownloadAll = true;
            syncStruct.SyncType = "LAYOUT";
            syncStruct.UploadAll = true;
            syncStruct.UploadChanges = true;
            syncStruct.DownloadChanges = false;
            // The strip is configured with synchronisation disabled, although upload of all and of
            // changes and download of all are flagged.
            syncStruct.SyncEnabled = false;
            strip.Infrastructure = InstanceInfo.Infrastructure;
            strip.LoadStrips(syncStruct);

            // Runs after UpdateTexts so the expanded tree already shows the profile-specific
            // icons.
            tvTexts.ExpandAll();
        }

        /// <summary>
        /// Builds the layout module from the shared infrastructure. It must run before UpdateGUI,
        /// because the view selection made there calls LoadTexts, which queries this module.
        /// </summary>
        private void CreateComponentsEx()
        {
            layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(
                InstanceInfo.Infrastructure.DbEngine,
                InstanceInfo.Infrastructure.LogObject,
                InstanceInfo.Infrastructure.CacheManager,
                InstanceInfo.Infrastructure.BusinessCore);
        }

        public void LoadSettings()
        {
        }

        public void SaveSettings()
        {
            // Runs the same validation and save as the update button, so an outside save persists
            // the text being edited. It returns silently when no text node is selected.
            btnUpdateText_Click(new object(), new EventArgs());
        }

        #region Public properties

        private string _TextGroupID;

        /// <summary>
        /// May hold several group unique IDs separated by commas. LoadTexts splits it when no group
        /// object was passed in.
        /// </summary>
        public string TextGroupID
        {
            get
            {
                return _TextGroupID;
            }
            set
            {
                _TextGroupID = value;
            }
        }

        #endregion

        #region GUI UPDATE

        /// <summary>
        /// Puts localized strings, looked up by numeric key, into every caption, then applies the
        /// view and restriction settings.
        /// </summary>
        private void UpdateGUI()
        {
            //-- edit box
            textEditToolBar1.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            textEditToolBar1.FormPlacementManager = InstanceInfo.Infrastructure.FormPlacementManager;

            //-- common texts
            tpStructure.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1127);
            tpSlimProfile.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1128);
            tpSlimText.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1129);

            //-- control group box
            gbText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1125);
            btnUpdateText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1126);

            //-- left
            tpText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1130);
            tpSlimTextEdit.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1131);

            //-- others
            lblDefText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1132);
            cbUseText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1133);

            btnAddText.ToolTipText = btnAddText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1197);
            btnDeleteText.ToolTipText = btnDeleteText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(1198);

            tsSearchLabel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2251);

            //-- text info
            leTextID.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1509);
            leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1510);

            //-- view
            tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2236));
            tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2237));
            tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2238));
            tsSelView.Items.Add(InstanceInfo.Infrastructure.LanguageManager.GetString(2239));
            // Index 3 maps to Priority int.MinValue in LoadTexts. Setting it here raises the
            // view-change handler immediately.
            tsSelView.SelectedIndex = 3;            

            //-- slim
            tpText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2590);
            
            // Called after the four items are added so the width can take them into account.
            AVLabeledEdit.SetWidthOfComboBox(tsSelView);

            // Defaults to "0" when the Restrictions/AddTexts key is missing. Only exactly "1"
            // shows the add and remove buttons.
            string val = "0";
            if (InstanceInfo.Infrastructure.ConfigManager.ValueExists("Restrictions", "AddTexts"))
                val = InstanceInfo.Infrastructure.ConfigManager.ReadValue("Restrictions", "AddTexts");

            // This visibility also decides editability: ShowTextInfo unlocks name, identifier and
            // default text of non-built-in texts only while tsRemoveText is visible.
            tsAddText.Visible = tsRemoveText.Visible = (val == "1");

            avGradientPanel2.DoubleBufferedEnabled = false;

            ThemeColorManager.ThemeForm(this);
        }

        #endregion

        #region EVENTS

        private void cbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A non-Profile item gives null through the as cast. UpdateTexts then recolours the
            // icons and refreshes the editor for the new profile.
            SelectedProfile = cbProfiles.SelectedItem as Profile;
            UpdateTexts();
        }

        /// <summary>
        /// Shared by tbText and tbOriginalText.
        /// </summary>
        private void tbText_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!disableEvents)
                {
                    btnUpdateText.Enabled = true;

                    if (DataChangedEvent != null)
                    {
                        DataChangedEvent(sender);
                    }
                }
            }
            catch (Exception err)
            {
                // Exceptions from DataChangedEvent subscribers are logged here instead of reaching
                // the text box.
                ProtocolSender.Instance.LogException(err, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Shared by both HTML boxes. It trims the plain Text property on focus loss.
        /// </summary>
        private void tbText_Leave(object sender, EventArgs e)
        {
            ((TextBox)sender).Text = ((TextBox)sender).Text.Trim();
        }

        #endregion

        #region INIT FUNCTIONS

        /// <summary>
        /// With exactly one profile the chooser row is hidden and that profile is used directly.
        /// With zero profiles the empty combo is shown and SelectedProfile keeps its previous
        /// value.
        /// </summary>
        private void LoadProfiles()
        {
            profiles = layoutModule.GetProfiles();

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

                    // Equivalent to i < profiles.Count.
                    for (int i = 0; i <= profiles.Count - 1; i++)
                    {
                        cbProfiles.Items.Add(profiles[i]);
                    }

                    if (profiles.Count > 0)
                    {
                        // Setting SelectedIndex raises cbProfiles_SelectedIndexChanged even inside
                        // BeginUpdate. That handler already assigns SelectedProfile and runs
                        // UpdateTexts, and the next line repeats the assignment.
                        cbProfiles.SelectedIndex = 0;
                        SelectedProfile = cbProfiles.SelectedItem as Profile;
                    }
                }
                finally
                {
                    cbProfiles.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Walks the top-level group nodes through NextNode and sets each text node's icon from the
        /// group's selected user texts. Icon 0 means the text is not in that collection, 1 means
        /// present but not using its own text, 2 means present with UseUserText.
        /// </summary>
        public void UpdateTexts()
        {
            // An empty tree also skips the editor refresh at the end.
            if (tvTexts.Nodes.Count == 0)
                return;

            tvTexts.BeginUpdate();
            try
            {
                for (TreeNode group = tvTexts.Nodes[0]; group != null; group = group.NextNode)
                {
                    TextGroup tg = group.Tag as TextGroup;

                    // Assigned before SelectedUserTexts is read for each group, so each read
                    // happens with the chosen profile active.
                    InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = SelectedProfile;
                    UserTextForGroupCollection userTexts = tg.SelectedUserTexts;

                    // useText is read only when textInDB is true, and in that case it was just set
                    // in the matching iteration, so a value from an earlier node never carries
                    // over.
                    bool textInDB = false, useText = false;

                    for (int i = 0; i <= group.Nodes.Count - 1; i++)
                    {
                        textInDB = false;

                        //-- for each item in selected collection
                        for (int j = 0; j <= userTexts.Count - 1; j++)
                        {
                            //-- if unique identifier is in db
                            if (((UserText)userTexts[j]).IDUserText.CompareTo(((UserText)group.Nodes[i].Tag).IDUserText) == 0)
                            {
                                useText = ((UserText)userTexts[j]).UserLanguageText.UseUserText;
                                textInDB = true;
                                break;
                            }
                        }


                        if (textInDB)
                        {
                            if (useText == false)
                            {
                                group.Nodes[i].ImageIndex = 1;
                                group.Nodes[i].SelectedImageIndex = 1;
                            }
                            else
                            {
                                group.Nodes[i].ImageIndex = 2;
                                group.Nodes[i].SelectedImageIndex = 2;
                            }
                        }
                        else
                        {
                            group.Nodes[i].ImageIndex = 0;
                            group.Nodes[i].SelectedImageIndex = 0;
                        }
                    }
                }
            }
            finally
            {
                tvTexts.EndUpdate();
            }

            // Refreshes the editor so the selected text shows the values of the new profile.
            if (tvTexts.SelectedNode != null)
                ShowTextInfo();
        }

        /// <summary>
        /// Clears and rebuilds the tree. A supplied group is shown alone in a manually filled
        /// collection; otherwise the groups are fetched with filters on UniqueID built from
        /// TextGroupID.
        /// </summary>
        public void LoadTexts(TextGroup myGroup)
        {
            //-- save tree
            tvTexts.BeginUpdate();
            try
            {
                this.Cursor = Cursors.WaitCursor;

                tvTexts.Nodes.Clear();
                
                TextGroupCollection tgs;
                if (myGroup != null)
                {
                    tgs = new TextGroupCollection(InstanceInfo.Infrastructure.BusinessCore, "textgroups");
                    // Marks the collection as filled by hand, so it holds only the supplied group.
                    tgs.ManuallyFilled = true;
                    tgs.Add(myGroup);
                }
                else
                {
                    tgs = layoutModule.GetTextGroups();

                    // For example, "A,B" gives two elements and an OR of two UniqueID equality
                    // filters. "A" or "A," gives one element, and the else branch then compares
                    // against the whole TextGroupID string, not the split element.
                    string[] uniqueIDs = TextGroupID.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    if (uniqueIDs.Length > 1)
                    {
                        FilterBindOperator fbo = tgs.DynamicSql.FilterRoot.AddFilterOperator(EnumBindOperator.OR);

                        foreach (string uniqueID in uniqueIDs)
                        {
                            WhereFilterValue wfv = fbo.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("UniqueID"));
                            wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
                            wfv.Value = uniqueID;
                        }
                    }
                    else
                    {
                        WhereFilterValue wfv = tgs.DynamicSql.FilterRoot.AddFilterValue(InstanceInfo.Infrastructure.BusinessCore.Config.GetConstraint("UniqueID"));
                        wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
                        wfv.Value = this.TextGroupID;
                    }

                    tgs.OrderByPriority = true;
                }

                foreach (TextGroup tg in tgs)
                {
                    TreeNode group = new TreeNode();
                    group.Tag = tg;
                    group.ImageIndex = 3;
                    group.SelectedImageIndex = 3;
                    group.Text = tg.ISObject.TextID;

                    AllUserTextForGroupCollection utgc = tg.AllUserTexts;

                    // Priority ordering applies only when the groups were queried, not for a
                    // supplied group.
                    if (myGroup == null)
                        utgc.OrderByPriority = true;

                    // The view index maps to a priority: 0→1, 1→2, 2→3, 3→int.MinValue. Any other
                    // index leaves Priority untouched.
                    switch (tsSelView.SelectedIndex)
                    {
                        case 0: utgc.Priority = 1; break;
                        case 1: utgc.Priority = 2; break;
                        case 2: utgc.Priority = 3; break;
                        case 3: utgc.Priority = int.MinValue; break;
                    }

                    // A group with no texts gets no node, so every top-level node has at least one
                    // child.
                    if (utgc.Count > 0)
                    {
                        tvTexts.Nodes.Add(group);
                        foreach (UserText ut in utgc)
                        {
                            TreeNode text = new TreeNode();
                            text.Tag = ut;
                            text.NodeFont = this.Font;
                            text.Text = ut.ISObject.TextID;
                            text.ImageIndex = 0;
                            text.SelectedImageIndex = 0;

                            group.Nodes.Add(text);
                        }
                    }
                }

                // Selecting the first group raises AfterSelect. Because it is a level-0 node,
                // ShowTextInfo hides the editor.
                if (tvTexts.Nodes.Count > 0)
                    tvTexts.SelectedNode = tvTexts.Nodes[0];
            }
            finally
            {
                this.Cursor = Cursors.Default;
                tvTexts.EndUpdate();
            }
        }

        private void cbProfiles_Format(object sender, ListControlConvertEventArgs e)
        {
            // Shows the profile's TextID in the combo instead of the object's ToString.
            e.Value = ((Profile)e.ListItem).ISObject.TextID;
        }

        private void tvTexts_AfterSelect(object sender, TreeViewEventArgs e)
        {
            ShowTextInfo();
        }

        /// <summary>
        /// Fills the editor from the selected node while disableEvents is set. For group nodes it
        /// hides the editor, and for no selection it disables the add and remove buttons.
        /// </summary>
        private void ShowTextInfo()
        {
            //-- mute events with txtbox
            disableEvents = true;

            if (tvTexts.SelectedNode == null)
            {
                tsAddText.Enabled = tsRemoveText.Enabled = false;
            }
            else
            {
                tsAddText.Enabled = true;

                // Level above 0 means a text node, whose Tag is a UserText.
                if (tvTexts.SelectedNode.Level > 0)
                {
                    UserText ut = (UserText)tvTexts.SelectedNode.Tag;

                    // Built-in texts cannot be removed.
                    tsRemoveText.Enabled = !ut.ISObject.BuiltIn;

                    // Read-only is the default. The block below unlocks name, identifier and
                    // default text for non-built-in texts when the add/remove option is on.
                    leTextID.ReadOnly = true;
                    leTextIdentifier.ReadOnly = true;
                    tbOriginalText.ReadOnly = true;

                    if (tsRemoveText.Visible)
                    {
                        leTextID.ReadOnly = ut.ISObject.BuiltIn;
                        leTextIdentifier.ReadOnly = ut.ISObject.BuiltIn;
                        tbOriginalText.ReadOnly = ut.ISObject.BuiltIn;
                    }

                    // Without a language text for the current profile, the original box shows
                    // string 73 and the custom text starts empty and unused.
                    if (ut.UserLanguageText != null)
                    {

                        tbOriginalText.HtmlText = ut.UserLanguageText.DefaultText;
                        cbUseText.Checked = ut.UserLanguageText.UseUserText;
                        tbText.HtmlText = ut.UserLanguageText.Text;
                        leTextID.Text = ut.ISObject.TextID;
                        leTextIdentifier.Text = ut.UserTextIdentifier;
                    }
                    else
                    {
                        tbOriginalText.HtmlText = InstanceInfo.Infrastructure.LanguageManager.GetString(73);
                        cbUseText.Checked = false;
                        tbText.HtmlText = string.Empty;
                        leTextID.Text = ut.ISObject.TextID;
                        leTextIdentifier.Text = ut.UserTextIdentifier;
                    }
                    // Set explicitly because CheckedChanged does not fire when Checked keeps its
                    // value, so the handler alone would leave tbText in its old state.
                    tbText.Enabled = cbUseText.Checked;
                    tbOriginalText.Enabled = true;
                    // Freshly loaded values have nothing to save until a change handler enables
                    // the button again.
                    btnUpdateText.Enabled = false;
                    gbText.Visible = true;
                }
                else
                {
                    gbText.Visible = false;
                    tsAddText.Enabled = false;
                }

                //-- re-enable change events
                disableEvents = false;
            }
        }

        /// <summary>
        /// Saves the selected text after four checks, in order: empty name, empty identifier,
        /// identifier already used by another record, and empty default text on a non-built-in
        /// text. Name and identifier are checked on the UserText, which the Leave handlers update,
        /// while the text boxes are read only at save time.
        /// </summary>
        private void btnUpdateText_Click(object sender, EventArgs e)
        {
            // Group nodes and no selection are ignored, which also covers calls from SaveSettings
            // and Ctrl+S.
            if (tvTexts.SelectedNode == null || tvTexts.SelectedNode.Tag is TextGroup)
                return;

            UserText ut = (UserText)tvTexts.SelectedNode.Tag;

            if (ut.ISObject.TextID == string.Empty)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512),
                    InstanceInfo.Infrastructure.LanguageManager.GetString(1511),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                    );
                leTextID.Focus();
            }
            else if (ut.UserTextIdentifier == string.Empty)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512),
                    InstanceInfo.Infrastructure.LanguageManager.GetString(1513),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                    );
                leTextIdentifier.Focus();
            }
            else if (TextIdentifierExists(ut.UserTextIdentifier, ut.PrimaryKey))
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512),
                    string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1514), ut.UserTextIdentifier),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                    );

                leTextIdentifier.Focus();
            }
            else if (!ut.ISObject.BuiltIn && tbOriginalText.Text.Trim() == string.Empty)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1204),
                    InstanceInfo.Infrastructure.LanguageManager.GetString(1205),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                    );
            }
            else
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // Both branches write and save the same fields. The second first creates the
                    // language text that ShowTextInfo found missing.
                    if (ut.UserLanguageText != null)
                    {
                        ut.PrepareForUpdate();

                        ut.UserLanguageText.UseUserText = cbUseText.Checked;

                        ut.UserLanguageText.Text = tbText.HtmlText;

                        if (!ut.ISObject.BuiltIn)
                            ut.UserLanguageText.DefaultText = tbOriginalText.HtmlText;

                        ut.Save(false);

                        if (SaveTextEvent != null)
                        {
                            SaveTextEvent(sender);
                        }
                    }
                    else
                    {
                        ut.PrepareForUpdate();

                        ut.CreateUserLanguageText();

                        ut.UserLanguageText.UseUserText = cbUseText.Checked;

                        ut.UserLanguageText.Text = tbText.HtmlText;

                        if (!ut.ISObject.BuiltIn)
                            ut.UserLanguageText.DefaultText = tbOriginalText.HtmlText;

                        ut.Save(false);

                        if (SaveTextEvent != null)
                        {
                            SaveTextEvent(sender);
                        }
                    }

                    ((TextGroup)tvTexts.SelectedNode.Parent.Tag).Save();

                    ((TextGroup)tvTexts.SelectedNode.Parent.Tag).SelectedUserTexts.Refresh();

                    // The node label follows the name, which leTextID_Leave may have changed on
                    // the UserText.
                    tvTexts.SelectedNode.Text = ut.ISObject.TextID;

                    btnUpdateText.Enabled = false;
                    UpdateTexts();
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        public delegate void SaveTextEventHandler(object sender);
        /// <summary>
        /// Raised after a successful save of a user text, with the sender of the triggering action.
        /// </summary>
        public event SaveTextEventHandler SaveTextEvent;

        private void cbUseText_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Enablement of the editor box and its toolbar follows the checkbox even while
                // events are muted. Only the dirty marking and the event depend on disableEvents.
                tbText.Enabled = cbUseText.Checked;
                textEditToolBar1.Enabled = cbUseText.Checked;
                if (!disableEvents)
                {
                    btnUpdateText.Enabled = true;

                    if (DataChangedEvent != null)
                    {
                        DataChangedEvent(sender);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void btnAddText_Click(object sender, EventArgs e)
        {
            AddNewText();
        }

        /// <summary>
        /// Asks for a name until it is unused or the user gives up, then creates the text in the
        /// selected group and selects it in the rebuilt tree. In the loop, result 0 means retry, 1
        /// means accept and 2 means abort.
        /// </summary>
        private void AddNewText()
        {
            if (tvTexts.SelectedNode == null)
                return;

            string text = string.Empty;
            short result = 0;

            do
            {
                // The proposed name joins hour, minute and second without padding. For example,
                // 9:05:07 gives "957".
                text = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1202), DateTime.Now.Hour.ToString()+DateTime.Now.Minute.ToString()+DateTime.Now.Second.ToString());
                if (!InputQuery.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1199), InstanceInfo.Infrastructure.LanguageManager.GetString(1200),
                    " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1201), InstanceInfo.Infrastructure.LanguageManager.GetString(1200),
                    text, InstanceInfo.Infrastructure, out text))
                    return;

                // Uniqueness is checked on the normalized identifier, not on the raw name the user
                // typed.
                if (TextIdentifierExists(DiacriticRemover.NormalizeToStringIdentifier(text)))
                {
                    if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1512),
                        string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1514), text),
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Error) == DialogResult.OK)
                    {
                        result = 0;
                    }
                    else
                        result = 2;
                }
                else
                    result = 1;

            } while (result == 0);

            if (result == 2)
                return;

            TextGroup tg;
            // A group node supplies its own group; a text node supplies its parent's group.
            if (tvTexts.SelectedNode.Level == 0)
                tg = (TextGroup)tvTexts.SelectedNode.Tag;
            else
                tg = (TextGroup)tvTexts.SelectedNode.Parent.Tag;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                UserText newText;

                    newText = layoutModule.CreateUserText();
                    newText.PrepareForUpdate();
                    // The name is kept as typed, while the identifier is its normalized form.
                    newText.ISObject.TextID = text;

                    newText.UserTextIdentifier = DiacriticRemover.NormalizeToStringIdentifier(text);

                    newText.CreateUserLanguageText();
                    // New texts start with UseUserText false and a default text from string 1203.
                    // UpdateTexts colours them according to the selected collection.
                    newText.UserLanguageText.UseUserText = false;
                    newText.UserLanguageText.DefaultText = InstanceInfo.Infrastructure.LanguageManager.GetString(1203);
                    newText.Save(false);

                tg.PrepareForUpdate();
                tg.Add(newText);
                tg.Save();

                // Rebuilding from TextGroupID replaces all nodes, so the new text is found again
                // by key instead of by node reference.
                LoadTexts(null);
                UpdateTexts();
                SelectText(newText.PrimaryKey);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Searches only the two tree levels and selects the first text whose IDUserText equals
        /// textID. With no match the selection is unchanged.
        /// </summary>
        private void SelectText(int textID)
        {
            for (int i = 0; i <= tvTexts.Nodes.Count - 1; i++)
            {
                for (int j = 0; j<=tvTexts.Nodes[i].Nodes.Count - 1; j++)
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
        /// Marks the selected text as deleted and saves it, then rebuilds the tree and the icons.
        /// Group nodes and no selection are ignored.
        /// </summary>
        private void btnDeleteText_Click(object sender, EventArgs e)
        {
            if (tvTexts.SelectedNode == null || tvTexts.SelectedNode.Tag is TextGroup)
                return;

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                UserText ut = (UserText)tvTexts.SelectedNode.Tag;

                ut.PrepareForUpdate();
                ut.SignedAsDeleted(false);
                ut.Save(false);

                LoadTexts(null);
                UpdateTexts();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Shared by leTextID and leTextIdentifier. It only marks the editor dirty and raises no
        /// DataChangedEvent.
        /// </summary>
        private void leTextID_TextChanged(object sender, EventArgs e)
        {
            if (!disableEvents)
                btnUpdateText.Enabled = true;
        }

        /// <summary>
        /// Copies the trimmed name into the UserText right away. It reaches the database only when
        /// btnUpdateText_Click saves.
        /// </summary>
        private void leTextID_Leave(object sender, EventArgs e)
        {
            if (tvTexts.SelectedNode.Tag is TextGroup)
                return;

            leTextID.Text = leTextID.Text.Trim();

            UserText ut = (UserText)tvTexts.SelectedNode.Tag;

            if (ut == null)
                return;

            ut.ISObject.TextID = leTextID.Text;
        }

        /// <summary>
        /// Normalizes the identifier the same way AddNewText does, stores it on the UserText, and
        /// turns the label into a red warning when it is empty or used by another record.
        /// </summary>
        private void leTextIdentifier_Leave(object sender, EventArgs e)
        {
            if (tvTexts.SelectedNode.Tag is TextGroup)
                return;

            leTextIdentifier.Text = DiacriticRemover.NormalizeToStringIdentifier(leTextIdentifier.Text.Trim());
            UserText ut = (UserText)tvTexts.SelectedNode.Tag;

            if (ut == null)
                return;

            ut.UserTextIdentifier = leTextIdentifier.Text;

            if (ut.UserTextIdentifier == string.Empty)
            {
                leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1516);
                leTextIdentifier.Label.ForeColor = Color.Red;
            }
            else if (TextIdentifierExists(ut.UserTextIdentifier, ut.PrimaryKey))
            {
                leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1515);
                leTextIdentifier.Label.ForeColor = Color.Red;
            }
            else
            {
                // A valid identifier restores the normal label and colour replaced by an earlier
                // warning.
                leTextIdentifier.LabelText = InstanceInfo.Infrastructure.LanguageManager.GetString(1510);
                leTextIdentifier.Label.ForeColor = SystemColors.ControlText;
            }
        }

        /// <summary>
        /// Used for a new name that has no record yet. It shows a wait cursor during the lookup and
        /// restores it in finally.
        /// </summary>
        private bool TextIdentifierExists(string id)
        {
            Cursor.Current = Cursors.WaitCursor;
            bool res = false;
            try
            {
                res = layoutModule.IsUserTextInDB(id);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return res;
        }

        /// <summary>
        /// Used for an existing text, which passes its own key as textID.
        /// </summary>
        private bool TextIdentifierExists(string id, int textID)
        {
            Cursor.Current = Cursors.WaitCursor;
            bool res;
            try
            {
                res = layoutModule.IsUserTextInDB(id, textID);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
            return res;
        }

        #endregion

        private void tsSelView_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void tpSlimText_Paint(object sender, PaintEventArgs e)
        {

        }

        private void tsSelView_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // Rebuilds the tree with the priority of the newly chosen view.
            LoadTexts(null);            
            // UpdateGUI sets the view before any profile is chosen; the constructor then
            // updates the icons itself.
            if (SelectedProfile != null)
                UpdateTexts();
        }

        private void tsSearchLabel_Click(object sender, EventArgs e)
        {
   
        }

        /// <summary>
        /// Searches for the trimmed query starting after the selected node. A hit is selected and
        /// scrolled to the top; a miss shows string 2255 with this control's Text.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (tsSearch.Text.Trim() != string.Empty)
            {
                TreeNode node = FindText(tsSearch.Text.Trim(), tvTexts.SelectedNode);

                if (node != null)
                {
                    tvTexts.SelectedNode = node;
                    tvTexts.TopNode = node;
                }
                else
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2253),
                        string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2255), this.Text),
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Appends node and then its descendants in depth-first pre-order, the same order in which
        /// the tree shows them when expanded.
        /// </summary>
        private void PrepareTreeCollection(ref List<TreeNode> nodes, TreeNode node)
        {
            nodes.Add(node);
            foreach (TreeNode sub in node.Nodes)
                PrepareTreeCollection(ref nodes, sub);
        }

        /// <summary>
        /// Only UserText nodes can match, so group nodes are never search results. Matching is a
        /// case-insensitive substring test in the current culture.
        /// </summary>
        private bool FindInTreeNode(string Text, TreeNode node)
        {
            if (node.Tag != null && node.Tag is UserText)
            {
                UserText ut = node.Tag as UserText;

                if (ut.TextID.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                    return true;

                if (ut.UserTextIdentifier.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                    return true;

                // Looks up the language text for the profile and language active in BusinessCore,
                // which UpdateTexts last set from SelectedProfile.
                UserLanguageText ult = ut.AllUserLanguageTexts.GetByProfileAndLang(
                    InstanceInfo.Infrastructure.BusinessCore.ActiveProfile as Profile,
                    InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage);

                if (ult != null)
                {
                    if (ult.DefaultText.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                        return true;

                    // The custom text is searched only when it is in use.
                    if (ult.UseUserText)
                    {
                        if (ult.Text.IndexOf(Text, 0, StringComparison.CurrentCultureIgnoreCase) > -1)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Scans the flattened tree after the selection, then offers to wrap around from the top.
        /// For example, with [G0, T0a, T0b, G1, T1a] and T0b selected, pos is 2 and indices 3 to 4
        /// are scanned first.
        /// </summary>
        private TreeNode FindText(string Text, TreeNode SelectedNode)
        {
            if (tvTexts.Nodes.Count > 0)
            {
                List<TreeNode> nodesCollection = new List<TreeNode>();
                for (int i = 0; i < tvTexts.Nodes.Count; i++)
                {
                    PrepareTreeCollection(ref nodesCollection, tvTexts.Nodes[i]);
                }

                TreeNode firstNode = SelectedNode;
                // -1 makes the first pass start at index 0 when nothing is selected.
                int pos = -1;

                if (SelectedNode != null)
                    pos = nodesCollection.IndexOf(firstNode);

                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    for(int i = pos+1;i<nodesCollection.Count;i++)
                        if (FindInTreeNode(Text, nodesCollection[i]))
                            return nodesCollection[i];
                }
                finally
                {
                    Cursor = Cursors.Default;
                }

                // Reached only after a miss in the first pass. Answering Yes rescans the whole
                // list, including the selected node and the nodes before it.
                DialogResult res = StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2253),
                        string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2254), Text),
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res == DialogResult.Yes)
                {
                    try
                    {
                        this.Cursor = Cursors.WaitCursor;
                        for (int i = 0; i < nodesCollection.Count; i++)
                            if (FindInTreeNode(Text, nodesCollection[i]))
                                return nodesCollection[i];
                    }
                    finally
                    {
                        Cursor = Cursors.Default;
                    }
                }
            }
            // An empty tree returns null without showing the wrap question.
            return null;
        }

        private void tsSearch_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Attached to the control itself and to most child controls. Ctrl+S saves the selected
        /// text and F3 finds the next match; the F3 key press is suppressed so the focused control
        /// does not process it.
        /// </summary>
        private void ModuleControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Control && e.KeyCode == Keys.S)
                {
                    btnUpdateText_Click(sender, e);
                }
                if (e.KeyCode == Keys.F3)
                {
                    btnSearch_Click(sender, e);
                    e.SuppressKeyPress = true;
                    e.Handled = true;
                }
            }
            catch (Exception err)
            {
                ProtocolSender.Instance.LogException(err, InstanceInfo.Infrastructure);
            }
        }

        private void tsSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the same search as the button.
            if (e.KeyCode == Keys.Enter)
                btnSearch_Click(sender, e);
        }

        private void tvTexts_MouseHover(object sender, EventArgs e)
        {
            if (sender is TreeView)
            {
                TreeView tw = sender as TreeView;
                // Focusing the tree on hover sends later keys to it, including the shortcuts it
                // forwards to ModuleControl_KeyDown.
                tw.Focus();
            }
        }
    }
}
