/*
 * Stores a tag property's value for one profile as a business object backed by
 * TagPropertiesValuesAttributes. The value is kept as a string. strValue reads and writes that
 * string unchanged, while Value converts it through the linked TagProperties on read and stores
 * ToString() on write. An instance can be loaded by its primary key or by the pair of
 * IDTagProperties and IDProfile.
 */
using System;
using System.Reflection;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.LayoutModule {
  /// <summary>
  /// Přiřazení naplnění hodnoty pro tag
  /// </summary>
  public class TagPropertiesValues : BaseBusinessObject {
    private TagPropertiesValuesAttributes _Attributes = new TagPropertiesValuesAttributes();
    private TagProperties _TagProperties;
    private Profile _Profile;

    public TagPropertiesValues(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

    public TagPropertiesValues(BusinessCore inBusinessCore) : base(inBusinessCore) { }

    // Added 11.12.2005
    public TagPropertiesValues(BusinessCore inBusinessCore, int IDTagProperties, int IDProfile) : base(inBusinessCore) {
      // Column names and values are matched by position, so both arrays must keep the same length
      // and order when a key column is added.
      String[] ColumnNames = { "IDTagProperties", "IDProfile" };
      object[] ColumnValues = { IDTagProperties, IDProfile };
      LoadByForeignKeys(ColumnNames, ColumnValues);
    }

    public TagPropertiesValues(BusinessCore inBusinessCore, ObjectData Data, String Property) : base(inBusinessCore, Data, Property) { }

    public TagPropertiesValues(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }

    /// <summary>
    /// This overload takes plain key values rather than BaseBusinessObject instances as the keys.
    /// </summary>
    public TagPropertiesValues(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, object[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }

    protected override BaseAttributes Attributes {
      get { return _Attributes; }
    }

    /// <summary>
    /// Property IDTagPropertiesValues (integer, required)
    /// </summary>
    public int IDTagPropertiesValues {
      get {
        CheckAttributes("IDTagPropertiesValues");
        return _Attributes.IDTagPropertiesValues;
      }
    }

    /// <summary>
    /// Property IDTagProperties (integer, required)
    /// </summary>
    public int IDTagProperties {
      get {
        CheckAttributes("IDTagProperties");
        return _Attributes.IDTagProperties;
      }
      set => _Attributes.IDTagProperties = SetAttrribute(_Attributes.IDTagProperties, value);
    }

    /// <summary>
    /// Property IDProfile (integer, required)
    /// </summary>
    public int IDProfile {
      get {
        CheckAttributes("IDProfile");
        return _Attributes.IDProfile;
      }
      set => _Attributes.IDProfile = SetAttrribute(_Attributes.IDProfile, value);
    }

    /// <summary>
    /// Property Value (string, length: 2000)
    /// </summary>
    public String strValue {
      get {
        // Checks under the name "Value", not "strValue", because both properties read the same
        // field.
        CheckAttributes("Value");
        return _Attributes.Value;
      }
      set => _Attributes.Value = SetAttrribute(_Attributes.Value, value);
    }

    public Object Value {
      get {
        CheckAttributes("Value");
        // Reading Value goes through the TagProperties getter, which passes the current
        // IDTagProperties to GetPropertyValue before GetOverTypedValue converts the stored string.
        return TagProperties.GetOverTypedValue(_Attributes.Value);
      }
      set {
        // The value must not be null, because ToString is called on it directly and null throws
        // NullReferenceException.
        String AttributValue = value.ToString();
        _Attributes.Value = SetAttrribute(_Attributes.Value, AttributValue);
      }
    }

    /// <summary>
    /// Property TagProperties (TagProperties) 
    /// </summary>
    public TagProperties TagProperties {
      get => _TagProperties = (TagProperties)base.GetPropertyValue("TagProperties", _TagProperties, IDTagProperties);
      // Assigning null stores Int32.MinValue as IDTagProperties. After that, reads of Value pass
      // Int32.MinValue to GetPropertyValue.
      set => _TagProperties = (TagProperties)SetProperty(_TagProperties, value, ref _Attributes.IDTagProperties, value?.IDTagProperties ?? Int32.MinValue);
    }

    /// <summary>
    /// Property Profile (Profile) 
    /// </summary>
    public Profile Profile {
      get => _Profile = (Profile)base.GetPropertyValue("Profile", _Profile, IDProfile);
      // Follows the same pattern for the profile link: the id is written into
      // _Attributes.IDProfile by reference, and Int32.MinValue is written when value is null.
      set => _Profile = (Profile)SetProperty(_Profile, value, ref _Attributes.IDProfile, value?.IDProfile ?? Int32.MinValue);
    }
  }
}
