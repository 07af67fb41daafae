using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.DesignerUtilities;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.LayoutModule;
using System.Reflection;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public partial class ModuleControl : UserControl, ICssSettingsParentWindow
    {
        #region ShowCssClientComponent

        /// <summary>
        /// Leaves visible only the editor whose ElementID equals the selected element's name,
        /// compared case-sensitively, and hides every other cached editor. If no cached editor
        /// matches, one is created, shown, made active and cached, so the next selection of the
        /// same name reuses it. With a null selection all cached editors are hidden and nothing is
        /// created.
        /// </summary>
        private void ShowCssClientComponent(CssXmlElement selectedElement)
        {
            // The counter is raised for the whole switch and lowered in the finally block, so an
            // exception, such as the unsupported-element one thrown while creating an editor,
            // cannot leave it raised.
            eventsLock++;
            try
            {
                bool instanceFound = false;
                for (int i = 0; i <= cssClientComponentInstances.Count - 1; i++)
                {
                    if (selectedElement != null && string.Compare(cssClientComponentInstances[i].ElementID, selectedElement.ElementName, false) == 0)
                    {
                        showCssClientComponentInstance(selectedElement, cssClientComponentInstances[i]);
                        instanceFound = true;
                        activeCssInstance = cssClientComponentInstances[i];
                    }
                    else
                    {
                        cssClientComponentInstances[i].Instance.Control.Visible = false;
                    }
                }
                // A new editor is built only when the loop found no match. It is shown before
                // being added to the list, so a failure in showing it leaves it out of the cache.
                if (!instanceFound && selectedElement != null)
                {
                    CssClientComponentInstance componentInstance = createClientComponentInstance(selectedElement);
                    showCssClientComponentInstance(selectedElement, componentInstance);
                    activeCssInstance = componentInstance;
                    cssClientComponentInstances.Add(componentInstance);
                }
                // Focus is requested through lazyFocus only when focusChangeLocked reports false.
                if (activeCssInstance != null && activeCssInstance.Instance != null && !focusChangeLocked())
                    lazyFocus(activeCssInstance.Instance.Control);
            }
            finally
            {
                eventsLock--;
            }
        }
        #endregion
        #region createClientComponentInstance
        /// <summary>
        /// Finds the editor type for the element name, creates it with its parameterless
        /// constructor, wires the color and schema-image events, docks it into
        /// pnlElementSettingsClientArea and sets its infrastructure, parent window and element name
        /// before UpdateGUI runs. It throws when no type claims the element name.
        /// </summary>
        private CssClientComponentInstance createClientComponentInstance(CssXmlElement selectedElement)
        {
            Type instanceType = GetCssClientComponentType(selectedElement.ElementName);
            if (instanceType == null) throw new Exception("Unsupported element: " + selectedElement.ElementName);
            CssClientComponentInstance componentInstance = new CssClientComponentInstance();
            // The cast cannot fail for a found type, because GetCssClientComponentType returns
            // only types that implement ICssSettingsClientComponent.
            componentInstance.Instance = (ICssSettingsClientComponent)Activator.CreateInstance(instanceType);
            if (componentInstance.Instance is ICssColorSettingComponent)
            {
                ICssColorSettingComponent colorClientComponent = componentInstance.Instance as ICssColorSettingComponent;
                colorClientComponent.CustomColorsChanged += new EventHandler(cssColorSettingComponent_CustomColorsChanged);
            }
            if (componentInstance.Instance is ICssSchemaImageSettingComponent)
            {
                ICssSchemaImageSettingComponent component = componentInstance.Instance as ICssSchemaImageSettingComponent;
                component.OnSchemaImageChanged += new EventHandler<SchemaImageEventArgs>(schemaImageSettingComponent_OnSchemaImageChanged);
            }
            // Every editor fills the whole client area, so the editors stack in one place and only
            // the visible one is seen.
            componentInstance.Instance.Control.Dock = DockStyle.Fill;
            ThemeColorManager.ThemeForm(componentInstance.Instance.Control);
            // The background is set after ThemeForm, so the editor matches the panel whatever
            // color the theming applied.
            componentInstance.Instance.Control.BackColor = pnlElementSettingsClientArea.BackColor;
            pnlElementSettingsClientArea.Controls.Add(componentInstance.Instance.Control);
            componentInstance.Instance.Control.AutoScroll = true;
            componentInstance.Instance.Infrastructure = InstanceInfo.Infrastructure;
            componentInstance.ElementID = selectedElement.ElementName;
            componentInstance.Instance.ParentWindow = this;
            componentInstance.Instance.ElementName = selectedElement.ElementName;
            // UpdateGUI runs last, after the infrastructure, parent window and element name have
            // been assigned.
            componentInstance.Instance.UpdateGUI();
            return componentInstance;
        }
        #endregion
        #region schemaImageSettingComponent_OnSchemaImageChanged
        /// <summary>
        /// Passes the image identifier and file name from the editor's event on to
        /// schemaImageChanged.
        /// </summary>
        void schemaImageSettingComponent_OnSchemaImageChanged(object sender, SchemaImageEventArgs e)
        {
            schemaImageChanged(e.ImageIdentifier, e.FileName);
        }
        #endregion
        #region showCssClientComponentInstance
        /// <summary>
        /// Loads one element into an editor. Metadata comes first, then the value read from
        /// CurrentCssParser. A non-color editor gets its value at once. A color editor gets it only
        /// after its transparency flag, palettes and AutoEnabled are set, and the value may be
        /// replaced by a later declaration of the same property that holds a color.
        /// </summary>
        private void showCssClientComponentInstance(CssXmlElement selectedElement, CssClientComponentInstance instance)
        {


            instance.Instance.Control.Visible = true;
            instance.XmlElement = selectedElement;
            instance.Instance.DefaultValue = selectedElement.DefaultValue;
            instance.Instance.StyleName = selectedElement.StyleName;
            instance.Instance.ElementName = selectedElement.ElementName;
            instance.Instance.CssXmlElement = selectedElement;
            bool isColorClientComponent = instance.Instance is ICssColorSettingComponent;
            if (instance.Instance is ICssFontFamilySettingsClientComponent)
            {
                ICssFontFamilySettingsClientComponent clientComponent = instance.Instance as ICssFontFamilySettingsClientComponent;
                clientComponent.OwnFontFamilies = OwnFontFamilies;
            }
            // The last argument tells the parser whether the value is read for a color editor.
            string cssValue = CurrentCssParser.GetElementData(selectedElement.StyleName, selectedElement.ElementName, selectedElement.DefaultValue, isColorClientComponent);
            if (!isColorClientComponent)
                instance.Instance.Value = cssValue;
            if (instance.Instance is ICssGroupSettingsClientComponent)
            {
                ICssGroupSettingsClientComponent gcsc = instance.Instance as ICssGroupSettingsClientComponent;
                // Each extra property of a group editor is read from the same style. Its default
                // comes from the XML attribute "defaultvalue-" plus the property name, trimmed;
                // for an extra property "border-style" that is "defaultvalue-border-style". The
                // default is passed on only when it is not empty.
                foreach (string othElementName in gcsc.OtherElements)
                {
                    string elementDefaultValue = string.Empty;
                    if (selectedElement.XmlNode != null && selectedElement.XmlNode.Attributes["defaultvalue-" + othElementName] != null)
                        elementDefaultValue = selectedElement.XmlNode.Attributes["defaultvalue-" + othElementName].Value.Trim();
                    // Extra group properties are always read with the color flag set to true,
                    // whatever kind of editor owns them.
                    string othCssValue = CurrentCssParser.GetElementData(selectedElement.StyleName, othElementName,
                                                        elementDefaultValue, true);
                    gcsc.SetElementValue(othElementName, othCssValue);
                    if (!string.IsNullOrEmpty(elementDefaultValue))
                        gcsc.SetElementDefaultValue(othElementName, elementDefaultValue);
                }
            }
            if (isColorClientComponent)
            {
                ICssColorSettingComponent ColorClientComponent = instance.Instance as ICssColorSettingComponent;
                ColorClientComponent.TransparentEnabled = getTransparentColorEnabled(selectedElement.ElementName);
                ColorClientComponent.PredefinedColors = _colorVariables;
                ColorClientComponent.CustomColors = _customColors;
                BaseStyle styleTmp = CurrentCssParser.GetStyle(selectedElement.StyleName);

                if (styleTmp != null)
                {
                    // When the style declares the property more than once, the scan runs from the
                    // last declaration down to index 1 (index 0 is never checked) and stops at the
                    // first one whose raw value is or contains a color. Its SourceValue, the text
                    // kept before variable replacement by SaveCssValue, wins over RawValue. For
                    // three "background" declarations where index 2 has no color and index 1 has
                    // one, index 1 is used. If only index 0 has a color, the value from
                    // GetElementData stays.
                    List<BaseElement> elmsTmp = styleTmp.GetElements(selectedElement.ElementName);
                    if (elmsTmp.Count > 1)
                    {
                        for (int i = (elmsTmp.Count - 1); i > 0; i--)
                        {
                            if (ColorCssValue.isColor(elmsTmp[i].RawValue) || ColorCssValue.ContainsColor(elmsTmp[i].RawValue))
                            {
                                if (!string.IsNullOrEmpty(elmsTmp[i].SourceValue))
                                    cssValue = elmsTmp[i].SourceValue;
                                else
                                    cssValue = elmsTmp[i].RawValue;
                                break;
                            }
                        }
                    }
                }

                ColorClientComponent.AutoEnabled = selectedElement.AutoEnabled;
                instance.Instance.Value = cssValue;
            }
            // Enumeration editors receive the element's allowed values to choose from.
            if (instance.Instance is ICssEnumerationSettingComponent)
            {
                ICssEnumerationSettingComponent metComponent = instance.Instance as ICssEnumerationSettingComponent;
                metComponent.AllowedValues = selectedElement.AllowedValues;
            }
            // BeforeControlShow runs only after every value has been assigned. Visible is set
            // again afterwards, even though it was already set at the top.
            instance.Instance.BeforeControlShow();
            instance.Instance.Control.Visible = true;
        }


        void cssColorSettingComponent_CustomColorsChanged(object sender, EventArgs e)
        {
        }
        #endregion
        #region getTransparentColorEnabled
        /// <summary>
        /// Should ColorPicker contain Transparent color?
        /// </summary>
        /// <param name="elementName"></param>
        /// <returns></returns>
        private bool getTransparentColorEnabled(string elementName)
        {
            // Only the exact, case-sensitive names "background-color" and "background" allow the
            // transparent choice. Any other name, such as "color" or "Background", returns false.
            if (elementName == "background-color" || elementName == "background")
            {
                return true;
            }
            return false;
        }
        #endregion
        #region GetCssClientComponentType
        /// <summary>
        /// Scans every type in the assembly of this control's runtime type on each call; nothing is
        /// cached. A type qualifies if it is public, not abstract, implements
        /// ICssSettingsClientComponent and carries a CssElementIdentifier whose comma-separated
        /// ComponentID holds the element name after trimming, compared ignoring case. For example,
        /// "color, background-color" matches "Background-Color". The first qualifying type in
        /// GetTypes order wins, and null is returned when none qualifies.
        /// </summary>
        private Type GetCssClientComponentType(string elementName)
        {
            Type[] allTypes = this.GetType().Assembly.GetTypes();
            foreach (Type type in allTypes)
            {
                if (type.IsPublic && !type.IsAbstract)
                    if (type.GetInterface(typeof(ICssSettingsClientComponent).FullName) != null)
                    {
                        object[] attributes = type.GetCustomAttributes(typeof(CssElementIdentifier), false);
                        foreach (CssElementIdentifier attribute in attributes)
                        {
                            // Empty pieces are dropped, so a trailing comma or a double comma does
                            // not create an entry that could match an empty name.
                            string[] ids = attribute.ComponentID.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string id in ids)
                            {
                                if (string.Compare(id.Trim(), elementName, true) == 0)
                                    return type;

                            }
                        }
                    }
            }
            return null;
        }
        #endregion
        #region btnSetDefaultCss_Click
        /// <summary>
        /// Resets and saves the active element editor when there is one, otherwise the active group
        /// control. The save button is enabled only when one of them was reset, so a click with
        /// neither does nothing.
        /// </summary>
        private void btnSetDefaultCss_Click(object sender, EventArgs e)
        {
            if (activeCssInstance != null && activeCssInstance.Instance != null)
            {
                activeCssInstance.Instance.SetDefaultValue();
                activeCssInstance.Instance.SaveData();
                btnSave.Enabled = true;
            }
            else
            {
                if (activeGroupCssControl != null)
                {
                    activeGroupCssControl.SetDefaultValue();
                    activeGroupCssControl.SaveData();
                    btnSave.Enabled = true;
                }
            }
        }
        #endregion
        #region SaveCssValue
        /// <summary>
        /// Writes an editor's value into CurrentCssParser when CanEditActualSchema allows it. The
        /// active editor and its element take precedence over sender, and sender is used only when
        /// no editor is active. When the schema cannot be edited, it is cloned through
        /// DoCloneActualSchema and the editor is reset to its default value instead of being saved.
        /// </summary>
        public void SaveCssValue(ICssSettingsClientComponent sender)
        {
            if (CanEditActualSchema())
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // The && binds tighter than the ||, so the block runs when an editor is
                    // active, or when sender exists and has an element.
                    if (activeCssInstance != null || sender != null && sender.CssXmlElement != null)
                    {
                        ICssSettingsClientComponent scssc = null;
                        if (activeCssInstance != null)
                            scssc = activeCssInstance.Instance;
                        else
                            scssc = sender;
                        // Falls back to sender when the active entry holds no editor instance.
                        if (scssc == null)
                            scssc = sender;

                        CssXmlElement changedElement = null;
                        if (activeCssInstance != null)
                            changedElement = activeCssInstance.XmlElement;
                        else
                            changedElement = sender.CssXmlElement;

                        bool isColorClientComponent = scssc is ICssColorSettingComponent;
                        // Non-color values are stored here as typed. Color values are stored
                        // further below through the style, with variables replaced.
                        if (!isColorClientComponent)
                            CurrentCssParser.SetElementData(scssc.StyleName, scssc.ElementName, scssc.Value);
                        Dictionary<string, CssVariable> variables = null;
                        // The evaluated variable table is built only for color and group editors.
                        // For any other editor it stays null, and replaceColorVariables then
                        // returns values unchanged.
                        if (isColorClientComponent || scssc is ICssGroupSettingsClientComponent)
                            variables = getPredefinedColorsAsCssVariables(_colorVariables, true);

                        if (scssc is ICssColorSettingComponent)
                        {
                            ICssColorSettingComponent ccsc = scssc as ICssColorSettingComponent;
                            //newValue , fallback kvôli preview (evaluovať textové farby)
                            BaseStyle styleTmp = CurrentCssParser.GetStyle(scssc.StyleName);
                            // A missing style is created, so a color can be set on a selector that
                            // had no rules yet.
                            if (styleTmp == null)
                            {
                                styleTmp = CurrentCssParser.CreateStyle(scssc.StyleName);
                            }
                            string currentVal = scssc.Value;
                            string newValue = currentVal;
                            string[] fallbackCol = ccsc.FallBackValues;
                            string[] fallbackColNew = fallbackCol;

                            // Replacement happens only when a palette exists. The fallback colors
                            // are replaced only when the main value changed and there are
                            // fallbacks; otherwise the original array is passed on.
                            if (_colorVariables != null)
                            {
                                newValue = replaceColorVariables(currentVal, variables);
                                if (currentVal != newValue && fallbackCol != null && fallbackCol.Length > 0)
                                {
                                    fallbackColNew = replaceColorVariables(fallbackCol, variables);
                                }
                            }

                            BaseElement elm = styleTmp.SetElementValue(scssc.ElementName, newValue, fallbackColNew); // Replace the colors here too
                            // When the value held a variable reference and replacement changed it,
                            // the stored element gets the evaluated color as its value and the
                            // original text as SourceValue. showCssClientComponentInstance reads
                            // SourceValue back, so the editor shows the reference again. An
                            // unchanged value clears SourceValue.
                            if (currentVal != newValue)
                            {
                                elm.SourceValue = currentVal;
                            }
                            else
                                elm.SourceValue = string.Empty;
                            CurrentCssParser.SetElement(scssc.StyleName, elm);
                        }
                        // Every font URL supplied by a font-family editor is added to the
                        // stylesheet as an import URL.
                        if (scssc is ICssFontFamilySettingsClientComponent)
                        {
                            ICssFontFamilySettingsClientComponent fccc = scssc as ICssFontFamilySettingsClientComponent;
                            if (fccc.FontUrls != null)
                            {
                                foreach (string FontUrl in fccc.FontUrls)
                                {
                                    CurrentCssParser.AddImportUrl(FontUrl);
                                }
                            }

                        }
                        // Each extra property of a group editor is stored with variables replaced.
                        // SourceValue keeps the original text only when the replacement changed it
                        // and a variable table exists.
                        if (scssc is ICssGroupSettingsClientComponent)
                        {
                            ICssGroupSettingsClientComponent gcc = scssc as ICssGroupSettingsClientComponent;
                            foreach (string element in gcc.OtherElements)
                            {
                                string elementName = element;
                                string elementValue = gcc.GetElementValue(elementName);

                                string newValue = replaceColorVariables(elementValue, variables); // Replace the colors here too
                                BaseElement elm = CurrentCssParser.SetElementData(scssc.StyleName, elementName, newValue);
                                if (elementValue != newValue && variables != null)
                                    elm.SourceValue = elementValue;
                                else
                                    elm.SourceValue = string.Empty;
                            }
                        }

                        // Both branches run showNodeIsSaved on the selected node under the same
                        // condition, so the refresh does not depend on whether the selected node
                        // is the changed element.
                        if (tvLevels.SelectedNode != null)
                        {

                            CssXmlElement cssElement = tvLevels.SelectedNode.Tag as CssXmlElement;
                            if (cssElement == changedElement)
                            {
                                if (CanEditActualSchema())
                                    showNodeIsSaved(tvLevels.SelectedNode);
                            }
                            else
                            {
                                if (CanEditActualSchema())
                                {
                                    showNodeIsSaved(tvLevels.SelectedNode);
                                }
                            }

                        }
                        // Every non-empty name in the element's NamesChain is another style that
                        // receives the same property and, for group editors, the same extra
                        // properties. These copies are written as the editor holds them, without
                        // variable replacement.
                        if (changedElement.NamesChain.Count > 0)
                        {
                            foreach (string name in changedElement.NamesChain)
                            {
                                if (!string.IsNullOrEmpty(name))
                                {
                                    CurrentCssParser.SetElementData(name, scssc.ElementName, scssc.Value);
                                    if (scssc is ICssGroupSettingsClientComponent)
                                    {
                                        ICssGroupSettingsClientComponent gcc = scssc as ICssGroupSettingsClientComponent;
                                        foreach (string element in gcc.OtherElements)
                                        {
                                            string elementName = element;
                                            string elementValue = gcc.GetElementValue(elementName);
                                            CurrentCssParser.SetElementData(name, elementName, elementValue);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The save button is enabled whenever the editable path runs, even if no
                    // branch above wrote anything.
                    btnSave.Enabled = true;
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                // The schema is cloned and the change is not stored. The active editor, or else
                // sender's element, is reset to its default so the editor does not show an unsaved
                // value.
                DoCloneActualSchema();
                if (activeCssInstance != null)
                    activeCssInstance.Instance.Value = activeCssInstance.Instance.DefaultValue;
                else if (sender != null)
                {
                    ICssSettingsClientComponent scc = sender;
                    if (scc.CssXmlElement != null)
                        scc.Value = scc.CssXmlElement.DefaultValue;
                }
            }
        }
        #endregion

        #region getNodeSaveState
        /// <summary>
        /// Gives a tree node's state. An element the cached parser knows returns the parser's
        /// state. A level that is not a group is judged by its current color: red is New, blue is
        /// Modified, anything else is Unchanged. A group returns the largest state among its
        /// grouped children that the parser knows. Nodes with no CssXmlElement tag return
        /// Unchanged.
        /// </summary>
        private ElementStateEnum getNodeSaveState(TreeNode node)
        {
            CssXmlElement element = node.Tag as CssXmlElement;
            if (element != null)
            {
                BaseElement bElement = CachedCssParser.GetElement(element.StyleName, element.ElementName);
                if (bElement != null)
                {
                    return bElement.ElementState;
                }
                else if (!element.IsGroupSetting && element.IsLevel)
                {
                    if (node.ForeColor == Color.Red)
                    {
                        return ElementStateEnum.New;
                    }
                    else if (node.ForeColor == Color.Blue)
                        return ElementStateEnum.Modified;
                }
                else if (element.IsGroupSetting)
                {
                    ElementStateEnum result = ElementStateEnum.Unchanged;
                    foreach (CssXmlElement child in element.GroupedElements)
                    {
                        BaseElement bChild = CachedCssParser.GetElement(child.StyleName, child.ElementName);
                        if (bChild != null)
                        {
                            // Keeps the largest ElementStateEnum value found, compared by the
                            // enum's underlying order.
                            if (bChild.ElementState > result) result = bChild.ElementState;
                        }
                    }
                    return result;
                }
            }
            return ElementStateEnum.Unchanged;
        }
        #endregion
        #region showNodeIsSaved
        /// <summary>
        /// Repaints a node from the cached parser. Levels are never looked up in the parser. A leaf
        /// the parser knows shows the parser's state, and a group shows the state from
        /// getGroupElementState. An unknown leaf shows Unchanged, and a level recurses into its
        /// children, each of which pushes its state up through showNodeState.
        /// </summary>
        private void showNodeIsSaved(TreeNode node)
        {
            if (node == null) return;
            CssXmlElement cssElement = node.Tag as CssXmlElement;
            if (cssElement != null)
            {
                BaseElement bElement = null;
                if (!cssElement.IsLevel)
                {
                    bElement = CachedCssParser.GetElement(cssElement.StyleName, cssElement.ElementName);
                }
                if (bElement != null)
                {
                    showNodeState(node, bElement.ElementState);
                }
                else
                {
                    if (cssElement.IsGroupSetting)
                    {
                        ElementStateEnum resultColor = getGroupElementState(cssElement);
                        showNodeState(node, resultColor);
                    }
                    else if (!cssElement.IsLevel)
                    {
                        showNodeState(node, ElementStateEnum.Unchanged);
                    }
                    else
                    {
                        foreach (TreeNode child in node.Nodes)
                        {
                            showNodeIsSaved(child);
                        }
                    }
                }
            }
        }
        #endregion
        #region getGroupElementState
        /// <summary>
        /// Folds the states of the grouped children: the first New child returns New at once, any
        /// Modified child makes the result Modified, and otherwise it stays Unchanged. For children
        /// Unchanged, Modified, New the result is New; for Unchanged, Modified it is Modified. A
        /// null GroupedElements list or children the parser does not know give Unchanged.
        /// </summary>
        private ElementStateEnum getGroupElementState(CssXmlElement cssXmlElement)
        {
            ElementStateEnum resultElState = ElementStateEnum.Unchanged;
            if (cssXmlElement.GroupedElements != null)
            {
                foreach (CssXmlElement subChild in cssXmlElement.GroupedElements)
                {
                    BaseElement bChild = CachedCssParser.GetElement(subChild.StyleName, subChild.ElementName);
                    if (bChild != null)
                    {
                        if (bChild.ElementState == ElementStateEnum.Modified) resultElState = ElementStateEnum.Modified;
                        else if (bChild.ElementState == ElementStateEnum.New) return ElementStateEnum.New;
                    }
                }
            }
            return resultElState;
        }
        #endregion
        #region showNodeState
        /// <summary>
        /// Colors a node and walks up the tree. Unless the given state is already New, the node's
        /// direct children are checked. A child the parser reports as New, or a red level child,
        /// makes the node New; otherwise a Modified or blue child makes it Modified. The resulting
        /// state is passed to the parent, which checks its own children again. A New leaf therefore
        /// turns every ancestor red, while an Unchanged state can still become blue higher up
        /// because of sibling nodes.
        /// </summary>
        private void showNodeState(TreeNode node, ElementStateEnum state)
        {
            ElementStateEnum curState = state;
            if (curState != ElementStateEnum.New)
            {
                bool hasNew = false;
                bool hasModified = false;

                EnhCSSParser cp = CachedCssParser; // Optimalizácia: 1x - vytvorí premennú
                foreach (TreeNode child in node.Nodes)
                {
                    CssXmlElement childElm = child.Tag as CssXmlElement;
                    if (childElm != null)
                    {
                        BaseElement bChild = null;
                        // Levels are not looked up in the parser; their state is taken from the
                        // color they already have.
                        if (!childElm.IsLevel)
                        {
                            bChild = cp.GetElement(childElm.StyleName, childElm.ElementName);
                        }
                        if (bChild != null)
                        {
                            if (bChild.ElementState == ElementStateEnum.Modified)
                                hasModified = true;
                            else if (bChild.ElementState == ElementStateEnum.New)
                            {
                                hasNew = true;
                                break;
                            }
                        }
                        else
                        {
                            if (childElm.IsLevel)
                            {
                                if (child.ForeColor == Color.Red)
                                {
                                    hasNew = true;
                                }
                                else if (child.ForeColor == Color.Blue)
                                    hasModified = true;
                            }
                        }

                    }
                }
                if (hasNew)
                    curState = ElementStateEnum.New;
                else
                    if (hasModified && curState != ElementStateEnum.Modified)
                    curState = ElementStateEnum.Modified;
            }

            // Unchanged nodes get the tree's own fore color, which removes a red or blue mark left
            // by an earlier pass.
            Color newColor = tvLevels.ForeColor;
            if (curState == ElementStateEnum.New)
                newColor = Color.Red;
            else if (curState == ElementStateEnum.Modified)
                newColor = Color.Blue;
            node.ForeColor = newColor;
            if (node.Parent != null) showNodeState(node.Parent, curState);
        }
        #endregion
        #region ShowPreview
        /// <summary>
        /// Shows the given HTML in the preview browser directly through DocumentText.
        /// </summary>
        public void ShowPreview(string html)
        {
            wbPreviewBrowser.DocumentText = html;
        }

        /// <summary>
        /// Builds the preview for an element from the preview code of the element returned by
        /// GetParentWithPreviewCode. It returns false when there is no such element or its code is
        /// empty. On success the page is saved as preview.html in the designer temp folder and
        /// shown in the browser.
        /// </summary>
        public bool ShowPreview(CssXmlElement cssXmlElement)
        {
            string tmpDir = InstanceInfo.Infrastructure.DesignerPaths.Temp;
            CssXmlElement cssForPreview = cssXmlElement.GetParentWithPreviewCode();
            if (cssForPreview != null)
            {
                string previewCode = cssForPreview.GetPreviewCode();
                if (!string.IsNullOrEmpty(previewCode))
                {
                    string styles = getBasicCssStyles(true);
                    string uriCssImport = "file:///" + tmpDir.Replace("\\", "/");

                    // The CSS text put into the page comes from this GetInnerText call; it
                    // replaces the value assigned two lines earlier.
                    styles = CurrentCssParser.GetInnerText(false, true, uriCssImport, true,false);
                    // Images are written to the temp folder only when the CSS references any
                    // url(...), so style sheets without images skip that work.
                    if (styles.Contains("url("))
                    {
                        PreparePreviewPictures();
                    }
                    string allStyles = styles;
                    CssXmlElement commonStyleCssElm = cssXmlElement.GetParentWithPreviewCommonStyle();
                    // The common styles of the element from GetParentWithPreviewCommonStyle go
                    // first, followed by a newline, so the element's own rules come after them.
                    if (commonStyleCssElm != null)
                        allStyles = commonStyleCssElm.PreviewCommonStyles + "\n" + allStyles;
                    // string.Replace swaps every "[styles]" placeholder in the preview code for
                    // the CSS text.
                    previewCode = previewCode.Replace("[styles]", allStyles);
                    string file = Path.Combine(InstanceInfo.Infrastructure.DesignerPaths.Temp, "preview.html");
                    SaveTextFile(file, previewCode);

                    ShowPreview(previewCode);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the preview state: the prepared flag and the cached image identifiers are reset,
        /// so the next PreparePreviewPictures writes the images again and reloads the identifiers.
        /// Then every file in the top level of the temp folder is deleted, preview.html included.
        /// Errors on single files and on the folder listing are ignored.
        /// </summary>
        private void RemovePreviewPictures()
        {
            _previewPrepared = false;
            _allImageIdentifiers = null;
            try
            {
                string tmpDir = InstanceInfo.Infrastructure.DesignerPaths.Temp;
                string[] files = Directory.GetFiles(tmpDir, "*.*", SearchOption.TopDirectoryOnly);
                foreach (string file in files)
                {
                    if (File.Exists(file))
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch (Exception) { }
                    }
                }
            }
            catch (Exception) { }
        }

        private void PreparePreviewPictures()
        {
            // The flag is set before the loop, so the images are written only once until
            // RemovePreviewPictures resets it.
            if (_previewPrepared) return;
            _previewPrepared = true;
            // Variables are evaluated so that gradient colors given as references become real
            // color values in the SVG.
            Dictionary<string, CssVariable> variables = getPredefinedColorsAsCssVariables(_colorVariables, true);

            string tmpDir = InstanceInfo.Infrastructure.DesignerPaths.Temp;
            foreach (BaseStyle bsTmp in CurrentCssParser.Styles)
            {
                // Only plain style rules are searched, and within them only "background" and
                // "background-image" values that contain url(.
                if (bsTmp.ElementType == StyleType.Style)
                {
                    foreach (BaseElement elm in bsTmp.Elements)
                    {
                        if ((elm.Name == "background" || elm.Name == "background-image") && elm.RawValue.Contains("url("))
                        {
                            BackgroundElement be = new BackgroundElement();
                            be.RawValue = elm.RawValue;
                            string imageUrl = be.ImageUrl;
                            if (!string.IsNullOrEmpty(imageUrl) && imageUrl.Contains("svggradient."))
                            {
                                // Turns the query into '&'-separated pieces after the path.
                                // "img/svggradient.aspx?start=red&end=blue" becomes
                                // "img/svggradient.svg&start=red&end=blue", which splits into the
                                // path piece "img/svggradient.svg", then "start=red" and
                                // "end=blue". The loop below starts at index 1, so the path piece
                                // is skipped.
                                imageUrl = imageUrl.Replace(".aspx?", ".svg&");
                                SvgGradient sg = new SvgGradient();                                
                                // A URL with no query that ends in ".svg" loses that suffix here;
                                // the file name below adds ".svg" back.
                                if (imageUrl.EndsWith(".svg")) imageUrl = imageUrl.Substring(0, imageUrl.Length - 4);
                                string[] parameters = imageUrl.Split('&');
                                string colors = string.Empty;
                                string endOffset = string.Empty;
                                string startOffset = string.Empty;
                                string end = string.Empty;
                                string start = string.Empty;
                                string orientation = string.Empty;
                                for (int i = 1; i < parameters.Length; i++)
                                {
                                    string parameter = parameters[i];
                                    string[] pair = parameter.Split('=');
                                    // Only well-formed name=value pairs are used; names are
                                    // matched ignoring case and unknown names are ignored. Values
                                    // are URL-decoded, and color values have variables replaced so
                                    // the SVG gets real colors.
                                    if (pair.Length == 2)
                                    {
                                        string name = pair[0];
                                        string value = Uri.UnescapeDataString(pair[1]);
                                        switch (name.ToLower())
                                        {
                                            case "orientation":
                                                orientation = value;
                                                break;
                                            case "start":
                                                start = replaceColorVariables(value, variables);
                                                break;
                                            case "end":
                                                end = replaceColorVariables(value, variables);
                                                break;
                                            case "startpos":
                                                startOffset = value;
                                                break;
                                            case "endpos":
                                                endOffset = value;
                                                break;
                                            case "colstops":
                                                colors = replaceColorVariables(value, variables);
                                                break;
                                        }
                                    }
                                }
                                sg.StartingColor = start;
                                sg.EndingColor = end;
                                sg.Orientation = orientation;
                                sg.StartingOffset = startOffset;
                                sg.EndingOffset = endOffset;
                                if (!string.IsNullOrEmpty(colors))
                                {
                                    // Color stops are split on commas only after variables have
                                    // been replaced.
                                    sg.ColorStops = colors.Split(new char[] { ',' });
                                }
                                // The SVG is written under the URL's decoded file name plus ".svg",
                                // the name a request for the URL finds, overwriting any earlier file.
                                string fileName = Uri.UnescapeDataString(Path.GetFileName(imageUrl)) + ".svg";
                                string tmpFile = Path.Combine(tmpDir, fileName);
                                SaveTextFile(tmpFile, sg.GetSVGValue());

                            }
                            else
                            {
                                // The image identifier is read from the same style's
                                // "<property>-ident" entry, for example "background-ident". A
                                // "background" value with no identifier falls back to
                                // "background-image-ident".
                                string imageIdent = CurrentCssParser.GetElementData(bsTmp.Name, elm.Name + "-ident");
                                if (string.IsNullOrEmpty(imageIdent) && elm.Name != "background-image")
                                    imageIdent = CurrentCssParser.GetElementData(bsTmp.Name, "background-image-ident");
                                string fileName = imageUrl;
                                // Inline data: URIs and missing URLs are skipped. Other URLs are
                                // cut down to their last path segment, and an image already in the
                                // temp folder is not fetched again.
                                if (fileName != null && !fileName.StartsWith("data:"))
                                {
                                    if (fileName.Contains("/")) fileName = Path.GetFileName(fileName.Replace('/', '\\'));
                                    string tmpFile = Path.Combine(tmpDir, fileName);
                                    if (!File.Exists(tmpFile))
                                        saveSqlImage(imageIdent, imageUrl, tmpFile);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps each palette color's UID to a CssVariable. With evaluate set, the value is
        /// ColorCssValue's RawValue parsed from dnc.Value; otherwise dnc.CssValue is used
        /// unchanged. A null list gives an empty table, and a repeated UID makes Dictionary.Add
        /// throw ArgumentException.
        /// </summary>
        private Dictionary<string, CssVariable> getPredefinedColorsAsCssVariables(List<DerivedNamedColor> colors, bool evaluate)
        {
            Dictionary<string, CssVariable> result = new Dictionary<string, CssVariable>();
            if (colors == null) return result;
            foreach (DerivedNamedColor dnc in colors)
            {
                CssVariable cssVar = new CssVariable();
                cssVar.Name = dnc.UID;
                if (evaluate)
                {
                    ColorCssValue val = new ColorCssValue(dnc.Value);
                    cssVar.RawValue = val.RawValue;
                }
                else
                    cssVar.RawValue = dnc.CssValue;
                result.Add(cssVar.Name, cssVar);
            }

            return result;
        }

        private string replaceColorVariables(string value, Dictionary<string, CssVariable> variables)
        {
            // The input comes back unchanged when there are no variables, the value is empty, or
            // it contains no '@'. Only values with '@' are passed to BaseElement.ReplaceVariables.
            if (variables == null || variables.Count == 0 || string.IsNullOrEmpty(value) || value.IndexOf('@') == -1)
                return value;
            return BaseElement.ReplaceVariables(value, variables);

        }

        /// <summary>
        /// Array form: null stays null, an empty array gives a new empty array, and otherwise each
        /// entry of a copy is replaced, so the caller's array is left as it was.
        /// </summary>
        private string[] replaceColorVariables(string[] values, Dictionary<string, CssVariable> variables)
        {
            if (values == null) return null;
            if (values.Length == 0)
                return new string[0];
            string[] newValues = new string[values.Length];
            Array.Copy(values, newValues, values.Length);
            for (int i = 0; i < newValues.Length; i++)
            {
                newValues[i] = replaceColorVariables(newValues[i], variables);
            }
            return newValues;
        }

        /// <summary>
        /// Writes a stored image to targetFile. With an identifier, the first ImageIdentifier of
        /// that name that has a selected image is loaded by its UniqueID. Without one, the first
        /// entry whose selected image path equals the URL's last segment is loaded by its Guid. A
        /// non-matching identifier does not fall back to the path match, and nothing is written
        /// when no entry matches.
        /// </summary>
        private void saveSqlImage(string imageIdent, string fileName, string targetFile)
        {
            Quaretix.InShop.Designer.SQLFS.SQLFile image = null;
            string oldFileName = fileName;
            if (oldFileName.Contains("/")) oldFileName = Path.GetFileName(oldFileName.Replace('/', '\\'));

            // The identifier list is loaded once and reused until RemovePreviewPictures sets it
            // back to null.
            if (_allImageIdentifiers == null) _allImageIdentifiers = layoutModule.GetAllImageIdentifiers();
            foreach (ImageIdentifier ii in _allImageIdentifiers)
            {
                if (ii.SelectedImage != null)
                {
                    if (!string.IsNullOrEmpty(imageIdent))
                    {
                        if (ii.Name == imageIdent)
                        {
                            image = GetSqlFileByImageID(ii.SelectedImage.UniqueID);
                            break;
                        }
                    }
                    else
                    {
                        if (oldFileName == ii.SelectedImage.Path)
                        {
                            image = GetSqlFileByImageID(ii.SelectedImage.Guid);
                            break;
                        }
                    }

                }
            }
            if (image != null)
            {
                // FileMode.CreateNew throws IOException if the file already exists;
                // PreparePreviewPictures calls this only after File.Exists returned false.
                using (FileStream fs = new FileStream(targetFile, FileMode.CreateNew))
                {
                    image.WriteDataToStream(fs);
                }
            }
        }

        /// <summary>
        /// Returns the "*" and "body" rules, in that order, together with the parser's import rules
        /// as CSS text, or an empty string when neither rule exists.
        /// </summary>
        private string getBasicCssStyles(bool evaluate)
        {
            List<BaseStyle> importStyles = new List<BaseStyle>();
            BaseStyle commonStyle = CurrentCssParser.GetStyle("*");
            if (commonStyle != null) importStyles.Add(commonStyle);
            BaseStyle bodyStyle = CurrentCssParser.GetStyle("body");
            if (bodyStyle != null) importStyles.Add(bodyStyle);
            if (importStyles.Count > 0)
            {
                return CurrentCssParser.GetInnerText(CurrentCssParser.getImportRules(), importStyles, evaluate);
            }
            return string.Empty;
        }

        #endregion
    }
}
