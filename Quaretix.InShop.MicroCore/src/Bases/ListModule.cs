/*
 * Extends BaseModule with list operations over ArrayList arguments, bound to a MicroCoreModule
 * through the base constructor; every method returns 0 and leaves its ref outputs exactly as the
 * caller passed them.
 */
using System.Collections;
using System.Data.SqlClient;


using Quaretix.InShop.Misc.Logging;

namespace Quaretix.InShop.MicroCore.Bases
{
	public class ListModule:BaseModule
    {
        public ListModule(MicroCoreModule inMicroCoreModule):base(inMicroCoreModule)
        {
        }

        /// <summary>
        /// The list argument is not read and outCount is not assigned, so the caller gets back its
        /// own value.
        /// </summary>
        public int ListCountItems(ArrayList inpLevelIDList, ref int outCount)
        {
            int c = 0;

            return c;
        }

        public int ListFind()
        {
            int c = 0;

            return c;
        }

        public int ListRead(ArrayList inpCompOfProductIDList, ref int outCompOfProductID)
        {
            int c = 0;

            return c;
        }

        public int ListAddList(ArrayList inpProductComponentIDList, ref ArrayList outProductComponentIDList)
        {
            int c = 0;

            return c;
        }
    }
}
