/*
 * Represents one input-condition record for a profile as a business object backed by an
 * InputConditionAttributes instance. Each getter except Profile calls CheckAttributes with its
 * property name and then reads the field. Each setter stores whatever SetAttrribute returns for
 * the old and new value. IDInputCondition and IDProfile have no setters, so the profile id can
 * change only through the Profile setter, which writes the id into the attributes by reference.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using System.Reflection;

namespace Quaretix.InShop.LayoutModule {
  // Zarazeno: 27/12/2004
  /// <summary>
  /// Vstupní podmínky pro stránky.
  /// </summary>
  public class InputCondition : BaseBusinessObject {
    /// <summary>
    /// Holds every stored value. The field initializer creates it before any constructor body runs,
    /// whichever overload is used.
    /// </summary>
    private InputConditionAttributes _Attributes = new InputConditionAttributes();
    /// <summary>
    /// Cached Profile object. It is filled lazily by the Profile getter, replaced by the setter,
    /// and may be null until first read.
    /// </summary>
    private Profile _Profile;

    public InputCondition(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

    public InputCondition(BusinessCore inBusinessCore, ObjectData Data, String Property) : base(inBusinessCore, Data, Property) { }

    public InputCondition(BusinessCore inBusinessCore) : base(inBusinessCore) { }

    public InputCondition(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }

    /// <summary>
    /// Hands _Attributes to the base class. The primary key it exposes is IDInputCondition, as
    /// defined in InputConditionAttributes.
    /// </summary>
    protected override BaseAttributes Attributes {
      get { return _Attributes; }
    }

    /// <summary>
    /// Property IDInputCondition (integer, required)
    /// </summary>
    public int IDInputCondition {
      get {
        // Each getter passes its own property name as a string literal, so renaming a property
        // means updating this literal as well.
        CheckAttributes("IDInputCondition");
        return _Attributes.IDInputCondition;
      }
    }

    /// <summary>
    /// Property URL (string, length: 255, required)
    /// </summary>
    public String URL {
      get {
        CheckAttributes("URL");
        return _Attributes.URL;
      }
      set {
        _Attributes.URL = SetAttrribute(_Attributes.URL, value);
      }
    }

    /// <summary>
    /// Property StartConditions (string, length: 2^31 -1)
    /// </summary>
    public String StartConditions {
      get {
        CheckAttributes("StartConditions");
        return _Attributes.StartConditions;
      }
      set {
        _Attributes.StartConditions = SetAttrribute(_Attributes.StartConditions, value);
      }
    }

    /// <summary>
    /// Property FilterConditions (string, length: 2^31 -1)
    /// </summary>
    public String FilterConditions {
      get {
        CheckAttributes("FilterConditions");
        return _Attributes.FilterConditions;
      }
      set {
        _Attributes.FilterConditions = SetAttrribute(_Attributes.FilterConditions, value);
      }
    }

    /// <summary>
    /// Property Test (smallint)
    /// </summary>
    public Int16 Test {
      get {
        CheckAttributes("Test");
        return _Attributes.Test;
      }
      set {
        _Attributes.Test = SetAttrribute(_Attributes.Test, value);
      }
    }

    /// <summary>
    /// Property URLAtributes (string, length: 255)
    /// </summary>
    public string URLAtributes {
      get {
        CheckAttributes("URLAtributes");
        return _Attributes.URLAtributes;
      }
      set {
        _Attributes.URLAtributes = SetAttrribute(_Attributes.URLAtributes, value);
      }
    }

    /// <summary>
    /// Property IDProfile (integer, required)
    /// </summary>
    public int IDProfile {
      get {
        CheckAttributes("IDProfile");
        return _Attributes.IDProfile;
      }
    }

    /// <summary>
    /// Property Guid (string, length: 32, required)
    /// </summary>
    public string Guid {
      get {
        CheckAttributes("Guid");
        return _Attributes.Guid;
      }
      set {
        _Attributes.Guid = SetAttrribute(_Attributes.Guid, value);
      }
    }

    /// <summary>
    /// Property Profile (Profile) 
    /// </summary>
    public Profile Profile {
      get {
        // Because the result is assigned back to _Profile, the next read passes the cached object,
        // together with the current IDProfile, to GetPropertyValue.
        return _Profile = (Profile)base.GetPropertyValue("Profile", _Profile, IDProfile);
      }
      set {
        // A null profile stores Int32.MinValue, the same value InputConditionAttributes uses for
        // an unset id. Otherwise the new profile's IDProfile is written into _Attributes.IDProfile
        // through the ref argument.
        _Profile = (Profile)SetProperty(_Profile, value, ref _Attributes.IDProfile, value == null ? Int32.MinValue : value.IDProfile);
      }
    }
  }
}
