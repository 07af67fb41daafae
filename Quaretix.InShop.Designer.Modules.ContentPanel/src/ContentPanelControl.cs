/*
 * Shows a tree of agenda items with a search box, a search result list and a pinned favorites
 * list. It stores favorites, the startup or last agenda and the splitter position in SQLConfig.
 * CreateTreeItems builds the tree and fills three dictionaries keyed by ItemID: list items for
 * searching, tree nodes, and the pinned clones. Choosing an agenda ends in a tree selection,
 * whether it comes from a click, a search result, a favorite or the startup setting. AfterSelect
 * then asks the core module to activate that agenda's module. Stored values are read when the tree
 * is built and on Load, and written back when the handle is destroyed; the remember-last flag is
 * written as soon as its menu item changes it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Favorites and search results hold ListViewItems while the tree holds TreeNodes; the integer
    /// ItemID kept in ListViewItem.Tag leads back to the node through relace.
    /// </summary>
    public class ContentPanelControl : UserControl
    {
        /// <summary>
        /// Maps ItemID to the list item used in search results. These same instances are added to
        /// ltvResult, which is why favorites get clones of them.
        /// </summary>
        private Dictionary<int, ListViewItem> mapping = new Dictionary<int, ListViewItem>();
        /// <summary>
        /// Maps ItemID to its tree node. It is used to jump from a list item, whose Tag is the
        /// ItemID, to the node, and by showAgenda to skip stored IDs that no longer exist.
        /// </summary>
        private Dictionary<int, TreeNode> relace = new Dictionary<int, TreeNode>();
        /// <summary>
        /// Maps ItemID to the clone shown in ltvFavorite; its keys are what gets saved as the
        /// favorites string.
        /// </summary>
        private Dictionary<int, ListViewItem> favoriteAgends = new Dictionary<int, ListViewItem>();
        /// <summary>
        /// Nesting counter: while it is above zero, PinToFavorite and UnpinToFavorite do not raise
        /// OnFavoritesChanged, so a bulk change raises it once at the end.
        /// </summary>
        private Int32 eventsLock = 0;

        ///<summary>Nastavení s uchovávanými agendami</summary>
        public static string SettingSection = string.Format("Modules.GUI.ContentPanelControl", Environment.MachineName, Environment.UserName);
        /// <summary>
        /// Each key ends with the machine and user names, e.g.
        /// LastAgendaSelectedItemID.&lt;machine&gt;.&lt;user&gt;, so each user on each machine
        /// keeps separate values.
        /// </summary>
        public static string LastAgendaSelectedItemIDKey = string.Format("LastAgendaSelectedItemID.{0}.{1}", Environment.MachineName, Environment.UserName);
        public static string StartupAgendaItemIDKey = string.Format("StartupAgendaItemIDKey.{0}.{1}", Environment.MachineName, Environment.UserName);
        public static string FavoriteAgendsKey = string.Format("FavoriteAgends.{0}.{1}", Environment.MachineName, Environment.UserName);
        public static string SplitterDistanceKey = string.Format("SplitterDistance.{0}.{1}", Environment.MachineName, Environment.UserName);

        /// <summary>
        /// Raised after a pin or unpin made outside a locked section, and once at the end of every
        /// CreateTreeItems call.
        /// </summary>
        public event EventHandler OnFavoritesChanged;

        private ImageList ilImages;
        private AVGradientPanel avGradientPanel1;
        private AVThinPanel avThinPanel1;
        private TreeView tvModules;
        private TextBox txbSearch;
        private ListView ltvResult;
        private PictureBox pictureBox1;
        private SplitContainer splitContainer1;
        private ListView ltvFavorite;
        private AVThinPanel avThinPanelFavorite;
        private MKToolTip toolTip1;
        private Button btnClearSearch;
        private ToolTip toolTip2;
        private IContainer components = null;

        /// <summary>
        /// Tree view used for tvModules. With native tooltips off, only toolTip1, driven by
        /// tvModules_MouseMove, shows node tooltips.
        /// </summary>
        internal class MyTreeView : TreeView {
          protected override CreateParams CreateParams {
            get {
              CreateParams cp = base.CreateParams;
              cp.Style |= 128;         // TVS_NOTOOLTIPS
              return cp;
            }
          }
        }

        /// <summary>
        /// The favorites and results lists each get their own context menu: pin or unpin, plus the
        /// startup and remember-last items. treeNodeContextMenu_Popup finds those two items by the
        /// Name values set here to refresh their check marks. The list menu items carry no Tag, so
        /// their click handlers fall back to the list's selected item.
        /// </summary>
        public ContentPanelControl()
        {
            InitializeComponent();
            ThemeColorManager.ThemeForm(this);
            // Saved while the handles still exist: once destroyed, the tree reports no selected node.
            HandleDestroyed += new EventHandler(ContentPanelControl_Disposed);
            Load += new EventHandler(ContentPanelControl_Load);

            ltvFavorite.ContextMenu = new ContextMenu();
            ltvFavorite.ContextMenu.MenuItems.Add(new MenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3942), menuItemFavoriteUnpin_Click));
            ltvFavorite.ContextMenu.Popup += new EventHandler(treeNodeContextMenu_Popup);
            MenuItem menuAgendStartup = new MenuItem(getText("menuSetAsStartupAgend"), menuSetAsStartupAgend_Click);
            menuAgendStartup.Name = "menuSetAsStartupAgend";
            ltvFavorite.ContextMenu.MenuItems.Add(menuAgendStartup);
            MenuItem menuLastAgend = new MenuItem(getText("menuRememberLastAgend"), menuRememberLastAgend_Click);
            menuLastAgend.Name = "menuRememberLastAgend";
            ltvFavorite.ContextMenu.MenuItems.Add(menuLastAgend);
            toolTip2.SetToolTip(btnClearSearch, getText(btnClearSearch, "ToolTip"));
            toolTip2.SetToolTip(txbSearch, getText(txbSearch, "ToolTip"));

            ltvResult.ContextMenu = new ContextMenu();
            ltvResult.ContextMenu.Popup += new EventHandler(treeNodeContextMenu_Popup);
            ltvResult.ContextMenu.MenuItems.Add(new MenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3941), menuItemResultPin_Click));
            MenuItem menuAgendStartup2 = new MenuItem(getText("menuSetAsStartupAgend"), menuSetAsStartupAgend_Click);
            menuAgendStartup2.Name = "menuSetAsStartupAgend";
            ltvResult.ContextMenu.MenuItems.Add(menuAgendStartup2);
            MenuItem menuLastAgend2 = new MenuItem(getText("menuRememberLastAgend"), menuRememberLastAgend_Click);
            menuLastAgend2.Name = "menuRememberLastAgend";
            ltvResult.ContextMenu.MenuItems.Add(menuLastAgend2);

            InstanceInfo.Infrastructure.SetHelpTopic(this, "manual\\cleneni.html");

            // Together with MyTreeView, this keeps the built-in node tooltips from overlapping the
            // custom one.
            tvModules.ShowNodeToolTips = false;
        }

        /// <summary>
        /// Builds a language key from the control name, or its type name if it has none, plus an
        /// optional property. For btnClearSearch and "ToolTip" it looks up
        /// ContentPanelControl.btnClearSearch.ToolTip through getText(string).
        /// </summary>
        private string getText(Control control, string property)
        {
            string key = control.Name;
            if (string.IsNullOrEmpty(key))
                key = control.GetType().Name;
            if (!string.IsNullOrEmpty(property))
                key = key + "." + property;
            return getText(key);
        }
        private string getText(string key)
        {
            return InstanceInfo.Infrastructure.LanguageManager.GetString(string.Concat("ContentPanelControl.", key));
        }
        /// <summary>
        /// Přejde do agendy
        /// </summary>
        /// <param name="moduleid"></param>
        /// <param name="ItemID"></param>
        public void SelectItem(Guid moduleid, int ItemID)
        {
            // Nodes[0] is the root built by CreateTreeItems, so this throws on an empty tree. An
            // unknown module/item pair leaves the selection as it is. Setting SelectedNode fires
            // AfterSelect, which activates the module.
            TreeNode node = this.FindItem(tvModules.Nodes[0], moduleid, ItemID);
            if (node != null)
                tvModules.SelectedNode = node;
        }
        /// <summary>
        /// Přejde do agendy
        /// </summary>
        /// <param name="moduleid"></param>
        public void SelectFirstItem(Guid moduleid)
        {
            // Selects the first node in depth-first order whose module matches. If two items share
            // one module, the one higher in the tree wins.
            TreeNode node = FindFirstItem(tvModules.Nodes[0], moduleid);
            if (node != null)
                tvModules.SelectedNode = node;
        }

        /// <summary>
        /// Pre-order depth-first search below node. It returns the first node whose TreeItemInfo
        /// matches both the module and the item ID, or null. The root has no Tag, so it is only
        /// descended into.
        /// </summary>
        public TreeNode FindItem(TreeNode node, Guid moduleid, int ItemID)
        {
            if (node.Tag != null && node.Tag is TreeItemInfo)
            {
                TreeItemInfo tii = node.Tag as TreeItemInfo;
                if (tii.ModuleID == moduleid && ItemID == tii.ItemID)
                    return node;
            }
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                TreeNode n = this.FindItem(node.Nodes[i], moduleid, ItemID);
                if (n != null)
                    return n;
            }
            return null;
        }

        /// <summary>
        /// Same walk as FindItem, but it matches the module only.
        /// </summary>
        public TreeNode FindFirstItem(TreeNode node, Guid moduleid)
        {
            if (node.Tag != null && node.Tag is TreeItemInfo)
            {
                TreeItemInfo tii = node.Tag as TreeItemInfo;
                if (tii.ModuleID == moduleid)
                    return node;
            }
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                TreeNode n = this.FindFirstItem(node.Nodes[i], moduleid);
                if (n != null)
                    return n;
            }
            return null;
        }

        /// <summary>
        /// Vrací informace o položce menu (včetně CSCI). Position detekce modulu, jehož agenda by se měla zobrazit
        /// </summary>
        /// <param name="ItemID">Identifikátor položky menu</param>
        /// <returns>TreeItemInfo</returns>
        public TreeItemInfo getTreeItemInfo(int ItemID)
        {
            // Direct lookup with no check: an ItemID not added by CreateTreeItems throws
            // KeyNotFoundException.
            return (TreeItemInfo)relace[ItemID].Tag;
        }

        /// <summary>
        /// Vrací informace o položce menu (včetně CSCI). Position detekce modulu, jehož agenda by se měla zobrazit
        /// </summary>
        /// <param name="moduleid">Guid modulu</param>
        /// <returns>TreeItemInfo nebo null</returns>
        public TreeItemInfo getTreeItemInfo(Guid moduleid)
        {
          // Unlike SelectFirstItem, this guards against an empty tree, so it returns null if
          // CreateTreeItems has not yet run.
          if (tvModules == null || tvModules.Nodes.Count == 0 || tvModules.Nodes[0] == null)
            return null;
          TreeNode node = FindFirstItem(tvModules.Nodes[0], moduleid);
          if (node != null)
          {
            return node.Tag as TreeItemInfo;
          }
          return null;
        }

        /// <summary>
        /// Vytvoří menu
        /// </summary>
        /// <param name="treeItems"></param>
        public void CreateTreeItems(TreeItems treeItems)
        {
            // Events stay locked for the whole build, so each restored favorite does not raise
            // OnFavoritesChanged on its own. The outer finally unlocks and raises the event once,
            // even if building fails.
            lockEvents();
            try
            {
                tvModules.BeginUpdate();
                try
                {
                    List<int> favIndex = new List<int>();

                    // Stored favorites are item IDs joined by '|'. Empty and non-numeric pieces
                    // are dropped, so "3|17||x" gives 3 and 17.
                    if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SettingSection, FavoriteAgendsKey))
                    {
                        int key = 0;
                        String val = InstanceInfo.Infrastructure.SQLConfig.ReadString(SettingSection, FavoriteAgendsKey);
                        String[] rval = val.Split(new String[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var item in rval)
                        {
                            if (int.TryParse(item, out key))
                                favIndex.Add(key);
                        }
                    }

                    tvModules.Nodes.Clear();
                    // The root uses image 1 and has no Tag. That is how the search, drag, scan and
                    // selection code tells it apart from agenda nodes.
                    TreeNode tnRoot = new TreeNode(InstanceInfo.Infrastructure.LanguageManager.GetString(40), 1, 1);
                    tnRoot.NodeFont = new Font(tvModules.Font, FontStyle.Bold);
                    tnRoot.ForeColor = SystemColors.Highlight;
                    tnRoot.ContextMenu = new ContextMenu();
                    tnRoot.ContextMenu.MenuItems.Add(new MenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(51), menuItemCollapsed_Click));
                    tnRoot.ContextMenu.MenuItems.Add(new MenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(52), menuItemUncollapsed_Click));
                    tvModules.Nodes.Add(tnRoot);
                    tnRoot.Text += " ";

                    // Sorting first matters for nesting. A parent is found only among nodes
                    // already added, so a child that comes before its parent ends up under the
                    // root.
                    treeItems.SortItemsByRank();

                    int imageIndex = 0;
                    foreach (TreeItemInfo treeItem in treeItems.Items)
                    {
                        TreeNode parent = tnRoot;
                        if (treeItem.ParentItemID != -1)
                        {
                            parent = this.GetNodeByParentID(treeItem.ParentItemID);
                            if (parent == null)
                                parent = tnRoot;
                        }

                        // Each item image is appended to ilImages and used at its new last index.
                        // Items without an image share index 0 from the designer image stream.
                        if (treeItem.Image != null)
                        {
                            ilImages.Images.Add(treeItem.Image);
                            imageIndex = ilImages.Images.Count - 1; // indexy přidaných obrázků se posouvají z důvodu implicitních reprezentací
                        }
                        else
                            imageIndex = 0;

                        ListViewItem lvi = new ListViewItem(treeItem.Text, imageIndex);
                        lvi.ToolTipText = treeItem.Tooltip;
                        lvi.Tag = treeItem.ItemID;
                        // Add on mapping and relace throws ArgumentException for an ItemID that is
                        // already present, so each ItemID may appear only once.
                        mapping.Add(treeItem.ItemID, lvi);

                        // Pinning comes after mapping.Add because PinToFavorite clones
                        // mapping[ItemID]. As a result, favorites appear in tree order rather than
                        // in stored order.
                        if (favIndex.Contains(treeItem.ItemID))
                            this.PinToFavorite(treeItem.ItemID);

                        TreeNode tn = new TreeNode(treeItem.Text, imageIndex, imageIndex);
                        tn.ToolTipText = treeItem.Tooltip;
                        tn.Tag = treeItem;
                        tn.ContextMenu = new ContextMenu();
                        tn.ContextMenu.Popup += new EventHandler(treeNodeContextMenu_Popup);
                        // Each node menu item carries the node's list item in Tag. This lets
                        // menuItemFavoritePin_Click and menuSetAsStartupAgend_Click get the ItemID
                        // without relying on any selection.
                        tn.ContextMenu.MenuItems.Add(new MenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(3941), menuItemFavoritePin_Click) { Tag = lvi });
                        MenuItem menuStartup;
                        tn.ContextMenu.MenuItems.Add(menuStartup = new MenuItem(getText("menuSetAsStartupAgend"), menuSetAsStartupAgend_Click) { Tag = lvi });
                        menuStartup.Name = "menuSetAsStartupAgend";
                        MenuItem menuLast;
                        tn.ContextMenu.MenuItems.Add(menuLast = new MenuItem(getText("menuRememberLastAgend"), menuRememberLastAgend_Click) { Tag = lvi });
                        menuLast.Name = "menuRememberLastAgend";
                        // Nodes directly under the root are bold, like the root.
                        if (Object.ReferenceEquals(parent, tnRoot))
                            tn.NodeFont = new Font(tvModules.Font, FontStyle.Bold);
                        parent.Nodes.Add(tn);
                        relace.Add(treeItem.ItemID, tn);
                    }

                    // Runs after relace is complete, so showAgenda can find any stored ID still
                    // present in this build.
                    this.showStartupAgenda();
                }
                finally
                {
                    tvModules.EndUpdate();
                    // The root is expanded after EndUpdate so that its top level is visible.
                    tvModules.Nodes[0].Expand();
                }
            }
            finally
            {
                unlockEvents();
                RaiseFavoritesChanged();
            }
        }
        /// <summary>
        /// When remember-last is on, the last selected item is shown. Otherwise the chosen startup
        /// item is shown, but only if its stored ID is above zero. With no stored value, nothing is
        /// selected.
        /// </summary>
        private void showStartupAgenda()
        {
            //aktivace naposledy použité agendy
            int key;
            if (this.getSettingUseLastAgenda())
            {
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SettingSection, LastAgendaSelectedItemIDKey))
                {
                    key = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(SettingSection, LastAgendaSelectedItemIDKey);
                    this.showAgenda(key);
                }
            }
            else
            {
                //spuštění vybrané agendy
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SettingSection, StartupAgendaItemIDKey))
                {
                    key = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(SettingSection, StartupAgendaItemIDKey);
                    if (key > 0) this.showAgenda(key);
                }
            }
        }
        /// <summary>
        /// IDs of agendas missing from relace are skipped. Selecting the node normally activates
        /// the module through AfterSelect; while the control is hidden, the module is also
        /// activated here directly.
        /// </summary>
        private void showAgenda(int key)
        {
            //agenda nebyla smazána
            if (relace.ContainsKey(key))
            {
                tvModules.SelectedNode = relace[key];
                if (!this.Visible)
                {
                    //hledám infu k položce
                    TreeItemInfo tii = (TreeItemInfo)tvModules.SelectedNode.Tag;
                    if (tii != null)
                    {
                        InstanceInfo.Invoker.InvokeModuleMethod("core", "ActivateModule", new object[] { tii.ModuleID, tii });
                    }
                }
            }
        }

        /// <summary>
        /// Read from the global section, not from SettingSection; a missing value counts as false.
        /// </summary>
        private bool getSettingUseLastAgenda()
        {
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(DatabaseLayer.SQLConfig.GlobalSettingSection, DatabaseLayer.SQLConfig.UseLastAgendaKey))
                return InstanceInfo.Infrastructure.SQLConfig.ReadBoolean(DatabaseLayer.SQLConfig.GlobalSettingSection, DatabaseLayer.SQLConfig.UseLastAgendaKey);
            else
                return false;
        }
        /// <summary>
        /// -1 means no startup agenda is stored; treeNodeContextMenu_Popup compares against this
        /// value.
        /// </summary>
        private int getSettingStartupAgenda()
        {
            if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SettingSection, StartupAgendaItemIDKey))
                return InstanceInfo.Infrastructure.SQLConfig.ReadInteger(SettingSection, StartupAgendaItemIDKey);
            else
                return -1;
        }
        /// <summary>
        /// Written and applied at once. The startup ID, by contrast, is written by
        /// menuSetAsStartupAgend_Click with no ApplyChanges, until a later ApplyChanges such as the
        /// one in ContentPanelControl_Disposed.
        /// </summary>
        private void setSettingUseLastAgenda(bool value)
        {
            InstanceInfo.Infrastructure.SQLConfig.WriteValue(DatabaseLayer.SQLConfig.GlobalSettingSection, DatabaseLayer.SQLConfig.UseLastAgendaKey, value);
            InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so callers see later pins and unpins;
        /// OnFavoritesChanged tells them when these happen.
        /// </summary>
        public Dictionary<int, ListViewItem> FavoriteAgends 
        {
            get
            {
                return this.favoriteAgends;
            }
        }

        #region Pomocné funkce

        private void lockEvents()
        {
            this.eventsLock += 1;
        }

        /// <summary>
        /// Lock calls may nest. Unlock never takes the counter below zero, so an extra unlock has
        /// no effect.
        /// </summary>
        private void unlockEvents()
        {
            if (this.eventsLock > 0) this.eventsLock -= 1;
        }

        private void RaiseFavoritesChanged()
        {
            if (OnFavoritesChanged != null)
                OnFavoritesChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Searches the whole tree, starting from the top level, for the node with this ItemID.
        /// </summary>
        private TreeNode GetNodeByParentID(int parentNodeID)
        {
            return this.ScanLevel(tvModules.Nodes, parentNodeID);
        }

        /// <summary>
        /// Depth-first: each node is tested before its children, and the first match stops the
        /// walk. Untagged nodes such as the root are not tested but are still descended into. Every
        /// tag is cast to TreeItemInfo, so a tag of any other type throws.
        /// </summary>
        private TreeNode ScanLevel(TreeNodeCollection level, int parentNodeID)
        {
            TreeNode result = null;

            foreach (TreeNode node in level)
            {
                if (node.Tag != null)
                {
                    if (((TreeItemInfo)node.Tag).ItemID == parentNodeID)
                    {
                        result = node;
                        break;
                    }
                }

                if (node.Nodes.Count>0)
                {
                    result = this.ScanLevel(node.Nodes, parentNodeID);
                    if (result != null) break;
                }
            }

            return result;

        }

        /// <summary>
        /// Clearing the text fires TextChanged, which hides ltvResult but keeps its items, so the
        /// selected result can still be read. The matching node is then selected, which activates
        /// its module.
        /// </summary>
        private void SelectTreeNodeBySearchRule()
        {
            txbSearch.Clear();
            if (ltvResult.SelectedItems.Count > 0)
                tvModules.SelectedNode = relace[(int)ltvResult.SelectedItems[0].Tag];
        }

        /// <summary>
        /// A clone is added because the mapping items may sit in ltvResult at the same time, and a
        /// ListViewItem can belong to only one ListView. Pinning an ID a second time adds nothing,
        /// but still raises the event when unlocked.
        /// </summary>
        private void PinToFavorite(int itemID)
        {
            if (!favoriteAgends.ContainsKey(itemID))
            {
                ListViewItem item = (ListViewItem)mapping[itemID].Clone();
                favoriteAgends.Add(itemID, item);
                ltvFavorite.Items.Add(item);
            }

            if (this.eventsLock == 0)
            {
                RaiseFavoritesChanged();
            }
        }

        /// <summary>
        /// The ID must already be pinned; otherwise favoriteAgends[itemID] throws
        /// KeyNotFoundException.
        /// </summary>
        private void UnpinToFavorite(int itemID)
        {
            ltvFavorite.Items.Remove(favoriteAgends[itemID]);
            favoriteAgends.Remove(itemID);
            if (this.eventsLock == 0) RaiseFavoritesChanged();
        }

        #endregion

        #region Eventy Nastavení hrozbnosti Favorite panelu
        /// <summary>
        /// A stored distance is restored. Otherwise the favorites pane gets its header height plus
        /// 100 pixels, e.g. 499 - (25 + 100) = 374 with the designer sizes. Any exception, such as
        /// one from a distance outside the panel minimum sizes, is swallowed and the current
        /// distance stays.
        /// </summary>
        void ContentPanelControl_Load(object sender, EventArgs e)
        {
            try
            {
                if (InstanceInfo.Infrastructure.SQLConfig.ValueExists(SettingSection, SplitterDistanceKey))
                    splitContainer1.SplitterDistance = InstanceInfo.Infrastructure.SQLConfig.ReadInteger(SettingSection, SplitterDistanceKey);
                else
                    splitContainer1.SplitterDistance = splitContainer1.Height - (avThinPanelFavorite.Height + 100);
            }
            catch { }
            avThinPanelFavorite.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3940);
        }

        void ContentPanelControl_Disposed(object sender, EventArgs e)
        {
            try
            {
                // All three writes share one try block. If no agenda node is selected, only the
                // last agenda write is skipped.
                TreeItemInfo tii = tvModules.SelectedNode != null ? tvModules.SelectedNode.Tag as TreeItemInfo : null;
                if (tii != null)
                    InstanceInfo.Infrastructure.SQLConfig.WriteValue(SettingSection, LastAgendaSelectedItemIDKey, tii.ItemID);

                InstanceInfo.Infrastructure.SQLConfig.WriteValue(SettingSection, SplitterDistanceKey, splitContainer1.SplitterDistance-20);

                // Keys are joined with '|', e.g. 3 and 17 give "3|17", the format CreateTreeItems
                // parses. With no favorites, an empty string is stored.
                StringBuilder sb = new StringBuilder();
                foreach (int item in favoriteAgends.Keys)
                {
                    if (sb.Length > 0) sb.Append("|");
                    sb.Append(item.ToString());
                }

                InstanceInfo.Infrastructure.SQLConfig.WriteValue(SettingSection, FavoriteAgendsKey, sb.ToString());
                // The host saves the settings before it disposes the modules, so these are written here.
                InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
            }
            catch { }
        }

        #endregion

        #region Eventy portálu

        /// <summary>
        /// Every way of choosing an agenda ends here: the core module is asked to activate the
        /// node's module with its TreeItemInfo, and then the node is expanded. The root has a null
        /// Tag and activates nothing; without an invoker, nothing happens.
        /// </summary>
        private void tvModules_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null && e.Node.Tag != null)
            {
                TreeItemInfo info = (TreeItemInfo)e.Node.Tag;
                if (info != null && info.ModuleID != null)
                {
                    if (InstanceInfo.Invoker != null)
                    {
                        InstanceInfo.Invoker.InvokeModuleMethod("core", "ActivateModule", new object[] { info.ModuleID, info });
                        e.Node.Expand();
                    }
                }
            }
        }

        /// <summary>
        /// Key value 13, the same Enter value txbSearch_KeyDown handles, opens the selected result.
        /// Up on the top item hands focus back to the search box, and Ctrl+F focuses the box too.
        /// </summary>
        private void ltvResult_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 13)
                SelectTreeNodeBySearchRule();
            else if (e.KeyValue == 38 && ltvResult.SelectedItems.Count > 0 && ltvResult.SelectedItems[0] == ltvResult.TopItem)
                txbSearch.Focus();
            else if (e.Control && e.KeyCode == Keys.F) {
                 txbSearch.Focus();
            }
        }

        /// <summary>
        /// Empty text hides the result list and the clear button and returns focus to the tree.
        /// Otherwise the list is rebuilt from mapping, first with items whose text or tooltip
        /// contains the search text. Only if fewer than 5 match are items added whose keywords
        /// start with it. Both sides are lowercased and stripped of diacritics, so "ob" matches
        /// "Objednávky".
        /// </summary>
        private void txbSearch_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txbSearch.Text))
            {
                ltvResult.Visible = false;
                tvModules.Focus();
                btnClearSearch.Visible = false;
            }
            else
            {
                btnClearSearch.Visible = true;
                ltvResult.Visible = true;
                ltvResult.Items.Clear();
                string needle = StringUtils.RemoveDiacriticsStr(txbSearch.Text.ToLower());

                // The mapping items themselves are added, so Items.Clear removes them from this
                // list again before the next search.
                foreach (ListViewItem item in mapping.Values)
                    if (ItemContainsText(item, needle))
                        ltvResult.Items.Add(item);

                if (ltvResult.Items.Count < 5)
                    foreach (ListViewItem item in mapping.Values)
                        if (ltvResult.Items.IndexOf(item) == -1) //neexistuje v ltvResult
                        {
                            // Keywords come from the item's TreeItemInfo, or from the module's
                            // ModuleInfo when the item has none. An item with neither can only be
                            // found by its text.
                            TreeItemInfo itemInfo = relace[(int)item.Tag].Tag as TreeItemInfo;
                            string[] keywords = itemInfo.keywords;
                            if (keywords == null) //keywords nebyly naplněny z MIConfPanel.AgendaPanel.Keywords
                            {
                                ModuleInfo moduleInfo = InstanceInfo.Infrastructure.ModuleManager.GetModuleInfo(itemInfo.ModuleID);
                                keywords = moduleInfo.Keywords;
                            }
                            if (keywords != null)
                            {
                                if (foundInKeywords(keywords, needle))
                                    ltvResult.Items.Add(item);
                            }

                        }
            }
        }
        /// <summary>
        /// Substring match on the text or the tooltip; a null tooltip is skipped.
        /// </summary>
        private bool ItemContainsText(ListViewItem item, string searchedText)
        {
            return StringUtils.RemoveDiacriticsStr(item.Text.ToLower()).Contains(searchedText) ||
                (item.ToolTipText != null && StringUtils.RemoveDiacriticsStr(item.ToolTipText.ToLower()).Contains(searchedText));
        }
        /// <summary>
        /// Prefix match only: keyword "sklad" is found by "skl" but not by "lad".
        /// </summary>
        private bool foundInKeywords(string[] keywords, string searchedText)
        {
            foreach (var item in keywords)
                if (StringUtils.RemoveDiacriticsStr(item).ToLower().StartsWith(searchedText))
                    return true;
            return false;
        }

        /// <summary>
        /// Esc clears the text, which hides the results through TextChanged. Down or Enter moves
        /// focus into the results, but only when there are any.
        /// </summary>
        private void txbSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 27)                                               //ESC
                txbSearch.Clear();
            else if ((e.KeyValue == 40 || e.KeyValue == 13) && ltvResult.Items.Count > 0) //šipka dolů nebo ENTER
                ltvResult.Focus();
        }

        private void ltvResult_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            SelectTreeNodeBySearchRule();
        }

        /// <summary>
        /// Favorite clones keep the ItemID in Tag. Selecting the node activates the module through
        /// AfterSelect.
        /// </summary>
        private void ltvFavorite_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ltvFavorite.SelectedItems.Count > 0)
                tvModules.SelectedNode = relace[(int)ltvFavorite.SelectedItems[0].Tag];
        }

        private void menuItemFavoriteUnpin_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in ltvFavorite.SelectedItems)
                UnpinToFavorite((int)item.Tag);
        }

        /// <summary>
        /// Only the first selected result is pinned; MultiSelect is off on ltvResult.
        /// </summary>
        private void menuItemResultPin_Click(object sender, EventArgs e)
        {
            if (ltvResult.SelectedItems.Count > 0)
                PinToFavorite((int)ltvResult.SelectedItems[0].Tag);
        }

        /// <summary>
        /// Tag is the node's list item, set in CreateTreeItems.
        /// </summary>
        private void menuItemFavoritePin_Click(object sender, EventArgs e)
        {
            ListViewItem item = (ListViewItem)((MenuItem)sender).Tag;
            PinToFavorite((int)item.Tag);
        }

        /// <summary>
        /// Tree node menus carry the list item in their Tag; the list menus do not. Then the ID
        /// comes from the selection of the list that owns the menu, the favorites list unless it is
        /// ltvResult's menu. Nothing is written if no ID is found.
        /// </summary>
        private void menuSetAsStartupAgend_Click(object sender, EventArgs e)
        {
            ListViewItem item = (ListViewItem)((MenuItem)sender).Tag;
            int itemID = -1;
            if (item != null && item.Tag != null)
            {
                itemID = (int)item.Tag;
            }
            else
            {
                MenuItem menu = (MenuItem)sender;
                ContextMenu ctxMenu = menu.GetContextMenu();

                ListView lv = ltvFavorite;
                if (ctxMenu == ltvResult.ContextMenu) lv = ltvResult;

                if (lv.SelectedItems.Count > 0 && lv.SelectedItems[0].Tag != null)
                    itemID = (int)lv.SelectedItems[0].Tag;
            }
            if (itemID != -1)
                InstanceInfo.Infrastructure.SQLConfig.WriteValue(SettingSection, StartupAgendaItemIDKey, itemID);
        }

        /// <summary>
        /// Flips the check mark set by treeNodeContextMenu_Popup and stores the new flag at once.
        /// </summary>
        private void menuRememberLastAgend_Click(object sender, EventArgs e)
        {
            MenuItem m = sender as MenuItem;
            m.Checked = !m.Checked;
            this.setSettingUseLastAgenda(m.Checked);
        }

        /// <summary>
        /// Runs before an item or list context menu opens and sets its check marks from the stored
        /// settings. With remember-last on, the startup item is disabled because showStartupAgenda
        /// ignores the startup ID. Otherwise it is checked only when this menu's item ID, taken
        /// from its Tag or the owning list's selection, equals the stored one. For example, startup
        /// 17 checks it only in item 17's menu.
        /// </summary>
        private void treeNodeContextMenu_Popup(object sender, EventArgs e)
        {
            bool rememberLast = this.getSettingUseLastAgenda();
            int startup = this.getSettingStartupAgenda();
            //musím najít všechny položky ve vybrané agendě
            foreach (MenuItem item in (sender as ContextMenu).MenuItems)
            {
                if (item.Name == "menuRememberLastAgend")
                {
                    item.Checked = rememberLast;
                }
                if (item.Name == "menuSetAsStartupAgend")
                {
                    item.Enabled = !rememberLast;
                    if (item.Enabled)
                    {
                        item.Checked = false;
                        if (startup != -1)
                        {
                            int itemID = -1;
                            if (item.Tag is ListViewItem)
                            {
                                ListViewItem licur = item.Tag as ListViewItem;
                                if (licur.Tag is TreeItemInfo)
                                {
                                    itemID = ((TreeItemInfo)licur.Tag).ItemID;
                                }
                                else if (licur.Tag is int)
                                {
                                    itemID = (int)licur.Tag;
                                }
                            }
                            else if (item.Tag is TreeItemInfo)
                            {
                                TreeItemInfo tii = item.Tag as TreeItemInfo;
                                itemID = tii.ItemID;
                            }
                            else if (item.Tag is int)
                            {
                                itemID = (int)item.Tag;
                            }
                            else
                            {
                                ListView lv = null;
                                ContextMenu ctxMenu = sender as ContextMenu;
                                if (ctxMenu == ltvFavorite.ContextMenu)
                                    lv = ltvFavorite;
                                else
                                    lv = ltvResult;
                                if (lv != null && lv.SelectedItems.Count > 0 && lv.SelectedItems[0].Tag != null && lv.SelectedItems[0].Tag is int)
                                {
                                    itemID = (int)lv.SelectedItems[0].Tag;
                                }
                            }

                            if (itemID != -1 && itemID == startup)
                            {
                                item.Checked = true;
                            }
                        }
                    }
                }
            }
        }

        private void menuItemCollapsed_Click(object sender, EventArgs e)
        {
            tvModules.CollapseAll();
        }

        private void menuItemUncollapsed_Click(object sender, EventArgs e)
        {
            tvModules.ExpandAll();
        }

        /// <summary>
        /// Any drag over the favorites is accepted as a link. DragDrop then expects an int ItemID,
        /// such as tvModules_ItemDrag sends.
        /// </summary>
        private void ltvFavorite_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Link;
        }

        private void ltvFavorite_DragDrop(object sender, DragEventArgs e)
        {
            PinToFavorite((int)e.Data.GetData(typeof(int)));
        }

        /// <summary>
        /// Drags the ItemID as an int so that ltvFavorite_DragDrop can pin it. The root carries no
        /// TreeItemInfo, so it starts no drag.
        /// </summary>
        private void tvModules_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeItemInfo info = (e.Item as TreeNode).Tag as TreeItemInfo;
            if (info != null)
                this.DoDragDrop(info.ItemID, DragDropEffects.Link);
        }

        #endregion
        #region Eventy Designeru

        private void avGradientPanel1_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Tells the core module that this module lost focus, passing its unique ID.
        /// </summary>
        private void ContentPanelControl_Leave(object sender, EventArgs e)
        {
            InstanceInfo.Invoker.InvokeModuleMethod("core", "LostFocus", new object[] { InstanceInfo.ModuleInstance.ModuleUniqueID, null });
        }
        #endregion
        #region Handlery pro tooltipy

        private void tvModules_MouseHover(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Shows the node's tooltip through toolTip1, with the node text as its title. Tag
        /// remembers the node already shown, so moving within one node does not reset the tooltip.
        /// A different node or an inactive tooltip triggers a refresh; a node without a tooltip, or
        /// empty space, clears it.
        /// </summary>
        private void tvModules_MouseMove(object sender, MouseEventArgs e)
        {
            TreeNode node = tvModules.GetNodeAt(tvModules.PointToClient(Cursor.Position));
            
            if (node != null)
            {
                if (toolTip1.Tag != node || !toolTip1.Active)
                {
                    toolTip1.RemoveAll();
                    string tooltip = node.ToolTipText;
                    if (!string.IsNullOrEmpty(tooltip))
                    {
                        toolTip1.Tag = node;
                        toolTip1.ToolTipTitle = node.Text;
                        toolTip1.SetToolTip(tvModules, tooltip);
                    }
                    else
                    { 
                        toolTip1.Tag = null;
                        toolTip1.RemoveAll();
                    }
                }
            }
            else
            {
                toolTip1.RemoveAll();
                toolTip1.Tag = null;
            }
        }

        /// <summary>
        /// Also wired to ltvFavorite, hence the sender cast. It works like tvModules_MouseMove, but
        /// for list items.
        /// </summary>
        private void ltvResult_MouseMove(object sender, MouseEventArgs e)
        {
            ListView item = sender as ListView;

            Point p = item.PointToClient(Cursor.Position);
            ListViewItem i = item.GetItemAt(p.X, p.Y);
            if (i != null)
            {
                if (toolTip1.Tag != i || !toolTip1.Active)
                {
                    string tooltip = i.ToolTipText;
                    if (!string.IsNullOrEmpty(tooltip))
                    {
                        toolTip1.Tag = i;
                        toolTip1.ToolTipTitle = i.Text;
                        toolTip1.SetToolTip(item, tooltip);
                    }
                    else
                    {
                        toolTip1.Tag = null;
                        toolTip1.RemoveAll();
                    }
                }
            }
            else
            {
                toolTip1.RemoveAll();
                toolTip1.Tag = null;
            }
        }

        #endregion

        #region Vypínací tlačítko textboxu pro vyhledávání

        private void btnClearSearch_Click(object sender, EventArgs e)
        {
            txbSearch.Clear();
        }

        #endregion
        #region Fulltextové hledání

        private void tvModules_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        /// <summary>
        /// Ctrl+F jumps from the tree to the search box, as it does from the result list.
        /// </summary>
        private void tvModules_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.F)
            {
                txbSearch.Focus();
            }
        }

        /// <summary>
        /// Selecting all the text lets a new search replace the old one as soon as the user types.
        /// </summary>
        private void txbSearch_Enter(object sender, EventArgs e)
        {
            txbSearch.SelectAll();
        }

        #endregion

        #region Designer generated code
        /// <summary>
        /// Disposes the designer components container, which owns ilImages and toolTip2.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// tvModules is created as MyTreeView. The image stream supplies indexes 0 and 1, which
        /// CreateTreeItems uses as the default item image and the root image.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContentPanelControl));
            this.ilImages = new System.Windows.Forms.ImageList(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.avGradientPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ltvResult = new System.Windows.Forms.ListView();
            this.tvModules = new ContentPanelControl.MyTreeView();
            this.avThinPanelFavorite = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.ltvFavorite = new System.Windows.Forms.ListView();
            this.avThinPanel1 = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.btnClearSearch = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.txbSearch = new System.Windows.Forms.TextBox();
            this.toolTip1 = new Quaretix.InShop.Designer.GUI.Components.MKToolTip();
            this.avGradientPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.avThinPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // ilImages
            // 
            this.ilImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilImages.ImageStream")));
            this.ilImages.TransparentColor = System.Drawing.Color.Transparent;
            this.ilImages.Images.SetKeyName(0, "item.png");
            this.ilImages.Images.SetKeyName(1, "kostka.png");
            // 
            // toolTip2
            // 
            this.toolTip2.AutomaticDelay = 1000;
            this.toolTip2.AutoPopDelay = 10000;
            this.toolTip2.InitialDelay = 1000;
            this.toolTip2.ReshowDelay = 1000;
            // 
            // avGradientPanel1
            // 
            this.avGradientPanel1.AllowDrop = true;
            this.avGradientPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.avGradientPanel1.BackgroundImageEnabled = false;
            this.avGradientPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avGradientPanel1.Controls.Add(this.splitContainer1);
            this.avGradientPanel1.Controls.Add(this.avThinPanel1);
            this.avGradientPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.avGradientPanel1.DoubleBufferedEnabled = true;
            this.avGradientPanel1.DrawBottomLine = true;
            this.avGradientPanel1.DrawGradient = false;
            this.avGradientPanel1.DrawLeftLine = true;
            this.avGradientPanel1.DrawRightLine = true;
            this.avGradientPanel1.DrawTopLine = true;
            this.avGradientPanel1.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel1.GradientAngle = 90F;
            this.avGradientPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Image = null;
            this.avGradientPanel1.ImageXPos = 4;
            this.avGradientPanel1.ImageYPos = 3;
            this.avGradientPanel1.Location = new System.Drawing.Point(0, 0);
            this.avGradientPanel1.Name = "avGradientPanel1";
            this.avGradientPanel1.Size = new System.Drawing.Size(301, 545);
            this.avGradientPanel1.TabIndex = 0;
            this.avGradientPanel1.Text = "avGradientPanel1";
            this.avGradientPanel1.ThemesEnabled = true;
            this.avGradientPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            this.avGradientPanel1.Leave += new System.EventHandler(this.avGradientPanel1_Leave);
            // 
            // splitContainer1
            // 
            this.splitContainer1.AllowDrop = true;
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(1, 43);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AllowDrop = true;
            this.splitContainer1.Panel1.Controls.Add(this.ltvResult);
            this.splitContainer1.Panel1.Controls.Add(this.tvModules);
            this.splitContainer1.Panel1MinSize = 250;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AllowDrop = true;
            this.splitContainer1.Panel2.Controls.Add(this.avThinPanelFavorite);
            this.splitContainer1.Panel2.Controls.Add(this.ltvFavorite);
            this.splitContainer1.Panel2MinSize = 50;
            this.splitContainer1.Size = new System.Drawing.Size(299, 499);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 4;
            // 
            // ltvResult
            // 
            this.ltvResult.AllowDrop = true;
            this.ltvResult.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ltvResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ltvResult.Location = new System.Drawing.Point(0, 0);
            this.ltvResult.MinimumSize = new System.Drawing.Size(0, 200);
            this.ltvResult.MultiSelect = false;
            this.ltvResult.Name = "ltvResult";
            this.ltvResult.Size = new System.Drawing.Size(299, 250);
            this.ltvResult.SmallImageList = this.ilImages;
            this.ltvResult.TabIndex = 3;
            this.ltvResult.UseCompatibleStateImageBehavior = false;
            this.ltvResult.View = System.Windows.Forms.View.List;
            this.ltvResult.Visible = false;
            this.ltvResult.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ltvResult_KeyDown);
            this.ltvResult.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ltvResult_MouseDoubleClick);
            this.ltvResult.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ltvResult_MouseMove);
            // 
            // tvModules
            // 
            this.tvModules.AllowDrop = true;
            this.tvModules.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvModules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvModules.ImageIndex = 0;
            this.tvModules.ImageList = this.ilImages;
            this.tvModules.Location = new System.Drawing.Point(0, 0);
            this.tvModules.Name = "tvModules";
            this.tvModules.SelectedImageIndex = 0;
            this.tvModules.ShowLines = false;
            this.tvModules.Size = new System.Drawing.Size(299, 250);
            this.tvModules.TabIndex = 0;
            this.tvModules.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.tvModules_ItemDrag);
            this.tvModules.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvModules_AfterSelect);
            this.tvModules.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvModules_KeyDown);
            this.tvModules.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tvModules_KeyPress);
            this.tvModules.MouseHover += new System.EventHandler(this.tvModules_MouseHover);
            this.tvModules.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvModules_MouseMove);
            // 
            // avThinPanelFavorite
            // 
            this.avThinPanelFavorite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.avThinPanelFavorite.BackgroundImageEnabled = false;
            this.avThinPanelFavorite.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThinPanelFavorite.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThinPanelFavorite.DoubleBufferedEnabled = true;
            this.avThinPanelFavorite.DrawBottomLine = true;
            this.avThinPanelFavorite.DrawGradient = true;
            this.avThinPanelFavorite.DrawLeftLine = false;
            this.avThinPanelFavorite.DrawRightLine = false;
            this.avThinPanelFavorite.DrawTopLine = true;
            this.avThinPanelFavorite.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelFavorite.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelFavorite.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanelFavorite.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.avThinPanelFavorite.GradientAngle = 90F;
            this.avThinPanelFavorite.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThinPanelFavorite.Image = null;
            this.avThinPanelFavorite.ImageXPos = 4;
            this.avThinPanelFavorite.ImageYPos = 3;
            this.avThinPanelFavorite.Location = new System.Drawing.Point(0, 0);
            this.avThinPanelFavorite.Name = "avThinPanelFavorite";
            this.avThinPanelFavorite.Size = new System.Drawing.Size(299, 25);
            this.avThinPanelFavorite.TabIndex = 2;
            this.avThinPanelFavorite.Text = " Favorite";
            this.avThinPanelFavorite.ThemesEnabled = true;
            this.avThinPanelFavorite.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ltvFavorite
            // 
            this.ltvFavorite.AllowColumnReorder = true;
            this.ltvFavorite.AllowDrop = true;
            this.ltvFavorite.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ltvFavorite.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ltvFavorite.Location = new System.Drawing.Point(2, 33);
            this.ltvFavorite.Name = "ltvFavorite";
            this.ltvFavorite.Size = new System.Drawing.Size(294, 209);
            this.ltvFavorite.SmallImageList = this.ilImages;
            this.ltvFavorite.TabIndex = 0;
            this.ltvFavorite.UseCompatibleStateImageBehavior = false;
            this.ltvFavorite.View = System.Windows.Forms.View.List;
            this.ltvFavorite.DragDrop += new System.Windows.Forms.DragEventHandler(this.ltvFavorite_DragDrop);
            this.ltvFavorite.DragEnter += new System.Windows.Forms.DragEventHandler(this.ltvFavorite_DragEnter);
            this.ltvFavorite.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ltvFavorite_MouseDoubleClick);
            this.ltvFavorite.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ltvResult_MouseMove);
            // 
            // avThinPanel1
            // 
            this.avThinPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.avThinPanel1.BackgroundImageEnabled = false;
            this.avThinPanel1.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.avThinPanel1.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.avThinPanel1.Controls.Add(this.btnClearSearch);
            this.avThinPanel1.Controls.Add(this.pictureBox1);
            this.avThinPanel1.Controls.Add(this.txbSearch);
            this.avThinPanel1.DoubleBufferedEnabled = true;
            this.avThinPanel1.DrawBottomLine = true;
            this.avThinPanel1.DrawGradient = true;
            this.avThinPanel1.DrawLeftLine = false;
            this.avThinPanel1.DrawRightLine = false;
            this.avThinPanel1.DrawTopLine = true;
            this.avThinPanel1.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel1.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel1.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.avThinPanel1.FrameTopColor = System.Drawing.Color.FromArgb(((int)(((byte)(212)))), ((int)(((byte)(208)))), ((int)(((byte)(200)))));
            this.avThinPanel1.GradientAngle = 90F;
            this.avThinPanel1.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avThinPanel1.Image = null;
            this.avThinPanel1.ImageXPos = 4;
            this.avThinPanel1.ImageYPos = 3;
            this.avThinPanel1.Location = new System.Drawing.Point(1, 0);
            this.avThinPanel1.Name = "avThinPanel1";
            this.avThinPanel1.Size = new System.Drawing.Size(299, 37);
            this.avThinPanel1.TabIndex = 1;
            this.avThinPanel1.Text = " ";
            this.avThinPanel1.ThemesEnabled = true;
            this.avThinPanel1.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // btnClearSearch
            // 
            this.btnClearSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearSearch.BackColor = System.Drawing.Color.Transparent;
            this.btnClearSearch.BackgroundImage = global::Quaretix.InShop.Designer.Modules.Properties.Resources.close_red_8x8;
            this.btnClearSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClearSearch.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.btnClearSearch.FlatAppearance.BorderSize = 0;
            this.btnClearSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.PaleTurquoise;
            this.btnClearSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearSearch.Location = new System.Drawing.Point(279, 11);
            this.btnClearSearch.Margin = new System.Windows.Forms.Padding(0);
            this.btnClearSearch.Name = "btnClearSearch";
            this.btnClearSearch.Size = new System.Drawing.Size(16, 16);
            this.btnClearSearch.TabIndex = 5;
            this.btnClearSearch.UseVisualStyleBackColor = false;
            this.btnClearSearch.Visible = false;
            this.btnClearSearch.Click += new System.EventHandler(this.btnClearSearch_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.Search;
            this.pictureBox1.Location = new System.Drawing.Point(6, 9);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.TabIndex = 4;
            this.pictureBox1.TabStop = false;
            // 
            // txbSearch
            // 
            this.txbSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txbSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txbSearch.ForeColor = System.Drawing.Color.DimGray;
            this.txbSearch.Location = new System.Drawing.Point(32, 8);
            this.txbSearch.Name = "txbSearch";
            this.txbSearch.Size = new System.Drawing.Size(242, 21);
            this.txbSearch.TabIndex = 2;
            this.toolTip1.SetToolTip(this.txbSearch, "Hledat v agendách (Ctrl+F)");
            this.txbSearch.TextChanged += new System.EventHandler(this.txbSearch_TextChanged);
            this.txbSearch.Enter += new System.EventHandler(this.txbSearch_Enter);
            this.txbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txbSearch_KeyDown);
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 1000;
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.Image = null;
            this.toolTip1.InitialDelay = 1000;
            this.toolTip1.OwnerDraw = true;
            this.toolTip1.ReshowDelay = 1000;
            this.toolTip1.ShowAlways = true;
            // 
            // ContentPanelControl
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.avGradientPanel1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "ContentPanelControl";
            this.Size = new System.Drawing.Size(301, 545);
            this.Leave += new System.EventHandler(this.ContentPanelControl_Leave);
            this.avGradientPanel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.avThinPanel1.ResumeLayout(false);
            this.avThinPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
