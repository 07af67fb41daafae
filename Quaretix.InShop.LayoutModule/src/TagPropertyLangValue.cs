/*
 * Represents one stored value of a tag property for a specific profile and language, keyed by the
 * IDs of the tag properties, profile and language. Reads check attributes first and writes go
 * through SetAttrribute. TagProperties, Profile and Language are resolved from their IDs, and
 * assigning them keeps those IDs in step. The value is held as a string and exposed both raw
 * (strValue) and converted by the related TagProperties (Value). One constructor looks the row up
 * by its three foreign keys and can prepare a new row when none exists.
 */
using System;
using Quaretix.InShop.Misc;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;


namespace Quaretix.InShop.LayoutModule
{
  public class TagPropertyLangValue : BaseBusinessObject
  {
    private TagProperties _TagProperties;
    private Profile _Profile;
    private Language _Language;

    private TagPropertyLangValueAttributes _Attributes = new TagPropertyLangValueAttributes();

    public TagPropertyLangValue(BusinessCore inBusinessCore, int PrimaryKey)
      : base(inBusinessCore, PrimaryKey)
    {
    }
    
    public TagPropertyLangValue(BusinessCore inBusinessCore)
      : base(inBusinessCore)
    {
    }

    /// <summary>
    /// Passes false, so a missing row makes this constructor throw instead of creating one.
    /// </summary>
    public TagPropertyLangValue(BusinessCore inBusinessCore, int IDTagProperties, int IDProfile, int IDLanguage) : this(inBusinessCore, IDTagProperties, IDProfile, IDLanguage, false) { }
    /// <summary>
    /// Tries to load the row that matches all three keys. If none exists and CreateNewIfNotExists
    /// is true, the keys are set on fresh attributes and the state becomes INSERTED. Otherwise the
    /// not-exists exception propagates to the caller.
    /// </summary>
    public TagPropertyLangValue(BusinessCore inBusinessCore, int IDTagProperties, int IDProfile, int IDLanguage, bool CreateNewIfNotExists)
      : base(inBusinessCore)
    {
      // Column names and KeyObjects are matched by position, so both arrays must list the keys in
      // the same order.
      string[] Properties = new string[] { "intIDTagProperties", "intIDProfile", "intIDLanguage" };
      object[] KeyObjects = new object[] { IDTagProperties, IDProfile, IDLanguage };
      
      try
      {
        LoadByForeignKeys(Properties, KeyObjects);
      }
      catch (Misc.Exceptions.EdbItmNotExists ex)
      {
        if (CreateNewIfNotExists)
        {
          _Attributes.IDLanguage = IDLanguage;
          _Attributes.IDProfile = IDProfile;
          _Attributes.IDTagProperties = IDTagProperties;
          _SaveState = EnumSaveState.INSERTED;
        }
        else throw ex;
      }
    }
      
  public TagPropertyLangValue(BusinessCore inBusinessCore, ObjectData Data, string Property)
      : base(inBusinessCore, Data, Property)
    {
    }

    public TagPropertyLangValue(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }
    public TagPropertyLangValue(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }

    protected override BaseAttributes Attributes
    {
      get
      {
        return this._Attributes;
      }
    }

    /// <summary>
    /// Read-only; no setter is exposed for the row ID.
    /// </summary>
    public int IDRow
    {
      get
      {
        CheckAttributes("IDRow");
        return _Attributes.IDRow;
      }
    }

    public int IDTagProperties
    {
      get
      {
        CheckAttributes("IDTagProperties");
        return _Attributes.IDTagProperties;
      }
      set
      {
        _Attributes.IDTagProperties = SetAttrribute(_Attributes.IDTagProperties, value);
      }
    }

    public int IDProfile
    {
      get
      {
        CheckAttributes("IDProfile");
        return _Attributes.IDProfile;
      }
      set
      {
        _Attributes.IDProfile = SetAttrribute(_Attributes.IDProfile, value);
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
    /// strValue and Value share the same stored string and the same "Value" attribute check; this
    /// one returns the text unconverted.
    /// </summary>
    public string strValue
    {
      get
      {
        CheckAttributes("Value");
        return _Attributes.Value;
      }

      set
      {
        _Attributes.Value = SetAttrribute(_Attributes.Value, value);
      }
    }

    public object Value
    {
      get
      {
        CheckAttributes("Value");
        // Conversion is delegated to the related TagProperties, which is resolved from
        // IDTagProperties.
        return TagProperties.GetOverTypedValue(_Attributes.Value);
      }

      set
      {
        // Any object is stored as its ToString() text. A null argument throws
        // NullReferenceException before the attribute is touched.
        string Val = value.ToString();
        _Attributes.Value = SetAttrribute(_Attributes.Value, Val);
      }
    }

    public TagProperties TagProperties
    {
      get
      {
        return (TagProperties)GetPropertyValue("TagProperties", _TagProperties, IDTagProperties);
      }
      set
      {
        // Keeps IDTagProperties in step with the assigned object; assigning null stores
        // Int32.MinValue.
        _TagProperties = (TagProperties)SetProperty(_TagProperties, value, ref _Attributes.IDTagProperties, value != null ? value.IDTagProperties : Int32.MinValue);
      }
    }
        
    public Profile Profile
    {
      get
      {
        return (Profile)GetPropertyValue("Profile", _Profile, IDProfile);
      }
      set
      {
        // Same pattern as TagProperties: IDProfile follows the assigned profile, or becomes
        // Int32.MinValue for null.
        _Profile = (Profile)SetProperty(_Profile, value, ref _Attributes.IDProfile, value != null ? value.IDProfile : Int32.MinValue);
      }
    }

    public Language Language
    {
      get
      {
        return (Language)GetPropertyValue("Language", _Language, IDLanguage);
      }
      set
      {
        // IDLanguage follows the assigned language, or becomes Int32.MinValue when null is
        // assigned.
        _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage, value != null ? value.IDLanguage : Int32.MinValue);
      }
    }
  }
}
