/*
 * Gives access to six account-related sub-modules, each created on first use from the shared core
 * module and kept in its own private field. ReleaseSubModuls clears all six fields, after which
 * the next property read constructs a fresh instance.
 */
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore.Users.Accounts;



namespace Quaretix.InShop.MicroCore.Users
{
	public class AccountsModule : BaseModule
	{
		private Quaretix.InShop.MicroCore.Users.Accounts.AccountModule _Account = null;
		public Quaretix.InShop.MicroCore.Users.Accounts.AccountModule Account
		{
			get
			{
				// Creation happens on the first get, and later gets return the same instance until
				// ReleaseSubModuls resets the field to null. Each sub-module receives this
				// module's _MicroCore, so all of them work against one core; the same pattern
				// repeats for every property below.
				if (_Account == null)
					_Account = new Quaretix.InShop.MicroCore.Users.Accounts.AccountModule(_MicroCore);
				return _Account;
			}
		}

		private Quaretix.InShop.MicroCore.Users.Accounts.AccountGroupModule _AccountGroup = null;
		public Quaretix.InShop.MicroCore.Users.Accounts.AccountGroupModule AccountGroup
		{
			get
			{
				if (_AccountGroup == null)
					_AccountGroup = new Quaretix.InShop.MicroCore.Users.Accounts.AccountGroupModule(_MicroCore);
				return _AccountGroup;
			}
		}

		private Quaretix.InShop.MicroCore.Users.Accounts.AccountRequestsModule _AccountRequests = null;
		public Quaretix.InShop.MicroCore.Users.Accounts.AccountRequestsModule AccountRequests
		{
			get
			{
				if (_AccountRequests == null)
					_AccountRequests = new Quaretix.InShop.MicroCore.Users.Accounts.AccountRequestsModule(_MicroCore);
				return _AccountRequests;
			}
		}

		private Quaretix.InShop.MicroCore.Users.Accounts.RoleModule _Role = null;
		public Quaretix.InShop.MicroCore.Users.Accounts.RoleModule Role
		{
			get
			{
				if (_Role == null)
					_Role = new Quaretix.InShop.MicroCore.Users.Accounts.RoleModule(_MicroCore);
				return _Role;
			}
		}

		private Quaretix.InShop.MicroCore.Users.Accounts.AccountGroupRequestsModule _AccountGroupRequests = null;
		public Quaretix.InShop.MicroCore.Users.Accounts.AccountGroupRequestsModule AccountGroupRequests
		{
			get
			{
				if (_AccountGroupRequests == null)
					_AccountGroupRequests = new Quaretix.InShop.MicroCore.Users.Accounts.AccountGroupRequestsModule(_MicroCore);
				return _AccountGroupRequests;
			}
		}

		private Quaretix.InShop.MicroCore.Users.Accounts.AccountPartnerModule _AccountPartner = null;
		public Quaretix.InShop.MicroCore.Users.Accounts.AccountPartnerModule AccountPartner
		{
			get
			{
				if (_AccountPartner == null)
					_AccountPartner = new Quaretix.InShop.MicroCore.Users.Accounts.AccountPartnerModule(_MicroCore);
				return _AccountPartner;
			}
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="inMicroCoreModule"></param>
		public AccountsModule(MicroCoreModule inMicroCoreModule)
			: base(inMicroCoreModule)
		{
		}

		/// <summary>
		/// Method for garbage colecting in case of session.
		/// </summary>
		public void ReleaseSubModuls()
		{
			// Each null check guards only an assignment of null, so the outcome equals clearing
			// all fields outright, and a second call changes nothing. References a caller already
			// holds stay valid; only this module's cache is dropped.
			if (_Account != null)
				_Account = null;
			if (_AccountGroup != null)
				_AccountGroup = null;
			if (_AccountRequests != null)
				_AccountRequests = null;
			if (_Role != null)
				_Role = null;
			if (_AccountGroupRequests != null)
				_AccountGroupRequests = null;
			if (_AccountPartner != null)
				_AccountPartner = null;
		}

	}
}
