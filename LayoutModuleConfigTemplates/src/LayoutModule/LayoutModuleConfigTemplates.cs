/*
 * Hosts one ModuleControl in the designer's client area, and keeps the control and the designer
 * handles in static fields of Templates.InstanceInfo. The designer calls InitInfrastructure to
 * store its infrastructure, invoker and module instance. It then calls CreatingInstance to build
 * the control, Show to dock it and load its settings, and DisposingInstance to save the settings
 * and release the control. Calls by name go on to Products.MethodInvoker.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
  public class LayoutModuleConfigTemplates : IDesignerModule
  {
    #region IDesignerModule Members

    public Guid ModuleUniqueID
    {
      get { return new Guid("{711F4A13-E470-47be-9B6D-D1076F40DF86}"); }
    }

    public string ModuleName
    {
      get { return this.GetType().Name; }
    }

    public DesignerModuleInstanceType InstanceType
    {
      get { return DesignerModuleInstanceType.PermanentMode; }
    }

    public DesignerModuleLayoutType LayoutType
    {
      get { return DesignerModuleLayoutType.ClientArea; }
    }

    public UserControl ClientInstance
    {
      get
      {
        // Null until CreatingInstance runs, and null again after DisposingInstance.
        if (Templates.InstanceInfo.Instance == null)
          return null;
        return Templates.InstanceInfo.Instance;
      }
    }
    public bool CanDispose { get { return true; } }

    public void InitInfrastructure(DesignerInfrastructure infrastructure, IDesignerModule moduleInstance, Modules.InterModuleMethodInvoker invoker)
    {
      Templates.InstanceInfo.Infrastructure = infrastructure;
      Templates.InstanceInfo.Invoker = invoker;
      Templates.InstanceInfo.ModuleInstance = moduleInstance;
    }

    public void CreateMenuItems(MenuItems menuItems)
    {
    }
    public void CreateTreeItems(TreeItems treeItems)
    {
    }

    public void CreateToolBars(ToolBars toolBars)
    {
    }

    public bool CreatingInstance()
    {
      // An existing control is kept, so repeated calls make no second one.
      if (Templates.InstanceInfo.Instance == null)
        Templates.InstanceInfo.Instance = new ModuleControl();
      return true;
    }

    public bool Show(ScrollableControl clientArea)
    {
      // Needs CreatingInstance first; with no control, Instance is null and this line throws.
      Templates.InstanceInfo.Instance.Dock = DockStyle.Fill;
      Templates.InstanceInfo.Instance.LoadSettings();
      return true;
    }

    public bool DisposingInstance()
    {
      if (Templates.InstanceInfo.Instance != null)
      {
        lock (Templates.InstanceInfo.Instance)
        {
          // Settings are saved while the control is still alive; clearing Instance lets the next
          // CreatingInstance build a fresh control.
          Templates.InstanceInfo.Instance.SaveSettings();
          Templates.InstanceInfo.Instance.Dispose();
          Templates.InstanceInfo.Instance = null;
        }
      }
      return true;
    }

    public object InvokeMethod(string methodName, params object[] parameters)
    {
      Products.MethodInvoker methodInvoker = new Products.MethodInvoker();
      return methodInvoker.InvokeMethod(methodName, parameters);
    }

    #endregion


  }
}
