/*
 * Stores one skin-selection rule and its links to related objects. SkinUsageConditionAttributes
 * keeps the row's columns, keyed by RowID, and SkinUsageCondition wraps them in properties that
 * call CheckAttributes before each read and SetAttrribute on each write. Six relations pair a
 * cached object field with an integer ID column: each object getter resolves the object from its
 * ID and keeps it, and each object setter hands the related object's key to SetProperty together
 * with the ID column by reference. Four of the IDs can also be written directly, which changes the
 * column without touching the cached object.
 */
using System;
using Quaretix.InShop.Misc;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
  /// <summary>
  /// Column values for SkinUsageCondition; int.MinValue marks an ID that is not set.
  /// </summary>
  public class SkinUsageConditionAttributes : BaseAttributes
  {
    /// <summary>
    /// The key is RowID, so code that assigns a key through SetPrimaryKey fills RowID.
    /// </summary>
    public override int GetPrimaryKey()
    {
      return RowID;
    }

    public override void SetPrimaryKey(int Value)
    {
      this.RowID = Value;
    }

    // Atributy pro ponechani
    public int RowID = int.MinValue;
    public int IDLevel = int.MinValue;
    public int IDProduct = int.MinValue;
    public int IDLanguage = int.MinValue;
    public int IDManufacturer = int.MinValue;
    public int IDSkin = int.MinValue;
    public int IDProfile = int.MinValue;
    public bool IsDefault = false;
    public string Guid = String.Empty;
  }

  /// <summary>
  /// One rule for choosing a skin, matched by level, product, language, manufacturer and profile.
  /// </summary>
  public class SkinUsageCondition : BaseBusinessObject
  {
    /// <summary>
    /// Cached related objects, filled by the property getters from the matching ID and replaced by
    /// the setters; the IDs themselves are kept only in _Attributes.
    /// </summary>
    private Profile _Profile;
    private Skin _Skin;
    private Language _Language;
    private Level _Level;
    private Manufacturer _Manufacturer;
    private Product _Product;

    /// <summary>
    /// The Attributes override returns this same instance, so base-class code sees the values the
    /// properties change.
    /// </summary>
    private SkinUsageConditionAttributes _Attributes = new SkinUsageConditionAttributes();

    public SkinUsageCondition(BusinessCore inBusinessCore, int PrimaryKey)
      : base(inBusinessCore, PrimaryKey)
    {
    }
    
    public SkinUsageCondition(BusinessCore inBusinessCore, ObjectData Data, string Property)
      : base(inBusinessCore, Data, Property)
    {
    }
    
    /// <summary>
    /// The reflection-based overloads hand property descriptors and key values, as business objects
    /// or raw values, straight to the base class.
    /// </summary>
    public SkinUsageCondition(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }
    public SkinUsageCondition(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }
      
  
  /// <summary>
  /// Takes only the business core; unlike the other overloads it passes no key, data or property
  /// list to the base class.
  /// </summary>
  public SkinUsageCondition(BusinessCore inBusinessCore)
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
    /// RowID is the primary key, returned by GetPrimaryKey.
    /// </summary>
    public int RowID
    {
      get
      {
        CheckAttributes("RowID");
        return _Attributes.RowID;
      }
      set
      {
        // Unlike IDImageUsageCondition in ImageUsageCondition, this primary key also has a setter,
        // so it can be changed like any other column.
        _Attributes.RowID = SetAttrribute(_Attributes.RowID, value);
      }
    }

    public int IDLevel
    {
      get
      {
        CheckAttributes("IDLevel");
        return _Attributes.IDLevel;
      }
      set
      {
        // Setting IDLevel changes the column but not _Level; the Level getter then passes both the
        // old cached _Level and the new ID to GetPropertyValue.
        _Attributes.IDLevel = SetAttrribute(_Attributes.IDLevel, value);
      }
    }

    public int IDProduct
    {
      get
      {
        CheckAttributes("IDProduct");
        return _Attributes.IDProduct;
      }
      set
      {
        _Attributes.IDProduct = SetAttrribute(_Attributes.IDProduct, value);
      }
    }

    public int IDManufacturer
    {
      get
      {
        CheckAttributes("IDManufacturer");
        return _Attributes.IDManufacturer;
      }
      set
      {
        _Attributes.IDManufacturer = SetAttrribute(_Attributes.IDManufacturer, value);
      }
    }

    public int IDLanguage
    {
      get
      {
        CheckAttributes("IDLanguage");
        return _Attributes.IDLanguage;
      }
      set
      {
        _Attributes.IDLanguage = SetAttrribute(_Attributes.IDLanguage, value);
      }
    }

    /// <summary>
    /// IDSkin has no setter, so the skin link changes only through the Skin property.
    /// </summary>
    public int IDSkin
    {
      get
      {
        CheckAttributes("IDSkin");
        return _Attributes.IDSkin;
      }
    }

    /// <summary>
    /// IDProfile likewise changes only through the Profile property.
    /// </summary>
    public int IDProfile
    {
      get
      {
        CheckAttributes("IDProfile");
        return _Attributes.IDProfile;
      }
    }
    
    public bool IsDefault
    {
      get
      {
        CheckAttributes("IsDefault");
        return _Attributes.IsDefault;
      }
      set
      {
        // IsDefault starts false, so a new rule is not flagged as default until this setter runs.
        _Attributes.IsDefault = SetAttrribute(_Attributes.IsDefault, value);
      }
    }
    
    public string Guid
    {
      get
      {
        CheckAttributes("Guid");
        return _Attributes.Guid;
      }
      set
      {
        _Attributes.Guid = SetAttrribute(_Attributes.Guid, value);
      }
    }


    public Profile Profile
    {
      get
      {
        // The getter keeps the loaded object in the private field, so later reads reuse it.
        return _Profile = (Profile)GetPropertyValue("Profile", _Profile, IDProfile);
      }
      set
      {
        // A null value stores Int32.MinValue, the same value the attributes start with, so the
        // link reads as unset again.
        _Profile = (Profile)SetProperty(_Profile, value, ref _Attributes.IDProfile, value != null ? value.IDProfile : Int32.MinValue);
      }
    }

    public Skin Skin
    {
      get
      {
        // IDSkin is read through its own getter, so CheckAttributes("IDSkin") runs before the skin
        // is resolved.
        return _Skin = (Skin)GetPropertyValue("Skin", _Skin, IDSkin);
      }
      set
      {
        // The key comes from the assigned Skin's IDSkin, and _Attributes.IDSkin goes by reference,
        // so SetProperty works on the column that the read-only IDSkin property returns.
        _Skin = (Skin)SetProperty(_Skin, value, ref _Attributes.IDSkin, value != null ? value.IDSkin : Int32.MinValue);
      }
    }

    public Language Language
    {
      get
      {
        return _Language = (Language)GetPropertyValue("Language", _Language, IDLanguage);
      }
      set
      {
        _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : Int32.MinValue);
      }
    }
    
    public Level Level
    {
      get
      {
        return _Level = (Level)GetPropertyValue("Level", _Level, IDLevel);
      }
      set
      {
        // For example, assigning a Level whose IDLevel is 2 passes 2 to SetProperty for the
        // IDLevel column; assigning null passes Int32.MinValue.
        _Level = (Level)SetProperty(_Level, value, ref _Attributes.IDLevel, value != null ? value.IDLevel : Int32.MinValue);
      }
    }

    public Manufacturer Manufacturer
    {
      get
      {
        // Reads IDManufacturer through its getter and hands the cached _Manufacturer along, then
        // keeps whatever GetPropertyValue returns.
        return _Manufacturer = (Manufacturer)GetPropertyValue("Manufacturer", _Manufacturer, IDManufacturer);
      }
      set
      {
        _Manufacturer = (Manufacturer)SetProperty(_Manufacturer, value, ref _Attributes.IDManufacturer, value != null ? value.IDManufacturer : Int32.MinValue);
      }
    }
    
    public Product Product
    {
      get
      {
        return _Product = (Product)GetPropertyValue("Product", _Product, IDProduct);
      }
      set
      {
        // The key comes from value.IDProduct; when IDProduct is also set directly, the last write
        // decides the stored column.
        _Product = (Product)SetProperty(_Product, value, ref _Attributes.IDProduct, value != null ? value.IDProduct : Int32.MinValue);
      }
    }
  }
}
