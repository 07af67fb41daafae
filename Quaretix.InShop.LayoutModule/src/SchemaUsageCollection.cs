/*
 * Declares a collection type that only passes a business core and a name on to BasicCollection.
 */
using Quaretix.InShop.Misc;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
  public class SchemaUsageCollection : BasicCollection
  {
    public SchemaUsageCollection(BusinessCore inpBussinessCore, string inpName)
      : base(inpBussinessCore, inpName)
    {
    }
  }
}
