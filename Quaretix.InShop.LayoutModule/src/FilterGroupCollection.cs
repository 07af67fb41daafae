/*
 * Collection type for filter groups that only adds a constructor passing the business core and
 * name to BasicCollection.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.LayoutModule
{
    public class FilterGroupCollection : BasicCollection
    {

        #region Constructors
        public FilterGroupCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }
        #endregion 

    }
}
