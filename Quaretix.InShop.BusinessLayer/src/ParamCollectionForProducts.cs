/*
 * A property collection with no members of its own; its constructor forwards the business core and
 * name to PropertyCollection.
 */
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer {
  /// <summary>
  /// Collection of section's params
  /// </summary>
  public class ParamCollectionForProducts : PropertyCollection {

    #region .ctor
    public ParamCollectionForProducts(BusinessCore inpBussinessCore, string Name) : base(inpBussinessCore, Name) { }
    #endregion

  }
}
