/*
 * Base menu that fills its items from a tree returned by the shop manager. CreateChildControls
 * clears the controls and items, runs GetMenu, and then instantiates the optional Header template
 * into a container before the menu adds its own children. Subclasses must override MenuName,
 * SetUrl and GetTreeNodeName, because the base versions throw.
 */
using System;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Web.UI;
using Quaretix.InShop.ShopManager;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules
{
    public class InshopBaseMenu : Menu, INamingContainer
    {
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DefaultValue(null)]
        [Browsable(false)]
        public ITemplate Header
        {
            get { return _Header; }
            set { _Header = value; }
        }

        public override ControlCollection Controls
        {
            get
            {
                // Reading Controls forces the items and header to be built first.
                EnsureChildControls();
                return base.Controls;
            }
        }


        protected override void CreateChildControls()
        {
            // Remove all existing controls	
            Controls.Clear();
            // Items are cleared as well, so a rebuild does not append the tree a second time.
            Items.Clear();
            GetMenu();
            if (_Header != null)
            {
                _HeaderContainer = new Container();
                _Header.InstantiateIn(_HeaderContainer);
                Controls.Add(_HeaderContainer);
            }
            base.CreateChildControls();
        }

        protected void GetMenu()
        {
            // The page is checked by the full interface name; any other page type stops the build
            // with an exception.
            if (this.Page.GetType().GetInterface("Quaretix.InShop.ShopManager.IInShopBasePage") == null)
                throw new Exception("Control must be placed on IInShopBasePage control!");

            // The tag named by MenuName is processed with parameters taken from this control. Any
            // result that is not a Tree leaves the menu with no items.
            object result = ((IInShopBasePage)this.Page).ShopManager.ProcessTag(this.MenuName, ((IInShopBasePage)this.Page).ShopManager.GetTagParams(this));
            if (result is Quaretix.InShop.BusinessLayer.Tree)
            {
                PopulateNodes((Quaretix.InShop.BusinessLayer.Tree)result);
            }
        }

        public virtual string MenuName
        {
            get { throw new Exception("Nod defined treeName!"); }
        }

        public virtual string SetUrl(TreeItem item)
        {
            throw new Exception("Nod defined setUrl!");
        }

        private void PopulateNodes(Tree tree)
        {
            // The tree's root is not turned into an item itself; its children become the top-level
            // items.
            PopulateNodes(tree, this.Items);
        }

        /// <summary>
        /// Recurses depth first. Each sub item becomes a MenuItem that takes its text from the
        /// subclass, its value from the data object's primary key and its URL from SetUrl. Its own
        /// sub items go into that item's ChildItems, and a leaf with Count 0 adds nothing more.
        /// </summary>
        private void PopulateNodes(Quaretix.InShop.BusinessLayer.TreeItem treeItem, System.Web.UI.WebControls.MenuItemCollection menuItems)
        {
            MenuItem Item;
            Quaretix.InShop.BusinessLayer.TreeItem subTreeItem;
            for (int i = 0; i < treeItem.Count; i++)
            {
                subTreeItem = (Quaretix.InShop.BusinessLayer.TreeItem)treeItem.GetSubItem(i);
                Item = new MenuItem();
                Item.Text = GetTreeNodeName(subTreeItem);
                Item.Value = subTreeItem.Dataobject.PrimaryKey.ToString();
                Item.NavigateUrl = this.SetUrl(subTreeItem);
                menuItems.Add(Item);
                PopulateNodes(subTreeItem, Item.ChildItems);
            }
        }

        protected virtual string GetTreeNodeName(Quaretix.InShop.BusinessLayer.TreeItem treeItem)
        { throw new Exception("Not implemented function GetTreeNodeName!"); }

        private Container _HeaderContainer = null;
        ITemplate _Header = null;



    }
}
