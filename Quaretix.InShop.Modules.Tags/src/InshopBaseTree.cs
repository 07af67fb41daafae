/*
 * Base tree view that fills its nodes from a shop manager tree each time it renders. Render calls
 * GetTree, which collects this control's non-null public property values as parameters and
 * processes the tag named by TreeName. The returned tree is added as one expanded root node with
 * expanded descendants. Subclasses must override TreeName and GetTreeNodeName.
 */
using System;
using Quaretix.InShop.ShopManager;
using System.Web.UI.WebControls;
using Quaretix.InShop.BusinessLayer;
using System.Web.UI;

namespace Quaretix.InShop.Modules
{
    public class InshopBaseTree : TreeView
    {
        protected override void Render(HtmlTextWriter output)
        {
            // Any exception, including the one thrown by the base TreeName or GetTreeNodeName, is
            // caught and discarded, so the control writes nothing more from that point.
            try
            {
                GetTree();
                base.Render(output);
            }
            catch { }
        }

        protected void GetTree()
        {
            if (this.Page.GetType().GetInterface("Quaretix.InShop.ShopManager.IInShopBasePage") == null)
                throw new Exception("Control must be placed on IInShopBasePage control!");

            InShopModuleParametersTable parameters = null;
            object value;
            // Every public property, including those inherited from TreeView, whose value is not
            // null becomes a parameter keyed by its name. When no value is non-null, null is
            // passed instead of an empty table.
            System.Reflection.PropertyInfo[] properties = this.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo item in properties)
            {
                value = item.GetValue(this, null);
                if (value != null)
                {
                    if (parameters == null) parameters = new InShopModuleParametersTable();
                    parameters.Add(item.Name, value);
                }
            }

            object result = ((IInShopBasePage)this.Page).ShopManager.ProcessTag(this.TreeName, parameters);
            // A result that is not a Tree adds no nodes.
            if (result is Quaretix.InShop.BusinessLayer.Tree)
            {

                PopulateNodes((Quaretix.InShop.BusinessLayer.Tree)result);
            }
        }

        /// <summary>
        /// Unlike its children, the Tree itself becomes a single root node, and every node below it
        /// is added beneath that root.
        /// </summary>
        private void PopulateNodes(Quaretix.InShop.BusinessLayer.Tree tree)
        {
            TreeNode Item = CreateNode();
            Item.Text = GetTreeNodeName(tree);
            Item.Value = tree.Dataobject.PrimaryKey.ToString();
            Item.Expanded = true;
            this.Nodes.Add(Item);
            PopulateNodes(tree, Item.ChildNodes);
        }

        private void PopulateNodes(Quaretix.InShop.BusinessLayer.TreeItem treeItem, System.Web.UI.WebControls.TreeNodeCollection treeNodes)
        {
            TreeNode Item;
            Quaretix.InShop.BusinessLayer.TreeItem subTreeItem;
            for (int i = 0; i < treeItem.Count; i++)
            {
                subTreeItem = (Quaretix.InShop.BusinessLayer.TreeItem)treeItem.GetSubItem(i);
                // Nodes come from CreateNode, so a subclass that overrides it controls the node
                // type. Each child is expanded and filled recursively, depth first, so the whole
                // tree shows open.
                Item = CreateNode();
                Item.Text = GetTreeNodeName(subTreeItem);
                Item.Value = subTreeItem.Dataobject.PrimaryKey.ToString();
                Item.Expanded = true;
                treeNodes.Add(Item);
                PopulateNodes(subTreeItem, Item.ChildNodes);
            }
        }

        protected virtual string GetTreeNodeName(Quaretix.InShop.BusinessLayer.TreeItem treeItem)
        { throw new Exception("Not implemented function GetTreeNodeName!"); }

        public virtual string TreeName
        {
            get { throw new Exception("Not defined treeName!"); }
        }
    }
}
