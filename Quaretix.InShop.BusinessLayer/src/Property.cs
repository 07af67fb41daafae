/*
 * Represents a catalogue property as a business object whose scalar fields live in a
 * PropertyAttributes record, with language texts, group memberships and text values loaded lazily.
 * Related objects are cached in private fields and filled on first access, either from preloaded
 * ObjectData or from the server through LanguageDependant and GetPropertyValue. SaveAttrs writes
 * the language holder first, then the property's own attributes and collections, and finally the
 * default text value, whose ID needs a second attribute write. Refresh clears most of these caches
 * so the next access reloads them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Properties;
using Quaretix.InShop.Misc.Exceptions;
using MCore = Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
	/// Each exchanged scalar getter calls CheckAttributes with its own name before reading
	/// _Attributes. Each setter stores whatever SetAttrribute returns for the old and new value, so
	/// all reads and writes pass through the base class.
	/// </summary>
	public class Property : ISObjectBase
	{
		public int IDProperty
		{
			get { return _Attributes.IDProperty; }
		}

		[ExchangeAttrs(true)]
		public string Unit
		{
			get { CheckAttributes("Unit"); return _Attributes.Unit; }
			set { _Attributes.Unit = SetAttrribute(_Attributes.Unit, value); }
		}

		[ExchangeAttrs(true)]
		public bool ParamSearchDisabled
		{
			get { CheckAttributes("ParamSearchDisabled"); return _Attributes.ParamSearchDisabled; }
			set { _Attributes.ParamSearchDisabled = SetAttrribute(_Attributes.ParamSearchDisabled, value); }
		}

		[ExchangeAttrs(true)]
		public short ParamSearchControlType
		{
			get { CheckAttributes("ParamSearchControlType"); return _Attributes.ParamSearchControlType; }
			set { _Attributes.ParamSearchControlType = SetAttrribute(_Attributes.ParamSearchControlType, value); }
		}

		[ExchangeAttrs(true)]
		public bool MustChoose
		{
			get { CheckAttributes("MustChoose"); return _Attributes.MustChoose; }
			set { _Attributes.MustChoose = SetAttrribute(_Attributes.MustChoose, value); }
		}

		[ExchangeAttrs(true)]
		public bool AllowOwnTextValue
		{
			get { CheckAttributes("AllowOwnTextValue"); return _Attributes.AllowOwnTextValue; }
			set { _Attributes.AllowOwnTextValue = SetAttrribute(_Attributes.AllowOwnTextValue, value); }
		}

		[ExchangeAttrs(true)]
		public bool WriteToOrder
		{
			get { CheckAttributes("WriteToOrder"); return _Attributes.WriteToOrder; }
			set { _Attributes.WriteToOrder = SetAttrribute(_Attributes.WriteToOrder, value); }
		}

		/// <summary>
		/// Has no public setter; SaveAttrs copies it from the LanguageDependant object after that
		/// object is saved.
		/// </summary>
		public int IDLanguageDependant
		{
			get { CheckAttributes("IDLanguageDependant"); return _Attributes.IDLanguageDependant; }
		}

		[ExchangeAttrs(true)]
		public Int16 Type
		{
			get
			{
				CheckAttributes("Type");
				return _Attributes.Type;
			}
			set
			{
				_Attributes.Type = SetAttrribute(_Attributes.Type, value);
			}
		}

		[ExchangeAttrs(true)]
		public DateTime DateFrom
		{
			get { CheckAttributes("DateFrom"); return _Attributes.DateFrom; }
			set { _Attributes.DateFrom = SetAttrribute(_Attributes.DateFrom, value); }
		}

		[ExchangeAttrs(true)]
		public DateTime DateTo
		{
			get
			{
				CheckAttributes("DateTo");
				return _Attributes.DateTo;
			}
			set
			{
				_Attributes.DateTo = SetAttrribute(_Attributes.DateTo, value);
			}
		}

		[ExchangeAttrs(true)]
		public double DateStep
		{
			get { CheckAttributes("DateStep"); return _Attributes.DateStep; }
			set { _Attributes.DateStep = SetAttrribute(_Attributes.DateStep, value); }
		}

		[ExchangeAttrs(true)]
		public double NumberFrom
		{
			get
			{
				CheckAttributes("NumberFrom");
				return _Attributes.NumberFrom;
			}
			set
			{
				_Attributes.NumberFrom = SetAttrribute(_Attributes.NumberFrom, value);
			}
		}

		[ExchangeAttrs(true)]
		public double NumberTo
		{
			get { CheckAttributes("NumberTo"); return _Attributes.NumberTo; }
			set { _Attributes.NumberTo = SetAttrribute(_Attributes.NumberTo, value); }
		}

		[ExchangeAttrs(true)]
		public double NumberStep
		{
			get { CheckAttributes("NumberStep"); return _Attributes.NumberStep; }
			set { _Attributes.NumberStep = SetAttrribute(_Attributes.NumberStep, value); }
		}

		[ExchangeAttrs(true)]
		public DateTime DefaultDate
		{
			get { CheckAttributes("DefaultDate"); return _Attributes.DefaultDate; }
			set { _Attributes.DefaultDate = SetAttrribute(_Attributes.DefaultDate, value); }
		}

		[ExchangeAttrs(true)]
		public double DefaultNumber
		{
			get { CheckAttributes("DefaultNumber"); return _Attributes.DefaultNumber; }
			set { _Attributes.DefaultNumber = SetAttrribute(_Attributes.DefaultNumber, value); }
		}

		[ExchangeAttrs(true)]
		public bool DefaultBool
		{
			get { CheckAttributes("DefaultBool"); return _Attributes.DefaultBool; }
			set { _Attributes.DefaultBool = SetAttrribute(_Attributes.DefaultBool, value); }
		}

		public int IDDefaultPropertyTextValue
		{
			get { CheckAttributes("IDDefaultPropertyTextValue"); return _Attributes.IDDefaultPropertyTextValue; }
			// The setter is private because DefaultPropertyTextValue and SaveAttrs keep this ID in
			// step with the cached text value object.
			private set { _Attributes.IDDefaultPropertyTextValue = SetAttrribute(_Attributes.IDDefaultPropertyTextValue, value); }
		}

		private LanguageDependant _LanguageDependant;
		public LanguageDependant LanguageDependant
		{
			get
			{
				// The cached object and the current ID are passed to GetPropertyValue, and the
				// result is stored back in the field, so later reads reuse it.
				return _LanguageDependant = (LanguageDependant)GetPropertyValue("LanguageDependant", _LanguageDependant, IDLanguageDependant);
			}
		}

		[ExchangeAttrs(true, "Property", ExportableISObject = true)]
		public PropertyTextValue DefaultPropertyTextValue
		{
			get
			{
				// If the first load fails because the ID is null or the row no longer exists, the
				// cache and the ID are reset to int.MinValue. The second GetPropertyValue call
				// then runs with that cleared state; any other failure is rethrown.
				try
				{
					_DefaultPropertyTextValue = (PropertyTextValue)GetPropertyValue("DefaultPropertyTextValue", _DefaultPropertyTextValue, IDDefaultPropertyTextValue);
				}
				catch (Exception ex)
				{
					if (ex.InnerException is EPrimaryKeyIsNull || ex.InnerException is EdbItmNotExists)
					{
						_DefaultPropertyTextValue = null;
						IDDefaultPropertyTextValue = int.MinValue;
					}
					else throw ex;
				}
				return _DefaultPropertyTextValue = (PropertyTextValue)GetPropertyValue("DefaultPropertyTextValue", _DefaultPropertyTextValue, IDDefaultPropertyTextValue);
			}
			set
			{
				// A text value whose PrimaryKey is still int.MinValue is treated as new and is
				// added to PropertyTextValues, unless an entry that Compare reports equal is
				// already there.
				if (value != null && value.PrimaryKey == int.MinValue)
					AddPropertyTextValueToProperty(value);

				_DefaultPropertyTextValue = (PropertyTextValue)SetProperty(_DefaultPropertyTextValue, value, ref _Attributes.IDDefaultPropertyTextValue, value != null ? value.IDPropertyTextValue : int.MinValue);

				// After SetProperty, the ID is forced to match the stored object: its PrimaryKey,
				// or int.MinValue when the default is cleared.
				if (_DefaultPropertyTextValue == null) IDDefaultPropertyTextValue = int.MinValue;
				else IDDefaultPropertyTextValue = _DefaultPropertyTextValue.PrimaryKey;
			}
		}

		public string Name
		{
			get
			{
				// Reads fall back from the active language's texts to the default language's
				// texts, and return null if neither exists.
				if (SelectedLangAttrs != null)
					return SelectedLangAttrs.Name;
				else if (DefaultLangAttrs != null)
					return DefaultLangAttrs.Name;
				else return null;
			}
			set
			{
				// When the active language has no texts yet, AddLanguageAttrs returns the matching
				// entry or creates one, so the assignment below never hits null.
				if (SelectedLangAttrs == null)
					_SelectedLangAttrs = AddLanguageAttrs(_BusinessCore.ActiveLanguage);

				SelectedLangAttrs.Name = value;
			}
		}

		public string Description
		{
			get
			{
				if (SelectedLangAttrs != null)
					return SelectedLangAttrs.Description;
				else if (DefaultLangAttrs != null)
					return DefaultLangAttrs.Description;
				else return null;
			}
			set
			{
				if (SelectedLangAttrs == null)
					_SelectedLangAttrs = AddLanguageAttrs(_BusinessCore.ActiveLanguage);

				SelectedLangAttrs.Description = value;
			}
		}

		private PropertyInPropertyGroupCollection _PropertyInPropertyGroups;
		[ExchangeAttrs(true, "Property")]
		public PropertyInPropertyGroupCollection PropertyInPropertyGroups
		{
			get
			{
				// The collection is created on first access only; SaveAttrs and GetPropertiesState
				// skip it while the field is still null.
				if (_PropertyInPropertyGroups == null)
					_PropertyInPropertyGroups = new PropertyInPropertyGroupCollection(_BusinessCore, "PropertyInPropertyGroups", this);
				return _PropertyInPropertyGroups;
			}
		}

		private LanguageAttrs _SelectedLangAttrs;
		private PropertyTextValue _DefaultPropertyTextValue;
		private PropertyTextValueLangAttrs _SelectedDefaultTextValue;
		private PropertyTextValueLangAttrs _DefaultDefaultTextValue;
		private MCore.Catalogue.Properties.PropertyAttributes _Attributes = new MCore.Catalogue.Properties.PropertyAttributes();
		protected override BaseAttributes Attributes
		{
			get
			{
				return _Attributes;
			}
		}

		private PropertyTextValueCollection _PropertyTextValues = null;

		private LanguageAttrs _DefaultLangAttrs = null;

		/// <summary>
		/// These two fields form a one-entry cache for GetLanguageAttrs. int.MinValue means nothing
		/// has been cached yet.
		/// </summary>
		private int _LangID = int.MinValue;
		private LanguageAttrs _LanguageAttrs = null;

		public Property(BusinessCore inBusinessCore, int PrimaryKey)
			: base(inBusinessCore, PrimaryKey)
		{
		}
		/// <summary>
		/// Vytvoreni objektu pomoci externiho ID. Objekt je nacten ze serveru.
		/// </summary>
		/// <param name="inBusinessCore">Objekt businesscore</param>
		/// <param name="inExternalID">Externi ID objektu</param>
		public Property(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
			: base((int)ISObjectTypeEnum.PROPERTY, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
		{
			// Only when the base constructor leaves the object in the INSERTED state does it get a
			// fresh LanguageDependant. Otherwise one is loaded on demand.
			if (_SaveState == EnumSaveState.INSERTED)
				_LanguageDependant = new LanguageDependant(_BusinessCore);
		}
		/// <summary>
		/// Kontruktor objektu nacteneho z ObjectData. Objekt je bud nacten attributy, asociaceni prazdne, a pak jsou nacitany jednotlive asociace. nebo je z ObjectData objekt nacten cely.
		/// </summary>
		/// <param name="inBusinessCore">Objekt businesscore</param>
		/// <param name="Data">pole atributu objektu</param>
		/// <param name="Property">pole vsech objektu</param>
		public Property(BusinessCore inBusinessCore, ObjectData Data, string Property)
			: base(inBusinessCore, Data, Property)
		{
		}
		/// <summary>
		/// Konstruktor pro novy objekt (neulozeny)
		/// </summary>
		/// <param name="inBusinessCore">Objekt businesscore</param>
		public Property(BusinessCore inBusinessCore)
			: base((int)ISObjectTypeEnum.PROPERTY, inBusinessCore)
		{
			// A new property always gets its own LanguageDependant, so SaveAttrs has an object to
			// save and an ID to copy into the attributes.
			_LanguageDependant = new LanguageDependant(_BusinessCore);
		}

		/// <summary>
		/// Returns the MicroCore Property module that this business object uses for its server
		/// operations.
		/// </summary>
		protected override Quaretix.InShop.MicroCore.BaseModule Get_Module()
		{
			return _BusinessCore.MicroCore.Catalogue.Properties.Property;
		}

		protected override bool IsObjectForUpdate()
		{
			return base.IsObjectForUpdate();

		}

		/// <summary>
		/// The order matters. LanguageDependant is saved first so its ID can be written into
		/// _Attributes before base.SaveAttrs stores them. Collections are saved only if they were
		/// ever loaded.
		/// </summary>
		protected override void SaveAttrs(bool CheckVersion)
		{
			if (_LanguageDependant != null)
			{
				_LanguageDependant.Save();
				// jde o ulozeni stavu unchanged
				if (SaveState != EnumSaveState.UNCHANGED)
					_Attributes.IDLanguageDependant = _LanguageDependant.IDLanguageDependant;
			}


			if (_SelectedLangAttrs != null)
				_SelectedLangAttrs.Save(CheckVersion);
			
			base.SaveAttrs(CheckVersion);

			if (_PropertyInPropertyGroups != null)
				_PropertyInPropertyGroups.SaveCollection(CheckVersion);

			if (_PropertyTextValues != null)
				_PropertyTextValues.SaveCollection(CheckVersion);

			// The default text value is saved last, after the property and its text value
			// collection, and its new ID is copied into the attributes.
			if (_DefaultPropertyTextValue != null)
			{
				_DefaultPropertyTextValue.Save(CheckVersion);
				IDDefaultPropertyTextValue = DefaultPropertyTextValue.IDPropertyTextValue;

				base.SaveAttrs(CheckVersion);	// jeste mame IDDefaultPropertyTextValue a je potreba zapsat jeste jednou
			}
		}

		[ExchangeAttrs(true, "LanguageDependant", "LanguageDependant")]
		public LanguageAttrsCollection LanguageAttrs
		{
			get
			{
				// Goes through the LanguageDependant getter, so the language holder is loaded if
				// it has not been yet.
				return (LanguageAttrsCollection)this.LanguageDependant.LanguageAttrs;
			}
		}
		/// <summary>
		/// Znovunacteni objektu z interni ObjectData. (potrebuje predchozi nacteni objektu z ObjectData)
		/// </summary>
		public override void Refresh()
		{
			// Cached associations are dropped so the next getter reloads them from ObjectData or
			// the server. _DefaultDefaultTextValue and the GetLanguageAttrs cache are not cleared
			// here.
			base.Refresh();

			_SelectedDefaultTextValue = null;
			_SelectedLangAttrs = null;
			_DefaultLangAttrs = null;
			_DefaultPropertyTextValue = null;
			_LanguageDependant = null;
			_PropertyInPropertyGroups = null;
			_PropertyTextValues = null;
		}

		public LanguageAttrs SelectedLangAttrs
		{
			get
			{
				// Reloads whenever the active language has changed since the last load, not only
				// when nothing is cached.
				if (_SelectedLangAttrs == null || _SelectedLangAttrs.IDLanguage != _BusinessCore.ActiveLanguage.IDLanguage)
					SetLangAttrs(_BusinessCore.ActiveLanguage);

				return _SelectedLangAttrs;
			}
		}

		/// <summary>
		/// First tries preloaded ObjectData under a key prefixed by GetThisPropertyName: an empty
		/// name gives "SelectedLangAttrs", and "A" gives "A.SelectedLangAttrs". If that entry is
		/// missing or belongs to another language, the texts are read through LanguageDependant. A
		/// null primary key, an uninserted holder or a missing row leaves the result null. With no
		/// active language, EActiveLanguageNotSet is thrown.
		/// </summary>
		private void SetLangAttrs(Language language)
		{
			if (_BusinessCore.ActiveLanguage != null)
			{
				if (_SelectedLangAttrs == null || _SelectedLangAttrs.IDLanguage != language.IDLanguage)
				{
					string LangAttrsName = GetThisPropertyName() == string.Empty ? "SelectedLangAttrs" : GetThisPropertyName() + ".SelectedLangAttrs";
					
					if (IsExistsPropertyObjectData(LangAttrsName))
					{
						try
						{
							_SelectedLangAttrs = new LanguageAttrs(_BusinessCore, _ObjectData, LangAttrsName);
						}
						catch (EPrimaryKeyIsNull)
						{
							_SelectedLangAttrs = null;
						}
					}
					if (_SelectedLangAttrs == null || _SelectedLangAttrs.IDLanguage != language.IDLanguage)
					{
						try
						{
							_SelectedLangAttrs = new LanguageAttrs(_BusinessCore, LanguageDependant, language, false);
						}
						catch (EObjectNotInserted)
						{
							_SelectedLangAttrs = null;
						}
						catch (EdbItmNotExists)
						{
							_SelectedLangAttrs = null;
						}
					}
				}
			}
			else throw new EActiveLanguageNotSet();
		}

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
		/// Unlike SetLangAttrs, the ObjectData path and the server path exclude each other. A
		/// preloaded entry is therefore kept even if its language differs. If GetDefaultLanguage
		/// returns null, EActiveLanguageNotSet is thrown.
		/// </summary>
		private void SetDefLangAttrs(Language language)
		{
			if (_BusinessCore.GetDefaultLanguage() != null)
			{
				if (_DefaultLangAttrs == null || _DefaultLangAttrs.IDLanguage != language.IDLanguage)
				{
					string LangAttrsName = GetThisPropertyName() == string.Empty ? "DefaultLanguageAttrs" : GetThisPropertyName() + ".DefaultLanguageAttrs";
					
					if (IsExistsPropertyObjectData(LangAttrsName))
					{
						try
						{
							_DefaultLangAttrs = new LanguageAttrs(_BusinessCore, _ObjectData, LangAttrsName);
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
			else throw new EActiveLanguageNotSet();
		}

		public PropertyTextValueLangAttrs SelectedDefaultTextValue
		{
			get
			{
				if (_SelectedDefaultTextValue == null)
					SetDefaultTextValueAttrs(_BusinessCore.ActiveLanguage);

				return _SelectedDefaultTextValue;
			}
		}

		/// <summary>
		/// Builds the active-language texts of the default text value, from ObjectData when
		/// preloaded, otherwise from DefaultPropertyTextValue. No exceptions are caught here, so
		/// constructor failures reach the caller.
		/// </summary>
		private void SetDefaultTextValueAttrs(Language language)
		{
			if (_BusinessCore.ActiveLanguage != null)
			{
				if (_SelectedDefaultTextValue == null || _SelectedDefaultTextValue.IDLanguage != language.IDLanguage)
				{
					string LangAttrsName = GetThisPropertyName() == string.Empty ? "SelectedDefaultTextValue" : GetThisPropertyName() + ".SelectedDefaultTextValue";
					if (IsExistsPropertyObjectData(LangAttrsName))
						_SelectedDefaultTextValue = new PropertyTextValueLangAttrs(_BusinessCore, _ObjectData, LangAttrsName);
					else
						_SelectedDefaultTextValue = new PropertyTextValueLangAttrs(_BusinessCore, DefaultPropertyTextValue, language);
				}
			}
			else throw new EActiveLanguageNotSet();
		}

		public PropertyTextValueLangAttrs DefaultDefaultTextValue
		{
			get
			{
				if (_DefaultDefaultTextValue == null)
					SetDefaultDefaultTextValueAttrs(_BusinessCore.GetDefaultLanguage());

				return _DefaultDefaultTextValue;
			}
		}

		/// <summary>
		/// Same lookup as SetDefaultTextValueAttrs, but for the default language. Null-key,
		/// uninserted and missing-row failures are turned into a null result.
		/// </summary>
		private void SetDefaultDefaultTextValueAttrs(Language language)
		{
			if (_BusinessCore.GetDefaultLanguage() != null)
			{
				if (_DefaultDefaultTextValue == null || _DefaultDefaultTextValue.IDLanguage != language.IDLanguage)
				{
					string LangAttrsName = GetThisPropertyName() == string.Empty ? "DefaultDefaultTextValue" : GetThisPropertyName() + ".DefaultDefaultTextValue";
					if (IsExistsPropertyObjectData(LangAttrsName))
					{
						try
						{
							_DefaultDefaultTextValue = new PropertyTextValueLangAttrs(_BusinessCore, _ObjectData, LangAttrsName);
						}
						catch (EPrimaryKeyIsNull)
						{
							_DefaultDefaultTextValue = null;
						}
					}
					else
					{
						try
						{
							_DefaultDefaultTextValue = new PropertyTextValueLangAttrs(_BusinessCore, DefaultPropertyTextValue, language);
						}
						catch (EObjectNotInserted)
						{
							_DefaultDefaultTextValue = null;
						}
						catch (EdbItmNotExists)
						{
							_DefaultDefaultTextValue = null;
						}
					}
				}
			}
			else throw new EActiveLanguageNotSet();
		}

		/// <summary>
		/// Only the last requested language is cached. For example, calls with 1, 1 and 2 load,
		/// reuse, then load again, and the cache is replaced by language 2.
		/// </summary>
		public LanguageAttrs GetLanguageAttrs(int IDLanguage)
		{
			if (_LangID != IDLanguage)
			{
				_LanguageAttrs = this.LanguageDependant.GetLanguageAttrs(IDLanguage);
				_LangID = IDLanguage;
				return _LanguageAttrs;
			}
			else
				return _LanguageAttrs;
		}
		
		[ExchangeAttrs(false, "", "Property")]
		public PropertyTextValueCollection PropertyTextValues
		{
			get
			{
				if (_PropertyTextValues == null)
					_PropertyTextValues = new PropertyTextValueForPropertyCollection(_BusinessCore, "ProeprtyTextValues", this);
				return _PropertyTextValues;
			}
		}

		/// <summary>
		/// Searches the existing texts by IDLanguage and returns a match if found. Otherwise it
		/// creates an entry and adds it, so repeated calls for one language yield one entry.
		/// </summary>
		public LanguageAttrs AddLanguageAttrs(Language Language)
		{
			for (int i = 0; i < this.LanguageAttrs.Count; i++)
			{
				if (this.LanguageAttrs[i].IDLanguage == Language.IDLanguage)
					return this.LanguageAttrs[i];
			}

			// pokud jsme opustili for he, ve sbirce neni uvedena dvojice pro language a pridame ji
			LanguageAttrs langattrs = new LanguageAttrs(_BusinessCore, LanguageDependant, Language, true);
			this.LanguageAttrs.Add(langattrs);
			return langattrs;
		}

		/// <summary>
		/// Adds at most one membership per group, matched by IDPropertyGroup; an existing
		/// membership is returned unchanged.
		/// </summary>
		public PropertyInPropertyGroup AddPropertyToPropertyGroup(PropertyGroup propertyGroup)
		{
			for (int i = 0; i < PropertyInPropertyGroups.Count; i++)
			{
				if (PropertyInPropertyGroups[i].IDPropertyGroup == propertyGroup.IDPropertyGroup)
					return PropertyInPropertyGroups[i];
			}

			// pokud jsme opustili for he, ve sbirce neni uvedena dvojice pro skupinu a pridame ji
			PropertyInPropertyGroup propertyInPropertyGroup = new PropertyInPropertyGroup(_BusinessCore, this, propertyGroup, true);
			PropertyInPropertyGroups.Add(propertyInPropertyGroup);
			return propertyInPropertyGroup;
		}

		/// <summary>
		/// Always creates and adds a new text value with no duplicate check, unlike
		/// AddPropertyTextValueToProperty.
		/// </summary>
		public PropertyTextValue AddNewPropertyTextValueToProperty()
		{
			PropertyTextValue p = new PropertyTextValue(_BusinessCore, this);
			PropertyTextValues.Add(p);
			return p;
		}

		/// <summary>
		/// Skips the add when any existing text value Compares equal to the given one.
		/// </summary>
		private void AddPropertyTextValueToProperty(PropertyTextValue textValue)
		{
			for (int i = 0; i < PropertyTextValues.Count; i++)
			{
				if (PropertyTextValues[i].Compare(textValue))
					return;
			}

			PropertyTextValues.Add(textValue);
		}


		/// <summary>
		/// Starts from the base state and turns it into UPDATED if the language holder or either
		/// collection reports anything other than UNCHANGED. For example, base UNCHANGED plus one
		/// new group membership gives UPDATED. The fields are passed directly, so parts that were
		/// never loaded are not loaded here.
		/// </summary>
		protected override EnumSaveState GetPropertiesState()
		{
			EnumSaveState state = base.GetPropertiesState();

			state = WriteSinglePropertyToSaveInfos(_LanguageDependant, "LanguageDependant") == EnumSaveState.UNCHANGED ? state : EnumSaveState.UPDATED;

			state = WriteCollectionToSaveInfos(_PropertyInPropertyGroups, "PropertyInPropertyGroups") == EnumSaveState.UNCHANGED ? state : EnumSaveState.UPDATED;

			state = WriteCollectionToSaveInfos(_PropertyTextValues, "PropertyTextValues") == EnumSaveState.UNCHANGED ? state : EnumSaveState.UPDATED;

			return state;
		}

		/// <summary>
		/// Returns true if anything was dropped. An invalid default text value clears the default
		/// through its setter, and the text value collection is checked only when it was already
		/// loaded.
		/// </summary>
		public override bool ReCheckItemValidity()
		{
			bool Changed = false;

			if ((IDDefaultPropertyTextValue != int.MinValue) &&
				(IsInValidISObjectBase(typeof(PropertyTextValue), IDDefaultPropertyTextValue)))
			{
				DefaultPropertyTextValue = null;
				Changed = true;
			}
			
			if (_PropertyTextValues != null) if (PropertyTextValues.ReCheckItemsValidity())
			{
				Changed = true;
			}

			return Changed;
		}

		/// <summary>
		/// Reading DefaultPropertyTextValue here may load it from the server before it is prepared.
		/// </summary>
		public override void PrepareForUpdate()
		{
			base.PrepareForUpdate();

			if (DefaultPropertyTextValue != null)
				DefaultPropertyTextValue.PrepareForUpdate();
		}

		/// <summary>
		/// Chooses the default field by the Type code: 3 and 6 give DefaultDate, 1 gives
		/// DefaultBool, 2 and 5 give DefaultNumber. Codes 4 and 7 give the default text value's
		/// Value, or an empty string when there is none, and any other code gives an empty string.
		/// </summary>
		public object DefaultValue
		{
			get
			{
				switch (Type)
				{
					case 3: return DefaultDate;
					case 6: return DefaultDate;
					case 1: return DefaultBool;
					case 2: return DefaultNumber;
					case 5: return DefaultNumber;
					case 4: return DefaultPropertyTextValue != null ? DefaultPropertyTextValue.Value : string.Empty;
					case 7: return DefaultPropertyTextValue != null ? DefaultPropertyTextValue.Value : string.Empty;
					default: return string.Empty;
				}
			}
		}

		/// <summary>
		/// Only for objects in the INSERTED state: adds texts for the active language if one is
		/// set, and sets Type to 7, which DefaultValue maps to the default text value.
		/// </summary>
		public override void PrefillValues()
		{
			if (_SaveState == EnumSaveState.INSERTED)
			{
				if (_BusinessCore.ActiveLanguage != null)
					AddLanguageAttrs(_BusinessCore.ActiveLanguage);

				_Attributes.Type = 7;
			}
		}

		/// <summary>
		/// Copying and checking language texts are both delegated to the LanguageDependant holder,
		/// loading it on demand.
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
