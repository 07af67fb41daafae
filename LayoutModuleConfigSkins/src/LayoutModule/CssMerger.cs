/*
 * Builds a TreeView of CSS levels and elements by merging an inherited CSS definition with the
 * component's own. The constructor converts both texts to XML with CSSParser.
 * ParseAndShowCSSXmlElements first walks the parent's css/levels/level nodes and builds the tree
 * directly. It then walks the own definition, whose elements go under existing level nodes found
 * by name or under newly appended ones. A table keyed by lower-case "stylename:elementname" is
 * shared by both passes and keeps the first definition of a key; each element's CssXmlElement sits
 * in its node's Tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    class CssMerger
    {
        private string ownxml = String.Empty;
        private string parentxml = String.Empty;
        private XmlDocument owndefinition = null;
        private XmlDocument parentdefinition = null;
        /// <summary>
        /// Filled by the parent pass first, so the own pass skips any element whose key is already
        /// registered.
        /// </summary>
        private Hashtable elements = new Hashtable();

        internal CssMerger(string Ownxml, string Parentxml)
        {
            ownxml = Ownxml;
            parentxml = Parentxml;

            // One parser instance serves both texts, so each ConfigXMLInnerText read must follow
            // its own InnerText assignment; LoadXml throws XmlException when the converted text is
            // not well-formed XML.
            DesignerUtilities.CSSParser css = new DesignerUtilities.CSSParser();

            /* Vlastní CSS definici převedu na XmlDocument */
            css.InnerText = ownxml;
            owndefinition = new XmlDocument();
            owndefinition.LoadXml(css.ConfigXMLInnerText);

            /* dědičnou CSS definici převedu na XmlDocument */
            css.InnerText = parentxml;
            parentdefinition = new XmlDocument();
            parentdefinition.LoadXml(css.ConfigXMLInnerText);
        }

        
        /// <summary>
        /// Zpracuje a zobrazí v TreeView prvky ze zadané CSS definice. 
        /// </summary>
        /// <param name="tvLevels">TreeView, na které se mají prvky zobrazit.</param>
        /// <param name="selIndexVis">Index Visibility. Určije, které elementy se budou zobrazovat.</param>
        public void ParseAndShowCSSXmlElements(TreeView tvLevels, int selIndexVis)
        {
            // Redrawing is suspended while nodes are rebuilt; the finally block makes sure
            // EndUpdate runs even when a pass throws, so the view is not left frozen.
            tvLevels.BeginUpdate();
            try
            {
                tvLevels.Nodes.Clear();
                // The parent pass must run first: it creates the top-level level nodes that the
                // own pass looks up by name, and it fills the table that makes the own pass skip
                // duplicate keys.
                ProcessParentLevel(parentdefinition.SelectNodes("css/levels/level"), null, tvLevels, selIndexVis);
                ProcessChildLevel(owndefinition.SelectNodes("css/levels/level"), null, tvLevels, selIndexVis);
                if (tvLevels.Nodes.Count > 0) tvLevels.SelectedNode = tvLevels.Nodes[0];
            }
            finally
            {
                tvLevels.EndUpdate();
            }
        }

        /// <summary>
        /// The path runs from ParentNode up to its root, deepest first; AppendPath attaches the
        /// missing part to the view and returns the node that should receive elements.
        /// </summary>
        private TreeNode FindLevelNode(TreeNode ParentNode, TreeView View)
        {
            List<TreeNode> tn = new List<TreeNode>();
            tn.Add(ParentNode);
            FillParentTreeList(tn, ParentNode.Parent);

            return AppendPath(tn, View);
        }

        /// <summary>
        /// Vyhledá nadřazeny prvek na základě prvku předaného jako parametr.
        /// </summary>
        /// <param name="ParentNode">Prvek od kterého se hledá Parent.</param>
        /// <param name="View">TreeView na které je prvek umístěn.</param>
        /// <returns>TreeNOde pokud je nalezen Parent, nebo NULL.</returns>
        private TreeNode FindParentNode(TreeNode ParentNode, TreeView View)
        {
            List<TreeNode> tn = new List<TreeNode>();
            tn.Add(ParentNode);
            FillParentTreeList(tn, ParentNode.Parent);

            // Unlike FindLevelNode, this never changes the view; it returns null as soon as any
            // name on the path is missing.
            return ComparePath(tn, View);
        }

        private TreeNode FindRootNode(TreeNode ParentNode, TreeView View)
        {
            List<TreeNode> tn = new List<TreeNode>();
            tn.Add(ParentNode);
            FillParentTreeList(tn, ParentNode.Parent);

            // Ancestors are appended nearest-first, so the last entry is the topmost one, or
            // ParentNode itself when it has no parent.
            return tn[tn.Count-1];
        }
        
        /// <summary>
        /// Porovnává nadřazenou cestu ve stromu v TreeView
        /// </summary>
        /// <param name="parents">List řetězeců prvků</param>
        /// <param name="view">TreeView na kterém je strom vyhledán</param>
        private TreeNode ComparePath(List<TreeNode> parents, TreeView view)
        {
            TreeNodeCollection nodes = view.Nodes;
            TreeNode node = null;

            // The list is deepest-first, so walking it backwards descends from the root: for
            // [Buttons, Main] it finds "Main" among view.Nodes, then "Buttons" among Main's
            // children, and returns Buttons; a miss at any step returns null.
            for (int i = parents.Count - 1; i >= 0; i--)
            {
                node = FindNode(parents[i].Text, nodes);
                if (node == null)
                {
                    break;
                }
                nodes = node.Nodes;
            }

            return node;
        }


        private TreeNode AppendPath(List<TreeNode> parents, TreeView view)
        {
            TreeNodeCollection nodes = view.Nodes;
            TreeNode node = null;
            TreeNodeCollection lastnodes = view.Nodes;

            for (int i = parents.Count - 1; i >= 0; i--)
            {
                // The descent is the same as in ComparePath, but at the first missing name that
                // path node, with whatever subtree it has, is added to the last match's
                // collection. For example, if Main is found and Buttons is missing, Buttons is put
                // under Main; the returned parents[0] is always the original deepest node.
                node = FindNode(parents[i].Text, nodes);
                if (node == null)
                {
                    
                    // When the root name itself is missing, lastnodes is still the view's root collection at this point.
                    lastnodes.Add(parents[i]);
                    return parents[0];
                }
                nodes = lastnodes = node.Nodes;
            }
            
            return node;
        }
        
        /// <summary>
        /// Vyhledá Node ve strojmu Nodes podle zadaného jména.
        /// </summary>
        private TreeNode FindNode(string name, TreeNodeCollection nodes)
        {
            foreach (TreeNode tn in nodes)
            {
                // Matching is case-insensitive through ToLower on both sides; the first node in
                // collection order wins when several match.
                if (tn.Text.ToLower() == name.ToLower()) return tn;
            }

            return null;

        }

        /// <summary>
        /// Najde všechny prvke zespoda až po kořen.
        /// </summary>
        private void FillParentTreeList(List<TreeNode> parents, TreeNode node)
        {
            // Recursion stops at a node with no parent, leaving the list ordered from the starting
            // node up to the root.
            if (node != null)
            {
                parents.Add(node);
                FillParentTreeList(parents, node.Parent);
            }
        }

        private void ProcessChildLevel(XmlNodeList levels, TreeNode parentNode, TreeView view, int selIndexVis)
        {


            // A single Font is created lazily per call from the view's font in regular style and
            // shared by every element node that call adds.
            Font f = null;
            CssXmlElement cele;
            TreeNode tn;
            
            XmlNodeList elements;
            
            bool disp;

            string key, at, nc;
            string[] strings;

            foreach (XmlNode l in levels)
            {
                cele = new CssXmlElement();
                cele.IsLevel = true;
                // Only a level's name and description are optional; an element must carry name,
                // description, stylename and elementname, since those are read without a null
                // check.
                if (l.Attributes["name"] != null) cele.Name = l.Attributes["name"].Value.ToString();
                if (l.Attributes["description"] != null) cele.Description = l.Attributes["description"].Value.ToString();
                // The node starts with Parent null and gains none during the element loop, so the
                // paths FindParentNode and FindLevelNode build from it hold only its own name and
                // are matched against the view's top-level nodes.
                tn = new TreeNode(cele.Name);
                tn.Tag = cele;
                tn.SelectedImageIndex = tn.ImageIndex = 3;

                elements = l.SelectNodes("elements/element");
                foreach (XmlNode e in elements)
                {
                    disp = false;

                    cele = new CssXmlElement();
                    cele.IsLevel = false;
                    cele.Name = e.Attributes["name"].Value.ToString();
                    cele.Description = e.Attributes["description"].Value.ToString();
                    cele.StyleName = e.Attributes["stylename"].Value.ToString();
                    cele.ElementName = e.Attributes["elementname"].Value.ToString();
                    key = cele.StyleName.ToLower() + ":" + cele.ElementName.ToLower();


                    // Elements whose key was already registered by the parent pass or an earlier
                    // own element are skipped entirely; the existing definition stays and this one
                    // is not shown.
                    if (!this.elements.ContainsKey((object)key))
                    {
                        this.elements.Add(cele.StyleName.ToLower() + ":" + cele.ElementName.ToLower(), cele);

                        if (e.Attributes["defaultvalue"] != null) cele.DefaultValue = e.Attributes["defaultvalue"].Value.ToString();
                        if (e.Attributes["mode"] != null) cele.Mode = e.Attributes["mode"].Value.ToString();
                        // Allowed values are split on commas and spaces with empty entries
                        // dropped, e.g. "left, right" gives left and right.
                        if (e.Attributes["allowedvalues"] != null) cele.AllowedValues = e.Attributes["allowedvalues"].Value.ToString().Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (e.Attributes["autoenabled"] != null)
                        {
                            at = e.Attributes["autoenabled"].Value.ToString().ToLower();
                            // Only "1" or "true" in any letter case enable it; any other value
                            // sets false, and a missing attribute leaves the default.
                            cele.AutoEnabled = ((at == "1") || (at == "true"));
                        }

                        // vyhodnocení zobrazení podle zvolené viditelnosti
                        switch (selIndexVis)
                        {
                            // Visibility index 1 shows every element; any other index shows only
                            // elements whose mode attribute is "1".
                            case 1: disp = true; break;
                            default:
                                {
                                    if (cele.Mode == "1") disp = true;
                                }
                                break;

                        }

                        if (e.Attributes["stylenamechain"] != null)
                        {
                            nc = e.Attributes["stylenamechain"].Value.ToString();
                            if ((nc != null) && (nc != String.Empty))
                            {
                                // The chain is split on commas only and each entry trimmed, e.g.
                                // "a, b,,c" gives a, b and c.
                                strings = nc.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string s in strings) cele.NamesChain.Add(s.Trim());
                            }
                        }


                        if (disp)
                        {
                            TreeNode tnd = new TreeNode(cele.Name);
                            tnd.Tag = cele;
                            if (f == null) f = new Font(view.Font, FontStyle.Regular);
                            tnd.NodeFont = f;
                            tnd.SelectedImageIndex = tnd.ImageIndex = 4;
                            // An existing top-level node with this level's name receives the
                            // element; when there is none, FindLevelNode adds this level node to
                            // the view's top level and the element goes under it.
                            TreeNode viewLevelNode = FindParentNode(tn, view);
                            if (viewLevelNode != null) viewLevelNode.Nodes.Add(tnd);
                            else
                            {
                                viewLevelNode = FindLevelNode(tn, view);
                                viewLevelNode.Nodes.Add(tnd);
                            }
                        }



                    }
                }

                /* rekurzivně zpracuji prvky zděděné z úrovně, která je na stejné ŕovni, jako je tato aktuální */
                XmlNodeList relevels = l.SelectNodes("levels/level");
                ProcessChildLevel(relevels, tn, view, selIndexVis);

                /* pokud je uzel něčím obsazen, tak ho přidám do stromu */
                if (tn.Nodes.Count > 0)
                {
                    // Populated nested levels are attached to their parent level node; a top-level
                    // level is not added here and reaches the view only through FindLevelNode.
                    if (parentNode != null) parentNode.Nodes.Add(tn);                  
                }

            }
        }

        private void ProcessParentLevel(XmlNodeList levels, TreeNode parentNode, TreeView view, int selIndexVis)
        {

            Font f = null;
            CssXmlElement cele;
            TreeNode tn;

            XmlNodeList elements;

            bool disp;

            string key, at, nc;
            string[] strings;

            foreach (XmlNode l in levels)
            {
                cele = new CssXmlElement();
                cele.IsLevel = true;
                if (l.Attributes["name"] != null) cele.Name = l.Attributes["name"].Value.ToString();
                if (l.Attributes["description"] != null) cele.Description = l.Attributes["description"].Value.ToString();
                tn = new TreeNode(cele.Name);
                tn.Tag = cele;
                tn.SelectedImageIndex = tn.ImageIndex = 3;

                elements = l.SelectNodes("elements/element");
                foreach (XmlNode e in elements)
                {
                    disp = false;

                    cele = new CssXmlElement();
                    cele.IsLevel = false;
                    cele.Name = e.Attributes["name"].Value.ToString();
                    cele.Description = e.Attributes["description"].Value.ToString();
                    cele.StyleName = e.Attributes["stylename"].Value.ToString();
                    cele.ElementName = e.Attributes["elementname"].Value.ToString();
                    // No ContainsKey check is made here, and Hashtable.Add throws
                    // ArgumentException when the key is already present.
                    this.elements.Add(cele.StyleName.ToLower() + ":" + cele.ElementName.ToLower(), cele);

                    if (e.Attributes["defaultvalue"] != null) cele.DefaultValue = e.Attributes["defaultvalue"].Value.ToString();
                    if (e.Attributes["mode"] != null) cele.Mode = e.Attributes["mode"].Value.ToString();
                    if (e.Attributes["allowedvalues"] != null) cele.AllowedValues = e.Attributes["allowedvalues"].Value.ToString().Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (e.Attributes["autoenabled"] != null)
                    {
                        at = e.Attributes["autoenabled"].Value.ToString().ToLower();
                        cele.AutoEnabled = ((at == "1") || (at == "true"));
                    }

                    /* vyhodnocení zobrazení podle zvolené viditelnosti */
                    switch (selIndexVis)
                    {
                        case 1: disp = true; break;
                        default:
                            {
                                if (cele.Mode == "1") disp = true;
                            }
                            break;
                    }

                    if (e.Attributes["stylenamechain"] != null)
                    {
                        nc = e.Attributes["stylenamechain"].Value.ToString();
                        if ((nc != null) && (nc != String.Empty))
                        {
                            strings = nc.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string s in strings) cele.NamesChain.Add(s.Trim());
                        }
                    }


                    if (disp)
                    {
                        TreeNode tnd = new TreeNode(cele.Name);
                        tnd.Tag = cele;
                        if (f == null) f = new Font(view.Font, FontStyle.Regular);
                        tnd.NodeFont = f;
                        tnd.SelectedImageIndex = tnd.ImageIndex = 4;
                        // In the parent pass, elements go straight under the level node without
                        // any lookup in the view.
                        tn.Nodes.Add(tnd);
                    }
                }

                /* rekurzivně zpracuji prvky zděděné z úrovně, která je na stejné ŕovni, jako je tato aktuální */
                XmlNodeList relevels = l.SelectNodes("levels/level");
                ProcessParentLevel(relevels, tn, view, selIndexVis);

                /* pokud je uzel něčím obsazen, tak ho přidám do stromu */
                if (tn.Nodes.Count > 0)
                {
                    // A level with no shown elements and no populated sublevels is dropped;
                    // populated top-level levels go directly into view.Nodes, where the own pass
                    // later searches for them by name.
                    if (parentNode != null) parentNode.Nodes.Add(tn); else view.Nodes.Add(tn);
                }

            }
        }
        
    }
}
