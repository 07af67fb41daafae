/*
 * A wizard page control that lets the user pick an export template from a combo box, shows that
 * template's XML elements as a checkable tree, and turns the tree back into XML. LoadConfig must
 * run first: it binds the export data, the built-in template path and the combo box to the shared
 * ExchangeTemplates object and reads its configuration. Choosing a combo entry rebuilds the tree
 * from the matching element of exchangeTemplates.Document, and AfterCheck keeps children and
 * ancestors consistent. Save and Save As write the whole tree, with check states, as a user
 * template. FillData, run from ValidateForm, copies only the checked branches into
 * ExportData.ExportXmlSchema.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Designer.Modules.Exchange.Properties;
using System.IO;
using System.Xml.XPath;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    public partial class UserExport1 : UserControl, IWizzardItem
    {
        /// <summary>
        /// Built-in template file names, resolved under the install root's ExchangeClient folder by
        /// LoadConfig: XML exports use the first, CSV and every other file type use the second.
        /// </summary>
        private const string XML_EXPORT_XML = "exchange_templates_xml.xml";
        private const string XML_EXPORT_CSV = "exchange_templates.xml";

        private const string SCHEMA_EXPORT_XML = "SCHEMA_EXCHANGE";
        private const string SCHEMA_EXPORT_CSV = "SCHEMA_EXPORT_CSV";

        private const string SCHEMA_EXPORT = "SCHEMA_EXPORT_XML";
        bool _CheckedChanged = false;
        String _MainNode;

        /// <summary>
        /// File type whose configuration has already been read; stays null until the first read, so
        /// the second LoadConfig overload only rereads when the type changes.
        /// </summary>
        EnumExchangeFile? _FileType = null;
        /// <summary>
        /// Shared template helper: it holds the exchange data, the built-in template path, the
        /// combo box, the language flag and the parsed Document that the combo handler queries.
        /// </summary>
        ExchangeTemplates exchangeTemplates = new ExchangeTemplates();
        /// <summary>
        /// Copied into ExportData.ExportSchemaPath by FillData.
        /// </summary>
        String fileExport;
        String nameExport;
        ExportData _ExportData;
        /// <summary>
        /// Re-entrancy guard for treeView1_AfterCheck: setting Checked on other nodes inside that
        /// handler raises AfterCheck again, and this flag makes those nested events do nothing, so
        /// only the user's own click starts the cascade.
        /// </summary>
        bool _Checking = false;
        public bool CheckedChanged
        {
            get { return _CheckedChanged; }
            set { _CheckedChanged = value; }
        }
        public String Node
        {
            get
            {
                return _MainNode;
            }
            set
            {
                _MainNode = value;
            }
        }
        /// <summary>
        /// Always returns true; nothing on this page objects to cancelling.
        /// </summary>
        public bool CancelAction()
        {
            return true;
        }

        /// <summary>
        /// Exposes the tree so the combo handler and outside callers work on the same control.
        /// </summary>
        public System.Windows.Forms.TreeView Tree
        {
            get { return treeView1; }
        }
        /// <summary>
        /// ExportData v nastavení pro daného uživatele
        /// </summary>
        internal ExportData ExportData
        {
            get { return _ExportData; }
            set { _ExportData = value; }
        }

        public UserExport1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// naplní záložku se strukturou exportu
        /// </summary>
        public void LoadConfig(IExchangeData ExchangeData)
        {
            try
            {
                // The cast throws if the exchange data is not an ExportData; the catch below logs
                // it and the control stays unconfigured.
                ExportData = (ExportData)ExchangeData;
                exchangeTemplates.Data = ExchangeData;


                string fileName = string.Empty;
                // For example, XML data selects exchange_templates_xml.xml, while CSV or any
                // unlisted type falls through to exchange_templates.xml.
                switch (ExchangeData.ExchangeFileType)
                {
                    case EnumExchangeFile.XML:
                        fileName = XML_EXPORT_XML;
                        break;
                    case EnumExchangeFile.CSV:
                    default:
                        fileName = XML_EXPORT_CSV;
                        break;
                }

                // Produces <install root>\ExchangeClient\<fileName>, the path of the built-in
                // templates for this file type.
                exchangeTemplates.BuiltSchemaPath = Path.Combine(InshopInstaller.GetRoot(),Path.Combine("ExchangeClient",fileName));

                exchangeTemplates.Combo = this.cbTemplates;

                // Must be set before any tree is built, because NodeIsEnabledForLang reads
                // OnlyForOneLang.Value.
                exchangeTemplates.OnlyForOneLang = ExportData.SelectedLang;
                // Passes ExportFile as the file type; the overload does not use the name argument.
                LoadConfig(ExportData.ExportName, ExportData.ExportFile, ExportData.SelectedLang);
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }
        /// <summary>
        /// naplní záložku se strukturou exportu podle typu exportovaných dat
        /// </summary>
        /// <param name="name">název dat</param>
        /// <param name="fileType">druh dat</param>
        /// <param name="OnlyForOneLang">exportují se data pouze pro jeden jazyk</param>
        public void LoadConfig(String name, EnumExchangeFile fileType, bool OnlyForOneLang)
        {
            try
            {
                // True when nothing has been read yet or the type differs: a first CSV call reads
                // and stores CSV, a second CSV call skips, and a later XML call reads again.
                // RefreshXmlConfig rereads without this check.
                if (!(_FileType != null && _FileType == fileType))
                {
                    exchangeTemplates.ReadXmlConfig(OnlyForOneLang, true);
                    _FileType = fileType;
                }
            }
            catch (Exception exc)
            {

                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }
        /// <summary>
        /// rekurzivně načte výsledky z XML file do stromu v záložce
        /// </summary>
        /// <param name="node">token v XML konfiguraci</param>
        /// <param name="Nodes">kolekce záložek</param>
        /// <param name="ParentNode">záložka - rodič</param>
        private void AssignNodeToTree(System.Xml.XmlNode node, TreeNodeCollection Nodes, TreeNode ParentNode)
        {
            try
            {
                // A template element, with its whole subtree, is left out of the tree when
                // TreeDisabled is true, when mode is "onlyimport", or when the language filter
                // rejects it; missing attributes default to false and "all".
                if (!((bool)StaticFunctions.GetAttributeValue(node, "TreeDisabled", typeof(bool), false))
                    && ((string)StaticFunctions.GetAttributeValue(node, "mode", typeof(string), "all")) != "onlyimport"
                    && NodeIsEnabledForLang(node))
                {
                    TreeNode tNode = new TreeNode();
                    // The XmlNode is kept in Tag; selection display, CSV naming and both save
                    // paths read it back from there.
                    tNode.Text = (string)StaticFunctions.GetAttributeValue(node, "TreeName", String.Empty);
                    tNode.Tag = node;
                    // A node without its own TreeChecked attribute inherits its parent's check
                    // state; the root, having no parent, defaults to unchecked.
                    bool blockActive = ParentNode != null && ParentNode.Checked;

                    tNode.Checked = (bool)StaticFunctions.GetAttributeValue(node, "TreeChecked", typeof(bool), blockActive);
                    // The node is added and its state set before the children are built, so each
                    // child sees the final state of its parent.
                    Nodes.Add(tNode);

                    for (int i = 0; i < node.ChildNodes.Count; i++)
                    {
                        AssignNodeToTree(node.ChildNodes[i], tNode.Nodes, tNode);
                    }
                }
            }
            catch (Exception exc)
            {
                // An exception here is only logged; the node's remaining children are not added.
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }

        }
        /// <summary>
        /// testuje podmínku na to, jestli zobrazit blok pro vícejazyčné klienty nebo jednojazyčné klienty
        /// </summary>
        /// <param name="node"></param>
        /// <returns>blok je pro klienty</returns>
        private bool NodeIsEnabledForLang(System.Xml.XmlNode node)
        {
            // TreeLangSelect "all" shows the element only for multi-language exports and "one"
            // only for single-language ones, compared case-insensitively; a missing or other value
            // always shows it.
            string val = (string)StaticFunctions.GetAttributeValue(node, "TreeLangSelect", typeof(string), string.Empty);
            switch (val.ToLower())
            {
                case "all":
                    return !exchangeTemplates.OnlyForOneLang.Value;
                case "one":
                    return exchangeTemplates.OnlyForOneLang.Value;
                default:
                    return true;
            }

        }
        /// <summary>
        /// zaplní XML dokument strukturou panelu akce
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public XmlDocument FillXmlSchema(XmlDocument document)
        {
            // Starts at the single root tree node and appends only checked branches under the
            // document's root element, so both the tree and a root element must exist; FillData
            // supplies "<EXPORT />".
            AssignNodeToNewDocument(treeView1.Nodes[0], document.DocumentElement);
            return document;
        }
        /// <summary>
        /// zaplní XML dokument strukturou panelu akce a vybere jazyk z nabízeného seznamu
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public XmlDocument FillXmlSchemaEx(XmlDocument document, string Name, out string nodeName)
        {
            // Unlike FillXmlSchema, copies the whole tree whatever its check state, recording each
            // state as TreeChecked; nodeName receives the generated name of the new top element.
            nodeName = AssignNodeToNewDocumentEx(treeView1.Nodes[0], document.DocumentElement, true, Name);
            return document;
        }

        /// <summary>
        /// Copies a tree branch into XML. For the top node it creates a uniquely named element and
        /// returns its name; deeper nodes are shallow imports of their template elements, so
        /// children are rebuilt only from tree nodes, and elements that were filtered out of the
        /// tree are dropped.
        /// </summary>
        private string AssignNodeToNewDocumentEx(TreeNode treenode, XmlNode ParentNode, bool isTop, string Name)
        {
            string nodeName = null;
            XmlNode n;
            if (isTop)
            {
                // "A" plus 32 hex digits from the GUID gives a unique name that still starts with
                // a letter, as an XML element name requires.
                n = ParentNode.OwnerDocument.CreateElement("A" + Guid.NewGuid().ToString("N"));

                nodeName = n.Name;

                bool hasType = false;
                foreach (XmlAttribute attr in ((XmlNode)treenode.Tag).Attributes)
                {
                    XmlNode appNode = n.OwnerDocument.ImportNode(attr, false);
                    // Attribute names are compared case-insensitively, so an existing ISOBJECTTYPE
                    // in any casing is kept and not added twice.
                    if (appNode.Name.ToUpper() == "ISOBJECTTYPE")
                        hasType = true;
                    n.Attributes.Append(appNode as XmlAttribute);
                }

                if (!hasType)
                {
                    XmlNode typeNode = n.OwnerDocument.CreateAttribute("ISOBJECTTYPE");
                    // The renamed element keeps its original template element name in
                    // ISOBJECTTYPE.
                    typeNode.Value = ((XmlNode)treenode.Tag).Name;
                    n.Attributes.Append(typeNode as XmlAttribute);
                }

                ParentNode.AppendChild(n);
            }
            else
                n = ParentNode.OwnerDocument.ImportNode(((XmlNode)treenode.Tag), false);

            // Replaces any stored state with the current one as "True" or "False", which
            // AssignNodeToTree reads back through TreeChecked when the template is opened again.
            if (n.Attributes["TreeChecked"] != null) n.Attributes.RemoveNamedItem("TreeChecked");
            XmlNode atributeTreeChecked = n.OwnerDocument.CreateAttribute("TreeChecked");
            atributeTreeChecked.Value = treenode.Checked.ToString();
            n.Attributes.SetNamedItem(atributeTreeChecked);

            // Only the top element stores the displayed tree text as TreeName and the user's
            // template name as Description.
            if (isTop)
            {
                if (n.Attributes["TreeName"] != null) n.Attributes.RemoveNamedItem("TreeName");
                XmlNode atributeTreeName = n.OwnerDocument.CreateAttribute("TreeName");
                atributeTreeName.Value = treenode.Text;
                n.Attributes.SetNamedItem(atributeTreeName);

                if (n.Attributes["Description"] != null) n.Attributes.RemoveNamedItem("Description");
                XmlNode atributeTreeDescription = n.OwnerDocument.CreateAttribute("Description");
                atributeTreeDescription.Value = Name;
                n.Attributes.SetNamedItem(atributeTreeDescription);
            }
            ParentNode.AppendChild(n);

            // Children are copied with isTop false and an empty name; their returned names are
            // null and are discarded.
            for (int i = 0; i < treenode.Nodes.Count; i++)
                AssignNodeToNewDocumentEx(treenode.Nodes[i], n, false, string.Empty);

            return nodeName;
        }
        private void AssignNodeToNewDocument(TreeNode tree, XmlNode ParentNode)
        {
            try
            {
                // An unchecked node is dropped together with its whole subtree; CheckParent keeps
                // every checked node's ancestors checked, so checked leaves are still reached.
                if ((tree.Checked))
                {
                    // A shallow import copies the element with its attributes only; its children
                    // come from the recursion over tree nodes.
                    XmlNode n = ParentNode.OwnerDocument.ImportNode(((XmlNode)tree.Tag), false) as XmlNode;
                    ParentNode.AppendChild(n);

                    for (int i = 0; i < tree.Nodes.Count; i++)
                        AssignNodeToNewDocument(tree.Nodes[i], n);

                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }

        }
        /// <summary>
        /// nastaví potomkům stejné zaškrtnutí, jaké má daný prvek
        /// </summary>
        /// <param name="Parent"></param>
        private void checkChilds(TreeNode Parent)
        {
            try
            {
                // Each assignment raises AfterCheck, which _Checking turns into a no-op, so this
                // recursion alone pushes the state down to every descendant.
                foreach (TreeNode node in Parent.Nodes)
                {
                    node.Checked = Parent.Checked;
                    checkChilds(node);
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);

            }
        }
        /// <summary>
        /// zajistí zaškrtnutí předků pokud má být daný prvek zaškrtnutý
        /// </summary>
        /// <param name="node"></param>
        private void CheckParent(TreeNode node)
        {
            try
            {
                // Walks up to the root and checks every ancestor; nothing here ever unchecks a
                // parent.
                if (node.Parent != null)
                {
                    node.Parent.Checked = true;
                    CheckParent(node.Parent);
                }

            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }
        /// <summary>
        /// vrací klíč do csv exportu
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="treeNode"></param>
        /// <returns></returns>
        public static string GetCSVName(String Name, TreeNode treeNode)
        {
            // Prefixes the element names of ancestors above the root level. For a tree EXPORT >
            // Item > Price, Price yields "Item_Price"; a level-1 node keeps its own name.
            if (treeNode.Parent != null && treeNode.Parent.Level != 0)
            {
                XmlNode x = treeNode.Parent.Tag as XmlNode;
                Name = GetCSVName(x.Name + "_" + Name, treeNode.Parent);
            }

            return Name;
        }
        /// <summary>
        /// zajišťuje že jméno šablony není duplicitní
        /// </summary>
        /// <param name="stringID">hledané jméno</param>
        /// <returns>ok</returns>
        private bool CheckDuplicityName(ref String stringID)
        {
            // Names are compared with the combo entries case-insensitively; an empty name also
            // forces the prompt, but only when the combo holds at least one entry.
            bool isOk = true;
            for (int i = 0; i < cbTemplates.Items.Count; i++)
                if (((ExchangeTemplates.MyDictEntry)(cbTemplates.Items[i])).Value.ToLower() == stringID.ToLower() || stringID == String.Empty)
                {
                    InputQueryForm iForm = new InputQueryForm();
                    iForm.Text = iForm.ThinPanel.Text = "Uložení nové šablony exportu";
                    iForm.TopMost = true;
                    iForm.LabeledEdit.Text = stringID;
                    iForm.LabeledEdit.Tag = "nova šablona";
                    iForm.LabeledEdit.LabelText = "Šablona s vybraným názvem existuje!\nNázev šablony";
                    iForm.ButtonOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(10);
                    iForm.ButtonCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(13);
                    // After OK the new name is checked again recursively and written back to the
                    // caller through ref; Cancel returns false and nothing is saved.
                    if (iForm.ShowDialog() == DialogResult.OK)
                    {
                        stringID = iForm.LabeledEdit.Text;
                        isOk = CheckDuplicityName(ref stringID);
                    }
                    else
                        isOk = false;
                    // Stops at the first clash, since the recursive call has already checked the
                    // new name against all entries.
                    break;
                }

            return isOk;
        }
        /// <summary>
        /// znovunačtení konfiguračního xml souboru
        /// </summary>
        /// <param name="OnlyForOneLang"></param>
        internal void RefreshXmlConfig(bool OnlyForOneLang)
        {
            try
            {
                // Unconditional reread; _FileType is left unchanged.
                exchangeTemplates.ReadXmlConfig(OnlyForOneLang);
            }
            catch (System.Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);

            }
        }
        #region Eventy
        /// <summary>
        /// zapne automatické zaškrtávání potomků a předků
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (!_Checking)
                {
                    _Checking = true;
                    checkChilds(e.Node);
                    // Only checking climbs to the ancestors; unchecking leaves them checked while
                    // still clearing the descendants.
                    if (e.Node.Checked)
                        CheckParent(e.Node);
                    _Checking = false;
                }
            }
            catch (Exception exc)
            {

                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        private void treeView1_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // Refuses check changes on root-level nodes.
                if (e.Node.Level == 0)
                    e.Cancel = true;
            }
            catch (Exception exc)
            {

                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
        }
        /// <summary>
        /// naplní záložku info informacemi poskytnutými ve standardní konfiguraci
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {


                // Shows the node's text, its name in the output document, and its TreeDescription;
                // ExportData must already be set by LoadConfig.
                lTreeFieldName.Text = treeView1.SelectedNode.Text;

                XmlNode n = treeView1.SelectedNode.Tag as XmlNode;

                if (ExportData.ExportFile == EnumExchangeFile.XML)
                {
                    // XML exports use the element name alone; all other types use the
                    // underscore-joined path from GetCSVName.
                    lFieldName.Text = n.Name;
                }
                else
                {
                    lFieldName.Text = GetCSVName(n.Name, treeView1.SelectedNode);
                }
                lNodeDescript.Text = (string)StaticFunctions.GetAttributeValue(n, "TreeDescription", typeof(string), string.Empty);
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cbTemplates.SelectedItem != null)
                {
                    ExchangeTemplates.MyDictEntry i = ((ExchangeTemplates.MyDictEntry)(cbTemplates.SelectedItem));
                    // The entry's Key is used as an XPath relative to the document root;
                    // btnDeleteSchema_Click matches the same Key against element names.
                    XmlNode Node = exchangeTemplates.Document.DocumentElement.SelectSingleNode(i.Key.ToString());
                    if (Node != null)
                    {
                        // The tree is cleared only when the element is found; otherwise the
                        // previous tree remains and is shown below.
                        Tree.Nodes.Clear();
                        AssignNodeToTree(Node, Tree.Nodes, null);
                    }
                    Tree.ExpandAll();

                    // Built-in templates cannot be overwritten or deleted from this page.
                    btnDeleteSchema.Enabled = !i.BuiltIn;
                    btnSaveSchema.Enabled = !i.BuiltIn;

                    Tree.TopNode = Tree.Nodes[0];
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void UserExport1_Load(object sender, EventArgs e)
        {
            try
            {
                // Localized captions are fetched by numeric text id, and the buttons are then
                // sized to fit them.
                lblSelectExportSchema.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2795);
                lblArray.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2799);
                lblDocumentName.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2800);
                lblDescription.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2801);
                btnSaveSchema.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2796);
                btnSaveSchema.Width = btnSaveSchema.PreferredSize.Width;
                btnSaveAs.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2797);
                btnSaveAs.Width = btnSaveAs.PreferredSize.Width;
                btnDeleteSchema.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2798);
                btnDeleteSchema.Width = btnDeleteSchema.PreferredSize.Width;
                // Lays the buttons out left to right with 5-pixel gaps; for example, Save at Left
                // 3 with preferred width 62 puts Save As at 70.
                btnSaveAs.Left = btnSaveSchema.Left + btnSaveSchema.PreferredSize.Width + 5;
                btnDeleteSchema.Left = btnSaveAs.Left + btnSaveAs.PreferredSize.Width + 5;
                // Widens the combo box so it ends at the right edge of the delete button.
                cbTemplates.Width = btnDeleteSchema.Left - cbTemplates.Left + btnDeleteSchema.Width;
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        private void btnDeleteSchema_Click(object sender, EventArgs e)
        {
            try
            {
                if (cbTemplates.SelectedItem != null)
                {
                    ExchangeTemplates.MyDictEntry i = ((ExchangeTemplates.MyDictEntry)(cbTemplates.SelectedItem));
                    if (!i.BuiltIn)
                    {
                        // Removes the selected user template's element from the user template
                        // document and writes that document back with an empty node name.
                        XmlDocument d = exchangeTemplates.ReadOwnSchemas();
                        foreach (XmlNode node in d.DocumentElement.ChildNodes)
                            if (i.Key == node.Name)
                            {
                                d.DocumentElement.RemoveChild(node);
                            }
                        exchangeTemplates.WriteOwnSchemas(d, String.Empty);
                    }
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        /// <summary>
        /// Save As: asks for a new name (default "nova šablona"), resolves clashes through
        /// CheckDuplicityName, then appends the whole current tree as a new user template.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                InputQueryForm iForm = new InputQueryForm();
                iForm.Text = iForm.ThinPanel.Text = "Uložení nové šablony exportu";
                iForm.TopMost = true;
                iForm.LabeledEdit.Text = "nova šablona";
                iForm.LabeledEdit.Tag = "nova šablona";
                iForm.LabeledEdit.LabelText = "zadejte název nové šablony";
                iForm.ButtonOK.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(10);
                iForm.ButtonCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(13);

                if (iForm.ShowDialog() == DialogResult.OK)
                {
                    string stringID = iForm.LabeledEdit.Text;
                    if (CheckDuplicityName(ref stringID))
                    {
                        XmlDocument d = exchangeTemplates.ReadOwnSchemas();
                        // pokud je to prvni schema, tak vlozim XML
                        if (d.DocumentElement == null)
                        {
                            XmlDeclaration xmldecl;
                            // An empty document gets a windows-1250 declaration and an EXPORT
                            // root; the declaration is inserted before the root because it must
                            // come first in the document.
                            xmldecl = d.CreateXmlDeclaration("1.0", "windows-1250", null);
                            d.AppendChild(d.CreateElement("EXPORT"));
                            d.InsertBefore(xmldecl, d.DocumentElement);
                        }
                        string nodeName;
                        d = FillXmlSchemaEx(d, stringID, out nodeName);
                        exchangeTemplates.WriteOwnSchemas(d, nodeName);
                    }
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }

        private void btnSaveSchema_Click(object sender, EventArgs e)
        {
            try
            {
                if (cbTemplates.SelectedItem != null)
                {
                    ExchangeTemplates.MyDictEntry i = ((ExchangeTemplates.MyDictEntry)(cbTemplates.SelectedItem));
                    if (!i.BuiltIn)
                    {
                        // Save replaces the selected user template: its old element is removed,
                        // and the current tree is appended under a new generated name with the
                        // same display name, i.Value.
                        XmlDocument d = exchangeTemplates.ReadOwnSchemas();
                        foreach (XmlNode node in d.DocumentElement.ChildNodes)
                            if (i.Key == node.Name)
                            {
                                d.DocumentElement.RemoveChild(node);
                            }
                        string nodeName;
                        FillXmlSchemaEx(d, i.Value, out nodeName);
                        exchangeTemplates.WriteOwnSchemas(d, nodeName);
                    }
                }
            }
            catch (Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);
            }
        }
        #endregion
        /// <summary>
        /// naplní data exportu parametry získanými z okna
        /// </summary>
        public void FillData()
        {
            try
            {
                // The schema is reset to an empty EXPORT root before filling, so repeated calls do
                // not pile up old nodes; FillXmlSchema returns the same document instance.
                ExportData.ExportSchemaPath = fileExport;

                ExportData.ExportXmlSchema.InnerXml = "<EXPORT />";
                ExportData.ExportXmlSchema = FillXmlSchema(ExportData.ExportXmlSchema);
            }
            catch (System.Exception exc)
            {
                ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure);

            }
        }

        bool IWizzardItem.ValidateForm()
        {
            // Always reports valid; any failure inside FillData is only logged.
            FillData();
            return true;
        }
    }
}
