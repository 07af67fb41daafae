/*
 * Exposes login, logout and session sub-modules. Each is built from the shared core module on the
 * first property read and reused on later reads until ReleaseSubModuls drops the three cached
 * references.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Users.Logging;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.MicroCore.Users.Accounts;



namespace Quaretix.InShop.MicroCore.Users
{
	public class LoggingModule : BaseModule
	{
		private Quaretix.InShop.MicroCore.Users.Logging.UserLoginModule _UserLogin = null;
		public Quaretix.InShop.MicroCore.Users.Logging.UserLoginModule UserLogin
		{
			get
			{
				// A null field means either that no read has happened yet or that a release
				// happened since; in both cases a new instance is built here.
				if (_UserLogin == null)
					_UserLogin = new Quaretix.InShop.MicroCore.Users.Logging.UserLoginModule(_MicroCore);
				return _UserLogin;
			}
		}

		private Quaretix.InShop.MicroCore.Users.Logging.UserLogoutModule _UserLogout = null;
		public Quaretix.InShop.MicroCore.Users.Logging.UserLogoutModule UserLogout
		{
			get
			{
				if (_UserLogout == null)
					_UserLogout = new Quaretix.InShop.MicroCore.Users.Logging.UserLogoutModule(_MicroCore);
				return _UserLogout;
			}
		}

		private Quaretix.InShop.MicroCore.Users.Logging.SessionModule _Session = null;
		public Quaretix.InShop.MicroCore.Users.Logging.SessionModule Session
		{
			get
			{
				if (_Session == null)
					_Session = new Quaretix.InShop.MicroCore.Users.Logging.SessionModule(_MicroCore);
				return _Session;
			}
		}

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="inMicroCoreModule"></param>
		public LoggingModule(MicroCoreModule inMicroCoreModule)
			: base(inMicroCoreModule)
		{
		}

		/// <summary>
		/// Method for garbage colecting in case of session.
		/// </summary>
		public void ReleaseSubModuls()
		{
			// Nulling a field discards only this module's reference. A sub-module that a caller
			// still holds remains usable, and the next property read creates another.
			if (_UserLogin != null)
				_UserLogin = null;
			if (_UserLogout != null)
				_UserLogout = null;
			if (_Session != null)
				_Session = null;
		}
	}
}
