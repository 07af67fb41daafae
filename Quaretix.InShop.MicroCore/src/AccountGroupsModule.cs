using System.Data.SqlClient;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.MicroCore.Users.Rights;
using Quaretix.InShop.MicroCore.Bases;

namespace Quaretix.InShop.MicroCore
{
    /// <summary>
    /// Module with business functions targetted to administration of account groups.
    /// </summary>
    public class AccountGroupsModule : BaseModule
    {
        /// <summary>
        /// The shared micro-core module is handed to the base class, which keeps it for all module
        /// calls.
        /// </summary>
        public AccountGroupsModule( MicroCoreModule inMicroCoreModule ) : base( inMicroCoreModule ) { }

        /// <summary>
        /// This module holds no sub-modules of its own to release.
        /// </summary>
        public void ReleaseSubModuls()
        {
        }
    }
}
