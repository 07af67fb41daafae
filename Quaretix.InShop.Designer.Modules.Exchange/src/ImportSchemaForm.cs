/*
 * Lets the user map one source column (SelSourceIndx, captioned by SelSourceLabel) onto properties
 * of an XML template, shown as a checkbox tree. On Load the template element for SelectedEntry
 * becomes TreeNodes, each tagged with a TreeBind that carries any existing Bind from Binds,
 * matched by XmlNode reference. Checking a node binds it to the current column, and cbSource binds
 * or moves the selected node to any column; nodes bound to another column appear in italic gray
 * and refuse checks. The caller sets ExchangeTemplates, SelectedEntry, Binds, SourceCSV,
 * ImportType and SelSourceIndx before showing the form, and after OK reads SavedBinds.
 */
namespace Quaretix.InShop.Designer.Modules.Exchange {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml;

    using Quaretix.InShop.Misc.General;
    using Quaretix.InShop.DataExchange;
    using Quaretix.InShop.BusinessLayer;

    public partial class ImportSchemaForm : Form 
    {
        /// <summary>
        /// Lazily builds a display caption for a template node: the fixed unique-ID text when
        /// IsUniqueID is set, otherwise the node's TreeName attribute, falling back to the XML
        /// element name.
        /// </summary>
        private class ReferField
        {
            private string _Caption = null;
            public string PropertyName;
            public XmlNode Data;
            public XmlNode ParentData;
            public bool IsUniqueID = false;
            public string Caption
            {
                get
                {
                    if (_Caption == null)
                    {
                        if (IsUniqueID)
                            _Caption = "Unikátní ID";
                        else
                            _Caption = StaticFunctions.GetAttributeValue(Data, "TreeName", typeof(string), Data.Name) as string;
                    }
                    return _Caption;
                }
            }
        }

        ExchangeTemplates _ExchangeTemplates = null;
        /// <summary>
        /// Filled only by the OK button; holds every non-null Bind in the tree, including binds to
        /// columns other than the current one.
        /// </summary>
        List<Bind> _SavedBinds = new List<Bind>();

        /// <summary>
        /// These two instances also serve as state markers: treeTemplate_BeforeCheck compares
        /// NodeFont against disabledFond by reference, so a node counts as bound elsewhere only
        /// while it carries this exact object.
        /// </summary>
        Font CheckedFond;
        Font disabledFond;
        const string GP_OBJECT_MASK = "Objekt {0} ";
        const string GP_PROPERTY_MASK = "Vlastnost {0} ";
        const string IMPORT_REFERENCEFIELDS = "ImportReferFields";
        const string REFERMASK = "Použít jako referenční pole pro svázání s objektem {0}";

        /// <summary>
        /// Per-node state stored in TreeNode.Tag, linking a TreeNode, its XmlNode and its current
        /// Bind, with attribute-derived values cached on first read.
        /// </summary>
        private class TreeBind
        {
            public XmlNode Node;
            public Bind Bind;
            private bool? _ReferEnabled;
            private TreeNode _TreeNode;

            public TreeBind(XmlNode node, Bind bind, Type rootType, TreeNode treeNode)
            {
                _TreeNode = treeNode;
                Node = node;
                Bind = bind;
                RootType = rootType;
            }

            private TreeNode _ParentTreeNode = null;
            /// <summary>
            /// Cached after the first successful lookup; because AssignParentNode falls back to the
            /// root, the getter does not return null while TreeNode is set.
            /// </summary>
            public TreeNode ParentTreeNode
            {
                get
                {
                    if (_ParentTreeNode == null)
                    {
                        _ParentTreeNode = AssignParentNode(Node, TreeNode);
                    }
                    return _ParentTreeNode;
                }
            }

            /// <summary>
            /// Walks up the Parent chain from treeNode until it reaches a node whose TreeBind
            /// refers to parentNode, and returns the root when none matches; every visited node
            /// must carry a TreeBind in Tag, or the cast fails.
            /// </summary>
            private TreeNode AssignParentNode(XmlNode parentNode, TreeNode treeNode)
            {
                TreeBind tb = (TreeBind)treeNode.Tag;
                if (tb.Node == parentNode) return treeNode; else
                if (treeNode.Parent != null)
                    return AssignParentNode(parentNode, treeNode.Parent);
                else
                    return treeNode;
            }

            Type RootType = null;
            private string _Name = null;
            private string _PropertyName = null;
            List<ReferField> _ImportReferFields = new List<ReferField>();
            bool referAssign = false;
            private void SetImportReferFields()
            {
            }
            public List<ReferField> ImportReferFields
            {
                get
                {
                    if (TreeNode == ParentTreeNode) SetImportReferFields();
                    return _ImportReferFields;
                }
            }

            public string PropertyName
            {
                get
                {
                    if (_PropertyName == null)
                    {
                        _PropertyName = csvmapping.GetPropertyName(string.Empty, Node);

                    }
                    return _PropertyName;
                }
            }
            public string Name
            {
                get
                {
                    if (_Name == null)
                        _Name = StaticFunctions.GetAttributeValue(Node, "TreeName", Node.Name); 
                    return _Name;
                }
            }
            /// <summary>
            /// The null check doubles as the cache flag, so if GetPropertyType yields null the
            /// lookup runs again on every read.
            /// </summary>
            private Type _DataType = null;
            public Type DataType
            {
                get
                {
                    if (_DataType == null)
                    {
                        _DataType = csvmapping.GetPropertyType(RootType, PropertyName);
                    }
                    return _DataType;
                }
            }

            /// <summary>
            /// Stored as bool? so that a false result is cached too; a missing ImportReferEnabled
            /// attribute reads as false.
            /// </summary>
            public bool ReferEnabled
            {
                get
                {
                    if (_ReferEnabled == null) _ReferEnabled = (bool)StaticFunctions.GetAttributeValue(Node, "ImportReferEnabled", typeof(bool), false);
                    return _ReferEnabled.Value;
                }
            }

            private string _Description = null;
            public string Description
            {
                get
                {
                    if (_Description == null) _Description = StaticFunctions.GetAttributeValue(Node, "TreeDescription", Name);
                    return _Description;
                }
            }
            public System.Windows.Forms.TreeNode TreeNode
            {
                get
                {
                    return _TreeNode;
                }
                set
                {
                    _TreeNode = value;
                }
            }

            /// <summary>
            /// True only when a Bind exists and points at the given column index; an unbound node
            /// is never selected.
            /// </summary>
            public bool IsSelectedNode(int index)
            {
                return Bind != null && Bind.ListIndex == index;
            }
        }

        /// <summary>
        /// Depth-first walk that appends each node's Bind when present, so parents precede their
        /// children in _SavedBinds.
        /// </summary>
        void ReadBinds(TreeNode treeNode)
        {
            TreeBind tb = (TreeBind)treeNode.Tag;
            if (tb.Bind != null) _SavedBinds.Add(tb.Bind);

            foreach (TreeNode node in treeNode.Nodes)
                ReadBinds(node);
        }

        /// <summary>
        /// InitializeComponent must run first, because both marker fonts are derived from
        /// treeTemplate.Font.
        /// </summary>
        public ImportSchemaForm()
        {
            InitializeComponent();
            CheckedFond = new Font(treeTemplate.Font, FontStyle.Bold);
            disabledFond = new Font(treeTemplate.Font, FontStyle.Italic);
        }

        public ExchangeTemplates ExchangeTemplates
        {
            get { return _ExchangeTemplates; }
            set { _ExchangeTemplates = value; }
        }

        ExchangeTemplates.MyDictEntry _SelectedEntry;
        public ExchangeTemplates.MyDictEntry SelectedEntry
        {
            get { return _SelectedEntry; }
            set { _SelectedEntry = value; }
        }

    private void treeView1_AfterSelect(object sender, TreeViewEventArgs e) {
    }

        /// <summary>
        /// Reads TreeLangSelect case-insensitively: "all" shows the node only when the template is
        /// not restricted to one language, "one" only when it is, and a missing or other value
        /// always shows it.
        /// </summary>
        private bool NodeIsEnabledForLang(XmlNode node)
        {
            string OnlyForOneLang=((string)StaticFunctions.GetAttributeValue(node, "TreeLangSelect",typeof(string),string.Empty)).ToLower();
            switch (OnlyForOneLang) {
                case "all": return ! _ExchangeTemplates.OnlyForOneLang.Value;
                case "one": return _ExchangeTemplates.OnlyForOneLang.Value;
            }
            return true;
        }

        /// <summary>
        /// Recursively mirrors the XML subtree into the TreeView; a node skipped for TreeDisabled
        /// or language also hides its whole subtree, because the loop over children sits inside
        /// both checks.
        /// </summary>
        private void AssignNodeToTree(XmlNode node, TreeNodeCollection Nodes, TreeNode ParentNode)
        {
            TreeNode newNode;
            if (!(bool)StaticFunctions.GetAttributeValue(node, "TreeDisabled", typeof(bool), false))
            {
                if (NodeIsEnabledForLang(node))
                {
                    newNode = new TreeNode();
                    newNode.Text = StaticFunctions.GetAttributeValue(node, "TreeName", string.Empty);
                    TreeBind tb = new TreeBind(node, GetBind(node), ImportType, newNode);
                    newNode.Tag = tb;
                    // Checked is set before Nodes.Add, while the node has no TreeView yet, so no
                    // BeforeCheck or AfterCheck fires and the existing Bind is kept rather than
                    // replaced.
                    newNode.Checked = tb.IsSelectedNode(SelSourceIndx);
                    if (newNode.Checked)
                    {
                        newNode.NodeFont = CheckedFond;
                        treeTemplate.SelectedNode = newNode;
                    }
                    else
                        if (tb.Bind != null)
                        {
                            // A Bind to another column marks the node italic gray, which makes
                            // treeTemplate_BeforeCheck refuse to check it.
                            newNode.NodeFont = disabledFond;
                            newNode.ForeColor = SystemColors.GrayText;
                        }
                    Nodes.Add(newNode);
                    for (int i = 0; i < node.ChildNodes.Count; i++)
                    {
                        AssignNodeToTree(node.ChildNodes[i], newNode.Nodes, newNode);
                    }
                }
            }
        }

        List<Bind> _Binds = null;
        public List<Bind> Binds { get { return _Binds; } set { _Binds = value; } }

        int _SelSourceIndx;
        public int SelSourceIndx { get { return _SelSourceIndx; } set { _SelSourceIndx = value; } }
        string _SelSourceLabel;
        public string SelSourceLabel { get { return _SelSourceLabel; } set { _SelSourceLabel = value; } }

    /// <summary>
    /// True when any Bind for this exact XmlNode targets the current column.
    /// </summary>
    private bool NodeIsSelected(XmlNode node) {
             for (int i = 0; i < Binds.Count; i++)
              if ((node==Binds[i].Node) && 
                  (Binds[i].ListIndex == SelSourceIndx))  return true;
           return false;   
        }

        /// <summary>
        /// Returns the first Bind whose Node is this same XmlNode instance, or null when the node
        /// is unbound.
        /// </summary>
        private Bind GetBind(XmlNode node)
        {
           for (int i = 0; i < Binds.Count; i++)
              if (node==Binds[i].Node) return Binds[i];
           return null;   
        }

        /// <summary>
        /// The header is localized and then gets SelSourceLabel substituted for {0}. SourceCSV must
        /// be set before Load, and its positions are the indexes stored in Bind.ListIndex.
        /// </summary>
        private void ImportSchemaForm_Load(object sender, EventArgs e)
        {
            tpHeader.Text = string.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(TextId.ImportSchemaFormLoadTitle),SelSourceLabel);

            cbSource.Items.Clear();
            cbSource.Items.AddRange(_SourceCSV);
            // The key of the selected entry is used as an XPath below the document element; when
            // nothing matches, the tree keeps its previous contents.
            XmlNode tmpNode = _ExchangeTemplates.Document.DocumentElement.SelectSingleNode(_SelectedEntry.Key.ToString());
            if (tmpNode != null)
            {
                treeTemplate.Nodes.Clear();
                AssignNodeToTree(tmpNode, treeTemplate.Nodes, null);
            }
            treeTemplate.ExpandAll();
        }

        /// <summary>
        /// Pre-order walk collecting the TreeBind of every checked node under node, the node itself
        /// included.
        /// </summary>
        void GetCheckedNodes(TreeNode node, List<TreeBind> treebinds)
        {
            if (node.Checked) treebinds.Add((TreeBind)node.Tag);

            foreach (TreeNode child in node.Nodes)
            {
                GetCheckedNodes(child, treebinds);
            }
        }

        public List<Bind> SavedBinds
        {
            get { return _SavedBinds; }
        }

        /// <summary>
        /// Click runs before the button's OK DialogResult closes the form, so SavedBinds is filled
        /// by the time ShowDialog returns.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            ReadBinds(treeTemplate.Nodes[0]);
        }

        string[] _SourceCSV;
        public string[] SourceCSV { get { return _SourceCSV; } set { _SourceCSV = value; } }
        /// <summary>
        /// Returns the column index of the first Bind for this XmlNode, or -1 when it is unbound.
        /// </summary>
        private int FindSource(XmlNode node)
        {
            for (int i = 0; i < Binds.Count; i++)
                if (Binds[i].Node == node)
                    return Binds[i].ListIndex;
            return -1;
        }

        Type _ImportType;
        public Type ImportType { get { return _ImportType; } set { _ImportType = value; } }

        /// <summary>
        /// Climbs from treeNode to the nearest ancestor, itself included, whose DataType derives
        /// from ISObjectBase by StaticFunctions.IsAncestorType; returns null after passing the
        /// root.
        /// </summary>
        TreeNode GetParentISObjectBase(TreeNode treeNode)
        {
            if (treeNode != null)
            {
                TreeBind tb = (TreeBind)treeNode.Tag;
                if (StaticFunctions.IsAncestorType(tb.DataType, typeof(ISObjectBase)))
                {
                    return treeNode;
                }
                else
                    return GetParentISObjectBase(treeNode.Parent);
            }
            else
                return treeNode;
        }

    private void treeTemplate_AfterSelect(object sender, TreeViewEventArgs e) {
    }

        /// <summary>
        /// Blocks checking a node bound to another column; it must first be released with the
        /// delete button or moved with cbSource.
        /// </summary>
        private void treeTemplate_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.NodeFont == disabledFond) e.Cancel = true;
        }

        /// <summary>
        /// Checking always binds to the current column, replacing any previous Bind object, and
        /// unchecking drops the Bind. Setting cbSource.SelectedIndex raises
        /// cbSource_SelectedIndexChanged, which finds a Bind with the same index and changes
        /// nothing.
        /// </summary>
        private void treeTemplate_AfterCheck(object sender, TreeViewEventArgs e)
        {
            e.Node.NodeFont = e.Node.Checked ? CheckedFond : treeTemplate.Font;
            TreeBind treeBind = (TreeBind)e.Node.Tag;
            treeTemplate.SelectedNode = e.Node;
            if (e.Node.Checked)
            {
                treeBind.Bind = new Bind(treeBind.Node, SelSourceIndx);
                treeBind.Bind.XmlName = treeBind.Name;
                // SelSourceIndx must be a valid index into cbSource items, that is into SourceCSV,
                // or this assignment throws.
                cbSource.SelectedIndex = SelSourceIndx;
            }
            else
            {
                treeBind.Bind = null;
                cbSource.SelectedIndex = -1;
            }
            treeTemplate.SelectedNode = e.Node;
        }

        /// <summary>
        /// Releases the selected node from any column. When the node was checked, clearing Checked
        /// also runs treeTemplate_AfterCheck; when it is italic, BeforeCheck cancels the change,
        /// which is harmless since it was unchecked. Font and color are reset afterwards so both
        /// cases end in the plain style.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (treeTemplate.SelectedNode != null)
            {
                TreeBind tb = (TreeBind)treeTemplate.SelectedNode.Tag;
                tb.Bind = null;
                treeTemplate.SelectedNode.Checked = false;
                treeTemplate.SelectedNode.NodeFont = treeTemplate.Font;
                treeTemplate.SelectedNode.ForeColor = treeTemplate.ForeColor;
                treeTemplate_AfterSelect(this, new TreeViewEventArgs(treeTemplate.SelectedNode));
            }
        }

        /// <summary>
        /// An index of -1, set by treeTemplate_AfterCheck when unchecking, is ignored, so clearing
        /// the combo never removes a Bind.
        /// </summary>
        private void cbSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((treeTemplate.SelectedNode != null) && (cbSource.SelectedIndex > -1))
            {
                TreeBind tb = (TreeBind)treeTemplate.SelectedNode.Tag;
                if (tb.Bind == null)
                {
                    tb.Bind = new Bind(tb.Node, cbSource.SelectedIndex);
                    tb.Bind.XmlName = tb.Name;
                    if (tb.Bind.ListIndex != _SelSourceIndx)
                    {
                        // The italic font is applied before Checked is set, so
                        // treeTemplate_BeforeCheck cancels the check and treeTemplate_AfterCheck
                        // cannot replace this Bind with one for the current column.
                        treeTemplate.SelectedNode.NodeFont = disabledFond;
                        treeTemplate.SelectedNode.ForeColor = SystemColors.GrayText;
                    }
                    treeTemplate.SelectedNode.Checked = tb.Bind.ListIndex == _SelSourceIndx;
                }
                else
                {
                    if (tb.Bind.ListIndex != cbSource.SelectedIndex)
                    {
                        Bind movedBind = tb.Bind;
                        movedBind.ListIndex = cbSource.SelectedIndex;
                        // Example, moving from the current column 2 to column 5: the node is bold,
                        // so unchecking passes BeforeCheck, and AfterCheck sets tb.Bind to null.
                        // Moving from column 5 to 2: the node is still italic, so this check is
                        // cancelled.
                        treeTemplate.SelectedNode.Checked = movedBind.ListIndex == _SelSourceIndx;
                        // Restores the Bind that treeTemplate_AfterCheck may have cleared through
                        // the uncheck on the line above.
                        tb.Bind = movedBind;
                        treeTemplate.SelectedNode.NodeFont = tb.Bind.ListIndex != _SelSourceIndx ? disabledFond : treeTemplate.Font;
                        treeTemplate.SelectedNode.ForeColor = tb.Bind.ListIndex != _SelSourceIndx ? SystemColors.GrayText : treeTemplate.ForeColor; 

                        // Repeated after the style update: in the move from column 5 to the
                        // current column 2, the node now has the plain font, so this check passes
                        // BeforeCheck, and AfterCheck rebinds it to the current column and makes
                        // it bold.
                        treeTemplate.SelectedNode.Checked = tb.Bind.ListIndex == _SelSourceIndx;
                    }
                }
            }
        }

        private void cbReferenceFields_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
    }
}
