/*
 * Links a schema and a template set as a business object backed by SchemaUsageAttributes. Both ids
 * can be set directly, or through the Schema and TemplateSet navigation properties. The navigation
 * properties write the id into the attributes through a ref and cache the object. Assigning null
 * to either one stores Int32.MinValue.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule {
  // Zarazeno: 23/11/2004
  /// <summary>
  /// Přiřazení schémat k profilu.
  /// </summary>
  public class SchemaUsage : BaseBusinessObject {
    private SchemaUsageAttributes _Attributes = new SchemaUsageAttributes();
    private Schema _Schema;
    private TemplateSet _TemplateSet;

    public SchemaUsage(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

    public SchemaUsage(BusinessCore inBusinessCore, ObjectData Data, String Property) : base(inBusinessCore, Data, Property) { }

    public SchemaUsage(BusinessCore inBusinessCore) : base(inBusinessCore) { }

    public SchemaUsage(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }

    protected override BaseAttributes Attributes {
      get { return _Attributes; }
    }

    /// <summary>
    /// Property IDSchemaUsage (integer, required)
    /// </summary>
    public int IDSchemaUsage {
      get {
        CheckAttributes("IDSchemaUsage");
        return _Attributes.IDSchemaUsage;
      }
    }

    /// <summary>
    /// Property IDSchema (integer, required)
    /// </summary>
    public int IDSchema {
      get {
        CheckAttributes("IDSchema");
        return _Attributes.IDSchema;
      }
      // Setting IDSchema directly leaves the cached _Schema untouched. The Schema getter then
      // passes both the cached object and the new id to GetPropertyValue, which decides what to
      // return.
      set => _Attributes.IDSchema = SetAttrribute(_Attributes.IDSchema, value);
    }

    /// <summary>
    /// Property IDTemplateSet (integer, required)
    /// </summary>
    public int IDTemplateSet {
      get {
        CheckAttributes("IDTemplateSet");
        return _Attributes.IDTemplateSet;
      }
      set => _Attributes.IDTemplateSet = SetAttrribute(_Attributes.IDTemplateSet, value);
    }

    /// <summary>
    /// Property Schema (Schema) 
    /// </summary>
    public Schema Schema {
      get => _Schema = (Schema)base.GetPropertyValue("Schema", _Schema, IDSchema);
      // For example, assigning null makes value?.IDSchema null, so the ?? yields Int32.MinValue
      // and the stored id reads back as unset.
      set => _Schema = (Schema)SetProperty(_Schema, value, ref _Attributes.IDSchema, value?.IDSchema ?? Int32.MinValue);
    }

    /// <summary>
    /// Property TemplateSet (TemplateSet) 
    /// </summary>
    public TemplateSet TemplateSet {
      // Follows the same caching pattern as Schema: the result is kept in _TemplateSet and passed
      // back on the next read.
      get => _TemplateSet = (TemplateSet)base.GetPropertyValue("TemplateSet", _TemplateSet, IDTemplateSet);
      set => _TemplateSet = (TemplateSet)SetProperty(_TemplateSet, value, ref _Attributes.IDTemplateSet, value?.IDTemplateSet ?? Int32.MinValue);
    }
  }
}
