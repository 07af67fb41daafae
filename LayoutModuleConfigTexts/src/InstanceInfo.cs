using Quaretix.InShop.Designer.Modules.LayoutModule;

namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Sdílené hodnoty modulu textů; nastaví je InitInfrastructure při načtení modulu, proto je
    /// TextGroupControl může číst i v okně jiného modulu.
    /// </summary>
    internal class InstanceInfo
    {
        public static ModuleControl Instance;

        public static InterModuleMethodInvoker Invoker;

        public static DesignerInfrastructure Infrastructure;

        public static IDesignerModule ModuleInstance;
    }
}
