/*
 * Declares ProductAssemblyCollection, a collection type with only a parameterless constructor and
 * no members of its own.
 */
using Quaretix.InShop.BusinessLayer.BusinessConfig;

namespace Quaretix.InShop.BusinessLayer
{
  #region Class ProductAssemblyCollection

  /*                                   

    ProductAssemblyCollection          

  */
  public class ProductAssemblyCollection : BasicCollection {


    public ProductAssemblyCollection() : base() {
    } // ProductAssemblyCollection

  } // class ProductAssemblyCollection

  #endregion

}
