namespace Quaretix.InShop.Designer.Modules.LayoutModule.Profile
{
    /// <summary>
    /// Sdílené hodnoty modulu profilu prodejny; nastaví je InitInfrastructure při načtení modulu.
    /// </summary>
    internal class InstanceInfo
    {
        public static ModuleControl Instance;

        public static InterModuleMethodInvoker Invoker;

        public static DesignerInfrastructure Infrastructure;

        public static IDesignerModule ModuleInstance;
    }
}
