/*
 * Loads, saves and clones the CSS data behind the layout designer. Each layout's CSS lives in a
 * SQL-backed file store under the hash code of a path built from the selected schema's Directory
 * and that layout's entry in PossibleSchemata. The single cssSQLFileSystem instance is cleared and
 * reloaded for every lookup, so each load or save overwrites what the previous call left in its
 * Files list. Loading hands the saved CSS and the layout's original CSS to ParseCSSFile; saving
 * writes a parser's DifCss back as UTF-8. Selector helpers, Common.xml color variables and schema
 * or skin cloning after a name prompt fill out the rest.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.LayoutModule;
using Quaretix.Utils;
using Quaretix.InShop.Modules;
using Quaretix.InShop.Designer.Modules.CssSettingsClientComponents;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.DesignerUtilities;
using Quaretix.InShop.Designer.SQLFS;



namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    public partial class ModuleControl : UserControl, ICssSettingsParentWindow
    {
  
        /// <summary>
        /// Collects the CSS text relevant to an element and its surroundings. It gathers selectors
        /// from the element's subtree, adds every ancestor prefix of each selector, asks the
        /// current parser for the matching styles, and renders them together with the parser's
        /// import rules.
        /// </summary>
        private string getAllCssStylesWithParentsAndSiblings(CssXmlElement cssXmlElement)
        {
            // Starting from the parent, when there is one, pulls in the selectors of the element's
            // siblings as well as its own.
            List<string> selectors = getAllSelectors(cssXmlElement.Parent == null ? cssXmlElement : cssXmlElement.Parent);
            List<string> selectorsWithParents = getAllParentSelectors(selectors, true);
            List<BaseStyle> styles = CurrentCssParser.GetStyles(selectorsWithParents);
            return CurrentCssParser.GetInnerText(CurrentCssParser.getImportRules(), styles, false);
        }



        private List<string> getAllSelectors(CssXmlElement cssXmlElement)
        {
            List<string> result = new List<string>();
            addAllSelectorsToList(cssXmlElement, result);
            return result;
        }

        /// <summary>
        /// Depth-first walk: the element's own StyleName, then each child recursively, then only
        /// the StyleName of each grouped element, without recursing into it. Comma lists are split
        /// and trimmed, so "h1, .title a" adds "h1" and ".title a". Duplicates are kept here;
        /// getAllParentSelectors removes them later.
        /// </summary>
        private static void addAllSelectorsToList(CssXmlElement cssXmlElement, List<string> list)
        {
            if (!string.IsNullOrEmpty(cssXmlElement.StyleName))
            {
                string[] styles = cssXmlElement.StyleName.Split(',');
                for (int i = 0; i < styles.Length; i++) styles[i] = styles[i].Trim();
                list.AddRange(styles);
            }

            if (cssXmlElement.Children != null)
            {
                foreach (CssXmlElement child in cssXmlElement.Children)
                    addAllSelectorsToList(child, list);
            }

            if (cssXmlElement.GroupedElements != null)
            {
                foreach (CssXmlElement groupedElement in cssXmlElement.GroupedElements)
                {
                    if (!string.IsNullOrEmpty(groupedElement.StyleName))
                    {
                        string[] styles = groupedElement.StyleName.Split(',');
                        for (int i = 0; i < styles.Length; i++) styles[i] = styles[i].Trim();
                        list.AddRange(styles);
                    }
                }
            }
        }

        /// <summary>
        /// Expands each selector into its space-separated ancestor prefixes and removes duplicates
        /// with an ordinal, case-sensitive dictionary. Example with includeSelf true and "#main
        /// .box p": the loop adds "#main .box p", then "#main .box" (i=0), then "#main" (i=1); i=2
        /// yields an empty prefix, which is skipped. The reversal gives "#main", "#main .box",
        /// "#main .box p", so ancestors come before descendants.
        /// </summary>
        private List<string> getAllParentSelectors(List<string> selectors,  bool includeSelf)
        {
            Dictionary<string, bool> searchIndex = new Dictionary<string, bool>();
            List<string> result = new List<string>();
            foreach (string selector in selectors)
            {
                // With includeSelf false the full selector is never added, only its shorter
                // prefixes; a one-word selector then contributes nothing.
                if (includeSelf)
                {
                    if (!searchIndex.ContainsKey(selector))
                    {
                        searchIndex.Add(selector, true);
                        result.Add(selector);
                    }
                }
                string[] parents = selector.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < parents.Length; i++)
                {
                    string parent = string.Empty;
                    // Joins the first Length-i-1 tokens, so each pass of the outer loop drops one
                    // more trailing token.
                    for (int j = 0; j < parents.Length - i - 1; j++)
                    {
                        if (!string.IsNullOrEmpty(parent))
                            parent += " ";
                        parent += parents[j];
                    }
                    if (!string.IsNullOrEmpty(parent) && !searchIndex.ContainsKey(parent))
                    {
                        searchIndex.Add(parent, true);
                        result.Add(parent);
                    }
                }
            }
            // Entries were added from longest to shortest, so reversing the list puts shorter,
            // ancestor selectors first.
            result.Reverse();
            return result;
            
        }



        /// <summary>
        /// Finds the first element-type token in a selector that names a text tag. Example:
        /// "div.content &gt; H2.title:hover" is lowercased and split on space, '&gt;' and '+' into
        /// "div.content", "" and "h2.title:hover". "div" does not match; "h2" is returned. Tokens
        /// starting with '.' or '#' are skipped. Any tag name beginning with "h" is accepted, and
        /// an empty string is returned when nothing matches.
        /// </summary>
        private string getTextTag(string styleName)
        {
            string styleNameLow = styleName.ToLower();

            string[] textTags = styleNameLow.Split(' ', '>', '+');

            foreach (string textTag in textTags)
            {
                if (textTag.Length > 0)
                {

                    if ((textTag[0] != '.') && (textTag[0] != '#'))
                    {
                        // Cuts off class and pseudo-class suffixes, so "p.intro:first-line"
                        // becomes "p".
                        string[] tags = textTag.Split('.', ':');
                        string tag = tags[0];
                        if (tag == "p" || tag.StartsWith("h")) return tag;
                    }
                }
            }
            return string.Empty;
        }


        /// <summary>
        /// Loads the skin image files into sqlFileSystem at most once per control.
        /// </summary>
        private void LoadImagesFromDatabase()
        {
            if (imagesLoaded) return; //aby se netahaly porad dokola

            Cursor.Current = Cursors.WaitCursor;
            try
            {

                sqlFileSystem.LoadFilesFromLevel(SQLLevels.SkinImages, 0);
                // The flag is set only after a successful load, so if the load throws, the next
                // call tries again.
                imagesLoaded = true;
            }
            finally
            {
                // The finally block restores the cursor even when the load throws.
                Cursor.Current = Cursors.Default;
            }            
        }

        /// <summary>
        /// Linear search for the selected layout in the selected schema's LayoutIdentifiers. It
        /// returns -1 when no layout is selected or the layout is absent. The index is then used to
        /// pick from PossibleSchemata, so callers treat the two lists as parallel.
        /// </summary>
        private int GetActiveLayoutIndex()
        {
            Schema actualSchema = (Schema)cbSchemata.SelectedItem;
            int result = -1;
            int i;

            if (SelectedLayout.HasValue)
            {
                for (i = 0; i <= actualSchema.LayoutIdentifiers.Count - 1; i++)
                {
                    if (actualSchema.LayoutIdentifiers[i] == SelectedLayout.Value)
                    {
                        result = i;
                        break;
                    }
                }
            }
            return result;
           
        }

        /// <summary>
        /// Same search as GetActiveLayoutIndex, but for any given layout and without a selection
        /// check.
        /// </summary>
        private int GetLayoutIndex(Layout forLayout) 
        {
            Schema actualSchema = (Schema)cbSchemata.SelectedItem;
            int result = -1;
            int i;
            for (i = 0; i <= actualSchema.LayoutIdentifiers.Count - 1; i++)
            {
                if (actualSchema.LayoutIdentifiers[i] == forLayout)
                {
                    result = i;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the stored path of the active layout's CSS. Example: Directory "Blue", index 1
        /// and PossibleSchemata[1] "wide.css" give "Blue/wide.css". An empty string comes back when
        /// there is no active index or it falls outside PossibleSchemata.
        /// </summary>
        private string GetActiveLayoutCssFileName()
        {
            int i = 0;
            i = GetActiveLayoutIndex();
            Schema actualSchema = (Schema)cbSchemata.SelectedItem;

            if (i >= 0 && i < actualSchema.PossibleSchemata.Count)
                return actualSchema.Directory + "/" + actualSchema.PossibleSchemata[i];
            else
                return string.Empty;

        }

        /// <summary>
        /// Builds the same Directory/PossibleSchemata path for a given layout; its hash code is the
        /// file key in cssSQLFileSystem and its text is the key in cssParsers.
        /// </summary>
        private string getLayoutCssFileName(Layout forLayout)
        {
            int i = 0;
            i = GetLayoutIndex(forLayout);
            Schema actualSchema = (Schema)cbSchemata.SelectedItem;

            if (i < actualSchema.PossibleSchemata.Count)
                return actualSchema.Directory + "/" + actualSchema.PossibleSchemata[i];
            else
                return string.Empty;
        }


        /// <summary>
        /// Returns the schema's original CSS path for the selected layout unless the schema marks
        /// that layout's CSS as inserted. An empty result tells the loaders to skip reading an
        /// original file.
        /// </summary>
        private string GetActiveLayoutoOriginalCssFileName()
        {
            if (SelectedLayout.HasValue)
            {
                Layout l = SelectedLayout.Value;
                Schema actualSchema = (Schema)cbSchemata.SelectedItem;
                if (!actualSchema.IsInsertedLayoutCss(l))
                    return actualSchema.GetOriginalCssFile(l);
                else
                    return string.Empty;
            }
            else
                return string.Empty;
        }


        /// <summary>
        /// Per-layout form of GetActiveLayoutoOriginalCssFileName, with no selection check.
        /// </summary>
        private string GetLayoutoOriginalCssFileName(Layout forLayout)
        {

            Schema actualSchema = (Schema)cbSchemata.SelectedItem;
            if (!actualSchema.IsInsertedLayoutCss(forLayout))
                return actualSchema.GetOriginalCssFile(forLayout);
            else
                return string.Empty;
        }


        /// <summary>
        /// Builds the same Directory/PossibleSchemata path as GetActiveLayoutCssFileName for the
        /// active layout index.
        /// </summary>
        private string GetDefaultLayoutCssFileName()
        {
            int i = 0;
            i = GetActiveLayoutIndex();
            Schema actualSchema = (Schema)cbSchemata.SelectedItem;

            if (i < actualSchema.PossibleSchemata.Count)
                return actualSchema.Directory + "/" + actualSchema.PossibleSchemata[i];
            else
                return string.Empty;

        }

        /// <summary>
        /// Overload that builds the path from a given layout's index instead of the active one.
        /// </summary>
        private string GetDefaultLayoutCssFileName(Layout forLayout)
        {
            int i = 0;
            i = GetLayoutIndex(forLayout);
            Schema actualSchema = (Schema)cbSchemata.SelectedItem;

            if (i < actualSchema.PossibleSchemata.Count)
                return actualSchema.Directory + "/" + actualSchema.PossibleSchemata[i];
            else
                return string.Empty;
        }

        /// <summary>
        /// Reads the schema's Common.xml from the CSS level, keyed by the hash of
        /// "&lt;Directory&gt;/Common.xml". It returns an empty string when no such file exists, and
        /// otherwise decodes the first file as UTF-8.
        /// </summary>
        private string loadSelectedSchemaCommonXmlFile()
        {
            Schema actualSchema = (Schema)cbSchemata.SelectedItem;
            string filename = actualSchema.Directory + "/" + "Common.xml";
            int hash = filename.GetHashCode();
            // Clearing the shared file system discards whatever a previous CSS load or save left
            // in Files.
            cssSQLFileSystem.Clear();
            cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.CascadingStyleSheets, hash);
            if (cssSQLFileSystem.Files.Count == 0)
                return string.Empty;
            SQLFile cssSQLFile = cssSQLFileSystem.Files[0];
            return UTF8Encoding.UTF8.GetString(cssSQLFile.Data, 0, cssSQLFile.Data.Length);

        }


        /// <summary>
        /// Parses the colorvariable nodes under /data/variables of Common.xml. It returns null when
        /// the file is missing or empty, as opposed to an empty list when the file exists but
        /// declares no variables.
        /// </summary>
        private List<DerivedNamedColor> loadSchemaColorVariables()
        {
            string common = loadSelectedSchemaCommonXmlFile();

            if (string.IsNullOrEmpty(common))
                return null;

            XmlDocument xmlDoc = new XmlDocument();
            // A null XmlResolver keeps LoadXml from resolving external entities or DTDs.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(common);
            List<DerivedNamedColor> result = new List<DerivedNamedColor>();

            XmlNodeList variables = xmlDoc.SelectNodes("/data/variables/colorvariable");
            foreach (XmlNode node in variables)
            {
                // LoadFromXml receives the list built so far, which holds the variables that
                // appear earlier in the document; null results are skipped.
                DerivedNamedColor color = DerivedNamedColor.LoadFromXml(node, result);
                if (color != null)
                {
                    result.Add(color);
                }
            }
            return result;
        }
    

        /// <summary>
        /// Loads the selected layout's CSS into the current parser. It reads the saved file by path
        /// hash and the layout's original file, if one exists, and passes both to ParseCSSFile. It
        /// returns without a change when no layout is selected.
        /// </summary>
        private void LoadLayoutCssFromDatabase()
        {
            if (!SelectedLayout.HasValue)
                return;

            RemovePreviewPictures();
            string filename = GetActiveLayoutCssFileName();
            int hash = filename.GetHashCode();
            cssSQLFileSystem.InternalDeleteFiles();
            string originalCssPath = string.Empty;
            string originalCssSaved = string.Empty;
            cssSQLFileSystem.Clear();
            cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.CascadingStyleSheets, hash);
            if (cssSQLFileSystem.Files.Count == 0)
            {
                // With no saved file, an empty XML document wrapped in a CSS comment stands in as
                // the saved text, so parsing starts from no saved edits.
                string cssInnerText = "/*<?xml version=\"1.0\" encoding=\"UTF-8\"?><css></css>*/";

                originalCssPath = GetActiveLayoutoOriginalCssFileName();
                originalCssSaved = string.Empty;
                if (originalCssPath != string.Empty)
                {
                    // Files is cleared before loading the original, so Files[0] below is the
                    // original file and not a leftover entry.
                    cssSQLFileSystem.Files.Clear();
                    cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.CascadingStyleSheets, originalCssPath.GetHashCode());
                    if (cssSQLFileSystem.Files.Count != 0)
                        originalCssSaved = UTF8Encoding.UTF8.GetString(cssSQLFileSystem.Files[0].Data, 0, cssSQLFileSystem.Files[0].Data.Length);

                }
                // The original text comes first and the saved text second in both branches.
                ParseCSSFile(originalCssSaved, cssInnerText);

                // Shown after parsing; the message includes the path and its hash so the missing
                // record can be identified.
                MessageBox.Show("CSS soubor neni v databazi: " + filename  + "\nID:" + hash.ToString());

            }
            else
            {
                SQLFile cssSQLFile = cssSQLFileSystem.Files[0];
                string cssInnerText = UTF8Encoding.UTF8.GetString(cssSQLFile.Data, 0, cssSQLFile.Data.Length);

                originalCssPath = GetActiveLayoutoOriginalCssFileName();
                originalCssSaved = string.Empty;
                if (originalCssPath != string.Empty)
                {
                     cssSQLFileSystem.Files.Clear();
                    cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.CascadingStyleSheets, originalCssPath.GetHashCode());
                    if (cssSQLFileSystem.Files.Count != 0)
                        originalCssSaved = UTF8Encoding.UTF8.GetString(cssSQLFileSystem.Files[0].Data, 0, cssSQLFileSystem.Files[0].Data.Length);

                }
                ParseCSSFile(originalCssSaved, cssInnerText);
            }

        }



        /// <summary>
        /// Per-layout variant: it parses into that layout's own parser from getCssParser instead of
        /// CurrentCssParser, and it neither checks the selection nor removes preview pictures.
        /// </summary>
        private void LoadLayoutCssFromDatabase(Layout forLayout)
        {
            string filename = getLayoutCssFileName(forLayout);
            EnhCSSParser actualCssParser = getCssParser(forLayout);
            int hash = filename.GetHashCode();
            cssSQLFileSystem.InternalDeleteFiles();
            string originalCssPath = string.Empty;
            string originalCssSaved = string.Empty;
            cssSQLFileSystem.Clear();
            cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.CascadingStyleSheets, hash);
            if (cssSQLFileSystem.Files.Count == 0)
            {
                string cssInnerText = "/*<?xml version=\"1.0\" encoding=\"UTF-8\"?><css></css>*/";

                originalCssPath = GetLayoutoOriginalCssFileName(forLayout);

                originalCssSaved = string.Empty;
                if (originalCssPath != string.Empty)
                {
                    cssSQLFileSystem.Files.Clear();
                    cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.CascadingStyleSheets, originalCssPath.GetHashCode());
                    if (cssSQLFileSystem.Files.Count != 0)
                        originalCssSaved = UTF8Encoding.UTF8.GetString(cssSQLFileSystem.Files[0].Data, 0, cssSQLFileSystem.Files[0].Data.Length);

                }
                ParseCSSFile(actualCssParser, originalCssSaved, cssInnerText);

                MessageBox.Show("CSS soubor neni v databazi: " + filename  + "\nID:" + hash.ToString());

            }
            else
            {

                SQLFile cssSQLFile = cssSQLFileSystem.Files[0];
                string cssInnerText = UTF8Encoding.UTF8.GetString(cssSQLFile.Data, 0, cssSQLFile.Data.Length);

                originalCssPath = GetLayoutoOriginalCssFileName(forLayout);

                originalCssSaved = string.Empty;
                if (originalCssPath != string.Empty)
                {
                    cssSQLFileSystem.Files.Clear();
                    cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.CascadingStyleSheets, originalCssPath.GetHashCode());
                    if (cssSQLFileSystem.Files.Count != 0)
                        originalCssSaved = UTF8Encoding.UTF8.GetString(cssSQLFileSystem.Files[0].Data, 0, cssSQLFileSystem.Files[0].Data.Length);

                }
                ParseCSSFile(actualCssParser, originalCssSaved, cssInnerText);
            }

        }

        /// <summary>
        /// Rewrites the FONTS part of the current parser's options XML from OwnFontFamilies.
        /// Unparsable or empty options text is ignored, leaving an empty document. For empty input
        /// the stored result is therefore an OPTIONS element holding only the new FONTS element.
        /// Other children of OPTIONS are kept.
        /// </summary>
        private void updateCssOptionsXml() {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(CurrentCssParser.OptionsXMLInnerText);
            }
            catch { };
            XmlNode root = doc.SelectSingleNode("/OPTIONS");
            if (root == null)
            {
                root = doc.CreateElement("OPTIONS");
                doc.AppendChild(root);
            }
            XmlNode ffNode = root.SelectSingleNode("FONTS");
            
            if (ffNode == null)
            {
                ffNode = doc.CreateElement("FONTS");
                root.AppendChild(ffNode);                
            }
            // RemoveAll clears the old font entries and the attributes of FONTS before the current
            // families are written.
            ffNode.RemoveAll();
            OwnFontFamilies.SaveToXml(ffNode);
            CurrentCssParser.OptionsXMLInnerText = root.OuterXml;
        }

        /// <summary>
        /// Saves the active layout's CSS, then the CSS of other layouts whose parsers are already
        /// loaded. Font changes are first merged into the options XML so they are part of what gets
        /// saved.
        /// </summary>
        private void SaveCss()
        {

            if (OwnFontFamilies.HasChanges)
            {
                updateCssOptionsXml();
            }

            string filename = GetActiveLayoutCssFileName();
            cssSQLFileSystem.Files.Clear();
            // The file is looked up by path hash and created under the same hash when absent;
            // Files[0] is then used in either case.
            cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.CascadingStyleSheets, filename.GetHashCode());
            int hash;
            if (cssSQLFileSystem.Files.Count == 0)
            {
                hash = filename.GetHashCode();
                cssSQLFileSystem.CreateFile(SQLLevels.CascadingStyleSheets, hash);
            }
            SQLFile cssSQLFile = cssSQLFileSystem.Files[0];
              
            cssSQLFile.OriginalExtension = ".css";
            cssSQLFile.OriginalFileName = System.IO.Path.GetFileNameWithoutExtension(filename);
            // DifCss is read before MarkAllAsSaved, so the text written is the state just before
            // the parser is marked as saved.
            string cssInnerText = CurrentCssParser.DifCss;
        
            CurrentCssParser.MarkAllAsSaved();
            OwnFontFamilies.HasChanges = false;
            
            byte[] bytes = UTF8Encoding.UTF8.GetBytes(cssInnerText);
           
            cssSQLFile.AssignDataFromArray(bytes);
            cssSQLFileSystem.ApplyChanges();

 
            // Tree nodes show save state only for editable schemas; built-in ones are skipped.
            if (CanEditActualSchema())
                updateLevelsTreeNodesState();


            Schema actualSchema = (Schema)cbSchemata.SelectedItem;

            // Other layouts that share the active file name are skipped, since that file was just
            // written. The true argument makes saveCss skip layouts whose parser has not been
            // created.
            foreach (Layout l in actualSchema.LayoutIdentifiers)
            {
                if (l != SelectedLayout.Value)
                {
                    string LCssFileName = getLayoutCssFileName(l);
                    if (LCssFileName != filename)
                        if (cssParsers.ContainsKey(LCssFileName))//pokud je clean nevytvoreny nema se ukladat
                        saveCss(l, true);
                }
            }
        }

        //vraci null pokud neni vytvoreny
        private EnhCSSParser getCssParserForLayout(Layout forLayout, bool onlyCreated)
        {
            // Looks up the cached parser in cssParsers by the layout's CSS file name. When none is
            // cached, it returns null if onlyCreated is set, and otherwise loads that layout's CSS
            // from the database first.
            EnhCSSParser result = null;

            string filename = getLayoutCssFileName(forLayout);
            if (cssParsers.ContainsKey(filename))
                result = cssParsers[filename];
            else
            {
                if (onlyCreated)
                    return result;
                LoadLayoutCssFromDatabase(forLayout);
            }
                return result;
        }



        /// <summary>
        /// Writes one layout's cached parser DifCss to its file in the same way as SaveCss,
        /// creating the file under the path hash when missing. It returns at once if onlyCreated is
        /// set and no parser exists.
        /// </summary>
        private void saveCss(Layout forLayout, bool onlyCreated)
        {
            EnhCSSParser cssParserForLayout = null;
            string filename = getLayoutCssFileName(forLayout);
            if (cssParsers.ContainsKey(filename))
                cssParserForLayout = cssParsers[filename];
            else
            {
                if (onlyCreated)
                    return;
                LoadLayoutCssFromDatabase(forLayout);
            }

            // Reloads the shared file system for this path, replacing whatever the previous save
            // left in Files.
            cssSQLFileSystem.Files.Clear();
            cssSQLFileSystem.LoadFilesFromLevel(SQLLevels.CascadingStyleSheets, filename.GetHashCode());
            int hash;
            if (cssSQLFileSystem.Files.Count == 0)
            {
                hash = filename.GetHashCode();
                cssSQLFileSystem.CreateFile(SQLLevels.CascadingStyleSheets, hash);
            }
            SQLFile cssSQLFile = cssSQLFileSystem.Files[0];

            cssSQLFile.OriginalExtension = ".css";
            cssSQLFile.OriginalFileName = System.IO.Path.GetFileNameWithoutExtension(filename);
            string cssInnerText = cssParserForLayout.DifCss;

            cssParserForLayout.MarkAllAsSaved();

            byte[] bytes = UTF8Encoding.UTF8.GetBytes(cssInnerText);

            cssSQLFile.AssignDataFromArray(bytes);
            cssSQLFileSystem.ApplyChanges();
        }

        private void updateLevelsTreeNodesState()
        {
            // BeginUpdate and EndUpdate batch the node updates into one redraw; the finally block
            // ensures EndUpdate runs even if a node update throws.
            tvLevels.BeginUpdate();
            try
            {
                foreach(TreeNode node in tvLevels.Nodes)
                    updateLevelsNodeState(node);                    
            }
            finally
            {
                tvLevels.EndUpdate();
            }

            if(activeGroupCssControl != null)
            {
                // refreshnout i aktualni control
                activeGroupCssControl.UpdateSaveState();
            }
        }

        /// <summary>
        /// Depth-first: the node's own save state is shown first, then every descendant's.
        /// </summary>
        private void updateLevelsNodeState(TreeNode node) 
        {
               showNodeIsSaved(node);
            
               foreach(TreeNode childnode in node.Nodes)
                    updateLevelsNodeState(childnode);                      
        }


        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveData();
        }



        private void SaveData()
        {
            // The wait cursor covers the whole save and is restored in finally even when saving
            // throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                saveDataInner();
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Saves in a fixed order: the schema with the selected layout and its file name, the
        /// active skin, the CSS (only for non-built-in schemas), then the selected profile. The
        /// save button is disabled afterwards.
        /// </summary>
        private void saveDataInner()
        {
            ((Schema)cbSchemata.SelectedItem).AssignForUpdate(false);
            // Comparing the nullable with null checks HasValue.
            if (SelectedLayout != null)
            {
                ((Schema)cbSchemata.SelectedItem).SelectedLayout = SelectedLayout.Value;
                // Only the file-name part is stored, e.g. "wide.css" from "Blue/wide.css".
                string filename = GetActiveLayoutCssFileName();
                ((Schema)cbSchemata.SelectedItem).FilesPath = System.IO.Path.GetFileName(filename);
            }
            ((Schema)cbSchemata.SelectedItem).Save();
            activeSkin.Save();

            if (!((Schema)cbSchemata.SelectedItem).ISObject.BuiltIn)
                SaveCss();

            ((Profile)profiles[cbProfiles.SelectedIndex]).Save();
            btnSave.Enabled = false;
           
        }



        /// <summary>
        /// Built-in schemas are read-only; this check also decides whether CSS is saved and whether
        /// tree save states are refreshed.
        /// </summary>
        public bool CanEditActualSchema()
        {
            return !((Schema)cbSchemata.SelectedItem).ISObject.BuiltIn;
        }

        private bool CanEditActualSkin()
        {
            return !((Skin)lbSkins.SelectedItem).ISObject.BuiltIn;
        }

        /// <summary>
        /// After a yes/no confirmation, asks for a skin name until it is usable. Cancelling the
        /// input dialog returns at once. The name has its diacritics removed and is normalized to
        /// an identifier. If nothing is left, an error dialog offers OK to ask again or Cancel to
        /// stop.
        /// </summary>
        private void DoCloneActualSkin()
        {
            if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2129), 
                    InstanceInfo.Infrastructure.LanguageManager.GetString(2128), MessageBoxButtons.YesNo, MessageBoxIcon.Question, InstanceInfo.Infrastructure.LanguageManager) == DialogResult.Yes)
            {
                short repeat = 0; //1 - ok , 0 - nezadal, 2 - cancel
                string newName = string.Empty;               
                do
                {
                    // The last normalized name is passed back as the default, so a retry shows
                    // what the previous entry became.
                    if (!InputQuery.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2130), InstanceInfo.Infrastructure.LanguageManager.GetString(2130),
                        " " + InstanceInfo.Infrastructure.LanguageManager.GetString(2131), InstanceInfo.Infrastructure.LanguageManager.GetString(2132), newName, InstanceInfo.Infrastructure, out newName))
                        return;

                    newName = DiacriticRemover.NormalizeToStringIdentifier(DiacriticRemover.RemoveDiacritic(newName));

                    if (newName == string.Empty)
                    {
                        if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(2130), InstanceInfo.Infrastructure.LanguageManager.GetString(2133),
                         MessageBoxButtons.OKCancel, MessageBoxIcon.Error) == DialogResult.OK)
                            repeat = 0;
                        else
                            repeat = 2;

                    }
                    else
                        repeat = 1;

                } while (repeat == 0);

                if (repeat == 2)
                    return;

                CloneActualSkin(newName);

            }
        }

        /// <summary>
        /// Cloning from here always asks for confirmation first.
        /// </summary>
        private void DoCloneActualSchema()
        {
            DoCloneActualSchema(true);
        }

        private void CheckSchemaName(string StringID)
        {

        }

        /// <summary>
        /// When force is false, the confirmation dialog is skipped. CheckDuplicalSchema can rewrite
        /// newName through ref. A true result sets repeat to 1 and clones under that name; false
        /// sets 2 and returns without cloning.
        /// </summary>
        private void DoCloneActualSchema(bool force)
        {
            if (force)
                if (StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1525), InstanceInfo.Infrastructure.LanguageManager.GetString(1524),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, InstanceInfo.Infrastructure.LanguageManager) != DialogResult.Yes)
                    return;

            short repeat = 0; //1 - ok , 0 - nezadal, 2 - cancel
            string newName = string.Empty;
            do
            {
                if (!InputQuery.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1519),
                        InstanceInfo.Infrastructure.LanguageManager.GetString(1519), " " + InstanceInfo.Infrastructure.LanguageManager.GetString(1520), InstanceInfo.Infrastructure.LanguageManager.GetString(1521), newName, InstanceInfo.Infrastructure, out newName))
                    return;

                if (CheckDuplicalSchema(ref newName))
                {
                    repeat = 1;
                }
                else
                    repeat = 2;

            } while (repeat == 0);

            if (repeat == 2)
                return;

            CloneActualSchema(newName);
        }



        /// <summary>
        /// Clones the selected schema under a normalized identifier while TextID keeps the name as
        /// typed. For each PossibleSchemata entry, the old and new path hashes are passed to the
        /// DSG_LayoutModule_CloneSchemeFiles procedure. Example: "Blue/wide.css" and
        /// "Blue2/wide.css" give the two ids. It returns false after showing the full exception
        /// text on failure.
        /// </summary>
        private bool CloneActualSchema(string stringID)
        {
            bool result = true;
            string schemaID = DiacriticRemover.NormalizeToStringIdentifier(DiacriticRemover.RemoveDiacritic(stringID));
            Cursor.Current = Cursors.WaitCursor;
            Schema schema = (Schema)cbSchemata.SelectedItem;
            try
            {

                Schema newSchema = schema.Clone(schemaID);
                newSchema.TextID = stringID;
                // The new path uses schemaID as its directory part, matching the identifier given
                // to Clone.
                for (int i = 0; i < schema.PossibleSchemata.Count; i++)
                {
                    string oldcssid = schema.Directory + "/" + schema.PossibleSchemata[i];
                    string newcssid = schemaID + "/" + schema.PossibleSchemata[i];

                    int oldid = oldcssid.GetHashCode();
                    int newid = newcssid.GetHashCode();

                    InstanceInfo.Infrastructure.DbEngine.ExecuteNonQuery("DSG_LayoutModule_CloneSchemeFiles", oldid, newid);

                }
                // After the schema list is refreshed, the clone is found by primary key and
                // selected.
                ShowPrefferedSchemata();
                int ind = 0;
                for (ind = 0; ind <= cbSchemata.Items.Count - 1; ind++)
                {
                    if (((Schema)cbSchemata.Items[ind]).PrimaryKey == newSchema.PrimaryKey)
                    {
                        cbSchemata.SelectedIndex = ind;
                        break;
                    }
                }

            }
            catch (Exception exc)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1518), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1517), exc.ToString()),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            return result;
        }

        /// <summary>
        /// Creates and saves a new skin from the current schema and template-set selections, using
        /// the name as both TextID and Name. It then selects the new skin in lbSkins by primary
        /// key. Errors are shown in a dialog and give false; the cursor is restored in finally.
        /// </summary>
        private bool CloneActualSkin(string newName)
        {
            bool result = true;
            Cursor.Current = Cursors.WaitCursor;
            Skin actualSkin = (Skin)lbSkins.SelectedItem;
            try
            {

                Skin newSkin = new Skin(InstanceInfo.Infrastructure.BusinessCore);

                newSkin.DefaultSchema = cbSchemata.SelectedItem as Schema;
                newSkin.Schema = cbSchemata.SelectedItem as Schema;
                newSkin.TemplateSet = cbTemplateSets.SelectedItem as TemplateSet;

                newSkin.TextID = newName;
                newSkin.Name = newName;
                newSkin.DefaultTemplateSet = cbTemplateSets.SelectedItem as TemplateSet;

                newSkin.Save();

                for (int i = 0; i < lbSkins.Items.Count; i++)
                {
                    if (((Skin)lbSkins.Items[i]).PrimaryKey == newSkin.PrimaryKey)
                    {
                        lbSkins.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                StandardHTMLDialog.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(1518), string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(1517), exc.ToString()),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }


            return result;
        }


        /// <summary>
        /// Color callback for drawing the template-set combo items. The item matching the selected
        /// skin's DefaultTemplateSet gets a horizontal gradient (angle 0) from a fixed color to the
        /// window color. Every other item, and every item when no skin is selected, gets a plain
        /// window background.
        /// </summary>
        private void cbTemplateSets_NeedColor(object sender, DrawItemEventArgs e, int index, object listItem, ref Brush foreColorBrush, ref Brush backColorBrush)
        {
            if (lbSkins.SelectedItem != null && ((TemplateSet)listItem).PrimaryKey == ((Skin)lbSkins.SelectedItem).DefaultTemplateSet.PrimaryKey)
            {
                foreColorBrush = new SolidBrush(SystemColors.ControlText);
                backColorBrush = new LinearGradientBrush(e.Bounds, Color.FromArgb(192, 237, 255), SystemColors.Window, 0f);

            }
            else
            {
                foreColorBrush = new SolidBrush(SystemColors.ControlText);
                backColorBrush = new SolidBrush(SystemColors.Window);
            }



        }
    }

}
