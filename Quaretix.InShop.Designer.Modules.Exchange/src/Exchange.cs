/*
 * Connects the data-exchange module to the Designer. It reports a fixed identity, runs as a single
 * instance in the client area, and adds one import menu entry and two tree entries. It keeps one
 * ModuleControl in the static InstanceInfo, which is created in CreatingInstance, docked and
 * loaded in Show, then saved, disposed and cleared in DisposingInstance. InitInfrastructure must
 * run first, because the menu, tree and import code read Infrastructure and ModuleInstance from
 * InstanceInfo. The import handler runs an external program, waits for it, clears the cache and,
 * when the control exists, broadcasts a refresh.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;

using System.Drawing;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.Exchange
{
  public class Exchange : IDesignerModule
  {
    #region IDesignerModule Members

    public Guid ModuleUniqueID
    {
      get
      {
        return new System.Guid("{7A95AC5A-FF04-47c9-87EE-EC47F435BBCF}");
      }
    }

    public string ModuleName
    {
      get
      {
        // Taken from the runtime type, so this class reports "Exchange" and a subclass would
        // report its own name.
        return this.GetType().Name;
      }
    }

    public DesignerModuleInstanceType InstanceType
    {
      get
      {
        return DesignerModuleInstanceType.SingleMode;
      }
    }

    public DesignerModuleLayoutType LayoutType
    {
      get
      {
        return DesignerModuleLayoutType.ClientArea;
      }
    }

    public UserControl ClientInstance
    {
      get
      {
        if (InstanceInfo.Instance == null)
          return null;
        return InstanceInfo.Instance;
      }
    }

    public bool CanDispose
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Stores all three objects in InstanceInfo; CreateMenuItems, CreateTreeItems and
    /// ImportFrom3_Click dereference them and fail if this has not run.
    /// </summary>
    public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, InterModuleMethodInvoker invoker)
    {
      InstanceInfo.Infrastructure=infrastructure;
      InstanceInfo.Invoker=invoker;
      InstanceInfo.ModuleInstance=moduleInstance;      
    }

    public void CreateMenuItems(MenuItems menuItems)
    {
      // The caption comes from the language manager by string ID; clicking the item runs
      // ImportFrom3_Click.
      ToolStripMenuItem importItem=new ToolStripMenuItem(InstanceInfo.Infrastructure.LanguageManager.GetString(2413));      
      importItem.Image=global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.import_dat_z_inshop3;
      importItem.Click += ImportFrom3_Click;
      menuItems.Items.Add(new MenuItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 1000, 100, 1, importItem, MenuItemVisibility.Permanent));
    }

    public void ImportFrom3_Click(object sender, EventArgs e)
    {
      // The import runs in the separate data-exchange program (DataExchange.exe beside the Designer)
      // driven by string arguments: a command name, then key=value pairs for the warehouse and the
      // current session. The Designer waits until it ends.
      ProcessStartInfo startInfo=new ProcessStartInfo(Path.Combine(Application.StartupPath, "DataExchange.exe"),
                                              string.Format("ImportFromInshop3 \"StoreRoom={0}\" \"SessionID={1}\"",InstanceInfo.Infrastructure.WarehouseIndex,
                                                              InstanceInfo.Infrastructure.BusinessCore.UserSession.IDSession));
      startInfo.UseShellExecute=false;
      // WaitForExit blocks the calling UI thread until the external program ends; the using block
      // releases the Process object afterwards.
      using (Process p=Process.Start(startInfo))
        p.WaitForExit();
      // Cleared after the import so data cached before it is not served again.
      InstanceInfo.Infrastructure.CacheManager.ClearCache();
      // The broadcast calls RefreshData and then Refresh only while this module's control exists;
      // with no control, the import still clears the cache.
      if (InstanceInfo.Instance!=null)
      {
        InstanceInfo.Infrastructure.ModuleManager.InvokeModuleMethod("__$$ModuleBroadcast$_", "RefreshData", new object[0]);
        InstanceInfo.Infrastructure.ModuleManager.InvokeModuleMethod("__$$ModuleBroadcast$_", "Refresh", new object[0]);
      }
    }

    public void CreateTreeItems(TreeItems treeItems)
    {
      treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 990, -1, 3500, InstanceInfo.Infrastructure.LanguageManager.GetString(1175), string.Empty, global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.datova_vymena_strom));
      // The third argument here is 990, the value the first entry registers as its own second
      // argument.
      treeItems.Items.Add(new TreeItemInfo(InstanceInfo.ModuleInstance.ModuleUniqueID, 990100, 990, 300, InstanceInfo.Infrastructure.LanguageManager.GetString(1176), string.Empty, global::Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.stav_datove_vymeny_strom));
    }

    public void CreateToolBars(ToolBars toolBars)
    {
    }

    /// <summary>
    /// Builds the control only when none exists, so repeated calls keep the same instance.
    /// </summary>
    public bool CreatingInstance()
    {
      if (InstanceInfo.Instance == null)
        InstanceInfo.Instance = new ModuleControl();

      return true;
    }

    /// <summary>
    /// Expects CreatingInstance to have set Instance; with no instance the first line throws.
    /// </summary>
    public bool Show(ScrollableControl clientArea)
    {
      InstanceInfo.Instance.Dock = DockStyle.Fill;
      InstanceInfo.Instance.LoadSettings();
      return true;
    }

    public bool DisposingInstance()
    {
      if (InstanceInfo.Instance != null)
      {
        // Settings are saved before Dispose, while the control is still usable; setting the
        // reference to null lets the next CreatingInstance build a fresh control.
        lock (InstanceInfo.Instance)
        {
          InstanceInfo.Instance.SaveSettings();
          InstanceInfo.Instance.Dispose();
          InstanceInfo.Instance = null;
        }
      }
      return true;
    }

    /// <summary>
    /// Creates a new MethodInvoker for each call and returns its result unchanged.
    /// </summary>
    public object InvokeMethod(string methodName, params object[] parameters)
    {
      MethodInvoker invoker = new MethodInvoker();
      return invoker.InvokeMethod(methodName, parameters);
    }

    #endregion
  }
}
