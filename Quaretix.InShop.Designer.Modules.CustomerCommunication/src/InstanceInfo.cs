namespace Quaretix.InShop.Designer.Modules.CustomerCommunication
{
    /// <summary>
    /// Sdílené hodnoty modulu; nastaví je InitInfrastructure.
    /// </summary>
    internal class InstanceInfo
    {
        public static ModuleControl Instance;

        public static DesignerInfrastructure Infrastructure;

        public static IDesignerModule ModuleInstance;
    }
}
