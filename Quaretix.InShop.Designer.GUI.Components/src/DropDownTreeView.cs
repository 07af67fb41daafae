/*
 * A tree view that mirrors a tree of pattern nodes and edits each node's value through a drop-down
 * list placed over the clicked node. CreateTreeNodes rebuilds the nodes from a pattern tree. A
 * click adds the node's combo box as a child control, and choosing or closing the list removes it
 * again. The chosen item is written into the pattern node through SetupNodeValue, which raises
 * ValueChanged. A separate button class cannot be selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.GUI.Components
{
    public class DropDownTreeView : TreeView
    {
        public event EventHandler<ValueChangedEventArgs> ValueChanged;
        private DropDownTreeNode currentNode;
        private bool showComboBox;
        public DropDownTreeView()
        {
            currentNode = null;
            showComboBox = true;
            // Expanding or collapsing clears the flag, so the click that caused it opens no
            // drop-down; OnNodeMouseClick sets it back afterwards.
            BeforeCollapse += (sender, e) => { showComboBox = false; };
            BeforeExpand += (sender, e) => { showComboBox = false; };
        }

        /// <summary>
        /// Walks the nodes at every depth and writes the value into each DropDownTreeNode, raising
        /// one ValueChanged per node.
        /// </summary>
        public void SetToAll(object value)
        {
            foreach (TreeNode node in Nodes)
            {
                SetupNodeValue(node, value);
                SetupChildNodesValue(node, value);
            }
        }

        protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
        {
            if (showComboBox && e.Node is DropDownTreeNode)
            {
                currentNode = (DropDownTreeNode)e.Node;
                Controls.Add(currentNode.ComboBox);
                // Shifts the box up and left by one pixel to cover the node, with a fixed width of
                // 150.
                currentNode.ComboBox.SetBounds(currentNode.Bounds.X - 1, currentNode.Bounds.Y - 1, 150, currentNode.Bounds.Height);
                currentNode.ComboBox.SelectedItem = currentNode.PatternNode.SetValue;
                // These handlers are added on each open and removed in HideComboBox, so they don't
                // pile up across clicks.
                currentNode.ComboBox.SelectedValueChanged += new EventHandler(ComboBox_SelectedValueChanged);
                currentNode.ComboBox.DropDownClosed += new EventHandler(ComboBox_DropDownClosed);
                currentNode.ComboBox.Show();
                // Opening the list at once lets a single click show the choices.
                currentNode.ComboBox.DroppedDown = true;
            }
            showComboBox = true;
            base.OnNodeMouseClick(e);
        }

        private void ComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            HideComboBox();
        }

        private void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            HideComboBox();
        }

        public void CreateTreeNodes(DropDownTreeViewPatternNode item)
        {
            Nodes.Clear();
            CreateTreeNodes(item, Nodes);
        }

        /// <summary>
        /// A hidden pattern node adds no tree node, and its children go into the parent's
        /// collection. For example, an invisible root with two visible children gives two top-level
        /// nodes.
        /// </summary>
        private void CreateTreeNodes(DropDownTreeViewPatternNode item, TreeNodeCollection treeNodeCollection)
        {
            TreeNodeCollection currentTreeNodeCollection;
            if (item.Visible)
            {
                var node = new DropDownTreeNode();
                node.PatternNode = item;
                node.Text = item.DisplayText;
                SetupNodeValue(node, item.SetValue);
                node.ExpandAll();
                node.ComboBox.DataSource = item.AvailableValues;
                node.ComboBox.SelectedItem = item.SetValue;
                treeNodeCollection.Add(node);
                currentTreeNodeCollection = node.Nodes;
            }
            else
                currentTreeNodeCollection = treeNodeCollection;

            foreach (DropDownTreeViewPatternNode node in item.Items)
            {
                CreateTreeNodes(node, currentTreeNodeCollection);
            }
        }

        private void HideComboBox()
        {
            if (currentNode != null)
            {
                // Unsubscribing first keeps Hide and the DroppedDown reset below from re-entering
                // this method through the same events.
                currentNode.ComboBox.SelectedValueChanged -= new EventHandler(ComboBox_SelectedValueChanged);
                currentNode.ComboBox.DropDownClosed -= new EventHandler(ComboBox_DropDownClosed);
                // If nothing is selected, the stored value stays as it was.
                if (currentNode.ComboBox.SelectedItem != null)
                {
                    SetupNodeValue(currentNode, currentNode.ComboBox.SelectedItem);
                }
                currentNode.ComboBox.Hide();
                currentNode.ComboBox.DroppedDown = false;
                Controls.Remove(currentNode.ComboBox);
                // With no current node, later calls do nothing until the next click.
                currentNode = null;
            }
        }

        /// <summary>
        /// Non-DropDownTreeNode nodes are ignored. ValueChanged fires even when the new value
        /// equals the old one.
        /// </summary>
        public void SetupNodeValue(TreeNode node, object value)
        {
            if (node is DropDownTreeNode)
            {
                var ddNode = (DropDownTreeNode)node;
                var e = new ValueChangedEventArgs();
                e.OldValue = ddNode.PatternNode.SetValue;
                e.NewValue = value;
                e.DropDownTreeNode = ddNode;

                ddNode.PatternNode.SetValue = value;
                OnValueChanged(e);
            }
        }

        /// <summary>
        /// Descends only through DropDownTreeNode parents, so the children of a plain TreeNode are
        /// skipped.
        /// </summary>
        private void SetupChildNodesValue(TreeNode node, object value)
        {
            var ddNode = node as DropDownTreeNode;
            if (ddNode == null) return;
            foreach (TreeNode childNode in ddNode.Nodes)
            {
                SetupNodeValue(childNode, value);
                ddNode = childNode as DropDownTreeNode;
                if (ddNode == null) continue;
                SetupChildNodesValue(childNode, value);
            }
        }

        protected void OnValueChanged(ValueChangedEventArgs e)
        {
            if (ValueChanged != null)
                ValueChanged(this, e);
        }
    }

    public class DropDownTreeNode : TreeNode
    {
        DropDownTreeViewPatternNode _patternNode;

        public DropDownTreeViewPatternNode PatternNode
        {
            get { return _patternNode; }
            set { _patternNode = value; }
        }
        private ComboBox _comboBox = new ComboBox();

        /// <summary>
        /// Forces DropDownList style on every get and set, so the user can only pick from
        /// AvailableValues.
        /// </summary>
        public ComboBox ComboBox
        {
            get {
                _comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                return _comboBox;
            }
            set
            {
                _comboBox = value;
                _comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            }
        }
    }
}

namespace Quaretix.InShop.Designer.GUI.Components
{
	public class PKHoverButton : System.Windows.Forms.Button
	{
		/// <summary>
		/// Clearing Selectable keeps the button from taking focus when clicked.
		/// </summary>
		public PKHoverButton()
		{
			SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
		}
	}

}
