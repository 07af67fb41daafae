/*
 * Collects text values of properties; only the owner constructor adds a sort on the
 * PropertyTextValue constraint, while the other two leave ordering to the base.
 */
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer {
  /// <summary>
  /// Collection of text values of properties
  /// </summary>
  public class PropertyStringValueCollection : PropertyValueCollection {

    #region .ctor
    public PropertyStringValueCollection(BusinessCore inpBussinessCore, string Name) : base(inpBussinessCore, Name) { }
    public PropertyStringValueCollection(BusinessCore inpBussinessCore, string Name, BaseBusinessObject Owner)
      : base(inpBussinessCore, Name, Owner) {
      // A separate Ordering built from the same constraint goes to ViewFilter and to DynamicSql,
      // so both sort the values alike without sharing one instance.
      Ordering _TextOrder = new Ordering(_BusinessCore.Config.GetConstraint("PropertyTextValue"));
      ViewFilter.Ordering.Add(_TextOrder);
      _TextOrder = new Ordering(_BusinessCore.Config.GetConstraint("PropertyTextValue"));
      DynamicSql.Ordering.Add(_TextOrder);
    }
    
    public PropertyStringValueCollection(BasicCollection ParentCollection) : base(ParentCollection) { }
    #endregion

  }
}
