/*
 * Account-group module that hands the shared MicroCoreModule to BaseModule. Its three private
 * request methods take no arguments, change no state and each return 0, so there is no call order
 * or shared data between them.
 */
using System.Data.SqlClient;

using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.MicroCore.Users.Accounts
{
	public class AccountGroupRequestsModule : BaseModule
	{
        public AccountGroupRequestsModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
        {
        }
        private int AddRightsToISObjectToAccountGroupReq()
        {
            int retVal = 0;

            return retVal;

        }
        private int UpdateAccountGpRightsToISObjectReq()
        {
            int retVal = 0;

            return retVal;

        }
        private int AssignPriceListToAccountGroupReq()
        {
            int retVal = 0;

            return retVal;
        }
    }
}
