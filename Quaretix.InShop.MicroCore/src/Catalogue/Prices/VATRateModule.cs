/*
 * Price module that hands the shared MicroCoreModule to BaseModule through its constructor. Its
 * five private methods take no arguments, touch no fields and each return 0, so none depends on
 * another or on any call order.
 */
using System.Data.SqlClient;

using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.MicroCore.Catalogue.Prices
{
	public class VATRateModule : BaseModule
	{
        public VATRateModule(MicroCoreModule inMicroCoreModule) : base(inMicroCoreModule)
        {
        }

        private int ReadVATRateISObjectID()
        {
            int retVal = 0;

            return retVal;
        }

        private int GetVATRateISObjectID()
        {
            int retVal = 0;

            return retVal;
        }


        private int CreateVATRate()
        {
            int retVal = 0;

            return retVal;
        }

        private int StoreVATRate()
        {
            int retVal = 0;

            return retVal;
        }

        private int SplitVATRateData()
        {
            int retVal = 0;

            return retVal;
        }

    }
}
