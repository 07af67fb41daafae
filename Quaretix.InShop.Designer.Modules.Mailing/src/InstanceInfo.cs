using Quaretix.InShop.Designer.Modules.Actions;

namespace Quaretix.InShop.Designer.Modules.Mailing
{
	/// <summary>
	/// Staticke drzaky sdilene modulem; InitInfrastructure je naplni drive, nez se cokoli spusti.
	/// </summary>
	class InstanceInfo
	{
		public static ModuleControl Instance;
		public static InterModuleMethodInvoker Invoker;
		public static DesignerInfrastructure Infrastructure;
		public static IDesignerModule ModuleInstance;
	}
}
