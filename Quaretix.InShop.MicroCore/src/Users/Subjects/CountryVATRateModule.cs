/*
 * Subjects module that hands the shared MicroCoreModule to BaseModule. Its one private store
 * method takes no arguments, changes no state and returns 0.
 */
using System.Data.SqlClient;

using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.DatabaseLayer;


namespace Quaretix.InShop.MicroCore.Users.Subjects
{
	public class CountryVATRateModule : BaseModule
	{
        public CountryVATRateModule(MicroCoreModule inMicroCoreModule)
            : base(inMicroCoreModule)
        {
        }
        private int StoreCountryVATRate()
        {
            int retVal = 0;

            return retVal;

        }

    }
}
