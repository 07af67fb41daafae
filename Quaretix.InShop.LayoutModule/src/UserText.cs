/*
 * Models a text known by an identifier string, with translations per profile and language held as
 * UserLanguageText objects in AllUserLanguageTexts. Each translation keeps a default text and a
 * user text, and its UseUserText flag picks which one is read. Loading by identifier goes through
 * a cache that maps the identifier to the primary key; -1 is stored for identifiers the database
 * lacks, so repeated lookups of them fail without a query. Reading a value tries the active
 * language's translation first and falls back to the default language's. Saving writes the text's
 * own attributes, refreshes the cached key and then saves the translations.
 */
using System;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Row values of a UserText. The base class sees IDUserText as the primary key, and fields left
    /// at Int32.MinValue or String.Empty have not been loaded or set.
    /// </summary>
    public class UserTextAttributes: ISObjectBaseAttributes
    {
        #region Conversion Methods
        public override Int32 GetPrimaryKey()
        {
            return IDUserText;
        }

        public override void SetPrimaryKey(Int32 Value)
        {
            IDUserText = Value;
        }
        #endregion 
        public Int32 IDUserText = Int32.MinValue;

        public String UserTextIdentifier = String.Empty;

        public Int32 Category = Int32.MinValue;

        public Int32 OrderPriority = Int32.MinValue;

    }

    public class UserText : ISObjectBase
    {
        #region Constructors
        public UserText(BusinessCore inBusinessCore, Int32 PrimaryKey) : base(inBusinessCore, PrimaryKey) { }

        //constructor for relation
        public UserText(BusinessCore inBusinessCore, String inExternalID, Int32 NestID, Boolean InvokeErrorOnMissing) : base(5020, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing) { }
        public UserText(BusinessCore inBusinessCore, ObjectData Data, String Property) : base(inBusinessCore, Data, Property) { }
        public UserText(BusinessCore inBusinessCore) : base(5020, inBusinessCore) { }

        /// <summary>
        /// Sets the business core directly instead of passing it to a base constructor, then loads
        /// by identifier. The constructor therefore throws whenever LoadByUserTextIdent does,
        /// including for an identifier cached as missing.
        /// </summary>
        public UserText(BusinessCore inBusinessCore, string UserTextIdent)
        {
            _BusinessCore = inBusinessCore;
            LoadByUserTextIdent(UserTextIdent);
        }
        #endregion

        #region Conversion methods
        /// <summary>
        /// Exposes the typed _Attributes so base-class loading and saving work on the same instance
        /// the properties use.
        /// </summary>
        protected override BaseAttributes Attributes
        {
            get { return (BaseAttributes)_Attributes; }
        }

        /// <summary>
        /// Saves the translations after the owner's own attributes, so that they can refer to a
        /// stored UserText; the identifier's cached key becomes the saved one (a new text replaces
        /// the -1 cached while it was missing).
        /// </summary>
        protected override void SaveAttrs(Boolean CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
            SavePrimaryKeyForUserTextIdentToCache(_Attributes.UserTextIdentifier);

            // The collection exists only after something read AllUserLanguageTexts, so
            // translations that were never touched are not saved here.
            if (_AllUserLanguageTexts != null)
                _AllUserLanguageTexts.SaveCollection(CheckVersion);
        }

        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState _res = base.GetPropertiesState();

            // The state is kept only when the collection reports UNCHANGED; any other result
            // turns it into UPDATED.
            _res = WriteCollectionToSaveInfos(_AllUserLanguageTexts, "AllUserLanguageTexts") == EnumSaveState.UNCHANGED ? _res : EnumSaveState.UPDATED;

            return _res; ;
        }

        #endregion

        #region Public Methods

        #region ForUPA

        /// <summary>
        /// Returns the translation for the given profile and language. When there is none, it
        /// creates one linked to this text with UseUserText false, so the default text is read, and
        /// adds it to AllUserLanguageTexts. The new entry is stored when this UserText is saved,
        /// through SaveAttrs.
        /// </summary>
        public UserLanguageText AddLanguageText(Language lang, Profile profile)
        {
            UserLanguageText _lang = AllUserLanguageTexts.GetByProfileAndLang(profile, lang);

            if (_lang == null)
            {
                _lang = new UserLanguageText(_BusinessCore);
                _lang.UserText = this;
                _lang.Profile = profile;
                _lang.Language = lang;
                _lang.UseUserText = false;

                AllUserLanguageTexts.Add(_lang);
            }
            return _lang;
        }

        /// <summary>
        /// Does the same for the active profile and active language, and only when UserLanguageText
        /// finds nothing. The new entry is kept in _UserLanguageText as well, but the
        /// UserLanguageText getter looks it up again in the collection.
        /// </summary>
        public void CreateUserLanguageText()
        {
            if (UserLanguageText == null)
            {
                _UserLanguageText = new UserLanguageText(_BusinessCore);
                _UserLanguageText.UserText = this;
                _UserLanguageText.Profile = (Profile)_BusinessCore.ActiveProfile;
                _UserLanguageText.Language = _BusinessCore.ActiveLanguage;
                _UserLanguageText.UseUserText = false;

                AllUserLanguageTexts.Add(_UserLanguageText);
            }
        }

        #endregion 



        #region Public properties


        /// <summary>
        /// Read-only: the key is set only through SetPrimaryKey, when loading or saving.
        /// </summary>
        public Int32 IDUserText
        {
            get
            {
                CheckAttributes("IDUserText");
                return _Attributes.IDUserText;
            }
        }

        public String UserTextIdentifier
        {
            get
            {
                CheckAttributes("UserTextIdentifier");
                return _Attributes.UserTextIdentifier;
            }
            set
            {
                _Attributes.UserTextIdentifier = (String)SetAttrribute(_Attributes.UserTextIdentifier, value);
            }
        }

        public Int32 Category
        {
            get
            {
                CheckAttributes("Category");
                return _Attributes.Category;
            }
            set
            {
                _Attributes.Category = (Int32)SetAttrribute(_Attributes.Category, value);
            }
        }

        public Int32 OrderPriority
        {
            get
            {
                CheckAttributes("OrderPriority");
                return _Attributes.OrderPriority;
            }
            set
            {
                _Attributes.OrderPriority = (Int32)SetAttrribute(_Attributes.OrderPriority, value);
            }
        }




        private UserTextAttributes _Attributes = new UserTextAttributes();

        #endregion

        private UserLanguageText _UserLanguageText = null;

        /// <summary>
        /// When the business core has no active profile, the getter creates a Profile and assigns
        /// it as the active profile on the shared business core, so other code sees it too. It
        /// returns the translation for the active profile and active language, or null when there
        /// is none.
        /// </summary>
        public UserLanguageText UserLanguageText
        {
            get
            {
                if (_BusinessCore.ActiveProfile == null) _BusinessCore.ActiveProfile = new Profile(_BusinessCore, true);
                return AllUserLanguageTexts.GetByProfileAndLang((Profile)_BusinessCore.ActiveProfile, _BusinessCore.ActiveLanguage);
            }
        }

        #region DefaultLanguageTexts
        private UserLanguageText _DefaultLanguageTexts = null;
        private Int32 LastIDProfileForUserText = Int32.MinValue;

        /// <summary>
        /// Computed on the first read only. Later reads return the cached translation without
        /// checking whether the default language has changed, and a null result is looked up again
        /// on every read.
        /// </summary>
        public UserLanguageText DefaultLanguageTexts
        {
            get
            {
                if (_DefaultLanguageTexts == null) SetDefLangAttrs(_BusinessCore.GetDefaultLanguage());
                return _DefaultLanguageTexts;
            }
        }

        /// <summary>
        /// Throws EActiveLanguageNotSet when the business core has no default language. Otherwise
        /// it reloads only when nothing is cached or the cached translation belongs to another
        /// language.
        /// </summary>
        private void SetDefLangAttrs(Language language)
        {
            if (_BusinessCore.GetDefaultLanguage() != null)
            {
                if (_DefaultLanguageTexts == null ||  _DefaultLanguageTexts.IDLanguage != language.IDLanguage)
                {
                    String PropertyName = GetThisPropertyName();                    

                    // Builds the property path inside the preloaded object data:
                    // "DefaultLanguageTexts" at the top level, or, for a hypothetical parent name
                    // "Item", "Item.DefaultLanguageTexts".
                    PropertyName = (PropertyName == String.Empty) ? "DefaultLanguageTexts" : PropertyName + ".DefaultLanguageTexts";

                    // A translation that came with the owner's object data is preferred; a null
                    // key in that data leaves the field null instead of throwing.
                    if (IsExistsPropertyObjectData(PropertyName))
                        try
                        {
                            _DefaultLanguageTexts = new UserLanguageText(_BusinessCore, _ObjectData, PropertyName); ;
                        }
                        catch (EPrimaryKeyIsNull)
                        {
                            _DefaultLanguageTexts = null;
                        }
                    else
                    {
                        // Without preloaded data, the translation is looked up for the active
                        // profile and the given language. The exceptions for rows that have not
                        // been inserted or do not exist both leave the field null.
                        try
                        {
                            // ponecham tady
                            _DefaultLanguageTexts = AllUserLanguageTexts.GetByProfileAndLang((Profile)_BusinessCore.ActiveProfile, language); 
                        }
                        catch (EObjectNotInserted) // textova zavislost je sice pripravena, ale nejsou k ni radky v db
                        {
                            _DefaultLanguageTexts = null;
                        }
                        catch (EdbItmNotExists)
                        {
                            _DefaultLanguageTexts = null;
                        }
                    }
                }
            }
            else throw new EActiveLanguageNotSet();
        }
        #endregion

        #region SelectedLanguageTexts
        private UserLanguageText _SelectedLanguageTexts = null;
        private Int32 LastIDLanguageForUserText = Int32.MinValue;


        /// <summary>
        /// Reloads whenever the cached translation's language differs from the active one. For
        /// example, a translation cached for language 2 is replaced once the active language
        /// becomes 3. While the lookup returns null, every read repeats it.
        /// </summary>
        public UserLanguageText SelectedLanguageTexts
        {
            get
            {
                if (_SelectedLanguageTexts == null || _SelectedLanguageTexts.IDLanguage != _BusinessCore.ActiveLanguage.IDLanguage) SetSelLangAttrs(_BusinessCore.ActiveLanguage); // langauge changed -> set default for new lang
                return _SelectedLanguageTexts;
            }
        }

        /// <summary>
        /// Follows the same steps as SetDefLangAttrs, but uses the "SelectedLanguageTexts" property
        /// path. It still throws EActiveLanguageNotSet when the default language, not the given
        /// one, is missing.
        /// </summary>
        private void SetSelLangAttrs(Language language)
        {
            if (_BusinessCore.GetDefaultLanguage() != null)
            {
                if (_SelectedLanguageTexts == null || _SelectedLanguageTexts.IDLanguage !=language.IDLanguage )
                {
                    String PropertyName = GetThisPropertyName();

                    PropertyName = (PropertyName == String.Empty) ? "SelectedLanguageTexts" : PropertyName + ".SelectedLanguageTexts";

                    if (IsExistsPropertyObjectData(PropertyName))
                        try
                        {
                            _SelectedLanguageTexts = new UserLanguageText(_BusinessCore, _ObjectData, PropertyName);
                        }
                        catch (EPrimaryKeyIsNull)
                        {
                            _SelectedLanguageTexts = null;
                        }
                    else
                    {
                        // Without preloaded data, it uses UserLanguageText, which takes the active
                        // profile and active language, not the language argument.
                        try
                        {
                            // ponecham tady
                            _SelectedLanguageTexts = this.UserLanguageText; 
                        }
                        catch (EObjectNotInserted) // textova zavislost je sice pripravena, ale nejsou k ni radky v db
                        {
                            _SelectedLanguageTexts = null;
                        }
                        catch (EdbItmNotExists)
                        {
                            _SelectedLanguageTexts = null;
                        }
                    }
                }
            }
            else throw new EActiveLanguageNotSet();
        }
        #endregion



        /// <summary>
        /// Created on first read with this text as its owner. SaveAttrs and GetPropertiesState use
        /// the field itself, so they skip a collection that was never created.
        /// </summary>
        private UserLanguageTextCollection _AllUserLanguageTexts;
        [ExchangeAttrs(true, "UserText")]
        public UserLanguageTextCollection AllUserLanguageTexts
        {
            get
            {
                if (_AllUserLanguageTexts == null)
                    _AllUserLanguageTexts = new UserLanguageTextCollection(_BusinessCore, "UserLanguageTextCollection", this);
                return _AllUserLanguageTexts;
            }
        }
        /// <summary>
        /// Looks up the translation for the active profile and the language with the given ID; it
        /// returns null when that pair has no translation.
        /// </summary>
        public UserLanguageText GetUserLanguageText(int IDLanguage)
        {
            return AllUserLanguageTexts.GetByProfileAndLang((Profile)_BusinessCore.ActiveProfile, _BusinessCore.GetLanguage(IDLanguage));
        }




        /// <summary>
        /// Hides the inherited TextID and reads and writes TextID on base.ISObject.
        /// </summary>
        public new String TextID
        {
            get
            {
                return base.ISObject.TextID;
            }
            set
            {
                base.ISObject.TextID = value;
            }
        }


        private UserTextInTextGroupForUserTextCollection _UserTextInTextGroups;
        
        /// <summary>
        /// Created on first read with this text as its owner, like AllUserLanguageTexts.
        /// </summary>
        public UserTextInTextGroupForUserTextCollection UserTextInTextGroups
        {
            get
            {
                if (_UserTextInTextGroups == null)
                    _UserTextInTextGroups = new UserTextInTextGroupForUserTextCollection(_BusinessCore, "UserTextInTextGroupCollection", this);
                return _UserTextInTextGroups;
            }
        }


        /// <summary>
        /// Takes the group of the first entry in UserTextInTextGroups, so it relies on the text
        /// belonging to at least one group.
        /// </summary>
        public TextGroup TextGroup
        {
            get
            {
                return ((UserTextInTextGroup)UserTextInTextGroups[0]).TextGroup;
            }
        }

        #endregion //Public Methods


        #region Protected methods
        /// <summary>
        /// Loads UserText by identifier. Loaded attributes are stored in cache. If the UserText is to be loaded again than it is loaded from cache.
        /// </summary>
        /// <param name="UserTextIdent"></param>
        protected void LoadByUserTextIdent(String UserTextIdent)
        {
            LogStartAction(GetType().Name, UserTextIdent, String.Empty);

            RESULT_STATE _resultState;

            // The cached value chooses one of three paths: -1 marks an identifier already known to
            // be missing, Int32.MinValue means nothing is cached, and any other value is the key
            // to load by.
            int _id = LoadPrimaryKeyForUserTextIdentFromCache(UserTextIdent);

            // A known-missing identifier fails with the same not-exists result as a database miss,
            // without running a query.
            if (_id == -1)
                throw _BusinessCore.GetExceptionByResult(RESULT_STATE.DBITEMNOTEXISTS);

            if (_id == Int32.MinValue)
            {
                BaseData _baseData = AssignDataToMicroCore();
                Quaretix.InShop.MicroCore.LayoutModule _layoutModule = new Quaretix.InShop.MicroCore.LayoutModule(_BusinessCore.MicroCore);

                // The "UserTextIdent" procedure supplies both the SQL name for the read and the
                // table mapping applied to the result.
                SimpleProcedure _sp = GetProcedure("UserTextIdent");

                _resultState = _layoutModule.ReadUserTextByIdent(UserTextIdent, ref _baseData, _sp.SqlName);

                if (_resultState == RESULT_STATE.FINISHED)
                {
                    // The mapped tables must be in place before the prefix and primary key are
                    // taken from the data.
                    _baseData.Data.Tables = _sp.MappedTables;
                  
                    _Prefix = GetDataPrefix(_baseData);
                    SetPrimaryKey(_baseData.Data);
                    // Caches the key and then the data, so the next load with this identifier
                    // takes the LoadByPrimaryKey path.
                    SavePrimaryKeyForUserTextIdentToCache(UserTextIdent);

                    SaveDataToCache(_baseData.Data);
                }
                else
                {
                    // Only a not-exists result is cached, as -1. Any other failure is rethrown
                    // without caching, so the next load queries the database again.
                    if (_resultState == RESULT_STATE.DBITEMNOTEXISTS)
                    {
                        SavePrimaryKeyForUserTextIdentToCache(UserTextIdent, -1);
                    }

                    throw _BusinessCore.GetExceptionByResult(_resultState);
                }
            }
            else
            {
                LoadByPrimaryKey(_id);
            }
            LogFinishAction();
        }

        /// <summary>
        /// Caches the current primary key. Called from SaveAttrs, it replaces a -1 left from an
        /// earlier miss once a new text with that identifier is saved.
        /// </summary>
        protected void SavePrimaryKeyForUserTextIdentToCache(String UserTextIdent)
        {
            SavePrimaryKeyForUserTextIdentToCache(UserTextIdent, Attributes.GetPrimaryKey());
        }

        /// <summary>
        /// The key is per type, for example
        /// "$$__QUARETIX.INSHOP.LAYOUTMODULE.USERTEXT_ByUserTextIdent_&amp;_"; the identifier is a
        /// sub-key, and the entry expires after 20 minutes.
        /// </summary>
        protected void SavePrimaryKeyForUserTextIdentToCache(String UserTextIdent, int id)
        {
            // The key is built from the runtime type, so subclasses get their own cache entries.
            // LoadPrimaryKeyForUserTextIdentFromCache builds it the same way, and the two must
            // stay in step.
            String Key = GetType().ToString().ToUpper();
            Key = String.Format("$$__{0}_ByUserTextIdent_&_", Key);

            _BusinessCore.Cache.Add(Key, UserTextIdent, id, 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20));
        }

        /// <summary>
        /// Returns Int32.MinValue when there is no entry or the cached object is not an int. A
        /// cached -1 is passed through unchanged for the caller to treat as missing.
        /// </summary>
        protected Int32 LoadPrimaryKeyForUserTextIdentFromCache(String UserTextIdent)
        {
            String Key = GetType().ToString().ToUpper();
            Key = String.Format("$$__{0}_ByUserTextIdent_&_", Key);
            object o = _BusinessCore.Cache.Get(Key, UserTextIdent, 0, 0, 0, 0, 0);

            if (o != null && o is int)
                return (Int32)o;
            else
                return Int32.MinValue;
        }

        /// <summary>
        /// Shared between LogStartAction and LogFinishAction: the message ID returned when an
        /// action starts is the one passed back when it finishes.
        /// </summary>
        private LogObject logObject;
        private Guid lastMessageID;
        
        /// <summary>
        /// Logs only when the business core has a log module. Otherwise logObject stays null, and
        /// LogFinishAction then does nothing.
        /// </summary>
        private void LogStartAction(string message, string parameters, string sqlquery)
        {
            logObject = _BusinessCore.LogModule;
            if (logObject != null)
                lastMessageID = logObject.StartAction(new SQLActionLogRequest(LogFileIdentifier.DefaultLog, 8, sqlquery, string.Empty, string.Empty, message, parameters));
        }

        private void LogFinishAction()
        {
            if (logObject != null)
                logObject.FinishAction(lastMessageID);
        }

        /// <summary>
        /// Filled on the first call to GetLangByExtID and reused afterwards, so this instance does
        /// not see languages added later.
        /// </summary>
        private LanguageCollection langs = null;
        /// <summary>
        /// Matches UniqueID without regard to case, so "cs" and "CS" are equal, and returns the
        /// first match or null.
        /// </summary>
        private Language GetLangByExtID(String ID)
        {
            if (langs == null) langs = _BusinessCore.GetLanguages();

            for (int i = 0; i < langs.Count; i++)
            {
                if (langs[i].UniqueID.ToLower() == ID.ToLower()) return langs[i];
            }
            return null;

        }

        private String _DefaultTextCZ;
        /// <summary>
        /// Reads the Czech text of the "DEFAULTPROFILE" profile (type 5000): the user's own text when
        /// one is in use, else the default text (GetText); it returns null when the language or
        /// translation is missing. The setter sets the default text.
        /// </summary>
        public String DefaultTextCS
        {
            get
            {
                Language _lang = GetLangByExtID("CS");

                if (_lang != null)
                {
                    UserLanguageText _ult = AllUserLanguageTexts.GetByProfileAndLang(_BusinessCore.GetISObjectByExternalID(_BusinessCore.GetISObjectType(5000), "DEFAULTPROFILE") as Profile, _lang);
                    if (_ult != null) return _ult.GetText();
                    else return null;
                }
                else return null;
            }

            // When the DEFAULTPROFILE translation for this language does not exist yet, it is
            // created and added. Either way only DefaultText is set, and nothing happens when no
            // language has the ID "CS".
            set
            {
                Language _lang = GetLangByExtID("CS");

                if (_lang != null)
                {
                    UserLanguageText _ult = AllUserLanguageTexts.GetByProfileAndLang(_BusinessCore.GetISObjectByExternalID(_BusinessCore.GetISObjectType(5000), "DEFAULTPROFILE") as Profile, _lang);
                    if (_ult == null)
                    {
                        _ult = new UserLanguageText(_BusinessCore);
                        _ult.Language = _lang;
                        _ult.UserText = this;
                        _ult.Profile = _BusinessCore.GetISObjectByExternalID(_BusinessCore.GetISObjectType(5000), "DEFAULTPROFILE") as Profile;
                        _ult.DefaultText = value;

                        // Uses the field directly; it is already set because the lookup above went
                        // through the AllUserLanguageTexts getter.
                        _AllUserLanguageTexts.Add(_ult);
                    }
                    else
                    {
                        _ult.DefaultText = value;
                    }
                }
            }
        }
        /// <summary>
        /// Works like DefaultTextCS, but for the language with the unique ID "SK".
        /// </summary>
        public String DefaultTextSK
        {
            get
            {
                Language _lang = GetLangByExtID("SK");

                if (_lang != null)
                {
                    UserLanguageText _ult = AllUserLanguageTexts.GetByProfileAndLang(_BusinessCore.GetISObjectByExternalID(_BusinessCore.GetISObjectType(5000), "DEFAULTPROFILE") as Profile, _lang);
                    if (_ult != null) return _ult.GetText();
                    else return null;
                }
                else return null;
            }

            set
            {
                Language _lang = GetLangByExtID("SK");

                if (_lang != null)
                {
                    UserLanguageText _ult = AllUserLanguageTexts.GetByProfileAndLang(_BusinessCore.GetISObjectByExternalID(_BusinessCore.GetISObjectType(5000), "DEFAULTPROFILE") as Profile, _lang);
                    if (_ult == null)
                    {
                        _ult = new UserLanguageText(_BusinessCore);
                        _ult.Language = _lang;
                        _ult.Profile = _BusinessCore.GetISObjectByExternalID(_BusinessCore.GetISObjectType(5000), "DEFAULTPROFILE") as Profile;
                        _ult.UserText = this;
                        _ult.DefaultText = value;

                        _AllUserLanguageTexts.Add(_ult);
                    }
                    else
                    {
                        _ult.DefaultText = value;
                    }
                }
            }
        }
        /// <summary>
        /// Works like DefaultTextCS, but for the language with the unique ID "EN".
        /// </summary>
        public String DefaultTextEN
        {
            get
            {
                Language _lang = GetLangByExtID("EN");

                if (_lang != null)
                {
                    UserLanguageText _ult = AllUserLanguageTexts.GetByProfileAndLang(_BusinessCore.GetISObjectByExternalID(_BusinessCore.GetISObjectType(5000), "DEFAULTPROFILE") as Profile, _lang);
                    if (_ult != null) return _ult.GetText();
                    else return null;
                }
                else return null;
            }

            set
            {
                Language _lang = GetLangByExtID("EN");

                if (_lang != null)
                {
                    UserLanguageText _ult = AllUserLanguageTexts.GetByProfileAndLang(_BusinessCore.GetISObjectByExternalID(_BusinessCore.GetISObjectType(5000), "DEFAULTPROFILE") as Profile, _lang);
                    if (_ult == null)
                    {
                        _ult = new UserLanguageText(_BusinessCore);
                        _ult.Language = _lang;
                        _ult.Profile = _BusinessCore.GetISObjectByExternalID(_BusinessCore.GetISObjectType(5000), "DEFAULTPROFILE") as Profile;
                        _ult.UserText = this;
                        _ult.DefaultText = value;

                        _AllUserLanguageTexts.Add(_ult);
                    }
                    else
                    {
                        _ult.DefaultText = value;
                    }
                }
            }
        }

        /// <summary>
        /// Works like DefaultTextCS, but for the language with the unique ID "DE".
        /// </summary>
        public String DefaultTextDE
        {
            get
            {
                Language _lang = GetLangByExtID("DE");

                if (_lang != null)
                {
                    UserLanguageText _ult = AllUserLanguageTexts.GetByProfileAndLang(_BusinessCore.GetISObjectByExternalID(_BusinessCore.GetISObjectType(5000), "DEFAULTPROFILE") as Profile, _lang);
                    if (_ult != null) return _ult.GetText();
                    else return null;
                }
                else return null;
            }

            set
            {
                Language _lang = GetLangByExtID("DE");

                if (_lang != null)
                {
                    UserLanguageText _ult = AllUserLanguageTexts.GetByProfileAndLang(_BusinessCore.GetISObjectByExternalID(_BusinessCore.GetISObjectType(5000), "DEFAULTPROFILE") as Profile, _lang);
                    if (_ult == null)
                    {
                        _ult = new UserLanguageText(_BusinessCore);
                        _ult.Language = _lang;
                        _ult.Profile = _BusinessCore.GetISObjectByExternalID(_BusinessCore.GetISObjectType(5000), "DEFAULTPROFILE") as Profile;
                        _ult.UserText = this;
                        _ult.DefaultText = value;

                        _AllUserLanguageTexts.Add(_ult);
                    }
                    else
                    {
                        _ult.DefaultText = value;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Reads through GetTextValue, with its fallback to the default language. Writing sets the
        /// user text of the active profile and language and creates the translation first when it
        /// is missing. Setting UseUserText makes later reads return Text instead of DefaultText.
        /// </summary>
        public String TextValue
        {
            get
            {
                return GetTextValue();
            }
            set
            {
                if (UserLanguageText == null)
                {
                    CreateUserLanguageText();
                }
                UserLanguageText.Text = value;
                UserLanguageText.UseUserText = true;
            }
        }

        /// <summary>
        /// Returns the text of the first translation with the given language ID, whatever its
        /// profile, or null when there is none.
        /// </summary>
        public String GetTextValue(int IDLanguage)
        {
            for (int i = 0; i < AllUserLanguageTexts.Count; i++)
            {
                if (AllUserLanguageTexts[i].IDLanguage == IDLanguage)
                    return AllUserLanguageTexts[i].GetText();
            }
            return null;
        }

        /// <summary>
        /// Passes false, so the value is always stored as the user text, even when it equals the
        /// default text.
        /// </summary>
        public void SetTextValue(string value, Language Language)
        {
            SetTextValue(value, Language, false);
        }

        /// <summary>
        /// Nastavi || vytvori preklad
        /// Ak je value rovny default textu, odstrani existujuci preklad v AllUserLanguageTexts
        /// </summary>
        /// <param name="value">Hodnota, ktoru nastavujeme</param>
        /// <param name="onlyWhenDiffersFromDefault">true - ak ma spadnut do Default textu, tak sa nenastavuje prazdny preklad; false - nastavi sa hodnota value</param>
        /// <param name="IDLanguage">ID jazyka, ktory nastavujeme</param>
        public void SetTextValue(string value, int IDLanguage, bool onlyWhenDiffersFromDefault)
        {
            // Resolves the language from its ID and continues in the Language overload.
            SetTextValue(value, _BusinessCore.GetLanguage(IDLanguage), onlyWhenDiffersFromDefault);
        }

        /// <summary>
        /// Restoruje UserDefinedText -> DefaultText.
        /// </summary>
        /// <param name="Language"></param>
        public void ResetTextValue(Language Language)
        {

            // When there is no default text, the whole translation is removed; otherwise the
            // user text is cleared and the translation switched back to the default text.
            UserLanguageText _usertext=AllUserLanguageTexts.GetByProfileAndLang(_BusinessCore.ActiveProfile as Profile, Language);
            // A missing translation for the active profile and this language leaves everything
            // unchanged.
            if (_usertext != null)
            {
                if (string.IsNullOrEmpty(_usertext.DefaultText))
                {
                    // Removes the entry by its own profile and language IDs, so the language falls
                    // back to the default language in GetTextValue.
                    AllUserLanguageTexts.RemoveByProfileAndLang(_usertext.IDProfile, _usertext.IDLanguage);
                }
                else
                {
                    _usertext.Text = string.Empty;
                    _usertext.UseUserText = false;
                }
            }

        }
        /// <summary>
        /// Nastavi || vytvori preklad
        /// Ak je value rovny default textu, odstrani existujuci preklad v AllUserLanguageTexts
        /// </summary>
        /// <param name="value">Hodnota, ktoru nastavujeme</param>
        /// <param name="Language">Jazyk textu, ktory nastavujeme</param>
        /// <param name="onlyWhenDiffersFromDefault">true - ak ma spadnut do Default textu, tak sa nenastavuje prazdny preklad; false - nastavi sa hodnota value</param>
        public void SetTextValue(string value, Language Language, bool onlyWhenDiffersFromDefault)
        {
            // AddLanguageText makes sure a translation exists for the active profile, creating and
            // adding one if needed, before the value is compared with the default text.
            UserLanguageText _text = AddLanguageText(Language, _BusinessCore.ActiveProfile as Profile);

            // For example, with default text "Cart" and onlyWhenDiffersFromDefault true, the value
            // "Cart" only clears UseUserText and leaves Text unchanged, while "Basket" is stored
            // with UseUserText set.
            if (!onlyWhenDiffersFromDefault || _text.DefaultText != value)
            {
                _text.UseUserText = true;
                _text.Text = value;
            }
            else
                _text.UseUserText = false;
        }

        /// <summary>
        /// Uses the selected-language translation when there is one, and the default-language
        /// translation only when there is not. In each case UseUserText picks Text or DefaultText,
        /// and the result is null when neither translation exists.
        /// </summary>
        public String GetTextValue()
        {
            String _res = null;

            if (SelectedLanguageTexts != null)
            {
                if (SelectedLanguageTexts.UseUserText)
                    _res = SelectedLanguageTexts.Text;
                else
                    _res = SelectedLanguageTexts.DefaultText;
            }
            else if (DefaultLanguageTexts != null)
            {
                if (DefaultLanguageTexts.UseUserText)
                    _res = DefaultLanguageTexts.Text;
                else
                    _res = DefaultLanguageTexts.DefaultText;
            }
            return _res;
        }

    }


}
