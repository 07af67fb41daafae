/*
 * Connects the codebook administration module to the designer host. InitInfrastructure stores the
 * host infrastructure, the module instance and the invoker in InstanceInfo, and CreateTreeItems
 * and ModuleControl read them from there, so it has to run first. CreatingInstance builds one
 * ModuleControl and keeps it in InstanceInfo.Instance. Show, ClientInstance, the click handlers
 * and DisposingInstance all work on that shared control until DisposingInstance saves its
 * settings, disposes it and clears the reference. CreateTreeItems adds localized navigation
 * entries, the menu and toolbar methods add nothing, and InvokeMethod passes named calls on to
 * MethodInvoker.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.Modules.Menu;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Kompenenta pro agendu administrace číselníků
    /// </summary>
    public class CodebookContainer : IDesignerModule
    {
        #region Interface properties

        /// <summary>
        /// Jednoznačné GUID kompenenty
        /// </summary>
        public Guid ModuleUniqueID
        {
            // A new Guid is built from the same fixed literal on each read, so callers get equal
            // values and must compare them by value, not by reference.
            get { return new Guid( "{FDFE6679-F551-4773-96A9-3E84B009E92F}" ); }
        }

        /// <summary>
        /// Jméno kompomenty
        /// </summary>
        public string ModuleName
        {
            // Uses the runtime type name, so this class reports "CodebookContainer" and a derived
            // class would report its own name.
            get { return this.GetType().Name; }
        }

        /// <summary>
        /// Typ instance kompenenty
        /// </summary>
        public DesignerModuleInstanceType InstanceType
        {
            // Fixed value: the module always reports standard mode.
            get { return DesignerModuleInstanceType.StandardMode; }
        }
        
        /// <summary>
        /// Typ rozvržení klietnské plochy kompenenty
        /// </summary>
        public DesignerModuleLayoutType LayoutType
        {
            // Fixed value: the module always asks for the client area layout.
            get { return DesignerModuleLayoutType.ClientArea; }
        }

        /// <summary>
        /// Instance kompomenty
        /// </summary>
        public UserControl ClientInstance
        {
            get
            {
                // Returns null before CreatingInstance has run and after DisposingInstance has
                // cleared the shared reference.
                if( InstanceInfo.Instance == null ) return null;

                return (UserControl)InstanceInfo.Instance;
            }
        }

        /// <summary>
        /// Může se instance smazat?
        /// </summary>
        public bool CanDispose
        {
            // Always true. DisposingInstance checks for a missing control, so a repeated disposal
            // returns true and does nothing.
            get { return true; }
        }

        #endregion

        #region Interface methods

        /// <summary>
        /// Must run before CreateTreeItems and before any ModuleControl Show method, because both
        /// dereference these stored values. Calling it again overwrites them.
        /// </summary>
        public void InitInfrastructure( DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker )
        {
            // Inicializace infrastruktury
            InstanceInfo.Infrastructure = infrastructure;
            InstanceInfo.Invoker = invoker;

            InstanceInfo.ModuleInstance = moduleInstance;
        }

        /// <summary>
        /// Vytvoř prvky menu
        /// </summary>
        /// <param name="menuItems"></param>
        public void CreateMenuItems( MenuItems menuItems )
        {
        }

        /// <summary>
        /// Vytvoř prvky stromáče
        /// </summary>
        /// <param name="treeItems"></param>
        public void CreateTreeItems( TreeItems treeItems )
        {
            // Each entry reads its tooltip by a literal key and its caption by a LanguageCodes
            // constant, then adds a TreeItemInfo tagged with this module's ModuleUniqueID taken
            // from ModuleInstance. InitInfrastructure must have stored both. Entries are added in
            // the order written.
            string toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.Manufacturers.ToolTip" );
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 2005, 111003, 1102, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_Manufacturers ), toolTipText, Properties.Resources.house_2_small ) );
            toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.Suppliers.ToolTip" );
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 2004, 111003, 1103, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_Suppliers ), toolTipText, Properties.Resources.house_2_small ) );
            toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.ComponentGroups.ToolTip" );
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 200001, 111003, 2000, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_ComponentGroups ), toolTipText, Properties.Resources.komponenta_sestavy ) );

            toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.Languages.ToolTip" );
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 2001, 10002, 2001, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_Languages ), toolTipText, Properties.Resources.languages ) );
            toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.Countries.ToolTip" );
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 2002, 10002, 2002, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_Countries ), toolTipText, Properties.Resources.countries ) );
            toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.Currencies.ToolTip" );
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 2003, 10002, 2003, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_Currencies ), toolTipText, Properties.Resources.currencies2 ) );
            toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.PriceLists.ToolTip" );
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 500000100, 111003, 1110, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_PriceLists ), toolTipText, Properties.Resources._filter ) );
            toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.VatRates.ToolTip" );
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 2007, 10002, 2007, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_VatRates ), toolTipText, Properties.Resources.sazbydph ) );
            toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.AccountGroups.ToolTip" );
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 2008, 10002, 2008, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_AccountGroups ), toolTipText, Properties.Resources.skupiny_zakazniku_strom ) );
            toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.Payments.ToolTip" );
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 600000100, 10002, 2004, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_Payments ), toolTipText, Properties.Resources.platebni_metody ) );
            toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.Deliveries.ToolTip" );
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 600000200, 10002, 2005, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_Deliveries ), toolTipText, Properties.Resources.dorucovaci_metody ) );
            toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.Properties.ToolTip" );
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 111005, 111003, 1111, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_Properties ), toolTipText, Properties.Resources.dockpanel ) );

            toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.PropertyGroups.ToolTip" );
            // These two entries pass 111005 in the third position, which is the value the
            // Properties entry above passes as its second argument.
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 111005100, 111005, 1, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_PropertyGroups ), toolTipText, Properties.Resources._filter_root ) );
            toolTipText = InstanceInfo.Infrastructure.LanguageManager.GetString( "CodebookContainer.AgendTreeItem.Properties.ToolTip" );
            treeItems.Items.Add( new TreeItemInfo( InstanceInfo.ModuleInstance.ModuleUniqueID, 111005200, 111005, 2, InstanceInfo.Infrastructure.LanguageManager.GetString( LanguageCodes.CodebookContainer_AgendTreeItem_PropertyItems ), toolTipText, Properties.Resources._filter_condition ) );
        }

        /// <summary>
        /// No toolbars are contributed.
        /// </summary>
        public void CreateToolBars( ToolBars toolBars )
        {
        }

        /// <summary>
        /// Forwards to the active codebook and does nothing until a Show method has made one
        /// active. It expects CreatingInstance to have run, because InstanceInfo.Instance itself is
        /// not checked.
        /// </summary>
        private void AddItemClick( object sender, EventArgs e )
        {
            if( InstanceInfo.Instance.ActiveCodebook != null )
                InstanceInfo.Instance.ActiveCodebook.AddItem();
        }

        /// <summary>
        /// Same forwarding rule as AddItemClick, calling EditItem.
        /// </summary>
        private void EditItemClick( object sender, EventArgs e )
        {
            if( InstanceInfo.Instance.ActiveCodebook != null )
                InstanceInfo.Instance.ActiveCodebook.EditItem();
        }

        /// <summary>
        /// Same forwarding rule as AddItemClick, calling DeleteItem.
        /// </summary>
        private void DeleteItemClick( object sender, EventArgs e )
        {
            if( InstanceInfo.Instance.ActiveCodebook != null )
                InstanceInfo.Instance.ActiveCodebook.DeleteItem();
        }

        #endregion

        #region Modul methods

        /// <summary>
        /// Vytvoření instance
        /// </summary>
        public bool CreatingInstance()
        {
            // Creating the control makes no codebook active. ActiveCodebook stays null until one
            // of ModuleControl's Show methods runs.
            InstanceInfo.Instance = new ModuleControl();

            return true;
        }

        /// <summary>
        /// Zobraz instanci
        /// </summary>
        public bool Show( ScrollableControl clientArea )
        {
            // Only docks the control to fill its parent. The clientArea argument is not used here,
            // and the call expects CreatingInstance to have run.
            InstanceInfo.Instance.Dock = DockStyle.Fill;

            return true;
        }

        /// <summary>
        /// Smazání instance
        /// </summary>
        /// <returns></returns>
        public bool DisposingInstance()
        {
            if( InstanceInfo.Instance != null )
            {
                // The control being torn down is also the lock object, so the save, dispose and
                // clear steps run under one lock.
                lock( InstanceInfo.Instance )
                {
                    // Settings are saved before Dispose because SaveSettings reads each cached
                    // codebook's grid definition and must run while the control is still intact.
                    InstanceInfo.Instance.SaveSettings();

                    InstanceInfo.Instance.Dispose();

                    // Clearing the reference makes ClientInstance return null, and a second
                    // DisposingInstance call skips this block.
                    InstanceInfo.Instance = null;
                }
            }

            return true;
        }

        /// <summary>
        /// Zavolej metodu
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public object InvokeMethod( string methodName, params object[] parameters )
        {
            // A fresh MethodInvoker is created on each call and no state is kept here between
            // calls. Its result is returned unchanged.
            MethodInvoker invoker = new MethodInvoker();

            return invoker.InvokeMethod( methodName, parameters );
        }

        #endregion
    }
}
