/*
 * Defines the select-condition business object together with its attribute bag and two collection
 * types. Each property getter calls CheckAttributes with a name before reading its field in
 * SelectConditionAttributes. Each setter passes the old and new value to SetAttrribute and stores
 * whatever it returns. The parent node is read through GetPropertyValue using
 * IDSelectConditionNode and kept in _SelectConditionNode. Setting the node writes its key into
 * that same attribute through SetProperty, so the reference and the foreign key are always
 * assigned together.
 */
using System;
using Quaretix.InShop.Misc;
using System.Data;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
  /// <summary>
  /// Collection of SelectCondition objects, named by inpName.
  /// </summary>
  public class SelectConditionCollection : BasicCollection
  {
    public SelectConditionCollection(BusinessCore inpBussinessCore, string inpName)
      : base(inpBussinessCore, inpName)
    {
    }

    /// <summary>
    /// Protected so that only subclasses can bind the collection to an owning node.
    /// </summary>
    protected SelectConditionCollection(BusinessCore inpBussinessCore, string inpName, SelectConditionNode Owner)
      : base(inpBussinessCore, inpName, Owner)
    {
    }
  }
  
  /// <summary>
  /// The conditions that belong to one SelectConditionNode.
  /// </summary>
  public class SelectConditionForParentCollection : SelectConditionCollection
  {
    /// <summary>
    /// Public, so callers can build the per-node collection; the owner is handed to the protected
    /// base constructor.
    /// </summary>
    public SelectConditionForParentCollection(BusinessCore inpBussinessCore, string inpName, SelectConditionNode Owner)
      : base(inpBussinessCore, inpName, Owner)
    {
    }
  }
    
  
  /// <summary>
  /// Column values for SelectCondition; SearchOperator starts at 0, not int.MinValue.
  /// </summary>
  public class SelectConditionAttributes : BaseAttributes
  {
    /// <summary>
    /// Gives base code a single way to read the key without knowing the field name; a condition
    /// that has not been keyed yet returns int.MinValue.
    /// </summary>
    public override int GetPrimaryKey()
    {
      return SelectConditionID;
    }

    /// <summary>
    /// Lets base code assign the key, so SelectConditionID can stay read-only on the business
    /// object.
    /// </summary>
    public override void SetPrimaryKey(int Value)
    {
      this.SelectConditionID = Value;
    }

    // Atributy pro ponechani
    public int SelectConditionID = int.MinValue;
    public string PossibleValues = string.Empty;
    /// <summary>
    /// A default of 0 is the value EnumSearchOperator gives to ISEQUAL.
    /// </summary>
    public int SearchOperator = 0;
    public string Constraint = string.Empty;
    public bool IsDynamicCondition = false;
    /// <summary>
    /// int.MinValue means no parent node is linked, the same marker FilterAttributes uses.
    /// </summary>
    public int IDSelectConditionNode = int.MinValue;
  }

  public class SelectCondition : BaseBusinessObject
  {
    private SelectConditionNode _SelectConditionNode;

    /// <summary>
    /// Created together with the object, so the Attributes property never returns null.
    /// </summary>
    private SelectConditionAttributes _Attributes = new SelectConditionAttributes();

    public SelectCondition(BusinessCore inBusinessCore, int PrimaryKey)
      : base(inBusinessCore, PrimaryKey)
    {
    }
    
    /// <summary>
    /// No BusinessCore is passed here, so the object is filled only through its setters.
    /// </summary>
    public SelectCondition(string strConstraint, string strPossibleValues, int intSearchOperator)
    {
      
      // Each value goes through its property setter and therefore through SetAttrribute, not
      // straight into the field.
      this.Constraint = strConstraint;
      this.PossibleValues = strPossibleValues;
      this.SearchOperator = intSearchOperator;
    }

    public SelectCondition(BusinessCore inBusinessCore, ObjectData Data, string Property)
      : base(inBusinessCore, Data, Property)
    {
    }
    
    public SelectCondition(BusinessCore inBusinessCore)
      : base(inBusinessCore)
    {
    }

    protected override BaseAttributes Attributes
    {
      get
      {
        return this._Attributes;
      }
    }

    /// <summary>
    /// Read-only primary key.
    /// </summary>
    public int SelectConditionID
    {
      get
      {
        // Every getter calls CheckAttributes with a name before it reads the field.
        CheckAttributes("SelectConditionID");
        return _Attributes.SelectConditionID;
      }
    }

    public string PossibleValues
    {
      get
      {
        CheckAttributes("PossibleValues");
        return _Attributes.PossibleValues;
      }
      set
      {
        // The field takes SetAttrribute's return value, whatever it is, not necessarily the value
        // that was passed in.
        _Attributes.PossibleValues = SetAttrribute(_Attributes.PossibleValues, value);
      }
    }

    public int SearchOperator
    {
      get
      {
        CheckAttributes("SearchOperator");
        return _Attributes.SearchOperator;
      }
      set
      {
        _Attributes.SearchOperator = SetAttrribute(_Attributes.SearchOperator, value);
      }
    }

    public string Constraint
    {
      get
      {
        CheckAttributes("Constraint");
        return _Attributes.Constraint;
      }
      set
      {
        _Attributes.Constraint = SetAttrribute(_Attributes.Constraint, value);
      }
    }
    
    public bool IsDynamicCondition
    {
      get
      {
        CheckAttributes("IsDynamicCondition");
        return _Attributes.IsDynamicCondition;
      }
      set
      {
        _Attributes.IsDynamicCondition = SetAttrribute(_Attributes.IsDynamicCondition, value);
      }
    }
    
    public int IDSelectConditionNode
    {
      get
      {
        // The name passed to CheckAttributes is spelled differently from the property name.
        CheckAttributes("IDSelectConditonNode");
        return _Attributes.IDSelectConditionNode; 
      }
      set
      {
        _Attributes.IDSelectConditionNode = SetAttrribute(_Attributes.IDSelectConditionNode, value);
      }
    }
    
    public SelectConditionNode SelectConditionNode
    {
      get
      {
        // The result is stored back in _SelectConditionNode and passed in again on the next read,
        // along with the current key.
        return _SelectConditionNode = (SelectConditionNode)GetPropertyValue("SelectConditionNode", _SelectConditionNode, IDSelectConditionNode);
      }
      // A null value stores Int32.MinValue as the key, which unlinks the condition from its node.
      set
      {
        // The node's own IDSelectConditionNode becomes this condition's foreign key.
        _SelectConditionNode = (SelectConditionNode)SetProperty(_SelectConditionNode, value, ref _Attributes.IDSelectConditionNode, value != null ? value.IDSelectConditionNode : Int32.MinValue);
      }
    }    
  }
}
