/*
 * Login module that only hands the shared MicroCoreModule to BaseModule and declares no other
 * members.
 */
using System.Data.SqlClient;

using Quaretix.InShop.DatabaseLayer;


namespace Quaretix.InShop.MicroCore.Users.Logging
{
    public class UserLoginModule : BaseModule
    {
        public UserLoginModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
        {
        }

    }
}
