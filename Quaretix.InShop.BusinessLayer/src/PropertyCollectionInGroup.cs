/*
 * A property collection for groups, built either from core, name and owner or from a parent
 * collection.
 */
namespace Quaretix.InShop.BusinessLayer {
  public class PropertyCollectionInGroup : PropertyCollection {
    public PropertyCollectionInGroup(BusinessCore inpBussinessCore, string Name, 
        BaseBusinessObject Owner) : base(inpBussinessCore, Name, Owner) { }

    public PropertyCollectionInGroup(BasicCollection ParentCollection) 
        : base(ParentCollection) { }
  }
}
