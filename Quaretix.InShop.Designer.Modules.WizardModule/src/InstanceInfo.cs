using System;
using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.WizardModule
{
    /// <summary>
    /// Informace o bezici instanci modulu pruvodce.
    /// </summary>
    public class InstanceInfo
    {
        /// <summary>
        /// Otevreny pruvodce prvniho spusteni (null, neni-li otevren)
        /// </summary>
        public static FirstRunWizard Instance;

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

        public static string GetSQLConfigModuleSectionName()
        {
            return String.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
