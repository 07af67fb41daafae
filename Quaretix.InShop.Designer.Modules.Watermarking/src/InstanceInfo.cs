namespace Quaretix.InShop.Designer.Modules.Watermarking
{
    /// <summary>
    /// Static state shared by the module and its window. InitInfrastructure must run before a
    /// SingleSettingControl is created, because its constructor reads Infrastructure.
    /// </summary>
    internal class InstanceInfo
    {
        public static InterModuleMethodInvoker Invoker = null;
        public static DesignerInfrastructure Infrastructure = null;
        public static IDesignerModule ModuleInstance = null;
    }
}
