/*
 * URLReferenceCollection subtype with no members of its own; its three constructors pass the
 * business core, name, owner or parent collection straight through to the base.
 */
namespace Quaretix.InShop.BusinessLayer
{
  public class ProductURLReferenceCollectionForExchange : URLReferenceCollection
  {    
    public ProductURLReferenceCollectionForExchange(BusinessCore inpBussinessCore, string inpName)
      : base(inpBussinessCore, inpName){}

    public ProductURLReferenceCollectionForExchange(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)      
      : base(inpBussinessCore, inpName, Owner) { }

    public ProductURLReferenceCollectionForExchange(BasicCollection ParentCollection)     
      : base(ParentCollection) { }

  }   
}
