/*
 * Declares a BasicCollection subtype whose parameterless constructor adds no behaviour.
 */
using System.Data.Common;

namespace Quaretix.InShop.BusinessLayer
{
  public class DeliveryMethodPostLumpPriceToCountryCollection : BasicCollection
  {
    public DeliveryMethodPostLumpPriceToCountryCollection()
    {
    }
    
  }
}
