/*
 * Business object for a property group whose name and description are language-dependent texts and
 * whose member properties are held as link rows. Name and Description read the selected language's
 * texts, fall back to the default language's texts, and write into the selected language, creating
 * it first when it is missing. The language-dependant record and the link collection are created
 * by the constructors or on first read. SaveAttrs writes them in a fixed order around the group's
 * own attributes, and GetPropertiesState folds the state of both into the group's state.
 */
using Quaretix.InShop.MicroCore.Catalogue.Properties;
namespace Quaretix.InShop.BusinessLayer
{
    public class PropertyGroup : ISObjectBase
    {
       private PropertyGroupAttributes _Attributes = new PropertyGroupAttributes();
       
       private LanguageDependant _LanguageDependant = null;
       
       private PropertyInPropertyGroupCollection _PropertiesInPropertyGroup = null;
       
       private PropertyCollection _Properties;
       
       private LanguageAttrs _DefaultLangAttrs = null;
       
       
       /// <summary>
       /// Loads an existing group by key; the language-dependant field stays null here until the
       /// LanguageDependant property fills it.
       /// </summary>
       public PropertyGroup(BusinessCore inBusinessCore, int PrimaryKey) : 
               base(inBusinessCore, PrimaryKey)
       {
           
       }
       
       /// <summary>
       /// Builds a new group with a fresh language-dependant record, so texts can be added before
       /// the first save.
       /// </summary>
       public PropertyGroup(BusinessCore inBusinessCore) : 
               base(29, inBusinessCore)
       {
           this._LanguageDependant = new LanguageDependant(this._BusinessCore);
       }
       
       public PropertyGroup(BusinessCore inBusinessCore, Quaretix.InShop.MicroCore.ObjectData Data, string Property) : 
               base(inBusinessCore, Data, Property)
       {
           
       }
       
       /// <summary>
       /// Looks the group up by external ID; a new language-dependant record is made only when the
       /// base constructor left the object in the INSERTED state.
       /// </summary>
       public PropertyGroup(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : 
               base(29, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
       {
           if ((this._SaveState == EnumSaveState.INSERTED))
           {
               this._LanguageDependant = new LanguageDependant(this._BusinessCore);
           }
       }
       
       public int IDPropertyGroup
       {
           get
           {
               return this._Attributes.IDPropertyGroup;
           }
       }
       
       public int IDLanguageDependant
       {
           get
           {
               this.CheckAttributes("IDLanguageDependant");
               return this._Attributes.IDLanguageDependant;
           }
       }
       
       public LanguageDependant LanguageDependant
       {
           get
           {
               // The value from GetPropertyValue, which receives the cached field and the stored
               // ID, is written back to the field, so SaveAttrs and GetPropertiesState see it
               // afterwards.
               return this._LanguageDependant = ((LanguageDependant)(this.GetPropertyValue("LanguageDependant", this._LanguageDependant, this.IDLanguageDependant)));
           }
       }
       
       public PropertyCollection Properties
       {
           get
           {
               // Created on first read; SaveAttrs does not write this collection, only the link
               // rows in PropertiesInPropertyGroup.
               if ((this._Properties == null))
                   this._Properties = new PropertyCollectionInGroup(this._BusinessCore, "Properties", this);
               return this._Properties;
           }
       }
       
       public PropertyInPropertyGroupCollection PropertiesInPropertyGroup
       {
           get
           {
               // Created on first read and kept; while it is still null, SaveAttrs and
               // GetPropertiesState skip it.
               if ((this._PropertiesInPropertyGroup == null))
                   this._PropertiesInPropertyGroup = new PropertyInPropertyGroupCollectionForPropertyGroup(this._BusinessCore, "PropertyInPropertyGroups", this);
               return this._PropertiesInPropertyGroup;
           }
       }
       
        [ExchangeAttrs(true, "LanguageDependant", "LanguageDependant")]
        public LanguageAttrsCollection LanguageAttrs
       {
           get
           {
               return ((LanguageAttrsCollection)(this.LanguageDependant.LanguageAttrs));
           }
       }
       
       public LanguageAttrs SelectedLangAttrs
       {
           get
           {
               return this.LanguageDependant.SelectedLangAttrs;
           }
       }
       
       /// <summary>
       /// Returns the existing link when a row with the same IDProperty is already present, so
       /// adding a property twice yields one link; otherwise it creates a new link to this group
       /// and appends it.
       /// </summary>
       public PropertyInPropertyGroup AddPropertyToPropertyGroup(Property property)
       {
           for (int i = 0; i < this.PropertiesInPropertyGroup.Count; i++)
           {
               if (this.PropertiesInPropertyGroup[i].IDProperty == property.IDProperty)
                   return this.PropertiesInPropertyGroup[i];
           }
           PropertyInPropertyGroup result = new PropertyInPropertyGroup(this._BusinessCore, property, this, true);
           this.PropertiesInPropertyGroup.Add(result);
           return result;
       }

       protected override Quaretix.InShop.MicroCore.BaseAttributes Attributes
       {
           get
           {
               return this._Attributes;
           }
       }
       protected override void SaveAttrs(bool CheckVersion)
       {
           // The language-dependant record is saved first so that, for a newly inserted group, its
           // new ID can be copied into the attributes before base.SaveAttrs writes them.
           if ((this._LanguageDependant != null))
           {
               this._LanguageDependant.Save(CheckVersion);
               if ((this._SaveState == EnumSaveState.INSERTED))
                   this._Attributes.IDLanguageDependant = this._LanguageDependant.IDLanguageDependant;
           }
           base.SaveAttrs(CheckVersion);
           // Link rows are saved only after the group's own attributes have been written.
           if ((this._PropertiesInPropertyGroup != null))
               this._PropertiesInPropertyGroup.SaveCollection(CheckVersion);
       }

       protected override EnumSaveState GetPropertiesState()
       {
           EnumSaveState result = base.GetPropertiesState();
           // Any child that is not UNCHANGED turns the result into UPDATED; for example, a base
           // state of UNCHANGED with changed link rows gives UPDATED, while unchanged children
           // keep the base value.
           result = ((this.WriteSinglePropertyToSaveInfos(this._LanguageDependant, "LanguageDependant") == EnumSaveState.UNCHANGED) ? result : EnumSaveState.UPDATED);
           result = ((this.WriteCollectionToSaveInfos(this._PropertiesInPropertyGroup, "PropertiesInPropertyGroup") == EnumSaveState.UNCHANGED) ? result : EnumSaveState.UPDATED);
           return result;
       }

       public string Name
       {
           get
           {
               // Selected language first, then the default language; null when neither has texts.
               if ((this.SelectedLangAttrs != null))
                   return this.SelectedLangAttrs.Name;
               else if ((this.DefaultLangAttrs != null))
                   return this.DefaultLangAttrs.Name;
               else
                   return null;
           }
           set
           {
               // Adds texts for the active language when none are selected, then writes the name
               // into the selected texts.
               if ((this.SelectedLangAttrs == null))
                   this.LanguageDependant.AddLanguageAttrs(_BusinessCore.ActiveLanguage);
               this.SelectedLangAttrs.Name = value;
           }
       }

       public string Description
       {
           get
           {
               // Same fallback order and creation rule as Name.
               if ((this.SelectedLangAttrs != null))
                   return this.SelectedLangAttrs.Description;
               else if ((this.DefaultLangAttrs != null))
                   return this.DefaultLangAttrs.Description;
               else
                   return null;
           }
           set
           {
               if ((this.SelectedLangAttrs == null))
                   this.LanguageDependant.AddLanguageAttrs(_BusinessCore.ActiveLanguage);
               this.SelectedLangAttrs.Description = value;
           }
       }

       public override void PrefillValues()
       {
           // Adds a text set for the active language only when one is set, so a new group starts
           // with editable texts.
           if (_BusinessCore.ActiveLanguage != null)
               this.LanguageDependant.AddLanguageAttrs(_BusinessCore.ActiveLanguage);
       }

       public LanguageAttrs DefaultLangAttrs
       {
           get
           {
               // A null result is not cached, so every read repeats the lookup until it succeeds.
               if (this._DefaultLangAttrs == null)
                   this.SetDefLangAttrs(this._BusinessCore.GetDefaultLanguage());
               return this._DefaultLangAttrs;
           }
       }


       private void SetDefLangAttrs(Language language)
       {
           // Throws EActiveLanguageNotSet when the core has no default language; otherwise it
           // rebuilds the cached texts only when none are cached or when they belong to another
           // language.
           if (_BusinessCore.GetDefaultLanguage() != null)
           {
               if (((_DefaultLangAttrs == null)) || this._DefaultLangAttrs.IDLanguage != language.IDLanguage)
               {
                   string tmpNameProperty = this.GetThisPropertyName();
                   // An empty own property name gives the path "DefaultLanguageAttrs", while a
                   // name such as "Group" gives "Group.DefaultLanguageAttrs".
                   tmpNameProperty = ((tmpNameProperty == string.Empty)) ? "DefaultLanguageAttrs" : (tmpNameProperty + ".DefaultLanguageAttrs");
                   // Texts already present in the loaded object data are built from that data;
                   // otherwise they are loaded through the language-dependant record.
                   if (this.IsExistsPropertyObjectData(tmpNameProperty))
                   {
                       try
                       {
                           this._DefaultLangAttrs = new LanguageAttrs(this._BusinessCore, this._ObjectData, tmpNameProperty);
                       }
                       catch (Quaretix.InShop.Misc.Exceptions.EPrimaryKeyIsNull)
                       {
                           // A null primary key in the data leaves the group without default
                           // texts.
                           this._DefaultLangAttrs = null;
                       }
                   }

                   else
                   {
                       try
                       {
                           this._DefaultLangAttrs = new Quaretix.InShop.BusinessLayer.LanguageAttrs(this._BusinessCore, this.LanguageDependant, language, false);
                       }
                       catch (Quaretix.InShop.Misc.Exceptions.EObjectNotInserted)
                       {
                           // A record that is not inserted or a row that does not exist also
                           // leaves the default texts null instead of failing.
                           this._DefaultLangAttrs = null;
                       }
                       catch (Quaretix.InShop.Misc.Exceptions.EdbItmNotExists)
                       {
                            this._DefaultLangAttrs = null;
                       }
                   }
               }
           }
           else
               throw new Quaretix.InShop.Misc.Exceptions.EActiveLanguageNotSet();
       }

       /// <summary>
       /// Both language-text operations delegate to the language-dependant record.
       /// </summary>
       public override void CopyLangTexts(Language lang)
       {
           this.LanguageDependant.CopyLangTexts(lang);
       }
       public override bool ExistLangTexts(Language lang)
       {
           return this.LanguageDependant.ExistLangTexts(lang);
       }

    }
}
