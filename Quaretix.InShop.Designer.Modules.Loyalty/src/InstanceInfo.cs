namespace Quaretix.InShop.Designer.Modules.Loyalty
{
    /// <summary>
    /// Sdílené hodnoty modulu věrnostních účtů; nastaví je InitInfrastructure při načtení modulu,
    /// proto je záložky editoru produktu a objednávky mohou číst i v okně jiného modulu.
    /// </summary>
    internal class InstanceInfo
    {
        public static ModuleControl Instance;

        public static InterModuleMethodInvoker Invoker;

        public static DesignerInfrastructure Infrastructure;

        public static IDesignerModule ModuleInstance;
    }
}
