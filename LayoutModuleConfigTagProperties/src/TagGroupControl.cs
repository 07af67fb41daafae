/*
 * Shows the tags of one tag group in a tree on the left and the properties of the selected tag in
 * a read-only grid on the right. The user can change a property value through a dialog, the
 * right-click menu or the grid's button column. The group is either assigned through TagGroups or
 * looked up by TagGroupID inside LoadTags, which needs Infrastructure set first because it builds
 * the layout module from its services. Selecting a tree node fills the grid, and each row carries
 * its property object in Row.Tag; every edit path assigns TagValue.Value, saves the whole group
 * and then refreshes that row. Hint texts come from per-language HTML files or from a cached
 * PropertyTagHints.xml, which also supplies the bold mark and the dependson indentation; they are
 * combined into HTML for the optional info panel.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

using Quaretix.InShop.LayoutModule;

namespace Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties
{
    public partial class TagGroupControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Holds the designer-created components. InitializeComponent passes it to the context
        /// menu, and Dispose in the designer half disposes it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Created on the first LoadTags call from the Infrastructure services and reused
        /// afterwards. It is only used to list the tag groups when resolving TagGroupID.
        /// </summary>
        private Quaretix.InShop.LayoutModule.LayoutModule layoutModule = null;
        /// <summary>
        /// The group whose tags are shown and the object that PrepareForUpdate and Save are called
        /// on when a value is edited. When it is still null at LoadTags time, it is resolved by
        /// name through FindTagGroup.
        /// </summary>
        private Quaretix.InShop.LayoutModule.TagGroups _TagGroups = null;
        /// <summary>
        /// Text zobrazovany ve spodni informacni casti k aktualnimu tagu, pripadne skupine
        /// </summary>
        private string _tagInfo;
        /// <summary>
        /// Nejake informace k dalsimu udrzovani vystavenych nastaveni/vystupu
        /// </summary>
        private XmlDocument hintXml;
        
        /// <summary>
        /// pouzivano pro vypis informaci o jednotlivych nastavenich
        /// </summary>
        private Quaretix.InShop.Designer.GUI.Components.InfoPanel _infoPanel;

        /// <summary>
        /// Set from InstanceInfo in the constructor and replaceable through the Infrastructure
        /// property. UpdateGui and LoadTags read it, while the static helpers below read
        /// InstanceInfo.Infrastructure directly.
        /// </summary>
        private Quaretix.InShop.Designer.Modules.DesignerInfrastructure _Infrastructure;
        /// <summary>
        /// Compared against group names with ToLower on both sides, so the match ignores case.
        /// </summary>
        private string _TagGroupID;
        /// <summary>
        /// Appended to the end of every text that updateInfoPanelForProperty builds, whatever
        /// group, tag or property is current.
        /// </summary>
        string fixedInfoText;
        /// <summary>
        /// InitializeComponent must run first because UpdateGui writes the dgProps column headers.
        /// Headers and theme are applied here only if the shared infrastructure already exists;
        /// otherwise they wait for the Infrastructure setter.
        /// </summary>
        public TagGroupControl()
        {
            InitializeComponent();

            _Infrastructure = Quaretix.InShop.Designer.Modules.InstanceInfo.Infrastructure;

            if (Quaretix.InShop.Designer.Modules.InstanceInfo.Infrastructure != null)
                UpdateGui();
        }

        /// <summary>
        /// Setting a non-null value re-runs UpdateGui so header texts and theme follow the new
        /// infrastructure. Setting null only clears the field, and the first LoadTags call needs a
        /// non-null value to build layoutModule.
        /// </summary>
        public Quaretix.InShop.Designer.Modules.DesignerInfrastructure Infrastructure
		{
			get { return _Infrastructure;}
			set { 
                    _Infrastructure = value;
                    if (value != null)
                        UpdateGui();
            }
		}

        /// <summary>
        /// Optional. While it is null, updateInfoPanelForProperty returns at once and no hint text
        /// is composed.
        /// </summary>
        public Quaretix.InShop.Designer.GUI.Components.InfoPanel InfoPanel
        {
            get { return _infoPanel; }
            set { _infoPanel = value; }
        }
        /// <summary>
        /// Vraci/nastavuje text, ktery je fixni (tedy neni zavisly na aktualni skupine, tagu, property)
        /// </summary>
        public string FixedInfoText
        {
            get { return fixedInfoText; }
            set { fixedInfoText = value; }
        }
        /// <summary>
        /// ID (NAME) of the tag gorup to be shown
        /// </summary>
        public string TagGroupID
        {
            get { return _TagGroupID; }
            set { _TagGroupID = value; }
        }

        /// <summary>
        /// ZDO objekt prislusene tag group
        /// </summary>
        public Quaretix.InShop.LayoutModule.TagGroups TagGroups
        {
            get { return _TagGroups; }
            // Assigning a group here makes LoadTags skip the name lookup, so TagGroupID is then
            // ignored.
            set { _TagGroups = value; }
        }

        /// <summary>
        /// Walks every group returned by the layout module and returns the first whose Name equals
        /// _TagGroupID ignoring case, or null if none does. For example, the ID "header" matches a
        /// group named "Header". Both layoutModule and _TagGroupID must be non-null.
        /// </summary>
        private Quaretix.InShop.LayoutModule.TagGroups FindTagGroup()
        {
            Quaretix.InShop.LayoutModule.TagGroupsCollection tagGroupsColl = layoutModule.GetTagGroups();
            for (int i = 0; i < tagGroupsColl.Count; i++)
            {
                if (tagGroupsColl[i].Name.ToLower() == _TagGroupID.ToLower())
                    return tagGroupsColl[i];
            }
            return null;
        }
        /// <summary>
        /// Load tags collection item from the stylesheet (uses layoutModule and tagGroups that has to be present before calling this function)
        /// </summary>
        public void LoadTags()
        {
            // Passes -1 as the key to preselect. Unless some tag has that primary key, the first
            // node ends up selected.
            LoadTags(-1);
        }

        /// <summary>
        /// Collapsing Panel1 hides the tree and lets the grid take the full width. Tags can then
        /// still be switched through SelectTag, for example from buttons on TagSwitch.
        /// </summary>
        public void HideTags()
        {
            splitContainer1.Panel1Collapsed = true;
        }

        /// <summary>
        /// Searches only the top-level nodes and compares tag names ignoring case, so TagName must
        /// not be null. The selected node is set before ShowTagProperties runs, which matters
        /// because that method reads its hint text from the tree selection. When no name matches,
        /// nothing changes.
        /// </summary>
        public void SelectTag(string TagName)
        {
            for (int i = 0; i < tvTags.Nodes.Count; i++)
            {
                if (tvTags.Nodes[i].Tag != null && tvTags.Nodes[i].Tag is Quaretix.InShop.LayoutModule.Tag)
                {
                    if ((tvTags.Nodes[i].Tag as Quaretix.InShop.LayoutModule.Tag).Name.ToLower() == TagName.ToLower())
                    {
                        tvTags.SelectedNode = tvTags.Nodes[i];
                        ShowTagProperties(tvTags.Nodes[i].Tag as Quaretix.InShop.LayoutModule.Tag);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Expects a ToolStripButton whose Tag holds a tag name; any other sender or Tag type is
        /// ignored.
        /// </summary>
        public void btnTagSelect_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripButton && (sender as ToolStripButton).Tag is string)
            {
                string sTagName = (sender as ToolStripButton).Tag as string;
                SelectTag(sTagName);
            }
        }

        /// <summary>
        /// Exposes the strip that the designer creates hidden, so a caller can add buttons wired to
        /// btnTagSelect_Click and make it visible.
        /// </summary>
        public ToolStrip TagSwitch
        {
            get { return tsSwitch; }
        }


        /// <summary>
        /// Load and select given tag (SelTag)
        /// </summary>
        /// <param name="SelTag">-1 for nothing selected, ID of the tag to pre-select</param>
        private void LoadTags(int SelTag)
        {
            // Built only once, on the first call, from the four Infrastructure services.
            if (layoutModule == null)
                layoutModule = new Quaretix.InShop.LayoutModule.LayoutModule(
                    Infrastructure.DbEngine,
                    Infrastructure.LogObject,
                    Infrastructure.CacheManager,
                    Infrastructure.BusinessCore);

            // The lookup runs only while no group is set, so later calls keep the first group
            // found even if TagGroupID changes afterwards.
            if (_TagGroups == null)
            {
                _TagGroups = FindTagGroup();
            }

            // If no group is found, the tree keeps its current nodes and the grid is not touched.
            if (_TagGroups != null)
            {
                System.Windows.Forms.TreeNode resultNode = null;
                // BeginUpdate and EndUpdate sit in try/finally, so the tree repaints once and
                // redrawing resumes even if reading the tags throws.
                tvTags.BeginUpdate();
                try
                {
                    tvTags.Nodes.Clear();
                    // Set before the tags are read by index, so the nodes follow whatever ordering
                    // this setting gives the collection.
                    _TagGroups.Tags.OrderByPriority = true;
                    if (_TagGroups.Tags.Count > 0)
                    {
                        for (int i = 0; i <= _TagGroups.Tags.Count - 1; i++)
                        {
                            System.Windows.Forms.TreeNode node = new System.Windows.Forms.TreeNode();
                            // Each node carries its Tag object. tvTags_AfterSelect, SelectTag and
                            // getCurrentTag read it back from there.
                            node.Tag = _TagGroups.Tags[i];
                            // If several tags had the same primary key, the last of them would
                            // become the one preselected.
                            if (_TagGroups.Tags[i].PrimaryKey == SelTag)
                                resultNode = node;
                            node.NodeFont = this.Font;
                            node.Text = _TagGroups.Tags[i].Description;
                            node.ImageIndex = 0;
                            node.SelectedImageIndex = 0;
                            this.tvTags.Nodes.Add(node);
                        }
                    }
                    // Selecting a node raises AfterSelect, which fills the grid. The first node is
                    // the default when the key matched nothing.
                    if (tvTags.Nodes.Count > 0)
                    {
                        if (resultNode == null)
                            tvTags.SelectedNode = tvTags.Nodes[0];
                        else
                        {
                            tvTags.SelectedNode = resultNode;
                            tvTags.TopNode = resultNode.Parent;
                        }
                    }

                }
                finally
                {
                    tvTags.EndUpdate();
                }
            }
        }

        public void UpdateGui()
        {
            // The first two headers come from the language manager, and the button column gets an
            // empty header. This requires _Infrastructure to be non-null.
            dgProps.Columns[0].HeaderText = _Infrastructure.LanguageManager.GetString(1144);
            dgProps.Columns[1].HeaderText = _Infrastructure.LanguageManager.GetString(1145);
            dgProps.Columns[2].HeaderText = string.Empty;

            // Applies the current theme to the whole control after the header texts are set.
            ThemeColorManager.ThemeForm(this);

        }
        #region Public members (may be used in the inherited classes)
        /// <summary>
        /// Nodes of the tags, that are loaded
        /// </summary>
        public TreeNodeCollection TagNodes
        {
            get
            {
                // Returns the tree's live collection, so changes made through it show up in the
                // tree at once.
                return tvTags.Nodes;
            }
        }
        #endregion

        private void tvTags_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Casts the node's Tag straight to Tag, so every node reaching this handler must carry
            // a Tag object. The grid is made visible only after it has been filled.
            ShowTagProperties((Tag)tvTags.SelectedNode.Tag);
            dgProps.Visible = true;
        }

        private void ShowTagProperties(Quaretix.InShop.LayoutModule.Tag tag)
        {
            // The wait cursor is restored in the finally block even if filling the rows throws.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            try
            {
                // Stores the shown tag on the grid itself.
                dgProps.Tag = tag;
                // getCurrentTagInfo reads tvTags.SelectedNode rather than the tag parameter. It
                // therefore matches only when the selection was set before this call, as SelectTag
                // and AfterSelect do.
                this._tagInfo = getCurrentTagInfo();

                tag.TagProperties.OrderByPriority = true;

                // Setting RowCount adds or removes rows to match the property count. Every style
                // below is reassigned for each row, so nothing carries over from the previously
                // shown tag.
                this.dgProps.RowCount = tag.TagProperties.Count;

                for (int i = 0; i <= tag.TagProperties.Count - 1; i++)
                {
                    Quaretix.InShop.LayoutModule.TagProperties tagProperty = tag.TagProperties[i];
                    // Row.Tag is the link from grid row to property object that getPropertyAtRow
                    // and all edit handlers rely on.
                    this.dgProps.Rows[i].Tag = tagProperty;
                    
                    #region Load dependsOn attribute from xml
                    // DependsOn is overwritten from the hint XML on every display and becomes null
                    // when there is no dependson attribute. That is why getDependencyLevel is only
                    // called after this line.
                    tagProperty.DependsOn = getDependsOnFromXml(tag, tagProperty);
                    #endregion
                    
                    dgProps.Rows[i].Cells[0].Value = tagProperty.Description;
                    dgProps.Rows[i].Cells[1].Value = GetTagPropertyValue(tagProperty);
                    // Text of the button cell in column 2. Clicking that cell opens the edit
                    // dialog through dgProps_CellClick.
                    dgProps.Rows[i].Cells[2].Value = "…";

                    dgProps.Rows[i].DefaultCellStyle.ForeColor = SystemColors.ControlText;
                    
                    if (!string.IsNullOrEmpty(tagProperty.DependsOn))
                    {
                        // Each dependency level indents the description by 15 pixels; for example,
                        // level 2 gives a left padding of 30 while the other sides keep the row's
                        // default padding.
                        int dependencyLevel = getDependencyLevel(tag, tagProperty);
                        dgProps.Rows[i].Cells[0].Style.Padding = new Padding(15 * dependencyLevel, dgProps.Rows[i].DefaultCellStyle.Padding.Top, dgProps.Rows[i].DefaultCellStyle.Padding.Right, dgProps.Rows[i].DefaultCellStyle.Padding.Bottom);
                    } 
                    else
                        dgProps.Rows[i].Cells[0].Style.Padding = dgProps.DefaultCellStyle.Padding;

                    // Sets the value cell's color and font according to whether a non-default
                    // value is stored, on top of the row-wide ForeColor set above.
                    setRowTextColors(tagProperty, i);

                    // Only the description cell is made bold for properties marked in the hint
                    // XML.
                    if (isPropertyMarked(tag, tagProperty))
                        dgProps.Rows[i].Cells[0].Style.Font = new System.Drawing.Font(dgProps.Font, System.Drawing.FontStyle.Bold);
                    else
                        dgProps.Rows[i].Cells[0].Style.Font = new System.Drawing.Font(dgProps.Font, System.Drawing.FontStyle.Regular);

                    // Index 0 is the first visual line, so odd indexes are the second, fourth and
                    // later lines and get the even-line color. For example, i = 1 is the second
                    // line and uses GridEvenLineBackground.
                    if (i % 2 != 0)
                    {
                        dgProps.Rows[i].DefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.GridEvenLineBackground).FirstColor;
                    }
                    else
                    {
                        dgProps.Rows[i].DefaultCellStyle.BackColor = ThemeColorManager.GetColorElementData(ColorElement.GridOddLineBackground).FirstColor;
                    }

                    // Keeps the button cell in the control color, even when it is selected,
                    // regardless of the alternating row background.
                    dgProps.Rows[i].Cells[2].Style.BackColor = SystemColors.Control;
                    dgProps.Rows[i].Cells[2].Style.SelectionBackColor = SystemColors.Control;

                  
                 
                    
                }
                this.dgProps.Invalidate();
                // The info panel is refreshed for the current row only after all rows are filled,
                // because it reads the row's property object.
                UpdateInfoPanelForCurrentProperty();
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Test, zda ma tagProperty v guidelines oznacen mark=1, protozebude zobrazena tucne.
        /// </summary>
        private bool isPropertyMarked(Tag tag, Quaretix.InShop.LayoutModule.TagProperties property)
        {
            // Returns true only when the PROPERTY element's mark attribute, after trimming, is "1"
            // or "true" in any case. A missing hint file yields an empty document, so the query
            // finds nothing and the result is false.
            this.EnsureHintXmlLoaded(false);

            XmlNode propertyMarkNode = hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='"
                + tag.Name + "']/PROPERTY[@name='" + property.Name + "']/@mark");
            if (propertyMarkNode != null)
            {
                string markValue = propertyMarkNode.InnerText.Trim();
                if (markValue == "1" || markValue.ToLower() == "true")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a user text from TextID and returns its UseUserText flag. It returns false when
        /// there is no TextID, when the constructor throws, or when there is no language text. It
        /// is static, so it reads InstanceInfo.Infrastructure instead of the instance field.
        /// </summary>
        private static bool HasUserText(Quaretix.InShop.LayoutModule.TagProperties tagProperty)
        {
            string textId = tagProperty.TextID;
            if (string.IsNullOrEmpty(textId)) return false;
            Quaretix.InShop.LayoutModule.UserText userText;
            try
            {
                userText = new Quaretix.InShop.LayoutModule.UserText(Quaretix.InShop.Designer.Modules.InstanceInfo.Infrastructure.BusinessCore, textId);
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
        /// Zjisti hloubku pozadovaneho dependsOn attributu, tedy zda rekurzivne zavisi na predesle property atd...
        /// </summary>
        /// <param name="tagProperty">TagProperty musi mit nastaven DependsOn = xml definici</param>
        private int getDependencyLevel(Tag tag, Quaretix.InShop.LayoutModule.TagProperties tagProperty)
        {
            // Follows the DependsOn names through tag.GetTagProperty and counts each link that
            // resolves. For example, C depends on B and B on A with no further link, which gives
            // 2. A name that resolves to nothing stops the walk with the count so far.
            if (string.IsNullOrEmpty(tagProperty.DependsOn)) 
                return 0;
            string sDependsOn = tagProperty.DependsOn;
            
            int dependencyLevel = 0;
            while (!string.IsNullOrEmpty(sDependsOn))
            {
                // The referenced properties are read with whatever DependsOn they currently hold,
                // and ShowTagProperties fills those in from the XML in row order.
                Quaretix.InShop.LayoutModule.TagProperties dependsOnProperty = tag.GetTagProperty(sDependsOn);
                if (dependsOnProperty != null)
                {
                    dependencyLevel++;
                    sDependsOn = dependsOnProperty.DependsOn;
                    // The walk ends once the count passes 3, so a cycle such as A→B→A returns 4
                    // instead of looping.
                    if (dependencyLevel > 3 || string.IsNullOrEmpty(sDependsOn))
                         /* dependencyLevel > 3  je na (ochranu proti nynekonecne) zacykleni*/
                        return dependencyLevel;
                }
                else
                    break;
            }
            return dependencyLevel;
        }

        private void EnsureHintXmlLoaded(bool force)
        {
            // The hint XML is read at most once per control unless force is true; the Ctrl+Alt+F5
            // handler uses force to reload it from disk.
            if (hintXml == null || force)
            {
                hintXml = new XmlDocument();
                // With no resolver, external resources such as DTDs are not fetched while the file
                // loads.
                hintXml.XmlResolver = null;
                string sFileName = getHintXmlFileName();
                // When the file is absent, hintXml stays an empty document rather than null, so
                // every XPath query simply returns null.
                if (System.IO.File.Exists(sFileName))
                {
                    hintXml.Load(sFileName);
                }
            }
        }

        /// <summary>
        /// Vraci nejake informace (html) k dane property
        /// </summary>
        private string getInfoText(Tag tag, Quaretix.InShop.LayoutModule.TagProperties property)
        {
            this.EnsureHintXmlLoaded(false);

            // The per-property HTML file name joins group, tag and property names with dots. For
            // example, group "Header", tag "Logo" and property "Width" give
            // "Header.Logo.Width.html".
            string fileName = tag.TagGroups.Name + "." + tag.Name + "." + property.Name;
            string sHintFile = getHintFileName(fileName + ".html");
            // A whole HTML file takes precedence over the Hint element in the XML, and its text is
            // returned as is without trimming. The method returns null when neither exists.
            if (File.Exists(sHintFile))
            {
                using (StreamReader sr = new StreamReader(sHintFile))
                {
                    return sr.ReadToEnd();
                }
            }
            else
            {
                XmlNode hintNode = this.hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + tag.TagGroups.Name
                    + "']/TAG[@name='" + tag.Name + "']/PROPERTY[@name='" + property.Name + "']/Hint");
                if (hintNode != null)
                {
                    return hintNode.InnerText.Trim();
                }
            }
            return null;
        }

        /// <summary>
        /// Vraci nejake informace (html) k danemu tagu
        /// </summary>
        private string getInfoText(Tag tag)
        {
            // The XML is loaded before the null check, so even a null tag triggers the first load.
            this.EnsureHintXmlLoaded(false);

            if (tag == null)
                return null;

            // Uses the same precedence as the property overload, with a file named Group.Tag.html.
            string fileName = tag.TagGroups.Name + "." + tag.Name;
            string sHintFile = getHintFileName(fileName + ".html");
            if (File.Exists(sHintFile))
            {
                using (StreamReader sr = new StreamReader(sHintFile))
                {
                    return sr.ReadToEnd();
                }
            }     
            else
            {
                XmlNode hintNode = this.hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + tag.TagGroups.Name
                    + "']/TAG[@name='" + tag.Name + "']/Hint");
                if (hintNode != null)
                {
                    return hintNode.InnerText.Trim();
                }
            }         
            return null;
        }

        /// <summary>
        /// Vraci nejake informace (html) k dane skupine
        /// </summary>
        private string getInfoText(Quaretix.InShop.LayoutModule.TagGroups group)
        {
            this.EnsureHintXmlLoaded(false);

            if (group == null)
                return null;

            // Uses the same precedence again, with a file named after the group alone.
            String fileName = group.Name;
            string sHintFile = getHintFileName(fileName + ".html");
            if (File.Exists(sHintFile))
            {
                using (StreamReader sr = new StreamReader(sHintFile))
                {
                    return sr.ReadToEnd();
                }
            }   
            else
            {
                XmlNode hintNode = this.hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + group.Name + "']/Hint");
                if (hintNode != null)
                {
                    return hintNode.InnerText.Trim();
                }
            }      
            return null;
        }
        private static string getHintXmlFileName()
        {
            // The path is Languages/Templates/<code of the selected
            // language>/PropertyTagHints.xml, so hints follow the UI language. The path is
            // recomputed on each call, but hintXml keeps the first loaded file until a forced
            // reload.
            string sLanguagesDir = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Languages, "Templates");
            sLanguagesDir = Path.Combine(sLanguagesDir, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            return Path.Combine(sLanguagesDir, "PropertyTagHints.xml");
        }
        private static string getHintFileName(string name)
        {
            string sLanguagesDir = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Languages, "Templates");
            sLanguagesDir = Path.Combine(sLanguagesDir, InstanceInfo.Infrastructure.LanguageManager.SelectedLanguage.LanguageCode);
            // HTML hint files live in a PropertyTagHints folder next to the XML file in the same
            // language directory.
            sLanguagesDir = Path.Combine(sLanguagesDir, "PropertyTagHints");

            return Path.Combine(sLanguagesDir, name);
        }

        private void dgProps_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            
        }

        /// <summary>
        /// Vraci aktualni tag (tj. ten v levem panelu skupin)
        /// </summary>
        private Tag getCurrentTag()
        {
            if (tvTags.SelectedNode == null)
                return null;
            // The as cast gives null for a node whose Tag is not a Tag.
            return tvTags.SelectedNode.Tag as Tag;
        }

        /// <summary>
        /// Vraci aktualni grupu (tj. ten v levem panelu skupin)
        /// </summary>
        private TagGroups getCurrentGroup()
        {
            // Prefers the group of the selected tag and otherwise accepts a group object stored
            // directly on the selected node.
            Tag tag = getCurrentTag();
            if (tag != null)
                return tag.TagGroups;
            if (tvTags.SelectedNode == null)
                return null;
            return tvTags.SelectedNode.Tag as TagGroups;
        }

        /// <summary>
        /// Updates the info panel for precurrently selected property
        /// </summary>
        public void UpdateInfoPanelForCurrentProperty()
        {
            // Called after the grid is filled and on every selection change; it does nothing while
            // the grid has no current row.
            if (dgProps.CurrentRow != null)
                updateInfoPanelForProperty(dgProps.CurrentRow.Index);
        }

        private void updateInfoPanelForProperty(int RowIndex)
        {
            // Nothing is composed at all without a panel, and nothing is shown either when no tag
            // is selected.
            if (_infoPanel == null)
                return;
            // _tagInfo holds the tag hint or, failing that, the group hint, computed when the tag
            // was shown.
            string sText = this._tagInfo;
            string sLocalText = string.Empty;
            string sLocalTag = string.Empty;

            Quaretix.InShop.LayoutModule.Tag tag = getCurrentTag();
            if (tag == null)
                return;
            string sErrorHash = string.Empty;
            

            // Guards the index against the tag's property count, because the grid rows mirror
            // TagProperties one to one.
            if (RowIndex >= 0 && RowIndex < tag.TagProperties.Count)
            {
                Quaretix.InShop.LayoutModule.TagProperties property = getPropertyAtRow(RowIndex);
                if (property != null)
                {
                    sLocalText = getInfoText(tag, property);
                    sLocalTag = property.Description;
                }
            }
            if (!String.IsNullOrEmpty(sLocalTag) && !String.IsNullOrEmpty(sLocalText))
            {
                // For example, description "Width" and hint "Sets width" become "<b>Width:
                // </b>Sets width".
                sLocalText = "<b>" + sLocalTag + ": </b>" + sLocalText;
            }
            if (!String.IsNullOrEmpty(sErrorHash) && !(String.IsNullOrEmpty(sLocalText) && String.IsNullOrEmpty(sText)))
                sErrorHash = "<font color=\"darkred\">" + sErrorHash + "</font>";
            // From here on sErrorHash holds FixedInfoText followed by a space, so it is never
            // empty below.
            sErrorHash = this.FixedInfoText + " " + sErrorHash;
            // Trace with tag info "T", property text "<b>W: </b>H" and fixed text "F": the result
            // is "<p>T</p><p><b>W: </b>H<br>F </p>". Paragraph tags are added only where the text
            // does not already start with "<p".
            if (!String.IsNullOrEmpty(sText) && !String.IsNullOrEmpty(sLocalText))
            {
                if (!sText.StartsWith("<p"))
                    sText = "<p>" + sText + "</p>";
                if (!sLocalText.StartsWith("<p"))
                    sLocalText = "<p>" + sLocalText + "<br>" + sErrorHash + "</p>";
                else
                    sLocalText += "<br>" + sErrorHash;
                sText += sLocalText;
            }
            else
            {
                // Trace with tag info "T", no property hint and fixed text "F": the result is
                // "<p>T</p><p>F </p>".
                sText += sLocalText;
                if (!string.IsNullOrEmpty(sErrorHash))
                {
                    if (!string.IsNullOrEmpty(sText) && !sText.StartsWith("<p")) sText = "<p>" + sText + "</p>";
                    sText = sText + "<p>" + sErrorHash + "</p>";                    
                }
            }

            _infoPanel.Text = sText;
        }

        private string getDependsOnFromXml(Tag tag, Quaretix.InShop.LayoutModule.TagProperties tagProperties)
        {
            this.EnsureHintXmlLoaded(false);

            // Returns the trimmed dependson attribute of the matching PROPERTY element, or null
            // when there is none.
            XmlNode propertyDependsOn = hintXml.SelectSingleNode("/GROUPS/GROUP[@name='" + tag.TagGroups.Name + "']/TAG[@name='"
                + tag.Name + "']/PROPERTY[@name='" + tagProperties.Name + "']/@dependson");
            if (propertyDependsOn != null)
                return propertyDependsOn.InnerText.Trim();
            return null;
        }

        private void setRowTextColors(Quaretix.InShop.LayoutModule.TagProperties tagProperty, int rowIndex)
        {
            Color foreRowColor = SystemColors.ControlText;
            Color foreRowSelColor = SystemColors.HighlightText;

            // The selected-row text color is set on the whole row; only the value cell's own style
            // changes below.
            dgProps.Rows[rowIndex].DefaultCellStyle.SelectionForeColor = foreRowSelColor;
            bool userTextIcon = HasUserText(tagProperty);
            // A stored value that is not marked default makes the value cell blue and bold;
            // otherwise it is regular text in ControlText.
            if (tagProperty.TagValue != null && !tagProperty.IsDefault)
            {
                foreRowColor = Color.Blue;
                dgProps.Rows[rowIndex].Cells[1].Style.Font =
                    new System.Drawing.Font(dgProps.Font, System.Drawing.FontStyle.Bold);
                userTextIcon = HasUserText(tagProperty);
            }
            else
            {
                foreRowColor = SystemColors.ControlText;
                dgProps.Rows[rowIndex].Cells[1].Style.Font =
                    new System.Drawing.Font(dgProps.Font, System.Drawing.FontStyle.Regular);
            }
            dgProps.Rows[rowIndex].Cells[1].Style.ForeColor = foreRowColor;
            dgProps.Rows[rowIndex].Cells[1].Style.SelectionForeColor = foreRowSelColor;
        }

        private string GetTagPropertyValue(Quaretix.InShop.LayoutModule.TagProperties tagProperty)
        {
            // Uses the stored value when a TagValue record exists and the property's default
            // otherwise.
            object value = tagProperty.TagValue == null ? tagProperty.DefaultValue : tagProperty.TagValue.Value;

            bool isValue = false;
            // A matching display text from PossibleTexts wins over every formatting rule below.
            string possText = GetPossibleText(tagProperty, out isValue);
            if (isValue)
                return possText;


            // Booleans are shown as one of two language-manager strings, chosen by the value.
            if (tagProperty.Type == typeof(bool))
                return (bool)value ? InstanceInfo.Infrastructure.LanguageManager.GetString(1150) : InstanceInfo.Infrastructure.LanguageManager.GetString(1151);

            // Enums go through GetTagValueEnum, and everything else uses its ToString.
            if (tagProperty.Type.IsEnum)
                return GetTagValueEnum(value);

            return value.ToString();
        }

        private void DoEditItem(Quaretix.InShop.LayoutModule.TagProperties tagProperty, int rowIndex)
        {
            // The modal dialog is disposed through the using block. Cancelling leaves the property
            // and grid untouched.
            using (TagValueEdit dialog = new TagValueEdit(tagProperty))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.TagGroups.PrepareForUpdate();

                    // A property without a stored value first gets a value record, so the Value
                    // assignment below has an object to write to.
                    if (tagProperty.TagValue == null)
                        tagProperty.CreateTagPropertiesValue();

                    this.TagGroups.PrepareForUpdate();
                    tagProperty.TagValue.Value = dialog.TagValue;
                    // The whole group is saved after the assignment.
                    this.TagGroups.Save(false);

                    // Only the value cell's text and color are refreshed here. The bold and blue
                    // marking from setRowTextColors is recomputed the next time the tag is shown.
                    this.dgProps.Rows[rowIndex].Cells[1].Value = GetTagPropertyValue(tagProperty);
                    dgProps.Rows[rowIndex].Cells[1].Style.ForeColor =
                        dgProps.Rows[rowIndex].Cells[1].Style.SelectionForeColor =
                        SystemColors.ControlText;
                }
            }
        }

        public string GetTagValueEnum(object value)
        {
            // Only Position values get localized texts, and the default branch covers Position
            // values not listed. Any other type falls back to ToString.
            if (value.GetType() == typeof(Position))
            {
                switch ((Position)value)
                {
                    default: return InstanceInfo.Infrastructure.LanguageManager.GetString(1158);
                    case Position.LEFT: return InstanceInfo.Infrastructure.LanguageManager.GetString(1159);
                    case Position.RIGHT: return InstanceInfo.Infrastructure.LanguageManager.GetString(1160);
                    case Position.Rotate: return InstanceInfo.Infrastructure.LanguageManager.GetString(1161);
                    case Position.Static: return InstanceInfo.Infrastructure.LanguageManager.GetString(1162);
                }
            }
            return value.ToString();
        }

        /// <summary>
        /// Returns an empty string and leaves isValue false when nothing applies.
        /// </summary>
        private string GetPossibleText(Quaretix.InShop.LayoutModule.TagProperties tagProperty, out bool isValue)
        {
            isValue = false;
            if (tagProperty.PossibleTexts != null && tagProperty.PossibleTexts.Count > 0)
            {
                if (tagProperty.Type == typeof(string))
                {
                    if (tagProperty.PossibleValues != null && tagProperty.PossibleValues.Count > 0)
                    {
                        // For string properties, the current or default value and each possible
                        // value are trimmed and compared ignoring case. The matching index then
                        // picks the text from the parallel PossibleTexts list. For example, values
                        // ["l","r"], texts ["Left","Right"] and a stored "R " give "Right".
                        string value = tagProperty.TagValue != null ? tagProperty.TagValue.Value.ToString().Trim() : tagProperty.DefaultValue.ToString().Trim();
                        for (int i = 0; i <= tagProperty.PossibleValues.Count - 1; i++)
                        {
                            if (string.Compare(value, tagProperty.PossibleValues[i].ToString().Trim(), true) == 0)
                            {
                                isValue = true;
                                return tagProperty.PossibleTexts[i];
                            }
                        }
                    }
                }
                else if (tagProperty.Type == typeof(bool))
                {
                    bool value = tagProperty.TagValue == null ? (bool)tagProperty.DefaultValue : (bool)tagProperty.TagValue.Value;
                    // For booleans the first text stands for true and the second for false; at
                    // least two texts are needed.
                    if (tagProperty.PossibleTexts.Count >= 2)
                    {
                        if (value)
                            return tagProperty.PossibleTexts[0];
                        else
                            return tagProperty.PossibleTexts[1];
                    }
                }
            }
            return string.Empty;
        }

        private void dgProps_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the button column of a data row opens the editor. Header clicks arrive with
            // RowIndex -1.
            if (e.ColumnIndex != 2 || e.RowIndex < 0)
                return;
            Quaretix.InShop.LayoutModule.Tag tag = getCurrentTag();
            DoEditItem(getPropertyAtRow(e.RowIndex), e.RowIndex);
        }

        private Quaretix.InShop.LayoutModule.TagProperties getPropertyAtRow(int RowIndex)
        {
            // Returns null for a row with no stored property or one whose Tag holds another type.
            if (dgProps.Rows[RowIndex].Tag == null)
                return null;
            return dgProps.Rows[RowIndex].Tag as Quaretix.InShop.LayoutModule.TagProperties;
        }

        private void dgProps_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Only the value column of data rows is custom-drawn, and only for bool properties.
            // All other cells keep default painting because Handled stays false.
            if (e.ColumnIndex != 1 || e.RowIndex < 0)
                return;
            Quaretix.InShop.LayoutModule.TagProperties tagProperty = getPropertyAtRow(e.RowIndex);

            // Uses the same stored-or-default rule as GetTagPropertyValue.
            object value = tagProperty.TagValue == null ? tagProperty.DefaultValue : tagProperty.TagValue.Value;
            if (tagProperty.Type == typeof(bool))
            {
                e.Paint(e.CellBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border |
                    DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.Focus | DataGridViewPaintParts.SelectionBackground);

                bool bValue = (bool)value;
                Graphics g = e.Graphics;
                // Centres the ok/no image vertically with integer division; for example, a 22 px
                // cell and a 16 px image leave 6, so the image sits 3 px below the cell top.
                int imgHeightDiff = e.CellBounds.Height - Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.ok.Height;
                if (bValue)
                    g.DrawImage(Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.ok, e.CellBounds.X, e.CellBounds.Y + imgHeightDiff / 2);
                else
                    g.DrawImage(Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.no, e.CellBounds.X, e.CellBounds.Y + imgHeightDiff / 2);

                // Shifts the text right by the image width plus 3 px, so it does not overlap the
                // icon.
                int indent = Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.Properties.Resources.ok.Width + 3;

                Rectangle newBounds = new Rectangle(e.CellBounds.X + indent, e.CellBounds.Y, e.CellBounds.Width - indent, e.CellBounds.Height);
                // The height of "H" is used as the line height when centring the text vertically.
                SizeF strSize = e.Graphics.MeasureString("H", e.CellStyle.Font);

                e.Paint(e.CellBounds, DataGridViewPaintParts.SelectionBackground);

                Color fontColor = e.CellStyle.ForeColor;
                // Selected cells use the selection fore color, so the text stays readable on the
                // highlight.
                if ((e.State & DataGridViewElementStates.Selected) != 0)
                    fontColor = e.CellStyle.SelectionForeColor;

                using (Brush fontBrush = new SolidBrush(fontColor))
                {
                    e.Graphics.DrawString(e.FormattedValue.ToString(), e.CellStyle.Font,
                        fontBrush, newBounds.X, newBounds.Y + (newBounds.Height - strSize.Height) / 2);
                }
                // Handled stops the grid from drawing the cell's default content over the custom
                // drawing.
                e.Handled = true;
            }
        }


        private void dgProps_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double-click on any column of a data row opens the editor; the header row is
            // skipped.
            if (e.RowIndex < 0)
                return;
            Quaretix.InShop.LayoutModule.Tag tag = getCurrentTag();
            Quaretix.InShop.LayoutModule.TagProperties tagProperty = getPropertyAtRow(e.RowIndex);
            DoEditItem(tagProperty, e.RowIndex);
        }

        private Quaretix.InShop.LayoutModule.TagProperties getSelectedProperty()
        {
            // Assumes the grid has a current row.
            return getPropertyAtRow(dgProps.CurrentRow.Index);
        }

        private string getCurrentTagInfo()
        {
            // The tag's own hint is preferred, and the group hint is used only when the tag has
            // none.
            string sInfo = getInfoText(getCurrentTag());
            if (string.IsNullOrEmpty(sInfo))
            {
                TagGroups group = getCurrentGroup();
                sInfo = getInfoText(group);
            }
            return sInfo;
        }

        private void dgProps_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter edits the current row's property, which assumes a current row exists.
            if (e.KeyCode == Keys.Return)
            {
                Quaretix.InShop.LayoutModule.Tag tag = getCurrentTag();

                DoEditItem(getSelectedProperty(), dgProps.CurrentRow.Index);
                e.Handled = true;
            }
            // Backspace and Escape move the tree selection to the parent node; for the top-level
            // nodes LoadTags creates, the parent is null.
            if (e.KeyCode == Keys.Back || e.KeyCode == Keys.Escape)
            {
                if (tvTags.SelectedNode != null)
                    tvTags.SelectedNode = tvTags.SelectedNode.Parent;
                e.Handled = true;
            }
            // Ctrl+Alt+F5 reloads the hint XML from disk and rebuilds the tag text and info panel.
            if (e.KeyCode == Keys.F5 && e.Alt && e.Control)
            {
                EnsureHintXmlLoaded(true);
                _tagInfo = getCurrentTagInfo();
                UpdateInfoPanelForCurrentProperty();
            }
        }

        private void dgProps_SelectionChanged(object sender, EventArgs e)
        {
            UpdateInfoPanelForCurrentProperty();
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu does not open when the grid has no current row.
            if (dgProps.CurrentRow == null)
            {
                e.Cancel = true;
                return;
            }
            Quaretix.InShop.LayoutModule.TagProperties tagProperty = getSelectedProperty();
            // Stores the target property on the menu so every click handler edits the row the menu
            // was opened for.
            contextMenuStrip1.Tag = tagProperty;

            // List items from the previous opening are removed before the three fixed items are
            // hidden and the right set is chosen.
            removeOldListMenuItems();

            tsMenuItemChangeValue.Visible = false;
            tsMenuItemYes.Visible = false;
            tsMenuItemNo.Visible = false;

            // Booleans get Yes and No with the current or default value checked; strings with
            // possible values get one item per value; everything else gets the dialog item.
            if (tagProperty.Type == typeof(bool))
            {
                tsMenuItemYes.Visible = true;
                tsMenuItemNo.Visible = true;
                bool tagValue = (bool)tagProperty.DefaultValue;
                if (tagProperty.TagValue != null)
                    tagValue = (bool)tagProperty.TagValue.Value;
                tsMenuItemYes.Checked = tagValue;
                tsMenuItemNo.Checked = !tagValue;
            }
            else if (tagProperty.Type == typeof(string) && tagProperty.PossibleValues != null && tagProperty.PossibleValues.Count > 0)
            {
                createListMenuItems(tagProperty);
            }
            else
            {
                tsMenuItemChangeValue.Visible = true;
            }
        }

        private void createListMenuItems(Quaretix.InShop.LayoutModule.TagProperties tagProperty)
        {
            ToolStripMenuItem newItem = null;
            try
            {
                // With texts present, PossibleValues is indexed in parallel and must have at least
                // as many entries as PossibleTexts. Each item's Tag holds the value that
                // tsItem_Click will write.
                if (tagProperty.PossibleTexts != null && tagProperty.PossibleTexts.Count > 0)
                {
                    for (int i = 0; i < tagProperty.PossibleTexts.Count; i++)
                    {
                        newItem = new ToolStripMenuItem(tagProperty.PossibleTexts[i].ToString());
                        newItem.Tag = tagProperty.PossibleValues[i];
                        newItem.Click += new EventHandler(tsItem_Click);
                        if (tagProperty.TagValue != null)
                            newItem.Checked = (string)tagProperty.TagValue.Value == (string)newItem.Tag;
                        else
                            newItem.Checked = (string)tagProperty.DefaultValue == (string)newItem.Tag;
                        this.contextMenuStrip1.Items.Add(newItem);
                    }
                }
                else
                {
                    // Without texts, each possible value is its own caption.
                    for (int i = 0; i < tagProperty.PossibleValues.Count; i++)
                    {
                        newItem = new ToolStripMenuItem(tagProperty.PossibleValues[i].ToString());
                        newItem.Tag = tagProperty.PossibleValues[i];
                        newItem.Click += new EventHandler(tsItem_Click);
                        if (tagProperty.TagValue != null)
                            newItem.Checked = tagProperty.TagValue.Value == newItem.Tag;
                        else
                            newItem.Checked = tagProperty.DefaultValue == newItem.Tag;
                        this.contextMenuStrip1.Items.Add(newItem);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void removeOldListMenuItems()
        {
            // Iterates backwards so RemoveAt does not shift indexes that are still to be visited.
            for (int i = this.contextMenuStrip1.Items.Count - 1; i >= 0; i--)
            {
                ToolStripMenuItem itm = this.contextMenuStrip1.Items[i] as ToolStripMenuItem;
                // Keeps the three designer items. Every other item is detached from tsItem_Click
                // and disposed.
                if (itm != this.tsMenuItemChangeValue && itm != this.tsMenuItemNo && itm != this.tsMenuItemYes)
                {
                    this.contextMenuStrip1.Items.RemoveAt(i);
                    itm.Click -= tsItem_Click;
                    itm.Dispose();
                }
            }
        }

        private void tsItem_Click(object sender, EventArgs e)
        {
            Quaretix.InShop.LayoutModule.TagProperties tagProperty = this.contextMenuStrip1.Tag as Quaretix.InShop.LayoutModule.TagProperties;
            if (tagProperty != null)
            {
                // Writes the possible value stored in the clicked item's Tag.
                object value = (sender as ToolStripMenuItem).Tag;
                updatePropertyValue(tagProperty, value);
            }
        }

        private void tsMenuItemChangeValue_Click(object sender, EventArgs e)
        {
            Quaretix.InShop.LayoutModule.TagProperties tagProperty = this.contextMenuStrip1.Tag as Quaretix.InShop.LayoutModule.TagProperties;
            // Opens the edit dialog for the current row, which the menu was opened on.
            if (tagProperty != null)
                DoEditItem(tagProperty, dgProps.CurrentRow.Index);
        }

        private void tsMenuItemYes_Click(object sender, EventArgs e)
        {
            Quaretix.InShop.LayoutModule.TagProperties tagProperty = this.contextMenuStrip1.Tag as Quaretix.InShop.LayoutModule.TagProperties;
            if (tagProperty != null)
            {
                // Writes true.
                updatePropertyValue(tagProperty, true);
            }
        }

        private void updatePropertyValue(Quaretix.InShop.LayoutModule.TagProperties tagProperty, object value)
        {
            try
            {
                // Uses the same create-if-missing and assign steps as DoEditItem, but calls Save
                // without an argument.
                Quaretix.InShop.LayoutModule.TagGroups tagGroups = this.TagGroups;
                tagGroups.PrepareForUpdate();
                if (tagProperty.TagValue == null)
                    tagProperty.CreateTagPropertiesValue();
                tagProperty.TagValue.Value = value;
                tagGroups.Save();

                // The row is taken from CurrentCell, which dgProps_CellMouseDown moves to the
                // right-clicked cell before the menu opens.
                int rowIndex = dgProps.CurrentCell.RowIndex;
                this.dgProps.Rows[rowIndex].Cells[1].Value = GetTagPropertyValue(tagProperty);
                // Unlike DoEditItem, this refreshes the blue and bold marking as well as the value
                // text, and then repaints the grid.
                this.setRowTextColors(tagProperty, rowIndex);
                this.dgProps.Refresh();
            }
            catch (Exception)
            {
            }
        }

        private void tsMenuItemNo_Click(object sender, EventArgs e)
        {
            Quaretix.InShop.LayoutModule.TagProperties tagProperty = this.contextMenuStrip1.Tag as Quaretix.InShop.LayoutModule.TagProperties;
            if (tagProperty != null)
            {
                // Writes false.
                updatePropertyValue(tagProperty, false);
            }
        }

        private void dgProps_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

        private void dgProps_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right-click makes the clicked cell current before the context menu opens, so
            // Opening and getSelectedProperty work on the row under the mouse.
            if (e.Button == System.Windows.Forms.MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0)
            {
                dgProps.CurrentCell = dgProps.Rows[e.RowIndex].Cells[e.ColumnIndex];
            }
        }
    }
}
