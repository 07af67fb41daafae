/*
 * Holds static module references assigned elsewhere, and builds the configuration section name
 * from the module's name.
 */
using System;

namespace Quaretix.InShop.Designer.Modules.Settings
{
	class InstanceInfo
    {
		public static ModuleControl			Instance;
        public static InterModuleMethodInvoker  Invoker;
		public static DesignerInfrastructure	Infrastructure;
		public static IDesignerModule			ModuleInstance;

		public static string GetSQLConfigModuleSectionName()
		{
			// ModuleInstance must be assigned first; a module named "Foo" gives "Modules.Foo".
			return String.Format("Modules.{0}",  Quaretix.InShop.Designer.Modules.Settings.InstanceInfo.ModuleInstance.ModuleName );
		}
    }
}
