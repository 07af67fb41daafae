/*
 * Drives the CSS-settings part of the layout editor. It chooses the active page layout, switches
 * to that layout's CSS parser, and builds a tree of CSS levels and elements from the parser's
 * configuration XML. SetLayout stores the layout in btnPosLayout.Tag, and SelectedLayout reads it
 * back from there. switchCss then either calls LoadLayoutCssFromDatabase or re-parses the cached
 * parser, and rebuilds the color variables. ParseAndShowCSSXmlElements rebuilds tvLevels through
 * the recursive ProcessLevel, filtered by the cbSelCss choice, restores the previous selection and
 * shows the editor for the chosen node. The counter _focusChangeLock and timer1 defer focus moves
 * so that selection handling does not pull focus away while the UI updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.LayoutModule;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public partial class ModuleControl : System.Windows.Forms.UserControl, CssSettingsClientComponents.ICssSettingsParentWindow
    {
        /// <summary>
        /// Fills cbPosLayout with the schema's layout identifiers and selects the one equal to the
        /// active layout. The control's own SelectedLayout takes precedence over
        /// schema.SelectedLayout when it is set.
        /// </summary>
        private void fillComboPosLayout(Schema schema)
        {
            Quaretix.InShop.LayoutModule.Layout activeLayout = schema.SelectedLayout;
            
            if (this.SelectedLayout != null)
                activeLayout = (Quaretix.InShop.LayoutModule.Layout)this.SelectedLayout;

            // BeginUpdate and EndUpdate sit in try/finally, so redrawing resumes even if filling
            // the list throws.
            cbPosLayout.BeginUpdate();
            try
            {
                int selIndex = -1;

                cbPosLayout.Items.Clear();

                for (int i = 0; i < schema.LayoutIdentifiers.Count; i++)
                {
                    // The match is recorded while adding, so selIndex equals the item's position
                    // in the combo. If an identifier appears twice, the later position wins.
                    if (activeLayout == schema.LayoutIdentifiers[i])
                        selIndex = i;
                    cbPosLayout.Items.Add(schema.LayoutIdentifiers[i]);
                }

                // selIndex stays -1 when no identifier matches the active layout. The combo then
                // keeps no selection after the Clear above.
                if (selIndex > -1)
                    cbPosLayout.SelectedIndex = selIndex;
            }
            finally
            {
                cbPosLayout.EndUpdate();
            }
        }

        /// <summary>
        /// Maps a layout to its localized caption through LanguageManager. A layout value not
        /// listed in the switch yields an empty string.
        /// </summary>
        private string getLayoutText(Quaretix.InShop.LayoutModule.Layout layout)
        {
            string text = string.Empty;
            int imageIndex = 0;

            DesignerInfrastructure infrastructure = InstanceInfo.Infrastructure;

            switch (layout)
            {
                case Quaretix.InShop.LayoutModule.Layout.H_LEVY_HLAVNI:
                    text = infrastructure.LanguageManager.GetString(1477);
                    imageIndex = 0;
                    break;
                case Quaretix.InShop.LayoutModule.Layout.H_HLAVNI_PRAVY:
                    text = infrastructure.LanguageManager.GetString(1478);
                    imageIndex = 1;
                    break;
                case Quaretix.InShop.LayoutModule.Layout.H_3COL:
                    text = infrastructure.LanguageManager.GetString(1479);
                    imageIndex = 2;
                    break;
                case Quaretix.InShop.LayoutModule.Layout.H_3COL_F:
                    text = infrastructure.LanguageManager.GetString(1480);
                    imageIndex = 3;
                    break;
                case Quaretix.InShop.LayoutModule.Layout.H_LEVY_HLAVNI_F:
                    text = infrastructure.LanguageManager.GetString(1481);
                    imageIndex = 4;
                    break;
                case Quaretix.InShop.LayoutModule.Layout.H_HLAVNI_PRAVY_F:
                    text = infrastructure.LanguageManager.GetString(1482);
                    imageIndex = 5;
                    break;
            }

            return text;
        }

        /// <summary>
        /// Both keys are resolved through getText. buttonKey is also passed unchanged, as an
        /// identifier beside its localized caption.
        /// </summary>
        private void showStrongWarning(string textKey, string buttonKey)
        {
            warningPanel.AddStrongWarning(getText(textKey), getText(buttonKey), buttonKey);
        }

        /// <summary>
        /// Same as showStrongWarning but without a button. showInfo below differs only in the
        /// warningPanel method it calls.
        /// </summary>
        private void showWarning(string textKey)
        {
            warningPanel.AddWarning(getText(textKey));
        }

        private void showInfo(string textKey)
        {
            warningPanel.AddInfo(getText(textKey));
        }

        /// <summary>
        /// Checks whether cssParsers already holds a parser for the selected layout's CSS file
        /// name. If it does not, LoadLayoutCssFromDatabase is called. Otherwise the tree and font
        /// options are re-parsed from the current parser. SelectedLayout must be non-null here,
        /// because casting a null nullable throws InvalidOperationException.
        /// </summary>
        private void switchCss()
        {
            string layoutCssFileName = getLayoutCssFileName((Quaretix.InShop.LayoutModule.Layout)this.SelectedLayout);
            if (!this.cssParsers.ContainsKey(layoutCssFileName))
                LoadLayoutCssFromDatabase();
            else
            {
                ParseAndShowCSSXmlElements();
                ParseCSSOptions();
            }
            // Runs last, so the colors come from whichever parser CurrentCssParser returns after
            // the branch above. ShowGroupCssSettingComponent hands this list to new group editors
            // as PredefinedColors.
            _colorVariables = getCssVariablesAsColorList(this.CurrentCssParser.Variables);			
        }

        /// <summary>
        /// Keeps only variables whose RawValue ColorCssValue.isColor accepts. Each one becomes a
        /// DerivedNamedColor that carries both the dictionary key and var.Name. A null dictionary
        /// gives an empty list, never null.
        /// </summary>
        private List<DerivedNamedColor> getCssVariablesAsColorList(Dictionary<String, CssVariable> cssVariables)
        {
            List<DerivedNamedColor> colors = new List<DerivedNamedColor>();
            if (cssVariables == null)
                return colors;
            foreach (String variableName in cssVariables.Keys)
            {
                CssVariable var = cssVariables[variableName];
                String strValue = var.RawValue;                
                if (ColorCssValue.isColor(strValue, true, true))
                    colors.Add(new DerivedNamedColor(variableName, var.Name, strValue, colors));             
            }
            return colors;
        }

        /// <summary>
        /// Updates the layout button's caption, image and Tag, syncs the combo, prepares the skin's
        /// parsers and switches the CSS. Tag is the backing store of SelectedLayout, so it must be
        /// set before switchCss, which reads SelectedLayout.
        /// </summary>
        private void SetLayout(Quaretix.InShop.LayoutModule.Layout layout)
        {
            int imageIndex = 0;
            string text = string.Empty;

            switch (layout)
            {
                case Quaretix.InShop.LayoutModule.Layout.H_LEVY_HLAVNI:
                    text = InstanceInfo.Infrastructure.LanguageManager.GetString(1477);
                    imageIndex = 0;
                    break;
                case Quaretix.InShop.LayoutModule.Layout.H_HLAVNI_PRAVY:
                    text = InstanceInfo.Infrastructure.LanguageManager.GetString(1478);
                    imageIndex = 1;
                    break;
                case Quaretix.InShop.LayoutModule.Layout.H_3COL:
                    text = InstanceInfo.Infrastructure.LanguageManager.GetString(1479);
                    imageIndex = 2;
                    break;
                case Quaretix.InShop.LayoutModule.Layout.H_3COL_F:
                    text = InstanceInfo.Infrastructure.LanguageManager.GetString(1480);
                    imageIndex = 3;
                    break;
                case Quaretix.InShop.LayoutModule.Layout.H_LEVY_HLAVNI_F:
                    text = InstanceInfo.Infrastructure.LanguageManager.GetString(1481);
                    imageIndex = 4;
                    break;
                case Quaretix.InShop.LayoutModule.Layout.H_HLAVNI_PRAVY_F:
                    text = InstanceInfo.Infrastructure.LanguageManager.GetString(1482);
                    imageIndex = 5;
                    break;
            }

            this.btnPosLayout.Text = text;
            // A layout not listed in the switch keeps imageIndex 0 and an empty caption.
            this.btnPosLayout.Image = ilLayouts.Images[imageIndex];
            this.btnPosLayout.Tag = layout;
            // IndexOf returns -1 when the layout is not among the combo items, and assigning -1
            // clears the combo's selection.
            this.cbPosLayout.SelectedIndex = this.cbPosLayout.Items.IndexOf(layout);

            // Called before switchCss, which consults cssParsers and CurrentCssParser.
            EnsureCssParsersForSkin();

            switchCss();
        }

        /// <summary>
        /// The getter reads the value back from btnPosLayout.Tag. Setting null only clears the Tag
        /// and leaves the caption, the combo and the loaded CSS untouched. Setting any value runs
        /// the full SetLayout, even if the value is the same as before.
        /// </summary>
        public Quaretix.InShop.LayoutModule.Layout? SelectedLayout
        {
            get
            {
                return getSelectedLayout();
            }
            set
            {
                if (value != null)
                    SetLayout((Quaretix.InShop.LayoutModule.Layout)value);
                else
                    this.btnPosLayout.Tag = null;
            }
        }

        /// <summary>
        /// Tag holds either null or a boxed Layout, which is unboxed here.
        /// </summary>
        private Quaretix.InShop.LayoutModule.Layout? getSelectedLayout()
        {
            if (this.btnPosLayout.Tag == null)
                return null;
            else
                return (Quaretix.InShop.LayoutModule.Layout)this.btnPosLayout.Tag;
        }

        /// <summary>
        /// Loads both CSS texts into CurrentCssParser, then rebuilds the tree and the font options.
        /// It does nothing while no layout is selected. If loading fails, an error dialog is shown
        /// and the tree is still rebuilt from whatever the parser holds.
        /// </summary>
        private void ParseCSSFile(string originalText, string ownText)
        {
            if (!this.SelectedLayout.HasValue || this.SelectedLayout == null)
                return;

            // The wait cursor is reset in the finally block, even when rebuilding throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                try
                {
                    this.CurrentCssParser.OriginalCss = originalText;
                    this.CurrentCssParser.OwnCss = ownText;
                }
                catch (Exception)
                {
                    // The exception is swallowed after the dialog. If the OriginalCss assignment
                    // throws, OwnCss is not assigned at all.
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2449),
                        InstanceInfo.Infrastructure.LanguageManager.GetString(2450), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                ParseAndShowCSSXmlElements();
                ParseCSSOptions();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Fills an explicitly given parser and leaves the tree and the options alone, so it can
        /// prepare a parser other than the current one. A null parser throws at once.
        /// </summary>
        private void ParseCSSFile(DesignerUtilities.EnhCSSParser cssParser, string originalText, string ownText)
        {
            if (cssParser == null)
                throw new Exception("cssParser is null");

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                try
                {
                    cssParser.OriginalCss = originalText;
                    cssParser.OwnCss = ownText;
                }
                catch (Exception)
                {
                    StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2449),
                        InstanceInfo.Infrastructure.LanguageManager.GetString(2450), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Rebuilds tvLevels from the css/levels/level nodes of the current parser's configuration
        /// XML. Malformed XML is ignored and leaves an empty document, which gives an empty tree.
        /// The method then tries to select the previously selected element again, falls back to the
        /// first root node, and shows the selected element's editor.
        /// </summary>
        private void ParseAndShowCSSXmlElements()
        {
            bool changed = false;
            tvLevels.BeginUpdate();
            try
            {
                tvLevels.Nodes.Clear();

                XmlDocument doc = new XmlDocument();
                try
                {
                    doc.LoadXml(this.CurrentCssParser.ConfigXMLInnerText.Trim());
                }
                catch { }

                cachedCssParser = null;

                ProcessLevel(doc.SelectNodes("css/levels/level"), null, false, out changed);

                ExpandLevels();

                // selectedCssElement still refers to an object from the old tree. selectCssElement
                // therefore matches by names and paths, because the rebuild created new
                // CssXmlElement objects.
                if (selectedCssElement != null)
                    selectCssElement(selectedCssElement);
                if (tvLevels.SelectedNode == null)
                {
                    if (tvLevels.Nodes.Count > 0)
                        tvLevels.SelectedNode = tvLevels.Nodes[0];
                }

                if (tvLevels.SelectedNode != null)
                    tvLevels.SelectedNode.EnsureVisible();
                ShowSelectedCSSElement();
            }
            finally
            {
                tvLevels.EndUpdate();
            }
            // Runs after EndUpdate. It adds or removes the changed entry of cbSelCss according to
            // whether ProcessLevel found any element that differs from its saved state.
            showCssHasChanges(changed);
        }

        /// <summary>
        /// Reads /OPTIONS/FONTS from the parser's options XML into OwnFontFamilies. Malformed XML
        /// or a missing node clears the list instead.
        /// </summary>
        private void ParseCSSOptions()
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(this.CurrentCssParser.OptionsXMLInnerText.Trim());
            }
            catch { }

            XmlNode node = doc.SelectSingleNode("/OPTIONS/FONTS");
            if (node != null)
                this.OwnFontFamilies.LoadFromXml(node, predefinedFonts);
            else
                this.OwnFontFamilies.Clear();
        }

        /// <summary>
        /// Searches the root nodes in order and stops at the first subtree that contains a match.
        /// If nothing matches, the selection is left unchanged.
        /// </summary>
        void selectCssElement(CssXmlElement selectedCssElement)
        {
            foreach (TreeNode node in tvLevels.Nodes)
            {
                if (selectCssElement(selectedCssElement, node))
                    return;
            }
        }

        /// <summary>
        /// Depth-first search. An element matches when both sides are non-level elements with equal
        /// StyleName and ElementName. A level matches when both sides are levels with equal
        /// LevelPath and Name. A level never matches an element. Nodes whose Tag is not a
        /// CssXmlElement are skipped, but their children are still searched.
        /// </summary>
        bool selectCssElement(CssXmlElement cssElement, TreeNode currentNode)
        {
            if (currentNode != null && currentNode.Tag != null && currentNode.Tag is CssXmlElement)
            {
                CssXmlElement element = currentNode.Tag as CssXmlElement;
                if (!element.IsLevel && !cssElement.IsLevel &&
                    element.StyleName == cssElement.StyleName &&
                    element.ElementName == cssElement.ElementName)
                {
                    tvLevels.SelectedNode = currentNode;
                    tvLevels.SelectedNode.Expand();
                    tvLevels.SelectedNode.EnsureVisible();
                    return true;
                }

                if (element.IsLevel && cssElement.IsLevel &&
                    element.LevelPath == cssElement.LevelPath &&
                    element.Name == cssElement.Name)
                {
                    tvLevels.SelectedNode = currentNode;
                    currentNode.Expand();
                    tvLevels.SelectedNode.EnsureVisible();
                    return true;
                }
            }


            foreach (TreeNode node in currentNode.Nodes)
            {
                bool found = selectCssElement(cssElement, node);
                if (found)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Selects the first non-level node, depth-first over all roots, whose LevelPath equals
        /// path, and reports whether one was found.
        /// </summary>
        bool selectCssElement(string path)
        {
            foreach (TreeNode node in tvLevels.Nodes)
            {
                if (selectCssElement(path, node))
                    return true;
            }
            return false;
        }

        bool selectCssElement(string path, TreeNode currentNode)
        {
            if (currentNode != null && currentNode.Tag != null && currentNode.Tag is CssXmlElement)
            {
                CssXmlElement element = currentNode.Tag as CssXmlElement;
                if (!element.IsLevel && element.LevelPath == path)
                {
                    tvLevels.SelectedNode = currentNode;
                    tvLevels.SelectedNode.Expand();
                    tvLevels.SelectedNode.EnsureVisible();
                    return true;
                }
                
            }


            foreach (TreeNode node in currentNode.Nodes)
            {
                bool found = selectCssElement(path, node);
                if (found)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// cbSelCss has two fixed entries, and a third entry is added only while changes exist.
        /// getSelectedCssFilter maps indexes 0, 1 and 2 to all, basic and changed. The count checks
        /// stop the third entry from being added twice or removed when it is absent.
        /// </summary>
        void showCssHasChanges(bool value)
        {
            if (value)
            {
                if (cbSelCss.Items.Count == 2)
                    cbSelCss.Items.Add(getText("cbSelCss.Items:changed"));
            }
            else
            {
                if (cbSelCss.Items.Count == 3)
                {
                    int index = cbSelCss.SelectedIndex;
                    cbSelCss.Items.RemoveAt(2);
                    // Example: the changed filter is active and no changes remain. Count is 3 and
                    // index is 2, so entry 2 is removed and the selection moves to index 1, the
                    // basic filter.
                    if (index == 2) cbSelCss.SelectedIndex = 1;
                }
            }
        }

        /// <summary>
        /// Expands only the root nodes. Nested level nodes stay collapsed, as they were created.
        /// </summary>
        public void ExpandLevels()
        {
            foreach (TreeNode level in tvLevels.Nodes)
            {
                level.Expand();
            }
        }

        /// <summary>
        /// Index -1 or any unexpected index falls back to the basic filter.
        /// </summary>
        CssFilterEnum getSelectedCssFilter()
        {
            switch (cbSelCss.SelectedIndex)
            {
                case 0: return CssFilterEnum.all;
                case 1: return CssFilterEnum.basic;
                case 2: return CssFilterEnum.changed;
                default: return CssFilterEnum.basic;
            }
        }

        /// <summary>
        /// For each level XML node, builds a level tree node, adds its elements and groups as
        /// children according to the cbSelCss filter, and recurses into levels/level. The level is
        /// attached to parentNode, or to the tree root, only if it ended up with children.
        /// hasChanges reports whether any shown element in this subtree differs from its saved
        /// state, and it is counted only when CanEditActualSchema is true.
        /// </summary>
        void ProcessLevel(XmlNodeList levels, TreeNode parentNode, bool sortNodes, out bool hasChanges)
        {
            Font normalFont = null;
            hasChanges = false;
            // The filter is read at each call, including every recursive call.
            CssFilterEnum filterLevel = getSelectedCssFilter();
            CssXmlElement parentCssElement = null;
            if (parentNode != null && parentNode.Tag != null && parentNode.Tag is CssXmlElement)
            {
                parentCssElement = parentNode.Tag as CssXmlElement;
            }

            foreach (XmlNode levelNode in levels)
            { 
                CssXmlElement cssLevelElement = new CssXmlElement(levelNode, parentCssElement);
                cssLevelElement.IsLevel = true;
                // The child's path is the parent's LevelPath plus "/" plus the parent's Name.
                // Example: a parent with LevelPath "X" and Name "Y" gives "X/Y".
                if (parentCssElement != null)
                   cssLevelElement.LevelPath = parentCssElement.LevelPath + "/" + parentCssElement.Name; 

                TreeNode levelTreeNode = new TreeNode(cssLevelElement.Name);
                levelTreeNode.Tag = cssLevelElement;
                // Image 3 marks levels and image 4 marks elements, the same fallbacks
                // getElementImageIndex uses.
                levelTreeNode.SelectedImageIndex = levelTreeNode.ImageIndex = 3;

                // Root levels keep the tree's default font. Each nested level gets its own regular
                // Font.
                if (parentNode != null)
                {
                    levelTreeNode.NodeFont = new Font(tvLevels.Font, FontStyle.Regular);
                }

                
				// The XPath union returns element and group nodes together, in document order.
				XmlNodeList nodes = levelNode.SelectNodes("elements/element|elements/group");
                bool change = false;
                foreach (XmlNode node in nodes)
				{
					bool show = false;
                    CssXmlElement element = new CssXmlElement(node, cssLevelElement);
                    // For a group-setting level, every element is recorded in GroupedElements
                    // before filtering, so hidden elements are grouped too.
                    if (cssLevelElement.IsGroupSetting) cssLevelElement.GroupedElements.Add(element);

					// all and changed both show every element here. The changed filter works per
					// level further down. basic shows only elements whose Mode is "1".
					switch (filterLevel)
					{
						case CssFilterEnum.all:
                        case CssFilterEnum.changed:
							show = true;
							break;
						case CssFilterEnum.basic:
							if (element.Mode == "1")
								show = true;
							break;
                        
					}

					if (show)
					{
                        TreeNode elementTreeNode = new TreeNode(element.Name);
                        elementTreeNode.Tag = element;
                        // A single regular Font is created lazily and shared by all element nodes
                        // made in this call.
                        if (normalFont == null)
                            normalFont = new Font(tvLevels.Font, FontStyle.Regular);

                        elementTreeNode.NodeFont = normalFont;
                        elementTreeNode.SelectedImageIndex = elementTreeNode.ImageIndex = 4;
                        levelTreeNode.Nodes.Add(elementTreeNode);

						// getNodeSaveState runs for every shown node, but a difference counts as a
						// change only when the schema is editable.
						ElementStateEnum nodeState = getNodeSaveState(elementTreeNode);
                        if ((CanEditActualSchema()) && (nodeState != ElementStateEnum.Unchanged))
                        {
                            change = true;
                            hasChanges = true;                            
						}

                        if (CanEditActualSchema())
						{
							showNodeIsSaved(elementTreeNode);
						}
					}
				}

                // When this level's levels/@sort attribute is "1" or "true" (trimmed,
                // case-insensitive for "true"), the recursive call sorts this level's children.
                bool subLevelSortNodes = false;
                XmlNode sortAttr = levelNode.SelectSingleNode("levels/@sort");
                if (sortAttr != null)
                    subLevelSortNodes = sortAttr.InnerText.Trim() == "1" || sortAttr.InnerText.ToLower().Trim() == "true";

                XmlNodeList subLevels = levelNode.SelectNodes("levels/level");
                bool changed ;
                // levelTreeNode is passed as the parent, so sublevels attach to it before it is
                // attached itself. changed covers the whole sublevel subtree.
                ProcessLevel(subLevels, levelTreeNode, subLevelSortNodes, out changed);
                if (changed)
                    hasChanges = true;

                // A level with no shown elements and no attached sublevels is dropped. Under
                // basic, for example, a level whose elements all have a Mode other than "1" and
                // that has no sublevels does not appear.
                if (levelTreeNode.Nodes.Count > 0)
                {                    
                    bool addNode = true;
                    if (filterLevel == CssFilterEnum.changed)
                    {
                        // Under the changed filter, a level is kept only if one of its own
                        // elements changed or a sublevel reported changes. Example: a level with
                        // three unchanged elements and no changed sublevels is left out, even
                        // though it has children.
                        addNode = change ? true : changed;                        
                    }
                    if (addNode)
                    {
                        if (parentNode != null)
                            parentNode.Nodes.Add(levelTreeNode);
                        else
                            tvLevels.Nodes.Add(levelTreeNode);

                        if (CanEditActualSchema())
                        {
                            showNodeIsSaved(levelTreeNode);
                        }
                    }
                }
            }

            // Rebuilds parentNode's children in sorted order. The element nodes the caller added
            // earlier are already present, so elements and sublevels are sorted together by text.
            // ParseAndShowCSSXmlElements passes false, and the recursive call always passes a
            // non-null parent.
            if (sortNodes && parentNode.Nodes.Count > 0)
            {
                TreeNode[] nodes = new TreeNode[parentNode.Nodes.Count];
                parentNode.Nodes.CopyTo(nodes, 0);

                Array.Sort(nodes, levelTreeNodeComparer);

                parentNode.Nodes.Clear();
                foreach (TreeNode node in nodes)
                    parentNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Flattens the level XML into list in pre-order: each level, then its elements, then its
        /// sublevels. Attributes are read directly, and only elements/element is read, without
        /// groups. An element node lacking name, stylename or elementname makes Attributes[...]
        /// return null, and reading Value then throws NullReferenceException.
        /// </summary>
        private void GetElementsFromLevel(XmlNodeList levels,
            CssXmlElement parentCssElement, List<CssXmlElement> list)
		{
            foreach (XmlNode levelNode in levels)
            {
                // A level keeps its default Name and Description when the attributes are absent.
                CssXmlElement cssLevelElement = new CssXmlElement();
                cssLevelElement.IsLevel = true;
                if (parentCssElement != null)
                    cssLevelElement.LevelPath = parentCssElement.LevelPath + "/" + parentCssElement.Name;

                if (levelNode.Attributes["name"] != null)
                    cssLevelElement.Name = levelNode.Attributes["name"].Value.ToString();

                if (levelNode.Attributes["description"] != null)
                    cssLevelElement.Description = levelNode.Attributes["description"].Value.ToString();

                list.Add(cssLevelElement);

                XmlNodeList nodes = levelNode.SelectNodes("elements/element");
                foreach (XmlNode node in nodes)
                {
                    CssXmlElement element = new CssXmlElement();
                    element.IsLevel = false;
                    element.Name = node.Attributes["name"].Value.ToString();
                    if (node.Attributes["description"] != null)
                    {
                        element.Description = node.Attributes["description"].Value.ToString();
                    }
                    else
                    {
                        element.Description = element.Name;                        
                    }
                    element.StyleName = node.Attributes["stylename"].Value.ToString();
                    element.ElementName = node.Attributes["elementname"].Value.ToString();
                    if (node.Attributes["defaultvalue"] != null)
                        element.DefaultValue = node.Attributes["defaultvalue"].Value.ToString();
                    if (node.Attributes["mode"] != null)
                        element.Mode = node.Attributes["mode"].Value.ToString();
                    if (node.Attributes["allowedvalues"] != null)
                        element.AllowedValues = node.Attributes["allowedvalues"].Value.ToString().Split(new char[]  {',',' '}, StringSplitOptions.RemoveEmptyEntries);
                    if (node.Attributes["autoenabled"] != null)
                    {
                        // Case-insensitive: "1" or "true" enables it and any other value disables
                        // it. When the attribute is absent, the default is kept.
                        string value = node.Attributes["autoenabled"].Value.ToString().ToLower();
                        element.AutoEnabled = value == "1" || value == "true";
                    }
                    if (node.Attributes["stylenamechain"] != null)
                    {
                        string chainAttr = node.Attributes["stylenamechain"].Value.ToString();
                        if (chainAttr != null && chainAttr != string.Empty)
                        {
                            // Splits on commas only, and each item is trimmed afterwards. Example:
                            // "a, ,b" keeps the blank middle item, which becomes "" after Trim,
                            // giving "a", "", "b".
                            string[] chainItems = chainAttr.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string chainItem in chainItems)
                                element.NamesChain.Add(chainItem.Trim());
                        }
                    }
                    list.Add(element);
                }

                XmlNodeList subLevels = levelNode.SelectNodes("levels/level");
                GetElementsFromLevel(subLevels, cssLevelElement, list);
            }
        }

        /// <summary>
        /// Builds a detached CssXmlElement tree through Children, without tree nodes, and
        /// optionally collects accepted items in list. ElementHandler judges each element, group
        /// and grouped element. LevelHandler judges each sublevel after it has been built. The
        /// level passed in is never judged and never added to list.
        /// </summary>
        private CssXmlElement ProcessCssLevel(XmlNode levelNode,
            CssXmlElement parentCssElement, List<CssXmlElement> list, 
            CssXmlElementDelegate ElementHandler, CssXmlElementDelegate LevelHandler)
        {

            // The parent is passed as null, so LevelPath is assembled here instead: the parent's
            // path plus "/" plus the parent's Name.
            CssXmlElement cssLevelElement = new CssXmlElement(levelNode, null);
            if (parentCssElement != null)
            {
                cssLevelElement.LevelPath = parentCssElement.LevelPath;
                cssLevelElement.LevelPath += "/" + parentCssElement.Name;
            }                        

            XmlNodeList nodes = levelNode.SelectNodes("elements/element|elements/group");
            foreach (XmlNode node in nodes)
            {
                CssXmlElement element = new CssXmlElement(node, null);
                bool addElement = true;
                if (ElementHandler != null)
                    addElement = ElementHandler(element);
                if (element.IsGroupSetting && element.GroupedElements != null)
                {
                    if (ElementHandler != null)
                    {
                        // Iterates backwards so that RemoveAt(i) does not shift entries not yet
                        // visited. As a result, accepted grouped elements reach list in reverse
                        // document order, ahead of their group.
                        for (int i = element.GroupedElements.Count - 1; i >= 0; i--)
                        {
                            CssXmlElement groupedElement = element.GroupedElements[i];
                            bool addGroupedElement = ElementHandler(groupedElement);
                            if (!addGroupedElement)
                            {
                                element.GroupedElements.RemoveAt(i);
                            }
                            else if (list != null)
                                list.Add(groupedElement);
                        }
                    }
                }
                // Example: a group rejected by ElementHandler but with two accepted grouped
                // elements still goes into Children, yet it is not added to list.
                if (addElement || (element.GroupedElements != null && element.GroupedElements.Count > 0))
                    cssLevelElement.Children.Add(element);
                if (addElement && list != null)
                    list.Add(element);
            }

            XmlNodeList subLevels = levelNode.SelectNodes("levels/level");

            foreach (XmlNode subLevel in subLevels)
            {
                // The sublevel is built first, so LevelHandler sees its already filtered Children,
                // and list receives a sublevel's contents before the sublevel itself. A rejected
                // sublevel stays in Children when it has children.
                CssXmlElement child = ProcessCssLevel(subLevel, cssLevelElement, list, ElementHandler, LevelHandler);
                bool addElement = true;
                if (LevelHandler != null)
                    addElement = LevelHandler(child);                
                if (list != null && addElement)
                    list.Add(child);
                if (addElement || child.Children.Count > 0)
                    cssLevelElement.Children.Add(child);
            }            
            return cssLevelElement;
        }

        /// <summary>
        /// Used by Array.Sort in ProcessLevel. String.CompareTo compares the texts
        /// culture-sensitively.
        /// </summary>
        int levelTreeNodeComparer(TreeNode node1, TreeNode node2)
        {
            return node1.Text.CompareTo(node2.Text);
        }		
		
		private void pnlElementSettings_Paint(object sender, PaintEventArgs e)
		{
            // Fills the panel with a horizontal gradient (angle 0) from a lightened ControlLight
            // to Window. The using block disposes the brush.
            using (LinearGradientBrush lgb = new LinearGradientBrush(((Panel)sender).ClientRectangle,
				ControlPaint.LightLight(SystemColors.ControlLight), SystemColors.Window, 0f))
			{
				e.Graphics.FillRectangle(lgb, ((Panel)sender).ClientRectangle);
			}
		}		

		private void tvLevels_AfterSelect(object sender, TreeViewEventArgs e)
		{
            // Focus is locked during display, so showLevelInList and ShowGroupCssSettingComponent
            // do not schedule lazyFocus for a tree selection. Exceptions are logged rather than
            // passed on.
            lockFocus();
            try
            {
                ShowSelectedCSSElement();
            }
            catch (Exception ex)
            {
                Codebooks.ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
            }
            finally
            {
                unlockFocus();
            }
		}

        /// <summary>
        /// Removes any group editor and hides lvElements, then shows the editor for the selected
        /// node's CssXmlElement. btnSelectParent is enabled only for non-root nodes.
        /// btnSetDefaultCss is enabled only when the selected schema is not built in.
        /// </summary>
        private void ShowSelectedCSSElement()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                removeGroupCssSettingComponent();
                lvElements.Visible = false;
                if ((tvLevels.SelectedNode != null) && (tvLevels.SelectedNode.Tag != null) && (tvLevels.SelectedNode.Tag is CssXmlElement))
                {
                    CssXmlElement selectedElement = (CssXmlElement)tvLevels.SelectedNode.Tag;
                    showCSSElement(selectedElement);
                    btnSelectParent.Enabled = tvLevels.SelectedNode.Parent != null;
                }
                else
                {
                    // With no element selected, the stored selection is cleared, so a later
                    // rebuild does not try to restore it.
                    selectedCssElement = null;
                    btnSelectParent.Enabled = false;
                }

                if (cbSchemata.SelectedItem != null && cbSchemata.SelectedItem is Quaretix.InShop.LayoutModule.Schema)
                    btnSetDefaultCss.Enabled = !((cbSchemata.SelectedItem as Quaretix.InShop.LayoutModule.Schema).ISObject.BuiltIn);

            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Records the selection, then picks one of three displays: a list of children for a plain
        /// level, a group editor for a group-setting level, or a single client component for an
        /// element. null hides the settings panels.
        /// </summary>
        void showCSSElement(CssXmlElement selectedElement)
        {
            selectedCssElement = selectedElement;
            if (selectedElement == null)
            {

                this.pnlElementSettingsClientArea.Visible = pnlPreview.Visible = splPreview.Visible = btnSetDefaultCss.Visible = false;
                pnlElementSettings.Visible = false;
            }
            else
            {
                int imageIndex = getElementImageIndex(selectedElement);
                pictureBox2.Image = ilImages2.Images[imageIndex];

                // Warning holds a text key, which getText resolves before the info is shown.
                if (!(string.IsNullOrEmpty(selectedElement.Warning)))
                    warningPanel.AddInfo(getText(selectedElement.Warning));

                if (selectedElement.IsLevel)
                {                    
                    pnlElementSettings.Visible = true;
                    if (selectedElement.IsGroupSetting)
                    {
                        this.pnlElementSettingsClientArea.Visible = pnlPreview.Visible = splPreview.Visible = btnSetDefaultCss.Visible = true;
                        // activeCssInstance is cleared because the group editor replaces the
                        // single-element editor.
                        activeCssInstance = null;                        
                        this.ShowGroupCssSettingComponent(selectedElement);
                    }
                    else
                    {
                        this.pnlElementSettingsClientArea.Visible = pnlPreview.Visible = splPreview.Visible = btnSetDefaultCss.Visible = false;
                        this.showLevelInList(selectedElement, tvLevels.SelectedNode);
                    }
                }
                else
                {
                    pnlElementSettings.Visible = true;
                    this.pnlElementSettingsClientArea.Visible = pnlPreview.Visible = splPreview.Visible = btnSetDefaultCss.Visible = true;
                    this.ShowCssClientComponent(selectedElement);
                }
                // Falls back to Name only when Description is exactly empty.
                this.lblElementSettingsName.Text = selectedElement.Description != string.Empty?selectedElement.Description:selectedElement.Name;
                if (this.isCondensedLayout)
                    this.tpElementSettings.Text = selectedElement.Description != string.Empty ? selectedElement.Description : selectedElement.Name;
            }
        }

        /// <summary>
        /// Lists the direct child tree nodes of node, so the list follows the current cbSelCss
        /// filter. Each item's Tag holds the TreeNode, not the element.
        /// </summary>
        void showLevelInList(CssXmlElement cssElement, TreeNode node)
        {			
            lvElements.BeginUpdate();
            SendMessage(lvElements.Handle, LVM_SETICONSPACING, 0, 0x140014); //sets 20,20 
            lvElements.Items.Clear();
            foreach (TreeNode childNode in node.Nodes)
            {
                CssXmlElement childCssElement = childNode.Tag as CssXmlElement;
                if (childCssElement != null)
                {
                    int imageIndex = 4;
                    // A plain level without grouped elements gets the level image 3. Group levels
                    // and elements get their image from getElementImageIndex.
                    if (childCssElement.IsLevel && (childCssElement.GroupedElements == null || childCssElement.GroupedElements.Count == 0))
                        imageIndex = 3;
                    else
                        imageIndex = getElementImageIndex(childCssElement);
                                            
                    ListViewItem item = new ListViewItem(childCssElement.Name, imageIndex);
                    item.SubItems.Add(childCssElement.Description);
                    item.ToolTipText = childCssElement.Description; 
                    item.Tag = childNode;

                    lvElements.Items.Add(item);
                }
            }
            lvElements.EndUpdate();
            lvElements.Visible = true;
            // Focus is scheduled only when unlocked. When called from tvLevels_AfterSelect, the
            // lock is held.
            if (!this.focusChangeLocked())
                lazyFocus(lvElements);
        }		

		/// <summary>
		/// The order of the checks matters. Group settings take the last image first. Exact names
		/// are tested before the prefixes that would catch them, such as "border" before
		/// "border-top" and "font-family" before "font". Examples: "font-weight" gives 20,
		/// "border-top-color" gives 10, "margin-left" gives 8. For anything that is not a group
		/// setting, ElementName must be non-null, because StartsWith is called on it.
		/// </summary>
		int getElementImageIndex(CssXmlElement element)
		{
			if (element.IsGroupSetting)
				return ilImages2.Images.Count - 1;
			else if (element.ElementName == "background-color")
                return 6;
            else if (element.ElementName == "background" || element.ElementName == "background-image")
                return 7;
            else if (element.ElementName.StartsWith("margin") || element.ElementName.StartsWith("padding"))
                return 8;
            else if (element.ElementName == "border")
                return 9;
            else if (element.ElementName.StartsWith("border-top"))
                return 10;
            else if (element.ElementName.StartsWith("border-right"))
                return 11;
            else if (element.ElementName.StartsWith("border-bottom"))
                return 12;
            else if (element.ElementName.StartsWith("border-left"))
                return 13;
            else if (element.ElementName == "font-family")
                return 14;
            else if (element.ElementName == "font-size")
                return 15;
            else if (element.ElementName == "color")
                return 16;
            else if (element.ElementName == "height" || element.ElementName == "max-height" || element.ElementName == "min-height")
                return 17;
            else if (element.ElementName == "width" || element.ElementName == "max-width" || element.ElementName == "min-width")
                return 18;
            else if (element.ElementName == "line-height")
                return 19;
            else if (element.ElementName.StartsWith("font"))
                return 20;
            else if (element.ElementName == "left")
                return 21;
            else if (element.ElementName == "top")
                return 22;
            else if (element.IsLevel)
                return 3;
            else
				return 4;
		}

        /// <summary>
        /// A counter rather than a flag, so nested lock and unlock pairs work. unlockFocus never
        /// takes it below zero.
        /// </summary>
        private bool focusChangeLocked()
        {
            return _focusChangeLock > 0;
        }

        private void lockFocus()
        {
            _focusChangeLock++;
        }

        private void unlockFocus()
        {
            if (_focusChangeLock > 0)
                _focusChangeLock--;
        }

        /// <summary>
        /// Stores the control in timer1.Tag and restarts the 800 ms interval. A second call before
        /// it elapses replaces the stored control and starts the wait again.
        /// </summary>
        private void lazyFocus(Control control)
        {
            timer1.Enabled = false;
            timer1.Interval = 800;
            timer1.Tag = control; 
            timer1.Enabled = true;                
        }

        /// <summary>
        /// Hides, removes and disposes every BaseGroupCssSettingControl in the client area. If
        /// anything throws, the exception is swallowed and activeGroupCssControl keeps its value.
        /// </summary>
        void removeGroupCssSettingComponent()
        {
            try
            {
                foreach (Control ctrl in this.pnlElementSettingsClientArea.Controls)
                    if (ctrl is BaseGroupCssSettingControl)
                    {
                        ctrl.Hide();
                        this.pnlElementSettingsClientArea.Controls.Remove(ctrl);
                        ctrl.Dispose();
                    }
                activeGroupCssControl = null;
            }
            catch (Exception)
            {
            }			
        }

        /// <summary>
        /// Hides the single-element editors, then builds a new group editor that fills the client
        /// area. BackColor is set after theming, so it overrides any color theming assigns.
        /// UpdateGUI and Prepare run last, after the parser, fonts and colors have been assigned.
        /// </summary>
        void ShowGroupCssSettingComponent(CssXmlElement selectedElement)
        {
            this.HideCssClientComponents();

            BaseGroupCssSettingControl ctrl = new BaseGroupCssSettingControl();            
            this.activeGroupCssControl = ctrl;
            ctrl.MainCssXmlElement = selectedElement;
            ctrl.CssParser = this.CurrentCssParser;
            ctrl.ParentWindow = this;
            ctrl.Dock = DockStyle.Fill;
            GUI.Components.ThemeColorManager.ThemeForm(ctrl);
            ctrl.BackColor = this.pnlElementSettingsClientArea.BackColor;
            this.pnlElementSettingsClientArea.Controls.Add(ctrl);
            ctrl.AutoScroll = true;            
            ctrl.Infrastructure = InstanceInfo.Infrastructure;
            ctrl.OwnFontFamilies = this.OwnFontFamilies;
            ctrl.CustomColors = _customColors;
            ctrl.PredefinedColors = _colorVariables;
            ctrl.UpdateGUI();
            ctrl.Prepare();
            if (!this.focusChangeLocked())
                lazyFocus(ctrl);
        }

        void HideCssClientComponents()
        {
            ShowCssClientComponent(null);            
        }

    }	
}
