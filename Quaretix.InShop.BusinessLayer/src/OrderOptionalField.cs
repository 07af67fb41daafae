/*
 * Holds one name/value pair that belongs to an order, stored in an OrderOptionalFieldAttributes
 * instance. Reads go through CheckAttributes before returning a field. Writes go through
 * SetAttrribute, and its result is stored back.
 */
using System;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer {
  public class OrderOptionalField : BaseBusinessObject {
    #region Attributes
    private OrderOptionalFieldAttributes _Attributes = new OrderOptionalFieldAttributes();
    #endregion  Attributes
    #region Objects
    private Order _Order = null;
    #endregion Objects
    #region Attribute properties
    public int IDOrderOptionalField {
      // Unlike the other getters, this one reads the key directly without calling CheckAttributes.
      get { return _Attributes.IDOrderOptionalField; }
    }

    public string Name {
      get {
        CheckAttributes("Name");
        return _Attributes.Name;
      }
      set {
        _Attributes.Name = SetAttrribute(_Attributes.Name, value);
      }
    }

    public string Value {
      get {
        CheckAttributes("Value");
        return _Attributes.Value;
      }
      set {
        _Attributes.Value = SetAttrribute(_Attributes.Value, value);
      }
    }

    public int IDOrder {
      get {
        CheckAttributes("IDOrder");
        return _Attributes.IDOrder;
      }
    }
    #endregion AttributeProperties

    #region Object properties
    public Order Order {
      set {
        // Keeps the object and the foreign key in step: the order's IDOrder is passed as the new
        // key, or int.MinValue when the order is null.
        _Order = (Order)SetProperty(_Order, value, ref _Attributes.IDOrder, value != null ? value.IDOrder : int.MinValue);
      }
      get {
        // Resolves the order through GetPropertyValue using the current IDOrder. The result is
        // stored in _Order before it is returned.
        return _Order = (Order)GetPropertyValue("Order", _Order, IDOrder);
      }
    }
    #endregion ObjectProperties

    #region Constructors
    public OrderOptionalField(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) {
    }
    public OrderOptionalField(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) {
    }

    internal OrderOptionalField(BusinessCore inBusinessCore)
      : base(inBusinessCore) {
    }

    /// <summary>
    /// Assigns through the Order property rather than the field, so IDOrder in the attributes is
    /// filled at the same time.
    /// </summary>
    internal OrderOptionalField(BusinessCore inBusinessCore, Order order)
      : base(inBusinessCore) {
      this.Order = order;
    }
    #endregion Constructors

    #region BaseObject implementation
    protected override BaseAttributes Attributes {
      get { return _Attributes; }
    }
    public OrderOptionalField(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) {
    }

    public OrderOptionalField(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) {
    }

    protected override void SaveAttrs(bool CheckVersion) {
      // Only delegates; the CheckVersion flag is passed through unchanged.
      base.SaveAttrs(CheckVersion);
    }
    #endregion BaseObject implementation
  }
}
