using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Implements functionality for working with PageIdentifiers.
    /// </summary>
    public class PageIdentifierAttributes : BaseAttributes
    {
        public int IDPageIdentifier = Int32.MinValue;
        public string Name = string.Empty;
        public int IDNativeModule = Int32.MinValue;
        public bool Default = false;
        public string Keyword = string.Empty;
        public string Description = string.Empty;

        #region public override int GetPrimaryKey()
        /// <summary>
        /// The primary key is IDPageIdentifier. It stays int.MinValue until it is loaded or set.
        /// </summary>
        public override int GetPrimaryKey()
        {
            return IDPageIdentifier;
        }
        #endregion

        #region public override void SetPrimaryKey(int Value)
        public override void SetPrimaryKey(int Value)
        {
            IDPageIdentifier = Value;
        }
        #endregion
    }

    /// <summary>
    /// Implements functionality for working with PageIdentifiers.
    /// </summary>
    public class PageIdentifier : BaseBusinessObject
    {
        private PageIdentifierAttributes _Attributes = new PageIdentifierAttributes();

        #region public PageIdentifier(BusinessCore inBusinessCore, int PrimaryKey)
        /// <summary>
        /// Class constructor with informations
        /// </summary>
        /// <param name="inBusinessCore">Instance of BusinessCore. BusinessCore is entry point to whole Business Layer.</param>
        /// <param name="PrimaryKey">Primary key from database.</param>
        public PageIdentifier(BusinessCore inBusinessCore, int PrimaryKey) : base(inBusinessCore, PrimaryKey) { }
        #endregion
        #region public PageIdentifier(BusinessCore inBusinessCore, ObjectData Data, string Property)
        /// <summary>
        /// Class constructor with informations
        /// </summary>
        /// <param name="inBusinessCore">Instance of BusinessCore. BusinessCore is entry point to whole Business Layer.</param>
        /// <param name="Data">Instance of ObjectData. ObjectData is object containig all DataSets corresponding to BusinessObject.</param>
        /// <param name="Property">Name of containing BusinessObject. If is empty string, object is at first level.</param>
        public PageIdentifier(BusinessCore inBusinessCore, ObjectData Data, string Property) : base(inBusinessCore, Data, Property) { }
        #endregion
        #region public PageIdentifier(BusinessCore inBusinessCore)
        /// <summary>
        /// Class constructor creating new object.
        /// </summary>
        /// <param name="inBusinessCore">Instance of BusinessCore. BusinessCore is entry point to whole Business Layer.</param>
        public PageIdentifier(BusinessCore inBusinessCore) : base(inBusinessCore) { }
        #endregion
        
        #region public PageIdentifier(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
        /// <summary>
        /// PageIdentifier class constructor
        /// </summary>
        /// <param name="inBusinessCore">Instance of BusinessCore. BusinessCore is entry point to whole Business Layer.</param>
        /// <param name="propertyInfos">Binding informations of BusiensObject.</param>
        /// <param name="KeyObjects">Array of BusinessObject.</param>
        public PageIdentifier(BusinessCore inBusinessCore, System.Reflection.PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects) : base(inBusinessCore, propertyInfos, KeyObjects) { }
        #endregion

        #region public PageIdentifier(BusinessCore inBusinessCore, string PageIdentName)
        /// <summary>
        /// PageIdentifier class constructor by PageIdentName
        /// </summary>
        /// <param name="inBusinessCore">Instance of BusinessCore. BusinessCore is entry point to whole Business Layer.</param>
        /// <param name="PageIdentName">Page Identifier name.</param>
        public PageIdentifier(BusinessCore inBusinessCore, string PageIdentName)
        {
            // This constructor does not call a base constructor with arguments, so the business
            // core is set by hand before loading. The load below reads it.
            _BusinessCore = inBusinessCore;
            LoadByPageIdentName(PageIdentName);
        }
        #endregion

        #region public PageIdentifier(BusinessCore inBusinessCore, bool DefaultBit)
        /// <summary>
        /// PageIdentifier class constructor by DefaultBit
        /// </summary>
        /// <param name="inBusinessCore">Instance of BusinessCore. BusinessCore is entry point to whole Business Layer.</param>
        /// <param name="DefaultBit">Bit marker for default PageIdentifier.</param>
        public PageIdentifier(BusinessCore inBusinessCore, bool DefaultBit)
        {
            _BusinessCore = inBusinessCore;
            LoadByDefaultBit(DefaultBit);
        }
        #endregion
        
        #region protected override BaseAttributes Attributes { get { return _Attributes; } }
        protected override BaseAttributes Attributes { get { return _Attributes; } }
        #endregion

        /// <summary>
        /// First looks for a key cached under the name. A cached key loads through the primary key.
        /// Otherwise the row is read by name, and both its key and its data are cached. A failed
        /// read throws, and nothing is cached for it.
        /// </summary>
        protected void LoadByPageIdentName(string PageIdentName)
        {
            RESULT_STATE result;
            int iPk = LoadPrimaryKeyForPageIdentNameFromCache(PageIdentName);
            // int.MinValue means nothing was cached, because the cache lookup returns it for a
            // miss.
            if (iPk == Int32.MinValue)
            {
                BaseData inAndOutParams = base.AssignDataToMicroCore();
                Quaretix.InShop.MicroCore.LayoutModule LayoutModule = new Quaretix.InShop.MicroCore.LayoutModule(_BusinessCore.MicroCore);
                BusinessLayer.BusinessConfig.SimpleProcedure proc = base.GetProcedure("PageIdentName");
                result = LayoutModule.ReadPageIdentByName(PageIdentName, ref inAndOutParams, proc.SqlName);
                if (result == RESULT_STATE.FINISHED)
                {
                    // The key is set from the data before it is cached, because
                    // SavePrimaryKeyForPageIdentNameToCache reads the key from the attributes.
                    inAndOutParams.Data.Tables = proc.MappedTables;
                    _Prefix = GetDataPrefix(inAndOutParams);
                    base.SetPrimaryKey(inAndOutParams.Data);
                    SavePrimaryKeyForPageIdentNameToCache(PageIdentName);
                    SaveDataToCache(inAndOutParams.Data);
                }
                else
                    throw _BusinessCore.GetExceptionByResult(result);
            }
            else
                base.LoadByPrimaryKey(iPk);
        }
        /// <summary>
        /// This works the same way as loading by name, except the cache entry is keyed by the
        /// flag's text, "True" or "False".
        /// </summary>
        protected void LoadByDefaultBit(bool DefaultBit)
        {
            RESULT_STATE result;
            int iPk = LoadPrimaryKeyForDefaultBitFromCache(DefaultBit);
            if (iPk == Int32.MinValue)
            {
                BaseData inAndOutParams = base.AssignDataToMicroCore();
                Quaretix.InShop.MicroCore.LayoutModule LayoutModule = new Quaretix.InShop.MicroCore.LayoutModule(_BusinessCore.MicroCore);
                BusinessLayer.BusinessConfig.SimpleProcedure proc = base.GetProcedure("DefaultBit");
                result = LayoutModule.ReadPageIdentByDefaultBit(DefaultBit, ref inAndOutParams, proc.SqlName);
                if (result == RESULT_STATE.FINISHED)
                {
                    inAndOutParams.Data.Tables = proc.MappedTables;
                    _Prefix = GetDataPrefix(inAndOutParams);
                    base.SetPrimaryKey(inAndOutParams.Data);
                    SavePrimaryKeyForDefaultBitToCache(DefaultBit);
                    SaveDataToCache(inAndOutParams.Data);
                }
                else
                    throw _BusinessCore.GetExceptionByResult(result);
            }
            else
                base.LoadByPrimaryKey(iPk);
        }        
        /// <summary>
        /// The entry goes into the cache group "$$__&lt;TYPE&gt;_ByPageIdentName_&amp;_", where
        /// TYPE is the runtime type name in upper case, and it expires after 20 minutes. For
        /// example, a PageIdentifier called "Home" is stored under
        /// "$$__QUARETIX.INSHOP.LAYOUTMODULE.PAGEIDENTIFIER_ByPageIdentName_&amp;_" with the key
        /// "Home". GetType on base still returns the runtime type, so each subclass gets its own
        /// group.
        /// </summary>
        protected void SavePrimaryKeyForPageIdentNameToCache(string PageIdentName)
        {
            string thisType = base.GetType().ToString().ToUpper();
            thisType = string.Format("$$__{0}_ByPageIdentName_&_", thisType);
            _BusinessCore.Cache.Add(thisType, PageIdentName, Attributes.GetPrimaryKey(), 0, 0, 0, 0, 0, 3, System.DateTime.Now.AddMinutes(20));
        }        
        /// <summary>
        /// This returns int.MinValue when the entry is missing or is not an int.
        /// </summary>
        protected int LoadPrimaryKeyForPageIdentNameFromCache(string PageIdentName)
        {
            string thisType = base.GetType().ToString().ToUpper();
            thisType = string.Format("$$__{0}_ByPageIdentName_&_", thisType);
            object pk = _BusinessCore.Cache.Get(thisType, PageIdentName, 0, 0, 0, 0, 0);
            if (pk != null && pk is int)
                return (int)pk;
            else
                return Int32.MinValue;
        }

        /// <summary>
        /// This uses its own cache group, separate from the name group, so a name of "True" cannot
        /// collide with the default flag.
        /// </summary>
        protected void SavePrimaryKeyForDefaultBitToCache(bool DefaultBit)
        {
            string thisType = base.GetType().ToString().ToUpper();
            thisType = string.Format("$$__{0}_ByDefaultBit_&_", thisType);
            _BusinessCore.Cache.Add(thisType, DefaultBit.ToString(), Attributes.GetPrimaryKey(), 0, 0, 0, 0, 0, 3, System.DateTime.Now.AddMinutes(20));
        }
        protected int LoadPrimaryKeyForDefaultBitFromCache(bool DefaultBit)
        {
            string thisType = base.GetType().ToString().ToUpper();
            thisType = string.Format("$$__{0}_ByDefaultBit_&_", thisType);
            object pk = _BusinessCore.Cache.Get(thisType, DefaultBit.ToString(), 0, 0, 0, 0, 0);
            if (pk != null && pk is int)
                return (int)pk;
            else
                return Int32.MinValue;
        }


        #region public int IDPageIdentifier { get {...} }
        /// <summary>
        /// Identifier of PageIdentifier in database.
        /// </summary>
        public int IDPageIdentifier
        {
            get
            {
                this.CheckAttributes("IDPageIdentifier");
                return _Attributes.IDPageIdentifier;
            }
        }        
        #endregion

        #region public string Name { get { return _Attributes.Name; } set { _Attributes.Name = this.SetAttrribute(_Attributes.Name, value); } }
        /// <summary>
        /// Name of PageIdentifier.
        /// </summary>
        public string Name
        {
            get
            {
                this.CheckAttributes("Name");
                return _Attributes.Name;
            }
            set { _Attributes.Name = this.SetAttrribute(_Attributes.Name, value); }
        }
        #endregion

        #region public int IDNativeModule { get { return _Attributes.IDNativeModule; } set { _Attributes.IDNativeModule = this.SetAttrribute(_Attributes.IDNativeModule, value); } }
        /// <summary>
        /// Identifier of NativeModule.
        /// </summary>
        public int IDNativeModule
        {
            get
            {
                this.CheckAttributes("IDNativeModule");
                return _Attributes.IDNativeModule;
            }
            set { _Attributes.IDNativeModule = this.SetAttrribute(_Attributes.IDNativeModule, value); }
        }
        #endregion

        #region public bool Default { get { return _Attributes.Default; } set { _Attributes.Default = this.SetAttrribute(_Attributes.Default, value); } }
        /// <summary>
        /// Bit marker for default PageIdentifier.
        /// </summary>
        public bool Default
        {
            get
            {
                this.CheckAttributes("Default");
                return _Attributes.Default;
            }
            set { _Attributes.Default = this.SetAttrribute(_Attributes.Default, value); }
        }
        #endregion

        #region public string Keyword { get { return _Attributes.Keyword; } set { _Attributes.Keyword = this.SetAttrribute(_Attributes.Keyword, value); } }
        /// <summary>
        /// SEO Meta Tag Keyword.
        /// </summary>
        public string Keyword
        {
            get
            {
                this.CheckAttributes("Keyword");
                return _Attributes.Keyword;
            }
            set { _Attributes.Keyword = this.SetAttrribute(_Attributes.Keyword, value); }
        }
        #endregion

        #region public string Description { get { return _Attributes.Description; } set { _Attributes.Description = this.SetAttrribute(_Attributes.Description, value); } }
        /// <summary>
        /// SEO Meta Tag Description.
        /// </summary>
        public string Description
        {
            get
            {
                this.CheckAttributes("Description");
                return _Attributes.Description;
            }
            set { _Attributes.Description = this.SetAttrribute(_Attributes.Description, value); }
        }
        #endregion
    }
}
