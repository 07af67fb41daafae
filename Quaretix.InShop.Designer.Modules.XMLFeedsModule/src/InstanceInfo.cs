namespace Quaretix.InShop.Designer.Modules.XMLFeedsModule
{
	/// <summary>
	/// Static holders shared across the module; InitInfrastructure fills them before anything else runs.
	/// </summary>
	class InstanceInfo
	{
		public static ModuleControl Instance;
		public static InterModuleMethodInvoker Invoker;
		public static DesignerInfrastructure Infrastructure;
		public static IDesignerModule ModuleInstance;
	}
}
