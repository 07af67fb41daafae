/*
 * Base collection for property values; it adds no behaviour and only exposes three BasicCollection
 * constructors: by core and name, by core, name and owner, or from a parent collection.
 */
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc;
using Quaretix.InShop.DatabaseLayer;

namespace Quaretix.InShop.BusinessLayer {
  public class PropertyValueCollection : BasicCollection {
    public PropertyValueCollection(BusinessCore inpBussinessCore, string Name) : base(inpBussinessCore, Name) { }
    public PropertyValueCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner) : base(inpBussinessCore, Name, Owner) { }
    public PropertyValueCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
  }
}
