namespace Quaretix.InShop.Designer.Modules {
    /// <summary>
    /// Static state shared by the module's classes. Each field stays null until it is assigned.
    /// </summary>
    internal class InstanceInfo {
        /// <summary>
        /// instance of the module
        /// </summary>
        public static ModuleControl Instance;

        /// <summary>
        /// Invoker instance
        /// </summary>
        public static InterModuleMethodInvoker Invoker;

        /// <summary>
        /// infrastructure instance
        /// </summary>
        public static DesignerInfrastructure Infrastructure;

        /// <summary>
        /// evaluates current configuration of module
        /// </summary>
        public static IDesignerModule ModuleInstance;

        /// <summary>
        /// Returns name of configuration section of series module.
        /// </summary>
        /// <returns></returns>
        public static string GetSQLConfigModuleSectionName() {
            // ModuleInstance must be set first. A module named "Codebooks" gives
            // "Modules.Codebooks".
            return string.Format("Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
