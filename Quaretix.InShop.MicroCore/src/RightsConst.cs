namespace Quaretix.InShop.MicroCore
{
	/// <summary>
	/// Right values read from and written by the rights procedures.
	/// </summary>
	public enum MicroCoreRightHandle
	{
		NO = 0,
		YES = 1
	}

	/// <summary>
	/// Value of @isExecute from sp_Check_Rights_To_Execute_Function.
	/// </summary>
	public enum RequestRoles
	{
		YES = 1
	}

	/// <summary>
	/// Dependency groups of the cached MicroCore entries (rights and sessions).
	/// </summary>
	public enum MicroCoreCacheDependencyGroups
	{
		AccountFunctionRight = 1,
		FunctionRight = 2,
		Session = 3
	}
}

namespace Quaretix.InShop.MicroCore.Users.Rights
{
	/// <summary>
	/// Rights settings.
	/// </summary>
	public class Settings
	{
		/// <summary>
		/// Value of a function right beside no (0) and yes (1): check only the default rights
		/// for inheritance.
		/// </summary>
		public enum RIGHTS_SETTING_VALUE
		{
			CHECK_DEF_FOR_INH = 2
		}
	}
}
