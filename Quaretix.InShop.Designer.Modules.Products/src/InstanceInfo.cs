/*
 * Static holder that lets the module's classes reach its control, the inter-module invoker, the
 * designer infrastructure and the module instance without passing them around.
 */
namespace Quaretix.InShop.Designer.Modules
{
    using Quaretix.InShop.Designer.Modules.Products;
    using System.Windows.Forms;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.Designer;
    using Quaretix.InShop.Designer.Filters;
    using Quaretix.InShop.Designer.GUI;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.ImageSelector;

    class InstanceInfo
    {
        
        public static Modules.Products.ModuleControl Instance;
        public static InterModuleMethodInvoker Invoker;
        public static DesignerInfrastructure Infrastructure;
        public static IDesignerModule ModuleInstance;


        /// <summary>
        /// ModuleInstance must be assigned before this is called; a module named Products yields
        /// "Modules.Products".
        /// </summary>
        public static string GetSQLConfigModuleSectionName()
        {
            return "Modules." + ModuleInstance.ModuleName;
        }
    }


}
