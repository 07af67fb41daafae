namespace Quaretix.InShop.Designer.Modules.LayoutModule
{
    /// <summary>
    /// Static holder for the module's shared instances. All fields stay null until they are
    /// assigned.
    /// </summary>
    class InstanceInfo
    {
        /// <summary>
        /// Instance hlavního okna modulu
        /// </summary>
        public static ModuleControl Instance = null;

        /// <summary>
        /// Instance invokeru metod, lze ovládat jiné DesignerModuly
        /// </summary>
        public static InterModuleMethodInvoker Invoker = null;

        /// <summary>
        /// Instance informující o funkcionalitě designeru
        /// </summary>
        public static DesignerInfrastructure Infrastructure = null;

        /// <summary>
        /// Instance volaného modulu
        /// </summary>
        public static IDesignerModule ModuleInstance = null;

        static public string GetSQLConfigModuleSectionName()
        {
            // ModuleInstance must be set first, or this throws; a module named "X" yields
            // "Modules.X".
            return string.Format(@"Modules.{0}", ModuleInstance.ModuleName);
        }
    }
}
