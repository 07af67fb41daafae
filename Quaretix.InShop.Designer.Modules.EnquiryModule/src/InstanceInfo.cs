/*
 * Static state shared by the module's classes: host objects set in InitInfrastructure, plus the
 * current control.
 */
using System;
using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.EnquiryModule
{
    class InstanceInfo
    {
        public static ModuleControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;

        public static string GetSQLConfigModuleSectionName()
        {
            // For example, ModuleName "EnquiryModule" gives "Modules.EnquiryModule";
            // ModuleInstance must be set first.
            return String.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
