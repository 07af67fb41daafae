/*
 * Empty BasicCollection subclass whose only constructor is parameterless.
 */
namespace Quaretix.InShop.BusinessLayer
{
  public class WishedProductCollection : Quaretix.InShop.BusinessLayer.BasicCollection
  {        
    public WishedProductCollection() 
    {
      
    }
  }
}
