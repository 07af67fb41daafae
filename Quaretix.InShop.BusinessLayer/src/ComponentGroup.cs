using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore.Catalogue.Products.Components;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
  #region ComponentGroup
  /// <summary>
  /// Class represents object of component group.
  /// </summary>
  public class ComponentGroup : ISObjectBase
  {
    /// <summary>
    /// Primary key of object.
    /// </summary>
    public int IDComponentGroup
    {
      get
      {
        CheckAttributes("IDComponentGroup");
        return _Attributes.IDComponentGroup;
      }
    }
    /// <summary>
    /// Description of this group.
    /// </summary>
    [ExchangeAttrs(true)]
    public string Description
    {
      get
      {
        CheckAttributes("Description");
        return _Attributes.Description;
      }
      set
      {
        _Attributes.Description = SetAttrribute<string>(_Attributes.Description, value);
      }
    }
    /// <summary>
    /// Name of this group.
    /// </summary>
    public string Name
    {
      get
      {
        // Name falls back to the default-language text when the active language has no texts, and
        // is null when neither exists.
        if (SelectedLangAttrs != null)
          return SelectedLangAttrs.Name;
        else if (DefaultLangAttrs != null)
          return DefaultLangAttrs.Name;
        else
          return null;
      }
      set
      {
        // Setting creates texts for the active language first, so a write never lands in the
        // default-language texts.
        if (SelectedLangAttrs == null)
          _SelectedLangAttrs = AddLanguageAttrs(_BusinessCore.ActiveLanguage);
        SelectedLangAttrs.Name = value;
      }
    }
    /// <summary>
    /// Language dependant description.
    /// </summary>
    public string LangDescription
    {
      get
      {
        // Same fallback as Name: active language first, then default language, then null.
        if (SelectedLangAttrs != null)
          return SelectedLangAttrs.Description;
        else if (DefaultLangAttrs != null)
          return DefaultLangAttrs.Description;
        else
          return null;
      }
      set
      {
        if (SelectedLangAttrs == null)
          _SelectedLangAttrs = AddLanguageAttrs(_BusinessCore.ActiveLanguage);
        SelectedLangAttrs.Description = value;
      }
    }
    /// <summary>
    /// Primary key of object with all languages attributes.
    /// </summary>
    [ExchangeAttrs(true)]
    public int IDComponentGroupName
    {
      get
      {
        CheckAttributes("IDComponentGroupName");
        return _Attributes.IDComponentGroupName;
      }
      set
      {
        _Attributes.IDComponentGroupName = SetAttrribute<int>(_Attributes.IDComponentGroupName, value);
      }
    }
    /// <summary>
    /// Primary key of object with all languages attributes.
    /// </summary>
    public int IDLanguageDependant
    {
      get
      {
        CheckAttributes("IDLanguageDependant");
        return _Attributes.IDLanguageDependant;
      }
    }
    /// <summary>
    /// Object with all languages attributes.
    /// </summary>
    public LanguageDependant LanguageDependant
    {
      get
      {
        // Loaded lazily by IDLanguageDependant and cached in the field; a new group gets its own
        // instance from the constructor instead.
        return _LanguageDependant = (LanguageDependant)GetPropertyValue("LanguageDependant", _LanguageDependant, IDLanguageDependant);
      }
    }
    private LanguageDependant _LanguageDependant = null;
    private LanguageAttrs _SelectedLangAttrs = null;
    private LanguageAttrs _DefaultLangAttrs = null;

    /// <summary>
    /// Collection of all products whose woner is this component group.
    /// </summary>
    [ExchangeAttrs(false, "ComponentGroup")]
    public ComponentInComponentGroupForGroupCollection ComponentInComponentGroups
    {
      get
      {
        if (_ComponentInComponentGroups == null)
          _ComponentInComponentGroups = 
            new ComponentInComponentGroupForGroupCollection(_BusinessCore, "ComponentInComponentGroups", this);
        return _ComponentInComponentGroups;
      }
    }

    /// <summary>
    /// Collection of all default components for products in this group (from given group).
    /// </summary>
    public DefaultComponentForCompGroupCollection DefaultComponentForCompGroups
    {
      get
      {
        // Never assigned in this class, so this returns whatever the base sets, possibly null.
        return _DefaultComponentForCompGroups;
      }
    }
    private ComponentGroupForProductCollection _ComponentGroupForProducts;
    private ComponentInComponentGroupForGroupCollection _ComponentInComponentGroups;
    private DefaultComponentForCompGroupCollection _DefaultComponentForCompGroups;


    #region konstruktory
    /// <summary>
    /// Construtor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="PrimaryKey">Primary key of component group.</param>
    public ComponentGroup(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

    /// <summary>
    /// Construtor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    public ComponentGroup(BusinessCore inBusinessCore) : base((int)ISObjectTypeEnum.COMPONENTGROUP, inBusinessCore)
    {
      // A new group owns a fresh LanguageDependant so that language texts can be added before the
      // first save.
      _LanguageDependant = new LanguageDependant(_BusinessCore);
    }

    /// <summary>
    /// Construtor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="Data">Current object data.</param>
    /// <param name="Property">Cuttent property (for cycle check).</param>
    public ComponentGroup(BusinessCore inBusinessCore, ObjectData Data, string Property) :
      base(inBusinessCore, Data, Property)
    { }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="inBusinessCore">Current business core.</param>
    /// <param name="inExternalID">Primary key. Can be primary key or text ID.</param>
    /// <param name="NestID">Foreign key.</param>
    /// <param name="InvokeErrorOnMissing">If is set to true and object can not be found in database there will be EObjectNotFound exception.</param>
    public ComponentGroup(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) :
      base((int)ISObjectTypeEnum.COMPONENTGROUP, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
    {
      // Only a group that was not found (and so will be inserted) gets a new LanguageDependant; an
      // existing one loads it through the key.
      if (SaveState == EnumSaveState.INSERTED)
        _LanguageDependant = new LanguageDependant(_BusinessCore);
    }
    #endregion
    protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes
    {
      get { return _Attributes; }
    }
    private Quaretix.InShop.MicroCore.Catalogue.Products.Components.ComponentGroupAttributes _Attributes =
        new Quaretix.InShop.MicroCore.Catalogue.Products.Components.ComponentGroupAttributes();

    protected override Quaretix.InShop.MicroCore.BaseModule Get_Module()
    {
      return _BusinessCore.MicroCore.Catalogue.Products.Components.ComponentGroup;
    }

    #region Language
    /// <summary>
    /// int.MinValue marks an empty cache, so the first GetLanguageAttrs call always loads.
    /// </summary>
    private int _LangID = int.MinValue;
    private LanguageAttrs _LanguageAttrs = null;
    #endregion
    /// <summary>
    /// LanguageDependant is saved before the group itself, and the component links after it, so the
    /// group row can refer to the texts and the links can refer to the group.
    /// </summary>
    protected override void SaveAttrs(bool CheckVersion)
    {
      if (_LanguageDependant != null)
      {
        _LanguageDependant.Save(CheckVersion);
        if (_SaveState == EnumSaveState.INSERTED)
          _Attributes.IDLanguageDependant = _LanguageDependant.IDLanguageDependant;
      }
      base.SaveAttrs(CheckVersion);
      if (_ComponentInComponentGroups != null)
        _ComponentInComponentGroups.SaveCollection(CheckVersion);
    }
    #region Overrides for new properties.
    protected override EnumSaveState GetPropertiesState()
    {
      EnumSaveState state = base.GetPropertiesState();
      // Any changed owned object marks the whole group CHANGED; an unchanged one leaves the base
      // state as it is.
      state = (EnumSaveState)(WriteSinglePropertyToSaveInfos(_LanguageDependant, "LanguageDependant") == EnumSaveState.UNCHANGED ? (int)state :
          (int)EnumSaveState.UPDATED);
      state = (EnumSaveState)(WriteCollectionToSaveInfos(_ComponentInComponentGroups, "ComponentInComponentGroups") == EnumSaveState.UNCHANGED ? (int)state :
          (int)EnumSaveState.UPDATED);
      return state;
    }
    #endregion

    #region Language specific
    /// <summary>
    /// Insterts an emty language text, per default. This method adds the texts which are specified
    /// in constructor. Not overriden, controlled through a flag.
    /// </summary>
    public override void PrefillValues()
    {
        // With no active language set nothing is prefilled, instead of throwing.
        if (_BusinessCore.ActiveLanguage != null)
          AddLanguageAttrs(_BusinessCore.ActiveLanguage);
    }
    #region language

    /// <summary>
    /// Collection of language attributes
    /// </summary>
    [ExchangeAttrs(true, "ComponentGroup", "LanguageDependant")]
    public LanguageAttrsCollection LanguageAttrs
    {
      get
      {
        return (LanguageAttrsCollection)LanguageDependant.LanguageAttrs;
      }
    }

    /// <summary>
    /// Language attributes for currently active language.
    /// </summary>
    public LanguageAttrs SelectedLangAttrs
    {
      get
      {
        // EAttributesMissing is swallowed, so the getter returns null rather than failing when
        // attributes cannot be read.
        try
        {
          if (_SelectedLangAttrs == null || (_BusinessCore.ActiveLanguage != null &&
              _SelectedLangAttrs.IDLanguage != _BusinessCore.ActiveLanguage.IDLanguage))
            SetLangAttrs(_BusinessCore.ActiveLanguage);
        }
        catch (EAttributesMissing)
        {
        }
        return _SelectedLangAttrs;
      }
    }

    /// <summary>
    /// Help function for seting SelectedLangAttrs
    /// </summary>
    /// <param name="language">Language for language attrs.</param>
    private void SetLangAttrs(Language language)
    {
      if (_BusinessCore.ActiveLanguage != null)
      {
        // The texts are reloaded only when nothing is cached or the cached texts belong to another
        // language.
        if (_SelectedLangAttrs == null || _SelectedLangAttrs.IDLanguage != language.IDLanguage)
        {
          string prop = GetThisPropertyName();
          // The object-data path is nested under this object's own property name, e.g. "Group"
          // gives "Group.SelectedLangAttrs".
          prop = prop == String.Empty ? "SelectedLangAttrs" : prop + ".SelectedLangAttrs";
          // Texts preloaded with the object data are used first; otherwise they are read for the
          // given language.
          if (IsExistsPropertyObjectData(prop))
          {
            try
            {
              _SelectedLangAttrs = new LanguageAttrs(_BusinessCore, _ObjectData, prop);
            }
            catch (EPrimaryKeyIsNull)
            {
              _SelectedLangAttrs = null;
            }
          }
          else
          {
            try
            {
              // Missing or not yet inserted texts leave the selection null instead of throwing.
              _SelectedLangAttrs = new LanguageAttrs(_BusinessCore, LanguageDependant, language, false);
            }
            catch ( EdbItmNotExists ) {
              _SelectedLangAttrs = null;
            }
            catch (EObjectNotInserted)
            {
              _SelectedLangAttrs = null;
            }
          }
        }
      }
      else
        throw new EActiveLanguageNotSet();
    }

    /// <summary>
    /// Language attributes for default language.
    /// </summary>
    public LanguageAttrs DefaultLangAttrs
    {
      get
      {
        if (_DefaultLangAttrs == null)
          SetDefLangAttrs(_BusinessCore.GetDefaultLanguage());
        return _DefaultLangAttrs;
      }
    }


    /// <summary>
    /// Help function for seting DefaultLangAttrs
    /// </summary>
    /// <param name="language">Language for language attrs.</param>
    private void SetDefLangAttrs(Language language)
    {
      // Throws EActiveLanguageNotSet when no default language exists, although the condition
      // checks the default language.
      if (_BusinessCore.GetDefaultLanguage() != null)
      {
        if (_DefaultLangAttrs == null || _DefaultLangAttrs.IDLanguage != language.IDLanguage)
        {
          string prop = GetThisPropertyName();

          // Uses the key "DefaultLanguageAttrs", which differs from the property name
          // DefaultLangAttrs.
          prop = prop == String.Empty ? "DefaultLanguageAttrs" : prop + ".DefaultLanguageAttrs";
          if (IsExistsPropertyObjectData(prop))
          {
            try
            {
              _DefaultLangAttrs = new LanguageAttrs(_BusinessCore, _ObjectData, prop);
            }
            catch (EPrimaryKeyIsNull)
            {
              _DefaultLangAttrs = null;
            }
          }
          else
          {
            try
            {
              _DefaultLangAttrs = new LanguageAttrs(_BusinessCore, LanguageDependant, language, false);
            }
            catch (EObjectNotInserted)
            {
              _DefaultLangAttrs = null;
            }
            catch (EdbItmNotExists)
            {
              _DefaultLangAttrs = null;
            }
          }
        }
      }
      else
        throw new EActiveLanguageNotSet();
    }

    /// <summary>
    /// Returns language attributes for selected language.
    /// </summary>
    /// <param name="IDLanguage">Primary key of language.</param>
    public LanguageAttrs GetLanguageAttrs(int IDLanguage)
    {
      // A one-entry cache: asking again for the same language ID returns the stored texts without
      // a lookup.
      if (_LangID == IDLanguage)
        return _LanguageAttrs;
      else
      {
        _LanguageAttrs = LanguageDependant.GetLanguageAttrs(IDLanguage);
        _LangID = IDLanguage;
        return _LanguageAttrs;
      }
    }
    #endregion
    #region copying language texts

    /// <summary>
    /// Copies all language dependant texts from a language to another language.
    /// </summary>
    /// <param name="lang">Language to wich texts will be copied</param>
    public override void CopyLangTexts(Language lang)
    {
      LanguageDependant.CopyLangTexts(lang);
    }
    #endregion
    /// <summary>
    /// Check whether texts in language alredy exist
    /// </summary>
    /// <param name="lang">Language to examine</param>
    /// <returns></returns>
    public override bool ExistLangTexts(Language lang)
    {
      return LanguageDependant.ExistLangTexts(lang);
    }
    /// <summary>
    /// Method adds language texts to this object.
    /// </summary>
    /// <param name="Language">Language of language texts.</param>
    /// <returns>Added language texts</returns>
    public LanguageAttrs AddLanguageAttrs(Language Language)
    {
      // Adding is idempotent: existing texts for the language are returned, so a language never
      // has two text entries.
      LanguageAttrs langTxts = null;
      for (int i = 0; langTxts == null && i < LanguageAttrs.Count; i++)
      {
        if (LanguageAttrs[i].IDLanguage == Language.IDLanguage)
          langTxts = LanguageAttrs[i];
      }
      if (langTxts == null)
      {
        langTxts = new LanguageAttrs(_BusinessCore, LanguageDependant, Language, true);
        LanguageAttrs.Add(langTxts);
        _LangID = int.MinValue;
      }

      // The texts for the active language, new or existing, also become the selected texts, so
      // Name and LangDescription read what is written into them and saved.
      if (_BusinessCore.ActiveLanguage != null)
        if (langTxts.IDLanguage == _BusinessCore.ActiveLanguage.IDLanguage)
          _SelectedLangAttrs = langTxts;
      return langTxts;
    }

    #endregion
    #region AddProduct
    /// <summary>
    /// Adds product to this componentn group.
    /// </summary>
    /// <param name="Product">Component to be added.</param>
    public ComponentInComponentGroup AddProduct(Product Product)
    {
      // Returns the existing link when the product is already in the group, so products are never
      // duplicated.
      for (int i = 0; i < ComponentInComponentGroups.Count; i++)
        if (ComponentInComponentGroups[i].IDProduct == Product.IDProduct)
          return ComponentInComponentGroups[i];

      ComponentInComponentGroup compInGrp = new ComponentInComponentGroup(_BusinessCore, Product, this, true);

      ComponentInComponentGroups.Add(compInGrp);

      return compInGrp;
    }
    #endregion


  }
  #endregion
}
