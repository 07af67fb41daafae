/*
 * Static references shared by the module's classes, plus a configuration section name built from
 * the module's own name.
 */
using System;
using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.DiscussionModule
{
    class InstanceInfo
    {
        public static ModuleControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;

        public static string GetSQLConfigModuleSectionName()
        {
            // ModuleInstance must be assigned first, otherwise this throws a
            // NullReferenceException.
            return String.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
