using Quaretix.InShop.Designer.Modules.Aukro.Controls;

namespace Quaretix.InShop.Designer.Modules.Aukro
{
	/// <summary>
	/// Static holders shared across the module. ModuleInstance must be set before the section name
	/// is requested.
	/// </summary>
	class InstanceInfo
	{
		public static ModuleControl Instance;
		public static InterModuleMethodInvoker Invoker;
		public static DesignerInfrastructure Infrastructure;
		public static IDesignerModule ModuleInstance;



		/// <summary>
		/// Returns standard name of Module-block in Local database
		/// </summary>
		/// <returns>Module-block name</returns>
		public static string GetSQLConfigModuleSectionName( )
		{
			// A module named X gives "Modules.X".
			return string.Format( "Modules.{0}", ModuleInstance.ModuleName );
		}
	}
}
