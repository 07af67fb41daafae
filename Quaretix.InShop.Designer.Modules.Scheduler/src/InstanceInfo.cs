using System;

using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.Modules.Scheduler
{
    /// <summary>
    /// Informace o běžících instancích
    /// </summary>
    class InstanceInfo
    {
        /// <summary>
        /// Instance modulu
        /// </summary>
        public static ModuleControl Instance;

        /// <summary>
        /// Instance invokeru pro komunikaci mezi moduly
        /// </summary>
        public static InterModuleMethodInvoker Invoker;

        /// <summary>
        /// Infrastruktura pro danou instanci
        /// </summary>
        public static DesignerInfrastructure Infrastructure;

        /// <summary>
        /// Instance modulu
        /// </summary>
        public static IDesignerModule ModuleInstance;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public InstanceInfo()
        {

        }

        /// <summary>
        /// Example: a module named "Scheduler" gives "Modules.Scheduler". Requires ModuleInstance
        /// to be set first.
        /// </summary>
        public static string GetSQLConfigModuleSectionName()
        {
            return String.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
