using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
    /// <summary>
    /// Okno dialogu pro nastavení datových polí, které se mají načíst ze zdrojového souboru 
    /// </summary>
    public partial class ImportColumnDef : Form
    {
        /// <summary>
        /// Všechny uzly bez přiřazení
        /// </summary>
        private List<CSVNode> allNodes = null;

        /// <summary>
        /// Proměnná znázorňující, je-li CheckedListBox naplněn daty či nikoli.
        /// </summary>
        public bool DataLoad = false;

        /// <summary>
        /// Výchozí element (při výběru v ListBoxu)
        /// </summary>
        private CSVNode SelectedNode = null;

        /// <summary>
        /// Inicializace dialogu pro nastavení datových polí, které se mají načíst ze zdrojového souboru
        /// </summary>
        public ImportColumnDef()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Datové pole, které je součástí zdrojového souboru
        /// </summary>
        private CSVRootNode _RootNode;
        /// <summary>
        /// Datové pole, které je součástí zdrojového souboru
        /// </summary>
        public CSVRootNode RootNode
        {
            // Must be set before the dialog is shown; the load walks this tree and throws if it is
            // null.
            get { return _RootNode; }
            set { _RootNode = value; }
        }

        /// <summary>
        /// Vybraná definice sloupce CSV souboru
        /// </summary>
        private csvmapping.CSVField _SelCSVField;
        /// <summary>
        /// Vybraná definice sloupce CSV souboru
        /// </summary>
        public csvmapping.CSVField SelCSVField
        {
            // Must be set before the dialog is shown; its FieldIndex decides which binds count as
            // ticked for this dialog.
            get { return _SelCSVField; }
            set { _SelCSVField = value; }
        }

        /// <summary>
        /// Seznam položek sloupců CSV souboru
        /// </summary>
        private csvmapping.CSVField[] _CSVFields;
        /// <summary>
        /// Seznam položek sloupců CSV souboru
        /// </summary>
        public csvmapping.CSVField[] CSVFields
        {
            // Indexed by Bind.ListIndex, so it must hold an entry for every index a node's bind
            // can carry.
            get { return _CSVFields; }
            set { _CSVFields = value; }
        }

        /// <summary>
        /// Při načtení dialogu importu datových polí
        /// </summary>
        /// <param name="sender">objekt, který metodu zavolal</param>
        /// <param name="e">událost, která se nastala</param>
        private void ImportColumnDef_Load(object sender, EventArgs e)
        {
            //Seznam všech položek
            allNodes = new List<CSVNode>();
            // Ticking items while loading raises ItemCheck and may raise CheckedChanged; this flag
            // keeps those handlers from creating new binds or changing the reference field for
            // what is only the saved state.
            DataLoad = true;
            tpHeader.Text = String.Format(InstanceInfo.Infrastructure.LanguageManager.GetString(2823), this.SelCSVField.DisplayName);
            AddNodeToList(this._RootNode);
            // With nothing ticked for this column, the first listed node is selected, so the load
            // throws if no node is listed; this setter also fires SelectedIndexChanged, which
            // fills the detail panel.
            lNodes.SelectedItem = this.SelectedNode == null ? lNodes.Items[0] : this.SelectedNode;
            
            //Naplnění položek
            foreach (CSVNode item in lNodes.Items)
            {
                // allNodes is filled from the list after the tree walk, so it holds the same
                // flattened order that the search filter and RefreshNodeList later rebuild from.
                allNodes.Add(item);
            }

            DataLoad = false;
        }

        /// <summary>
        /// Metoda obnoví seznam prvků zobrazovaných v seznamu nodů
        /// </summary>
        private void RefreshNodeList()
        {
            CSVNode selItem = lNodes.SelectedItem as CSVNode;
            lNodes.Items.Clear();
            lNodes.Items.AddRange(allNodes.ToArray());
            for (int i = 0; i < lNodes.Items.Count; i++)
            {
                CheckBind(lNodes.Items[i] as CSVNode, i);
            }
            // Restores the selection after the rebuild; if the item was filtered out, the setter
            // clears it.
            lNodes.SelectedItem = selItem;
        }

        /// <summary>
        /// Metoda přidá node do seznamu
        /// </summary>
        /// <param name="Node">node, který se má přidat</param>
        private void AddNodeToList(CSVNode Node)
        {
            // Object nodes only group their children and are never listed, but their children are
            // still walked; a disabled non-object node is hidden while its children are still
            // walked too.
            if (Node.ItemTypeEnum != CSVNode.EnumObjectType.ISOBJECTBASE)
            {
                if (!Node.TreeDisabled)
                {
                    int indx = lNodes.Items.Add(Node);
                    CheckBind(Node, indx);
                }
            }
            for (int i = 0; i < Node.ChildNodes.Count; i++)
            {
                AddNodeToList(Node.ChildNodes[i]);
            }
        }

        /// <summary>
        /// Metoda zajistí synchronizaci zatrhnutí položek CheckListBoxu a uzlu sloupce CSV souboru.
        /// </summary>
        /// <param name="Node">uzel sloupce CSV souboru</param>
        /// <param name="indx">index sloupce CSV souboru v CheckedListBoxu</param>
        private void CheckBind(CSVNode Node, int indx)
        {
            if (Node.Bind != null)
            {
                // A node bound to another CSV column stays unticked here, so the list shows only
                // the mappings of the column being edited.
                if (Node.Bind.ListIndex == _SelCSVField.FieldIndex)
                {
                    lNodes.SetItemCheckState(indx, CheckState.Checked);
                    // The first ticked node found becomes the initial selection; later ones never
                    // replace it.
                    if (this.SelectedNode == null) this.SelectedNode = Node;
                }
            }
        }

        /// <summary>
        /// Automaticky převedeme CSVNode položku na string pomocí jeho hodnoty vlastnosti DisplayName.
        /// </summary>
        /// <param name="sender">objekt, který metodu zavolal</param>
        /// <param name="e">argument události převodu z objektu CSVNode na text</param>
        private void lNodes_Format(object sender, ListControlConvertEventArgs e)
        {
            if (!(e.ListItem == null || !(e.ListItem is CSVNode)))
            {
                e.Value = (e.ListItem as CSVNode).DisplayName;
            }
        }

        /// <summary>
        /// Při výběru sloupce CSV souboru
        /// </summary>
        /// <param name="sender">objekt, který metodu zavolal</param>
        /// <param name="e">argument události výběru sloupce CSV souboru</param>
        private void lNodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lNodes.SelectedItem != null)
            {
                CSVNode node = lNodes.SelectedItem as CSVNode;
                // The detail panel is editable only when the node is bound to this column; a node
                // bound to another column still shows that column as its source, read-only.
                spCont.Panel2.Enabled = node.Bind != null && node.Bind.ListIndex == _SelCSVField.FieldIndex;
                gpProperty.Text = String.Format(gpProperty.Tag.ToString(), node.DisplayName);
                lbDescription.Text = node.Description;
                if (node.Bind != null)
                    lbSourceData.Text = this.CSVFields[node.Bind.ListIndex].DisplayName;
                else
                    lbSourceData.Text = String.Empty;
                lbDataType.Text = node.SubType.Name;
                // Bindings are cleared before each add because a control accepts only one binding
                // per property, and the old ones still point to the previous node.
                lbDefaultValue.DataBindings.Clear();
                lbDefaultValue.DataBindings.Add(new Binding("Text", node, "DefaultValue"));
                lbFormatData.DataBindings.Clear();
                lbFormatData.DataBindings.Add(new Binding("Text", node, "FormatData"));
                // Every listed node is expected to have a parent, since this line reads the
                // parent's name.
                cbReferField.Text = String.Format(cbReferField.Tag.ToString(), node.ParentNode.DisplayName);
                cbReferField.DataBindings.Clear();
                bool load = DataLoad;
                DataLoad = true;
                if (node.Bind != null)
                    cbReferField.Checked = node.Bind.IsRefer;
                else
                    cbReferField.Checked = false;
                DataLoad = load;
            }
        }

        /// <summary>
        /// V případě aktualizace seznamu
        /// </summary>
        /// <param name="sender">objekt, který metodu zavolal</param>
        /// <param name="e">argument události aktualizace seznamu CSV souboru</param>
        private void lNodes_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!DataLoad)
            {
                if (e.NewValue != e.CurrentValue)
                {
                    CSVNode node = (lNodes.Items[e.Index] as CSVNode);
                    switch (e.NewValue)
                    {
                        case CheckState.Checked:
                            // Ticking rebinds the node to this column and replaces any bind it had
                            // to another column.
                            node.Bind = new Bind(node.XmlNode, SelCSVField.FieldIndex);
                            // A unique-ID node becomes the reference field as soon as it is
                            // ticked; this relies on the change of cbReferField running its own
                            // handler against the selected item.
                            if (node is CSVUniqueIDNode) cbReferField.Checked = true;
                            break;
                        case CheckState.Unchecked:
                            // Unticking a node that was the reference clears its parent's
                            // ReferNode before the bind is dropped, so the parent does not keep
                            // pointing at an unbound node.
                            if (node.Bind.IsRefer)
                            {
                                node.ParentNode.ReferField = null;
                                node.ParentNode.ReferNode = null;
                            }
                            node.Bind = null;
                            break;
                    }
                    // ItemCheck fires before the new state is stored, so the panel state is taken
                    // from e.NewValue and not from the list.
                    spCont.Panel2.Enabled = e.NewValue == CheckState.Checked;
                }
            } 
        }

        /// <summary>
        /// Při zatržení, že se bude jednat o referenční pole pro importovaný objekt
        /// </summary>
        /// <param name="sender">objekt, který metodu zavolal</param>
        /// <param name="e">argument události zatržení pole jakožto referenčního</param>
        private void cbReferField_CheckedChanged(object sender, EventArgs e)
        {
            if (!DataLoad && lNodes.SelectedIndex >= 0)
            {
                CSVNode node = lNodes.Items[lNodes.SelectedIndex] as CSVNode;
                switch (cbReferField.CheckState)
                {
                    case CheckState.Checked:
                        // ReferField stores the column name, so it always follows the column this
                        // dialog edits.
                        node.ParentNode.ReferField = SelCSVField.ColumnName;
                        if (node.ParentNode.ReferNode != null)
                        {
                            // Only one reference node per parent: the previous one loses its flag
                            // before this node takes its place.
                            node.ParentNode.ReferNode.Bind.IsRefer = false;
                        }
                        node.ParentNode.ReferNode = node;
                        node.Bind.IsRefer = true;
                        break;
                    case CheckState.Unchecked:
                        // Unticking clears the parent's reference only if this node holds it, so
                        // it never clears one set by another node.
                        if (node.ParentNode.ReferNode == node)
                        {
                            node.ParentNode.ReferField = null;
                            node.ParentNode.ReferNode = null;
                            if (node.Bind != null)
                                node.Bind.IsRefer = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// V případě, že se kurzor myši přesune mimo ohraničující obdélník CheckedListBoxu
        /// </summary>
        /// <param name="sender">objekt, který metodu zavolal</param>
        /// <param name="e">argument události opuštění CheckedListBoxu</param>
        private void lNodes_Leave(object sender, EventArgs e)
        {
            // The edited values are written back only for a ticked item, so default value and
            // format are never stored on unbound nodes.
            if (lNodes.SelectedIndex >= 0 && lNodes.GetItemChecked(lNodes.SelectedIndex))
            {
                CSVNode node = lNodes.Items[lNodes.SelectedIndex] as CSVNode;
                node.FormatData = lbFormatData.Text.Trim();
                node.DefaultValue = lbDefaultValue.Text.Trim();
            }
        }

        /// <summary>
        /// V případě, že se kurzor myši přesune mimo pole pro formát dat uzlu
        /// </summary>
        /// <param name="sender">objekt, který metodu zavolal</param>
        /// <param name="e">argument události opuštění pole</param>
        private void lbFormatData_Leave(object sender, EventArgs e)
        {
            if (lNodes.SelectedIndex >= 0 && lNodes.GetItemChecked(lNodes.SelectedIndex))
            {
                CSVNode node = lNodes.Items[lNodes.SelectedIndex] as CSVNode;
                if (node != null)
                    node.FormatData = lbFormatData.Text.Trim();
            }
        }

        /// <summary>
        /// V případě, že se kurzor myši přesune mimo pole pro výchozí hodnotu uzlu
        /// </summary>
        /// <param name="sender">objekt, který metodu zavolal</param>
        /// <param name="e">argument události opuštění pole</param>
        private void lbDefaultValue_Leave(object sender, EventArgs e)
        {
            if (lNodes.SelectedIndex >= 0 && lNodes.GetItemChecked(lNodes.SelectedIndex))
            {
                CSVNode node = lNodes.Items[lNodes.SelectedIndex] as CSVNode;
                if (node != null)
                    node.DefaultValue = lbDefaultValue.Text.Trim();
            }
        }

        /// <summary>
        /// Při vstupu zpět a umístění kurzoru nad seznam CSV sloupců
        /// </summary>
        /// <param name="sender">objekt, který metodu zavolal</param>
        /// <param name="e">argument události umístění kurzoru do CheckedListBoxu</param>
        private void lNodes_MouseHover(object sender, EventArgs e)
        {
            // A failing focus call is ignored, so hovering can never raise an error from this
            // handler.
            try
            {
                (sender as AVCheckedListBox).Focus();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Při změně v centrálním vyhledávacím poli nad CheckListBoxem
        /// </summary>
        /// <param name="sender">objekt, který metodu zavolal</param>
        /// <param name="e">argument události změny textu ve vyhledávacím poli</param>
        private void txbSearch_TextChanged(object sender, EventArgs e)
        {
            // The list is rebuilt from allNodes, so the tick state is set again below from the
            // binds and not kept from the old items.
            lNodes.Items.Clear();

            // Both sides are lowered and stripped of diacritics, so a search without accents still
            // matches an accented name; an empty search lists every node.
            String search = StringUtils.RemoveDiacriticsStr(txbSearch.Text.ToLower());

            foreach (CSVNode item in allNodes)
            {
                if (StringUtils.RemoveDiacriticsStr(item.DisplayName.ToLower()).Contains(search.ToLower())) lNodes.Items.Add(item);
            }

            // Ticking here also raises ItemCheck, but these nodes are already bound to this
            // column, so the handler only rebuilds the same bind and re-enables the panel.
            for (int i = 0; i < lNodes.Items.Count; i++)
            {
                CheckBind(lNodes.Items[i] as CSVNode, i);
            }
        }

        /// <summary>
        /// V případě, že se stiskne v textovém poli klávesa
        /// </summary>
        /// <param name="sender">objekt, který metodu zavolal</param>
        /// <param name="e">argument události stisku klávesy</param>
        private void txbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape clears the search, which restores the full list; Down and Enter move focus to
            // the list only when it has items.
            if (e.KeyValue == 27)
                txbSearch.Clear();
            else if((e.KeyValue == 40 || e.KeyValue == 13) && lNodes.Items.Count > 0)
                lNodes.Focus();
        }

    }
}
