/*
 * Finds designer modules by reflecting over every DLL in a directory and stores one ModuleInfo per
 * qualifying class; a module counts as running once createInstance has stamped InstantiedIn with a
 * time other than DateTime.MinValue. Method calls are routed by name or Guid to one module, to all
 * running modules, or, for the core name or ID, to the OnCoreActionArrived handler. Modules that
 * are called or shown are started first, except where a caller passes createIfNotRunning false or
 * broadcasts. The manager also merges module menu items, toolbars and dock panels into strips and
 * containers supplied by the host, and recomputes their visibility whenever the active client-area
 * module or the set of open module windows changes. Toolbar visibility and dock panel pin, close
 * and size state are read from and written to the SQLConfig section named by SETTINGS_SECTION.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Warehouses;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Správce modulů designeru: načte zásuvné moduly z adresáře Modules, vytváří jejich instance,
    /// skládá z nich menu, toolbary, položky stromu a dokovací panely a předává volání metod mezi moduly.
    /// Jádro (frmMain) se volá jménem CoreModuleName nebo CoreModuleUniqueID přes událost OnCoreActionArrived.
    /// </summary>
    public class ModuleManager
    {
        /// <summary>
        /// Jméno cíle, kterým se volání metody rozešle všem běžícím modulům
        /// </summary>
        public const string BroadcastModuleName = "__$$ModuleBroadcast$_";

        // menu položky jádra, pod které se zařazují seznamy panelů a toolbarů (stejná ID jako ve frmMain)
        private const long DOCKPANELMENU_MENUITEM_ID = 2147483646;
        /// <summary>
        /// Generated toolbar entries hang under this parent ID and dock panel entries under the one
        /// above; placeMenuItem can only attach them after an item with that MenuItemID has itself
        /// been placed, so until then they wait unplaced.
        /// </summary>
        private const long TOOLBARMENU_MENUITEM_ID = 2147483647;
        // ID položek menu, které vytváří správce sám (mimo rozsah int, aby nekolidovala s ID modulů)
        private const long GENERATED_MENUITEM_ID_BASE = 0x100000000L;

        /// <summary>
        /// Keys in this section are ToolBar.&lt;id&gt;.Visible per toolbar and
        /// DockPanel.&lt;lower-cased id&gt;.Pinned, .Closed and .Size per panel; reading and saving
        /// build the same strings, so a change to one spelling must be made in both places or
        /// stored values stop being found.
        /// </summary>
        private const string SETTINGS_SECTION = "core.ModuleManager";
        /// <summary>
        /// Used as the width, or the height for bottom-docked panels, when no stored Size value
        /// exists for the panel.
        /// </summary>
        private const int DEFAULT_DOCKPANEL_SIZE = 250;

        public delegate void ModuleLoad(object sender, ModuleLoadEventArgs e);
        /// <summary>
        /// The handler returns the core's answer through result, which starts as null, so with no
        /// subscriber every core call yields null.
        /// </summary>
        public delegate void CoreActionArrived(object sender, string methodName, ref object result, params object[] parameters);
        /// <summary>
        /// The handler may leave clientArea null; getClientArea then falls back to the ContentPanel
        /// of ToolStripContainer, and if that is also missing modules are shown with a null area.
        /// </summary>
        public delegate void ClientAreaNeeded(object sender, DesignerModuleLayoutType layoutType, ref ScrollableControl clientArea);

        /// <summary>
        /// Vyvoláno pro každý soubor modulu během LoadModules
        /// </summary>
        public event ModuleLoad OnModuleLoading;
        /// <summary>
        /// Volání metody jádra (cíl CoreModuleName / CoreModuleUniqueID)
        /// </summary>
        public event CoreActionArrived OnCoreActionArrived;
        /// <summary>
        /// Hlavní okno vrátí plochu, do které se modul daného typu rozvržení zobrazí
        /// </summary>
        public event ClientAreaNeeded OnClientAreaNeeded;

        /// <summary>
        /// Must be set before LoadModules, which passes it straight to Directory.GetFiles.
        /// </summary>
        private string modulesDirectory;
        private string coreModuleName;
        /// <summary>
        /// Compared against target IDs in routing, in menu click handling and in isModuleVisible;
        /// menu entries the manager generates for toolbars and dock panels carry this ID as their
        /// owner, so their clicks go to the core.
        /// </summary>
        private Guid coreModuleUniqueID;
        private DesignerInfrastructure designerInfrastructure;
        /// <summary>
        /// Created once in the constructor and handed to every module in InitInfrastructure, so all
        /// modules call each other through this same manager.
        /// </summary>
        private InterModuleMethodInvoker interModuleMethodInvoker;

        private ToolStrip leftToolStrip;
        private ToolStrip bottomToolStrip;
        private ToolStrip rightToolStrip;
        private MenuStrip menuStrip;
        private ToolStripContainer toolStripContainer;

        /// <summary>
        /// One entry per discovered module class, in sorted file order and then reflection type
        /// order; rebuilt from scratch by LoadModules.
        /// </summary>
        private List<ModuleInfo> modules = new List<ModuleInfo>();
        /// <summary>
        /// Holds every menu item known to the manager: module items, items passed to AddMenuItem
        /// and the generated toolbar and panel entries, whether placed yet or not.
        /// </summary>
        private MenuItems menuItems = new MenuItems();
        /// <summary>
        /// Placed items keyed by MenuItemID; placeMenuItem finds parents only here, which is what
        /// makes a child wait until its parent is in the menu.
        /// </summary>
        private Dictionary<long, MenuItemInfo> placedMenuItems = new Dictionary<long, MenuItemInfo>();
        /// <summary>
        /// False until CreateMenuItems runs and again after RemoveMenuItems; while false,
        /// AddMenuItem only queues items without placing them.
        /// </summary>
        private bool menuItemsCreated = false;
        /// <summary>
        /// Incremented before each use, so the first generated entry gets the base value plus one
        /// and IDs never repeat during the manager's life.
        /// </summary>
        private long generatedMenuItemID = GENERATED_MENUITEM_ID_BASE;
        /// <summary>
        /// Null means not built; the TreeItems getter builds it on demand, and LoadModules and
        /// RemoveTreeItems reset it so the next read rebuilds it.
        /// </summary>
        private TreeItems treeItems;
        private ToolBars toolBars = new ToolBars();
        private List<DockPanelInfo> dockPanels = new List<DockPanelInfo>();
        // panely, které jsou zobrazené (Control.Visible závisí i na viditelnosti hlavního okna)
        private HashSet<DockPanelInfo> shownDockPanels = new HashSet<DockPanelInfo>();
        /// <summary>
        /// Open own-window forms keyed by module ID; an entry exists from creation until
        /// FormClosed, and isModuleVisible treats WindowsForm and ModalForm modules as visible only
        /// while it exists.
        /// </summary>
        private Dictionary<Guid, Form> moduleForms = new Dictionary<Guid, Form>();
        /// <summary>
        /// The ClientArea module shown last; showInClientArea hides only this one when switching,
        /// and OnlyIfModuleIsVisible items of ClientArea modules are available only for it.
        /// </summary>
        private ModuleInfo activeModule;

        public ModuleManager()
        {
            interModuleMethodInvoker = new InterModuleMethodInvoker(this);
        }

        #region Properties

        public string ModulesDirectory
        {
            get { return modulesDirectory; }
            set { modulesDirectory = value; }
        }

        public string CoreModuleName
        {
            get { return coreModuleName; }
            set { coreModuleName = value; }
        }

        public Guid CoreModuleUniqueID
        {
            get { return coreModuleUniqueID; }
            set { coreModuleUniqueID = value; }
        }

        public DesignerInfrastructure DesignerInfrastructure
        {
            get { return designerInfrastructure; }
            set { designerInfrastructure = value; }
        }

        public InterModuleMethodInvoker InterModuleMethodInvoker
        {
            get { return interModuleMethodInvoker; }
        }

        public ToolStrip LeftToolStrip
        {
            get { return leftToolStrip; }
            set { leftToolStrip = value; }
        }

        public ToolStrip BottomToolStrip
        {
            get { return bottomToolStrip; }
            set { bottomToolStrip = value; }
        }

        public ToolStrip RightToolStrip
        {
            get { return rightToolStrip; }
            set { rightToolStrip = value; }
        }

        public MenuStrip MenuStrip
        {
            get { return menuStrip; }
            set { menuStrip = value; }
        }

        public ToolStripContainer ToolStripContainer
        {
            get { return toolStripContainer; }
            set { toolStripContainer = value; }
        }

        /// <summary>
        /// Položky stromu, které vrátily moduly (sestaví se při prvním čtení)
        /// </summary>
        public TreeItems TreeItems
        {
            // Every module contributes, running or not, because CreateTreeItems is called on each
            // stored instance; the collection is then cached until reset.
            get
            {
                if (treeItems == null)
                {
                    treeItems = new TreeItems();
                    foreach (ModuleInfo mi in modules)
                        mi.ModuleInstance.CreateTreeItems(treeItems);
                }
                return treeItems;
            }
        }

        #endregion

        #region Loading and instances

        /// <summary>
        /// Načte všechny knihovny z adresáře modulů a vytvoří objekt každé veřejné třídy, která implementuje IDesignerModule.
        /// </summary>
        public void LoadModules()
        {
            // State derived from the previous module set is dropped so that TreeItems and
            // activeModule cannot point at instances from an earlier load; menus, toolbars and
            // dock panels are not touched here.
            modules.Clear();
            activeModule = null;
            treeItems = null;

            // Ordinal case-insensitive sorting gives a fixed load order regardless of how the file
            // system lists files, and that order decides the order in which modules contribute
            // items.
            string[] files = Directory.GetFiles(modulesDirectory, "*.dll");
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);

            for (int i = 0; i < files.Length; i++)
            {
                // Progress is 1-based and raised before the file is loaded: with three files the
                // event reports 1 of 3, 2 of 3 and 3 of 3.
                if (OnModuleLoading != null)
                    OnModuleLoading(this, new ModuleLoadEventArgs(i + 1, files.Length, files[i]));

                // An assembly that fails to load or to list its types throws out of LoadModules;
                // modules found in earlier files remain in the list.
                Assembly assembly = Assembly.LoadFrom(files[i]);
                foreach (Type type in assembly.GetTypes())
                {
                    // One file can hold several module classes, and each qualifying type gets its
                    // own ModuleInfo and instance.
                    if (type.IsPublic && type.IsClass && !type.IsAbstract && typeof(IDesignerModule).IsAssignableFrom(type))
                        modules.Add(createModuleInfo(type, assembly, files[i]));
                }
            }

            // Thrown only after every file has been scanned, when none of them yielded a module
            // class.
            if (modules.Count == 0)
                throw new ENoModulesFound();
        }

        private ModuleInfo createModuleInfo(Type type, Assembly assembly, string fileName)
        {
            // The type needs a public parameterless constructor; the object exists from discovery
            // on, but it does not count as running until createInstance succeeds.
            IDesignerModule module = (IDesignerModule)Activator.CreateInstance(type);
            // The module receives itself as the second argument together with the shared invoker,
            // which is how it later reaches other modules and the core through this manager.
            module.InitInfrastructure(designerInfrastructure, module, interModuleMethodInvoker);

            ModuleInfo mi = new ModuleInfo();
            mi.ModuleInstance = module;
            mi.AssemblyInstance = assembly;
            mi.ModuleFileName = fileName;
            // Identity and layout are read once here and stored in ModuleInfo, which routing,
            // showing and visibility checks consult instead of the module object.
            mi.ModuleName = module.ModuleName;
            mi.ModuleUniqueID = module.ModuleUniqueID;
            mi.InstanceType = module.InstanceType;
            mi.LayoutType = module.LayoutType;
            // Cached so getIntegratedItemEditorTabs can cast to IIntegratedModule without testing
            // the type each time.
            mi.IsIntegrated = module is IIntegratedModule;
            if (module is IDesignerModuleEx)
                mi.Keywords = ((IDesignerModuleEx)module).GetKeywords();
            // DateTime.MinValue is the not-running marker that isRunning checks.
            mi.InstantiedIn = DateTime.MinValue;
            return mi;
        }

        /// <summary>
        /// Vytvoří instance modulů v trvalém režimu; moduly PermanentModeAutoLoad se rovnou zobrazí.
        /// </summary>
        public void CreatePermanentModules()
        {
            // Iterates a snapshot so the loop is not disturbed if the module list is changed
            // during the calls into modules.
            foreach (ModuleInfo mi in modules.ToArray())
            {
                // Other instance types are not started here; they start on their first show or on
                // a call that allows creation.
                if (mi.InstanceType != DesignerModuleInstanceType.PermanentModeAutoLoad && mi.InstanceType != DesignerModuleInstanceType.PermanentMode)
                    continue;
                // A module that refuses in CreatingInstance stays not running and is not shown.
                if (!createInstance(mi))
                    continue;
                if (mi.InstanceType == DesignerModuleInstanceType.PermanentModeAutoLoad)
                    showModule(mi);
            }
        }

        private bool isRunning(ModuleInfo mi)
        {
            // Running state is encoded only in the timestamp; createInstance sets it and
            // successful disposal resets it.
            return mi.InstantiedIn != DateTime.MinValue;
        }

        private bool createInstance(ModuleInfo mi)
        {
            // Calling this on a running module does nothing and succeeds, so callers can use it
            // freely before every show or call.
            if (isRunning(mi))
                return true;
            // The timestamp is set only after the module agrees, so a refusal leaves the module
            // not running and a later call asks again.
            if (!mi.ModuleInstance.CreatingInstance())
                return false;
            mi.InstantiedIn = DateTime.Now;
            return true;
        }

        /// <summary>
        /// Linear search returning the first match, or null when no module has the ID.
        /// </summary>
        public ModuleInfo GetModuleInfo(Guid moduleUniqueID)
        {
            foreach (ModuleInfo mi in modules)
                if (mi.ModuleUniqueID == moduleUniqueID)
                    return mi;
            return null;
        }

        /// <summary>
        /// Case-insensitive comparison; if two modules share a name the one loaded first always
        /// wins.
        /// </summary>
        private ModuleInfo getModuleInfo(string moduleName)
        {
            foreach (ModuleInfo mi in modules)
                if (string.Compare(mi.ModuleName, moduleName, true) == 0)
                    return mi;
            return null;
        }

        /// <summary>
        /// Uvolní instance všech běžících modulů (vlastní okna modulů se zavřou)
        /// </summary>
        public void DisposeModuleInstances()
        {
            // Forms are closed from a copy of the list because each FormClosed handler removes its
            // entry from moduleForms; each close also runs the FormClosing handler, where the
            // module may refuse and keep its window.
            foreach (Form form in new List<Form>(moduleForms.Values))
                form.Close();

            foreach (ModuleInfo mi in modules)
            {
                // Modules reporting CanDispose false are skipped and stay running, as does any
                // module whose DisposingInstance returns false.
                if (!isRunning(mi) || !mi.ModuleInstance.CanDispose)
                    continue;
                if (mi.ModuleInstance.DisposingInstance())
                    mi.InstantiedIn = DateTime.MinValue;
            }
            // Cleared even if the active module refused to dispose, so the next ClientArea show
            // does not hide the old client control.
            activeModule = null;
        }

        /// <summary>
        /// Integrační záložky editoru položky od modulů IIntegratedModule
        /// </summary>
        public List<IIntegrableEditControl> getIntegratedItemEditorTabs(Type ItemType, string context)
        {
            // Every integrated module is asked, running or not; null answers are dropped, so the
            // result may be empty but is never null.
            List<IIntegrableEditControl> tabs = new List<IIntegrableEditControl>();
            foreach (ModuleInfo mi in modules)
            {
                if (!mi.IsIntegrated)
                    continue;
                IIntegrableEditControl tab = ((IIntegratedModule)mi.ModuleInstance).getItemEditorTab(ItemType, context);
                if (tab != null)
                    tabs.Add(tab);
            }
            return tabs;
        }

        #endregion

        #region Method invoking

        /// <summary>
        /// Zavolá metodu modulu podle jména; jméno jádra volá jádro, jméno BroadcastModuleName všechny běžící moduly.
        /// Modul, který ještě nemá instanci, se vytvoří.
        /// </summary>
        public object InvokeModuleMethod(string targetModuleName, string methodName, params object[] parameters)
        {
            // The broadcast check is exact and case-sensitive, while core and module names match
            // case-insensitively; a broadcast always returns null.
            if (targetModuleName == BroadcastModuleName)
                return InvokeAllModulesMethod(methodName, parameters);
            // With no core name set, no name reaches the core and the target is looked up among
            // modules.
            if (coreModuleName != null && string.Compare(targetModuleName, coreModuleName, true) == 0)
                return invokeCoreMethod(methodName, parameters);

            // An unknown name returns null, which the caller cannot tell apart from a method that
            // returned null.
            ModuleInfo mi = getModuleInfo(targetModuleName);
            if (mi == null)
                return null;
            // Calls by name always start a module that is not yet running.
            return invokeModuleMethod(mi, true, methodName, parameters);
        }

        /// <summary>
        /// Zavolá metodu modulu podle jeho ID; neběžící modul se vytvoří jen pokud createIfNotRunning, jinak se nevolá nic.
        /// </summary>
        public object InvokeModuleMethod(Guid targetModuleUniqueID, bool createIfNotRunning, string methodName, params object[] parameters)
        {
            // There is no broadcast by ID; only the core ID and module IDs are recognised.
            if (targetModuleUniqueID == coreModuleUniqueID)
                return invokeCoreMethod(methodName, parameters);

            ModuleInfo mi = GetModuleInfo(targetModuleUniqueID);
            if (mi == null)
                return null;
            return invokeModuleMethod(mi, createIfNotRunning, methodName, parameters);
        }

        /// <summary>
        /// Zavolá metodu na všech modulech, které mají instanci
        /// </summary>
        public object InvokeAllModulesMethod(string methodName, params object[] parameters)
        {
            // Only running modules are called, none is created, and every return value is
            // discarded.
            foreach (ModuleInfo mi in modules.ToArray())
            {
                if (isRunning(mi))
                    mi.ModuleInstance.InvokeMethod(methodName, parameters);
            }
            return null;
        }

        /// <summary>
        /// Returns null without calling anything when the module is not running and creation is
        /// either not allowed or refused.
        /// </summary>
        private object invokeModuleMethod(ModuleInfo mi, bool createIfNotRunning, string methodName, object[] parameters)
        {
            if (!isRunning(mi))
            {
                if (!createIfNotRunning || !createInstance(mi))
                    return null;
            }
            return mi.ModuleInstance.InvokeMethod(methodName, parameters);
        }

        /// <summary>
        /// The core is reached only through the event, so whatever the subscriber writes into
        /// result becomes the return value.
        /// </summary>
        private object invokeCoreMethod(string methodName, object[] parameters)
        {
            object result = null;
            if (OnCoreActionArrived != null)
                OnCoreActionArrived(this, methodName, ref result, parameters);
            return result;
        }

        /// <summary>
        /// Předá událost dokovacího panelu modulu, kterému panel patří
        /// </summary>
        private void notifyOwner(DockPanelInfo dpi, string methodName)
        {
            // Panels whose owner ID matched no module have a null OwnerModuleInfo and never get
            // notifications; the call goes to the owner's instance without checking whether it is
            // running.
            if (dpi.OwnerModuleInfo != null)
                dpi.OwnerModuleInfo.ModuleInstance.InvokeMethod(methodName, dpi);
        }

        #endregion

        #region Showing modules

        /// <summary>
        /// Shows without selecting a tree item.
        /// </summary>
        public bool ShowModule(Guid moduleUniqueID)
        {
            return ShowModule(moduleUniqueID, null);
        }

        /// <summary>
        /// Zobrazí modul podle jeho typu rozvržení; vybraná položka stromu se modulu předá metodou ContentTreeNodeSelected.
        /// </summary>
        public bool ShowModule(Guid moduleUniqueID, TreeItemInfo selectedTreeItemInfo)
        {
            // The module is started first; if its Show then fails it stays running but false is
            // returned.
            ModuleInfo mi = GetModuleInfo(moduleUniqueID);
            if (mi == null || !createInstance(mi))
                return false;
            if (!showModule(mi))
                return false;
            // ContentTreeNodeSelected is sent only after a successful show, so the module always
            // receives it once its view exists.
            if (selectedTreeItemInfo != null)
                mi.ModuleInstance.InvokeMethod("ContentTreeNodeSelected", selectedTreeItemInfo);
            return true;
        }

        private ScrollableControl getClientArea(DesignerModuleLayoutType layoutType)
        {
            // The event handler may choose a different area per layout type; only a null answer
            // falls back to the container's content panel.
            ScrollableControl clientArea = null;
            if (OnClientAreaNeeded != null)
                OnClientAreaNeeded(this, layoutType, ref clientArea);
            if (clientArea == null && toolStripContainer != null)
                clientArea = toolStripContainer.ContentPanel;
            return clientArea;
        }

        /// <summary>
        /// Chooses the placement by the layout type stored at load time; each branch returns false
        /// when the module's Show refuses.
        /// </summary>
        private bool showModule(ModuleInfo mi)
        {
            switch (mi.LayoutType)
            {
                case DesignerModuleLayoutType.ClientArea:
                    return showInClientArea(mi);
                case DesignerModuleLayoutType.WindowsForm:
                case DesignerModuleLayoutType.ModalForm:
                    return showInOwnWindow(mi);
                case DesignerModuleLayoutType.DockFillLeft:
                case DesignerModuleLayoutType.DockFillRight:
                case DesignerModuleLayoutType.DockFillTop:
                case DesignerModuleLayoutType.DockFillBottom:
                    return showDocked(mi);
                // Only the first panel owned by the module is shown; any further panels it owns
                // stay as they are.
                default:
                    // dokovací panel si modul přidá sám (AddDockPanel jádra), status a toolbar moduly se umístí samy
                    foreach (DockPanelInfo dpi in dockPanels)
                        if (dpi.OwnerModuleInfo == mi)
                        {
                            ShowDockPanel(dpi.PanelID);
                            return true;
                        }
                    // Reached for a module whose panel does not exist yet, so its Show call is
                    // where it gets the chance to create one.
                    return mi.ModuleInstance.Show(getClientArea(mi.LayoutType));
            }
        }

        /// <summary>
        /// Show is called before the previous module is hidden, so when the new module refuses, the
        /// old one stays visible and active.
        /// </summary>
        private bool showInClientArea(ModuleInfo mi)
        {
            ScrollableControl clientArea = getClientArea(mi.LayoutType);
            if (!mi.ModuleInstance.Show(clientArea))
                return false;

            // Only the previously active module is hidden; client controls of other ClientArea
            // modules are not touched.
            if (activeModule != null && activeModule != mi && activeModule.ModuleInstance.ClientInstance != null)
                activeModule.ModuleInstance.ClientInstance.Visible = false;

            UserControl client = mi.ModuleInstance.ClientInstance;
            if (client != null && clientArea != null)
            {
                // Controls.Add is skipped when the control already sits in this area, so showing
                // the same module again does not re-add it.
                if (client.Parent != clientArea)
                    clientArea.Controls.Add(client);
                client.Visible = true;
                // vpředu se dokuje poslední, vyplní tedy jen zbytek plochy
                client.BringToFront();
            }

            // Menu items and toolbars with OnlyIfModuleIsVisible now follow the new active module,
            // because isModuleVisible checks activeModule for ClientArea layouts.
            activeModule = mi;
            updateMenuItemsVisibility();
            updateToolBarsVisibility();
            return true;
        }

        /// <summary>
        /// Neither activeModule nor menu and toolbar visibility change here; isModuleVisible treats
        /// docked layouts as visible whenever they are running.
        /// </summary>
        private bool showDocked(ModuleInfo mi)
        {
            ScrollableControl clientArea = getClientArea(mi.LayoutType);
            if (!mi.ModuleInstance.Show(clientArea))
                return false;

            UserControl client = mi.ModuleInstance.ClientInstance;
            if (client != null && clientArea != null)
            {
                switch (mi.LayoutType)
                {
                    case DesignerModuleLayoutType.DockFillLeft: client.Dock = DockStyle.Left; break;
                    case DesignerModuleLayoutType.DockFillRight: client.Dock = DockStyle.Right; break;
                    case DesignerModuleLayoutType.DockFillTop: client.Dock = DockStyle.Top; break;
                    // DockFillBottom lands in the default branch; any other value reaching this
                    // method would dock at the bottom too.
                    default: client.Dock = DockStyle.Bottom; break;
                }
                if (client.Parent != clientArea)
                    clientArea.Controls.Add(client);
                client.Visible = true;
            }
            return true;
        }

        /// <summary>
        /// One window per module ID: a second show only activates the existing window and returns
        /// true.
        /// </summary>
        private bool showInOwnWindow(ModuleInfo mi)
        {
            Form form;
            if (moduleForms.TryGetValue(mi.ModuleUniqueID, out form))
            {
                form.Activate();
                return true;
            }

            // hlavní okno vrátí plochu, jejíž formulář je vlastníkem okna modulu
            ScrollableControl ownerArea = getClientArea(mi.LayoutType);
            // The owner is the form that contains the area the host returns for this layout; with
            // no area the window has no owner and opens in the screen centre.
            Form owner = ownerArea == null ? null : ownerArea.FindForm();

            form = new Form();
            form.Text = mi.ModuleName;
            form.StartPosition = owner == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            form.ShowInTaskbar = false;
            // When the module refuses, the unshown form is disposed before anything is registered,
            // so no entry is left in moduleForms.
            if (!mi.ModuleInstance.Show(form))
            {
                form.Dispose();
                return false;
            }

            UserControl client = mi.ModuleInstance.ClientInstance;
            if (client != null)
            {
                // The form takes the control's current size before the control is set to fill it,
                // so the window opens at the size the module designed.
                form.ClientSize = client.Size;
                client.Dock = DockStyle.Fill;
                form.Controls.Add(client);
            }

            // Closing from DisposeModuleInstances runs through this handler too, so a refusing
            // module keeps its window and stays running.
            form.FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                // modul může zavření odmítnout
                if (mi.ModuleInstance.DisposingInstance())
                    mi.InstantiedIn = DateTime.MinValue;
                else
                    e.Cancel = true;
            };
            // The entry is removed on FormClosed rather than FormClosing, so a cancelled close
            // leaves the window registered and visible to isModuleVisible.
            form.FormClosed += delegate(object sender, FormClosedEventArgs e)
            {
                moduleForms.Remove(mi.ModuleUniqueID);
                updateMenuItemsVisibility();
                updateToolBarsVisibility();
            };

            // Registered before the window appears, so OnlyIfModuleIsVisible menu items and
            // toolbars are already available while a modal window is open.
            moduleForms[mi.ModuleUniqueID] = form;
            updateMenuItemsVisibility();
            updateToolBarsVisibility();

            if (mi.LayoutType == DesignerModuleLayoutType.ModalForm)
            {
                // ShowDialog blocks until the window closes; by then FormClosed has removed the
                // entry, and the method returns true however the dialog ended.
                form.ShowDialog(owner);
                form.Dispose();
            }
            else
                form.Show(owner);
            return true;
        }

        /// <summary>
        /// Je modul zobrazen (pro položky menu a toolbary viditelné jen se svým modulem)?
        /// </summary>
        private bool isModuleVisible(Guid moduleUniqueID)
        {
            // Core items are always visible; ClientArea modules only while active, own-window
            // modules only while their form exists, and every other layout whenever running.
            if (moduleUniqueID == coreModuleUniqueID)
                return true;
            ModuleInfo mi = GetModuleInfo(moduleUniqueID);
            if (mi == null || !isRunning(mi))
                return false;
            switch (mi.LayoutType)
            {
                case DesignerModuleLayoutType.ClientArea:
                    return mi == activeModule;
                case DesignerModuleLayoutType.WindowsForm:
                case DesignerModuleLayoutType.ModalForm:
                    return moduleForms.ContainsKey(moduleUniqueID);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Restartuje aplikaci s danými parametry (např. "/warehouse:1"); nic se nestane, pokud uživatel zavření aplikace zruší.
        /// </summary>
        public void RestartApplication(string arguments)
        {
            // Application.Exit with CancelEventArgs lets open forms cancel the exit; the new
            // process is started only when nothing cancelled it.
            CancelEventArgs cancel = new CancelEventArgs();
            Application.Exit(cancel);
            if (!cancel.Cancel)
                OSSecurity.Start(arguments, false);
        }

        #endregion

        #region Menu

        /// <summary>
        /// Posbírá položky menu od modulů a sestaví hlavní menu (i s položkami přidanými dříve přes AddMenuItem).
        /// </summary>
        public void CreateMenuItems()
        {
            // Each module fills a fresh collection whose items are appended in module order;
            // position among siblings is decided later by Rank, and items queued earlier by
            // AddMenuItem are placed in the same pass.
            foreach (ModuleInfo mi in modules)
            {
                MenuItems moduleItems = new MenuItems();
                mi.ModuleInstance.CreateMenuItems(moduleItems);
                menuItems.Items.AddRange(moduleItems.Items);
            }
            menuItemsCreated = true;
            placeMenuItems();
            updateMenuItemsVisibility();
        }

        /// <summary>
        /// Přidá položku menu; je-li už menu sestaveno, zařadí ji hned.
        /// </summary>
        public void AddMenuItem(MenuItemInfo menuItemInfo)
        {
            // The item is always kept in menuItems, so one added before CreateMenuItems is placed
            // there, and one added after is placed at once.
            menuItems.Items.Add(menuItemInfo);
            if (menuItemsCreated)
            {
                placeMenuItems();
                updateMenuItemsVisibility();
            }
        }

        /// <summary>
        /// Zařadí všechny dosud nezařazené položky; položka čeká, dokud není zařazen její rodič.
        /// </summary>
        private void placeMenuItems()
        {
            // Passes repeat until one places nothing, so a child listed before its parent still
            // gets placed: with child C before parent P, pass 1 skips C and places P, pass 2
            // places C, pass 3 places nothing and stops. Items whose parent never appears stay
            // unplaced without error.
            bool placed = true;
            while (placed)
            {
                placed = false;
                foreach (MenuItemInfo mii in menuItems.Items)
                {
                    // An item counts as placed when its ToolStripItem has an Owner, so this check
                    // is what keeps each pass from inserting an item twice.
                    if (mii.ToolStripItem == null || mii.ToolStripItem.Owner != null)
                        continue;
                    if (placeMenuItem(mii))
                        placed = true;
                }
            }
        }

        private bool placeMenuItem(MenuItemInfo mii)
        {
            ToolStripItemCollection siblings;
            // A parent ID of -1 means the top level of the main menu; without a menu strip such
            // items cannot be placed.
            if (mii.ParentMenuItemID == -1)
            {
                if (menuStrip == null)
                    return false;
                siblings = menuStrip.Items;
            }
            else
            {
                MenuItemInfo parent;
                // The parent must already be placed and must be able to hold a drop-down;
                // otherwise false is returned and the item waits for a later pass or a later
                // AddMenuItem.
                if (!placedMenuItems.TryGetValue(mii.ParentMenuItemID, out parent) || !(parent.ToolStripItem is ToolStripDropDownItem))
                    return false;
                siblings = ((ToolStripDropDownItem)parent.ToolStripItem).DropDownItems;
            }

            // mezi sourozenci podle pořadí (Rank); položky bez MenuItemInfo zůstávají na konci
            int index = siblings.Count;
            // Siblings are identified through their Tag; the item goes before the first sibling
            // with a higher Rank or without MenuItemInfo. With sibling ranks 10, 20 and then an
            // untagged item, a new rank 20 goes to index 2, so equal ranks keep insertion order.
            for (int i = 0; i < siblings.Count; i++)
            {
                MenuItemInfo sibling = siblings[i].Tag as MenuItemInfo;
                if (sibling == null || sibling.Rank > mii.Rank)
                {
                    index = i;
                    break;
                }
            }
            siblings.Insert(index, mii.ToolStripItem);

            // The handler is attached on placement and detached in removeMenuItem.
            mii.ToolStripItem.Click += menuItem_Click;
            // When two items share an ID, the first one placed stays registered, so children look
            // up their parent under that earlier item.
            if (!placedMenuItems.ContainsKey(mii.MenuItemID))
                placedMenuItems.Add(mii.MenuItemID, mii);
            return true;
        }

        private void menuItem_Click(object sender, EventArgs e)
        {
            // Items whose Tag is not a MenuItemInfo are ignored.
            MenuItemInfo mii = ((ToolStripItem)sender).Tag as MenuItemInfo;
            if (mii == null)
                return;
            if (mii.ModuleID == coreModuleUniqueID)
                invokeCoreMethod("OnMenuItemClick", new object[] { mii });
            else
            {
                // as any call to a module: one that has no instance yet is created first
                ModuleInfo mi = GetModuleInfo(mii.ModuleID);
                if (mi != null)
                    invokeModuleMethod(mi, true, "OnMenuItemClick", new object[] { mii });
            }
        }

        /// <summary>
        /// Available is used rather than Visible because it holds the intended state even while the
        /// menu itself is not shown, and an unavailable item takes no space; any visibility value
        /// other than the two handled hides the item.
        /// </summary>
        private void updateMenuItemsVisibility()
        {
            foreach (MenuItemInfo mii in menuItems.Items)
            {
                if (mii.ToolStripItem == null)
                    continue;
                switch (mii.Visibility)
                {
                    case MenuItemVisibility.Permanent:
                        mii.ToolStripItem.Available = true;
                        break;
                    case MenuItemVisibility.OnlyIfModuleIsVisible:
                        mii.ToolStripItem.Available = isModuleVisible(mii.ModuleID);
                        break;
                    default:
                        mii.ToolStripItem.Available = false;
                        break;
                }
            }
        }

        /// <summary>
        /// The placed entry is removed only when it is this same object, so removing an item with a
        /// duplicate ID keeps the one actually placed.
        /// </summary>
        private void removeMenuItem(MenuItemInfo mii)
        {
            menuItems.Items.Remove(mii);
            MenuItemInfo placed;
            if (placedMenuItems.TryGetValue(mii.MenuItemID, out placed) && placed == mii)
                placedMenuItems.Remove(mii.MenuItemID);
            if (mii.ToolStripItem != null)
            {
                mii.ToolStripItem.Click -= menuItem_Click;
                if (mii.ToolStripItem.Owner != null)
                    mii.ToolStripItem.Owner.Items.Remove(mii.ToolStripItem);
            }
        }

        /// <summary>
        /// Odebere z menu všechny položky modulů i jádra
        /// </summary>
        public void RemoveMenuItems()
        {
            // A copy is iterated because removeMenuItem removes each item from menuItems.Items.
            foreach (MenuItemInfo mii in menuItems.Items.ToArray())
                removeMenuItem(mii);
            // After this, AddMenuItem only queues items again until CreateMenuItems runs.
            placedMenuItems.Clear();
            menuItemsCreated = false;
        }

        /// <summary>
        /// Generated entries start checked, belong to the core and are Permanent; the Tag links the
        /// entry to its ToolBarInfo or DockPanelInfo, which is how getToolBarMenuItem and
        /// setDockPanelState find it again.
        /// </summary>
        private MenuItemInfo addGeneratedMenuItem(long parentMenuItemID, string text, Image image, object tag)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text, image);
            item.Checked = true;
            generatedMenuItemID++;
            MenuItemInfo mii = new MenuItemInfo(coreModuleUniqueID, generatedMenuItemID, parentMenuItemID, generatedMenuItemID, item, MenuItemVisibility.Permanent);
            mii.Tag = tag;
            AddMenuItem(mii);
            return mii;
        }

        /// <summary>
        /// The next read of TreeItems rebuilds the collection from all modules.
        /// </summary>
        public void RemoveTreeItems()
        {
            treeItems = null;
        }

        #endregion

        #region Toolbars

        /// <summary>
        /// Posbírá toolbary od modulů a umístí je do horního panelu toolbarů
        /// </summary>
        public void CreateToolBars()
        {
            // Modules that supply no Instance get a new ToolStrip built from those of their items
            // that have a ToolStripItem.
            foreach (ModuleInfo mi in modules)
            {
                ToolBars moduleToolBars = new ToolBars();
                mi.ModuleInstance.CreateToolBars(moduleToolBars);
                foreach (ToolBarInfo tbi in moduleToolBars.Items)
                {
                    if (tbi.Instance == null)
                    {
                        ToolStrip toolStrip = new ToolStrip();
                        foreach (ToolBarItemInfo item in tbi.ToolBarItems.Items)
                            if (item.ToolStripItem != null)
                                toolStrip.Items.Add(item.ToolStripItem);
                        tbi.Instance = toolStrip;
                    }
                    // Name, Text and Tag are also set on instances the module supplied, so every
                    // toolbar can be traced back to its ToolBarInfo.
                    tbi.Instance.Name = "ToolBar" + tbi.ToolBarID;
                    tbi.Instance.Text = tbi.ToolBarName;
                    tbi.Instance.Tag = tbi;
                    // Visible holds the user's preference, 1 for shown and -1 for hidden; Never
                    // toolbars start hidden and updateToolBarsVisibility keeps them hidden
                    // whatever is stored.
                    tbi.Visible = tbi.Visibility == ToolBarVisibility.Never ? -1 : 1;
                    // Without a container the toolbar is registered and listed in the menu but
                    // sits in no panel.
                    if (toolStripContainer != null)
                        toolStripContainer.TopToolStripPanel.Controls.Add(tbi.Instance);
                    toolBars.Items.Add(tbi);

                    // Each toolbar gets a checkable entry under the toolbar menu; if the menu is
                    // already built it is placed at once, otherwise at CreateMenuItems, and its
                    // click goes to the core as OnMenuItemClick.
                    addGeneratedMenuItem(TOOLBARMENU_MENUITEM_ID, tbi.ToolBarName, tbi.Image, tbi);
                }
            }
            updateToolBarsVisibility();
        }

        /// <summary>
        /// Matches by reference on the entry's Tag, returning the first match or null.
        /// </summary>
        private MenuItemInfo getToolBarMenuItem(ToolBarInfo tbi)
        {
            foreach (MenuItemInfo mii in menuItems.Items)
                if (mii.Tag == tbi)
                    return mii;
            return null;
        }

        /// <summary>
        /// Real visibility combines preference and rule: with Visible at 1 and
        /// OnlyIfModuleIsVisible, a toolbar whose module's window is closed is hidden, yet its menu
        /// entry stays checked because the check follows only the preference.
        /// </summary>
        private void updateToolBarsVisibility()
        {
            foreach (ToolBarInfo tbi in toolBars.Items)
            {
                bool visible = tbi.Visible > 0;
                if (tbi.Visibility == ToolBarVisibility.OnlyIfModuleIsVisible)
                    visible = visible && isModuleVisible(tbi.ModuleID);
                else if (tbi.Visibility == ToolBarVisibility.Never)
                    visible = false;
                tbi.Instance.Visible = visible;

                MenuItemInfo mii = getToolBarMenuItem(tbi);
                if (mii != null)
                    ((ToolStripMenuItem)mii.ToolStripItem).Checked = tbi.Visible > 0;
            }
        }

        public void ShowToolBar(int toolBarID)
        {
            setToolBarVisible(toolBarID, 1);
        }

        public void HideToolBar(int toolBarID)
        {
            setToolBarVisible(toolBarID, -1);
        }

        /// <summary>
        /// An unknown toolbar ID is ignored; otherwise the preference changes and visibility of all
        /// toolbars is recomputed.
        /// </summary>
        private void setToolBarVisible(int toolBarID, int visible)
        {
            ToolBarInfo tbi = toolBars.GetToolBarItemByID(toolBarID);
            if (tbi == null)
                return;
            tbi.Visible = visible;
            updateToolBarsVisibility();
        }

        /// <summary>
        /// Povolí/zakáže položku toolbaru podle jejího ID (ve všech toolbarech)
        /// </summary>
        public void SetToolBarItemState(long toolBarItemID, bool enabled)
        {
            // Every item with the ID is changed across all toolbars, so one ID shared by several
            // toolbars switches them together.
            foreach (ToolBarInfo tbi in toolBars.Items)
                foreach (ToolBarItemInfo item in tbi.ToolBarItems.Items)
                    if (item.ToolBarItemID == toolBarItemID && item.ToolStripItem != null)
                        item.ToolStripItem.Enabled = enabled;
        }

        /// <summary>
        /// Disposes every toolbar instance, including those supplied by modules, after removing its
        /// menu entry; the collection is replaced so later calls start empty.
        /// </summary>
        public void RemoveToolBars()
        {
            foreach (ToolBarInfo tbi in toolBars.Items)
            {
                MenuItemInfo mii = getToolBarMenuItem(tbi);
                if (mii != null)
                    removeMenuItem(mii);
                if (tbi.Instance.Parent != null)
                    tbi.Instance.Parent.Controls.Remove(tbi.Instance);
                tbi.Instance.Dispose();
            }
            toolBars = new ToolBars();
        }

        /// <summary>
        /// Načte uloženou viditelnost toolbarů uživatele
        /// </summary>
        public void LoadToolBarSettings()
        {
            // Reads only keys of toolbars already registered, so it must run after CreateToolBars;
            // a missing key keeps the value CreateToolBars set.
            DatabaseLayer.SQLConfig config = designerInfrastructure == null ? null : designerInfrastructure.SQLConfig;
            if (config == null)
                return;
            foreach (ToolBarInfo tbi in toolBars.Items)
            {
                string key = "ToolBar." + tbi.ToolBarID + ".Visible";
                if (config.ValueExists(SETTINGS_SECTION, key))
                    tbi.Visible = config.ReadInteger(SETTINGS_SECTION, key);
            }
            updateToolBarsVisibility();
        }

        /// <summary>
        /// Uloží nastavení toolbarů a dokovacích panelů uživatele a zapíše změněná nastavení do databáze
        /// </summary>
        public void SaveSettings()
        {
            // Writes every value and then commits them with one ApplyChanges; without SQLConfig
            // nothing is saved.
            DatabaseLayer.SQLConfig config = designerInfrastructure == null ? null : designerInfrastructure.SQLConfig;
            if (config == null)
                return;
            foreach (ToolBarInfo tbi in toolBars.Items)
                config.WriteValue(SETTINGS_SECTION, "ToolBar." + tbi.ToolBarID + ".Visible", tbi.Visible);
            foreach (DockPanelInfo dpi in dockPanels)
            {
                AVDockPanel panel = dpi.DockPanelInstance;
                // Lower-casing matches the key AddDockPanel reads, in line with the
                // case-insensitive panel ID lookup.
                string prefix = "DockPanel." + dpi.PanelID.ToLower() + ".";
                config.WriteValue(SETTINGS_SECTION, prefix + "Pinned", panel.Pinned);
                // Saved from isClosed, so a collapsed unpinned panel is stored as open because its
                // side button is still visible.
                config.WriteValue(SETTINGS_SECTION, prefix + "Closed", isClosed(dpi));
                // Height is stored for bottom panels and width for the others, the same dimension
                // AddDockPanel applies the value to.
                config.WriteValue(SETTINGS_SECTION, prefix + "Size", panel.Dock == DockStyle.Bottom ? panel.Height : panel.Width);
            }
            config.ApplyChanges();
        }

        #endregion

        #region Dock panels

        /// <summary>
        /// Přidá dokovací panel s ovládacím prvkem modulu (volá modul přes jádro "AddDockPanel");
        /// panel se stejným ID se jen zobrazí.
        /// </summary>
        public void AddDockPanel(string panelCaption, string description, Image panelImage, string panelID,
            Guid ownerModuleID, DesignerModuleLayoutType layoutType, UserControl userControl)
        {
            // The lookup is case-insensitive; a duplicate ID shows the existing panel, and the new
            // control and caption are not used.
            if (getDockPanelInfo(panelID) != null)
            {
                ShowDockPanel(panelID);
                return;
            }

            // The owner is resolved by ID; an unknown ID gives a null owner, so notifyOwner and
            // the button event subscription skip this panel.
            DockPanelInfo dpi = new DockPanelInfo(panelCaption, description, panelImage, panelID, layoutType,
                GetModuleInfo(ownerModuleID), designerInfrastructure.LanguageManager);
            AVDockPanel panel = dpi.DockPanelInstance;
            switch (layoutType)
            {
                case DesignerModuleLayoutType.DockPanelRight: panel.Dock = DockStyle.Right; break;
                case DesignerModuleLayoutType.DockPanelBottom: panel.Dock = DockStyle.Bottom; break;
                // Any layout other than DockPanelRight and DockPanelBottom docks on the left.
                default: panel.Dock = DockStyle.Left; break;
            }
            userControl.Dock = DockStyle.Fill;
            panel.PlaceControl(userControl);

            // nastavení uživatele: připnutí, zavření a velikost
            bool pinned = true;
            bool closed = false;
            int size = DEFAULT_DOCKPANEL_SIZE;
            DatabaseLayer.SQLConfig config = designerInfrastructure.SQLConfig;
            string prefix = "DockPanel." + panelID.ToLower() + ".";
            if (config != null)
            {
                if (config.ValueExists(SETTINGS_SECTION, prefix + "Pinned"))
                    pinned = config.ReadBoolean(SETTINGS_SECTION, prefix + "Pinned");
                if (config.ValueExists(SETTINGS_SECTION, prefix + "Closed"))
                    closed = config.ReadBoolean(SETTINGS_SECTION, prefix + "Closed");
                if (config.ValueExists(SETTINGS_SECTION, prefix + "Size"))
                    size = config.ReadInteger(SETTINGS_SECTION, prefix + "Size");
            }
            // A stored Size of 300 gives a bottom panel Height 300 and a left or right panel Width
            // 300.
            if (panel.Dock == DockStyle.Bottom)
                panel.Height = size;
            else
                panel.Width = size;
            panel.Pinned = pinned;

            // za klientskou plochou v pořadí, takže se dokuje dřív a plocha vyplní zbytek
            if (toolStripContainer != null)
                toolStripContainer.ContentPanel.Controls.Add(panel);

            // The side strip follows the dock side; the owner's extra buttons go right after the
            // panel's own button.
            ToolStrip sideStrip = getSideToolStrip(dpi);
            if (sideStrip != null)
            {
                sideStrip.Items.Add(dpi.ToolStripButtonInstance);
                if (dpi.ToolStripButtons != null)
                    foreach (ToolStripButton b in dpi.ToolStripButtons)
                        sideStrip.Items.Add(b);
            }

            // Pin, close, dock and focus changes all come back to this manager through these
            // handlers.
            panel.OnPinButtonClick += dockPanel_OnPinButtonClick;
            panel.OnCloseButtonClick += dockPanel_OnCloseButtonClick;
            panel.OnDockClick += dockPanel_OnDockClick;
            panel.OnActivate += dockPanel_OnActivate;
            panel.OnDeactivate += dockPanel_OnDeactivate;
            // The side button and the menu entry's show action both call dockPanelButton_Click,
            // which resolves the panel from either kind of sender.
            dpi.ToolStripButtonInstance.Click += dockPanelButton_Click;
            dpi.MenuShowClick += dockPanelButton_Click;
            // Lets the owner rebuild its extra side buttons later; RemoveDockPanel unsubscribes
            // again.
            if (dpi.OwnerModuleInfo != null && dpi.OwnerModuleInfo.ModuleInstance is IDesignerModuleEx)
                ((IDesignerModuleEx)dpi.OwnerModuleInfo.ModuleInstance).UnDockedButtonsChanged += module_UnDockedButtonsChanged;

            dockPanels.Add(dpi);
            // The menu entry is created before the first state is set, so setDockPanelState can
            // already set its check mark.
            dpi.MenuItemInfo = addGeneratedMenuItem(DOCKPANELMENU_MENUITEM_ID, panelCaption, panelImage, dpi);

            // Stored state maps to the start state: closed shows neither panel nor button, open
            // and pinned shows the panel only, and open but unpinned shows only the button,
            // leaving the panel collapsed.
            setDockPanelState(dpi, !closed && pinned, !closed && !pinned);
        }

        /// <summary>
        /// Case-insensitive linear search; returns null for an unknown ID.
        /// </summary>
        private DockPanelInfo getDockPanelInfo(string panelID)
        {
            foreach (DockPanelInfo dpi in dockPanels)
                if (string.Compare(dpi.PanelID, panelID, true) == 0)
                    return dpi;
            return null;
        }

        /// <summary>
        /// Anything not docked right or bottom maps to the left strip; the result is null when the
        /// host has not set that strip.
        /// </summary>
        private ToolStrip getSideToolStrip(DockPanelInfo dpi)
        {
            switch (dpi.DockPanelInstance.Dock)
            {
                case DockStyle.Right: return rightToolStrip;
                case DockStyle.Bottom: return bottomToolStrip;
                default: return leftToolStrip;
            }
        }

        /// <summary>
        /// Zavřený panel není vidět ani nemá tlačítko na boční liště
        /// </summary>
        private bool isClosed(DockPanelInfo dpi)
        {
            // A collapsed unpinned panel is not closed, because its side button is still visible.
            return !shownDockPanels.Contains(dpi) && !dpi.ToolStripButtonVisible;
        }

        /// <summary>
        /// Nastaví viditelnost panelu a jeho tlačítek na boční liště (tlačítka jsou vidět, když je panel odepnutý)
        /// </summary>
        private void setDockPanelState(DockPanelInfo dpi, bool panelVisible, bool buttonVisible)
        {
            // The requested state is also kept in shownDockPanels, and every other method tests
            // that set instead of Control.Visible.
            dpi.DockPanelInstance.Visible = panelVisible;
            if (panelVisible)
                shownDockPanels.Add(dpi);
            else
                shownDockPanels.Remove(dpi);
            dpi.ToolStripButtonVisible = buttonVisible;
            dpi.ToolStripButtonInstance.Available = buttonVisible;
            if (dpi.ToolStripButtons != null)
                foreach (ToolStripButton b in dpi.ToolStripButtons)
                    b.Available = buttonVisible;
            if (dpi.MenuItemInfo != null)
                ((ToolStripMenuItem)dpi.MenuItemInfo.ToolStripItem).Checked = panelVisible || buttonVisible;
            updateSideToolStrips();
        }

        private void updateSideToolStrips()
        {
            // A strip is shown only while any item on it is available, so it disappears once every
            // panel docked on that side is closed or pinned; null strips are skipped.
            foreach (ToolStrip strip in new ToolStrip[] { leftToolStrip, rightToolStrip, bottomToolStrip })
            {
                if (strip == null)
                    continue;
                bool any = false;
                foreach (ToolStripItem item in strip.Items)
                    any = any || item.Available;
                strip.Visible = any;
            }
        }

        /// <summary>
        /// Zobrazí panel (i zavřený); odepnutý panel se vysune, dokud neztratí fokus
        /// </summary>
        public void ShowDockPanel(string panelID)
        {
            // wasClosed is taken before the state change so the owner gets OnDockPanelReopened for
            // a closed panel and OnDockPanelShow otherwise.
            DockPanelInfo dpi = getDockPanelInfo(panelID);
            if (dpi == null)
                return;
            bool wasClosed = isClosed(dpi);
            // A pinned panel shows without its button, and an unpinned one slides out with the
            // button still on the strip.
            setDockPanelState(dpi, true, !dpi.DockPanelInstance.Pinned);
            // Marks the panel focused so HideUnFocusedDockPanels does not collapse it right after
            // it was opened.
            dpi.Focused = true;
            notifyOwner(dpi, wasClosed ? "OnDockPanelReopened" : "OnDockPanelShow");
        }

        /// <summary>
        /// Zavře panel (skryje jej i jeho tlačítka)
        /// </summary>
        public void HideDockPanel(string panelID)
        {
            DockPanelInfo dpi = getDockPanelInfo(panelID);
            if (dpi == null)
                return;
            // Closing hides both panel and buttons, which isClosed and SaveSettings then report as
            // closed.
            setDockPanelState(dpi, false, false);
            notifyOwner(dpi, "OnDockPanelClosed");
        }

        private void collapseDockPanel(DockPanelInfo dpi)
        {
            // The button stays visible so the panel can be slid out again, and the focus flag is
            // cleared because a collapsed panel cannot hold it.
            setDockPanelState(dpi, false, true);
            dpi.Focused = false;
            notifyOwner(dpi, "OnDockPanelHide");
        }

        public void RemoveDockPanel(string panelID)
        {
            DockPanelInfo dpi = getDockPanelInfo(panelID);
            if (dpi == null)
                return;
            // Removed from the lists and the menu first, then the side buttons and the panel
            // control are taken out and the panel disposed, after which empty side strips hide.
            dockPanels.Remove(dpi);
            shownDockPanels.Remove(dpi);
            if (dpi.MenuItemInfo != null)
                removeMenuItem(dpi.MenuItemInfo);
            if (dpi.OwnerModuleInfo != null && dpi.OwnerModuleInfo.ModuleInstance is IDesignerModuleEx)
                ((IDesignerModuleEx)dpi.OwnerModuleInfo.ModuleInstance).UnDockedButtonsChanged -= module_UnDockedButtonsChanged;

            removeFromOwner(dpi.ToolStripButtonInstance);
            if (dpi.ToolStripButtons != null)
                foreach (ToolStripButton b in dpi.ToolStripButtons)
                    removeFromOwner(b);
            if (dpi.DockPanelInstance.Parent != null)
                dpi.DockPanelInstance.Parent.Controls.Remove(dpi.DockPanelInstance);
            dpi.DockPanelInstance.Dispose();
            updateSideToolStrips();
        }

        private void removeFromOwner(ToolStripItem item)
        {
            if (item.Owner != null)
                item.Owner.Items.Remove(item);
        }

        public void RemoveDockPanels()
        {
            // A copy is iterated because RemoveDockPanel removes each entry from dockPanels.
            foreach (DockPanelInfo dpi in dockPanels.ToArray())
                RemoveDockPanel(dpi.PanelID);
        }

        public void ClearFocusedFlagOnDockPanels()
        {
            // After clearing, HideUnFocusedDockPanels collapses every slid-out unpinned panel
            // unless something sets Focused in between, as dockPanel_OnActivate and ShowDockPanel
            // do.
            foreach (DockPanelInfo dpi in dockPanels)
                dpi.Focused = false;
        }

        /// <summary>
        /// Zasune vysunuté odepnuté panely, které nemají fokus
        /// </summary>
        public void HideUnFocusedDockPanels()
        {
            // Pinned panels and panels already collapsed or closed are left alone.
            foreach (DockPanelInfo dpi in dockPanels.ToArray())
                if (!dpi.DockPanelInstance.Pinned && shownDockPanels.Contains(dpi) && !dpi.Focused)
                    collapseDockPanel(dpi);
        }

        /// <summary>
        /// Vysune zasunuté odepnuté panely, nebo (nejsou-li žádné) vysunuté zase zasune
        /// </summary>
        public void ToggleDockedPanels()
        {
            // Collapsed means unpinned, not shown and with a visible button, so closed panels are
            // never reopened here. With one collapsed and one slid-out unpinned panel, the first
            // call shows only the collapsed one; the next finds none collapsed and collapses both.
            List<DockPanelInfo> collapsed = new List<DockPanelInfo>();
            foreach (DockPanelInfo dpi in dockPanels)
                if (!dpi.DockPanelInstance.Pinned && !shownDockPanels.Contains(dpi) && dpi.ToolStripButtonVisible)
                    collapsed.Add(dpi);

            if (collapsed.Count > 0)
            {
                foreach (DockPanelInfo dpi in collapsed)
                    ShowDockPanel(dpi.PanelID);
            }
            else
            {
                foreach (DockPanelInfo dpi in dockPanels.ToArray())
                    if (!dpi.DockPanelInstance.Pinned && shownDockPanels.Contains(dpi))
                        collapseDockPanel(dpi);
            }
        }

        private DockPanelInfo dockPanelInfoOf(object dockPanel)
        {
            // Resolves the panel through its Tag; the result is null when the Tag holds something
            // else.
            return ((Control)dockPanel).Tag as DockPanelInfo;
        }

        private void dockPanel_OnPinButtonClick(object sender)
        {
            DockPanelInfo dpi = dockPanelInfoOf(sender);
            // Pinning shows the panel and hides its button; unpinning collapses it to the button.
            dpi.DockPanelInstance.Pinned = !dpi.DockPanelInstance.Pinned;
            if (dpi.DockPanelInstance.Pinned)
            {
                setDockPanelState(dpi, true, false);
                notifyOwner(dpi, "OnDockPanelPinnedUp");
            }
            else
                collapseDockPanel(dpi);
        }

        private void dockPanel_OnDockClick(object sender, EventArgs e)
        {
            DockPanelInfo dpi = dockPanelInfoOf(sender);
            // Docking always unpins and collapses the panel, whatever its previous pin state.
            dpi.DockPanelInstance.Pinned = false;
            collapseDockPanel(dpi);
        }

        private void dockPanel_OnCloseButtonClick(object sender)
        {
            // Same path as HideDockPanel, so the owner is told OnDockPanelClosed.
            HideDockPanel(dockPanelInfoOf(sender).PanelID);
        }

        private void dockPanel_OnActivate(object sender)
        {
            // This is the flag HideUnFocusedDockPanels checks before collapsing.
            dockPanelInfoOf(sender).Focused = true;
        }

        private void dockPanel_OnDeactivate(object sender)
        {
            DockPanelInfo dpi = dockPanelInfoOf(sender);
            // Losing focus collapses a slid-out unpinned panel; pinned panels stay.
            if (!dpi.DockPanelInstance.Pinned && shownDockPanels.Contains(dpi))
                collapseDockPanel(dpi);
        }

        private void dockPanelButton_Click(object sender, EventArgs e)
        {
            // The sender is the DockPanelInfo itself for the menu action and a ToolStripItem
            // tagged with it for the side button; showing an already shown panel only sends
            // OnDockPanelShow again.
            DockPanelInfo dpi = sender is DockPanelInfo ? (DockPanelInfo)sender : ((ToolStripItem)sender).Tag as DockPanelInfo;
            if (dpi != null)
                ShowDockPanel(dpi.PanelID);
        }

        /// <summary>
        /// Modul si přestavěl tlačítka vedle svého panelu (seznam tlačítek je tentýž): znovu je umístí na boční lištu
        /// </summary>
        private void module_UnDockedButtonsChanged(object sender, DesignerModuleEventArgs e)
        {
            // Only panels of the module that raised the event are handled; every other panel and
            // panels without extra buttons are skipped.
            foreach (DockPanelInfo dpi in dockPanels)
            {
                if (dpi.OwnerModuleInfo == null || dpi.OwnerModuleInfo.ModuleUniqueID != e.ModuleID || dpi.ToolStripButtons == null)
                    continue;
                ToolStrip sideStrip = getSideToolStrip(dpi);
                if (sideStrip == null)
                    continue;
                // Buttons go right after the panel's own button, in list order; if that button is
                // not on the strip, IndexOf gives -1 and insertion starts at index 0.
                int index = sideStrip.Items.IndexOf(dpi.ToolStripButtonInstance) + 1;
                foreach (ToolStripButton b in dpi.ToolStripButtons)
                {
                    // Buttons already on this strip keep their place, so only new or moved buttons
                    // are inserted.
                    if (b.Owner == sideStrip)
                        continue;
                    // Left and right strips are vertical, so their buttons get rotated text with
                    // the image above it; bottom strips keep the default layout.
                    if (dpi.DockPanelInstance.Dock != DockStyle.Bottom)
                    {
                        b.TextDirection = ToolStripTextDirection.Vertical90;
                        b.TextImageRelation = TextImageRelation.ImageAboveText;
                    }
                    // New buttons follow the panel's button state, showing for collapsed panels
                    // and staying hidden for closed or pinned ones.
                    b.Available = dpi.ToolStripButtonVisible;
                    sideStrip.Items.Insert(index++, b);
                }
            }
            updateSideToolStrips();
        }

        #endregion
    }
}
