/*
 * Models a poll as a persisted business object whose non-language data sits in EnquiryAttributes:
 * a visibility flag and date window, a captcha flag, a show-result flag and ten integer counters.
 * Enquiry exposes each attribute through properties that check the attribute before reading and
 * record changes through SetAttrribute. The title, the question and ten answer texts live in
 * per-language rows held in a lazily created collection. Text reads use the active-language row
 * and fall back to the default-language row. Sum and MaxValue are computed once from the counters,
 * Enabled derives availability from the date window or the flag, and CheckEnquiry validates every
 * language row before use.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;

namespace Quaretix.InShop.Modules.Enquiry
{
    /// <summary>
    ///Předek pro Attributes
    ///</summary>
    public class EnquiryAttributes :  ISObjectBaseAttributes
    {
        #region "Konverze na objekt"

            protected BusinessCore _BusinessCore;
            /// <summary>
            /// The record's key is IDEnquiry, so the base class reads and writes the primary key
            /// through this field.
            /// </summary>
            public override int GetPrimaryKey()
            {
                return IDEnquiry;
            }

            public override void SetPrimaryKey(int Value)
            {
                IDEnquiry=Value;
            }    
      #endregion

        #region "Položky"       
               
                
        /// <summary>
        /// Int32.MinValue marks an integer that has not been set; CalcSum adds only counts above
        /// zero, so an unset counter adds nothing to Sum.
        /// </summary>
        public int IDEnquiry = Int32.MinValue;
        
        public int Period = Int32.MinValue;
        
        public bool ShowResult = false;
        
        /// <summary>
        /// A new object starts with Captcha on and with ShowResult and Visibility off.
        /// </summary>
        public bool Captcha = true;
        
        public bool Visibility = false;
        
        /// <summary>
        /// DBEngine.DATETIME_NULL_VALUE marks a missing bound; when both bounds are missing,
        /// Enabled decides from the Visibility flag alone.
        /// </summary>
        public DateTime VisibilityFrom = DBEngine.DATETIME_NULL_VALUE;
        
        public DateTime VisibilityTo = DBEngine.DATETIME_NULL_VALUE;
        
        /// <summary>
        /// Ten vote counters, each read by CalcSum and reset on the server by ResetCount.
        /// </summary>
        public int Count1 = Int32.MinValue;
        
        public int Count2 = Int32.MinValue;
        
        public int Count3 = Int32.MinValue;
        
        public int Count4 = Int32.MinValue;
        
        public int Count5 = Int32.MinValue;
        
        public int Count6 = Int32.MinValue;
        
        public int Count7 = Int32.MinValue;
        
        public int Count8 = Int32.MinValue;
        
        public int Count9 = Int32.MinValue;
        
        public int Count10 = Int32.MinValue;
        private string Language = null;
        #endregion
     }	

    /// <summary>
    ///Třída Enquiry
    /// </summary>
    public class Enquiry : ISObjectBase
    {
        /// <summary>
        /// Result of CheckEnquiry, naming the first text missing in a language row, or NONE when
        /// every row passes.
        /// </summary>
        public enum EnumMissingAttribute
        {
            NONE = 0,
            TITLE = 1,
            QUESTION = 2,
            ANSWER = 3,
        }

        /// <summary>
        /// Result of Enabled: ACTUAL is shown now, PREPARE has not started, ALREADYDISPLAYED has
        /// ended, NOTDISPLAY is hidden.
        /// </summary>
        public enum EnumEnquiryAvailability
        {
            ACTUAL = 0,
            PREPARE = 1,
            NOTDISPLAY = 2,
            ALREADYDISPLAYED = 3,
        }

        /// <summary>
        /// Object type passed to the base constructor by the constructors that take neither a key
        /// nor object data.
        /// </summary>
        public const int ENQUIRY_ISOBJECTTYPE = 6010;
        /// <summary>
        /// Cached results of CalcSum, read only through Sum and MaxValue once _CalcValue is set.
        /// </summary>
        private int _Sum;
        private int _MaxValue;

        #region ".ctors"
        /// <summary>
        /// The single attribute holder; the Attributes override hands this same instance to the
        /// base class, so base loading and saving act on the fields the properties read.
        /// </summary>
        private EnquiryAttributes _Attributes = new EnquiryAttributes();
        protected override BaseAttributes Attributes
        {
            get { 
                return _Attributes;
            }
        }
       
        #endregion

        #region "Properties"
        
        /// <summary>
        /// Each property getter calls CheckAttributes with its own name before reading the field,
        /// and each setter stores whatever SetAttrribute returns for the old and new value.
        /// </summary>
        public int IDEnquiry
        {
            get
            {
                CheckAttributes("IDEnquiry");
                return  _Attributes.IDEnquiry;
            }
            set {  _Attributes.IDEnquiry = SetAttrribute(_Attributes.IDEnquiry, value);}
        }
        
        public int Period
        {
            get
            {
                CheckAttributes("Period");
                return  _Attributes.Period;
            }
            set {  _Attributes.Period = SetAttrribute(_Attributes.Period, value);}
        }
        
        public bool ShowResult
        {
            get
            {
                CheckAttributes("ShowResult");
                return  _Attributes.ShowResult;
            }
            set {  _Attributes.ShowResult = SetAttrribute(_Attributes.ShowResult, value);}
        }
        
        public bool Captcha
        {
            get
            {
                CheckAttributes("Captcha");
                return  _Attributes.Captcha;
            }
            set {  _Attributes.Captcha = SetAttrribute(_Attributes.Captcha, value);}
        }
        
        public bool Visibility
        {
            get
            {
                CheckAttributes("Visibility");
                return  _Attributes.Visibility;
            }
            set {  _Attributes.Visibility = SetAttrribute(_Attributes.Visibility, value);}
        }
        
        public DateTime VisibilityFrom
        {
            get
            {
                CheckAttributes("VisibilityFrom");
                return  _Attributes.VisibilityFrom;
            }
            set {  _Attributes.VisibilityFrom = SetAttrribute(_Attributes.VisibilityFrom, value);}
        }
        
        public DateTime VisibilityTo
        {
            get
            {
                CheckAttributes("VisibilityTo");
                return  _Attributes.VisibilityTo;
            }
            set {  _Attributes.VisibilityTo = SetAttrribute(_Attributes.VisibilityTo, value);}
        }
        
        /// <summary>
        /// Counter properties follow the same pattern; CalcSum reads all ten through these getters,
        /// so each read passes through CheckAttributes.
        /// </summary>
        public int Count1
        {
            get
            {
                CheckAttributes("Count1");
                return  _Attributes.Count1;
            }
            set {  _Attributes.Count1 = SetAttrribute(_Attributes.Count1, value);}
        }
        
        public int Count2
        {
            get
            {
                CheckAttributes("Count2");
                return  _Attributes.Count2;
            }
            set {  _Attributes.Count2 = SetAttrribute(_Attributes.Count2, value);}
        }
        
        public int Count3
        {
            get
            {
                CheckAttributes("Count3");
                return  _Attributes.Count3;
            }
            set {  _Attributes.Count3 = SetAttrribute(_Attributes.Count3, value);}
        }
        
        public int Count4
        {
            get
            {
                CheckAttributes("Count4");
                return  _Attributes.Count4;
            }
            set {  _Attributes.Count4 = SetAttrribute(_Attributes.Count4, value);}
        }
        
        public int Count5
        {
            get
            {
                CheckAttributes("Count5");
                return  _Attributes.Count5;
            }
            set {  _Attributes.Count5 = SetAttrribute(_Attributes.Count5, value);}
        }
        
        public int Count6
        {
            get
            {
                CheckAttributes("Count6");
                return  _Attributes.Count6;
            }
            set {  _Attributes.Count6 = SetAttrribute(_Attributes.Count6, value);}
        }
        
        public int Count7
        {
            get
            {
                CheckAttributes("Count7");
                return  _Attributes.Count7;
            }
            set {  _Attributes.Count7 = SetAttrribute(_Attributes.Count7, value);}
        }
        
        public int Count8
        {
            get
            {
                CheckAttributes("Count8");
                return  _Attributes.Count8;
            }
            set {  _Attributes.Count8 = SetAttrribute(_Attributes.Count8, value);}
        }
        
        public int Count9
        {
            get
            {
                CheckAttributes("Count9");
                return  _Attributes.Count9;
            }
            set {  _Attributes.Count9 = SetAttrribute(_Attributes.Count9, value);}
        }
        
        public int Count10
        {
            get
            {
                CheckAttributes("Count10");
                return  _Attributes.Count10;
            }
            set {  _Attributes.Count10 = SetAttrribute(_Attributes.Count10, value);}
        }
        
        #endregion

        #region "Methods"

        /// <summary>
        /// Supplies the module that LoadValidEnquiry uses to send its read request.
        /// </summary>
        protected override BaseModule Get_Module()
        {
            return this._BusinessCore.MicroCore.Bases.BaseModule;
      } 
  
        /// <summary>
        /// Scans all ten counters once and caches both their total and their largest value. For
        /// example, counts 5, unset, 0 and 12 give Sum 17 and MaxValue 12; with no positive count
        /// both stay 0.
        /// </summary>
        public void CalcSum()
        {
            // Both totals are cleared first, so a repeated call recomputes rather than adds to the
            // previous result; MaxValue starting at 0 means it is never negative.
            _Sum = 0;
            _MaxValue = 0;
            if(Count1 > 0)
            {
                _Sum += Count1;
                if (Count1 > _MaxValue) _MaxValue = Count1;
            }
            if (Count2 > 0)
            {
                _Sum += Count2;
                if (Count2 > _MaxValue) _MaxValue = Count2;
            }
            if (Count3 > 0)
            {
                _Sum += Count3;
                if (Count3 > _MaxValue) _MaxValue = Count3;
            }
            if (Count4 > 0)
            {
                _Sum += Count4;
                if (Count4 > _MaxValue) _MaxValue = Count4;
            }
            if (Count5 > 0)
            {
                _Sum += Count5;
                if (Count5 > _MaxValue) _MaxValue = Count5;
            }
            if (Count6 > 0)
            {
                _Sum += Count6;
                if (Count6 > _MaxValue) _MaxValue = Count6;
            }
            if (Count7 > 0)
            {
                _Sum += Count7;
                if (Count7 > _MaxValue) _MaxValue = Count7;
            }
            if (Count8 > 0)
            {
                _Sum += Count8;
                if (Count8 > _MaxValue) _MaxValue = Count8;
            }
            if (Count9 > 0)
            {
                _Sum += Count9;
                if (Count9 > _MaxValue) _MaxValue = Count9;
            }
            if (Count10 > 0)
            {
                _Sum += Count10;
                if (Count10 > _MaxValue) _MaxValue = Count10;
            }
            // From now on Sum and MaxValue return the cached values. CalcSum is public, so a
            // caller that changes counters can call it again to refresh both.
            _CalcValue = true;
        }

        private bool _CalcValue=false;
        /// <summary>
        /// The first read of either Sum or MaxValue runs CalcSum, which fills both values.
        /// </summary>
        public int Sum
        {
            get
            {
                if (!_CalcValue) this.CalcSum();
                return _Sum;
            }         
        }


        /// <summary>
        /// Shares the _CalcValue flag with Sum, so after one of them has been read, the other needs
        /// no rescan.
        /// </summary>
        public int MaxValue
        {
            get
            {
                if (!_CalcValue) this.CalcSum();
                return _MaxValue;
            }
        }

        /// <summary>
        /// The enquiry's own row is saved first, then the language rows, which take a new poll's ID
        /// from it. The rows are skipped when the collection was never accessed.
        /// </summary>
        protected override void SaveAttrs(bool CheckVersion)
        {
            base.SaveAttrs(CheckVersion);
            if (_EnquiryLangAttrs != null) _EnquiryLangAttrs.SaveCollection(true);
        }

        /// <summary>
        /// Adds the language rows to the change state, so editing only a translated text still
        /// marks the enquiry for saving.
        /// </summary>
        protected override EnumSaveState GetPropertiesState() 
        {
            EnumSaveState res = base.GetPropertiesState();
            
            // When the collection reports any state other than UNCHANGED, the result becomes
            // UPDATED whatever the base returned; otherwise the base state is kept.
            res = (WriteCollectionToSaveInfos(_EnquiryLangAttrs, "EnquiryLangAttributes") == EnumSaveState.UNCHANGED) ? res : EnumSaveState.UPDATED;

            return res;
        }

        #endregion
        #region Enquiry Kolekce


        public EnquiryCollection _EnquiryCollection = null;
        #endregion
     #region Enquiry Kolekce
        /// <summary>
        /// Stays null until EnquiryLangAttrs is first read; SaveAttrs uses that null to skip saving
        /// the rows.
        /// </summary>
        private EnquiryLangAttrsCollection _EnquiryLangAttrs = null;
        
        [ExchangeAttrs(true, "Enquiry")]
        public EnquiryLangAttrsCollection EnquiryLangAttrs
        {
            get {
                // Built on first access with this enquiry as owner, so later reads and SaveAttrs
                // see the same instance.
                if (_EnquiryLangAttrs == null) _EnquiryLangAttrs = new EnquiryLangAttrsCollection(_BusinessCore, "EnquiryLangAttrs", this);
                return _EnquiryLangAttrs;
            }
               
        }

        /// <summary>
        /// Cached rows for the active and the default language. Either may stay null when no row
        /// exists, in which case its property tries loading again on each read.
        /// </summary>
        private EnquiryLangAttrs _SelectedEnquiryLangAttrs = null;
        private EnquiryLangAttrs _DefaultEnquiryLangAttrs = null;

        /// <summary>
        /// Loads an existing enquiry by its key.
        /// </summary>
        public Enquiry(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        {
        }

        /// <summary>
        /// With Valid true the object is filled straight away from the VALIDENQUIRY procedure; with
        /// false it stays an empty new object of this type.
        /// </summary>
        public Enquiry(BusinessCore inBusinessCore, bool Valid)
            : base(ENQUIRY_ISOBJECTTYPE, inBusinessCore)
        {
            if (Valid)
            {
                LoadValidEnquiry();
            }
            else
            {
            }
        }
        
        /// <summary>
        /// Builds the enquiry from object data already read for a parent, found under the given
        /// property path.
        /// </summary>
        public Enquiry(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        {
        }

        /// <summary>
        /// Creates an empty new enquiry of this object type.
        /// </summary>
        public Enquiry(BusinessCore inBusinessCore)
            : base(ENQUIRY_ISOBJECTTYPE, inBusinessCore)
        {
        }

        /// <summary>
        /// Runs the configured VALIDENQUIRY procedure with the active and default language IDs and
        /// fills this object from the returned data. Any result other than FINISHED is turned into
        /// the exception the business core maps for it.
        /// </summary>
        protected void LoadValidEnquiry()
        {
            BaseModule mod = this.Get_Module();
            BusinessLayer.BusinessConfig.SimpleProcedure Procedure = GetProcedure("VALIDENQUIRY");
            string[] parsNames = new string[] { "intIDActiveLanguage", "intIDDefaultLanguage"  };
            // Reading IDLanguage from ActiveLanguage throws a NullReferenceException when no
            // active language is set.
            object[] parsValues = new object[] { _BusinessCore.ActiveLanguage.IDLanguage, _BusinessCore.GetDefaultLanguageID() };
            BaseData baseData = null;
            RESULT_STATE res = mod.ReadObjectRequest(parsNames, parsValues, ref baseData, Procedure.SqlName);
            if (res != RESULT_STATE.FINISHED) { throw _BusinessCore.GetExceptionByResult(res); }
            else
            {
                // The mapped table names are attached before the prefix and the key are read from
                // the same data, and the object is cached only after its key is set.
                baseData.Data.Tables = Procedure.MappedTables;
                _Prefix = GetDataPrefix(baseData);
                SetPrimaryKey(baseData.Data);
                SaveDataToCache(this._ObjectData);
            }
        }

        /// <summary>
        /// Loads by external ID within the given nest; InvokeErrorOnMissing is passed on to the
        /// base constructor, which decides how a missing record is reported.
        /// </summary>
        public Enquiry(BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing) : base (ENQUIRY_ISOBJECTTYPE, inBusinessCore, inExternalID,  NestID,  InvokeErrorOnMissing)
		{}

      /// <summary>
      /// Returns the row whose Language.Compare matches, or creates one and adds it to the
      /// collection. For example, calling it twice with the same language returns the same row, so
      /// this method never adds a second row for one language.
      /// </summary>
      public EnquiryLangAttrs AddNewEnquiryAttrs(Language inLanguage)
        {
            EnquiryLangAttrs loc = null;
            for (int i = 0; i < EnquiryLangAttrs.Count; i++)
            {
                if (EnquiryLangAttrs[i].Language.Compare(inLanguage))
                {
                    loc = EnquiryLangAttrs[i];
                    return loc;
                }
            }
            // The true flag marks the row as new, unlike the false flag SetLangAttrs uses to load
            // an existing row.
            loc = new EnquiryLangAttrs(_BusinessCore, this, inLanguage, true);
            EnquiryLangAttrs.Add(loc);
            return loc;
        }

        /// <summary>
        /// The language ID is compared on every read, so switching the active language loads the
        /// matching row; the result is null when that language has no row.
        /// </summary>
        public EnquiryLangAttrs SelectedEnquiryLangAttrs
        {
            get
            {
                if (_SelectedEnquiryLangAttrs == null || _SelectedEnquiryLangAttrs.IDLanguage != _BusinessCore.ActiveLanguage.IDLanguage) SetLangAttrs(_BusinessCore.ActiveLanguage);
                return _SelectedEnquiryLangAttrs;
            }
        }

        /// <summary>
        /// Only null is checked here, so once loaded this row is kept even if the default language
        /// later changes.
        /// </summary>
        public EnquiryLangAttrs DefaultEnquiryLangAttrs
        {
            get
            {
               
                if (_DefaultEnquiryLangAttrs == null) SetDefaultLangAttrs(_BusinessCore.GetDefaultLanguage());
                return _DefaultEnquiryLangAttrs;
            }
        }

        /// <summary>
        /// Looks first in the object data read with this enquiry, then loads the row for the given
        /// language directly. A row that is missing or not yet inserted leaves the field null
        /// instead of throwing.
        /// </summary>
        private void SetLangAttrs(Language language)
        {

            // Throws EActiveLanguageNotSet when no active language is set, even though the
            // language to load is passed in.
            if(_BusinessCore.ActiveLanguage == null)
                throw new EActiveLanguageNotSet();            

            if(_SelectedEnquiryLangAttrs == null || _SelectedEnquiryLangAttrs.IDLanguage != language.IDLanguage)
            {                
                String Property = GetThisPropertyName();
                // The path is relative to this object: an empty property name gives
                // SelectedEnquiryLangAttrs, and a name such as Items gives
                // Items.SelectedEnquiryLangAttrs.
                Property = (Property == String.Empty) ? "SelectedEnquiryLangAttrs" : Property + ".SelectedEnquiryLangAttrs";
               
                if(IsExistsPropertyObjectData(Property))
                {
                    try
                    {
                        _SelectedEnquiryLangAttrs = new EnquiryLangAttrs(_BusinessCore, _ObjectData, Property);
                    }
                    catch(EPrimaryKeyIsNull)
                    {
                        // Data without a key leaves the field null, so the direct load below runs
                        // instead.
                        _SelectedEnquiryLangAttrs = null;
                    }
                }

                // Also catches a row that came from object data but belongs to another language,
                // replacing it with a direct load.
                if(_SelectedEnquiryLangAttrs == null || _SelectedEnquiryLangAttrs.IDLanguage != language.IDLanguage)
                {
                    try
                    {
                        _SelectedEnquiryLangAttrs = new EnquiryLangAttrs(_BusinessCore, this, language, false);
                    }
                    catch(EObjectNotInserted)
                    {
                        _SelectedEnquiryLangAttrs = null;
                    }
                    catch(EdbItmNotExists)
                    {
                        _SelectedEnquiryLangAttrs = null;
                    }
                }
            }
        }

        /// <summary>
        /// Works like SetLangAttrs, except that the direct load runs only when no object data
        /// exists under the path. When that data yields no row or another language, the field keeps
        /// that result.
        /// </summary>
        private void SetDefaultLangAttrs(Language language)
        {
            if(_BusinessCore.ActiveLanguage == null)
                throw new EActiveLanguageNotSet();            

            if(_DefaultEnquiryLangAttrs == null || _DefaultEnquiryLangAttrs.IDLanguage != language.IDLanguage)
            {                
                String Property = GetThisPropertyName();
                Property = (Property == String.Empty) ? "DefaultEnquiryLangAttrs" : Property + ".DefaultEnquiryLangAttrs";
               
                if(IsExistsPropertyObjectData(Property))
                {
                    try
                    {
                        _DefaultEnquiryLangAttrs = new EnquiryLangAttrs(_BusinessCore, _ObjectData, Property);
                    }
                    catch(EPrimaryKeyIsNull)
                    {
                       _DefaultEnquiryLangAttrs = null;
                    }
                }
                else
                {
                    try
                    {
                        _DefaultEnquiryLangAttrs = new EnquiryLangAttrs(_BusinessCore, this, language, false);
                    }
                    catch(EObjectNotInserted)
                    {
                        _DefaultEnquiryLangAttrs = null;
                    }
                    catch(EdbItmNotExists)
                    {
                        _DefaultEnquiryLangAttrs = null;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the active-language text, then the default-language text, then null. The fallback
        /// applies only when no active-language row exists, so an empty Title in that row is
        /// returned as it is.
        /// </summary>
        public String Title
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Title;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Title;
                else
                    return null;
            }
            set
            {
                // A missing active-language row is created or reused through AddNewEnquiryAttrs
                // and cached, so several text setters share one row.
                if (SelectedEnquiryLangAttrs == null) _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);
                SelectedEnquiryLangAttrs.Title = value;
            }
        }

        public String Question
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Question;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Question;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null) _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);
                SelectedEnquiryLangAttrs.Question = value;
            }
        }

        /// <summary>
        /// Answer1 to Answer10 follow the same read fallback and write path as Title and Question.
        /// </summary>
        public String Answer1
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer1;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer1;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null) _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);
                SelectedEnquiryLangAttrs.Answer1 = value;
            }
        }

        public String Answer2
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer2;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer2;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null) _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);
                SelectedEnquiryLangAttrs.Answer2 = value;
            }
        }

        public String Answer3
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer3;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer3;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null) _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);
                SelectedEnquiryLangAttrs.Answer3 = value;
            }
        }

        public String Answer4
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer4;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer4;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null) _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);
                SelectedEnquiryLangAttrs.Answer4 = value;
            }
        }

        public String Answer5
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer5;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer5;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null) _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);
                SelectedEnquiryLangAttrs.Answer5 = value;
            }
        }

        public String Answer6
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer6;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer6;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null) _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);
                SelectedEnquiryLangAttrs.Answer6 = value;
            }
        }

        public String Answer7
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer7;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer7;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null) _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);
                SelectedEnquiryLangAttrs.Answer7 = value;
            }
        }

        public String Answer8
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer8;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer8;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null) _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);
                SelectedEnquiryLangAttrs.Answer8 = value;
            }
        }

        public String Answer9
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer9;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer9;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null) _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);
                SelectedEnquiryLangAttrs.Answer9 = value;
            }
        }

        public String Answer10
        {
            get
            {
                if (SelectedEnquiryLangAttrs != null)
                    return SelectedEnquiryLangAttrs.Answer10;
                else if (DefaultEnquiryLangAttrs != null)
                    return DefaultEnquiryLangAttrs.Answer10;
                else
                    return null;
            }
            set
            {
                if (SelectedEnquiryLangAttrs == null) _SelectedEnquiryLangAttrs = AddNewEnquiryAttrs(_BusinessCore.ActiveLanguage);
                SelectedEnquiryLangAttrs.Answer10 = value;
            }
        }

        /// <summary>
        /// A date window, when either bound is set, decides availability and the Visibility flag is
        /// ignored. A missing end counts as DateTime.MaxValue. For example, a start yesterday and
        /// no end gives ACTUAL, a start tomorrow gives PREPARE, and an end yesterday gives
        /// ALREADYDISPLAYED.
        /// </summary>
        public EnumEnquiryAvailability Enabled
        {
            get
            {
               
                if (VisibilityFrom != DBEngine.DATETIME_NULL_VALUE ||
                    VisibilityTo != DBEngine.DATETIME_NULL_VALUE)
                {
                    DateTime lVisibilityTo = (VisibilityTo == DBEngine.DATETIME_NULL_VALUE) ? DateTime.MaxValue : VisibilityTo;
                    if(VisibilityFrom < DateTime.Now && lVisibilityTo > DateTime.Now)
                        return EnumEnquiryAvailability.ACTUAL;
                    else
                    {
                        // NOTDISPLAY is left for cases such as a start exactly at the current
                        // moment, which fails the strict comparisons above.
                        if (lVisibilityTo < DateTime.Now)
                            return EnumEnquiryAvailability.ALREADYDISPLAYED;
                        else if (VisibilityFrom > DateTime.Now)
                            return EnumEnquiryAvailability.PREPARE;
                        else
                            return EnumEnquiryAvailability.NOTDISPLAY;
                    }
                }
                else
                {
                    // Without any dates the Visibility flag alone picks ACTUAL or NOTDISPLAY.
                    if (Visibility)
                        return EnumEnquiryAvailability.ACTUAL;
                    else
                        return EnumEnquiryAvailability.NOTDISPLAY;
                }
            }
        }

        /// <summary>
        /// Runs only when the save state is not INSERTED. It calls sp_update_ENQ_ResetCount with
        /// this ID and then removes the object from the cache, so the next load reads the new
        /// counts; the counters already held in this object are not changed.
        /// </summary>
        public void ResetCount()
        {
            if (_SaveState != EnumSaveState.INSERTED)
            {
                _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.StoredProcedure, "sp_update_ENQ_ResetCount", new SqlParameter[] { new SqlParameter("@intIDEnquiry", IDEnquiry) });
                RemoveFromCache();
            }
        }

        /// <summary>
        /// Counts the non-empty answer texts of a row; for example Yes, No and an empty third
        /// answer give 2.
        /// </summary>
        private int GetCount(EnquiryLangAttrs langAttrs)
        {
            int count = 0;
            if (!String.IsNullOrEmpty(langAttrs.Answer1)) count++;
            if (!String.IsNullOrEmpty(langAttrs.Answer2)) count++;
            if (!String.IsNullOrEmpty(langAttrs.Answer3)) count++;
            if (!String.IsNullOrEmpty(langAttrs.Answer4)) count++;
            if (!String.IsNullOrEmpty(langAttrs.Answer5)) count++;
            if (!String.IsNullOrEmpty(langAttrs.Answer6)) count++;
            if (!String.IsNullOrEmpty(langAttrs.Answer7)) count++;
            if (!String.IsNullOrEmpty(langAttrs.Answer8)) count++;
            if (!String.IsNullOrEmpty(langAttrs.Answer9)) count++;
            if (!String.IsNullOrEmpty(langAttrs.Answer10)) count++;
            return count;
        }

        /// <summary>
        /// Checks every language row and returns NONE with a null language when all rows pass or
        /// none exist. Each row reports only its first gap, in the order title, question, then
        /// fewer than two answers.
        /// </summary>
        public EnumMissingAttribute CheckEnquiry(out Language lang)
        {
            lang = null;
            EnumMissingAttribute res = EnumMissingAttribute.NONE;
            // The loop does not stop at a failure, so the result and lang come from the last
            // failing row; a later row that passes does not clear them.
            for (int i = 0; i < EnquiryLangAttrs.Count; i++)
            {
                if (String.IsNullOrEmpty(EnquiryLangAttrs[i].Title))
                {
                    lang = EnquiryLangAttrs[i].Language;
                    res = EnumMissingAttribute.TITLE;
                }
                else if (String.IsNullOrEmpty(EnquiryLangAttrs[i].Question))
                {
                    lang = EnquiryLangAttrs[i].Language;
                    res = EnumMissingAttribute.QUESTION;
                }
                else if (GetCount(EnquiryLangAttrs[i]) < 2)
                {
                    lang = EnquiryLangAttrs[i].Language;
                    res = EnumMissingAttribute.ANSWER;
                }
            }
            return res;
        }

     #endregion
    }

}

namespace Enquiry.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// One synchronized settings instance is created when the class is first used and is shared
        /// by all callers.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Returns that shared instance.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
