/*
 * Static fields hold references shared across the module, and the SQL configuration section name
 * is built from ModuleInstance's name, so ModuleInstance must be set first.
 */
namespace Quaretix.InShop.Designer.Modules.Orders
{
    class InstanceInfo
    {
        public static ModuleControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;

        public static string GetSQLConfigModuleSectionName()
        {
            return string.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
