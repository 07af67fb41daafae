/*
 * Cache module tied to the shared MicroCore instance through its base constructor. Its read and
 * store methods both return the FAILED result code without reading or changing any argument.
 */
using Quaretix.InShop.MicroCore.Users.Accounts;

namespace Quaretix.InShop.MicroCore
{
    public class CacheModule : BaseModule
    {
        public CacheModule(MicroCoreModule inMicroCoreModule)
            : base(inMicroCoreModule)
        {
        }

        public int CacheRead(int inpAccountID, ref int outAccountParentID)
        {
            int outResult = (int)RESULT_STATE.FAILED;

            return outResult;
        }

        public int CacheStore(AccountAttributes inpAccount)
        {
            int outResult = (int)RESULT_STATE.FAILED;

            return outResult;
        }
    }
}
