using Quaretix.InShop.Designer.Modules;

namespace PreviewModule
{
	/// <summary>
	/// Staticke informace modulu; InitInfrastructure je naplni drive, nez se cokoli spusti.
	/// </summary>
	class InstanceInfo
	{
		public static ModuleControl Instance;
		public static InterModuleMethodInvoker Invoker;
		public static DesignerInfrastructure Infrastructure;
		public static IDesignerModule ModuleInstance;
	}
}
