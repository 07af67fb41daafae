/*
 * Registers a designer module that places a ContentPanelControl in a left dock panel, adds its
 * menu entries and supplies toolbar buttons for use outside the panel. All parts share state
 * through the static InstanceInfo. InitInfrastructure must run before menus or buttons are built,
 * and CreatingInstance must run before Show, CreateUnDockedButtons or RebuildUndockedButtons,
 * because those read InstanceInfo.Instance. When the control reports a change to its favorites,
 * the buttons are rebuilt and UnDockedButtonsChanged is raised. Each button stores either an int
 * item ID or a module Guid in its Tag, and one click handler acts on whichever type it finds.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using Quaretix.InShop.Designer.Modules.Menu;
using System.Drawing;
using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules
{
    public class ContentPanel : IDesignerModuleEx
    {
        /// <summary>
        /// Holds the buttons that were last handed out, so RebuildUndockedButtons can take them off
        /// their tool strips and dispose them before it builds new ones.
        /// </summary>
        private List<ToolStripButton> _undockedButtons;

        #region IDesignerModule Members

        public System.Guid ModuleUniqueID
        {
            get { return new System.Guid("{3EA6C474-9FF0-4d18-A3BE-AD2DBD6B24DB}"); }
        }

        public string ModuleName
        {
            get { return "ContentPanel"; }
        }

        public DesignerModuleInstanceType InstanceType
        {
            get { return DesignerModuleInstanceType.PermanentModeAutoLoad; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return DesignerModuleLayoutType.DockPanelLeft; }
        }


        /// <summary>
        /// Vrací klientskou instanci designer modulu
        /// </summary>
        public UserControl ClientInstance
        {
            // Null until CreatingInstance has run, and null again after DisposingInstance.
            get { return InstanceInfo.Instance == null ? null : InstanceInfo.Instance; }
        }

        public bool CanDispose
        {
            get { return true; }
        }

        #endregion

        #region <<IDesignerModule Methods>>

        /// <summary>
        /// The other members read these values from InstanceInfo, so this must be called first.
        /// </summary>
        public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
        {
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;
            InstanceInfo.ModuleInstance = moduleInstance;

        }
        public void CreateMenuItems(MenuItems menuItems)
        {
            MenuItemInfo mii = new MenuItemInfo(ModuleUniqueID, 10000, -1, 1000, new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(41)));
            mii.Visibility = MenuItemVisibility.Permanent;
            menuItems.Items.Add(mii);
            ToolStripMenuItem tsmi;
            tsmi = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(42));
            tsmi.Image = Properties.Resources.dockpanel;
            mii = new MenuItemInfo(ModuleUniqueID, int.MaxValue - 1, 10000, 10000, tsmi);
            mii.Visibility = MenuItemVisibility.Permanent;
            menuItems.Items.Add(mii);

            tsmi = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(43));
            tsmi.Image = Properties.Resources.toolbar;
            mii = new MenuItemInfo(ModuleUniqueID, int.MaxValue, 10000, 10010, tsmi, MenuItemVisibility.Permanent);
            menuItems.Items.Add(mii);

            tsmi = new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2359));
            tsmi.Image = Properties.Resources.otevrena_okna;
            // The handler rebuilds the list of open windows each time the drop-down opens. Calling
            // it once here gives the item its entries before it is first opened.
            tsmi.DropDownOpening += new EventHandler(tsmi_DropDownOpening);

            tsmi_DropDownOpening(tsmi, EventArgs.Empty);

            mii = new MenuItemInfo(ModuleUniqueID, int.MaxValue, 10000, 10020, tsmi, MenuItemVisibility.Permanent);
            menuItems.Items.Add(mii);
        }

        public void CreateTreeItems(TreeItems treeItems)
        {
        }

        public void CreateToolBars(ToolBars toolBars)
        {
        }

        public bool CreatingInstance()
        {
            // The favorites handler is attached as soon as the control exists, so any later edit
            // to the favorites rebuilds the buttons.
            InstanceInfo.Instance = new ContentPanelControl();

            InstanceInfo.Instance.OnFavoritesChanged += new EventHandler(Instance_OnFavoritesChanged);
            return true;
        }

        /// <summary>
        /// The buttons are rebuilt before the event is raised, so by the time listeners are
        /// notified the old buttons are already disposed and the new list is filled. The event
        /// arguments carry this module's ID.
        /// </summary>
        private void Instance_OnFavoritesChanged(object sender, EventArgs e)
        {
            RebuildUndockedButtons();
            if (UnDockedButtonsChanged != null)
            {
                DesignerModuleEventArgs eventArg = new DesignerModuleEventArgs();
                eventArg.ModuleID = ModuleUniqueID;
                UnDockedButtonsChanged(this, eventArg);
            }
        }

        public bool Show(System.Windows.Forms.ScrollableControl clientArea)
        {
            // Asks the "core" module, through the invoker, to add the control as a left dock
            // panel. The panel's title comes from language string 40 and its description from a
            // keyed string.
            InstanceInfo.Invoker.InvokeModuleMethod("core", "AddDockPanel",
                InstanceInfo.Infrastructure.LanguageManager.GetString(40),
                 InstanceInfo.Infrastructure.LanguageManager.GetString("ContentPanelModule.Description"), Properties.Resources.kostka,
                 ModuleName, ModuleUniqueID, DesignerModuleLayoutType.DockPanelLeft, InstanceInfo.Instance);
            return true;
        }

        public bool DisposingInstance()
        {
            // The reference is cleared after disposal, so ClientInstance then returns null and a
            // second call does nothing.
            if (InstanceInfo.Instance != null)
            {
                lock (InstanceInfo.Instance)
                {
                    InstanceInfo.Instance.Dispose();
                    InstanceInfo.Instance = null;
                }
            }
            return true;
        }

        public object InvokeMethod(string methodName, params object[] parameters)
        {
            // The shown MethodInvoker methods reach the control through InstanceInfo, so a new
            // invoker per call works on the same control.
            MethodInvoker modInvoker = new MethodInvoker();
            return modInvoker.InvokeMethod(methodName, parameters);
        }

        private void subitem_Click(Object Sender, EventArgs Args)
        {
            if (Sender is ToolStripItem)
            {
                ToolStripItem senderItem = Sender as ToolStripItem;
                // The Tag holds the window handle stored by tsmi_DropDownOpening. Each open form
                // whose handle matches is restored if it was minimized and then activated.
                IntPtr winHandle = (IntPtr)senderItem.Tag;
                for (int ctr = 0; ctr < Application.OpenForms.Count; ctr++)
                {
                    if (Application.OpenForms[ctr].Handle == winHandle)
                    {
                        if (Application.OpenForms[ctr].WindowState == FormWindowState.Minimized)
                            Application.OpenForms[ctr].WindowState = FormWindowState.Normal;
                        Application.OpenForms[ctr].Activate();
                    }
                }
            }
        }

        /// <summary>
        /// Clears the drop-down and adds one entry per form open at that moment. Each entry shows
        /// the form's title and stores the form's handle in its Tag for subitem_Click.
        /// </summary>
        private void tsmi_DropDownOpening(Object Sender, EventArgs Args)
        {
            if (Sender is ToolStripMenuItem)
            {
                ToolStripMenuItem tsmi = Sender as ToolStripMenuItem;
                tsmi.DropDownItems.Clear();

                for (int ctr = 0; ctr < Application.OpenForms.Count; ctr++)
                {
                    ToolStripItem tsi = tsmi.DropDownItems.Add(Application.OpenForms[ctr].Text);
                    tsi.Tag = Application.OpenForms[ctr].Handle;
                    tsi.Click += new EventHandler(subitem_Click);
                }
            }
        }

        #endregion

        #region IDesignerModuleEx Members

        /// <summary>
        /// Builds the three default buttons whatever the favorites hold. The list is kept so that a
        /// later rebuild disposes these same buttons.
        /// </summary>
        public List<ToolStripButton> CreateUnDockedButtons()
        {
            List<ToolStripButton> list = new List<ToolStripButton>();
            createDefaultUndockedButtons(list);
            _undockedButtons = list;
            return list;
        }

        public event EventHandler<DesignerModuleEventArgs> UnDockedButtonsChanged;

        #endregion

        private void createDefaultUndockedButtons(List<ToolStripButton> list)
        {
            // Each default button targets a fixed module ID. Its language key is used only when
            // the control has no tree item for that ID.
            addFavoriteButton(list, new Guid("{1D518F87-CD77-405d-97EE-C0621487B75A}"), "ContentPanel.FastCatalogueItems");
            addFavoriteButton(list, new Guid("{BD1E444F-3E8F-4637-88DF-8ACCA26E8DE9}"), "ContentPanel.FastOrders");
            addFavoriteButton(list, new Guid("{7B5C485D-35E2-437b-96D9-74874800D58E}"), "ContentPanel.FastAccounts");
        }

        private void addFavoriteButton(List<ToolStripButton> list, Guid moduleId, string textKey)
        {
            // If a tree item is found, the button takes its text, tooltip and image and stores its
            // ItemID. Otherwise the text comes from textKey, the tooltip from textKey +
            // ".ToolTip", and the button stores the module Guid. btnFavoriteAgend_Click handles
            // these two kinds of Tag differently.
            TreeItemInfo tii = InstanceInfo.Instance.getTreeItemInfo(moduleId);
            ToolStripButton b = new ToolStripButton();
            if (tii != null)
            {
                b.Text = tii.Text;
                b.ToolTipText = tii.Tooltip;
                b.Image = tii.Image;
                b.Tag = tii.ItemID;
                b.Click += new EventHandler(btnFavoriteAgend_Click);
            }
            else
            {
                b.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(textKey);
                b.ToolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString(textKey + ".ToolTip");
                b.Tag = moduleId;
                b.Click += new EventHandler(btnFavoriteAgend_Click);
            }
            list.Add(b);
        }

        public void RebuildUndockedButtons()
        {
            // The list is still null if this runs before CreateUnDockedButtons.
            if (_undockedButtons == null)
                _undockedButtons = new List<ToolStripButton>();

            // Each button is removed from its tool strip before it is disposed, so no disposed
            // button stays on a strip.
            foreach(ToolStripButton b in _undockedButtons)
            {
               ToolStrip parent = b.GetCurrentParent();
               if (parent != null)
                   parent.Items.Remove(b);
                b.Dispose();
            }
            _undockedButtons.Clear();

            // With no favorites, the three default buttons are built again. Otherwise there is one
            // button per favorite, in the order of FavoriteAgends.Values.
            if (InstanceInfo.Instance.FavoriteAgends == null || InstanceInfo.Instance.FavoriteAgends.Count == 0)
            {
                createDefaultUndockedButtons(_undockedButtons);
            }
            else
            {
                foreach (ListViewItem item in InstanceInfo.Instance.FavoriteAgends.Values)
                {
                    ToolStripButton b = new ToolStripButton();
                    b.Text = item.Text;
                    b.Name = "btnFavoriteAgend";
                    b.Click += new EventHandler(btnFavoriteAgend_Click);
                    b.Tag = item.Tag;
                    // The cast requires each favorite's Tag to be an int. The result is used
                    // without a null check, so each favorite must match a tree item.
                    TreeItemInfo info = InstanceInfo.Instance.getTreeItemInfo((int)item.Tag);
                    b.Image = info.Image;
                    _undockedButtons.Add(b);
                }
            }
        }

        private void btnCatalogItems_Click(object sender, EventArgs e)
        {
            // Shows the module with the same ID that the first default button uses.
            InstanceInfo.Infrastructure.ModuleManager.ShowModule(new Guid("{1D518F87-CD77-405d-97EE-C0621487B75A}"));
        }

        /// <summary>
        /// With an int Tag, the item is selected in the control and "core" is asked to activate its
        /// module, receiving the TreeItemInfo. With a Guid Tag, for example a default button whose
        /// tree item was not found, the first item of that module is selected. Any other Tag is
        /// ignored.
        /// </summary>
        private void btnFavoriteAgend_Click(object sender, EventArgs e)
        {
            ToolStripButton b = sender as ToolStripButton;
            if (b.Tag is int)
            {
                int itemId = (int)b.Tag;
                TreeItemInfo tii = InstanceInfo.Instance.getTreeItemInfo(itemId);
                if (tii != null)
                {
                    InstanceInfo.Instance.SelectItem(tii.ModuleID, itemId);
                    InstanceInfo.Invoker.InvokeModuleMethod("core", "ActivateModule", tii.ModuleID, tii);
                }
            }
            else if (b.Tag is Guid)
            {
                InstanceInfo.Instance.SelectFirstItem((Guid)b.Tag);
            }
        }

        #region IDesignerModule Members

        public string[] GetKeywords()
        {
            // No keywords are supplied; null is returned rather than an empty array.
            return null;
        }

        #endregion
    }
}
