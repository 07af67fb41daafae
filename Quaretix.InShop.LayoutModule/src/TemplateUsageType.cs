/*
 * Models a template usage type with a key, name and description, loadable by key, by data or by
 * name. Loading by name first asks BusinessCore.Cache for the key stored under this type and the
 * name. A hit loads by that key. A miss reads the row through the MicroCore LayoutModule with the
 * configured procedure, sets the key, and caches both the name-to-key entry and the row data. A
 * failed read raises the exception that BusinessCore maps from the result state.
 */
using System;
using System.Reflection;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.LayoutModule
{
    public class TemplateUsageTypeAttributes : BaseAttributes
    {

        /// <summary>
        /// These fields have no initialisers, so the key starts at 0 and the strings at null,
        /// unlike the Int32.MinValue defaults of the other attribute classes here.
        /// </summary>
        public int IDTemplateUsageType;
        public string Name;
        public string Description;

        public override int GetPrimaryKey()
        {
            return IDTemplateUsageType;
        }

        public override void SetPrimaryKey(int Value)
        {
            IDTemplateUsageType = Value;
        }
    }

    /// <summary>
    /// Template usage type that can also be loaded by its name, with the name-to-key lookup cached.
    /// </summary>
    public class TemplateUsageType : BaseBusinessObject
    {

        private TemplateUsageTypeAttributes _Attributes = new TemplateUsageTypeAttributes();

        #region Construktor

        public TemplateUsageType(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        public TemplateUsageType(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        public TemplateUsageType(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        { }

        public TemplateUsageType(BusinessCore inBusinessCore, PropertyInfo[] propertyInfos, BaseBusinessObject[] KeyObjects)
            : base(inBusinessCore, propertyInfos, KeyObjects)
        { }

        /// <summary>
        /// Skips the base constructors and loads by name; throws when the read fails.
        /// </summary>
        public TemplateUsageType(BusinessCore inBusinessCore, string TemplateUsageTypeName)
        {
            // Assigned directly because the base constructor is not given it, and the load below
            // needs it for the cache, the module and the exception.
            _BusinessCore = inBusinessCore;
            LoadByTemplateUsageTypeName(TemplateUsageTypeName);
        }

        #endregion

        protected override BaseAttributes Attributes
        {
            get { return _Attributes; }
        }

        public int IDTemplateUsageType
        {
            get
            {
                CheckAttributes("IDTemplateUsageType");
                return _Attributes.IDTemplateUsageType;
            }
        }

        public string Name
        {
            get
            {
                CheckAttributes("Name");
                return _Attributes.Name;
            }
            set
            {
                _Attributes.Name = SetAttrribute(_Attributes.Name, value);
            }
        }

        public string Description
        {
            get
            {
                CheckAttributes("Description");
                return _Attributes.Description;
            }
            set
            {
                _Attributes.Description = SetAttrribute(_Attributes.Description, value);
            }
        }

        protected void LoadByTemplateUsageTypeName(string TemplateUsageTypeName)
        {
            RESULT_STATE result;

            int PrimaryKey = LoadPrimaryKeyForTemplateUsageTypeNameFromCache(TemplateUsageTypeName);

            // Int32.MinValue means a cache miss, so the key is read from the database.
            if (PrimaryKey == Int32.MinValue)
            {
                // Priprav data
                BaseData Data = AssignDataToMicroCore();

                Quaretix.InShop.MicroCore.LayoutModule module = new Quaretix.InShop.MicroCore.LayoutModule(_BusinessCore.MicroCore);

                // The procedure configured under this name supplies both the SQL name for the read
                // and the table mapping attached to the result.
                BusinessLayer.BusinessConfig.SimpleProcedure proc = GetProcedure("TemplateUsageTypeName");

                // Data is passed by ref so the module can fill or replace it with the row it
                // reads.
                result = module.ReadTemplateUsageTypeByName(TemplateUsageTypeName, ref Data, proc.SqlName);

                // Any other result state goes to the throw below.
                if (result == RESULT_STATE.FINISHED)
                {
                    _Prefix = GetDataPrefix(Data);
                    Data.Data.Tables = proc.MappedTables;

                    // dohledej primarni klic
                    SetPrimaryKey(Data.Data);

                    // Aktualizuj cache
                    SavePrimaryKeyForTemplateUsageTypeNameToCache(TemplateUsageTypeName);
                    // The name-to-key entry written above reads Attributes.GetPrimaryKey(), so
                    // both cache writes must stay after SetPrimaryKey.
                    SaveDataToCache(Data.Data);

                }
                else
                    throw _BusinessCore.GetExceptionByResult(result);
            }
            else
                LoadByPrimaryKey(PrimaryKey);
        }

        /// <summary>
        /// Stores the current primary key under the name, so it must run only after the key is set.
        /// </summary>
        protected void SavePrimaryKeyForTemplateUsageTypeNameToCache(string TemplateUsageTypeName)
        {
            // GetType() gives the runtime type, so a subclass gets its own key; for this class the
            // key is
            // $$__QUARETIX.INSHOP.LAYOUTMODULE.TEMPLATEUSAGETYPE_ByTemplateUsageTypeName_&_.
            string Key = this.GetType().ToString().ToUpper();
            // One key per runtime type; the name is the sub-key. Entries expire 20 minutes after
            // they are added.
            Key = string.Format("$$__{0}_ByTemplateUsageTypeName_&_", Key);
            _BusinessCore.Cache.Add(Key, TemplateUsageTypeName, Attributes.GetPrimaryKey(), 0, 0, 0, 0, 0, 3,
                        DateTime.Now.AddMinutes(20));
        }

        /// <summary>
        /// Builds the key exactly as the save method does; the two must stay identical or every
        /// lookup misses.
        /// </summary>
        protected int LoadPrimaryKeyForTemplateUsageTypeNameFromCache(string TemplateUsageTypeName)
        {
            string Key = this.GetType().ToString().ToUpper();
            Key = string.Format("$$__{0}_ByTemplateUsageTypeName_&_", Key);

            object obj = _BusinessCore.Cache.Get(Key, TemplateUsageTypeName, 0, 0, 0, 0, 0);
            // Anything in the cache that is not an int counts as a miss.
            if (obj != null && obj is Int32)
                return (Int32)obj;
            else
                return Int32.MinValue;
        }
    }
}
