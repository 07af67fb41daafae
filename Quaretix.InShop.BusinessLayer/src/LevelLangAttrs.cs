using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Levels;
using Attributes = Quaretix.InShop.MicroCore.Catalogue.Levels.LevelLangAttributes;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Represents language dependent info od category pages
    /// </summary>
    public class LevelLangAttrs : BaseBusinessObject
	{

		#region Attributes
		Attributes _Attributes;
		/// <summary>
		/// Name of the level
		/// </summary>
		[ExchangeAttrs(true)]
		public string Name{
			get{
				 CheckAttributes("Name");
				return _Attributes.Name;
				 }
			set{_Attributes.Name=SetAttrribute (_Attributes.Name,value);}
			}
        
        
        public String GetLangCode()
            {
            // Loads the Language property, so this can need a read of the related language.
            return Language.Code;
            }
		/// <summary>
		/// Keywords to be served for the search engines
		/// </summary>
		[ExchangeAttrs(true)]
		public string Keywords{
			get{
				 CheckAttributes("Keywords");
				return _Attributes.Keywords;
				 }
			set{_Attributes.Keywords=SetAttrribute (_Attributes.Keywords,value);}
			}

		/// <summary>
		/// Banner's path. The banner will be displayed on the category's page
		/// </summary>
		[ExchangeAttrs(true)]
		public string Banner{
			get{
				 CheckAttributes("Banner");
				return _Attributes.Banner;
				 }
			set{_Attributes.Banner=SetAttrribute (_Attributes.Banner,value);}
			}

		/// <summary>
		/// Banner's unique id. The banner will be displayed on the category's page
		/// </summary>
		[ExchangeAttrs(true)]
		public string IDBanner{
			get{
				 CheckAttributes("IDBanner");
				return _Attributes.IDBanner;
				 }
			set{_Attributes.IDBanner=SetAttrribute (_Attributes.IDBanner,value);}
			}

		/// <summary>
		/// Tells whether the category is visible for the customer or not.
		/// </summary>
		[ExchangeAttrs(true)]
		public bool Disabled{
			get{
				 CheckAttributes("Disabled");
				return _Attributes.Disabled;
				 }
			set{_Attributes.Disabled=SetAttrribute (_Attributes.Disabled,value);}
			}

		/// <summary>
		/// The category's short description
		/// </summary>
		[ExchangeAttrs(true)]
		public string Description{
			get{
				 CheckAttributes("Description");
				return _Attributes.Description;
				 }
			set{_Attributes.Description=SetAttrribute (_Attributes.Description,value);}
			}

		/// <summary>
		/// The category's extended description
		/// </summary>
		[ExchangeAttrs(true)]
		public string EnhancedDescription{
			get{
				 CheckAttributes("EnhancedDescription");
				return _Attributes.EnhancedDescription;
				 }
			set{_Attributes.EnhancedDescription=SetAttrribute (_Attributes.EnhancedDescription,value);}
			}

		/// <summary>
		/// Friendly URL part of the category - it overrides the default URL part used
		/// </summary>
		public string FriendlyName{
			get{
				 CheckAttributes("FriendlyName");
				return _Attributes.FriendlyName;
				 }
			set{_Attributes.FriendlyName=SetAttrribute (_Attributes.FriendlyName,value);}
			}

		/// <summary>
		/// Automatically created friendly URL part of the category - it gets to effect in case FriendlyName parameter is empty 
		/// </summary>
		public string AutoFriendlyName{
			get{
				 CheckAttributes("AutoFriendlyName");
				return _Attributes.AutoFriendlyName;
				 }
			set{_Attributes.AutoFriendlyName=SetAttrribute (_Attributes.AutoFriendlyName,value);}
			}

		/// <summary>
		/// Title of the category's page
		/// </summary>
		public string Title{
			get{
				 CheckAttributes("Title");
				return _Attributes.Title;
				 }
			set{_Attributes.Title=SetAttrribute (_Attributes.Title,value);}
			}

		/// <summary>
		/// Page description of the category
		/// </summary>
		public string PageDescription{
			get{
				 CheckAttributes("PageDescription");
				return _Attributes.PageDescription;
				 }
			set{_Attributes.PageDescription=SetAttrribute (_Attributes.PageDescription,value);}
			}

		/// <summary>
		/// Generic text field enabling the user to place the text he can use later. eg. for styles (see attributes on StyleAspx.dll web)
		/// </summary>
		public string Text1{
			get{
				 CheckAttributes("Text1");
				return _Attributes.Text1;
				 }
			set{_Attributes.Text1=SetAttrribute (_Attributes.Text1,value);}
			}

		/// <summary>
		/// Generic text field enabling the user to place the text he can use later. eg. for styles (see attributes on StyleAspx.dll web)
		/// </summary>
		public string Text2{
			get{
				 CheckAttributes("Text2");
				return _Attributes.Text2;
				 }
			set{_Attributes.Text2=SetAttrribute (_Attributes.Text2,value);}
			}

		/// <summary>
		/// Generic text field enabling the user to place the text he can use later. eg. for styles (see attributes on StyleAspx.dll web)
		/// </summary>
		public string Text3{
			get{
				 CheckAttributes("Text3");
				return _Attributes.Text3;
				 }
			set{_Attributes.Text3=SetAttrribute (_Attributes.Text3,value);}
			}

		/// <summary>
		/// Generic text field enabling the user to place the text he can use later. eg. for styles (see attributes on StyleAspx.dll web)
		/// </summary>
		public string Text4{
			get{
				 CheckAttributes("Text4");
				return _Attributes.Text4;
				 }
			set{_Attributes.Text4=SetAttrribute (_Attributes.Text4,value);}
			}

		/// <summary>
		/// Generic text field enabling the user to place the text he can use later. eg. for styles (see attributes on StyleAspx.dll web)
		/// </summary>
		public string Text5{
			get{
				 CheckAttributes("Text5");
				return _Attributes.Text5;
				 }
			set{_Attributes.Text5=SetAttrribute (_Attributes.Text5,value);}
			}

        /// <summary>
		/// Category's identificator
		/// </summary>
		public int IDLevel
            {
			get {
				 CheckAttributes("IDLevel");
				return _Attributes.IDLevel;
				 }
			}

		/// <summary>
		/// Language's identificator
		/// </summary>
		public int IDLanguage
            {
			get {
				 CheckAttributes("IDLanguage");
				return _Attributes.IDLanguage;
				 }
			}

        /// <summary>
        /// Internal Id - unused
        /// </summary>
        public int IDRow
            {
			get { return _Attributes.IDRow;}
			}

		#endregion
		private Level _Level;
		private Language _Language;
		/// <summary>
		/// Category the instance refers to
		/// </summary>
		 public Level Level{
			 get{
				return _Level=(Level)GetPropertyValue("Level",(BaseBusinessObject)_Level,this.IDLevel);
				}
			set{
                // The category can be set only while IDLevel is still int.MinValue; after that,
                // assignments are ignored without notice.
                if (_Attributes.IDLevel == int.MinValue) 
                _Level=(Level)SetProperty (_Level,value,ref _Attributes.IDLevel, value != null ? value.IDLevel: int.MinValue);
				}
			}

		/// <summary>
		/// Language of the category this instance refers to
		/// </summary>
		[ExchangeAttrs(true)]
		 public Language Language{
			 get{
				return _Language=(Language)GetPropertyValue("Language",(BaseBusinessObject)_Language,this.IDLanguage);
				}
			set{
                // Like Level, the language can be set only once, while IDLanguage is still
                // int.MinValue.
                if (_Attributes.IDLanguage == int.MinValue)	_Language=(Language)SetProperty (_Language,value,ref _Attributes.IDLanguage, value != null ? value.IDLanguage: int.MinValue);
				}
			}


		/// <summary>
		/// Returns attributes 
		/// </summary>
		protected override BaseAttributes Attributes
			{
			get
				{
				return _Attributes;
				}
			}

		/// <summary>
		/// Creates attributes
		/// </summary>
		protected override void CreateAttributes()
			{
			// Called by the base class. The null check keeps existing attributes from being
			// replaced.
			if(_Attributes==null)
				_Attributes=new Attributes();
			}

		/// <summary>
		/// Returns module to be used
		/// </summary>
		/// <returns>Module to be used for operations</returns>
		protected override BaseModule Get_Module()
			{
			return this._BusinessCore.MicroCore.Catalogue.Levels.Level;
			}


		#region Constructors

		/// <summary>
		/// Loads data from database with the specified primary key.
		/// </summary>
		/// <param name="inBusinessCore">Related core</param>
		/// <param name="PrimaryKey">Primary key specifying the object</param>
		public LevelLangAttrs(BusinessCore inBusinessCore, int PrimaryKey)
			:base(inBusinessCore, PrimaryKey)
            {
            }


		/// <summary>
		/// Creates an instance based on the data.
		/// </summary>
		/// <param name="inBusinessCore">Related core</param>
		/// <param name="Data">Loaded data</param>
		/// <param name="Property">Property</param>
		public LevelLangAttrs(BusinessCore inBusinessCore, ObjectData Data, string Property)
			:base(inBusinessCore, Data, Property)
            {
            }
        
        
        /// <summary>
        /// Creates an incetance without loading anything.
        /// Use Property to be assigned with the actual data
        /// </summary>
        /// <param name="inBusinessCore">Related core</param>
        internal LevelLangAttrs(BusinessCore inBusinessCore)
        :base(inBusinessCore)
			 {}
		/// <summary>
		/// Loads an instance with specified category and language.
		/// </summary>
		/// <param name="inBusinessCore">Core the object should belongs to.</param>
		/// <param name="inLevel">Category</param>
		/// <param name="inLanguage">Language</param>
		/// <param name="CreateNewIfNotExists">Creates a new instance if none exists.</param>
		internal LevelLangAttrs(BusinessCore inBusinessCore, Level inLevel, Language inLanguage, bool CreateNewIfNotExists)
		:base(inBusinessCore)
			{
			// Both objects are needed even when a new record is created, because their ids become
			// the foreign keys.
			if(inLevel==null || inLanguage==null)
				throw new ENullObject();
			// An id of int.MinValue means the category or language has not been stored yet, so
			// there is nothing to load.
			if (inLevel.IDLevel!=int.MinValue && inLanguage.IDLanguage!=int.MinValue)
				{
				try
					{
					this.LoadByForeignKeys(new string[]{"intIDLanguage" , "intIDLevel",}, new object[]{inLanguage.IDLanguage, inLevel.IDLevel,});
					}
				catch(EdbItmNotExists e)
					{
					// A missing row either becomes a new unsaved instance or passes the same
					// exception back to the caller.
					if (CreateNewIfNotExists)
						this.CreateNew(inLevel, inLanguage);
					else
						throw e;
					}
				}
			else
				{
				if (CreateNewIfNotExists)
					{
					CreateNew(inLevel,inLanguage);
					}
				else
					throw new EObjectNotInserted(); 
				}
			}

        /// <summary>
        /// Creates an instance with the specified key
        /// </summary>
        /// <param name="inBusinessCore">Related core</param>
        /// <param name="propertyInfos">Specifies the properties to be used as a primary key</param>
        /// <param name="KeyObjects">The key</param>
		public LevelLangAttrs(BusinessCore inBusinessCore,PropertyInfo[] propertyInfos,BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
            {
        	}
        
		/// <summary>
		/// Creates an instance with the specified key
		/// </summary>
		/// <param name="inBusinessCore">Related core</param>
		/// <param name="propertyInfos">Specifies the properties to be used as a primary key</param>
		/// <param name="KeyObjects">The key</param>
		public LevelLangAttrs(BusinessCore inBusinessCore,PropertyInfo[] propertyInfos,object[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
            {
            }
        
        #endregion

        #region Data Management
        /// <summary>
        /// Loads an instance with specified category and language.
        /// </summary>
        /// <param name="inLevel">Category.</param>
        /// <param name="inLanguage">Language.</param>
        /// <param name="CreateNewIfNotExists">Creates a new instance if none exists.</param>
        private void LoadByBindObjects(Level inLevel, Language inLanguage, bool CreateNewIfNotExists)
            {
			RESULT_STATE state = RESULT_STATE.FAILED;
            // The cache maps (level, language) to a primary key, so a repeat call loads by key and
            // skips the lookup procedure.
            int priKeyFromCache = this.LoadPrimaryKeyForBindsFromCache(inLevel.IDLevel, inLanguage.IDLanguage);
            if (priKeyFromCache == int.MinValue)
                {
                BaseData dataMicroCore = this.AssignDataToMicroCore();
                LevelModule module = (LevelModule)this.Get_Module();
                SimpleProcedure procedure = this.GetProcedure("ByBindObjects");
				state=module.ReadLevelLangAttrsByLevelAndLanguage(inLevel.IDLevel, inLanguage.IDLanguage, procedure.SqlName, dataMicroCore);

				if (state==RESULT_STATE.FINISHED)
					{
					// The procedure's table mapping has to be in place before the prefix and
					// primary key are read from the result.
					dataMicroCore.Data.Tables = procedure.MappedTables;
					this._Prefix = GetDataPrefix(dataMicroCore);
					this.SetPrimaryKey(dataMicroCore.Data);
					this._Language = inLanguage;
					this._Level = inLevel;
					// The key is cached only after SetPrimaryKey, so the value stored is the key
					// that was just loaded.
					this.SavePrimaryKeyForBindsFromCache(inLevel.IDLevel, inLanguage.IDLanguage);
					this.SaveDataToCache(dataMicroCore.Data);
					}
				else if (state==RESULT_STATE.DBITEMNOTEXISTS && CreateNewIfNotExists)
					this.CreateNew(inLevel,inLanguage);
				else
					throw  _BusinessCore.GetExceptionByResult (state);
                }
            else
                {
                this.LoadByPrimaryKey(priKeyFromCache);
                }
            }

        private void CreateNew(Level inLevel, Language inLanguage)
            {
            this._Language = inLanguage;
            this._Level = inLevel;
            this._Attributes.IDLanguage = inLanguage.IDLanguage;
            this._Attributes.IDLevel = inLevel.IDLevel;
            // Only the ids and the INSERTED state are set; nothing is written until the object is
            // saved.
            this._SaveState = EnumSaveState.INSERTED;
        }

        /// <summary>
        /// Returns the cached primary key for the category and language
        /// </summary>
        /// <param name="IDLevel">Category's id</param>
        /// <param name="IDLanguage">Language's id</param>
        /// <returns>The primary key or int.MinValue if not cached</returns>
        private int LoadPrimaryKeyForBindsFromCache(int IDLevel, int IDLanguage)
            {
            // The key is per runtime type, and the entry is "IDLevel__IDLanguage", e.g. level 12
            // and language 3 give "12__3".
            string cacheKey = string.Format("$$__{0}_ByBinds_&_", this.GetType().ToString().ToUpper());
            object cached = _BusinessCore.Cache.Get(cacheKey, IDLevel.ToString() + "__" + IDLanguage.ToString(), 0, 0, 0, 0, 0);
            // Anything that is not an int, including a missing entry, counts as not cached.
            if (cached != null && cached is int)
                return (int)cached;
            else
                return int.MinValue;
            }

        /// <summary>
        /// Stores the primary key for the category and language to the cache for 20 minutes
        /// </summary>
        /// <param name="IDLevel">Category's id</param>
        /// <param name="IDLanguage">Language's id</param>
        private void SavePrimaryKeyForBindsFromCache(int IDLevel, int IDLanguage)
            {
            string cacheKey = string.Format("$$__{0}_ByBinds_&_", this.GetType().ToString().ToUpper());
            // Shares its key layout with LoadPrimaryKeyForBindsFromCache and expires after 20
            // minutes.
            _BusinessCore.Cache.Add(cacheKey, IDLevel.ToString() + "__" + IDLanguage.ToString(), Attributes.GetPrimaryKey(), 0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20));
            }

        /// <summary>
        /// On atempt to save the object an locking for SEO atributes is set
        /// </summary>
        /// <param name="CheckVersion">Check that the attributes are not outdated.</param>
		protected override void SaveAttrs(bool CheckVersion)
			{
			if(this.SaveState != EnumSaveState.UNCHANGED)
                {
                // Friendly names are generated before the base save, so the generated values are
                // saved with the rest of the record. This is skipped when no manager is set or
                // generation is switched off.
                if (this._BusinessCore.FriendlyUrlManager != null && !this._BusinessCore.GenerateAutoFriendlyNameDisabled)
                    this._BusinessCore.FriendlyUrlManager.GenerateAutoFriendlyNames(this);
                }
            base.SaveAttrs(CheckVersion);
			}
        #endregion
        #region Support for optimizing fieldinfo retrieval

        private static object _initLock = new object();

        /// <summary>
        /// Initializes _attrFieldInfos and _shortAttrFieldInfos
        /// </summary>
        /// <param name="onlyShortData"></param>
        /// <returns></returns>
        private static EnhFieldInfo[] initAttrFieldInfos(bool onlyShortData)
            {
            // speed up by avoiding unnecesary reflection
            if (_initLock == null) _initLock = new object();
            // The same lock also guards GetConfig.
            lock (_initLock)
                {
                List<EnhFieldInfo> result = new List<EnhFieldInfo>();
                Type attrType = typeof(Attributes);
                FieldInfo[] fieldInfos = attrType.GetFields();
                foreach (FieldInfo fInfo in fieldInfos)
                    {
                    // The short set keeps only the ids, the name and the friendly-URL fields; the
                    // full set takes every public field.
                    if (!onlyShortData
                     || fInfo.Name == "Name"
                     || fInfo.Name == "IDLevel"
                     || fInfo.Name == "IDLanguage"
                     || fInfo.Name == "IDRow"
                     || fInfo.Name == "FriendlyName"
                     || fInfo.Name == "AutoFriendlyName")
                        {
                        EnhFieldInfo info = new EnhFieldInfo(fInfo);
                        result.Add(info);
                        }
                    }
                return result.ToArray();
                }
            }

        // store fieldinfo from both initializations as static
        private static EnhFieldInfo[] _attrFieldInfos = initAttrFieldInfos(false);
        /// <summary>
        /// Static initializers run in textual order, so _initLock already exists when both of these
        /// arrays are built.
        /// </summary>
        private static EnhFieldInfo[] _shortAttrFieldInfos = initAttrFieldInfos(true);

        /// <summary>
        /// Returns sequence of field infos
        /// </summary>
        protected override IEnumerable<FieldInfo> GetAttributeFields()
            {
            // Data loaded in short form is mapped through the short field list only, so the other
            // fields keep their defaults.
            if (_ObjectData != null && _ObjectData.OnlyShortData)
                return _shortAttrFieldInfos;
            else
                return _attrFieldInfos;
            }

        private static BusinessObjectConfig _config;
        /// <summary>
        /// Thread safe config access
        /// </summary>
        /// <returns></returns>
        public override BusinessObjectConfig GetConfig()
            {
            // Checked once before the lock and not again inside it, so two threads can both call
            // base.GetConfig; the last result is kept.
            if (_config == null)
                lock (_initLock)
                    _config = base.GetConfig();

            return _config;
            }

        /// <summary>
        /// Optimized direct setting of attributes (instad of evaluation through reflection)
        /// </summary>
        /// <param name="fInfo"></param>
        /// <param name="colData"></param>
        protected override void SetAttributeValue(FieldInfo fInfo, object colData)
            {
            if (fInfo.FieldType != typeof(string))
                base.SetAttributeValue(fInfo, colData);
            else
                {
                String stringVal = String.Empty;

                // Any value that is not a string, including a database null, is stored as an empty
                // string, never as null.
                if (colData is string)
                    stringVal = (string)colData;

                // Fields are assigned directly to avoid reflection. A string field not listed here
                // gets no value at all, so a new string attribute needs its own case.
                switch (fInfo.Name)
                    {
                    case "Name":
                    _Attributes.Name = stringVal;
                    break;

                    case "Description":
                    _Attributes.Description = stringVal;
                    break;

                    case "Keywords":
                    _Attributes.Keywords = stringVal;
                    break;

                    case "EnhancedDescription":
                    _Attributes.EnhancedDescription = stringVal;
                    break;

                    case "Title":
                    _Attributes.Title = stringVal;
                    break;

                    case "PageDescription":
                    _Attributes.PageDescription = stringVal;
                    break;
            
                        case "FriendlyName":
                        _Attributes.FriendlyName = stringVal;
                        break;

                        case "AutoFriendlyName":
                        _Attributes.AutoFriendlyName = stringVal;
                        break;

                    case "Text1":
                    _Attributes.Text1 = stringVal;
                    break;

                    case "Text2":
                    _Attributes.Text2 = stringVal;
                    break;

                    case "Text3":
                    _Attributes.Text3 = stringVal;
                    break;

                    case "Text4":
                    _Attributes.Text4 = stringVal;
                    break;

                    case "Text5":
                    _Attributes.Text5 = stringVal;
                    break;

                    case "Banner":
                    _Attributes.Banner = stringVal;
                    break;

                    case "IDBanner":
                    _Attributes.IDBanner = stringVal;
                    break;
                    }
                }
            }
        #endregion
    }
}
