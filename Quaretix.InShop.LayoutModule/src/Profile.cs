/*
 * Models a shop profile as a persistent business object. ProfileAttributes holds the scalar
 * columns and the key, and Profile wraps them with checked accessors, child collections created on
 * first use, foreign-key objects resolved from the stored IDs, and picture handling for
 * per-language flag images. A profile can be loaded by key, by external ID, from object data, or
 * as the one matching a default bit; the last path first checks a 20-minute cache entry that maps
 * the bit to a primary key and otherwise runs a stored procedure. Saving writes the base
 * attributes first, then only the skin usage condition and profile language collections, and only
 * if they were created. Flag pictures use property names of the form Flag_<language external ID>,
 * which become a hash-based sub-level code looked up in the file table at level 9.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Web;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Modules;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Column values of one profile row. An ID of int.MinValue means no value, which is also what
    /// the foreign-key setters in Profile write when given null.
    /// </summary>
    public class ProfileAttributes : ISObjectBaseAttributes
    {
        #region Fields

        /// <summary>
        /// Primary key. Profile exposes it read-only, and only SetPrimaryKey writes it.
        /// </summary>
        public int IDProfile = int.MinValue;
        public int DefaultLevelID = int.MinValue;
        public int DefaultPriceListID = int.MinValue;
        public bool IsDefault = false;
        public Int32 IDDefaultDelivery = int.MinValue;

        public Int32 IDDefaultPayment = int.MinValue;
        public int DefRecPriceListID = int.MinValue;
        public int DefBuyingPriceListID = int.MinValue;

        
        #endregion

        /// <summary>
        /// IDProfile doubles as the key that the base class reads and writes through these two
        /// overrides.
        /// </summary>
        public override int GetPrimaryKey()
        {
            return IDProfile;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDProfile = Value;
        }
    }
    
    public class Profile : ISObjectBase
    {
        private const string PICTURES_PROPERTY = "pictures";
        private const string THUMBS_PROPERTY = "thumbs";


        /// <summary>
        /// Most collection fields stay null until their property is first read; SaveAttrs and
        /// GetPropertiesState rely on that to skip collections that were never touched.
        /// </summary>
        private InputConditionForProfileCollection _InputConditions;
        private SkinUsageConditionCollection _AllSkinUsageConditions;
        /// <summary>
        /// Conditions filtered to the active skin. SelectedSkinUsageConditions rebuilds this when
        /// its SkinID no longer matches the active skin.
        /// </summary>
        private SkinUsageConditionCollection _SelectedSkinUsageConditions;
        private UserLanguageTextCollection _UserLanguageTexts;
        private ProfileLanguageCollection _ProfileLanguages;
        private ConfigParamValueCollection _ConfigParamValues;
        private ProfileFilterForProfileCollection _Filters;
        /// <summary>
        /// Field initializers run before the base constructor, so this record already exists when
        /// any base constructor reaches the Attributes property.
        /// </summary>
        private ProfileAttributes _Attributes = new ProfileAttributes();
        public Profile(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }
        

        public Profile(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base(5000, inBusinessCore, inExternalID, NestID, InvokeErrorOnMissing)
        {
        }

        public Profile(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        public Profile(BusinessCore inBusinessCore)
            : base(5000, inBusinessCore)
        {
        }
        
        /// <summary>
        /// Sets _BusinessCore itself before calling LoadByDefaultBit, because that method needs it
        /// for the cache, the MicroCore module and error mapping. No base constructor with
        /// arguments runs on this path.
        /// </summary>
        public Profile(BusinessCore inBusinessCore, bool DefaultBit)
        {
            _BusinessCore = inBusinessCore;
            LoadByDefaultBit(DefaultBit);
        }
        
            protected override BaseAttributes Attributes
            {
                get
                {
                    return _Attributes;
                }
            }

        /// <summary>
        /// Saves the base attributes before the collections. A collection that was never accessed
        /// is still null and is skipped.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
            if (_AllSkinUsageConditions != null)
                _AllSkinUsageConditions.SaveCollection(CheckVersion);
            if (_ProfileLanguages != null)
                _ProfileLanguages.SaveCollection(CheckVersion);

        }

        /// <summary>
        /// Starts from the base state and switches it to UPDATED when either collection's save info
        /// reports anything other than UNCHANGED. It folds in the same two collections that
        /// SaveAttrs writes.
        /// </summary>
        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState state = base.GetPropertiesState();
            state = WriteCollectionToSaveInfos(_AllSkinUsageConditions, "AllSkinUsageConditions") == EnumSaveState.UNCHANGED ? state : EnumSaveState.UPDATED;
            state = WriteCollectionToSaveInfos(_ProfileLanguages, "ProfileLanguages") == EnumSaveState.UNCHANGED ? state : EnumSaveState.UPDATED;
            return state;
        }

        /// <summary>
        /// Does nothing when an entry with the same IDLanguage is already listed, so a language is
        /// never added twice. Otherwise it appends a new entry linked to this profile with no flag
        /// image. Reading ProfileLanguages creates the collection, so SaveAttrs will save the new
        /// entry.
        /// </summary>
        public void AddLanguage(Language language)
        {
            for (int i = 0; i < ProfileLanguages.Count; i++)
            {
                if (ProfileLanguages[i].IDLanguage == language.IDLanguage)
                    return;
            }
            ProfileLanguage profileLang = new ProfileLanguage(_BusinessCore);
            profileLang.Language = language;
            profileLang.Profile = this;
            profileLang.FlagImage = null;
            ProfileLanguages.Add(profileLang);
        }

        /// <summary>
        /// Builds a ProfileLanguage from this profile's ID and the language's ID, links it the same
        /// way AddLanguage does, and passes it to the collection's Remove, which decides which
        /// entry goes.
        /// </summary>
        public void RemoveLanguage(Language language)
        {
            if (ProfileLanguages != null)
            {
                ProfileLanguage profileLang = new ProfileLanguage(_BusinessCore, IDProfile, language.IDLanguage);
                if (profileLang != null)
                {
                    profileLang.Language = language;
                    profileLang.Profile = this;
                    profileLang.FlagImage = null;
                    ProfileLanguages.Remove(profileLang);
                }
            }
        }

        /// <summary>
        /// A cached primary key is loaded through LoadByPrimaryKey. Otherwise the DefaultBit
        /// procedure runs through the MicroCore layout module; on FINISHED the procedure's mapped
        /// tables are attached and the key and row data are cached. Any other result is thrown as
        /// the exception BusinessCore maps it to.
        /// </summary>
        protected void LoadByDefaultBit(bool DefaultBit)
        {
            RESULT_STATE result;
            int primaryKey = LoadPrimaryKeyForDefaultBitFromCache(DefaultBit);
            if (primaryKey == int.MinValue)
            {
                BaseData data = AssignDataToMicroCore();
                Quaretix.InShop.MicroCore.LayoutModule layoutModule = new Quaretix.InShop.MicroCore.LayoutModule(_BusinessCore.MicroCore);
                SimpleProcedure procedure = GetProcedure("DefaultBit");
                result = layoutModule.ReadProfileByDefaultBit(DefaultBit, ref data, procedure.SqlName);
                if (result == RESULT_STATE.FINISHED)
                {
                    data.Data.Tables = procedure.MappedTables;
                    _Prefix = GetDataPrefix(data);
                    // Must come before SavePrimaryKeyForDefaultBitToCache, which stores
                    // Attributes.GetPrimaryKey(). In the other order the cache would hold the key
                    // the object had before loading.
                    SetPrimaryKey(data.Data);
                    SavePrimaryKeyForDefaultBitToCache(DefaultBit);
                    SaveDataToCache(data.Data);
                }
                else
                    throw _BusinessCore.GetExceptionByResult(result);
            }
            else
                LoadByPrimaryKey(primaryKey);
        }

        /// <summary>
        /// Stores the current primary key for 20 minutes. The key is built from the upper-cased
        /// runtime type name, and the bit's text is the sub key. For Profile that gives key
        /// $$__QUARETIX.INSHOP.LAYOUTMODULE.PROFILE_ByDefaultBit_&amp;_ with sub key True or False.
        /// </summary>
        protected void SavePrimaryKeyForDefaultBitToCache(bool DefaultBit)
        {
            string cacheKey = GetType().ToString().ToUpper();
            cacheKey = string.Format("$$__{0}_ByDefaultBit_&_", cacheKey);
            _BusinessCore.Cache.Add(cacheKey, DefaultBit.ToString(), Attributes.GetPrimaryKey(), 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20));
        }

        /// <summary>
        /// Reads the entry written by SavePrimaryKeyForDefaultBitToCache using the same key and sub
        /// key. A missing or non-int entry yields int.MinValue, which LoadByDefaultBit treats as a
        /// cache miss.
        /// </summary>
        protected int LoadPrimaryKeyForDefaultBitFromCache(bool DefaultBit)
        {
            string cacheKey = GetType().ToString().ToUpper();
            cacheKey = string.Format("$$__{0}_ByDefaultBit_&_", cacheKey);
            object cached = _BusinessCore.Cache.Get(cacheKey, DefaultBit.ToString(), 0, 0, 0, 0, 0);
            if (cached != null && cached is int)
                return (int)cached;
            else
                return int.MinValue;
        }
        
        #region Attribute accessors
        
        /// <summary>
        /// There is no setter; the key changes only through the primary-key methods of
        /// ProfileAttributes.
        /// </summary>
        public System.Int32 IDProfile
        {
            get
            {
                CheckAttributes("IDProfile");
                return _Attributes.IDProfile;
            }
        }

        /// <summary>
        /// The name lives on the ISObject's TextID rather than in ProfileAttributes, so it bypasses
        /// CheckAttributes and SetAttrribute.
        /// </summary>
        public System.String Name
        {
            get
            {
                return ISObject.TextID;
            }
            set
            {
                ISObject.TextID = value;
            }

        }

        /// <summary>
        /// Each getter calls CheckAttributes with its own name before reading. Each setter stores
        /// whatever SetAttrribute returns for the old and new value. The foreign-key properties
        /// further down write these same ID fields.
        /// </summary>
        public System.Int32 DefaultLevelID
        {
            get
            {
                CheckAttributes("DefaultLevelID");
                return _Attributes.DefaultLevelID;
            }
            set
            {
                _Attributes.DefaultLevelID = SetAttrribute(_Attributes.DefaultLevelID, value);
            }
        }
        
        public System.Int32 DefaultPriceListID
        {
            get
            {
                CheckAttributes("DefaultPriceListID");
                return _Attributes.DefaultPriceListID;
            }
            set
            {
                _Attributes.DefaultPriceListID = SetAttrribute(_Attributes.DefaultPriceListID, value);
            }
        }

        public System.Int32 DefBuyingPriceListID
        {
            get
            {
                CheckAttributes("DefBuyingPriceListID");
                return _Attributes.DefBuyingPriceListID;
            }
            set
            {
                _Attributes.DefBuyingPriceListID = SetAttrribute(_Attributes.DefBuyingPriceListID, value);
            }
        }

        public System.Int32 DefRecPriceListID
        {
            get
            {
                CheckAttributes("DefRecPriceListID");
                return _Attributes.DefRecPriceListID;
            }
            set
            {
                _Attributes.DefRecPriceListID = SetAttrribute(_Attributes.DefRecPriceListID, value);
            }
        }

        public Int32 IDDefaultPayment
        {
            get
            {
                CheckAttributes("IDDefaultPayment");
                return _Attributes.IDDefaultPayment;
            }
            set
            {
                _Attributes.IDDefaultPayment = SetAttrribute(_Attributes.IDDefaultPayment, value);
            }
        }

        public Int32 IDDefaultDelivery
        {
            get
            {
                CheckAttributes("IDDefaultDelivery");
                return _Attributes.IDDefaultDelivery;
            }
            set
            {
                _Attributes.IDDefaultDelivery = SetAttrribute(_Attributes.IDDefaultDelivery, value);
            }
        }
        
        public System.Boolean IsDefault
        {
            get
            {
                CheckAttributes("IsDefault");
                return _Attributes.IsDefault;
            }
            set
            {
                _Attributes.IsDefault = SetAttrribute(_Attributes.IsDefault, value);
            }
        }
        

        #endregion


        

        #region Collection accessors
        [ExchangeAttrs(true, "Profile")]
        public InputConditionForProfileCollection InputConditions
        {
            get
            {
                // Created on first access and bound to this profile; Filters and ProfileLanguages
                // follow the same pattern.
                if (_InputConditions == null)
                    _InputConditions = new InputConditionForProfileCollection(_BusinessCore, "InputConditionCollection", this);
                return _InputConditions;
            }
        }

        /// <summary>
        /// Holds all of the profile's conditions across skins. This collection, not the
        /// skin-filtered one, is what SaveAttrs and GetPropertiesState persist.
        /// </summary>
        [ExchangeAttrs(true, "Profile")]
        public SkinUsageConditionCollection AllSkinUsageConditions
        {
            get
            {
                if (_AllSkinUsageConditions == null)
                    _AllSkinUsageConditions = new SkinUsageConditionCollection(_BusinessCore, "SkinUsageConditions", this);
                return _AllSkinUsageConditions;
            }
        }

        /// <summary>
        /// Runs when the selected collection's conditions are reset and adds back the filter SkinID
        /// equals active skin. This keeps the collection limited to the active skin after a reset.
        /// </summary>
        void _SelectedSkinUsageConditions_OnResetConditions(DynSql DynamicSql)
        {
            WhereFilterValue val = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("SkinID"));
            val.Value = ((Skin)_BusinessCore.ActiveSkin).IDSkin;
            val.CompareOperator = EnumCompareOperator.ISEQUAL;
        }

        /// <summary>
        /// Removes every entry that Compare matches with cond, from both the full list and the
        /// active-skin list. Of the two, only the full list is written by SaveAttrs.
        /// </summary>
        public void DeleteSkinUsageCondition(SkinUsageCondition cond)
        {
            for (int i = 0; i < AllSkinUsageConditions.Count; i++)
            {
                if ((AllSkinUsageConditions[i] as SkinUsageCondition).Compare(cond))
                    AllSkinUsageConditions.Remove(i);
            }
            for (int i = 0; i < SelectedSkinUsageConditions.Count; i++)
            {
                if ((SelectedSkinUsageConditions[i] as SkinUsageCondition).Compare(cond))
                {
                    SelectedSkinUsageConditions.Remove(i);
                }
            }
        }

        /// <summary>
        /// Copies IsDefault, Language, Level and Manufacturer from cond onto each entry of the full
        /// list that Compare matches. Only the full list is walked here.
        /// </summary>
        public void EditSkinUsageCondition(SkinUsageCondition cond)
        {
            for (int i = 0; i < AllSkinUsageConditions.Count; i++)
            {
                if ((AllSkinUsageConditions[i] as SkinUsageCondition).Compare(cond))
                {
                    (AllSkinUsageConditions[i] as SkinUsageCondition).IsDefault = cond.IsDefault;
                    (AllSkinUsageConditions[i] as SkinUsageCondition).Language = cond.Language;
                    (AllSkinUsageConditions[i] as SkinUsageCondition).Level = cond.Level;
                    (AllSkinUsageConditions[i] as SkinUsageCondition).Manufacturer = cond.Manufacturer;
                }
            }
        }

        /// <summary>
        /// Adds cond both to the full list, which SaveAttrs saves, and to the active-skin list.
        /// </summary>
        public void AddNewSkinUsageCondition(SkinUsageCondition cond)
        {
            AllSkinUsageConditions.Add(cond);
            SelectedSkinUsageConditions.Add(cond);
        }

        public SkinUsageConditionCollection SelectedSkinUsageConditions
        {
            get
            {
                // Rebuilt when missing or when the active skin changed since it was built. The new
                // collection gets the skin filter, the reset handler that restores it, and a
                // SkinID so the next read can detect a switch. For example, a collection built for
                // skin 3 is replaced by one filtered on skin 4 after the active skin becomes 4.
                if ((_SelectedSkinUsageConditions == null) || (_SelectedSkinUsageConditions.SkinID != _BusinessCore.ActiveSkin.PrimaryKey))
                {

                    _SelectedSkinUsageConditions = new SkinUsageConditionCollection(_BusinessCore, "SkinUsageConditions", this);
                    WhereFilterValue val = _SelectedSkinUsageConditions.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("SkinID"));
                    val.Value = ((Skin)_BusinessCore.ActiveSkin).IDSkin;
                    val.CompareOperator = EnumCompareOperator.ISEQUAL;
                    _SelectedSkinUsageConditions.OnResetConditions += new BasicCollection.AddCollectionCondition(_SelectedSkinUsageConditions_OnResetConditions);
                    _SelectedSkinUsageConditions.SkinID = ((Skin)_BusinessCore.ActiveSkin).IDSkin;

                }
                return _SelectedSkinUsageConditions;
            }
        }

        /// <summary>
        /// Returns the backing field as it stands; unlike most collections here, it is not created
        /// on access.
        /// </summary>
        public UserLanguageTextCollection UserLanguageTexts
        {
            get
            {
                return _UserLanguageTexts;
            }
        }
        
        
        /// <summary>
        /// Exposes the base class's URL references under this name.
        /// </summary>
        [ExchangeAttrs(true, "Profile", "ISObject")]
        public URLReferenceCollection ProfilePages
        {
            get
            {

                return AllUrlReferences;
            }
        }
        
        /// <summary>
        /// Per-language settings of the profile; DefaultLanguage reads their default flag and
        /// GetPictureInfos reads their flag images.
        /// </summary>
        [ExchangeAttrs(false, "Profile")]
        public ProfileLanguageCollection ProfileLanguages
        {
            get
            {
                if (_ProfileLanguages == null)
                    _ProfileLanguages = new ProfileLanguageCollection(_BusinessCore, "ProfileLanguageCollection", this);
                return _ProfileLanguages;
            }
        }
        

        
        
        
        
                
        /// <summary>
        /// Returns the backing field as it stands, without creating it.
        /// </summary>
        public ConfigParamValueCollection ConfigParamValues
        {
            get
            {
                return _ConfigParamValues;
            }
        }

        public ProfileFilterForProfileCollection Filters
        {
            get
            {
                if (_Filters == null)
                    _Filters = new ProfileFilterForProfileCollection(_BusinessCore, "ProfileFilterForProfileCollection", this);
                return _Filters;
            }
        }
        

        #endregion
        
        #region Foreign key property accessors
        
        
        
        
        /// <summary>
        /// Each foreign-key property caches its object in a private field. The getter passes that
        /// cache and the stored ID to GetPropertyValue and keeps the result. The setter hands the
        /// new object and the ID attribute, by reference, to SetProperty, supplying the object's ID
        /// or int.MinValue for null.
        /// </summary>
        private Level _DefaultLevel;
        public Level DefaultLevel
        {
            get
            {
                return _DefaultLevel = (Level)GetPropertyValue("DefaultLevel", _DefaultLevel, DefaultLevelID);
            }
            set
            {
                _DefaultLevel = (Level)SetProperty(_DefaultLevel, value, ref _Attributes.DefaultLevelID, value != null ? value.IDLevel : int.MinValue);
            }
        }
        
        
        
        /// <summary>
        /// Backed by DefaultPriceListID, although the cache field is named _PriceList.
        /// </summary>
        private PriceList _PriceList;
        public PriceList DefaultPriceList
        {
            get
            {
                return _PriceList = (PriceList)GetPropertyValue("DefaultPriceList", _PriceList, DefaultPriceListID );
            }
            set
            {
                _PriceList = (PriceList)SetProperty(_PriceList, value, ref _Attributes.DefaultPriceListID, value != null ? value.IDPriceList : int.MinValue);
            }
        }

        private PriceList _DefBuyingPriceList;
        public PriceList DefBuyingPriceList
        {
            get
            {
                return _DefBuyingPriceList = (PriceList)GetPropertyValue("DefBuyingPriceList", _DefBuyingPriceList, DefBuyingPriceListID);
            }
            set
            {
                _DefBuyingPriceList = (PriceList)SetProperty(_DefBuyingPriceList, value, ref _Attributes.DefBuyingPriceListID, value != null ? value.IDPriceList : int.MinValue);
            }
        }

        private PriceList _DefRecPriceList;
        public PriceList DefRecPriceList
        {
            get
            {
                return _DefRecPriceList = (PriceList)GetPropertyValue("DefRecPriceList", _DefRecPriceList, DefRecPriceListID);
            }
            set
            {
                _DefRecPriceList = (PriceList)SetProperty(_DefRecPriceList, value, ref _Attributes.DefRecPriceListID, value != null ? value.IDPriceList : int.MinValue);
            }
        }

        private PaymentMethod _DefaultPayment = null;
        public PaymentMethod DefaultPayment
        {
            get
            {
                return _DefaultPayment = (PaymentMethod)GetPropertyValue("DefaultPayment", _DefaultPayment, IDDefaultPayment);
            }
            set
            {
                _DefaultPayment = (PaymentMethod)SetProperty(_DefaultPayment, value, ref _Attributes.IDDefaultPayment, value != null ? value.IDPaymentMethod : int.MinValue);
            }
        }

        
        private DeliveryMethod _DefaultDelivery = null;
        public DeliveryMethod DefaultDelivery
        {
            get
            {
                return _DefaultDelivery = (DeliveryMethod)GetPropertyValue("DefaultDelivery", _DefaultDelivery, IDDefaultDelivery);
            }
            set
            {
                _DefaultDelivery = (DeliveryMethod)SetProperty(_DefaultDelivery, value, ref _Attributes.IDDefaultDelivery, value != null ? value.IDDeliveryMethod : int.MinValue);
            }
        }

        
        #endregion




        /// <summary>
        /// Builds one PictureInfo per profile language that has a flag image, then appends the base
        /// pictures after them. Each flag uses the property Flag_&lt;language external ID&gt;, the
        /// Layout\img\Flags folder, and a PictureID read from the file table. For language EN the
        /// property is Flag_EN, which the GetPicture methods below split back into EN.
        /// </summary>
        public override PictureInfo[] GetPictureInfos()
        {
            PictureInfo[] basePictureInfos = base.GetPictureInfos();
            List<PictureInfo> pictureInfos = new List<PictureInfo>();

            for (int i = 0; i < ProfileLanguages.Count; i++)
            {
                if (!string.IsNullOrEmpty(ProfileLanguages[i].FlagImage))
                {
                    PictureInfo info = new PictureInfo();
                    info.Path = ProfileLanguages[i].FlagImage;
                    info.PictureID = ReadGuidFromDB(ProfileLanguages[i].Language.ISObject.ExternalID).ToString();
                    info.Property = "Flag_" + ProfileLanguages[i].Language.ISObject.ExternalID;
                    info.ObjectDef = @"Layout\img\Flags";
                    info.PropertyInPath = false;
                    info.ExternalID = this.ISObject.ExternalID;
                    info.IDISObjectType = this.ISObject.IDISObjectType;

                    pictureInfos.Add(info);
                }
            }
            pictureInfos.AddRange(basePictureInfos);
            return pictureInfos.ToArray();
        }




        /// <summary>
        /// The flag sub-level code is the string hash of LANG, the upper-cased language code,
        /// PROFILE and the upper-cased profile external ID. For EN and a profile with external ID
        /// shop, it hashes LANGENPROFILESHOP, so the letter case of either input does not change
        /// the code.
        /// </summary>
        public int GetFlagCode(string lang)
        {
            string text = "LANG" + lang.ToUpper() + "PROFILE" + this.ISObject.ExternalID.ToUpper();
            return text.GetHashCode();
        }
        public override bool ThumbIsDisabled(string property)
        {
            // Flag properties, matched in any case, always report thumbnails as enabled;
            // everything else is left to the base class.
            if (property.ToLower().StartsWith("flag")) return false;
            return base.ThumbIsDisabled(property);
        }

        /// <summary>
        /// Looks up guidID of the file at level 9 whose sub-level is the flag code of lang, and
        /// returns an empty string when the scalar is DBNull. Level 9 matches what GetPictureLevel
        /// returns for flags.
        /// </summary>
        private string ReadGuidFromDB(string lang)
        {
            int subLevelID = GetFlagCode(lang);
            object result = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text, String.Format("SELECT guidID FROM DSG_SQLFS_File where intSubLevelID ={0} AND intLevelID = 9", subLevelID));
            return result == DBNull.Value ? string.Empty : Convert.ToString(result);
        }

        public override string GetPictureGuid(string Property)
        {
            // Files properties go to the base class. For a property starting with flag in any
            // case, the first five characters (Flag_) are dropped and the rest is looked up as a
            // language code, so Flag_EN reads the guid for EN. Any other property has no guid and
            // yields an empty string.
            if (IsFilesProp(Property))
            {
                return base.GetPictureGuid(Property);
            }
            else
            {
                if (Property.ToLower().StartsWith("flag"))
                {
                    string lang = Property.Substring(5);
                    return ReadGuidFromDB(lang);
                }
                else
                    return string.Empty;
            }
        }

        public override void SetPictureGuid(string Property, string guid)
        {
            // Only files properties are stored. For flags and all other properties the call does
            // nothing, because flag guids come from the file table lookup.
            if (IsFilesProp(Property))
            {
                base.SetPictureGuid(Property, guid);
            }
        }


        /// <summary>
        /// Flags are type 0 and unknown properties -1; file properties return the base picture
        /// type.
        /// </summary>
        public override int GetPictureType(string Property)
        {
            // Checked first, so a files property whose name happens to start with flag still gets
            // the base type; the level and sub-level methods use the same order.
            if (IsFilesProp(Property))
            {
                return base.GetPictureType(Property);
            }
            else
            {
                if (Property.ToLower().StartsWith("flag"))
                    return 0;
                else
                    return -1;
            }
        }

        public override int GetPictureSubLevel(string Property)
        {
            if (IsFilesProp(Property))
                return base.GetPictureSubLevel(Property);
            else if (Property.ToLower().StartsWith("flag"))
            {
                // Uses the text after Flag_ as the language code, giving the same code that
                // ReadGuidFromDB searches for. Unknown properties give -1.
                string language = Property.Substring(5);
                return this.GetFlagCode(language);
            }
            else
                return -1;
        }

        public override int GetPictureLevel(string Property)
        {
            if (IsFilesProp(Property))
                return base.GetPictureLevel(Property);
            else if (Property.ToLower().StartsWith("flag"))
            {
                // Flags sit at level 9, the level ReadGuidFromDB queries. Unknown properties give
                // 0 here rather than -1.
                return 9;
            }
            else
                return 0;
        }

        private bool IsOwnPage(string url)
        {
            // The comparison ignores case: WELCOME and CATALOGUE in any case count as built-in
            // pages, and every other value counts as a page of this profile.
            return (url.ToUpper() != "WELCOME" && url.ToUpper() != "CATALOGUE");
        }

        public URLReference.EnumUrlWindowPosition DefaultPagePosition
        {
            get
            {
                // Defaults to MAINFRAME. Only an own page whose URL reference has a positive
                // WindowType overrides it, with that number cast to the enum. The own-page test
                // runs on the DefaultPage result, which for own pages is the combined path.
                URLReference.EnumUrlWindowPosition retval = URLReference.EnumUrlWindowPosition.MAINFRAME;
                if (IsOwnPage(this.DefaultPage))
                {
                    URLReference urlRef = this.ISObject.GetDefaultPage();
                    if (urlRef.WindowType > 0)
                    {
                        retval = (URLReference.EnumUrlWindowPosition)urlRef.WindowType;
                    }
                }
                return retval;
            }
        }


        public string DefaultPage
        {
            get
            {
                // Language-independent pages are combined with ReferID, and language-dependent
                // ones with ReferID plus _ plus the active language's UniqueID. WELCOME and
                // CATALOGUE come back unchanged. With no default page, or no attributes for the
                // active language, the result is WELCOME. For ReferID p1, UniqueID 2 and address
                // info.htm, the result is p1_2\info.htm on Windows.
                URLReference defPage = this.ISObject.GetDefaultPage();
                if (defPage != null)
                {
                    if (defPage.LangInDependent)
                        if (IsOwnPage(defPage.URLAddress))
                            return System.IO.Path.Combine(ReferID, defPage.URLAddress);
                        else return defPage.URLAddress;
                    else
                    {
                        URLReferenceLangAttrs attrs = defPage.URLReferenceLangAttrs.FindAttrsByLang(_BusinessCore.ActiveLanguage);
                        if (attrs != null)
                            if (IsOwnPage(attrs.URLAddress))
                                return System.IO.Path.Combine(ReferID + "_" + _BusinessCore.ActiveLanguage.UniqueID, attrs.URLAddress);
                            else return attrs.URLAddress;
                        else return "WELCOME";
                    }
                }
                else
                    return "WELCOME";
            }
        }

        public Language DefaultLanguage
        {
            get
            {
                // Returns the language of the first profile language flagged IsDefault, or null
                // when none is.
                for (int i = 0; i < ProfileLanguages.Count; i++)
                {
                    ProfileLanguage profileLang = ProfileLanguages[i];
                    if (profileLang.IsDefault)
                        return profileLang.Language;
                }
                return null;
            }
        }

        public string MerchantRecipientEmail
        {
            get
            {
                // The getter reads RecipientAddress from the MailBasic tag and returns it through
                // ToString. The setter finds MailBasic inside the tag group loaded with the fixed
                // GUID and writes the value there.
                Tag tag = new Tag(_BusinessCore, "MailBasic");
                if (tag != null)
                {
                    return tag.GetTagValue("RecipientAddress").ToString();
                }
                else
                    return string.Empty;
            }
            set
            {
                TagGroups pTagGroups = new TagGroups(_BusinessCore, "E3B725FC-3476-4C6D-B6AB-17559C01321C", 1, true);
                Tag tag = pTagGroups.Tags.FindTag("MailBasic");
                tag.SetTagValue("RecipientAddress", value);
            }
        }
        public string MerchantSenderEmail
        {
            get
            {
                // Uses the same tag and tag group as MerchantRecipientEmail, with the
                // SenderAddress value.
                Tag tag = new Tag(_BusinessCore, "MailBasic");
                if (tag != null)
                {
                    return tag.GetTagValue("SenderAddress").ToString();
                }
                else
                    return string.Empty;
            }
            set
            {
                TagGroups pTagGroups = new TagGroups(_BusinessCore, "E3B725FC-3476-4C6D-B6AB-17559C01321C", 1, true);
                Tag tag = pTagGroups.Tags.FindTag("MailBasic");
                tag.SetTagValue("SenderAddress", value);
            }
        }
    }
}
