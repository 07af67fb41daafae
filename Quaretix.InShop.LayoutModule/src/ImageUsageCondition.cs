/*
 * Stores one link between an image and a schema, language and image identifier.
 * ImageUsageAttributes holds the raw columns, with IDImageUsageCondition as the key, and
 * ImageUsageCondition exposes them through properties that call CheckAttributes before each read
 * and SetAttrribute on each write. Each of the four related objects pairs a cached object field
 * with an integer ID column: the object getter resolves from that ID and keeps the result, and the
 * object setter passes the ID column by reference together with the new object's key. The ID
 * property and the object property for a relation therefore share one column.
 */
using System;
using Quaretix.InShop.Misc;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
  /// <summary>
  /// Column values for ImageUsageCondition; these fields start at 0, not int.MinValue.
  /// </summary>
  public class ImageUsageAttributes : BaseAttributes
  {
    /// <summary>
    /// Primary key, read by GetPrimaryKey and written by SetPrimaryKey; a fresh instance holds 0
    /// here until a key is assigned.
    /// </summary>
    public int IDImageUsageCondition;
    public int IDSchema;
    public int IDLanguage;
    public int IDImageIdentifier;
    public int IDImage;

    public override int GetPrimaryKey()
    {
      return IDImageUsageCondition;
    }

    public override void SetPrimaryKey(int Value)
    {
      this.IDImageUsageCondition = Value;
    }
  }

  /// <summary>
  /// Links an image to a schema, language and image identifier.
  /// </summary>
  public class ImageUsageCondition : BaseBusinessObject
  {
    /// <summary>
    /// Cached related objects, filled on the first read of each property and replaced by its
    /// setter; the matching IDs live only in _Attributes.
    /// </summary>
    private Image _Image;
    private Schema _Schema;
    private Language _Language;
    private ImageIdentifier _ImageIdentifier;

    /// <summary>
    /// The Attributes override returns this same instance, so base-class code works on the values
    /// that the properties change.
    /// </summary>
    private ImageUsageAttributes _Attributes = new ImageUsageAttributes();

    public ImageUsageCondition(BusinessCore inBusinessCore, int PrimaryKey)
      : base(inBusinessCore, PrimaryKey)
    {
    }
    
    /// <summary>
    /// Loads by the three foreign keys with no fallback, so a missing row throws from
    /// LoadByForeignKeys.
    /// </summary>
    public ImageUsageCondition(BusinessCore inBusinessCore, int IDSchema, int IDLanguage, int IDImageIdentifier)
      : base(inBusinessCore)
    {
      // The column names go in the same order as the key values below.
      string[] photoProperties = new string[] { "intIDSchema", "intIDLanguage", "intIDImageIdentifier" };
      object[] photoKeyObjects = new object[] { IDSchema, IDLanguage, IDImageIdentifier };

      // IDImage is not one of the lookup keys; it comes from whatever row matches the three keys.
      LoadByForeignKeys(photoProperties, photoKeyObjects);        
    }

    public ImageUsageCondition(BusinessCore inBusinessCore, ObjectData Data, string Property)
      : base(inBusinessCore, Data, Property)
    {
    }
    
    public ImageUsageCondition(BusinessCore inBusinessCore)
      : base(inBusinessCore)
    {
    }

    /// <summary>
    /// The reflection-based overloads pass property descriptors and key values, as business objects
    /// or raw values, straight to the base class.
    /// </summary>
    public ImageUsageCondition(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }
    public ImageUsageCondition(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }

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
    public int IDImageUsageCondition
    {
      get
      {
        CheckAttributes("IDImageUsageCondition");
        return _Attributes.IDImageUsageCondition;
      }
    }
    
    public int IDSchema
    {
      get
      {
        CheckAttributes("IDSchema");
        return _Attributes.IDSchema;
      }
      set
      {
        _Attributes.IDSchema = SetAttrribute(_Attributes.IDSchema, value);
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
    
    public int IDImageIdentifier
    {
      get
      {
        CheckAttributes("IDImageIdentifier");
        return _Attributes.IDImageIdentifier;
      }
      set
      {
        _Attributes.IDImageIdentifier = SetAttrribute(_Attributes.IDImageIdentifier, value);
      }
    }
    
    public int IDImage
    {
      get
      {
        CheckAttributes("IDImage");
        return _Attributes.IDImage;
      }
      set
      {
        _Attributes.IDImage = SetAttrribute(_Attributes.IDImage, value);
      }
    }
    
    public Image Image
    {
      get
      {
        // GetPropertyValue receives the cached _Image and the current IDImage; the result is
        // stored back in _Image, so the next read passes the cached instance.
        return _Image = (Image)GetPropertyValue("Image", _Image, IDImage);
      }
      set
      {
        // Setting null stores Int32.MinValue, even though a new object starts with 0.
        _Image = (Image)SetProperty(_Image, value, ref _Attributes.IDImage, value != null ? value.IDImage : Int32.MinValue);
      }
    }

    public Schema Schema
    {
      get
      {
        return _Schema = (Schema)GetPropertyValue("Schema", _Schema, IDSchema);
      }
      set
      {
        // The new key is read from value.IDSchema, so assigning a Schema whose IDSchema is 3 hands
        // 3 to SetProperty for the IDSchema column.
        _Schema = (Schema)SetProperty(_Schema, value, ref _Attributes.IDSchema, value != null ? value.IDSchema : Int32.MinValue);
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
    
    public ImageIdentifier ImageIdentifier
    {
      get
      {
        return _ImageIdentifier = (ImageIdentifier)GetPropertyValue("ImageIdentifier", _ImageIdentifier, IDImageIdentifier);
      }
      set
      {
        // _Attributes.IDImageIdentifier goes by reference, so SetProperty works on the same column
        // that the IDImageIdentifier property reads and writes.
        _ImageIdentifier = (ImageIdentifier)SetProperty(_ImageIdentifier, value, ref _Attributes.IDImageIdentifier, value != null ? value.IDImageIdentifier : Int32.MinValue);
      }
    }
  }
}
