/*
 * Holds static references shared across the module and builds its SQL configuration section name
 * from the module's name.
 */
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
    class InstanceInfo
    {
        public static ContentPanelControl Instance;

        public static InterModuleMethodInvoker Invoker;

        public static DesignerInfrastructure Infrastructure;

        public static IDesignerModule ModuleInstance;

        /// <summary>
        /// ModuleInstance must be assigned first or this throws; a module named "Sales" yields
        /// "Modules.Sales".
        /// </summary>
        public static string GetSQLConfigModuleSectionName() => $"Modules.{ModuleInstance.ModuleName}";
    }
}
