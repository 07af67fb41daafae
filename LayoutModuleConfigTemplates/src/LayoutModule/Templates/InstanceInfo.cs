/*
 * Static slots shared by the layout module: its control and the designer handles stored by
 * InitInfrastructure.
 */
namespace Quaretix.InShop.Designer.Modules.LayoutModule.Templates
{
  class InstanceInfo
  {
    public static ModuleControl Instance = null;
    public static InterModuleMethodInvoker Invoker = null;
    public static DesignerInfrastructure Infrastructure = null;
    public static IDesignerModule ModuleInstance = null;


    public static string GetSQLConfigModuleSectionName()
    {
      // Needs ModuleInstance set first.
      return string.Format("Modules.{0}", ModuleInstance.ModuleName);
    }

  }
}
