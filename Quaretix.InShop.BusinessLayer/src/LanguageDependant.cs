using System;
using Quaretix.InShop.BusinessLayer.DynSql;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.BusinessLayer
{
	/// <summary>
    /// Management class for multilanguage products.
	/// </summary>
	public class LanguageDependant : BaseBusinessObject, ILanguageDependant
	{
        /// <summary>
        /// Attribute holder for the container; its ID is the foreign key that the owning objects
        /// use.
        /// </summary>
        private LanguageDependantAttributes _Attributes = new LanguageDependantAttributes();

        //---- pododekty ----
        private LanguageAttrsCollection _LanguageAttrs;
        // Mohu pouivat pro zjsitìní aktuálního LanguageAttrs (funkcí z ILanguageDependant) a to tyše pøi zápisu ?!? (koneèný stav?)
        private LanguageAttrs _SelectedLangAttrs;

		//Konstruktory
		/// <summary>
		/// Creates new LanguageDependant object with the given primary key
		/// </summary>
		/// <param name="inBusinessCore"></param>
		/// <param name="PrimaryKey">Primárni klíè objektu</param>
        public LanguageDependant(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey)
        { }

        //<summary>
		//Konstrukuje objekt podle posunutého ukazatele v Datasetu
		//</summary>
		public LanguageDependant(BusinessCore inBusinessCore, ObjectData Data, string Property)
			: base(inBusinessCore, Data, Property)
		{ }

        /// <summary>
        /// Internal constructor for a new, not yet stored container; the owner saves it and then
        /// reads IDLanguageDependant.
        /// </summary>
        internal LanguageDependant(BusinessCore inBusinessCore) : base(inBusinessCore)
        { }

        /// <summary>
        /// Totéš co LanguageAttrs, jen se jiná proì¹loje naveno
        /// </summary>
        public LanguageAttrsCollection LangAttributes
        {
            get
            {
                // LangAttributes and LanguageAttrs share one cached collection, so items added
                // through one are visible through the other.
                if (_LanguageAttrs == null)
                    _LanguageAttrs = new LanguageAttrsCollectionForLangDependant(_BusinessCore, "LanguageAttrsForLangDependant", this);
                return _LanguageAttrs;
            }
        }

        /// <summary>
        /// Kolekce jazykových mutací - pouzitit property LangAttributes - LanguageAttrs obsahuje za základu definici object pro jine kolekce a pro potomky !! NEFUNGUJE FIND ATP
        /// </summary>
        public BasicCollection LanguageAttrs
        {
            get
            {
                if (_LanguageAttrs == null)
                    _LanguageAttrs = new LanguageAttrsCollectionForLangDependant(_BusinessCore, "LanguageAttrsForLangDependant", this);
                return _LanguageAttrs;
            }
        }

        /// <summary>
        ///  Adds new LanguageAttrs for the Language into Collection
        /// </summary>
        /// <param name="inLanguage">Language of the new LanguageAttrs</param>
        /// <returns>new LanguageAttrs object</returns>
        public BaseBusinessObject AddNewLanguageAttrs(Language inLanguage)
        {
            // Adds an entry without checking for an existing one; AddLanguageAttrs is the variant
            // that avoids duplicates.
            LanguageAttrs i = new LanguageAttrs(_BusinessCore, this, inLanguage, true);
            LanguageAttrs.Add(i);
            return i;
        }

        /// <summary>
        /// Add LanguageAttr for given Language
        /// Create new item in LanguageAttrsCollection
        /// </summary>
        /// <param name="inLanguage">Language object for new LanguageAttr</param>
        /// <returns></returns>
        public BaseBusinessObject AddLanguageAttrs(Language inLanguage)
        {
			LanguageAttrs objLang = null;
			// Looks for an existing entry first, so each language appears at most once.
			for (int i = 0; i < LangAttributes.Count; i++)
				if (LangAttributes[i].IDLanguage == inLanguage.IDLanguage)
				{
					objLang = LangAttributes[i];
					break;
				}
			if (objLang == null)
			{
				objLang = new LanguageAttrs(_BusinessCore, this, inLanguage, true);
				this.LanguageAttrs.Add(objLang);
			}
            return objLang;
        }

		/// <summary>
		///  Read LanguageAttr for language and LanguageDependant for selected language
		///  and sets SelectedLangAttrs property.
		/// </summary>
		public LanguageAttrs SelectedLangAttrs
		{
			get
			{
				// Loaded for the active language on first read. The cache is not reset when the
				// active language changes later, and a null result is looked up again on the next
				// read. Once the texts collection is loaded, its entry of the active language is
				// read instead, as AddLanguageAttrs writes there and the save stores that collection.
				LanguageAttrs inCollection = _LanguageAttrs != null && _BusinessCore.ActiveLanguage != null ? LangAttributes.FindValueByLanguage(_BusinessCore.ActiveLanguage.IDLanguage) : null;
				if (inCollection != null) return inCollection;
				if (_SelectedLangAttrs == null) SetLangAttrs(_BusinessCore.ActiveLanguage);
				return _SelectedLangAttrs;
			}
		}

        /// <summary>
        /// Set _SelectedLangAttrs to LanguageAttrs for required language
        /// </summary>
        /// <param name="language">Required language</param>
        private void SetLangAttrs(Language language)
        {
            if (_BusinessCore.ActiveLanguage != null)
            {
                // Nothing is reloaded when the cached entry already belongs to the requested
                // language.
                if (_SelectedLangAttrs == null || this._SelectedLangAttrs.IDLanguage != language.IDLanguage)
                {
                    // Prefers texts already loaded with the object data instead of a separate
                    // query.
                    if (this.IsExistsPropertyObjectData("SelectedLangAttrs"))
                    {
                        try
                        {
                            this._SelectedLangAttrs = new LanguageAttrs(_BusinessCore, this._ObjectData, "SelectedLangAttrs");
                        }
                        catch (EPrimaryKeyIsNull)
                        {
                            this._SelectedLangAttrs = null;
                        }
                    }
                    else
                    {
                        try
                        {
                            this._SelectedLangAttrs = new LanguageAttrs(_BusinessCore, this, language, false);
                        }
                        catch (EdbItmNotExists)
                        {
                            this._SelectedLangAttrs = null;
                        }
                    }
                }
            }
            else throw new EActiveLanguageNotSet();
        }

		/// <summary>
		/// Return LanguageAttrs for concrete language, if langauge attrs not found return null
		/// </summary>
		/// <param name="IDLanguage">ID of language for which we want LanguageAttrs</param>
        public LanguageAttrs GetLanguageAttrs(int IDLanguage)
        {
            try
            {
                // Always reads from the database by language and container ID and ignores entries
                // added but not yet saved.
                return new LanguageAttrs(_BusinessCore, IDLanguage, IDLanguageDependant);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }

        #region Indexery a Fajnitky :-))
		/// <summary>
		/// Return or set default Name for Czech langauge (external ID "CS").
		/// </summary>
        public String DefaultNameCS
        {
            get
            {
                Language l = _BusinessCore.GetLanguageByExtID("CS");
                if (l != null)
                {
                    LanguageAttrs la = LangAttributes.FindValueByLanguage(l.IDLanguage);
                    if (la != null) return la.Name;
                    else return null;
                }
                else return null;
            }
            set
            {
                Language l = _BusinessCore.GetLanguageByExtID("CS");
                if (l != null)
                {
                    LanguageAttrs la = LangAttributes.FindValueByLanguage(l.IDLanguage);
					// In CS the name is written only when the text is missing or its name is
					// empty; an existing non-empty name is never overwritten by this setter.
					if (la == null || string.IsNullOrEmpty(la.Name))
					{
						if (la == null) la = AddNewLanguageAttrs(l) as LanguageAttrs;
						la.Name = value;
					}
                }
            }
        }

        /// <summary>
        /// Return or set default Name for English langauge (external ID "EN").
        /// </summary>
        public String DefaultNameEN
        {
            get
            {
                Language l = _BusinessCore.GetLanguageByExtID("EN");
                if (l != null)
                {
                    LanguageAttrs la = LangAttributes.FindValueByLanguage(l.IDLanguage);
                    if (la != null) return la.Name;
                    else return null;
                }
                else return null;
            }
            set
            {
                Language l = _BusinessCore.GetLanguageByExtID("EN");
                if (l != null)
                {
                    LanguageAttrs la = LangAttributes.FindValueByLanguage(l.IDLanguage);
                    // In EN, DE and SK the setter writes only when no text exists for the
                    // language; an existing entry, even one with an empty name, stays unchanged.
                    if (la == null)
                    {
                        la = AddNewLanguageAttrs(l) as LanguageAttrs;
                        la.Name = value;
                    }
                }
            }
        }

        /// <summary>
        /// Return or set default Name for German langauge (external ID "DE").
        /// </summary>
        public String DefaultNameDE
        {
            get
            {
                Language l = _BusinessCore.GetLanguageByExtID("DE");
                if (l != null)
                {
                    LanguageAttrs la = LangAttributes.FindValueByLanguage(l.IDLanguage);
                    if (la != null) return la.Name;
                    else return null;
                }
                else return null;
            }
            set
            {
                Language l = _BusinessCore.GetLanguageByExtID("DE");
                if (l != null)
                {
                    LanguageAttrs la = LangAttributes.FindValueByLanguage(l.IDLanguage);
                    if (la == null)
                    {
                        la = AddNewLanguageAttrs(l) as LanguageAttrs;
                        la.Name = value;
                    }
                }
            }
        }

        /// <summary>
        /// Return or set default Name for Slovak langauge (external ID "SK").
        /// </summary>
        public String DefaultNameSK
        {
            get
            {
                Language l = _BusinessCore.GetLanguageByExtID("SK");
                if (l != null)
                {
                    LanguageAttrs la = LangAttributes.FindValueByLanguage(l.IDLanguage);
                    if (la != null) return la.Name;
                    else return null;
                }
                else return null;
            }
            set
            {
                Language l = _BusinessCore.GetLanguageByExtID("SK");
                if (l != null)
                {
                    LanguageAttrs la = LangAttributes.FindValueByLanguage(l.IDLanguage);
                    if (la == null)
                    {
                        la = AddNewLanguageAttrs(l) as LanguageAttrs;
                        la.Name = value;
                    }
                }
            }
        }

        /// <summary>
        /// Return LanguageAttrs for Language. If they are not found, LanguageAttrs of the default language are returned or null.
        /// </summary>
        /// <param name="Language">Languge for which LanguageAttrs are returned</param>
        public LanguageAttrs GetLangAttr(Language Language)
        {
            LanguageAttrs result = LangAttributes.FindValueByLanguage(Language.IDLanguage);
            // Falls back to the default language; the result is null only when neither language
            // has texts.
            if (result == null)
                result = LangAttributes.FindValueByLanguage(_BusinessCore.GetDefaultLanguageID());
            return result;
        }
        #endregion

		/// <summary>
		/// Copy language dependat text for concerete language.
		/// Text is copy from default language.
		/// If text for required language exist text is overwritten.
		/// </summary>
		/// <param name="lang">Langauge for which texts are overwritten</param>
		public override void CopyLangTexts(Language lang)
		{
			//najdu LA od tohoto objektu
			LanguageAttrs DefLA = this.LangAttributes.FindValueByLanguage(this._BusinessCore.GetDefaultLanguage().IDLanguage);
			// Without default language texts nothing is copied.
			if (DefLA != null)
			{
				// Reuses an existing entry, so an existing text is overwritten rather than
				// duplicated.
				LanguageAttrs lal = this.AddLanguageAttrs(lang) as LanguageAttrs;
				DefLA.CloneItem(lal);
                // The language is set again after cloning, because the copy otherwise takes the
                // language of the default texts.
                lal.Language = lang;
			}
		}

        public override bool ExistLangTexts(Language lang)
        {
            BaseBusinessObject Lang = LangAttributes.FindValueByLanguage(lang.IDLanguage);
            // Texts that were added but not yet saved (INSERTED) count as missing.
            return Lang != null && Lang.SaveState != EnumSaveState.INSERTED;
        }

		#region Property getery/setery
        protected override BaseAttributes Attributes { get { return this._Attributes; } }

		//Getery a setery
        public int IDLanguageDependant
        {
            get { return _Attributes.IDLanguageDependant; }
        }

		//Metody potomka
        protected override BaseModule Get_Module()
        {
            return this._BusinessCore.MicroCore.LangDependant;
        }
		#endregion

        #region Save()
        /// <summary>
        /// Ulozi atributy tohoto a podrizenych objektu
        /// </summary>
        /// <param name="CheckVersion">Zda se ma kontrolovat zda se objekt vratil v nezmene podobe a pokud ne vyvolat vjimku</param>
        protected override void SaveAttrs(bool CheckVersion)
        {
			// The container row is saved before its texts, so the texts can refer to its ID.
			base.SaveAttrs(CheckVersion);
            if (_LanguageAttrs != null)
            {
                _LanguageAttrs.SaveCollection(CheckVersion);
            }
        }

        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState state = base.GetPropertiesState();
			// Changed texts mark the container as UPDATED; a collection that was never loaded
			// leaves the state unchanged.
			state = WriteCollectionToSaveInfos(_LanguageAttrs, "LanguageAttrs") == EnumSaveState.UNCHANGED ? state : EnumSaveState.UPDATED;
			return state;
		}

        #endregion
	}
}
