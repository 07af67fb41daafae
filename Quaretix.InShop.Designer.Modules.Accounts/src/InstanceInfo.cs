/*
 * Static references shared across the module, plus a configuration section name built from the
 * current module's name.
 */
using System;


namespace Quaretix.InShop.Designer.Modules
{
    internal class InstanceInfo
    {
        public static AccountsModuleControl Instance;

        public static InterModuleMethodInvoker Invoker;

        public static DesignerInfrastructure Infrastructure;

        public static IDesignerModule ModuleInstance;

        public static string GetSQLConfigModuleSectionName()
        {
            // ModuleInstance must be assigned before this call; a ModuleName of "Accounts" yields
            // "Modules.Accounts".
            return String.Format("Modules.{0}", InstanceInfo.ModuleInstance.ModuleName);
        }
    }
}
