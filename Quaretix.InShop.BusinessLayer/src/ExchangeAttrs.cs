/*
 * Attribute that tags a business-object property with exchange settings: whether it takes part in
 * exchange, a parent property name, an owning property name, and dependent and exportable flags.
 * Each constructor sets ExchangeEnabled plus at most two of the other settings; the rest keep
 * their defaults of false or an empty string.
 */
using System;

namespace Quaretix.InShop.BusinessLayer {
  public class ExchangeAttrs : Attribute {
    private bool _ExchangeEnabled = false;
    public bool ExchangeEnabled {
      get { return _ExchangeEnabled; }
    }

    private string _ParentProp = string.Empty;
    public string ParentProp {
      get { return _ParentProp; }
    }

    private bool _IsDependant = false;
    public bool IsDependant { get { return _IsDependant; } }

    /// <summary>
    /// In the shown uses this names the property the value is reached through, e.g.
    /// AccountGroup.Discounts, tagged with owner RightsHolder, returns
    /// RightsHolder.DiscountsForRightHolder.
    /// </summary>
    private string _OwnerProperty = string.Empty;
    public string OwnerProperty {
      get { return _OwnerProperty; }
      set { _OwnerProperty = value; }
    }

    private bool _ExportableISObject = false;

    public bool ExportableISObject {
      get { return _ExportableISObject; }
      set { _ExportableISObject = value; }
    }

    public ExchangeAttrs(bool exchangeEnabled) {
      _ExchangeEnabled = exchangeEnabled;
    }

    public ExchangeAttrs(bool exchangeEnabled, string parentProp) {
      _ExchangeEnabled = exchangeEnabled;
      _ParentProp = parentProp;
    }

    public ExchangeAttrs(bool exchangeEnabled, string parentProp, string ownerProperty) {
      _ExchangeEnabled = exchangeEnabled;
      _ParentProp = parentProp;
      _OwnerProperty = ownerProperty;
    }

    public ExchangeAttrs(bool exchangeEnabled, bool isDependant) {
      _ExchangeEnabled = exchangeEnabled;
      _IsDependant = isDependant;
    }
    
  }
}
