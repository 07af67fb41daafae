/*
 * Module for product property refinements, built like the other modules on the shared
 * MicroCoreModule held by BaseModule; its private methods return int status codes.
 */
using System.Data.SqlClient;

using Quaretix.InShop.DatabaseLayer;

using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.Misc.Logging;


namespace Quaretix.InShop.MicroCore.Catalogue.Products
{
    public class ProductPropertyRefinementModule:BaseModule
    {
        /// <summary>
        /// Hands the core to BaseModule; no other state is set up.
        /// </summary>
        public ProductPropertyRefinementModule( MicroCoreModule inMicroCoreModule ):base( inMicroCoreModule ){}

        private int AllowTextValueForProductPropRefmentReq(
            int                                                     inpProductPropertyRefinementID,
            ProductPropertyTextValueRefinementAttributes            inpProductPropertyTextValueRefinement,
            int                                                     inpPropertyTextValueID
            )
        {            
            int retVal = 0;

            return retVal;
        }


        private int SplitProdctPropertyRefinementData()
        {
            int retVal = 0;

            return retVal;
        }
    }
}
