using System;
using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.BackupRestore
{
    /// <summary>
    /// Informace o instanci modulu zalohovani a obnovy.
    /// </summary>
    class InstanceInfo
    {
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;
    }
}
