using System;

namespace Quaretix.InShop.Designer.Modules
{
  class InstanceInfo
  {
    /// <summary>
    /// Set by CreatingInstance and cleared by DisposingInstance; the invoker methods reach the
    /// control only through this field.
    /// </summary>
    public static StatusBarControl Instance = null;
    /// <summary>
    /// Invokace metod mezi moduly
    /// </summary>
    public static InterModuleMethodInvoker Invoker = null;

    /// <summary>
    /// Technological class interface.
    /// </summary>
    public static DesignerInfrastructure Infrastructure = null;

    /// <summary>
    /// Modul to kterem jsou informace
    /// </summary>
    public static IDesignerModule ModuleInstance = null;

    public static string GetSQLConfigModuleSectionName()
    {
      // Throws if InitInfrastructure has not run; e.g. a ModuleName of "StatusBar" gives
      // "Modules.StatusBar".
      return String.Format("Modules.{0}", ModuleInstance.ModuleName);
    }
  }
}
