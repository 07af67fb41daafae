/*
 * A user control for browsing layout tag groups and tags in a tree, filtered by profile and search
 * text, and for editing each tag's property values in a grid. The constructor builds the layout
 * module, loads the profiles, and through them the tree, then localizes captions and adds a
 * data-exchange strip to the toolbar. Selecting a tree node drives the right side. A group node
 * lists its tags in lvGroups to pick from. A tag node fills dgProps through ShowTagProperties and
 * builds an HTML hint for infoPanel from per-language hint files. Edits come from a dialog or the
 * context menu, and each one saves the parent group and then refreshes that row. _selectedGroup
 * and _selectedTag remember what was shown, so a tree rebuild can reselect it, while hintXml and
 * templateOptionsProvider are loaded on first use and then cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Misc.General;


namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    using LayoutModule = Quaretix.InShop.LayoutModule.LayoutModule;
    using TagProperties = Quaretix.InShop.LayoutModule.TagProperties;

    public partial class ModuleControl : UserControl
    {
        private int SelTag = -1; // Vybraný tag

        /// <summary>
        /// The user's preference for showing the hint panel. It starts true, is saved by
        /// SaveSettings on every change, and is named in PropertiesToLoad so LoadSettings can
        /// restore it.
        /// </summary>
        private bool _infoPanelVisible = true;

        /// <summary>
        /// Výraz, zda je k aktuálnímu tagu nebo vlastnosti k dispozici lognápověda
        /// </summary>
        private bool _isInfo = false;

        /// <summary>
        /// Source of profiles and tag groups. It is created in CreateComponentsEx, which must run
        /// before LoadProfiles, getUsedTemplateSets or any LoadTags call.
        /// </summary>
        private LayoutModule layoutModule;
        private ProfileCollection profiles;
        /// <summary>
        /// Assigned to BusinessCore.ActiveProfile at the start of each tree rebuild, so the profile
        /// chosen here is the one DoEditItem later removes values for.
        /// </summary>
        private Profile SelectedProfile;

        public ModuleControl()
        {
            // Controls must exist before anything else runs, because LoadProfiles and UpdateGUI
            // write to them directly.
            InitializeComponent(); 

            // The layout module is built before LoadProfiles, which reads profiles from it and may
            // already load the tree.
            CreateComponentsEx();
            LoadProfiles();
            UpdateGUI();

            // Přidání status stripu
            DataExchangeStrip newStrip = new DataExchangeStrip();
            // Inserting at index 0 puts the new strip before any other toolbar item.
            toolStrip1.Items.Insert(0, newStrip);
            // The structure passed to LoadStrips selects the "LAYOUT" sync type: download-all,
            // upload-all and upload-changes are on, and download-changes and sync are off.
            DataExchangeStrip.SyncStructure structure;
            structure = new DataExchangeStrip.SyncStructure();
            structure.DownloadAll = true;
            structure.SyncType = "LAYOUT";
            structure.UploadAll = true;
            structure.UploadChanges = true;
            structure.DownloadChanges = false;
            structure.SyncEnabled = false;
            // Infrastructure is assigned before LoadStrips is called, and that order is kept here.
            newStrip.Infrastructure = InstanceInfo.Infrastructure;
            newStrip.LoadStrips(structure);

            // Splitting on ';' yields the one-element array {"InfoPanelVisible"}. Further property
            // names can be added to the string, separated by semicolons, for LoadSettings to pass
            // on.
            PropertiesToLoad = "InfoPanelVisible".Split(new char[] { ';' });
        }

        /// <summary>
        /// Zobrazí nebo skryje nápovědu k tagu nebo vlastnosti. 
        /// Každé zobrazení nebo skrytí nápovědy bude v aplikaci registrováno, protože se jedná o uživatelskou volbu.
        /// </summary>
        public bool InfoPanelVisible
        {
            get
            {
                return _infoPanelVisible;
            }
            set
            {
                // Routed through setInfoPanelVisible so that every change, whether from the close
                // button, the show button or F1, is also persisted and re-laid-out.
                setInfoPanelVisible(value);
            }
        }

        /// <summary>
        /// Skryje nebo zobrazí nápovědu
        /// </summary>
        /// <param name="value"></param>
        private void setInfoPanelVisible(bool value)
        {
            // The preference is stored even when the current node has no hint. The panel is only
            // toggled while _isInfo is true, and a later setIsInfo(true) applies the stored
            // preference.
            _infoPanelVisible = value;
            if (_isInfo)
            {
                infoPanel.Visible = value;
                btnShowInfoPanel.Visible = !value;
            }

            // Every toggle persists the control's properties at once, not only when the control
            // closes.
            SaveSettings();
            
            // pnlProps is anchored rather than docked, so its top and height must be recomputed by
            // hand whenever the info panel appears or disappears.
            updatePanelPropsPosition();
        }

        /// <summary>
        /// _isInfo records whether the current node has any hint text. When it is false, both the
        /// panel and the show button are hidden whatever the preference. When it is true, exactly
        /// one of them is visible: the panel if the preference is on, otherwise the button to bring
        /// it back.
        /// </summary>
        private void setIsInfo(bool value)
        {
            _isInfo = value;
            if (!_isInfo)
            {
                infoPanel.Visible = false;
                btnShowInfoPanel.Visible = false;
            }
            else
            {
                btnShowInfoPanel.Visible = !_infoPanelVisible;
                infoPanel.Visible = _infoPanelVisible;
            }
            updatePanelPropsPosition();
        }

        /// <summary>
        /// Sharing vlastnosti okna....
        /// </summary>
        public string[] PropertiesToLoad { get; set; }

        /// <summary>
        /// The layout module shares the infrastructure's database engine, log object, cache manager
        /// and business core.
        /// </summary>
        private void CreateComponentsEx()
        {
            layoutModule = new LayoutModule(InstanceInfo.Infrastructure.DbEngine,
                InstanceInfo.Infrastructure.LogObject, InstanceInfo.Infrastructure.CacheManager,
                InstanceInfo.Infrastructure.BusinessCore);
        }

        /// <summary>
        /// Načte vlastnosti okna
        /// </summary>
        public void LoadSettings()
        {                    
            // Only the properties listed in PropertiesToLoad are requested, with null as the
            // second argument.
            InstanceInfo.Infrastructure.FormPlacementManager.LoadProperties(this, null, PropertiesToLoad);          
        }

        /// <summary>
        /// Uloží vlastnosti okna
        /// </summary>
        public void SaveSettings()
        {
            InstanceInfo.Infrastructure.FormPlacementManager.SaveProperties(this, null);
        }

        /// <summary>
        /// Provede aktualizaci vlastnosti Top u paru zobrazení vlastností podle viditelnosti nápovědy 
        /// </summary>
        private void updatePanelPropsPosition()
        {
            // With the panel visible, pnlProps is placed 10 px below it. For example, infoPanel at
            // Top 68 and Height 78 gives pnlProps.Top = 156. Otherwise it goes back to 79, its
            // designer position.
            if (infoPanel.Visible)
            {
                pnlProps.Top = infoPanel.Top + infoPanel.Height + 10;
            }
            else pnlProps.Top = 79;

            // The height fills the parent down to a 10 px bottom margin. With a parent client
            // height of 473 and a top of 156, the height is 473 - 156 - 10 = 307.
            pnlProps.Height = pnlProps.Parent.ClientSize.Height - pnlProps.Top - 10;
        }
        
        private void UpdateGUI()
        {
            // All captions come from the shared language manager, so the values set in the
            // designer are replaced at runtime.
            tpStructure.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.FileFormat_PropertyStructure);
            tpSlimProfile.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.ConfigLocalizationLanguages_Profiles);
            tpText.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.ColumnName_value);
            // Tag keeps the bare localized caption, so tvTexts_AfterSelect can build "caption +
            // node text" on every selection without the text growing each time.
            tpText.Tag = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.ColumnName_value);
            tpSlimTextEdit.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.ColumnName_properties);
            tpSlimText.Text = string.Empty;

            // Column indexes 0 to 3 follow the designer order Column1, clmText, Column2, Column3.
            // ShowTagProperties and the edit code write cells by these same indexes: description,
            // user text, value, and the "…" button.
            dgProps.Columns[0].HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.Common_Property);
            dgProps.Columns[1].HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.FormFieldName_InfoText);
            dgProps.Columns[2].HeaderText = InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.Common_Value);
            dgProps.Columns[3].HeaderText = string.Empty;

            toolTip1.SetToolTip(btnShowInfoPanel, InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigTagProperties.btnShowInfoPanel.ToolTip"));
            lblSelectSubgroup.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigTagProperties.lblSelectSubGroup");

            // Theming runs after the captions are set and before infoPanel is configured.
            ThemeColorManager.ThemeForm(this);

            // infoPanel's language manager is left null in the designer and is supplied here.
            infoPanel.LanguageManager = InstanceInfo.Infrastructure.LanguageManager;
            infoPanel.DefaultParagraphBottomMargin = 5f;
        }

        private void cbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A non-Profile item gives a null SelectedProfile. LoadTags then sets that null as the
            // active profile.
            SelectedProfile = cbProfiles.SelectedItem as Profile;
            LoadTags();
        }

        /// <summary>
        /// Načte do cbProfiles zadané profily načtené z DB
        /// </summary>
        private void LoadProfiles()
        {
            // Načtení dat
            profiles = layoutModule.GetProfiles();

            // Je jen jeden profil, schová se náhled
            if (profiles.Count == 1)
            {
                // With a single profile, the selector is hidden. Because no SelectedIndexChanged
                // will fire, the tree has to be loaded directly here.
                SelectedProfile = profiles[0] as Profile;
                tpSlimProfile.Visible = false;
                panel2.Visible = false;
                LoadTags();
            }
            else
            {

                tpSlimProfile.Visible = true;
                panel2.Visible = true;
                cbProfiles.Visible = true;

                // BeginUpdate and EndUpdate bracket the refill, and EndUpdate sits in finally so
                // an exception while adding items still ends the update.
                cbProfiles.BeginUpdate();
                try
                {
                    cbProfiles.Items.Clear();
                    for (int i = 0; i <= profiles.Count - 1; i++)
                    {
                        cbProfiles.Items.Add(profiles[i]);
                    }

                    if (profiles.Count > 0)
                    {
                        // Setting SelectedIndex raises SelectedIndexChanged, whose handler sets
                        // SelectedProfile and loads the tree. With zero profiles nothing is
                        // selected, SelectedProfile stays null and the tree is not loaded here.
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
        /// Gathers the distinct template sets used by any profile. First it collects distinct skins
        /// from every skin usage condition, keyed by IDSkin with the first seen kept. Then it
        /// collects their non-null template sets, deduplicated by IDTemplateSet. For example, skins
        /// 5 and 7 that both use template set 2 yield one entry.
        /// </summary>
        private List<TemplateSet> getUsedTemplateSets()
        {
            List<TemplateSet> result = new List<TemplateSet>();
            Dictionary<int, bool> templateSetsIds = new Dictionary<int, bool>();
            Dictionary<int, Skin> skins = new Dictionary<int, Skin>();

            // The profiles are read again from the layout module into a local that hides the field
            // of the same name.
            ProfileCollection profiles = layoutModule.GetProfiles();
            foreach (Profile profile in profiles)
            {
                foreach (SkinUsageCondition condition in profile.AllSkinUsageConditions)
                {
                    if (!skins.ContainsKey(condition.IDSkin)) skins.Add(condition.IDSkin,condition.Skin);
                }
            }

            foreach (int skinId in skins.Keys)
            {
                Skin skin = skins[skinId];
                if (skin.TemplateSet != null)
                {
                    if (!templateSetsIds.ContainsKey(skin.TemplateSet.IDTemplateSet))
                    {
                        result.Add(skin.TemplateSet);
                        templateSetsIds.Add(skin.TemplateSet.IDTemplateSet, true);
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// Compares names case-insensitively by lowering both sides, and fills the template-set
        /// cache on first use.
        /// </summary>
        private bool isUsedTemplate(string name)
        {
            if (_usedTemplates == null) _usedTemplates = getUsedTemplateSets();

            foreach (TemplateSet templateSet in _usedTemplates)
                if (templateSet.Name.ToLower() == name.ToLower()) return true;
            return false;
        }

        /// <summary>
        /// Cache of used template sets, which the visibility checks pass to
        /// templateOptionsProvider. It is filled lazily and refreshed by LoadTags().
        /// </summary>
        List<TemplateSet> _usedTemplates;

        public void LoadTags()
        {
            // The tree is rebuilt first and the cache is refreshed afterwards. The visibility
            // checks during this build therefore use the previously cached list, or fill it if it
            // was still null.
            LoadTags(-1);
            _usedTemplates = getUsedTemplateSets();
            System.Windows.Forms.TreeNode node;
            // A remembered group, and possibly a tag, from the previous view is looked up in the
            // new tree. The pair is cleared before selecting, because the selection raises
            // AfterSelect, which sets it again from the node actually chosen.
            if (_selectedGroup != null)
            {
                node = findSelectedNode(tvTags.Nodes, _selectedGroup, _selectedTag);
                _selectedGroup = null;
                _selectedTag = null;
                tvTags.SelectedNode = node;
            }
            // If no remembered node was found or none was remembered, the first group is selected
            // whenever the tree is not empty.
            if (tvTags.SelectedNode == null)
            {
                if (tvTags.Nodes.Count > 0) tvTags.SelectedNode = tvTags.Nodes[0];    
            }
        }

        /// <summary>
        /// Procedura vyhledá node odpovídající zadané skupině a tagu
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="selectedGroup"></param>
        /// <param name="selectedTag"></param>
        /// <returns></returns>
        public TreeNode findSelectedNode(TreeNodeCollection nodes, TagGroups selectedGroup, Tag selectedTag)
        {
            // Searches in two passes. The first pass checks this level: a group node with a
            // matching IDTagGroups is returned itself when no tag is wanted. Otherwise only its
            // children are searched and that result, even null, is returned. A tag node matches by
            // IDTag. The second pass recurses into every node with children. For example, tag 12
            // in group 3 is found by matching group 3 at the root and then tag 12 among its
            // children.
            if (selectedGroup == null && selectedTag == null) return null;
            TreeNode resultNode, node;
            TagGroups group;
            Tag tag;
            foreach (TreeNode item in nodes)
            {
                if (item.Tag is TagGroups)
                {
                    group = item.Tag as TagGroups;
                    if (group.IDTagGroups == selectedGroup.IDTagGroups)
                    {
                        if (selectedTag == null)
                        {
                            // hledáme skupinu
                            return item;

                        }
                        else
                        {
                            // Once the group matches, the search stays inside that group and does
                            // not fall through to other nodes.
                            resultNode = findSelectedNode(item.Nodes, selectedGroup, selectedTag);
                            return resultNode;
                        }
                    }
                }
                else
                    if (item.Tag is Tag && selectedTag != null)
                    {
                        tag = item.Tag as Tag;
                        if (tag.IDTag == selectedTag.IDTag)
                        {
                            return item;
                        }
                    }
            }


            // Reached only when no node at this level matched, so deeper levels are tried in tree
            // order and the first hit wins.
            foreach (TreeNode item in nodes)
            {
                if (item.Nodes.Count > 0)
                {
                    resultNode = findSelectedNode(item.Nodes, selectedGroup, selectedTag);
                    if (resultNode != null) return resultNode;
                }
            }


            return null;
        }

        /// <summary>
        /// -1 is used as "no tag to preselect by key", and no search filter is applied.
        /// </summary>
        private void LoadTags(int selectedTagPrimaryKey)
        {
            LoadTags(selectedTagPrimaryKey, null);
        }

        /// <summary>
        /// Načítá tagy do stromu: s oprávněním daného uživatele a v souladu se zadaným profilem
        /// </summary>
        private void LoadTags(int selectedTagPrimaryKey, string searchPattern)
        {
            // The pattern and each tag description are lowercased and stripped of diacritics in
            // the same way, so a pattern typed in another case or without accents still matches by
            // substring. An empty or null pattern disables filtering.
            string loweredSearchedPattern = (string.IsNullOrEmpty(searchPattern)) ? string.Empty : StringUtils.RemoveDiacritics(searchPattern.ToLower()).ToString();
            TreeNode selectedNode = null;
            // BeginUpdate stops redrawing while all nodes are cleared and rebuilt, and the finally
            // block always calls EndUpdate.
            tvTags.BeginUpdate();
            try
            {
                tvTags.Nodes.Clear();

               
                // Nastavit profil
                InstanceInfo.Infrastructure.BusinessCore.ActiveProfile = SelectedProfile;

                TagGroupsCollection groups = layoutModule.GetTagGroups();
                groups.OrderByPriority = true;

                for (int i = 0; i <= groups.Count - 1; i++)
                {
                    TreeNode groupNode = new TreeNode();
                    groupNode.Tag = groups[i];
                    // Image index 1 is the second image in ilImages and marks groups, while tags
                    // use index 0.
                    groupNode.ImageIndex = 1;
                    groupNode.SelectedImageIndex = 1;
                    groupNode.Text = groups[i].Description;

                    TagCollection childs = groups[i].Tags;
                    childs.Priority = int.MinValue;
                    childs.Using = int.MinValue;
                    childs.OrderByPriority = true;
                    if (childs.Count > 0)
                    {
                        for (int j = 0; j <= childs.Count - 1; j++)
                        {
                            Tag tag = childs[j];

                            // Confirm to search criterias
                            if (!string.IsNullOrEmpty(loweredSearchedPattern) &&
                                !(StringUtils.RemoveDiacritics(tag.Description.ToLower()).ToString().Contains(loweredSearchedPattern))) continue;

                            
                            // Tags hidden by the template options config are skipped, just like
                            // tags that fail the search.
                            if (!isTagVisible(tag)) continue;
                                
                            TreeNode childNode = new TreeNode();
                            childNode.Tag = tag;

                            // Remembers the node whose primary key was requested. With the default
                            // -1, only a tag whose key is -1 would match.
                            if (tag.PrimaryKey == selectedTagPrimaryKey) selectedNode = childNode;

                            // The tree's own font is bold, so giving tag nodes the control's
                            // regular font leaves only the group nodes bold.
                            childNode.NodeFont = this.Font;
                            childNode.Text = tag.Description;
                            childNode.ImageIndex = 0;
                            childNode.SelectedImageIndex = 0;
                            groupNode.Nodes.Add(childNode);
                        }
                        // postavit jen pokud existujou nějaké neskrytý tagy!
                        if (groupNode.Nodes.Count > 0)
                        {
                            // A group is added only when at least one tag passed the filters, so a
                            // search can hide whole groups. A group with no tags at all is never
                            // shown.
                            tvTags.Nodes.Add(groupNode);
                            groupNode.Expand();
                        }
                    }
                }

                // Selection order: a tag matched by key wins. If there is none and nothing is
                // remembered, the first group is selected. Otherwise the remembered group or tag
                // is searched for, falling back to the first group.
                if (tvTags.Nodes.Count > 0)
                {
                    if (selectedNode == null && _selectedGroup == null) tvTags.SelectedNode = tvTags.Nodes[0];
                    else
                    {
                        if (selectedNode == null) selectedNode = findSelectedNode(tvTags.Nodes, _selectedGroup, _selectedTag);
                        if (selectedNode == null) selectedNode = tvTags.Nodes[0];
                        tvTags.SelectedNode = selectedNode;
                        // Scrolling the parent group, or the node itself when it is a group, to
                        // the top keeps the group header in view above the selected tag.
                        tvTags.TopNode = selectedNode.Parent ?? selectedNode;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // EndUpdate always runs. If an exception is caught above, the tree keeps whatever
                // nodes were added before it.
                tvTags.EndUpdate();
            }

        }

        private void cbProfiles_Format(object sender, ListControlConvertEventArgs e)
        {
            // Profiles are shown in the drop-down by their ISObject.TextID rather than by
            // ToString.
            e.Value = ((Profile)e.ListItem).ISObject.TextID;
        }

        private void tvTexts_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The event argument's node is ignored and tvTags.SelectedNode is used instead. This
            // lets ModuleControl_VisibleChanged call the handler with a dummy node.
            tpText.Text = tpText.Tag.ToString() + " " + tvTags.SelectedNode.Text;
            // Level 0 nodes are groups. Their tags are offered as a list to pick from, and the
            // property grid and hint are hidden.
            if (tvTags.SelectedNode.Level == 0)
            {
                pnlProps.Visible = false;
                infoPanel.Visible = false;
                tpSlimTextEdit.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigTagProperties.HintSelectSubGroup");
                // Filling the list also sets _selectedGroup to this group and clears _selectedTag,
                // so a later tree rebuild returns to the group.
                fillGroupsInView(tvTags.SelectedNode);
                panelSubgroups.Visible = true;
                _tagInfo = string.Empty;
                // A group view shows no hint panel. _tagInfo is cleared first, so no stale tag
                // hint remains.
                setIsInfo(false);
                lazyFocus(lvGroups);
            }
            else
            {
                // vlastnosti tagy
                tpSlimTextEdit.Text = " " + InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.ColumnName_properties);

                // Layout is suspended on the right-hand panel while the grid is refilled and the
                // info panel toggled, then resumed once, so there are no intermediate redraws.
                pnlProps.Parent.SuspendLayout();
                ShowTagProperties((Tag)tvTags.SelectedNode.Tag);
                // The tag hint, falling back to the group hint, is computed before the panel is
                // updated. updateInfoPanelForCurrentProperty then combines it with the current
                // row's property hint and sets _isInfo again from the combined text.
                _tagInfo = getCurrentTagInfo();
                setIsInfo(!string.IsNullOrEmpty(_tagInfo));
                updateInfoPanelForCurrentProperty();

                panelSubgroups.Visible = false;
                pnlProps.Visible = true;

                pnlProps.Parent.ResumeLayout();

                lazyFocus(dgProps);
            }
        }

        /// <summary>
        /// Restarting the timer keeps only the latest request: the control is focused about 800 ms
        /// later unless another selection, or a mouse click in the tree, stops the timer first.
        /// </summary>
        private void lazyFocus(Control control)
        {
            timer1.Enabled = false;
            timer1.Interval = 800;
            timer1.Tag = control;
            timer1.Enabled = true;
        }

        /// <summary>
        /// Each list item keeps its tree node in Tag, so clicking it or pressing Enter selects that
        /// node in the tree, which raises AfterSelect for the tag.
        /// </summary>
        private void fillGroupsInView(TreeNode groupNode)
        {
            lvGroups.Items.Clear();
            _selectedTag = null;
            _selectedGroup = groupNode.Tag as TagGroups;
            foreach (TreeNode item in groupNode.Nodes)
            {
                Tag tag = item.Tag as Tag;
                ListViewItem lvItem = new ListViewItem(tag.Description);
                lvItem.Tag = item;
                lvItem.Name = tag.Name;
                lvItem.ImageIndex = 0;
                lvGroups.Items.Add(lvItem);
            }
        }

        /// <summary>
        /// Ověřuje, zda má daná vlastnost uživatelský text, pokud ano, bude v DG editována.
        /// </summary>
        /// <param name="tagProperty">Instance třídy TagProperty představující editovanou vlastnost DG</param>
        /// <returns>True pokud text existuje, False jinak</returns>
        private static bool HasUserText(TagProperties tagProperty)
        {
            // Returns false when the property has no TextID, when constructing UserText throws, or
            // when there is no user-language text. Otherwise it returns that text's UseUserText
            // flag.
            string tagPropertyTextID = tagProperty.TextID;
            if (string.IsNullOrEmpty(tagPropertyTextID)) return false;

            UserText userText;

            try
            {
                userText = new UserText(InstanceInfo.Infrastructure.BusinessCore, tagPropertyTextID);
            }
            catch (Exception)
            {
                userText = null;
            }
            if (userText != null && userText.UserLanguageText != null)            
                return userText.UserLanguageText.UseUserText;

            return false;
        }

        /// <summary>
        /// Vrati uroven zavislosti daneho tagu na jeho parentovi - tj. jestli parent je dependOn parent parenta...)
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="tagProperty"></param>
        /// <returns></returns>
        private int getDependencyLevel(Tag tag, TagProperties tagProperty)
        {
            // Counts how many DependsOn links can be followed within the same tag. For example, A
            // depends on B and B depends on C, which depends on nothing: B is found, giving 1,
            // then C is found, giving 2, and C's empty DependsOn returns 2. A chain longer than 3
            // stops at 4, and a reference to a missing property stops with the count so far.
            if (string.IsNullOrEmpty(tagProperty.DependsOn)) return 0;

            string refName = tagProperty.DependsOn;
            int result = 0;
            TagProperties refTagProperty;
            while (!string.IsNullOrEmpty(refName))
            {
                refTagProperty = tag.GetTagProperty(refName);
                if (refTagProperty != null)
                {
                    result++;
                    refName = refTagProperty.DependsOn;
                    if (result > 3 || string.IsNullOrEmpty(refName)) return result;
                }
                else break;
            }
            return result;
        }       
   
        /// <summary>
        /// Zobrazí ve vlastnostech informace o tagu
        /// </summary>
        /// <param name="tag"></param>
        private void ShowTagProperties(Tag tag)
        {
            // Remembering the tag and its group lets LoadTags reselect this tag after a profile
            // change or a search.
            _selectedTag = tag; 
            _selectedGroup = tag.TagGroups;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The grid's Tag holds the displayed tag.
                dgProps.Tag = tag;

                // Načti vlastnosti a podřaď je !
                tag.TagProperties.OrderByPriority = true;
                tag.TagProperties.Priority = int.MinValue;
                tag.TagProperties.Using = int.MinValue;

                // The row count is first set to the full property count. Visible properties are
                // then written to consecutive rows, and the surplus is trimmed afterwards. For
                // example, 10 properties with 3 hidden end with index 6, which becomes 7, so
                // RowCount drops from 10 to 7. If all are hidden, it drops to 0.
                dgProps.RowCount = tag.TagProperties.Count; 
                int index = -1;

                for (int i = 0; i <= tag.TagProperties.Count - 1; i++)
                {
                    TagProperties prop = tag.TagProperties[i];

                    if (!isTagPropertyVisible(tag, prop)) continue; // property skrytá dle nastavení

                    index++;

                    // The row Tag links the row to its property for every edit path, the painting
                    // and the context menu. Any row without a Tag is treated as having no
                    // property.
                    dgProps.Rows[index].Tag = prop;

                    // DependsOn is always taken from the hint XML, which overwrites the property's
                    // current value. Without a dependson attribute it becomes null, so the row is
                    // not indented.
                    prop.DependsOn = getDependsOnFromXml(tag, prop);
                    dgProps.Rows[index].Cells[0].Value = prop.Description;
                    dgProps.Rows[index].Cells[1].Value = GetTagPropertyUserLanguageText(prop);                   
                    dgProps.Rows[index].Cells[2].Value = GetTagPropertyValue(prop);
                    dgProps.Rows[index].Cells[3].Value = "…";
                    // Rows can survive from the previously shown tag, so every style set here
                    // (padding, fonts, colors) is assigned explicitly in both branches to
                    // overwrite old values.
                    dgProps.Rows[index].DefaultCellStyle.ForeColor = SystemColors.ControlText;
                    if (!string.IsNullOrEmpty(prop.DependsOn))
                    {
                        // Dependent rows are indented 15 px per dependency level. For example,
                        // level 2 gives a left padding of 30, while top, right and bottom keep the
                        // row's default padding.
                        int indentLevel = getDependencyLevel(tag, prop);
                        dgProps.Rows[index].Cells[0].Style.Padding =
                        new Padding(
                            15 * indentLevel,
                            dgProps.Rows[index].DefaultCellStyle.Padding.Top, 
                            dgProps.Rows[index].DefaultCellStyle.Padding.Right, 
                            dgProps.Rows[index].DefaultCellStyle.Padding.Bottom);
                    }
                    else dgProps.Rows[index].Cells[0].Style.Padding = dgProps.DefaultCellStyle.Padding;

                    setRowTextColors(prop, index);

                    // zafixovat vlastnost
                    bool propertyIsMarked = isPropertyMarked(tag, prop);
                    // Properties carrying a mark attribute of "1" or "true" in the hint XML get a
                    // bold description.
                    if (propertyIsMarked) dgProps.Rows[index].Cells[0].Style.Font = new Font(dgProps.Font, FontStyle.Bold);
                    else dgProps.Rows[index].Cells[0].Style.Font = new Font(dgProps.Font, FontStyle.Regular);

                    // Sudý a lichý řádek bude jinak barevný
                    if (index % 2 != 0)
                    {                        
                        // index counts from 0, so an odd index is an even-numbered line when
                        // counted from 1. That is why it gets the even-line background from the
                        // current theme.
                        dgProps.Rows[index].DefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor;
                    }
                    else
                    {
                        dgProps.Rows[index].DefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor;
                    }

                    // Nastavení barvy pole s ...
                    dgProps.Rows[index].Cells[3].Style.BackColor = System.Drawing.SystemColors.Control;
                    // The "…" button cell keeps the Control color even when the row is selected,
                    // so it does not take the highlight.
                    dgProps.Rows[index].Cells[3].Style.SelectionBackColor = System.Drawing.SystemColors.Control;
                }
                index++; 
                if (dgProps.RowCount > index) 
                    dgProps.RowCount = index;
             
                // Přemějřuje se!
                dgProps.Invalidate();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

        }

        /// <summary>
        /// Reads the dependson attribute for this group, tag and property from the hint XML and
        /// trims it. It returns null when the attribute or the hint file is missing.
        /// </summary>
        private string getDependsOnFromXml(Tag tag, TagProperties tagProperties)
        {
            EnsureHintXmlLoaded(false);
            XmlNode dependsOnNode = hintXml.SelectSingleNode(
                "/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='" + tag.Name + "']/PROPERTY[@name='" + tagProperties.Name + "']/@dependson");
            if (dependsOnNode != null)
            {
                return dependsOnNode.InnerText.Trim();
            }
            return null;
        }

        /// <summary>
        /// Vraci true pokud dana vlastnost ma byt zobrazena dle skinu uzivatele (nastaveno v konfiguraku)
        /// </summary>
        /// <param name="tag"></param>
        /// <param name="tagProperties"></param>
        /// <returns></returns>
        private bool isTagPropertyVisible(Tag tag, TagProperties tagProperties)
        {
            // Returns true, showing the property, when no template options provider exists or it
            // reports itself not loaded. Otherwise the decision is delegated together with the
            // used template sets.
            EnsureTemplateOptionsXmlLoaded(false);
            if (templateOptionsProvider == null || !templateOptionsProvider.Loaded) return true;
            if (_usedTemplates == null) _usedTemplates = getUsedTemplateSets();
            return templateOptionsProvider.getIsTagPropertyVisible(tag, tagProperties, _usedTemplates);

        }
        /// <summary>
        /// Applies the same rule as isTagPropertyVisible, but at tag level, for the tree build.
        /// </summary>
        private bool isTagVisible(Tag tag)
        {
            EnsureTemplateOptionsXmlLoaded(false);
            if (templateOptionsProvider == null || !templateOptionsProvider.Loaded) return true;
            if (_usedTemplates == null) _usedTemplates = getUsedTemplateSets();
            return templateOptionsProvider.getIsTagVisible(tag, _usedTemplates);
        }
          
        // Nastaví barvy textu v řádku dgProps
        private void setRowTextColors(TagProperties tagProperty, int rowIndex)
        {
            Color foreColor = System.Drawing.SystemColors.ControlText;
            Color selectedForeColor = System.Drawing.SystemColors.HighlightText;
            // Selected rows always use HighlightText for text, whichever color the cells get
            // below.
            dgProps.Rows[rowIndex].DefaultCellStyle.SelectionForeColor =  selectedForeColor;         

            bool hasUserText = HasUserText(tagProperty);

            // Property value
            bool isValue = (tagProperty.TagValue == null || tagProperty.IsDefault);
            if (!isValue)
            {
                foreColor = System.Drawing.Color.Blue;
                dgProps.Rows[rowIndex].Cells[2].Style.Font = new Font(dgProps.Font, FontStyle.Bold);
                hasUserText = HasUserText(tagProperty);
            }
            else
            {
                foreColor = System.Drawing.SystemColors.ControlText;
                dgProps.Rows[rowIndex].Cells[2].Style.Font = new Font(dgProps.Font, FontStyle.Regular);
            }
            dgProps.Rows[rowIndex].Cells[2].Style.ForeColor = foreColor;
            dgProps.Rows[rowIndex].Cells[2].Style.SelectionForeColor = selectedForeColor;

            // Property user text
            foreColor = System.Drawing.SystemColors.ControlText;
            // The user-text cell is bold and blue when HasUserText reports that the user's text is
            // in use, and regular ControlText otherwise.
            if (hasUserText)
            {
                foreColor = System.Drawing.Color.Blue;
                dgProps.Rows[rowIndex].Cells[1].Style.Font = new Font(dgProps.Font, FontStyle.Bold);
            }
            else dgProps.Rows[rowIndex].Cells[1].Style.Font = new Font(dgProps.Font, FontStyle.Regular);
            dgProps.Rows[rowIndex].Cells[1].Style.ForeColor = foreColor;
            dgProps.Rows[rowIndex].Cells[1].Style.SelectionForeColor = selectedForeColor;
        }   

        /// <summary>
        /// Vrací text získaný z modulu TextLocalization dané vlastnosti
        /// </summary>
        /// <param name="tagProperty">Vlastnost, která má v dané instanci jazka uživatelsky definovaný </param>
        /// <returns>Text uživatelského jazka</returns>
        private string GetTagPropertyUserLanguageText(TagProperties tagProperty)
        {
            // Looks up the user text by TextID and takes the entry for the active language: the
            // user's text if UseUserText is set, otherwise the default text. If several entries
            // match, the last one wins. The result is empty when there is no TextID, no match, or
            // any exception.
            string teaxtToDisplay = string.Empty;

            if (string.IsNullOrEmpty(tagProperty.TextID)) return teaxtToDisplay;

            try
            {
                UserText ut = new UserText(InstanceInfo.Infrastructure.BusinessCore, tagProperty.TextID);
                if (ut != null)
                {
                    foreach (UserLanguageText item in ut.AllUserLanguageTexts)
                    {
                        if (item.IDLanguage == InstanceInfo.Infrastructure.BusinessCore.ActiveLanguage.IDLanguage)
                            teaxtToDisplay = item.UseUserText ? item.Text : item.DefaultText;
                    }
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }

            return teaxtToDisplay;

        }

        /// <summary>
        /// Vrací hodnotu dané vlastnosti
        /// </summary>
        private string GetTagPropertyValue(TagProperties tagProperty)
        {
            // The property's own value is used when present, otherwise its default. For example, a
            // bool with no own value and a default of true shows the localized "Yes".
            object Value = (tagProperty.TagValue == null ? 
                tagProperty.DefaultValue : tagProperty.TagValue.Value);

            // Existuje možnost zobrazení textu, pokud ano, text se použije
            bool isValue = false;
            // A matching possible-value caption takes precedence. After that, bools map to
            // localized Yes or No, enums go through GetTagValueEnum, and anything else uses
            // ToString, or null when the value is null.
            string text = GetPossibleText(tagProperty, ref isValue);
            if (isValue)
                return text;

            if (tagProperty.Type == typeof(bool))
            {
                return (bool)Value ? 
                    InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.Common_Yes) : 
                    InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.Common_No);
            }
            else if (tagProperty.Type.IsEnum) return GetTagValueEnum(Value);
            else 
                return Value == null ? null : Value.ToString();
        }

        /// <summary>
        /// Zkontroluje, zda možná hodnota má uložen textový popisek.
        /// </summary>
        /// <param name="tagProperty">Vlastnost, která je právě ověřována na uložený </param>
        /// <param name="isValue">Set to true if there's a text representation, false otherwise.</param>
        /// <returns>Textová podoba hodnoty</returns>
        private string GetPossibleText(TagProperties tagProperty, ref bool isValue)
        {
            // isValue is reset first, so callers can rely on it being false whenever no caption
            // was chosen.
            isValue = false;
            if (tagProperty.PossibleTexts != null && tagProperty.PossibleTexts.Count > 0)
            {
                if (tagProperty.Type == typeof(string))
                {
                    if (tagProperty.PossibleValues != null && tagProperty.PossibleValues.Count > 0)
                    {
                        // For string properties, the current or default value is trimmed and
                        // compared case-insensitively with each trimmed possible value. The
                        // caption at the same index is returned. For example, values ["L","R"]
                        // with texts ["Left","Right"] and a value " r" give "Right".
                        string tpValue = tagProperty.TagValue != null ? tagProperty.TagValue.Value.ToString().Trim() : tagProperty.DefaultValue.ToString().Trim();
                        for (int i = 0; i <= tagProperty.PossibleValues.Count - 1; i++)
                        {
                            if (String.Compare(tpValue, tagProperty.PossibleValues[i].ToString().Trim(), true) == 0)
                            {
                                isValue = true;
                                return tagProperty.PossibleTexts[i];
                            }
                        }
                    }
                }
                else if (tagProperty.Type == typeof(bool))
                {
                    bool Value = (tagProperty.TagValue == null ? 
                        (bool)tagProperty.DefaultValue : (bool)tagProperty.TagValue.Value);

                    if (tagProperty.PossibleTexts.Count >= 2)
                    {
                        if (Value) return tagProperty.PossibleTexts[0];
                        else return tagProperty.PossibleTexts[1];
                    }
                }
            }
            return String.Empty;
        }

        private void dgProps_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only a click on the "…" column (index 3) of a data row opens the editor. Header
            // clicks arrive with RowIndex -1 and are ignored.
            if (e.ColumnIndex != 3 || e.RowIndex < 0) return;
            Tag selectedTag = (Tag)tvTags.SelectedNode.Tag;
            DoEditItem(getPropertyAtRow(e.RowIndex), e.RowIndex);            
        } 

        private void DoEditItem(TagProperties tagProperty, int rowIndex)
        {
            // Rows without a property in their Tag are ignored.
            if (tagProperty == null)
            {
                return;
            }
            // The property rows belong to the selected tag node, so its parent node holds the
            // group that owns and saves the values.
            TagGroups parentGroup = tvTags.SelectedNode.Parent.Tag as TagGroups;

            TagValueEdit dlg = new TagValueEdit(tagProperty);
            try
            {
                // Uložit změny - pokud se stane že je insert - uloží se i změna profilu!
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    parentGroup.PrepareForUpdate();
                    // Choosing the default in the dialog removes the value for the active profile.
                    // Otherwise a value record is created when missing and then assigned.
                    if (dlg.IsDefault)
                    {
                        tagProperty.RemoveValueForProfile(InstanceInfo.Infrastructure.BusinessCore.ActiveProfile.PrimaryKey);
                    }
                    else
                    {
                        if (tagProperty.TagValue == null) tagProperty.CreateTagPropertiesValue();
                        parentGroup.PrepareForUpdate();
                        tagProperty.TagValue.Value = dlg.TagValue;
                    }
                    // The whole parent group is saved with false as its argument.
                    parentGroup.Save(false);

                    // The user-text column is refreshed only when the dialog edited user text,
                    // after UpdateTextData has stored it.
                    if (dlg.UserText != null) // array nebo text
                    {
                        dlg.UpdateTextData();
                        dgProps.Rows[rowIndex].Cells[1].Value = GetTagPropertyUserLanguageText(tagProperty);
                    }
                    // After saving, the value cell text and the row colors are recomputed, so the
                    // blue or bold marking follows the new state.
                    dgProps.Rows[rowIndex].Cells[2].Value = GetTagPropertyValue(tagProperty); // Editace dané hodnoty
                    setRowTextColors(tagProperty, rowIndex);
                    dgProps.Refresh();
                }

            }
            finally
            {
                // The dialog is disposed in finally, whether it was confirmed, cancelled or
                // failed.
                if (dlg != null) dlg.Dispose();
            }
        }

        /// <summary>
        /// Získání textu pro finální stránku
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string GetTagValueEnum(object value)
        {
            // Position values are mapped to localized captions. Auto and any value not listed
            // share the Auto caption through the combined case labels. Other enum types fall back
            // to ToString.
            if (value.GetType() == typeof(Position))
            {
                switch ((Position)value)
                {
                    case Position.Auto:
                    default:
                        return InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.LayoutModuleConfigTagProperties_Position_Auto);
                    case Position.BottomLeft:
                        return InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.LayoutModuleConfigTagProperties_Position_BottomLeft);
                    case Position.BottomRight:
                        return InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.LayoutModuleConfigTagProperties_Position_BottomRight);
                    case Position.TopLeft:
                        return InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.LayoutModuleConfigTagProperties_Position_TopLeft);
                    case Position.TopRight:
                        return InstanceInfo.Infrastructure.LanguageManager.GetString(LanguageStrings.LayoutModuleConfigTagProperties_Position_TopRight);
                }
            }

            return value.ToString();
        } 

        private void cbProfiles_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void cbProfiles_EnabledChanged(object sender, EventArgs e)
        {
        }

        private void dgProps_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void tvTags_MouseHover(object sender, EventArgs e)
        {
        }


        private void ModuleControl_VisibleChanged(object sender, EventArgs e)
        {

            try
            {
                // When the control becomes visible again with a node selected, the right side is
                // rebuilt by rerunning the selection handler. The dummy node passed in is not used
                // by that handler.
                if (((ModuleControl)sender).Visible && tvTags.SelectedNode != null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    tvTexts_AfterSelect(sender, new TreeViewEventArgs(new TreeNode()));
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are logged through ProtocolSender.
                ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void txbSearch_TextChanged(object sender, EventArgs e)
        {

            // Every text change rebuilds the whole tree with the filter and no key to preselect.
            // The remembered group or tag then decides what gets selected.
            LoadTags(-1, ((TextBox)sender).Text);
        }

        private void txbSearch_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Escape empties the box, which raises TextChanged and rebuilds the unfiltered tree.
            if (e.KeyCode == Keys.Escape) ((TextBox)sender).Text = string.Empty;
        }

        private void dgProps_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on any data cell opens the same editor as the "…" button, and header
            // double-clicks are ignored.
            if (e.RowIndex < 0) return;
            Tag selectedTag = (Tag)tvTags.SelectedNode.Tag;
            TagProperties tagProperty = getPropertyAtRow(e.RowIndex);
            DoEditItem(tagProperty, e.RowIndex);            
        }

        private TagProperties getPropertyAtRow(int RowIndex)
        {
            // Returns null for a row that has no property attached.
            if (dgProps.Rows[RowIndex].Tag == null) return null;
            return dgProps.Rows[RowIndex].Tag as TagProperties;
        }

        private TagProperties getSelectedProperty()
        {
            // Relies on a current row existing. The context-menu path checks CurrentRow before
            // calling this.
            return getPropertyAtRow(dgProps.CurrentRow.Index);
        }

        private void dgProps_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The grid is set to EditProgrammatically, and any edit that still begins is
            // cancelled. The dialog opens instead, so values never change in the grid directly.
            e.Cancel = true;            
            if ( e.RowIndex < 0) return;
            Tag selectedTag = (Tag)tvTags.SelectedNode.Tag;
            DoEditItem(getPropertyAtRow(e.RowIndex), e.RowIndex);

        }

        private void dgProps_KeyDown(object sender, KeyEventArgs e)
        {
            Tag selectedTag;
            // Enter edits the current row through the dialog and is marked handled, so the grid
            // does not also move to the next row.
            if (e.KeyCode == Keys.Return)
            {             
                selectedTag = (Tag)tvTags.SelectedNode.Tag;
                DoEditItem(getSelectedProperty(), dgProps.CurrentRow.Index);
                e.Handled = true;
            }
           
            // Backspace and Escape select the parent of the selected tree node, returning from a
            // tag's properties to its group's list.
            if ( e.KeyCode == Keys.Back || e.KeyCode == Keys.Escape)
            {
                tvTags.SelectedNode = tvTags.SelectedNode.Parent;
                e.Handled = true;
            }

            // Ctrl+Alt+F10 regenerates the hint XML file from the current tag groups.
            if (e.KeyCode == Keys.F10 && e.Alt && e.Control)
            {
                generateTagListFile();
            }

            // Ctrl+Alt+F5 reloads the hint XML from disk and rebuilds the info panel, so edits to
            // the hint file show without restarting.
            if (e.KeyCode == Keys.F5 && e.Alt && e.Control)
            {
                EnsureHintXmlLoaded(true);
                _tagInfo = getCurrentTagInfo();
                updateInfoPanelForCurrentProperty();
            }
        }

        /// <summary>
        /// Vrací informaci k uzlu...pokud je uzel vlastnost zobrazí se informace o vlastnosti. Jinak se ukáže informace pro connectivity group... Případně prazdný string.
        /// </summary>
        /// <returns></returns>
        private string getCurrentTagInfo()
        {
            // The tag's hint comes first. Only when it is null or empty is the group's hint used,
            // for example when a group node is selected and there is no tag.
            string tagInfoText = getInfoText(getCurrentTag());
            if (string.IsNullOrEmpty(tagInfoText))
            {
                TagGroups group = getCurrentGroup();
                tagInfoText = getInfoText(group);
            }

            return tagInfoText;
        }

        private bool isPropertyMarked(Tag tag, TagProperties property)
        {
            // True only when the mark attribute, once trimmed, is "1" or "true" in any letter
            // case.
            EnsureHintXmlLoaded(false);
            XmlNode markNode = hintXml.SelectSingleNode(
                           "/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='" + tag.Name + "']/PROPERTY[@name='" + property.Name + "']/@mark");
            if (markNode != null)
            {
                string markStr = markNode.InnerText.Trim();
                if ((markStr == "1") || (markStr.ToLower() == "true"))
                    return true;
            }
            return false;
        }

        private void lvGroups_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {

        }

        private void lvGroups_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void lvGroups_Click(object sender, EventArgs e)
        {
            // Selecting the tree node raises AfterSelect, which switches the right side to that
            // tag's properties.
            if (lvGroups.SelectedItems.Count > 0) tvTags.SelectedNode = (lvGroups.SelectedItems[0].Tag as TreeNode); 
        }

        private void lvGroups_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (lvGroups.SelectedItems.Count > 0) tvTags.SelectedNode = (lvGroups.SelectedItems[0].Tag as TreeNode); 
            }

            // Backspace and Escape give focus back to the tree without changing its selection.
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Escape)
            {
                tvTags.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Vygeneruje soubor DesignerData/Languages/Templates/:language/PropertyTagHints.xml s informacemi o tagech a vlastnostech.
        /// </summary>
        private void generateTagListFile()
        {
            // Rebuilds the hint file from every group, tag and property returned by GetTagGroups,
            // without the visibility or search filters. Hints, mark and dependson are carried over
            // from the existing file by matching names. Entries in the old file that no longer
            // match a current group, tag or property are not kept.
            string filenameHintXml = getHintXmlFileName();
            XmlDocument oldDocument = null;
            XmlDocument doc = new XmlDocument();            

            if (File.Exists(filenameHintXml))
            {
                oldDocument = new XmlDocument();
                // XmlResolver is null, so external DTDs and entities referenced by the file are
                // not fetched.
                oldDocument.XmlResolver = null;
                oldDocument.Load(filenameHintXml);
                if (oldDocument.HasChildNodes)
                {
                    XmlNode firstNode = oldDocument.ChildNodes[0];
                    // Only a comment that is the document's first node is copied to the new file.
                    if (firstNode.NodeType == XmlNodeType.Comment) //FYI: this is the only comment we're interesting in
                    {
                        XmlComment oldComment = doc.CreateComment(firstNode.Value);
                        doc.AppendChild(oldComment);
                    }
                }      
            }            

            XmlNode rootNode = doc.CreateElement("GROUPS");
            doc.AppendChild(rootNode);
            TagGroupsCollection allGroups = layoutModule.GetTagGroups();
            for (int i = 0; i <= allGroups.Count - 1; i++)
            {
                XmlNode groupNode = doc.CreateElement("GROUP");

                // v conf. souboru se nemusí uvádět popis skupiny
                if (!string.IsNullOrEmpty(allGroups[i].Description))
                {
                    XmlNode descrNode = doc.CreateElement("Description");
                    descrNode.InnerText = allGroups[i].Description;
                    groupNode.AppendChild(descrNode);

                    XmlNode groupHintNode = doc.CreateElement("Hint");
                    groupNode.AppendChild(groupHintNode);

                    if (oldDocument != null)
                    {
                        XmlNode hintNodeAlreadyStored = oldDocument.SelectSingleNode(
                            "/GROUPS/GROUP[@name='" + allGroups[i].Name + "']/Hint");
                        if (hintNodeAlreadyStored != null)
                        {
                            groupHintNode.InnerText = hintNodeAlreadyStored.InnerText;                            
                        }
                    }
                }

                rootNode.AppendChild(groupNode);
                // The name attribute is set after the node has been attached to the document.
                StaticFunctions.SetAttributeValue(groupNode, "name", allGroups[i].Name);

                for (int j = 0; j < allGroups[i].Tags.Count; j++)
                {
                    Tag tag = allGroups[i].Tags[j];

                    XmlNode tagNode = doc.CreateElement("TAG");
                    StaticFunctions.SetAttributeValue(tagNode, "name", tag.Name);
                    groupNode.AppendChild(tagNode);

                    if (!string.IsNullOrEmpty(tag.Description))
                    {
                        XmlNode descrNode = doc.CreateElement("Description");
                        descrNode.InnerText = tag.Description;
                        tagNode.AppendChild(descrNode);
                    }

                    // Every tag gets a Hint element, empty unless the old file had one at the same
                    // group and tag path.
                    XmlNode hintNode = doc.CreateElement("Hint");
                    tagNode.AppendChild(hintNode);
                    if (oldDocument != null)
                    {
                        XmlNode hintNodeAlreadyStored = oldDocument.SelectSingleNode(
                            "/GROUPS/GROUP[@name='" + allGroups[i].Name + "']/TAG[@name='" + tag.Name + "']/Hint");
                        if (hintNodeAlreadyStored != null)
                        {
                            hintNode.InnerText = hintNodeAlreadyStored.InnerText;
                        }
                    }
                        

                    foreach (TagProperties property in tag.TagProperties)
                    {
                        XmlNode propertyNode = doc.CreateElement("PROPERTY");

                        StaticFunctions.SetAttributeValue(propertyNode, "name", property.Name);
                        tagNode.AppendChild(propertyNode);

                        if (!string.IsNullOrEmpty(property.Description))
                        {
                            XmlNode propertyDescriptionNode = doc.CreateElement("Description");
                            propertyDescriptionNode.InnerText = property.Description;
                            propertyNode.AppendChild(propertyDescriptionNode);
                        }

                        XmlNode propertyHintNode = doc.CreateElement("Hint");
                        propertyHintNode.InnerText = string.Empty;
                        propertyNode.AppendChild(propertyHintNode);

                        if (oldDocument != null)
                        {

                            XmlNode hintNodeAlreadyStored = oldDocument.SelectSingleNode(
                                "/GROUPS/GROUP[@name='" + allGroups[i].Name + "']/TAG[@name='" + tag.Name + "']/PROPERTY[@name='" + property.Name + "']/Hint");
                            if (hintNodeAlreadyStored != null)
                            {
                                // Property hints are trimmed when carried over, and the mark and
                                // dependson attributes are copied unchanged.
                                propertyHintNode.InnerText = hintNodeAlreadyStored.InnerText.Trim();
                            }

                            XmlNode markNode = oldDocument.SelectSingleNode(
                                "/GROUPS/GROUP[@name='" + allGroups[i].Name + "']/TAG[@name='" + tag.Name + "']/PROPERTY[@name='" + property.Name + "']/@mark");
                            if (markNode != null)
                            {
                                StaticFunctions.SetAttributeValue(propertyNode, "mark", markNode.InnerText);
                            }

                            XmlNode dependsOnNode = oldDocument.SelectSingleNode(
                                "/GROUPS/GROUP[@name='" + allGroups[i].Name + "']/TAG[@name='" + tag.Name + "']/PROPERTY[@name='" + property.Name + "']/@dependson");
                            if (dependsOnNode != null)
                            {
                                StaticFunctions.SetAttributeValue(propertyNode, "dependson", dependsOnNode.InnerText);
                            }
                        }
                            
                    }
                }
            }


            // Before saving, the old file becomes a backup: any previous .bak is deleted and the
            // current file is moved to "PropertyTagHints.xml.bak", so only one backup exists.
            if (oldDocument != null) //FYI: make a backup of the older version before saving
            {
                String backupFilename = String.Concat(filenameHintXml, ".bak");
                if (File.Exists(backupFilename))
                {
                    File.Delete(backupFilename);
                }
                File.Move(filenameHintXml, backupFilename);
            }
            doc.Save(filenameHintXml);
        }

        private static string getHintXmlFileName()
        {
            // The path is Languages\Templates\<selected language code>\PropertyTagHints.xml, so
            // each UI language has its own hint file.
            string folder = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Languages, "Templates");
            folder = Path.Combine(folder, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            return Path.Combine(folder, "PropertyTagHints.xml");
        }


        private static string getTemplateOptionsXmlFileName()
        {
            // The path resolves to the config folder next to the Bin folder, that is
            // Bin\..\config\TemplateOptions_cfg.xml.
            string folder = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Bin, @"..\config");

            return Path.Combine(folder, "TemplateOptions_cfg.xml");
        }

        private static string getHintFileName(string name)
        {
            // Individual HTML hint files live in a PropertyTagHints subfolder beside the
            // language's hint XML.
            string folder = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Languages, "Templates");
            folder = Path.Combine(folder, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            folder = Path.Combine(folder, "PropertyTagHints");
            return Path.Combine(folder, name);
        }

        private void txbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // The Down arrow moves from the search box into the tree, so the results can be
            // browsed with the keyboard.
            if (e.KeyCode == Keys.Down)
            {
                tvTags.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// The hint of the current tag or group. updateInfoPanelForProperty prepends it to the
        /// current property's hint, and it is cleared when a group node is selected.
        /// </summary>
        private string _tagInfo;
        /// <summary>
        /// The last group and tag shown. LoadTags uses them to reselect the same node after the
        /// tree is rebuilt.
        /// </summary>
        private TagGroups _selectedGroup;
        private Tag _selectedTag;

        private void timer1_Tick(object sender, EventArgs e)
        {
            // The timer is one-shot: it stops itself before focusing.
            timer1.Enabled = false;
            if (timer1.Tag != null && timer1.Tag is Control)
            {
                Control ctl = timer1.Tag as Control;
                // The control stored by lazyFocus is focused only if it can take focus and does
                // not already have it.
                if (ctl.CanFocus && !ctl.Focused) ctl.Focus();
            }
        }

        private void tvTags_MouseClick(object sender, MouseEventArgs e)
        {
            // A mouse click in the tree cancels a pending lazy focus, so the tree keeps focus
            // after the click.
            timer1.Enabled = false;
        }

        private void tvTags_KeyDown(object sender, KeyEventArgs e)
        {
            // Sets a longer interval on the timer. lazyFocus sets the interval back to 800
            // whenever it restarts the timer.
            timer1.Interval = 1500; // klavesou se naviguje jodnom rychle pak prej se hovada 0_o
        }

        /// <summary>
        /// Cached hint document. It stays empty when the file is missing, so every lookup then
        /// finds nothing.
        /// </summary>
        XmlDocument hintXml;
        TemplateOptionsProvider templateOptionsProvider;

        private void EnsureHintXmlLoaded(bool force)
        {
            if (hintXml == null || force)
            {
                // A fresh document is created even when the file is missing, so callers never see
                // hintXml as null after this call.
                hintXml = new XmlDocument();
                hintXml.XmlResolver = null;
                string hintsFile = getHintXmlFileName();
                if (File.Exists(hintsFile))
                {
                    hintXml.Load(hintsFile);
                }
            }
        }

        private void EnsureTemplateOptionsXmlLoaded(bool force)
        {
            // When the config file is absent, the provider is created but Load is never called on
            // it.
            if (templateOptionsProvider == null || force)
            {
                templateOptionsProvider = new TemplateOptionsProvider();
                string filename = getTemplateOptionsXmlFileName();
                if (File.Exists(filename))
                {
                    templateOptionsProvider.Load(filename);
                }
            }
        }

      /// <summary>
      /// Vrací informační text které se ukáže u pravé strany OrangeInfoLabelu. Odešle se null pro smazání textu. 
      /// </summary>
      /// <param name="tag"></param>
      /// <param name="property"></param>
      /// <returns></returns>
        private string getInfoText(Tag tag, TagProperties property)
        {
            // A per-language HTML file named "Group.Tag.Property.html" takes precedence and is
            // returned as read, untrimmed. Otherwise the trimmed Hint element from the hint XML is
            // used, or null. For example, group HEAD, tag MENU and property Color look for
            // "HEAD.MENU.Color.html".
            EnsureHintXmlLoaded(false);
            string htmlFilename = tag.TagGroups.Name + "." + tag.Name + "." + property.Name;
            string htmlTextFile = getHintFileName(htmlFilename + ".html");
            if (File.Exists(htmlTextFile))
            {
                using (StreamReader sr = new System.IO.StreamReader(htmlTextFile))
                {
                    return sr.ReadToEnd();
                }
            }
            else
            {
                XmlNode hintNode = hintXml.SelectSingleNode(
                    "/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='" + tag.Name + "']/PROPERTY[@name='" + property.Name + "']/Hint");
                if (hintNode != null)
                {
                    return hintNode.InnerText.Trim();    
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Vrací informační text které se ukáže u pravé strany OrangeInfoLabelu. Odešle se null pro smazání textu. 
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        private string getInfoText(Tag tag)
        {
            // Works like the property overload, with the file name "Group.Tag.html". A null tag
            // gives null.
            EnsureHintXmlLoaded(false);
            if (tag == null) return null;
            string htmlFilename = tag.TagGroups.Name + "." + tag.Name;
            string htmlTextFile = getHintFileName(htmlFilename + ".html");
            if (File.Exists(htmlTextFile))
            {
                using (StreamReader sr = new System.IO.StreamReader(htmlTextFile))
                {
                    return sr.ReadToEnd();
                }
            }
            else
            {
                XmlNode hintNode = hintXml.SelectSingleNode(
                    "/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='" + tag.Name + "']/Hint");
                if (hintNode != null)
                {
                    return hintNode.InnerText.Trim();
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Vrací informační text které se ukáže u pravé strany OrangeInfoLabelu. Odešle se null pro smazání textu. 
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        private string getInfoText(TagGroups group)
        {
            // Works like the other overloads, with the file name "Group.html" and the group's Hint
            // element. A null group gives null.
            EnsureHintXmlLoaded(false);
            if (group == null) return null;
            string htmlFilename = group.Name;
            string htmlTextFile = getHintFileName(htmlFilename + ".html");
            if (File.Exists(htmlTextFile))
            {
                using (StreamReader sr = new System.IO.StreamReader(htmlTextFile))
                {
                    return sr.ReadToEnd();
                }
            }
            else
            {
                XmlNode hintNode = hintXml.SelectSingleNode(
                    "/GROUPS/GROUP[@name='" + group.Name + "']/Hint");
                if (hintNode != null)
                {
                    return hintNode.InnerText.Trim();
                }
                else
                {
                    return null;
                }
            }
        }

        private void dgProps_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void updateInfoPanelForCurrentProperty()
        {
            // Does nothing while the grid has no current row, for example right after it was
            // emptied.
            if (dgProps != null && dgProps.CurrentRow != null)
                updateInfoPanelForProperty(dgProps.CurrentRow.Index);
        }

        private void updateInfoPanelForProperty(int RowIndex)
        {
            string result = _tagInfo;
            string hint = string.Empty;
            string propertyName = string.Empty;
            Tag tag = getCurrentTag();
            // A selected group node has no tag, and the info panel is then left as it is.
            if (tag == null) return; //pokud tagwindow nema fokus proste se nic nedeje - tradejme skupina...ta ma obcas stejne nazvz...

            string suffix = InstanceInfo.Infrastructure.LanguageManager.GetString("LayoutModuleConfigTagProperties.InfoTextSuffix");
            // The row index is checked against the tag's property count. The property itself is
            // read from the row's Tag.
            if (RowIndex >= 0 && RowIndex < tag.TagProperties.Count)
            {
                TagProperties property = getPropertyAtRow(RowIndex);
                if (property != null)
                {
                    hint = getInfoText(tag, property);
                    propertyName = property.Description;
                }
            }
            if (!string.IsNullOrEmpty(hint) && !string.IsNullOrEmpty(propertyName))
            {
                // The property hint is prefixed with its description in bold, for example
                // "<b>Color: </b>text".
                hint = @"<b>" + propertyName + @": </b>" + hint;                
            }
            // The localized suffix is colored dark red only when there is some hint text to
            // accompany it.
            if (!string.IsNullOrEmpty(suffix) && (!string.IsNullOrEmpty(hint) || !string.IsNullOrEmpty(_tagInfo)))
                suffix = "<font color=\"darkred\">" + suffix + "</font>";

            // When both a tag hint and a property hint exist, each becomes its own paragraph
            // unless it already starts with "<p", and the suffix goes inside the property
            // paragraph. For example, "T" with hint "<b>C: </b>h" and suffix "S" gives
            // "<p>T</p><p><b>C: </b>h<br><font color=\"darkred\">S</font></p>".
            if (!string.IsNullOrEmpty(_tagInfo) && !string.IsNullOrEmpty(hint))
            { 
                if (!result.StartsWith("<p")) result = "<p>" + result + "</p>"; // pokud odstavec zacina <p tak je jisto ze jiz je renderovano correctne

                if ( !hint.StartsWith("<p") ) 
                    hint = "<p>" +hint + "<br>" + suffix + "</p>";
                else 
                    hint = hint + "<br>"+ suffix;

                result = result +  hint;
            }
            else
            {
                // With at most one of the two hints present, they are joined, wrapped in a
                // paragraph if needed, and the suffix is appended as a separate paragraph.
                result = _tagInfo+ hint;
                if (!string.IsNullOrEmpty(suffix))
                {  

                    if ( !string.IsNullOrEmpty(result) && !result.StartsWith("<p") ) 
                        result =  "<p>" + result + "</p>" ;
                    result = result + "<p>" + suffix + "</p>";
                }
            }     

            // Visibility is decided from the final HTML before the text is assigned, and setIsInfo
            // also moves pnlProps.
            setIsInfo(!string.IsNullOrEmpty(result));
            infoPanel.Text = result;
        }

        private Tag getCurrentTag()
        {
            if (tvTags.SelectedNode == null) return null;

            // Returns null both when nothing is selected and when the selected node is a group.
            return tvTags.SelectedNode.Tag as Tag;
        }

        private TagGroups getCurrentGroup()
        {
            // For a tag, the group comes from the tag itself. Otherwise it is the selected node's
            // group object, if any.
            Tag tag = getCurrentTag();
            if (tag != null) return tag.TagGroups;

            if (tvTags.SelectedNode == null) return null;

            return tvTags.SelectedNode.Tag as TagGroups;
        }              
       
        private void dgProps_SelectionChanged(object sender, EventArgs e)
        {
            // The hint follows the current row, so moving through the grid shows each property's
            // hint.
            updateInfoPanelForCurrentProperty();
        }

        private void infoPanel_CloseClicked(object sender, EventArgs e)
        {
            // Closing the panel turns the stored preference off and persists it.
            InfoPanelVisible = false;
        }

        private void btnShowInfoPanel_Click(object sender, EventArgs e)
        {
            InfoPanelVisible = true;
        }

        /// <summary>
        /// Zobrazí nápovědu pokud je schována -> může se kliknout na F1 v pnlProps, který je pokrytý info panelem, nebo na abrakadabra tlačítko zcela nahoře a ihned bude vše zpět V POŘÁDKU o.O
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        private void pnlProps_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // F1 inside the property panel turns the hint back on through the persisted
            // preference.
            InfoPanelVisible = true;
        }

        // Renderování DG Cell s hodnotou
        private void dgProps_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only value cells (column 2) of data rows are custom-painted, and only for bool
            // properties. All other cells use the default painting.
            if (e.ColumnIndex != 2 || e.RowIndex < 0)
                return;
            TagProperties pro = getPropertyAtRow(e.RowIndex);

            object Value = (pro.TagValue == null ?
                pro.DefaultValue : pro.TagValue.Value);


            if (pro.Type == typeof(bool))
            {
                // Everything except the content is painted first. The ok or no image is then
                // drawn, vertically centered. For example, a 22 px cell and a 16 px image give
                // HeightDiff 6, so the image sits 3 px below the cell top.
                e.Paint(e.CellBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border |
                                      DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.Focus | DataGridViewPaintParts.SelectionBackground);


                bool image = (bool)Value;
                Graphics graphic = e.Graphics;
                int HeightDiff = e.CellBounds.Height - Resources.ok.Height;
                if (image)
                    graphic.DrawImage(Resources.ok, e.CellBounds.X, e.CellBounds.Y + HeightDiff / 2);
                else
                    graphic.DrawImage(Resources.no, e.CellBounds.X, e.CellBounds.Y + HeightDiff / 2);

                // The text starts 3 px to the right of the image. It is centered vertically using
                // the measured height of "H" in the cell font.
                int ImgWidth = Resources.ok.Width + 3;
                Rectangle textBounds = new Rectangle(e.CellBounds.X + ImgWidth, e.CellBounds.Y,
                    e.CellBounds.Width - ImgWidth, e.CellBounds.Height);
                SizeF textSize = e.Graphics.MeasureString("H", e.CellStyle.Font);

                e.Paint(e.CellBounds, DataGridViewPaintParts.SelectionBackground);
                Color fColor = e.CellStyle.ForeColor;
                // The text uses the selection fore color when the cell is selected, matching
                // setRowTextColors.
                if ((e.State & DataGridViewElementStates.Selected) != 0) fColor = e.CellStyle.SelectionForeColor;
                using (Brush foreColorBrush = new SolidBrush(fColor))
                {
                    e.Graphics.DrawString(e.FormattedValue.ToString(), e.CellStyle.Font, foreColorBrush, textBounds.X, textBounds.Y + ((textBounds.Height - textSize.Height) / 2));
                }

                // Marking the event handled stops the grid from painting the default content over
                // the image.
                e.Handled = true;

            }
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu is cancelled when there is no current row or the row has no property. The
            // property is kept in the menu's Tag for the click handlers.
            TagProperties pro = dgProps.CurrentRow != null ? getSelectedProperty() : null;
            contextMenuStrip1.Tag = pro;
            if (pro == null)
            {
                e.Cancel = true;
                return;
            }
            // Value items added the last time the menu opened are removed before the menu is
            // rebuilt.
            removeOldListMenuItems();

            tsMenuItemChangeValue.Visible = false;
            tsMenuItemYes.Visible = false;
            tsMenuItemNo.Visible = false;

            // Bools show Yes and No, with the current or default value checked. Strings with
            // possible values get one item per value, and every other property only offers the
            // dialog.
            if (pro.Type == typeof(bool))
            {
                tsMenuItemYes.Visible = true;
                tsMenuItemNo.Visible = true;
                bool Value = (bool)pro.DefaultValue;
                if (pro.TagValue != null)
                    Value = (bool)pro.TagValue.Value;
                tsMenuItemYes.Checked = Value;
                tsMenuItemNo.Checked = !Value;
            }
            else if (pro.Type == typeof(string) && pro.PossibleValues != null && pro.PossibleValues.Count > 0)
            {
                createListMenuItems(pro);
            }
            else
            {
                tsMenuItemChangeValue.Visible = true;
            }
        }

        /// <summary>
        /// Stará se o vytvoření nabídky s možnými hodnotami pro zadanou vlastnost.
        /// </summary>
        /// <param name="tagProperty">Instance třídy TagProperty představující editovanou vlastnost DG</param>
        private void createListMenuItems(TagProperties tagProperty)
        {
            // Item labels come from PossibleTexts, falling back to the values themselves. Each
            // item's Tag holds the value to store. Because PossibleValues[i] is read for every
            // text, that list needs at least as many entries as PossibleTexts.
            ToolStripMenuItem tsMenuItem = null;
            try
            {
                if (tagProperty.PossibleTexts != null && tagProperty.PossibleTexts.Count > 0)
                {
                    for (int i = 0; i < tagProperty.PossibleTexts.Count; i++)
                    {
                        tsMenuItem = new ToolStripMenuItem(tagProperty.PossibleTexts[i].ToString());
                        tsMenuItem.Tag = tagProperty.PossibleValues[i];
                        tsMenuItem.Click += new System.EventHandler(this.tsItem_Click);
                        // The item matching the current value, or the default when there is no own
                        // value, is checked. Values are compared as strings.
                        if (tagProperty.TagValue != null)
                            tsMenuItem.Checked = ((string)tagProperty.TagValue.Value == (string)tsMenuItem.Tag);
                        else
                            tsMenuItem.Checked = ((string)tagProperty.DefaultValue == (string)tsMenuItem.Tag);

                        contextMenuStrip1.Items.Add(tsMenuItem);
                    }
                }
                else
                {
                    for (int i = 0; i < tagProperty.PossibleValues.Count; i++)
                    {
                        tsMenuItem = new ToolStripMenuItem(tagProperty.PossibleValues[i].ToString());
                        tsMenuItem.Tag = tagProperty.PossibleValues[i];
                        tsMenuItem.Click += new System.EventHandler(this.tsItem_Click);
                        if (tagProperty.TagValue != null)
                            tsMenuItem.Checked = (tagProperty.TagValue.Value == tsMenuItem.Tag);
                        else
                            tsMenuItem.Checked = (tagProperty.DefaultValue == tsMenuItem.Tag);

                        contextMenuStrip1.Items.Add(tsMenuItem);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Stará se o odstranění nabídky v kontexním menu.
        /// </summary>
        private void removeOldListMenuItems()
        {
            // Iterates backwards so that RemoveAt does not shift items not yet visited. The three
            // fixed items are kept, and every other item is removed, unhooked and disposed.
            for (int i = contextMenuStrip1.Items.Count - 1; i >= 0; i--)
            {
                ToolStripMenuItem tsMenuItem = contextMenuStrip1.Items[i] as ToolStripMenuItem;
                if (tsMenuItem != tsMenuItemChangeValue && tsMenuItem != tsMenuItemNo && tsMenuItem != tsMenuItemYes)
                {
                    contextMenuStrip1.Items.RemoveAt(i);
                    tsMenuItem.Click -= new EventHandler(tsItem_Click);
                    tsMenuItem.Dispose();
                }
                
            }
        }

        private void tsItem_Click(object sender, EventArgs e)
        {
            TagProperties pro = contextMenuStrip1.Tag as TagProperties;
            if (pro != null)
            {
                // The value stored in the clicked item's Tag is saved as the property's new value.
                object val = (sender as ToolStripMenuItem).Tag;
                updatePropertyValue(pro, val);
            }
        }

        private void tsMenuItemChangeValue_Click(object sender, EventArgs e)
        {
            TagProperties pro = contextMenuStrip1.Tag as TagProperties;
            // Opens the same dialog editor as a double-click, for the current row.
            if (pro != null)
                DoEditItem(pro, dgProps.CurrentRow.Index);
        }

        private void tsMenuItemYes_Click(object sender, EventArgs e)
        {
            TagProperties pro = contextMenuStrip1.Tag as TagProperties;
            if (pro != null)
            {
                updatePropertyValue(pro, true);
            }
        }

        /// <summary>
        /// Volá akci pro uložení změny hodnoty pro zadanou vlastnost do databáze
        /// </summary>
        /// <param name="tagProperty"></param>
        /// <param name="value"></param>
        private void updatePropertyValue(TagProperties tagProperty, object value)
        {
            try
            {
                // Unlike DoEditItem, this always stores an explicit value and never reverts to the
                // default. It saves the group with its parameterless Save.
                TagGroups parentGroup = tvTags.SelectedNode.Parent.Tag as TagGroups;
                parentGroup.PrepareForUpdate();

                if (tagProperty.TagValue == null) tagProperty.CreateTagPropertiesValue();
                tagProperty.TagValue.Value = value;
                parentGroup.Save();

                // The row to refresh is the current cell's row. dgProps_CellMouseDown makes that
                // the right-clicked row.
                int index = dgProps.CurrentCell.RowIndex;
                dgProps.Rows[index].Cells[2].Value = GetTagPropertyValue(tagProperty);// Editace dané hodnoty
                setRowTextColors(tagProperty, index);
                dgProps.Refresh();
            }
            catch (Exception)
            {
            }
        }

        private void tsMenuItemNo_Click(object sender, EventArgs e)
        {
            TagProperties pro = contextMenuStrip1.Tag as TagProperties;
            if (pro != null)
            {
                updatePropertyValue(pro, false);                        
            }
        }

        private void dgProps_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

        private void dgProps_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || e.RowIndex < 0) return;
            // A right-click moves the current cell to the clicked row, so the context menu opens
            // for that row rather than the previously selected one.
            dgProps.CurrentCell = dgProps.Rows[e.RowIndex].Cells[e.ColumnIndex];
        }

    }
}
