namespace Quaretix.InShop.Designer.Modules
{
    /// <summary>
    /// Sdílené hodnoty modulu konfiguračních parametrů; nastaví je InitInfrastructure při načtení
    /// modulu, proto je TagGroupControl může číst i v okně jiného modulu.
    /// </summary>
    internal class InstanceInfo
    {
        public static Quaretix.InShop.Designer.Modules.LayoutModule.TagProperties.ModuleControl Instance;

        public static InterModuleMethodInvoker Invoker;

        public static DesignerInfrastructure Infrastructure;

        public static IDesignerModule ModuleInstance;
    }
}
