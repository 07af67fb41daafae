/*
 * Gives access to the account, subject, rights and logging submodules. Each is created on the
 * first read of its property with the shared _MicroCore and reused afterwards. Other modules reach
 * each other through this tree; for example, the rights check reads session owners via
 * Users.Logging.Session. ReleaseSubModuls sets all four fields to null, so the next reads build
 * new instances.
 */
using Quaretix.InShop.MicroCore.Users;
using Quaretix.InShop.MicroCore.Users.Accounts;

namespace Quaretix.InShop.MicroCore
{
	public class UsersModule : BaseModule
	{
        
        private AccountsModule _Accounts;
        public AccountsModule Accounts
        {
            get
            {
                if (_Accounts == null) _Accounts = new AccountsModule(_MicroCore);
                return _Accounts;
            }
        }
        
        private SubjectsModule _Subjects;
        public SubjectsModule Subjects
        {
            get
            {
                if (_Subjects == null) _Subjects = new SubjectsModule(_MicroCore);
                return _Subjects;
            }
        }


        private RightsModule _Rights;
        public RightsModule Rights
        {
            get
            {
                if (_Rights == null) _Rights = new RightsModule(_MicroCore);
                return _Rights;
            }
        }

        private LoggingModule _Logging;
        public LoggingModule Logging
        {
            get
            {
                if (_Logging == null) _Logging = new LoggingModule(_MicroCore);
                return _Logging;
            }
        }


		public UsersModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
		{
            
		}

        /// <summary>
        /// Uvolni podmoduly z pameti
        /// Musi se volat na nejvyssi urovni podstromu podmodulu
        /// </summary>
        public void ReleaseSubModuls()
        {
            // Only the references held here are cleared; modules already handed out stay usable by
            // whoever holds them.
            if (_Accounts != null) _Accounts = null;
            if (_Subjects != null) _Subjects = null;
            if (_Rights != null) _Rights = null;
            if (_Logging != null) _Logging = null;
        }
        
	}
}
