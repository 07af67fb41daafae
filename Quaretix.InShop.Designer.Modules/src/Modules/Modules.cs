/*
 * Holds the shared types a modular designer shell uses to host its modules and let them talk to
 * each other. InterModuleMethodInvoker forwards calls to a ModuleManager, and ModuleMethodInvoker
 * answers such calls by looking up a public method by name through reflection. DockPanelInfo,
 * MenuItemInfo, ToolBarItemInfo and ToolBarInfo wrap the WinForms controls that stand for a module
 * and store themselves in those controls' Tag, so a UI event can be traced back to its descriptor.
 * ChangesListenerHelper subscribes to the BusinessCore change event, keeps only the changes whose
 * types an IChangesListener asked for, and hands the buffered list over when ApplyChanges is
 * called. The rest is event payloads for module loading and scheduled tasks, a few helpers,
 * fallback texts and directory constants.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.Remoting;
using System.Resources;
using System.Security.Cryptography;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.GUI.Components;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using Quaretix.InShop.BusinessLayer;
using System.Data.Common;
using System.Data;
using System.Linq;
using Quaretix.InShop.Modules.Scheduler;
using Quaretix.InShop.Misc.Configuration;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Pro meziaplikační komunikaci pomocí invoke metod. Optimálně ke zjednodušení remotingu
    /// </summary>
    public class InterModuleMethodInvoker
    {
        /// <summary>
        /// The manager that receives every forwarded call. Only the constructor assigns it, so an
        /// invoker stays bound to one manager for its whole life.
        /// </summary>
        private ModuleManager moduleManager;
        public InterModuleMethodInvoker(ModuleManager moduleManager)
        {
            this.moduleManager = moduleManager;
        }

        /// <summary>
        /// Passes true for createIfNotRunning, so a call by Guid lets the manager start the target
        /// module when it is not running yet.
        /// </summary>
        public object InvokeModuleMethod(Guid targetModuleUniqueID, string methodName, params object[] parameters)
        {
            return InvokeModuleMethod(targetModuleUniqueID, true, methodName, parameters);
        }

        /// <summary>
        /// Forwards to the manager unchanged; the manager decides what happens when the module is
        /// missing and createIfNotRunning is false.
        /// </summary>
        public object InvokeModuleMethod(Guid targetModuleUniqueID, bool createIfNotRunning, string methodName, params object[] parameters)
        {
            return moduleManager.InvokeModuleMethod(targetModuleUniqueID, createIfNotRunning, methodName, parameters);
        }

        /// <summary>
        /// The by-name overload has no createIfNotRunning flag, so the manager's own by-name
        /// overload decides whether a module that is not running gets created.
        /// </summary>
        public object InvokeModuleMethod(string targetModuleName, string methodName, params object[] parameters)
        {
            return moduleManager.InvokeModuleMethod(targetModuleName, methodName, parameters);
        }

        /// <summary>
        /// Asks the manager for the edit tabs that modules contribute for the given item type and
        /// context string; the tabs come back as the manager builds them.
        /// </summary>
        public List<IIntegrableEditControl> getIntegratedItemEditorTabs(Type ItemType, string context) {
            return moduleManager.getIntegratedItemEditorTabs(ItemType, context);
        }

    }

    /// <summary>
    /// Progress payload raised while modules are loaded: ModuleNo out of TotalCount, together with
    /// the file being processed. The constructor is the only place the fields are set, so the
    /// values are read-only for handlers.
    /// </summary>
    public class ModuleLoadEventArgs : EventArgs
    {
        private int moduleNo;
        private int totalCount;
        private string moduleFileName;
        public ModuleLoadEventArgs(int moduleNo, int totalCount, string moduleFileName)
        {
            this.moduleNo = moduleNo;
            this.totalCount = totalCount;
            this.moduleFileName = moduleFileName;

        }
        public int ModuleNo { get { return moduleNo; } }
        public int TotalCount { get { return totalCount; } }
        public string ModuleFileName { get { return moduleFileName; } }
    }

    /// <summary>
    /// Obsahuje informace o modulu, jeho instanci, a pod.
    /// </summary>
    public class ModuleInfo
    {
        /// <summary>
        /// The running module object. DockPanelInfo checks it for IDesignerModuleEx to ask for
        /// extra undocked buttons, so it must be assigned before a DockPanelInfo is built for this
        /// module.
        /// </summary>
        private IDesignerModule moduleInstance;

        private DateTime loadedIn;
        private string moduleName;
        private Guid moduleUniqueID;
        private DesignerModuleInstanceType instanceType;
        private DesignerModuleLayoutType layoutType;
        private Assembly assemblyInstance;
        private string moduleFileName;
        private string[] k;

        public IDesignerModule ModuleInstance
        {
            get { return moduleInstance; }
            set { moduleInstance = value; }
        }


        public Assembly AssemblyInstance
        {
            get { return assemblyInstance; }
            set { assemblyInstance = value; }
        }

        /// <summary>
        /// Exposed as InstantiedIn but backed by the loadedIn field; both names refer to the same
        /// value.
        /// </summary>
        public DateTime InstantiedIn
        {
            get { return loadedIn; }
            set { loadedIn = value; }
        }
        public String ModuleName
        {
            get { return moduleName; }
            set { moduleName = value; }
        }
        /// <summary>
        /// Název souboru obsahujícího tuto třídu
        /// </summary>
        public String ModuleFileName
        {
            get { return moduleFileName; }
            set { moduleFileName = value; }
        }
        public Guid ModuleUniqueID
        {
            get { return moduleUniqueID; }
            set { moduleUniqueID = value; }
        }
        public DesignerModuleInstanceType InstanceType
        {
            get { return instanceType; }
            set { instanceType = value; }
        }

        public DesignerModuleLayoutType LayoutType
        {
            get { return layoutType; }
            set { layoutType = value; }
        }

        /// <summary>
        /// Reads and writes k directly; the array reference is stored as given, so later changes
        /// the caller makes to that array also show through this property.
        /// </summary>
        public string[] Keywords
        {
            get => k;
            set => k = value;
        }

        /// <summary>
        /// Pokud true, pak je např. skryt jako samostatny modul pro okno
        /// Vyuziva se napr pro propojeni funkciolanity v polozkach katalogu (tabova okna u polozek)
        /// </summary>
        public bool IsIntegrated
        {
            get 
            {
                return this._isIntegrated;
            }
            set
            {
                this._isIntegrated = value;
            }
        }

        /// <summary>
        /// Starts as false, so a module counts as not integrated until a caller sets the flag.
        /// </summary>
        private bool _isIntegrated = false;
        
    }

    /// <summary>
    /// Infomace o jednom panelu v designeru (levý, pravý, dolní)
    /// K dipozici je název panelu, reference na AVDockPanel (panel s titlebarem)
    /// Dalším info je modul, který do tohoto panelu patří
    /// </summary>
    public class DockPanelInfo
    {
        /// <summary>
        /// Created once in the constructor, and no setter replaces it, so the panel lives exactly
        /// as long as this info object.
        /// </summary>
        private AVDockPanel dockPanelInstance;
        private string panelCaption, description;
        /// <summary>
        /// The toolbar button that stands for this panel. It starts hidden, and its Tag points back
        /// to this info.
        /// </summary>
        private PKToolStripButton toolStripButtonInstance;
        /// <summary>
        /// Stays null unless the owner module implements IDesignerModuleEx; the layout loops below
        /// check for null before touching it.
        /// </summary>
        private List<ToolStripButton> toolStripButtons;
        private string panelID;
        private ModuleInfo ownerModuleInfo;
        private System.Drawing.Image panelImage;
        private DesignerModuleLayoutType layoutType;
        /// <summary>
        /// Plain flags stored for callers. Nothing in this class keeps Focused or
        /// ToolStripButtonVisible in step with the real controls; for example, the button starts
        /// hidden while this flag starts false on its own.
        /// </summary>
        private bool focused;
        private bool toolStripButtonVisible;
        private Menu.MenuItemInfo menuItemInfo;
        private ToolStripMenuItem tsButtonShowMenuItem;

        /// <summary>
        /// Builds the dock panel and its toolbar button, wires the "show" context menu, and styles
        /// all buttons for the layout side. ownerModuleInfo must not be null, because its
        /// ModuleInstance is read further down.
        /// </summary>
        public DockPanelInfo(string panelCaption, string description, System.Drawing.Image panelImage,
              string panelID, DesignerModuleLayoutType layoutType, ModuleInfo ownerModuleInfo, LanguageManager languageManager)
        {
            this.panelCaption = panelCaption;
            this.panelImage = panelImage;
            this.panelID = panelID;
            this.ownerModuleInfo = ownerModuleInfo;
            this.layoutType = layoutType;
            this.description = description;

            dockPanelInstance = new AVDockPanel();
            dockPanelInstance.Text = panelCaption;

            // Storing this in the Tag lets code that only has the AVDockPanel get back to the
            // DockPanelInfo that owns it.
            dockPanelInstance.Tag = this;
            dockPanelInstance.PinButtonCheckedToolTip = languageManager.GetString("DockPanelInfo.PinButton.Checked.ToolTip");
            dockPanelInstance.PinButtonUnCheckedToolTip = languageManager.GetString("DockPanelInfo.PinButton.UnChecked.ToolTip");
            dockPanelInstance.CloseButtonToolTip = languageManager.GetString("DockPanelInfo.CloseButton.ToolTip");

            // The button is created hidden; code outside this constructor has to make it visible,
            // typically when the panel is undocked or hidden.
            toolStripButtonInstance = new PKToolStripButton(panelCaption, panelImage);
            toolStripButtonInstance.Tag = this;
            toolStripButtonInstance.Visible = false;
            toolStripButtonInstance.ToolTipText = description;

            // Each button gets its own context menu with a single "show" item; clicking that item
            // raises MenuShowClick through tsShowMenuItem_Click.
            toolStripButtonInstance.ContextMenuStrip = new ContextMenuStrip();
            tsButtonShowMenuItem = new ToolStripMenuItem();
            tsButtonShowMenuItem.Text = languageManager.GetString("DockPanelinfo.tsButtonShowMenuItem");
            tsButtonShowMenuItem.Name = "tsShowMenuItem";
            tsButtonShowMenuItem.Click += new EventHandler(tsShowMenuItem_Click);
            // Ctrl+F6 is bound as the shortcut and shown in the menu text. The shortcut only fires
            // while that item can be reached and is enabled.
            tsButtonShowMenuItem.ShortcutKeys = Keys.F6 | Keys.Control;
            tsButtonShowMenuItem.ShowShortcutKeys = true;
            toolStripButtonInstance.ContextMenuStrip.Items.Add(tsButtonShowMenuItem);

            // Subscribed after the menu item exists, because the handler writes to
            // tsButtonShowMenuItem.
            dockPanelInstance.VisibleChanged += new EventHandler(dockPanelInstance_VisibleChanged);

            ToolStripButton button;
            // Reads through the OwnerModuleInfo property, which returns the field assigned a few
            // lines above; if that order were reversed, this line would read a null owner.
            if (OwnerModuleInfo.ModuleInstance is IDesignerModuleEx)
            {
                // the module keeps its own Tag on these buttons (its click handlers read it)
                toolStripButtons = (OwnerModuleInfo.ModuleInstance as IDesignerModuleEx).CreateUnDockedButtons();
            }

            // Left and right docking sides get vertical text with the image above it, which fits
            // narrow side strips. Every other layout type, including bottom, client and fill,
            // takes the horizontal branch.
            if (layoutType == DesignerModuleLayoutType.DockPanelLeft || layoutType == DesignerModuleLayoutType.DockPanelRight)
            {
                toolStripButtonInstance.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                toolStripButtonInstance.TextDirection = ToolStripTextDirection.Vertical90;
                toolStripButtonInstance.TextImageRelation = TextImageRelation.ImageAboveText;

                if (toolStripButtons != null)
                {
                    foreach (ToolStripButton b in toolStripButtons)
                    {
                        button = b;
                        // The module's extra buttons get the same text direction and image
                        // placement as the panel button so they line up in the same strip; their
                        // display style is left as the module set it.
                        button.TextDirection = ToolStripTextDirection.Vertical90;
                        button.TextImageRelation = TextImageRelation.ImageAboveText;
                    }
                }
            }
            else
            {
                toolStripButtonInstance.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                toolStripButtonInstance.TextDirection = ToolStripTextDirection.Horizontal;
                toolStripButtonInstance.TextImageRelation = TextImageRelation.ImageBeforeText;

                if (toolStripButtons != null)
                {
                    foreach (ToolStripButton b in toolStripButtons)
                    {
                        button = b;
                        button.TextDirection = ToolStripTextDirection.Horizontal;
                        button.TextImageRelation = TextImageRelation.ImageBeforeText;
                    }
                }
            }
        }


        /// <summary>
        /// Keeps the "show" item enabled only while the panel is hidden. If the panel is visible,
        /// the item is greyed out, because showing it again would do nothing.
        /// </summary>
        private void dockPanelInstance_VisibleChanged(object sender, EventArgs e)
        {
            tsButtonShowMenuItem.Enabled = !dockPanelInstance.Visible;
        }

        /// <summary>
        /// Only relays the click to whoever subscribed to MenuShowClick, with this info as sender;
        /// the null check means a click without subscribers does nothing.
        /// </summary>
        void tsShowMenuItem_Click(object sender, EventArgs e)
        {
            if (MenuShowClick != null)
                MenuShowClick(this, e);
        }

        /// <summary>
        /// ID panelu, takto bude volán a identifikován i z dalších modulů nebo třeba z běžícího skriptu
        /// </summary>
        public string PanelID
        {
            get { return panelID; }
            // The setter lowercases, for example "Explorer" becomes "explorer", so IDs assigned
            // here compare without case. The constructor stores panelID as given, without this
            // conversion.
            set { panelID = value.ToLower(); }
        }

        /// <summary>
        /// Reference na AV_DockPanel
        /// </summary>
        public AVDockPanel DockPanelInstance
        {
            get
            {
                return dockPanelInstance;
            }
        }


        /// <summary>
        /// Název panelu, používá se pokud je panel dockován
        /// </summary>
        public string PanelCaption
        {
            get { return panelCaption; }
            // Only the dock panel's text follows the new caption; the toolbar button keeps the
            // text it got in the constructor.
            set
            {
                panelCaption = value;
                if (dockPanelInstance != null)
                    dockPanelInstance.Text = value;
            }
        }

        /// <summary>
        /// Reference na tlačíko v toolstripu
        /// </summary>
        public ToolStripButton ToolStripButtonInstance
        {
            get { return toolStripButtonInstance; }
        }


        /// <summary>
        /// Tlačítka modulu, které se umístí vedle buttonu pro panel
        /// </summary>
        public List<ToolStripButton> ToolStripButtons
        {
            get { return toolStripButtons; }
        }


        /// <summary>
        /// Udalost vyvolaná kliknutím na tlačítko ukáže panel
        /// </summary>
        public event EventHandler MenuShowClick;


        /// <summary>
        /// Referece na FormManager (mel by to byt taky modul)
        /// </summary>
        public ModuleInfo OwnerModuleInfo
        {
            get { return ownerModuleInfo; }
            set { ownerModuleInfo = value; }
        }

        /// <summary>
        /// Ikona panelu
        /// </summary>
        public Image PanelImage
        {
            get { return panelImage; }
            set { panelImage = value; }
        }

        /// <summary>
        /// Typ panelu(levý, dolní, pravý)
        /// </summary>
        public DesignerModuleLayoutType LayoutType
        {
            get { return layoutType; }
            set { layoutType = value; }
        }

        public bool Focused
        {
            get { return focused; }
            set { focused = value; }
        }

        public bool ToolStripButtonVisible
        {
            get { return toolStripButtonVisible; }
            set { toolStripButtonVisible = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public Quaretix.InShop.Designer.Modules.Menu.MenuItemInfo MenuItemInfo
        {
            get { return menuItemInfo; }
            set { menuItemInfo = value; }
        }
    }


    /// <summary>
    /// Vyhozeno, pokud se nenajdou žádné moduly
    /// </summary>
    public class ENoModulesFound : Exception
    {
        /// <summary>
        /// Carries no message or data; code that catches it reacts to the type alone.
        /// </summary>
        public ENoModulesFound() : base() { }
    }

}


namespace Quaretix.InShop.Designer.Modules.Actions
{
    /// <summary>
    /// Implementuje invodvani metod prostřednictvím jejich jména a paramatrů
    /// Moduly, které chtějí vystavovat metody volatelné z jiných modulů, by si měly z této třídy odvodit
    /// své metody a pak být voláný přes ModuleManager pomocí metody InvokeModuleMethodName
    /// </summary>
    public class ModuleMethodInvoker
    {
        /// <summary>
        /// Looks for a public method on the runtime type with a case-insensitive name match and the
        /// same number of parameters, then invokes the first one found on this instance. For
        /// example, InvokeMethod("refresh", 5) would run a public Refresh(int) declared on a
        /// derived module class.
        /// </summary>
        public object InvokeMethod(string methodName, params object[] parameters)
        {
            object result = null;
            // GetType returns the most derived type, so methods declared in subclasses are found
            // even though this code sits in the base class.
            Type currentType = this.GetType();
            foreach (MethodInfo MI in currentType.GetMethods())
            {
                if (string.Compare(MI.Name, methodName, true) == 0)
                {
                    ParameterInfo[] ParamsInfo = MI.GetParameters();
                    // Overloads are told apart only by how many parameters they take, not by their
                    // types. If two public overloads share a name and a count, whichever
                    // GetMethods lists first is used, and arguments of the wrong type make the
                    // reflection call throw.
                    if (ParamsInfo.Length == parameters.Length)
                    {
                        // MethodInfo.Invoke wraps any exception thrown inside the target method in
                        // a TargetInvocationException.
                        result = MI.Invoke(this, parameters);
                        break;
                    }
                }
            }
            // Returns null both when no method matched and when the method returns void or null,
            // so a null result alone does not tell a caller which case happened.
            return result;
        }
    }
}
namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    public class ServiceStatusEventArgs : EventArgs
    {
        /// <summary>
        /// A public field with no property, set once by the constructor; handlers read it directly.
        /// </summary>
        public ServiceStatusEnum status;

        public ServiceStatusEventArgs(ServiceStatusEnum status)
        {
            this.status = status;
        }
    }


    /// <summary>
    /// Argumenty pro událost když se změní stav úlohy (ID <1, tedy není v databázi {nová, lze editovat a uložit do databáze; neměnná})
    /// </summary>
    [Serializable]
    public class TaskChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Marked Serializable so the payload can be serialized and passed by value. It names the
        /// warehouse and the scheduled task the event concerns.
        /// </summary>
        public WarehouseInfo Warehouse;
        public int IDScheduledTask;
    }

    /// <summary>
    /// Argumenty pro událost kdy se mění procentuální podíl stavu plánovaného úkolu
    /// </summary>
    [Serializable]
    public class TaskProgressChangedEventArgs : TaskChangedEventArgs
    {
        /// <summary>
        /// Procentuální podíl
        /// </summary>
        public int Percentage;
        /// <summary>
        /// Aktuální stav
        /// </summary>
        public string MainAction;
        /// <summary>
        /// Podrobný stav aktuálního prvku
        /// </summary>
        public string Action;
    }

    /// <summary>
    /// Collects everything a status form shows about a scheduled task, layered on top of the
    /// progress fields. Text fields default to string.Empty and the result defaults to NOT_SET, so
    /// a handler can tell fields that were never filled without checking for null.
    /// </summary>
    [Serializable]
    public class FormDataEventArgs : TaskProgressChangedEventArgs
    {

        public TaskRunResultEnum lastResult = TaskRunResultEnum.NOT_SET;
        public bool pRunProgress = false;
        public string currentTaskIdent = string.Empty;
        public string txActualTaskName = string.Empty;
        public string txCurrentRunStarted = string.Empty;
        public string txLastRunStarted = string.Empty;
        public string txLastRunFinished = string.Empty;
        public string txLastRunName = string.Empty;
        public string txNextRunTime = string.Empty;
        public string txNextRunName = string.Empty;
        public string txLastCheck = string.Empty;
        public string txResMsg = string.Empty;
        public string txRunResult = string.Empty;
        /// <summary>
        /// Starts at TimeSpan.Zero and is not derived from the started or finished texts; whoever
        /// raises the event has to fill it in.
        /// </summary>
        public TimeSpan txRunningTime = TimeSpan.Zero;
        public string message = string.Empty;
        public bool isModifify = false;
        public DateTime serviceRun;
        public ToolTipIcon ttIcon;
    }
}
namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Zmena uložena v databazi
    /// </summary>
    public class ChangeItem
    {
        private int _Key;
        /// <summary>
        /// Klíč uložené položky (id)
        /// </summary>
        public int Key { get => _Key; set => _Key = value; }



        private BusinessLayer.EnumSaveState _actionState;
        /// <summary>
        /// CRUD dané položky
        /// </summary>
        public BusinessLayer.EnumSaveState ActionState { get => _actionState; set => _actionState = value; }



        private Type _type;
        /// <summary>
        /// Typ dané položky
        /// </summary>
        public Type Type { get => _type; set => _type = value; }

        private int? _parentID;
        /// <summary>
        /// ID rodiče
        /// </summary>
        public int? ParentID { get => _parentID;  set => _parentID = value; }
    }

    /// <summary>
    /// Pomocná třída pro procházení změn jednotlivých typů - posluchač databázových tříd.
    /// </summary>
    public class ChangesListenerHelper
    {
        /// <summary>
        /// Buffers every matching change reported by the core, in the order it arrived, until
        /// ApplyChanges hands the list to the listener.
        /// </summary>
        List<ChangeItem> list = new List<ChangeItem>();
        IChangesListener listener = null;

        /// <summary>
        /// Konstruktor. Jako parametry zaregistruje posluchače tříd pracujících s databází
        /// </summary>
        /// <param name="core"></param>
        /// <param name="listener"></param>
        public ChangesListenerHelper(BusinessCore core, IChangesListener listener)
        {
            // Subscribes in the constructor, so changes are collected from the moment the helper
            // exists. The listener has to be ready at once, because the handler calls it on every
            // change.
            this.listener = listener;
            core.AfterChangeObject += new ISObjectBase.AfterSaveHandler(core_AfterChangeObject);
        }

        /// <summary>
        /// Called by the core after each saved object. It keeps the change only if its type is
        /// among the types the listener depends on.
        /// </summary>
        void core_AfterChangeObject(int key, EnumSaveState actionState, Type type, int? parentID)
        {
            // The dependency list is asked for again on every change event, so a listener can
            // change what it watches at run time.
            List<Type> types = listener.GetDependTypes();

            // Types are matched by the short Name only, so two types with the same name in
            // different namespaces count as a match. SingleOrDefault throws if the listener
            // returns two types with the same Name.
            Type foundType = types.SingleOrDefault(t => t.Name == type.Name);

            if ( foundType != null)
            {
                // Records the type the core reported rather than foundType, together with key,
                // save state and parent ID.
                list.Add(new ChangeItem() { Key = key, ActionState = actionState, Type = type , ParentID = parentID });
            }
        }

        /// <summary>
        /// aplikuje zmeny naposledy provedenym
        /// </summary>
        public void ApplyChanges()
        {
            // The listener is called only when at least one change has been collected, so an empty
            // ApplyChanges call does nothing.
            if (list.Count > 0)
            {
                listener.ApplyChanges(list);
            }
        }
    }
}

namespace Quaretix.InShop.Designer.Modules.Menu
{

    /// <summary>
    /// Obsahuje definici jedné položky menu
    /// typicky voláno z modulu
    /// </summary>
    public class MenuItemInfo
    {
        private Guid moduleID;
        /// <summary>
        /// Guid modulu zařazeného v menu
        /// </summary>
        public Guid ModuleID { get { return moduleID; } }

        private long menuItemID;
        /// <summary>
        /// ID položky v menu (není nutné pro všechny moduly - menu může obsahovat položky pouze od jígo modulu)
        /// </summary>
        public long MenuItemID { get { return menuItemID; } }

        private long rank;
        /// <summary>
        /// Pořádí položky v menu
        /// </summary>
        public long Rank { get { return rank; } }

        private long parentMenuItemID;
        /// <summary>
        /// ID parent položky
        /// </summary>
        public long ParentMenuItemID { get { return parentMenuItemID; } }

        private ToolStripItem toolStripItem;
        /// <summary>
        /// Data položky v menu
        /// </summary>
        public ToolStripItem ToolStripItem { get { return toolStripItem; } }

        private object tag;
        /// <summary>
        /// Tag položky nastavovaný modulem
        /// </summary>
        public object Tag { get { return tag; } set { tag = value; } }

        /// <summary>
        /// Defaults to OnlyIfModuleIsVisible; only the second constructor or the setter changes it.
        /// </summary>
        private MenuItemVisibility visibility = MenuItemVisibility.OnlyIfModuleIsVisible;

        /// <summary>
        /// The item's Tag is set to this info so a click handler can read ModuleID, MenuItemID and
        /// Rank from the sender. A null toolStripItem is allowed and simply skips the tagging.
        /// </summary>
        public MenuItemInfo(Guid moduleID, long menuItemID, long parentMenuItemID, long rank, ToolStripItem toolStripItem)
        {
            this.menuItemID = menuItemID;
            this.moduleID = moduleID;
            this.rank = rank;
            this.parentMenuItemID = parentMenuItemID;
            this.toolStripItem = toolStripItem;
            if (toolStripItem != null)
                toolStripItem.Tag = this;
        }

        /// <summary>
        /// Same as the shorter constructor, but also sets the visibility rule instead of keeping
        /// the default.
        /// </summary>
        public MenuItemInfo(Guid moduleID, long menuItemID, long parentMenuItemID, long rank, ToolStripItem toolStripItem, MenuItemVisibility visibility)
        {
            this.menuItemID = menuItemID;
            this.moduleID = moduleID;
            this.rank = rank;
            this.parentMenuItemID = parentMenuItemID;
            this.toolStripItem = toolStripItem;
            this.visibility = visibility;

            if (toolStripItem != null)
                toolStripItem.Tag = this;
        }

        public MenuItemVisibility Visibility
        {
            get { return visibility; }
            set { visibility = value; }
        }


    }

    /// <summary>
    /// Seznam položek menu (třída volaná z modulu)
    /// </summary>
    public class MenuItems
    {
        private List<MenuItemInfo> menuItems;

        public MenuItems()
        {
            menuItems = new List<MenuItemInfo>();
        }

        /// <summary>
        /// Seznam controlů v menu s ranky
        /// </summary>
        public List<MenuItemInfo> Items
        {
            get { return menuItems; }
        }

        /// <summary>
        /// Linear search that returns the first item with that ID, or null when none matches.
        /// </summary>
        public MenuItemInfo GetMenuItemByItemID(long menuItemID)
        {
            MenuItemInfo result = null;
            foreach (MenuItemInfo MII in menuItems)
                if (MII.MenuItemID == menuItemID)
                {
                    result = MII;
                    break;
                }
            return result;
        }

        /// <summary>
        /// List.Sort is not stable, so items with equal Rank may swap places between sorts.
        /// </summary>
        public void SortItemsByRank()
        {
            menuItems.Sort(new MenuItems.MenuItemInfoRankComparer());
        }

        private class MenuItemInfoRankComparer : IComparer<MenuItemInfo>
        {
            /// <summary>
            /// Both branches compare by Rank only, so the result depends on Rank alone. For
            /// example, ranks 10 and 5 give 1, which puts the rank-5 item first; equal ranks give
            /// 0.
            /// </summary>
            public int Compare(MenuItemInfo x, MenuItemInfo y)
            {
                if (x.MenuItemID == y.MenuItemID)
                {
                    if (x.Rank == y.Rank) return 0;
                    else if (x.Rank > y.Rank) return 1;
                    else return -1;
                }
                else return x.Rank.CompareTo(y.Rank);
            }
        }
    }
}
namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// šablony v nabídce pro tisk
    /// </summary>
    public class PrinterTemplate
    {
        /// <summary>
        /// Jméno sablony (výchozí tisk, atd.)
        /// </summary>
        private string name;
        /// <summary>
        /// Jméno souboru se šablonou na disku
        /// </summary>
        private string templateName;
        /// <summary>
        /// Ikonka zobrazená v menu
        /// </summary>
        private System.Drawing.Image icon;
        /// <summary>
        /// Hlavička
        /// </summary>
        private string templateHeader;
        /// <summary>
        /// Patička
        /// </summary>
        private string templateFooter;

        public PrinterTemplate()
        {

        }

        public PrinterTemplate(string name, string templateName, Image icon, string templateHeader, string templateFooter)
        {
            this.name = name;
            this.templateName = templateName;
            this.icon = icon;
            this.templateHeader = templateHeader;
            this.templateFooter = templateFooter;
        }


        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    
        public string TemplateName
        {
            get { return templateName; }
            set { templateName = value; }
        }
    
        public System.Drawing.Image Image
        {
            get { return icon; }
            set { icon = value; }
        }

        public string TemplateHeader
        {
            get { return templateHeader; }
            set { templateHeader = value; }
        }

        public string TemplateFooter
        {
            get { return templateFooter; }
            set { templateFooter = value; }
        }

    }


}

namespace Quaretix.InShop.Designer.Modules.Menu
{

    /// <summary>
    /// ToolBarItem
    /// </summary>
    public class ToolBarItemInfo
    {

        private long toolBarItemID;
        /// <summary>
        /// ID položky v tolbaru
        /// </summary>
        public long ToolBarItemID { get { return toolBarItemID; } }

        private ToolStripItem toolStripItem;
        /// <summary>
        /// Control draggage na toolbar
        /// </summary>
        public ToolStripItem ToolStripItem { get { return toolStripItem; } }

        private object tag;
        /// <summary>
        /// Tag položky
        /// </summary>
        public object Tag { get { return tag; } set { tag = value; } }

        /// <summary>
        /// Tags the ToolStripItem with this info, as MenuItemInfo does, so a toolbar click can be
        /// mapped back to its ToolBarItemID; a null item skips the tagging.
        /// </summary>
        public ToolBarItemInfo(long toolBarItemID, ToolStripItem toolStripItem)
        {
            this.toolBarItemID = toolBarItemID;
            this.toolStripItem = toolStripItem;
            if (toolStripItem != null)
                toolStripItem.Tag = this;
        }



    }

    /// <summary>
    /// Kolekce prvku na jednom toolbaru
    /// </summary>
    public class ToolBarItems
    {
        private List<ToolBarItemInfo> toolBarItems;
        /// <summary>
        /// Stays at 0 until a caller sets ToolBarID.
        /// </summary>
        private int toolBarID;

        public ToolBarItems()
        {
            toolBarItems = new List<ToolBarItemInfo>();
        }

        public List<ToolBarItemInfo> Items
        {
            get { return toolBarItems; }
        }

        /// <summary>
        /// Linear search for the first item with that ID; returns null if none matches.
        /// </summary>
        public ToolBarItemInfo GetToolBarItemByItemID(long toolBarItemID)
        {
            ToolBarItemInfo result = null;
            foreach (ToolBarItemInfo TBII in toolBarItems)
                if (TBII.ToolBarItemID == toolBarItemID)
                {
                    result = TBII;
                    break;
                }
            return result;
        }

        /// <summary>
        /// ID (kód) toolbaru, používá se k identifikaci toolbaru, pokud se jedná o standardní toolbar (lze to ovšem i pro vlastní implementace)
        /// </summary>
        public int ToolBarID
        {
            get { return toolBarID; }
            set { toolBarID = value; }
        }
    }

}

namespace Quaretix.InShop.Designer.Modules
{
    public enum DesignerModuleInstanceType
    {
        /// <summary>
        /// V tomto režimu je modul natvrdo vložen do kódu desiggeru, automaticky se generuje v době
        /// načítání ze systémového adresáře pluginu v době startu designeru
        /// </summary>
        PermanentModeAutoLoad,
        /// <summary>
        /// V tomto režimu je modul vložen natrvdo, ale nemusí se volat RequestModuleInstance, neboť už existuje.
        /// Instance je volaná automaticky v době načtení ModuleManageru
        /// </summary>
        PermanentMode,
        /// <summary>
        /// V tomto režimu může být existujících více instancí najednou
        /// </summary>
        StandardMode,
        /// <summary>
        /// V tomto režimu se provozuje vždy jedna jediná instace. Při pokusu spustit další instanci je daný modul jen aktivován.
        /// </summary>
        SingleMode
    }

    public enum DesignerModuleLayoutType
    {
        /// <summary>
        /// Modul se načítá do středu designeru
        /// </summary>
        ClientArea,
        /// <summary>
        /// Modul se načítá jako dokovatelný panel vlevo
        /// </summary>
        DockPanelLeft,
        /// <summary>
        /// Modul se načítá jako dokovatelný panel dole
        /// </summary>
        DockPanelBottom,
        /// <summary>
        /// Modul se načítá jako dokovatelný panel vpravo
        /// </summary>
        DockPanelRight,
        /// <summary>
        /// Modul se zabírá fill vlevo
        /// </summary>
        DockFillLeft,
        /// <summary>
        /// Modul se zabírá fill vpravo
        /// </summary>
        DockFillRight,
        /// <summary>
        /// Modul se zabírá fill nahoře
        /// </summary>
        DockFillTop,
        /// <summary>
        /// Modul se zabírá fill dole
        /// </summary>
        DockFillBottom,
        /// <summary>
        /// Tento modul bude uživateli dostupný jako nový panel ve statusově sprace, uzavřen v panelu dole
        /// </summary>
        StatusPanelBottom,
        /// <summary>
        /// Tento modul bude uživateli dostupný jako nový panel ve statusově sprace, uzavřen v panelu vlevo
        /// </summary>
        StatusPanelLeft,
        /// <summary>
        /// Tento modul bude uživateli dostupný jako nový panel ve statusově sprace, uzavřen v panelu vpravo
        /// </summary>
        StatusPanelRight,
        /// <summary>
        /// Tento modul bude uživateli dostupný jako nový panel ve statusově sprace, uzavřen v panelu nahoře
        /// </summary>
        StatusPanelTop,
        /// <summary>
        /// Modul chce pouze zaregistrovat nový toolstrip
        /// </summary>
        NoLayout,
        /// <summary>
        /// Modul se zobrazí ve vlastním (nemodálním) okně
        /// </summary>
        WindowsForm,
        /// <summary>
        /// Modul se zobrazí ve vlastním modálním okně
        /// </summary>
        ModalForm
    }



    public class DesignerModuleEventArgs : EventArgs
    {
        public Guid ModuleID;
    }
}

namespace Quaretix.InShop.Designer.Modules.Menu
{
    /// <summary>
    /// Info o jednom ToolBaru, který je ve stromu položek toolbarů. 
    /// </summary>
    public class ToolBarInfo
    {
        private int toolBarID;
        /// <summary>
        /// ID (kód) toolbaru, používá se k identifikaci toolbaru, pokud se jedná o standardní toolbar (lze to ovšem i pro vlastní implementace)
        /// </summary>
        public int ToolBarID { get { return toolBarID; } set { toolBarID = value; } }



        private string toolBarName;
        /// <summary>
        /// Jméno toolbaru pro uživatele
        /// </summary>
        public string ToolBarName { get { return toolBarName; } set { toolBarName = value; } }



        private string toolBarDescription;
        /// <summary>
        /// Popis toolbaru pro uživatele
        /// </summary>
        public string ToolBarDescription { get { return toolBarDescription; } set { toolBarDescription = value; } }



        private System.Guid moduleID;
        /// <summary>
        /// ID modulu, který vrátil ToolBar
        /// </summary>
        public System.Guid ModuleID { get { return moduleID; } set { moduleID = value; } }

        private object tag;

        /// <summary>
        /// Data navázaná na daný toolbar, může jakýkoli modul tání toolbar zobrazí a nastaví jakýkoli tag
        /// Modul pak může kdykoli zjistit, co mají nyní tyto controly zrovna zobrazovat
        /// </summary>
        public object Tag { get { return tag; } set { tag = value; } }

        private System.Drawing.Image image;
        /// <summary>
        /// Ikona, která by se měla zobrazit ve stromu položek toolbarů 
        /// </summary>
        public System.Drawing.Image Image { get { return image; } set { image = value; } }
        /// <summary>
        /// Položky toolbaru
        /// </summary>
        private ToolBarItems toolBarItems;
        public ToolBarItems ToolBarItems { get { return toolBarItems; } }

        /// <summary>
        /// Základní viditelot toolbaru
        /// </summary>
        private ToolBarVisibility toolBarVisibility;
        public ToolBarVisibility Visibility { get { return toolBarVisibility; } set { toolBarVisibility = value; } }

        private ToolStrip instance;
        /// <summary>
        /// Instance toolbaru
        /// </summary>
        public ToolStrip Instance { get { return instance; } set { instance = value; } }

        /// <summary>
        /// The field starts at 0, which is neither of the documented values 1 and -1, until a
        /// caller assigns it.
        /// </summary>
        private int visible;
        /// <summary>
        /// Skrytí/Zobrazení standardního toolbaru
        /// 1 = visible
        /// -1 = hidden
        /// </summary>
        public int Visible { get { return visible; } set { visible = value; } }

        /// <summary>
        /// Starts at (-1, -1) until a position is stored through LocationBeforeHide.
        /// </summary>
        private System.Drawing.Point locationBeforeHide = new Point(-1, -1);

        public System.Drawing.Point LocationBeforeHide
        {
            get { return locationBeforeHide; }
            set { locationBeforeHide = value; }
        }

        private Control parentControlBeforeHide;

        public Control ParentControlBeforeHide
        {
            get { return parentControlBeforeHide; }
            set { parentControlBeforeHide = value; }
        }

        /// <summary>
        /// Always creates an empty ToolBarItems collection. ToolBarItems has no setter, so callers
        /// fill this collection instead of replacing it.
        /// </summary>
        public ToolBarInfo(int toolBarID, string toolBarName, string toolBarDescription,
          System.Guid moduleID, System.Drawing.Image image, ToolBarVisibility toolBarVisibility)
        {
            this.toolBarID = toolBarID;
            this.toolBarName = toolBarName;
            this.toolBarDescription = toolBarDescription;
            this.moduleID = moduleID;
            this.image = image;
            this.toolBarVisibility = toolBarVisibility;
            toolBarItems = new ToolBarItems();
        }

    }

    public class ToolBars
    {
        List<ToolBarInfo> toolBars;

        public ToolBars()
        {
            toolBars = new List<ToolBarInfo>();
        }

        public List<ToolBarInfo> Items
        {
            get { return toolBars; }
        }

        /// <summary>
        /// Linear search for the first toolbar with the matching ID; returns null if none matches.
        /// </summary>
        public ToolBarInfo GetToolBarItemByID(int toolBarID)
        {
            ToolBarInfo result = null;
            foreach (ToolBarInfo TBI in toolBars)
                if (TBI.ToolBarID == toolBarID)
                {
                    result = TBI;
                    break;
                }
            return result;
        }
    }
}
namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// EPrintCollectionType určuje podobu seznamu dat, která se předávají tiskovému zásuvci
    /// </summary>
    public enum EPrintCollectionType
    {
        /// <summary>
        /// Vytiskne se celá tabulka zásuvného formuláře (bez ohledu na vybrané položky)
        /// </summary>
        AllRows,
        /// <summary>
        /// Vytiskne se pouze vbrané záznamy
        /// </summary>
        SelectedRows,
        /// <summary>
        /// Nepředavá se žádný seznam dat. Je vidět také, že pak se tedy nezobrazí v nabídce tisku vybrané řádky, ani všechny řádky
        /// </summary>
        Nothing
    }
}

namespace Quaretix.InShop.Designer.Modules
{


    public class GlobalUtils
    {
        /// <summary>
        /// Nastaví hlavičky sloupců v datagridu, které čtvou z langauge manageru pomocí hodnooty NameTextID v deklaraci sloupce
        /// </summary>
        /// <param name="lm"></param>
        /// <param name="grid"></param>
        public void SetGridColumnHeaders(LanguageManager lm, AVDataGrid grid)
        {
            // Returns silently when there is no grid, no definition, no defined columns or no
            // language manager, so callers need no checks of their own.
            if (grid == null || grid.GridDefinition == null || grid.GridDefinition.Columns.Count == 0 || lm == null)
                return;
            // Grid columns and definition columns are paired by index, so the definition must list
            // at least as many columns as the grid has, in the same order.
            for (int i = 0; i <= grid.Columns.Count - 1; i++)
                grid.Columns[i].HeaderText = lm.GetString(grid.GridDefinition.Columns[i].NameTextID);
        }


        /// <summary>
        /// Builds a file name from the original base name plus the hash of the name joined with the
        /// unique ID, replaces every non-ASCII-alphanumeric character with '_' and appends the
        /// original extension. For example, "photo 1.jpg" with a hash of -12345 becomes "photo
        /// 1_-12345", then "photo_1__12345", then "photo_1__12345.jpg".
        /// </summary>
        public string GetImageFileName(string originalFileName, string fileUniqueID)
        {
            string name = Path.GetFileNameWithoutExtension(originalFileName) + "_" + (originalFileName + fileUniqueID).GetHashCode().ToString();
            // Only ASCII letters and digits are kept. Spaces, the minus sign of a negative hash,
            // dots and accented letters all become '_'.
            const string legalChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            StringBuilder result = new StringBuilder();
            for (int i = 0; i <= name.Length - 1; i++)
            {
                if (legalChars.IndexOf(name[i]) >= 0)
                    result.Append(name[i]);
                else
                    result.Append("_");
            }
            // The extension is added after the filtering, so it keeps its dot and original
            // characters unchanged.
            result.Append(Path.GetExtension(originalFileName));
            return result.ToString();

        }



    }
}

/// <summary>
/// Výchozí texty používané před načtením jazykové mutace
/// </summary>
public static class DefaultLanguage
{
    /// <summary>
    /// Fixed texts used before a language file is loaded. The texts containing {0} are meant for
    /// string.Format with one argument, such as the version, a config path or a language code.
    /// </summary>
    public const string ApplicationAlreadyRunning = "Aplikace je již jednou spuštěná. Najednou můžete provozovat pouze jednu instanci aplikace.";
    public const string ApplicationAlreadyRunningCaption = "Aplikace již běží";
    public const string ConfigFileNotExists = "Konfigurační soubor '{0}' neexistuje!\r\nAplikace jej ovšem vyžaduje ke svému běhu.";
    public const string FatalErrorDialogCaption = "Nastala závažná chyba";
    public const string FatalErrorDialogMessage = "Nastala závažná chyba:\r\n\r\n{0}\r\n\r\nAplikace dále nemůže pokračovat a proto se ukončí.";
    public const string FatalErrorLoadingLanguage = "Nelze načíst jazykovou mutaci označenou kódem '{0}'. Aplikace dále nemůže pokračovat.";
    public const string FatalErrorNoModulesFound = "Nejsou k dispozici žádné moduly. Spusťte znovu instalátor aplikace.";
    public const string SplashFadeIn = "Quaretix InShop Manager, verze {0}";
    public const string SplashCreatingInfrastructure = "Vytvářím infrastrukturu...";
    public const string SplashLoadingLanguages = "Zjišťuji dostupné jazykové mutace...";
    public const string SplashLoadingLanguage = "Načítám jazykovou mutaci...";
}

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Mody editace
    /// </summary>
    public enum EditorModes
    {
        Add,
        Edit
    }

    /// <summary>
    /// Integrovaný editor položek
    /// </summary>
    public interface IAcceptIntegratedModuleEditor : Quaretix.InShop.Designer.Modules.IMasterEditControl
    {
        /// <summary>
        /// Mody editace instance editovací stránky
        /// </summary>
        EditorModes EditorMode { get;}

        /// <summary>
        /// Událost hlásící provedení změny
        /// </summary>
        event EventHandler OnItemChanged;

        /// <summary>
        /// Instance rodičovského formu eitačního okna položek. Takto je možné přistupovat ke všem informacím editačního okna
        /// </summary>
        IMasterEditForm MasterEditForm { get; }

    }
} // end of namespace



namespace Quaretix.InShop.Designer.Modules
{


    /// <summary>
    /// Posluchač změn objektů uložených v databázi
    /// </summary>
    public interface IChangesListener
    {
        /// <summary>
        /// Získání typů objektu databáze, které "poslouchám"
        /// </summary>
        /// <returns></returns>
        List<Type> GetDependTypes();
        /// <summary>
        /// Využije se pro provedení námi požadovaných akcí na zadaných změnách.
        /// </summary>
        /// <param name="items"></param>
        void ApplyChanges(List<ChangeItem> items);
    }
}

namespace Quaretix.InShop.Designer.Modules
{
    // <summary>
    // Adresář výchozích systémových nastavení aplikace Quaretix BASE Window.
    // Každý adresář a zde specikovaná přípona mají jasný význam a tak je při jejich změně
    // nutné správně aktualizovat jejích použití v kódu.
    // </summary>
    public static class DefaultDirectorySettings
    {
        /// <summary>
        /// Podsložka, která obsahuje jazykové mutace aplikace
        /// </summary>
        public const string LanguagesDirectory = "Languages";

        /// <summary>
        /// Podsložka kde jsou moduly designeru
        /// </summary>
        public const string ModulesDirectory = "Modules";

        /// <summary>
        /// Podsložka kde je designer
        /// </summary>
        public const string BinDirectory = "Bin";

        /// <summary>
        /// Podsložka pro soubory vytvořené za běhu aplikace
        /// </summary>
        public const string TempDirectory = @"Quaretix\IS4\Temp";

        /// <summary>
        /// Podsložka pro soubory uložené na disk majících o vyplnovat buffery v paměti
        /// </summary>
        public const string CacheDirectory = @"Quaretix\IS4\Cache";

        /// <summary>
        /// Podsložka pro soubory s konfigurací
        /// </summary>
        public const string ConfigFileName = @"Config\config.xml";

        /// <summary>
        /// Podsložka pro dodatečné soubory s konfigurací
        /// </summary>
        public const string ConfigExFileName = @"Config\config_ex.xml";

        /// <summary>
        /// Podsložka pro soubory s chybovými záznamy
        /// </summary>
        public const string LogFileDirectory = "Logs";
    }
}


namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// A dashboard tile. The host reads WidgetInstance to place its control, calls LoadData when
    /// loading starts and Refresh later to update what it shows.
    /// </summary>
    public interface IDashBoardWidget
    {

        /// <summary>
        /// Vraci instanci uzivatelkského rozhraní
        /// </summary>
        /// <returns></returns>
        Control WidgetInstance { get; }

        /// <summary>
        /// Refreshování dashboardu
        /// </summary>
        void Refresh();

        /// <summary>
        /// Nazev widgetu
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Volani metody na začátku loadnoutí prvku 
        /// opět pro urvchlení vykresleni celku
        /// </summary>
        void LoadData();
    }

    /// <summary>
    /// A module that contributes dashboard tiles returns them from CreateWidgets as an array, one
    /// entry per widget.
    /// </summary>
    public interface IDashBoardWidgetProvider
    {
        IDashBoardWidget[] CreateWidgets();
    }
}
