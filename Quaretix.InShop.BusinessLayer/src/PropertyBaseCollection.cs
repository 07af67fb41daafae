/*
 * An empty BasicCollection subclass that uses the parameterless base constructor and adds no
 * members.
 */
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer {
  public class PropertyBaseCollection : BasicCollection {
    public PropertyBaseCollection() : base() { }
  }
}
