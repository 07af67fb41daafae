/*
 * Catalogue module that hands the shared MicroCoreModule to BaseModule. Its three private methods
 * take no arguments, read or change no state and each return 0, so no data passes between them.
 */
using System.Data.SqlClient;

using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.MicroCore.Catalogue
{
	public class ManufacturerModule : BaseModule
	{
        public ManufacturerModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
        {
        }


        private int CreateManufacturer()
        {
            int retVal = 0;

            return retVal;
        }

        private int StoreManufacturer()
        {
            int retVal = 0;

            return retVal;
        }

        private int SplitManufacturerData()
        {
            int retVal = 0;

            return retVal;
        }

    }
}
