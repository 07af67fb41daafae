using System;
using System.Collections.Generic;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;

namespace Quaretix.InShop.BusinessLayer {
  /// <summary>
  /// Attributes of URLReferenceLangAttrs.
  /// </summary>
  public class URLReferenceLangAttrsAttributes : BaseAttributes {
    /// <summary>
    /// Returns primary key.
    /// </summary>
    /// <returns>Primary key.</returns>
    public override int GetPrimaryKey() { return IDRow; }
    /// <summary>
    /// This method sets primary key.
    /// </summary>
    /// <param name="Value">New value.</param>
    public override void SetPrimaryKey(int Value) { IDRow = Value; }
    /// <summary>
    /// Primary key.
    /// </summary>
    public int IDRow = Int32.MinValue;
    /// <summary>
    /// Description.
    /// </summary>
    public string Description = String.Empty;
    /// <summary>
    /// URL address.
    /// </summary>
    public string URLAddress = String.Empty;
    /// <summary>
    /// Primary key of URLReference;
    /// </summary>
    public int IDURLReference = Int32.MinValue;
    /// <summary>
    /// Primary key of language.
    /// </summary>
    public int IDLanguage = Int32.MinValue;
    /// <summary>
    /// List of files separated by semicolomn. Used for better later deletion of files.
    /// </summary>
    public string FileList = String.Empty;
  }

  /// <summary>
  /// Language dependant attributes of URL reference.
  /// </summary>
  public class URLReferenceLangAttrs : BaseBusinessObject {
    /// <summary>
    /// Exposes the typed attribute field to the base class.
    /// </summary>
    protected override BaseAttributes Attributes {
      get { return _Attributes; }
    }

    /// <summary>
    /// Primary key.
    /// </summary>
    public int IDRow {
      // Read without CheckAttributes, like the other primary keys in this layer.
      get { return _Attributes.IDRow; }
    }

    /// <summary>
    /// Description.
    /// </summary>
    public string Description {
      get { CheckAttributes("Description"); return _Attributes.Description; }
      set { _Attributes.Description = SetAttrribute<string>(_Attributes.Description, value); }
    }

    /// <summary>
    /// URL address.
    /// </summary>
    public string URLAddress {
      get { CheckAttributes("URLAddress"); return _Attributes.URLAddress; }
      set { _Attributes.URLAddress = SetAttrribute<string>(_Attributes.URLAddress, value); }
    }

    /// <summary>
    /// List of files in URL.
    /// </summary>
    public string FileList {
      // CheckAttributes receives "Filelist" with a lower-case l, unlike the property name.
      get { CheckAttributes("Filelist"); return _Attributes.FileList; }
      set { _Attributes.FileList = SetAttrribute<string>(_Attributes.FileList, value); }
    }

    /// <summary>
    /// Primary key of URL reference.
    /// </summary>
    public int IDURLReference {
      get { CheckAttributes("IDURLReference"); return _Attributes.IDURLReference; }
      // Only this assembly may move the texts to another URL reference.
      internal set { _Attributes.IDURLReference = SetAttrribute<int>(_Attributes.IDURLReference, value); }
    }

    /// <summary>
    /// Primary key of language.
    /// </summary>
    public int IDLanguage {
      get { CheckAttributes("IDLanguage"); return _Attributes.IDLanguage; }
      set { _Attributes.IDLanguage = SetAttrribute<int>(_Attributes.IDLanguage, value); }
    }
    /// <summary>
    /// URL reference.
    /// </summary>
    public URLReference URLReference {
      get {
        return _URLReference = (URLReference)GetPropertyValue("URLReference", _URLReference, IDURLReference);
      }
      internal set {
        // Setting the object keeps IDURLReference in step; null sets the key to Int32.MinValue.
        _URLReference = (URLReference)SetProperty(_URLReference, value,
            ref _Attributes.IDURLReference, value != null ? value.PrimaryKey : Int32.MinValue);
      }
    }

    /// <summary>
    /// Langauge dependent.
    /// </summary>
    public Language Language {
      get {
        return _Language = (Language)GetPropertyValue("Language", _Language, IDLanguage);
      }
      internal set {
        // Setting the language also updates IDLanguage; null gives Int32.MinValue.
        _Language = (Language)SetProperty(_Language, value, ref _Attributes.IDLanguage,
            value != null ? value.PrimaryKey : Int32.MinValue);
      }
    }

    private URLReferenceLangAttrsAttributes _Attributes = new URLReferenceLangAttrsAttributes();

    private URLReference _URLReference = null;
    private Language _Language = null;
    #region konstruktory
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="PrimaryKey">Primary key of object.</param>
    public URLReferenceLangAttrs(BusinessCore inBusinessCore, int PrimaryKey) :
      base(inBusinessCore, PrimaryKey) { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="Data">Current ObjectData.</param>
    /// <param name="Property">Cycle property.</param>
    public URLReferenceLangAttrs(BusinessCore inBusinessCore,
        ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    internal URLReferenceLangAttrs(BusinessCore inBusinessCore) :
      base(inBusinessCore) { }
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="propertyInfos">Array of properties of filter.</param>
    /// <param name="KeyObjects">Array of filter values.</param>
    public URLReferenceLangAttrs(BusinessCore inBusinessCore,
        System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) :
        base(inBusinessCore, propertyInfos, KeyObjects) { }
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="propertyInfos">Array of properties of filter.</param>
    /// <param name="KeyObjects">Array of filter values.</param>
    public URLReferenceLangAttrs(BusinessCore inBusinessCore,
        System.Reflection.PropertyInfo[] propertyInfos, object[] KeyObjects) :
        base(inBusinessCore, propertyInfos, KeyObjects) { }
    #endregion
  }
}
