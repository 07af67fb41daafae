/*
 * Ties a business object to a companion ISObject record and handles the work that record needs.
 * That record carries the external ID, version, change stamps, server sync data and URL
 * references. Saving saves the loaded ISObject first, then the object's own attributes, then
 * reports the change through BusinessCore. File and icon properties are encoded as strings split
 * on "&&". A hash of their parts is the sub-level key used to look up rows in DSG_SQLFS_File.
 * Loading by external ID checks a per-type cache before querying the database. XML import either
 * applies attributes and saves, or marks the object deleted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.BusinessLayer.Compact;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.Misc.General;
using System.IO;
using System.Data.SqlClient;
using System.Data;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Zakladní objekt
    /// </summary>
    public class ISObjectBase : BaseBusinessObject
    {
        /// <summary>
        /// Delegát pro šíření událostí spojených s editacemi instancí ISObjectBase
        /// </summary>
        /// <param name="Key"></param>
        /// <param name="actionState"></param>
        /// <param name="type"></param>
        /// <param name="ParentID"></param>
        public delegate void AfterSaveHandler(int Key
            , EnumSaveState actionState
            , Type type
            , int? ParentID);

        /// <summary>
        /// Páry znaků, které nemohou být použity v ReferID, jinak můžou pamámer výskyt těchto znaků takto nahradit:
        /// N = '\' 
        /// L = '/'
        /// Z = '*'
        /// O = '?'
        /// D = '"'
        /// T = ':'
        /// H = '#'
        /// P = '%'
        /// M = '<'
        /// V = '>'
        /// </summary>
        public static readonly char[] ReferIDInvalidChars = new char[] {
            '/', '\\', '*', '?', ':', '#', '%', '<', '>', '"'
        };

        /// <summary>
        /// Holds the companion ISObject. It is set by the typed constructors, by LoadByExternalID
        /// when no row exists, and by every read of the ISObject property. It stays null until one
        /// of these runs, which is what ISObjectAssigned reports.
        /// </summary>
        private ISObject _ISObject = null;

        private ISObjectBaseAttributes _ISObjectAttributes;

        /// <summary>
        /// identifikátor dokumentu
        /// </summary>
        public int IDISObject
        {
            get
            {
                // CheckAttributes is given the property name before the attribute value is read,
                // so the read goes through the base class's attribute check.
                this.CheckAttributes("IDISObject");
                return ISObjectAttributes.IDISObject;
            }
        }

        protected ISObjectBaseAttributes ISObjectAttributes
        {
            get { return (ISObjectBaseAttributes)this.Attributes; }
        }

        public ISObject ISObject
        {
            get
            {
                // The value returned by GetPropertyValue is written back into _ISObject on every
                // access. After the first read that yields an object, ISObjectAssigned becomes
                // true and SaveAttrs will save it.
                return (_ISObject = (ISObject)this.GetPropertyValue("ISObject", _ISObject, IDISObject));
            }
        }

        public bool ISObjectAssigned
        {
            // Only tests the field and never triggers a load. A freshly loaded object whose
            // ISObject was never read reports false.
            get { return (_ISObject != null); }
        }

        /// <summary>
        /// Událost probíhá po uložení objektu.
        /// </summary>
        public event AfterSaveHandler AfterSave;

        /// <summary>
        /// Set only at the end of Delete, after the base delete has returned without throwing.
        /// </summary>
        private bool _isDeleted = false;

        /// <summary>
        /// Vrací zda objekt byl mazán
        /// </summary>
        public bool IsDeleted
        {
            get { return _isDeleted; }
        }

        /// <summary>
        /// Returns the value of the first attribute named exactly "identity", compared
        /// case-sensitively, or an empty string when the node has no such attribute.
        /// </summary>
        public static string FindIdentity(XmlNode Node)
        {
            foreach (XmlAttribute xmlnode in Node.Attributes)
            {
                if (xmlnode.Name.CompareTo("identity") == 0)
                    return xmlnode.Value;
            }

            return String.Empty;
        }

        #region Save a Delete

        protected override void SaveAttrs(bool CheckVersion)
        {
            // The state is captured before any saving, so the notification at the end reports the
            // state the object had on entry. Any state other than DELETED, INSERTED or
            // FORCEDELETED, including UNCHANGED, is reported as UPDATED.
            EnumSaveState state = (_SaveState == EnumSaveState.DELETED
                || _SaveState == EnumSaveState.INSERTED
                || _SaveState == EnumSaveState.FORCEDELETED)
                ? _SaveState
                : EnumSaveState.UPDATED;

            // The companion is saved only if it was already loaded or created; an ISObject that
            // was never touched is not fetched just to be saved.
            if (_ISObject != null)
            {
                EnumSaveState osstate = this.ISObject.SaveState;
                ISObject.Save(CheckVersion);
                // The companion had pending changes while this object had none of its own, so the
                // cache entry is removed to avoid serving data that predates the companion's save.
                if (osstate != EnumSaveState.UNCHANGED &&
                    this.SaveState == EnumSaveState.UNCHANGED) RemoveFromCache();
            }

            base.SaveAttrs(CheckVersion);
            // Fires after the base save so listeners see the stored state. ParentPropertyID is
            // null here unless a subclass overrides it.
            _BusinessCore.CallAfterChangeObject(PrimaryKey, state, GetType(), ParentPropertyID);
        }

        /// <summary>
        /// Vrací hodnotu klíče v nadřazeném datovém objektu pokud je přiřazen
        /// </summary>
        public virtual int? ParentPropertyID
        {
            // Passed as the last argument of the change notification in SaveAttrs. Subclasses that
            // belong to a parent return the parent's key.
            get { return null; }
        }

        protected override void Trigger_AfterSave(bool CheckVersion)
        {
            base.Trigger_AfterSave(CheckVersion);

            // Change records are collected only while BusinessCore has a ChangeObjects list. Each
            // save adds one entry holding the companion's type, version, key and external ID.
            if (_BusinessCore.ChangeObjects != null)
            {
                BusinessCore.ChangeObjectInfo info = new BusinessCore.ChangeObjectInfo();
                info.ISObjectType = ISObject.IDISObjectType;
                info.VersionID = ISObject.VersionID;
                info.PrimaryKey = ISObject.PrimaryKey;
                info.ExternalID = ISObject.ExternalID;

                _BusinessCore.ChangeObjects.Add(info);
            }
        }

        #endregion

        #region URLAttrs

        /// <summary>
        /// Turns an encoded file or icon property into the integer sub-level key. For example,
        /// "FILES&amp;&amp;g1&amp;&amp;a.jpg" splits into ["FILES","g1","a.jpg"] and gives the hash
        /// of "g1a.jpg". "LANGFILES&amp;&amp;g1&amp;&amp;a.jpg&amp;&amp;cz" gives the hash of
        /// "g1cz" + "a.jpg" (guid, language, item). "ICON&amp;&amp;g1" hashes "g1" alone.
        /// Properties with too few parts, or that are not file properties, return -1.
        /// </summary>
        public virtual int GetPictureSubLevel(string Property)
        {
            string[] array = new string[] { "&&" };
            string[] ret;

            if (this.IsFilesProp(Property))
            {
                switch (GetPictureLevel(Property))
                {
                    case 5: //files inDependent
                        // RemoveEmptyEntries drops empty segments, so "FILES&&&&a.jpg" has only
                        // two parts, fails the length check and yields -1.
                        ret = Property.Split(array, StringSplitOptions.RemoveEmptyEntries);
                        if (ret.Length >= 3)
                            return CreateFileIndent(ret[1], ret[2]);
                        break;

                    case 6: //files Dependent
                        ret = Property.Split(array, StringSplitOptions.RemoveEmptyEntries);
                        if (ret.Length >= 4)
                            return CreateFileIndentLang(ret[1], ret[2], ret[3]);
                        break;

                    case 7: //icon
                        ret = Property.Split(array, StringSplitOptions.RemoveEmptyEntries);
                        if (ret.Length >= 2)
                            return ret[1].GetHashCode();
                        break;
                }
            }
            return -1;
        }

        private int CreateFileIndent(string guid, string item)
        {
            return (guid + item).GetHashCode();
        }

        private int CreateIconIndent(string guid, string item)
        {
            return (guid + item).GetHashCode();
        }

        private int CreateFileIndentLang(string guid, string item, string lang)
        {
            // The language sits between guid and item. This is the same order ReadGuidLangDep
            // uses, so keys built from a property string match keys built from a URLReference.
            return (guid + lang + item).GetHashCode();
        }

        public virtual int GetPictureLevel(string Property)
        {
            // The three prefixes do not overlap ("LANGFILES&&" does not start with "FILES&&"), so
            // the order of the checks does not change the result. Levels 5 and 6 are also the
            // intLevelID values queried in DSG_SQLFS_File.
            if (Property.StartsWith("ICON&&"))
                return 7;
            else if (Property.StartsWith("FILES&&"))
                return 5;
            else if (Property.StartsWith("LANGFILES&&"))
                return 6;
            else
                return 0;
        }

        /// <summary>
        /// Levels 5 and 6 hash the property and look the GUID up in DSG_SQLFS_File. Level 7 instead
        /// finds the URLReference whose Guid matches the second part and returns its IconGuid.
        /// Anything else returns an empty string.
        /// </summary>
        public virtual string GetPictureGuid(string Property)
        {
            if (this.IsFilesProp(Property))
            {
                switch (GetPictureLevel(Property))
                {
                    case 5:
                        return ReadGuidLangInDep(GetPictureSubLevel(Property));
                    case 6:
                        return ReadGuidLangDep(GetPictureSubLevel(Property));
                    case 7:
                        return ReadIconReferGuid(Property);
                }
            }
            return string.Empty;
        }

        private string ReadReferGuid(string property)
        {
            string[] array = new string[] { "&&" };
            string[] ret;

            // Only the second "&&"-separated part is used as the reference GUID; a property with
            // no second part yields an empty string.
            ret = property.Split(array, StringSplitOptions.RemoveEmptyEntries);
            if (ret.Length > 1)
                return ret[1];

            return string.Empty;
        }

        private URLReference ReadRefer(string property)
        {
            URLReference reference = null;
            String guid = ReadReferGuid(property);
            if (guid != string.Empty)
            {
                // Linear search over AllUrlReferences by exact Guid; the first match wins, and
                // null is returned when nothing matches.
                for (int i = 0; i < AllUrlReferences.Count; i++)
                {
                    if (AllUrlReferences[i].Guid == guid)
                        return AllUrlReferences[i];
                }
            }
            return null;
        }

        private string ReadIconReferGuid(string property)
        {
            string result = string.Empty;
            URLReference reference = ReadRefer(property);
            if (reference != null)
                result = reference.IconGuid;
            return result;
        }

        public virtual void SetPictureGuid(string Property, string guid)
        {
            // Only icon properties (level 7) are handled, by storing the new GUID on the matching
            // URLReference. File properties at levels 5 and 6 are left unchanged.
            if (this.GetPictureLevel(Property) == 7)    //ics
            {
                URLReference reference = this.ReadRefer(Property);
                reference.IconGuid = guid;
            }
        }

        public virtual int GetPictureType(string Property)
        {
            // Compares the whole property, uppercased, with "ICON&&". Only that bare prefix, in
            // any letter case, returns 1; "ICON&&g1" returns 0.
            if (Property.ToUpper() == "ICON&&")
                return 1;
            else
                return 0;
        }

        #endregion

        public override bool ThumbIsDisabled(string property)
        {
            // Every ISObjectBase reports thumbnails as disabled regardless of the property.
            return true;
        }

        protected override void Trigger_BeforeSave(bool CheckVersion)
        {
            // Stamps are set only when the total save state shows a change, so saving an unchanged
            // object keeps its ChangedOn.
            if (this.IsObjectForUpdate())
            {
                ISObject.ChangedOn = DateTime.Now;
                ISObject.ChangedBy = this._BusinessCore.UserSession.IDAccount;

                // On a client exporting data, a save caused by importing from the server sets
                // ServerUpdating equal to ChangedOn. ChangedAndNotSend (ChangedOn >
                // ServerUpdating) therefore stays false for server-originated changes.
                if (!this._BusinessCore.ServerMode &&
                    this._BusinessCore.ExportMode != EnumExportMode.NONE)
                {
                    if (this._BusinessCore.ImportFromServer)
                        ISObject.ServerUpdating = ISObject.ChangedOn;
                }

                // The database version check runs after the stamps are set but before the base
                // save. A version mismatch throws and stops the save.
                if (CheckVersion)
                    this.CheckObjectVersionEx();
            }
        }

        /// <summary>
        /// Unlike Trigger_BeforeSave, this stamps ChangedOn and ChangedBy unconditionally. With
        /// withFiles it also touches the change date of every stored file, so both the object and
        /// its files look newly changed.
        /// </summary>
        public void AssignForUpdate(bool withFiles)
        {
            ISObject.ChangedOn = DateTime.Now;
            ISObject.ChangedBy = this._BusinessCore.UserSession.IDAccount;

            if (withFiles)
                this.MarkFilesAsChanged();
        }

        protected virtual void MarkFilesAsChanged()
        {
            PictureInfo[] infos = this.GetPictureInfos();

            foreach (PictureInfo info in infos)
            {
                // Web references and entries without a stored file GUID are skipped. Only rows in
                // DSG_SQLFS_File identified by a GUID get a new datChangedOn.
                if (!info.IsWebRef)
                {
                    if (!String.IsNullOrEmpty(info.PictureID))
                    {
                        this.SetFileDateChange(new Guid(info.PictureID), DateTime.Now);
                    }
                }
            }
        }

        protected virtual bool IsObjectForUpdate()
        {
            // Any state other than UNCHANGED, including deletion, counts as needing the update
            // stamps.
            return GetTotalSaveState() != EnumSaveState.UNCHANGED;
        }

        #region Constructors

        internal ISObjectBase(BusinessCore inBusinessCore,
            int PrimaryKey,
            Language inpLanguage)
            : base(inBusinessCore, PrimaryKey, inpLanguage)
        { }
        
        protected ISObjectBase(int ISObjectType,
            BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
            // A new object gets a new ISObject of the given type, and that record's IDISObject is
            // copied into this object's attributes so the two stay linked.
            _ISObject = new ISObject(ISObjectType, inBusinessCore);
            ISObjectAttributes.IDISObject = SetAttrribute(ISObjectAttributes.IDISObject, _ISObject.IDISObject);
        }

        protected ISObjectBase(BusinessCore inBusinessCore, ObjectAttributes objAttrs)
            : base(inBusinessCore, objAttrs)
        { }

        protected ISObjectBase(BusinessCore inBusinessCore)
            : base(inBusinessCore)
        {
            // This constructor always throws, so a subclass has to pass an ISObject type or a key
            // rather than only the BusinessCore.
            throw new Exception("Not defined ISObjectType");
        }

        protected ISObjectBase(BusinessCore inBusinessCore, int PrimaryKey)
            : base(inBusinessCore, PrimaryKey)
        { }

        protected ISObjectBase(BusinessCore inBusinessCore, ObjectData Data, string Property)
            : base(inBusinessCore, Data, Property)
        { }

        protected ISObjectBase() { }

        protected void LoadByExternalID(string ExternalID, int NestID, bool InvokeErrorOnMissing, int ISObjectType)
        {
            RESULT_STATE state;

            // Int32.MinValue is the cache-miss sentinel returned by
            // LoadPrimaryKeyFromCacheByExternalID. A hit skips the external-ID query and loads
            // directly by primary key.
            int key = this.LoadPrimaryKeyFromCacheByExternalID(ExternalID, NestID);

            if (key == Int32.MinValue)
            {
                BaseData d = AssignDataToMicroCore();
                ISObjectModule obj = _BusinessCore.MicroCore.Bases.ISObject;
                SimpleProcedure proc = GetProcedure(EnumProcedureTypes.READBYEXTERNALID.ToString());
                state = obj.ReadObjectRequestByExternalID(ExternalID, NestID, ref d, proc.SqlName);
                switch (state)
                {
                    case RESULT_STATE.FINISHED:
                        // After a successful read, the procedure's mapped tables are attached
                        // before the prefix and primary key are taken from the data. Both the
                        // external-ID-to-key entry and the data itself are then cached, so a later
                        // load of the same external ID and nest hits the cache.
                        d.Data.Tables = proc.MappedTables;
                        this._Prefix = BaseBusinessObject.GetDataPrefix(d);
                        this.SetPrimaryKey(d.Data);
                        SaveExternalIdentityToCache();
                        this.SaveDataToCache(d.Data);
                        break;

                    case RESULT_STATE.DBITEMNOTEXISTS:
                        if (InvokeErrorOnMissing)
                            throw _BusinessCore.GetExceptionByResult(state);
                        else
                        {
                            // With a missing row and no error requested, a new ISObject is created
                            // carrying the requested external ID and nest. Its ID is linked, and
                            // the object is marked INSERTED so the next save creates it.
                            this._ISObject = new ISObject(ISObjectType, _BusinessCore, ExternalID, NestID);
                            ISObjectAttributes.IDISObject = SetAttrribute(ISObjectAttributes.IDISObject, _ISObject.IDISObject);
                            this._SaveState = EnumSaveState.INSERTED;
                        }
                        break;

                    default:
                        throw _BusinessCore.GetExceptionByResult(state);
                }
            }
            else
                this.LoadByPrimaryKey(key);
        }

        public ISObjectBase(int ISObjectType, BusinessCore inBusinessCore, string inExternalID, int NestID, bool InvokeErrorOnMissing)
            : base(inBusinessCore)
        {
            LoadByExternalID(inExternalID, NestID, InvokeErrorOnMissing, ISObjectType);
        }

        #endregion

        #region Properties

        #region DataManipulationMetods

        protected override void Delete(bool ForceDelete)
        {
            // Built-in objects can be deleted only while BusinessCore is in built-in import mode;
            // otherwise EDeleteBuiltInObject is thrown before anything is changed.
            if (this.ISObject.BuiltIn && !_BusinessCore.BuiltImportMode)
                throw new Misc.Exceptions.EDeleteBuiltInObject();

            base.Delete(ForceDelete);

            this._isDeleted = true;
        }

        #region SaveExternalIdentityToCache

        protected void SaveExternalIdentityToCache()
        {
            // The cache region is the uppercased full type name wrapped as
            // "$$__NAME_ByExternalID_&_", and the key is external ID + "_&_" + nest. For example,
            // external ID "abc" in nest 3 gives key "abc_&_3". Each subclass therefore has its own
            // region, and the same external ID in different nests gets different keys.
            string typeName = this.GetType().ToString().ToUpper();
            typeName = String.Format("$$__{0}_ByExternalID_&_", typeName);

            // The value stored is the primary key, together with a time twenty minutes ahead. The
            // nest used here comes from ISObject.IDNest, while the lookup takes it as a parameter,
            // so hits depend on the two being equal.
            _BusinessCore.Cache.Add(typeName, this.ISObject.ExternalID + "_&_" + this.ISObject.IDNest.ToString(), this.Attributes.GetPrimaryKey(),
                0, 0, 0, 0, 0, 3, DateTime.Now.AddMinutes(20));
        }

        protected int LoadPrimaryKeyFromCacheByExternalID(string ExternalID, int IDNest)
        {
            string typeName = this.GetType().ToString().ToUpper();
            typeName = String.Format("$$__{0}_ByExternalID_&_", typeName);

            object obj = _BusinessCore.Cache.Get(typeName, ExternalID + "_&_" + IDNest.ToString(), 0, 0, 0, 0, 0);

            // Anything that is not a boxed int, including a missing entry, is treated as a miss.
            if (obj != null && obj is int)
                return (int)obj;
            else
                return Int32.MinValue;
        }

        #endregion

        #region CheckObjectVersion

        public bool CheckObjectVersion()
        {
            RESULT_STATE res;
            int vers;
            // Reads the stored version and compares it with the in-memory VersionID, returning
            // false on mismatch. A failed read throws instead of returning.
            if ((res = _BusinessCore.MicroCore.Bases.ISObject.GetObjectVersion(this.IDISObject, out vers)) == RESULT_STATE.FINISHED)
            {
                return (this.ISObject.VersionID == vers);
            }
            else
                throw _BusinessCore.GetExceptionByResult(res);
        }

        private void CheckObjectVersionEx()
        {
            // Unlike CheckObjectVersion, this delegates the comparison to the database module and
            // throws on any non-FINISHED result, so Trigger_BeforeSave can abort a save.
            RESULT_STATE res = _BusinessCore.MicroCore.Bases.ISObject.CheckObjectVersion(this.IDISObject, this.ISObject.VersionID);
            if (res != RESULT_STATE.FINISHED)
                throw _BusinessCore.GetExceptionByResult(res);
        }

        #endregion

        protected override EnumSaveState GetPropertiesState()
        {
            // Reduces the companion's entry in the save infos to two outcomes: any change to the
            // ISObject makes this object's property state UPDATED.
            return (WriteSinglePropertyToSaveInfos(this._ISObject, "ISObject") == EnumSaveState.UNCHANGED) ?
                EnumSaveState.UNCHANGED :
                EnumSaveState.UPDATED;
        }

        #endregion

        #endregion

        #region ISObject

        #region URLReferences

        /// <summary>
        /// Returns every URL reference of the companion. ReadRefer searches this full list when
        /// resolving icon GUIDs.
        /// </summary>
        [ExchangeAttrs(true, "ISObjectBase", "ISObject")]
        public URLReferenceCollection AllUrlReferences
        {
            get
            {
                return this.ISObject.UrlReferences;
            }
        }

        public URLReferenceCollection UrlReferences
        {
            // Despite the name, this returns only OtherUrlReferences, not the full
            // AllUrlReferences list.
            get { return OtherUrlReferences; }
        }

        public URLReferenceCollection OtherUrlReferences
        {
            get { return this.ISObject.OtherUrlReferences; }
        }

        [ExchangeAttrs(true, "ISObjectBase", "ISObject")]
        public URLReferenceCollection DescriptionFiles
        {
            get { return this.ISObject.DescriptionFiles; }
        }

        #endregion

        /// <summary>
        /// Datum posledni zmeny
        /// </summary>
        public DateTime ChangedOn
        {
            get { return ISObject.ChangedOn; }
        }

        /// <summary>
        /// Datum pocslední změny v databázi
        /// </summary>
        public DateTime LastModification
        {
            // An object that was never changed has ChangedOn equal to DateTime.MinValue, so its
            // creation time is reported instead.
            get { return ISObject.ChangedOn == DateTime.MinValue ? ISObject.CreatedOn : ISObject.ChangedOn; }
        }

        #endregion

        #region AfterSave

        private void SaveChanges(int TotalSaveState)
        {
            // An UPDATED call with no recorded property changes writes nothing. Inserts and
            // deletes are written even with an empty list.
            if (TotalSaveState == (int)EnumSaveState.UPDATED &&
                (SaveInfos == null || SaveInfos.Count == 0))
                return;

            String Changes = String.Empty;
            String States = String.Empty;
            if (SaveInfos != null)
            {
                for (int i = 0; i < SaveInfos.Count; i++)
                {
                    // Builds two parallel semicolon-terminated lists. For example, changed
                    // properties Name and Price give "\"Name\";\"Price\";" and their two numeric
                    // save states, each followed by ";". The i-th entry of one list matches the
                    // i-th of the other.
                    Changes += "\"" + SaveInfos[i].Property + "\";";
                    States += ((int)SaveInfos[i].SaveState).ToString() + ";";
                }
            }

            RESULT_STATE res = _BusinessCore.MicroCore.Bases.ISObject.SaveObjectChanges(
                PrimaryKey,
                ISObject.IDISObjectType,
                TotalSaveState,
                this.IDISObject,
                this.ISObject.ExternalID,
                Changes,
                States,
                this.GetConfig().Name);

            if (res != RESULT_STATE.FINISHED)
                throw _BusinessCore.GetExceptionByResult(res);
        }

        #endregion

        #region exchange

        public override void ToXml(XmlElement element, ExchConfigItem cfgItem)
        {
            // A deleted companion suppresses the base attributes, but the ISObject part is always
            // written, so deletions still reach the export.
            if (!ISObject.IsDeleted)
                base.ToXml(element, cfgItem);
            ISObject.ToXml(element, cfgItem);
        }

        public override IIdentity GetIdentity(string Parent,
            string Property,
            string ExternalID
            )
        {
            // The parameters are ignored; identity rests only on the companion's external ID,
            // lowercased, so matching is case-insensitive.
            ISObjectIdentity identity = new ISObjectIdentity();
            identity.ExternalID = ISObject.ExternalID.ToLower();
            return identity;
        }

        public string TextID
        {
            set
            {
                ISObject.TextID = value;
            }
            get
            {
                return ISObject.TextID;
            }
        }

        public string UniqueID
        {
            get
            {
                return ISObject.ExternalID;
            }
        }

        public bool DeletedRecord
        {
            get
            {
                return ISObject.IsDeleted;
            }
        }

        public bool ChangedAndNotSend
        {
            get
            {
                // True when the last change is newer than the last server update.
                // Trigger_BeforeSave keeps the two equal for server imports.
                return (ISObject.ChangedOn > ISObject.ServerUpdating);
            }
        }

        /// <summary>
        /// An empty hook that subclasses override to mark the object changed because of dependent
        /// objects.
        /// </summary>
        public virtual void MarkAsChangedByDependantISObjectBases()
        {
        }

        public bool ObjectNotSaved
        {
            get
            {
                // Any pending insert, update or delete counts as unsaved; only UNCHANGED and other
                // states return false.
                switch (GetTotalSaveState())
                {
                    case EnumSaveState.INSERTED:
                    case EnumSaveState.UPDATED:
                    case EnumSaveState.DELETED:
                    case EnumSaveState.FORCEDELETED:
                        return true;
                    default: return false;
                }
            }
        }

        public int IDServerPrimaryKey
        {
            get
            {
                // On the server the object's own primary key is the server key. On a client the
                // key is kept on the companion, and assignments in server mode are ignored.
                if (_BusinessCore.ServerMode)
                {
                    return PrimaryKey;
                }
                else
                    return ISObject.ServerPrimaryKey;
            }

            set
            {
                if (!_BusinessCore.ServerMode)
                {
                    ISObject.ServerPrimaryKey = value;
                }
            }
        }

        public void MarkAsSend()
        {
            // Only sets ChangedOn in memory to the current time. ServerUpdating is not touched,
            // and nothing is stored until the object is saved.
            ISObject.ChangedOn = DateTime.Now;
        }

        public override void LoadFromXml(XmlElement element, bool isBind, ExchConfigItem exchConfigItem)
        {
            // The XML-import override always saves after loading.
            LoadFromXml(element, isBind, true, exchConfigItem);
        }

        public void LoadFromXml(XmlElement element, bool isBind, bool Save, ExchConfigItem exchConfigItem)
        {
            this._BusinessCore.WriteTracer("LoadFromXml", GetType().Name, this.UniqueID);
            try
            {
                // A missing "Deleted" attribute defaults to false, so only an explicit deletion
                // takes the delete branch.
                bool deleted = (bool)StaticFunctions.GetAttributeValue(element, "Deleted", typeof(bool), false);

                // In built-in import mode, objects created by this import are flagged built-in
                // before any attributes are applied.
                if (this.SaveState == EnumSaveState.INSERTED
                    && _BusinessCore.BuiltImportMode)
                    this.ISObject.AssignAsBultIn();

                if (!deleted)
                {
                    base.LoadFromXml(element, isBind, exchConfigItem);

                    _BusinessCore.WriteTracer("SaveObject", GetType().Name, this.UniqueID);
                    try
                    {
                        // PrepareForUpdate runs after the attributes are loaded but before the
                        // optional save. The inner tracer is closed in a finally, so it is
                        // finished even when the save throws.
                        PrepareForUpdate();

                        if (Save)
                        {
                            this.Save();
                        }
                    }
                    finally
                    {
                        _BusinessCore.FinishTracer();
                    }
                }
                else
                {
                    // An object that exists only as a new, unsaved instance is marked deleted
                    // without a database write. A confirmed change record is added so the deletion
                    // is still acknowledged to the sender.
                    if (this.SaveState == EnumSaveState.INSERTED)
                    {
                        this.SignedAsDeleted(false);

                        BusinessCore.ChangeObjectInfo changeInfo =
                            new BusinessCore.ChangeObjectInfo();
                        changeInfo.ExternalID = this.ISObject.ExternalID;
                        changeInfo.VersionID = this.ISObject.VersionID;
                        changeInfo.ISObjectType = this.ISObject.IDISObjectType;
                        changeInfo.IsConfirmed = true;
                        if (this._BusinessCore.ChangeObjects != null)
                            this._BusinessCore.ChangeObjects.Add(changeInfo);
                    }
                    else
                    {
                        // Deletions for existing built-in objects are ignored. Other existing
                        // objects are marked deleted and saved when Save is true.
                        if (!this.ISObject.BuiltIn)
                        {
                            _BusinessCore.WriteTracer("SaveObject", GetType().Name, this.UniqueID);
                            try
                            {
                                this.SignedAsDeleted(false);
                                if (Save) this.Save();
                            }
                            finally
                            {
                                _BusinessCore.FinishTracer();
                            }
                        }
                    }
                }
            }
            finally
            {
                // Closes the outer tracer opened at the start, pairing each WriteTracer with one
                // FinishTracer.
                _BusinessCore.FinishTracer();
            }
        }

        #endregion

        #region Reference Dependent

        private string ReadGuidLangInDep(URLReference reference, string item)
        {
            // Builds the same sub-level hash that GetPictureSubLevel derives from
            // "FILES&&guid&&item", then reads the stored file GUID for level 5. A DBNull result
            // becomes an empty string.
            int subindex = CreateFileIndent(reference.Guid, item);
            object res = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
               String.Format("SELECT guidID FROM DSG_SQLFS_File where intSubLevelID ={0} AND intLevelID = 5", subindex));

            return res == DBNull.Value ? String.Empty : Convert.ToString(res);
        }

        private string ReadGuidLangDep(URLReference reference, string item, string lang)
        {
            // The guid + lang + item order must match CreateFileIndentLang; otherwise keys built
            // from properties and from references would differ.
            int subindex = (reference.Guid + lang + item).GetHashCode();
            object res = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
               String.Format("SELECT guidID FROM DSG_SQLFS_File where intSubLevelID ={0} AND intLevelID = 6", subindex));

            return res == DBNull.Value ? String.Empty : Convert.ToString(res);
        }

        /// <summary>
        /// Overloads used by GetPictureGuid, taking a sub-level already computed from a property
        /// string instead of from a URLReference.
        /// </summary>
        private string ReadGuidLangInDep(int sublevel)
        {

            object res = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
               String.Format("SELECT guidID FROM DSG_SQLFS_File where intSubLevelID ={0} AND intLevelID = 5", sublevel));

            return res == DBNull.Value ? String.Empty : Convert.ToString(res);
        }

        private string ReadGuidLangDep(int sublevel)
        {
            object res = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
               String.Format("SELECT guidID FROM DSG_SQLFS_File where intSubLevelID ={0} AND intLevelID = 6", sublevel));

            return res == DBNull.Value ? String.Empty : Convert.ToString(res);
        }

        #endregion

        #region change current time of the picture

        protected DateTime ReadFileDateChange(Guid guid)
        {
            object res = _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
                "SELECT datChangedOn FROM DSG_SQLFS_File where guidID=@guidID", new SqlParameter("guidID", guid));

            // A NULL change date comes back as DateTime.MinValue.
            return res == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(res);
        }

        protected void SetFileDateChange(Guid guid, DateTime value)
        {
            // ExecuteScalar is used to run the UPDATE, and its result is discarded.
            _BusinessCore.DBEngineMod.ExecuteScalar(CommandType.Text,
                "Update DSG_SQLFS_File set datChangedOn=@datChangedOn where guidID=@guidID",
                new SqlParameter("guidID", guid),
                new SqlParameter("datChangedOn", value));
        }

        #endregion

        private string ReadPropertyLangInDep(URLReference reference, string item)
        {
            // These builders produce the property strings that GetPictureSubLevel and
            // GetPictureGuid parse back, in the same part order.
            return "FILES&&" + reference.Guid + "&&" + item;
        }

        private string ReadPropertyLangDep(URLReference reference, string item, string lang)
        {
            return "LANGFILES&&" + reference.Guid + "&&" + item + "&&" + lang;
        }

        public bool IsFilesProp(string Property)
        {
            return Property.StartsWith("FILES&&") || Property.StartsWith("LANGFILES&&")
                || Property.StartsWith("ICON&&");
        }

        protected virtual string ReferIDValue
        {
            get { return ISObject.ExternalID; }
        }

        public virtual string ReferID
        {
            get
            {
                // When no invalid character is present the value is returned as is. Otherwise each
                // one becomes '_'; for example, "a/b:c" becomes "a_b_c".
                if (ReferIDValue.IndexOfAny(ReferIDInvalidChars) < 0)
                    return ReferIDValue;
                else
                {
                    StringBuilder builder = new StringBuilder(ReferIDValue);
                    for (int i = 0; i < ReferIDInvalidChars.Length; i++)
                    {
                        builder.Replace(ReferIDInvalidChars[i], '_');
                    }
                    return builder.ToString();
                }
            }
        }

        private bool UrlReferencesEnabled(int isobjecttype)
        {
            // Only these four object types expose files; every other type yields an empty picture
            // list.
            switch (isobjecttype)
            {
                case (int)ISObjectTypeEnum.PRODUCT:
                case (int)ISObjectTypeEnum.LEVEL:
                case (int)ISObjectTypeEnum.COMPONENTGROUP:
                case (int)ISObjectTypeEnum.IMAGE:
                    return true;
                default:
                    return false;
            }
        }

        public override PictureInfo[] GetPictureInfos()
        {
            List<PictureInfo> fileList = new List<PictureInfo>();
            if (UrlReferencesEnabled(ISObject.IDISObjectType))
            {
                URLReference reference;
                PictureInfo info;

                // Walks the companion's UrlReferences, not OtherUrlReferences. Each icon and each
                // semicolon-separated file becomes one PictureInfo.
                for (int i = 0; i < ISObject.UrlReferences.Count; i++)
                {
                    reference = ISObject.UrlReferences[i];

                    if (reference.LangInDependent)
                    {
                        string[] files;

                        // An icon adds one extra entry whose Property is "ICON&&" + reference GUID
                        // and whose PictureID is the reference's IconGuid, with no database
                        // lookup.
                        if (reference.Icon != String.Empty)
                        {
                            info = new PictureInfo();
                            info.ExternalID = ISObject.ExternalID;
                            info.IDISObjectType = ISObject.IDISObjectType;
                            info.Path = reference.Icon;
                            info.PictureID = reference.IconGuid;
                            info.PropertyInPath = false;
                            info.Property = "ICON&&" + reference.Guid;
                            // Language-independent files of an object share one folder named after
                            // its ReferID under "Files".
                            info.ObjectDef = Path.Combine("Files", ReferID);
                            if (!String.IsNullOrEmpty(info.PictureID))
                                info.ChangedOn = ReadFileDateChange(new Guid(info.PictureID));
                            info.ObjectServerUpdating = ISObject.ServerUpdating;
                            fileList.Add(info);
                        }

                        files = reference.FileList.Split(';');

                        foreach (string item in files)
                        {
                            info = new PictureInfo();
                            info.ExternalID = ISObject.ExternalID;
                            info.IDISObjectType = ISObject.IDISObjectType;
                            info.Path = item;
                            info.PictureID = ReadGuidLangInDep(reference, item);
                            info.PropertyInPath = false;
                            info.Property = ReadPropertyLangInDep(reference, item);
                            info.ObjectDef = Path.Combine("Files", ReferID);
                            if (!String.IsNullOrEmpty(info.PictureID))
                                info.ChangedOn = ReadFileDateChange(new Guid(info.PictureID));
                            info.ObjectServerUpdating = ISObject.ServerUpdating;
                            fileList.Add(info);
                        }
                    }
                    else
                    {
                        for (int k = 0; k < reference.URLReferenceLangAttrs.Count; k++)
                        {
                            string[] files;
                            string file;

                            // Language-dependent files are listed per language attribute, each
                            // from its own semicolon-separated FileList.
                            files = reference.URLReferenceLangAttrs[k].FileList.Split(';');

                            foreach (string item in files)
                            {
                                file = item;

                                if (reference.ReferenceType == (int)URLReference.EnumUrlReferenceType.DESCRIPTIONFILES
                                    || reference.ReferenceType == (int)URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES)
                                {
                                    // For description and enhanced description files the key and file lookup use the
                                    // name without its extension, while Path keeps the full file
                                    // name.
                                    file = Path.GetFileNameWithoutExtension(item);
                                }

                                info = new PictureInfo();
                                info.ExternalID = ISObject.ExternalID;
                                info.IDISObjectType = ISObject.IDISObjectType;
                                info.PictureID = ReadGuidLangDep(reference, file,
                                    reference.URLReferenceLangAttrs[k].Language.ISObject.ExternalID
                                );
                                info.PropertyInPath = false;
                                info.Path = item;
                                // For example, description file "manual.pdf" for language "en" on
                                // reference g1 gives Path "manual.pdf" and Property
                                // "LANGFILES&&g1&&manual&&en". Its PictureID is looked up under
                                // the hash of "g1" + "en" + "manual".
                                info.Property = ReadPropertyLangDep(reference, file,
                                    reference.URLReferenceLangAttrs[k].Language.ISObject.ExternalID);
                                // Each language gets its own folder, ReferID + "_" + the
                                // language's external ID, under "Files".
                                info.ObjectDef = Path.Combine("Files", ReferID + "_" + reference.URLReferenceLangAttrs[k].Language.ISObject.ExternalID);

                                // The change date is read only when a stored file GUID was found;
                                // otherwise ChangedOn keeps its default value.
                                if (!String.IsNullOrEmpty(info.PictureID))
                                    info.ChangedOn = ReadFileDateChange(new Guid(info.PictureID));
                                info.ObjectServerUpdating = ISObject.ServerUpdating;
                                fileList.Add(info);
                            }
                        }
                    }
                }
            }

            return fileList.ToArray();
        }

        #region Compact object

        protected override BaseCompactObject InitBaseCompactObject()
        {
            ISObjectBaseCompactObject obj = CompactLayer.CreateISobjectBaseCompactObject();
            // The compact form carries the configuration name, UniqueID, current version and
            // primary key. The version comes from the _ISObject field directly rather than through
            // the ISObject property.
            obj.Type = this.GetConfig().Name;
            obj.UniqueID = this.UniqueID;
            obj.Version = this._ISObject.VersionID;
            obj.ID = this.PrimaryKey;

            return obj;
        }


        /// <summary>
        /// Aktualizuje objekt ze zadaného datového objektu ISObjectBaseCompactObject, pokud verze je nastavena + 1
        /// </summary>
        /// <param name="compObject">Zdroják dat pro objekt</param>
        /// <param name="exception">výstupní parametr. Rzpracovávaná výjimka.</param>
        public bool UpdateObjectByCompact(ISObjectBaseCompactObject compObject, out Exception exception)
        {
            bool result = false;
            System.Reflection.PropertyInfo pInfo;

            exception = null;
            try
            {
                // Updates apply only when the compact object's version equals the current
                // VersionID; any other version yields EObjectOldVersion and false.
                if (compObject.Version == this.ISObject.VersionID)
                {
                    for (int i = 0; i < compObject.Attributes.Count; i++)
                    {
                        pInfo = GetPropertyInfo(compObject.Attributes[i].Name);
                        // Only writable properties of primitive, DateTime or string type are
                        // copied; other attributes in the compact object are skipped.
                        if (pInfo.PropertyType.IsPrimitive || pInfo.PropertyType == typeof(DateTime)
                            || pInfo.PropertyType == typeof(String))
                        {
                            if (pInfo.CanWrite)
                                SetValue(compObject.Attributes[i].Name, compObject.Attributes[i].Value);
                        }
                    }
                    // Saving with version checking lets a concurrent change still be rejected at
                    // save time.
                    Save(true);
                    result = true;
                }
                else
                {
                    exception = new Misc.Exceptions.EObjectOldVersion();
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a failed save, is returned through the out parameter
                // instead of being thrown, and the result stays false.
                exception = ex;
            }
            return result;
        }

        #endregion

        public virtual string ProtocolIdentity
        {
            // Produces "uid=" followed by the external ID, for example "uid=abc".
            get { return String.Format("{0}={1}", "uid", UniqueID); }
        }

        internal virtual bool CanSaveInLoadFromXml(BaseBusinessObject parent)
        {
            // Defaults to allowing a save during XML import; subclasses override it to decide per
            // parent object.
            return true;
        }
    }
}
