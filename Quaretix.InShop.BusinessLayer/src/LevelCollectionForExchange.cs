/*
 * Adds no behaviour to LevelCollection. It exposes only the two constructors that do not take a
 * Level owner, so no LEVELORDERING sorting is added.
 */
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer {
  public class LevelCollectionForExchange : LevelCollection {
    #region Constructors
    public LevelCollectionForExchange(BasicCollection ParentCollection) : base(ParentCollection) { }

    public LevelCollectionForExchange(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName) { }
    #endregion Constructors
  }
}
