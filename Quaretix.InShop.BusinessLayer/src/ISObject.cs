/*
 * Business object for an ISObject row: each column value lives in an ISObjectAttributes instance,
 * and every property reads or writes through it, with getters calling CheckAttributes first and
 * setters passing through SetAttrribute. Besides the row, an object owns three lazily built URL
 * reference collections, filtered by ReferenceType. It also owns an optional table of named
 * collections that XML import and export walk through. Saving runs base.SaveAttrs first, then each
 * URL collection that was created, and Update pushes the row through a stored procedure and takes
 * the new version number it returns. CheckVersionObject compares versions during data exchange,
 * and its rules differ between server mode and client mode.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Xml;
using System.Data;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Bases;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;



namespace Quaretix.InShop.BusinessLayer
{
    public class ISObject : BaseBusinessObject
    {
        /// <summary>
        /// Sole store of the persisted column values; CreateAttributes creates it, and every other
        /// member assumes it exists.
        /// </summary>
        private ISObjectAttributes _Attributes;
        /// <summary>
        /// Backing fields for the related nest and owner account; their getters overwrite them with
        /// what GetPropertyValue returns.
        /// </summary>
        private Nest _SourceNest;
        private Account _OwnerAccount;
        private Rights _related_RightsToISObjects;

        /// <summary>
        /// Named collections keyed by the lower-cased property name, each holding a
        /// BasicCollection. The table stays null until CreateCollectionObject or
        /// AddCollectionObject first runs, and while it is null LoadFromXml does nothing and ToXml
        /// writes no sub-elements.
        /// </summary>
        private System.Collections.Hashtable _CollList;

        public int IDISObject
        {
            get
            {
                // Unlike the other getters, this one reads the key without calling CheckAttributes
                // first.
                return _Attributes.GetPrimaryKey();
            }
        }

        public int IDISObjectType
        {
            get
            {
                // Most getters pass CheckAttributes the name of the attribute they read;
                // VersionID, ServerUpdating and ChangedByNest call it with no name.
                CheckAttributes("IDISObjectType");
                return _Attributes.IDISObjectType;
            }
        }

        public int VersionID
        {
            get
            {
                CheckAttributes(); 
                return _Attributes.VersionID;
            }
            set
            {
                // Each setter hands SetAttrribute the old and the new value and stores whatever it
                // returns, so this class never writes the field directly.
                _Attributes.VersionID = SetAttrribute(_Attributes.VersionID, value);
            }
        }

        public DateTime ServerUpdating
        {
            get
            {
                CheckAttributes(); 
                return _Attributes.ServerUpdating;
            }
            set
            {
                _Attributes.ServerUpdating = SetAttrribute(_Attributes.ServerUpdating, value);
            }
        }

        public int ChangedByNest
        {
            get
            {
                CheckAttributes(); 
                return _Attributes.ChangedByNest;
            }
            set
            {
                _Attributes.ChangedByNest = SetAttrribute(_Attributes.ChangedByNest, value);
            }
        }

        public bool IsDeleted
        {
            get
            {
                CheckAttributes("IsDeleted");
                return _Attributes.IsDeleted;
            }
        }

        public bool BuiltIn
        {
            get
            {
                CheckAttributes("BuiltIn");
                return _Attributes.BuiltIn;
            }
            // Private: BuiltIn changes only through AssignAsBultIn or AssignAsBultInAndSave.
            private set
            {
                _Attributes.BuiltIn = SetAttrribute(_Attributes.BuiltIn, value);
            }
        }

        public DateTime CreatedOn
        {
            get
            {
                CheckAttributes("CreatedOn");
                return _Attributes.CreatedOn;
            }
            set
            {
                _Attributes.CreatedOn = SetAttrribute(_Attributes.CreatedOn, value);
            }
        }

        public string TextID
        {
            get
            {
                CheckAttributes("TextID");
                return _Attributes.TextID;
            }
            set
            {
                _Attributes.TextID = SetAttrribute(_Attributes.TextID, value);
            }
        }

        public int IDNest
        {
            get
            {
                CheckAttributes("IDNest");
                return _Attributes.IDNest;
            }
        }

        public int IDOwnerAccount
        {
            get
            {
                // The name passed is the attribute name "IDAccount", not the property name.
                CheckAttributes("IDAccount");
                return _Attributes.IDAccount;
            }
        }

        public string ExternalID
        {
            get
            {
                CheckAttributes("ExternalID");
                return _Attributes.ExternalID;
            }
            set
            {
                // ExternalID may only be set while SaveState is INSERTED; once the object has any
                // other state, assigning it throws EExternalIDAlreadySet.
                if (SaveState == EnumSaveState.INSERTED)
                    _Attributes.ExternalID = value;
                else
                    throw new Quaretix.InShop.Misc.Exceptions.EExternalIDAlreadySet("ExternalID can be changed before inserting to db");
            }
        }

        public DateTime ChangedOn
        {
            get
            {
                CheckAttributes("ChangedOn");
                return _Attributes.ChangedOn;
            }
            internal set
            {
                _Attributes.ChangedOn = SetAttrribute(_Attributes.ChangedOn, value);
            }
        }

        public int ChangedBy
        {
            get
            {
                CheckAttributes("ChangedBy");
                return _Attributes.ChangedBy;
            }
            internal set
            {
            }
        }

        public int ServerVersionID
        {
            get
            {
                // In server mode the getter returns the local VersionID, but the setter always
                // writes ServerVersionID, so on a server a value set here is not what a later read
                // returns.
                if (_BusinessCore.ServerMode)
                {
                    CheckAttributes("VersionID");
                    return _Attributes.VersionID;
                }
                else
                {
                    CheckAttributes("ServerVersionID");
                    return _Attributes.ServerVersionID;
                }                
            }
            set
            {
                _Attributes.ServerVersionID = SetAttrribute(_Attributes.ServerVersionID, value);
            }
        }

        public int ServerPrimaryKey
        {
            get
            {
                CheckAttributes("ServerPrimaryKey");
                return _Attributes.ServerPrimaryKey;
            }
            set
            {
                _Attributes.ServerPrimaryKey = SetAttrribute(_Attributes.ServerPrimaryKey, value);
            }
        }

        public Nest SourceNest
        {
            get
            {
                // The cached field and the foreign key go to GetPropertyValue, and its result
                // replaces the field, so the next read passes in whatever was returned last.
                return _SourceNest = (Nest) GetPropertyValue("SourceNest", _SourceNest, this.IDNest);
            }
        }

        public Account OwnerAccount
        {
            get
            {
                return _OwnerAccount = (Account) GetPropertyValue("OwnerAccount", _OwnerAccount, this.IDOwnerAccount);
            }
        }

        private Rights related_RightsToISObjects
        {
            get
            {
                return _related_RightsToISObjects;
            }
            set
            {
                _related_RightsToISObjects = value;
            }
        }

        /// <summary>
        /// Creates attributes only when none exist, so a repeated call keeps the current values.
        /// </summary>
        protected override void CreateAttributes()
        {
            if (_Attributes == null)
                _Attributes = new ISObjectAttributes();
        }

        protected override BaseAttributes Attributes
        {
            get
            {
                return this._Attributes;
            }
        }

        /// <summary>
        /// These stay null until their property is first read. SaveAttrs, GetPropertiesState and
        /// ReUpdateFilePaths test the fields rather than the properties, so a collection that was
        /// never touched is neither created nor saved.
        /// </summary>
        private URLReferenceCollection _UrlReferences = null;
        private URLReferenceCollection _DescriptionFiles = null;
        private URLReferenceCollection _OtherUrlReferences = null;

        /// <summary>
        /// A new object belongs to the account and nest of the current user session and carries the
        /// given object type.
        /// </summary>
        internal ISObject(int ISObjectType, BusinessCore inBussinessCore)
            : base(inBussinessCore)
        {
            CreateAttributes();
            this._Attributes.IDAccount = _BusinessCore.UserSession.IDAccount;
            this._Attributes.IDNest = _BusinessCore.UserSession.UserNest.IDNest;
            this._Attributes.IDISObjectType = ISObjectType;
        }

        internal ISObject(int ISObjectType, BusinessCore inBusinessCore, string ExternalID, int NestID)
            :this(ISObjectType, inBusinessCore)
        {
            // Runs after the chained constructor, so the given nest replaces the session nest set
            // there.
            this._Attributes.IDNest = NestID;
            this._Attributes.ExternalID = ExternalID;
        }

        public ISObject(BusinessCore inBussinessCore, int PrimaryKey)
            : base(inBussinessCore, PrimaryKey)
        {
            // Relies on _Attributes already existing once the base constructor returns; otherwise
            // this line throws NullReferenceException.
            this._Attributes.SetPrimaryKey(PrimaryKey);
        }

        public ISObject(BusinessCore inBusinessCore, ObjectData Data, string PropertyName)
            : base(inBusinessCore, Data, PropertyName)
        {
        }

        public ISObject(BusinessCore inBusinessCore, ObjectAttributes objAttrs)
            : base(inBusinessCore, objAttrs)
        {
        }

        internal void LoadISObjectAttribute()
        {
            // Runs the same CheckAttributes step that the getters run, without reading any value.
            CheckAttributes();
        }

        protected override Quaretix.InShop.MicroCore.BaseModule Get_Module()
        {
            return this._BusinessCore.MicroCore.Bases.ISObject;
        }

        /// <summary>
        /// Sends the mapped columns to the stored procedure whose name is built from the UPDATE
        /// procedure type. Any result other than FINISHED is turned into an exception by the
        /// business core before local state is touched. On success the object is marked UNCHANGED,
        /// takes the version number the procedure returned and is dropped from the cache.
        /// </summary>
        protected override void Update()
        {
            BaseData Data = AssignDataToMicroCore();
            BaseModule Module = Get_Module();
            List<MappedColumn> UpdateMappedList = CreateUpdateMappedList();
            string ProcedureName = GetProcedureName(EnumProcedureTypes.UPDATE.ToString());

            int NewVersionID;
            RESULT_STATE result = this._BusinessCore.MicroCore.Bases.ISObject.UpdateISObjectRequest(Data, UpdateMappedList, ProcedureName, out NewVersionID);

            if (result != RESULT_STATE.FINISHED)
                throw _BusinessCore.GetExceptionByResult(result);
            _SaveState = EnumSaveState.UNCHANGED;
            _Attributes.VersionID = NewVersionID;
            RemoveFromCache();
        }

        protected override void SaveAttrs(bool CheckVersion)
        {
            // During an import from the server, a changed object stamps ServerUpdating with
            // ChangedOn before the base save, so the stamp is written with the same row.
            if (GetTotalSaveState() != EnumSaveState.UNCHANGED && _BusinessCore.ImportFromServer)
                _Attributes.ServerUpdating = ChangedOn;
            
            base.SaveAttrs(CheckVersion);
            // Each collection is saved only if its field exists, which avoids creating an empty
            // collection just to save it.
            if (_UrlReferences != null) 
                UrlReferences.SaveCollection(CheckVersion);
            if (_DescriptionFiles != null)
                DescriptionFiles.SaveCollection(CheckVersion);
            if (_OtherUrlReferences != null)
                OtherUrlReferences.SaveCollection(CheckVersion);
            
        }

        protected override EnumSaveState GetPropertiesState()
        {
            EnumSaveState saveState = base.GetPropertiesState();
            // A collection that reports any state other than UNCHANGED makes the result UPDATED;
            // otherwise the base state is kept. For example, a base state of UNCHANGED with a
            // changed DescriptionFiles gives UPDATED, and a base state of INSERTED with a changed
            // collection also becomes UPDATED.
            saveState = WriteCollectionToSaveInfos(_UrlReferences, "URLReferences") == EnumSaveState.UNCHANGED ? saveState : EnumSaveState.UPDATED;
            saveState = WriteCollectionToSaveInfos(_OtherUrlReferences, "OtherUrlReferences") == EnumSaveState.UNCHANGED ? saveState : EnumSaveState.UPDATED;
            saveState = WriteCollectionToSaveInfos(_DescriptionFiles, "DescriptionFiles") == EnumSaveState.UNCHANGED ? saveState : EnumSaveState.UPDATED;
            return saveState;
        }

        /// <summary>
        /// Returns true as soon as a child item has a non-empty BindCollection, and false when
        /// there are no children.
        /// </summary>
        private bool IsBindColls(DataExchangeConfig.ExchConfigItem cfgItem)
        {
            foreach (DataExchangeConfig.ExchConfigItem child in cfgItem.ChildItems)
            {
                if (child.BindCollection != string.Empty)
                    return true; 
            }
            return false;
        }

        /// <summary>
        /// Returns OK for an object still in the INSERTED state. In server mode, an object last
        /// changed by another nest is OLDVERSION when its version is newer than the incoming one:
        /// with version 5, an incoming 4 gives OLDVERSION and an incoming 5 gives OK. On a client,
        /// the result is ACTUALIZEDBYCLIENT when ChangedOn is later than ServerUpdating.
        /// </summary>
        public EnumObjectImportState CheckVersionObject(int Version)
        {
            EnumObjectImportState ret = EnumObjectImportState.OK;
            if (this._SaveState != EnumSaveState.INSERTED)
            {
                if (_BusinessCore.ServerMode)
                {
                    if (this.ChangedByNest != _BusinessCore.UserSession.UserNest.IDNest)
                    {
                        // In server mode ServerVersionID returns the local VersionID, so this
                        // compares the local version with the incoming one.
                        if (ServerVersionID > Version)
                            ret = EnumObjectImportState.OLDVERSION;
                    }
                }
                else
                {
                    if (this.ChangedOn > ServerUpdating)
                        ret = EnumObjectImportState.ACTUALIZEDBYCLIENT;
                }
            }
            return ret;
        }

        // Nacita informacie z doc do objektu
        //Prehladaju sa z Elementov sa vezmu nazvy a vyhlada sa Property v ConfigItem -> ak sa nenajdu hodi koniec,
        //POZOR Predpoklada sa ze navratova hodnota funkcie FindSubItem obsahuje aj zdrojovy Node co bol pouzity na hladanie
        // to znaci ze true sa vrati vtedy ked sa node najde v cfgItem premennej
        public void LoadFromXml(XmlElement element, DataExchangeConfig.ExchConfigItem cfgItem)
        {
            if (this._CollList != null)
            {
                DataExchangeConfig.ExchConfigItem tempItem;
                BasicCollection tempColl;
                string TempCollListName;

                foreach (XmlNode Node in element.ChildNodes)
                {
                    // The config item is looked up by the element name as written, but the
                    // collection is looked up by its lower-cased name, so matching is
                    // case-insensitive only on the collection side.
                    tempItem = cfgItem.FindSubItem(Node.Name);
                    if (this._CollList.ContainsKey(Node.Name.ToLower()))
                    {
                        TempCollListName = Node.Name.ToLower();
                        tempColl = this._CollList[TempCollListName] as BasicCollection;
                        tempColl.LoadFromXml(Node as XmlElement, tempItem.ObjectAsProperty,
                            this.ExternalID, tempItem.OwnerProperty, tempItem);
                        // An InlevelsCollection also gets a root level named by this object's
                        // ExternalID after loading.
                        if (tempColl is InlevelsCollection)
                        {
                            (tempColl as InlevelsCollection).AddRootLevel(this.ExternalID);
                        }
                    }
                }

                // Stops at the first collection whose save state is not UNCHANGED; when every
                // collection is UNCHANGED, nothing is saved.
                bool bCollNotClean = false;
                foreach (object coll in this._CollList.Keys)
                {
                    if ((this._CollList[coll] as BasicCollection).GetTotalSaveState() != EnumSaveState.UNCHANGED)
                    {
                        bCollNotClean = true;
                        break;
                    }                                     
                }               

                if (bCollNotClean)
                {
                    // A change in any collection also counts as a change to the object, so its
                    // version goes up by one and ChangedOn is set to the local time.
                    this.VersionID++;
                    this.ChangedOn = System.DateTime.Now;
                    // Only a client that exports and imports from the server copies ChangedOn into
                    // ServerUpdating; compare CheckVersionObject, where a client treats ChangedOn
                    // later than ServerUpdating as a client-side change.
                    if (!_BusinessCore.ServerMode && _BusinessCore.ExportMode != EnumExportMode.NONE && _BusinessCore.ImportFromServer)
                    {
                        this.ServerUpdating = this.ChangedOn;
                    }

                    //Vsetky veci robit v transakcii 
                    this._BusinessCore.DBEngineMod.BeginTransaction();
                    // All collections are saved before the object, inside one transaction; on any
                    // failure the transaction is rolled back and the exception is thrown again, so
                    // no partial save is committed.
                    try
                    {
                        //Najskor ulozit vsetky CollInterface objekty
                        foreach (object obj in this._CollList.Keys)
                        {
                            (this._CollList[obj] as BasicCollection).SaveCollection(true);
                        }                        

                        //Ulozenie objektu                    
                        Save(true);

                        this._BusinessCore.DBEngineMod.CommitTransaction();
                    }
                    catch (Exception exc)
                    {
                        this._BusinessCore.DBEngineMod.RollbackTransaction();
                        throw exc;
                    }
                }

                // Added whenever a change list exists, even if no collection changed, and each
                // entry is marked as confirmed.
                if (_BusinessCore.ChangeObjects != null)
                {
                    BusinessCore.ChangeObjectInfo tempInfo = new BusinessCore.ChangeObjectInfo();
                    tempInfo.ISObjectType = this.IDISObjectType;
                    tempInfo.VersionID = this.VersionID;
                    tempInfo.PrimaryKey = this.PrimaryKey;
                    tempInfo.ExternalID = this.ExternalID;
                    tempInfo.IsConfirmed = true;
                    _BusinessCore.ChangeObjects.Add(tempInfo);
                }              

            }
        }

        public override void ToXml(System.Xml.XmlElement element, DataExchangeConfig.ExchConfigItem cfgItem)
        {
            // Writes three attributes: UniqueID from ExternalID, VersionID, and Deleted.
            XmlAttribute attr = element.OwnerDocument.CreateAttribute("UniqueID");
            attr.Value = this.ExternalID;
            element.Attributes.Append(attr);

            attr = element.OwnerDocument.CreateAttribute("VersionID");
            // A ServerVersionID of int.MinValue means unset and leaves VersionID as an empty
            // attribute; Deleted likewise stays empty unless the object is deleted, in which case
            // it holds "True".
            if (this.ServerVersionID != int.MinValue) attr.Value = this.ServerVersionID.ToString();
            element.Attributes.Append(attr);

            attr = element.OwnerDocument.CreateAttribute("Deleted");
            if (this.IsDeleted) attr.Value = true.ToString();
            element.Attributes.Append(attr);

            //Prejdi vsetky kolekcie z _CollList
            if (_CollList != null)
            {
                DataExchangeConfig.ExchConfigItem cfgCollItem;
                XmlElement subElement;
                foreach (object obj in _CollList.Keys)
                {
                    cfgCollItem = cfgItem.FindSubItem(obj.ToString());
                    // Each collection becomes a child element named by its config item's Property
                    // in upper case. Hashtable enumeration order is unspecified, so child order
                    // can vary between runs.
                    subElement = (XmlElement)element.AppendChild(element.OwnerDocument.CreateElement(cfgCollItem.Property.ToUpper()));
                    (_CollList[obj] as BasicCollection).ToXml(subElement, cfgCollItem);
                }
            }
        }

        //Metoda na ukladanie P2P kolekcii
        internal void CreateCollectionObject(System.Type CollectionType, string Property)
        {
            // Creates the table on first use; keys are lower-cased, so property names differing
            // only in case share one collection.
            if (this._CollList == null)
                this._CollList = new System.Collections.Hashtable();

            BasicCollection Coll;

            if (!this._CollList.Contains(Property.ToLower()))
            {
                // The collection type needs a constructor that takes a BusinessCore and a string.
                // If the type is not a BasicCollection, the as cast yields null and the next line
                // throws NullReferenceException.
                Coll = Activator.CreateInstance(CollectionType, 
                    this._BusinessCore, string.Empty) as BasicCollection;
                // Marked as manually filled and tied to this object as parent before it goes into
                // the table.
                Coll.ManuallyFilled = true;
                Coll.ParentObject = this;

                this._CollList.Add(Property.ToLower(), Coll);
            }
            else
                Coll = this._CollList[Property.ToLower()] as BasicCollection;
        }

        //Metoda na ukladanie P2P kolekcii
        internal void AddCollectionObject(BaseBusinessObject bindObject, System.Type CollectionType, string Property)
        {
            if (this._CollList == null)
                this._CollList = new System.Collections.Hashtable();

            BasicCollection Coll;
            
            if (!this._CollList.Contains(Property.ToLower()))
            {
                Coll = Activator.CreateInstance(CollectionType,
                    this._BusinessCore, string.Empty) as BasicCollection;
                Coll.ManuallyFilled = true;
                Coll.ParentObject = this;

                this._CollList.Add(Property.ToLower(), Coll);
            }
            else
                Coll = this._CollList[Property.ToLower()] as BasicCollection;

            // Works like CreateCollectionObject, but also adds the given object to the named
            // collection, creating the collection first if needed.
            Coll.Add(bindObject);
        }

        public void AssignAsBultIn()
        {
            BuiltIn = true;
        }

        public void AssignAsBultInAndSave()
        {
            BuiltIn = true;
            string sql = "Update ISObject Set bitBuiltIn=1 WHERE intIDISObject = {0}";
            // The flag is always set in memory, but the database row is updated directly only when
            // IDISObject is positive; any other object keeps the flag in memory only.
            if(IDISObject > 0)
                _BusinessCore.DBEngineMod.ExecuteNonQuery(CommandType.Text, String.Format(sql, this.IDISObject));
        }


        public URLReferenceCollection UrlReferences
        {
            get
            {
                // Created on first read with the name "URLs" and no extra filters.
                if (_UrlReferences == null)
                    _UrlReferences = new URLReferenceCollection(_BusinessCore, "URLs", this);

                return _UrlReferences;
            }
        }

        public URLReferenceCollection DescriptionFiles
        {
            get
            {
                if (_DescriptionFiles == null)
                {
                    _DescriptionFiles = new URLReferenceCollection(_BusinessCore, "DescriptionURLs", this);
                    //next area adds filters on default view and default where.
                    FilterBindOperator filterOr = _DescriptionFiles.DynamicSql.FilterRoot.AddFilterOperator(EnumBindOperator.OR);
                    WhereFilterValue fValueDF = filterOr.AddFilterValue(_BusinessCore.Config.GetConstraint("ReferenceType"));
                    fValueDF.CompareOperator = EnumCompareOperator.ISEQUAL;
                    fValueDF.Value = (int)URLReference.EnumUrlReferenceType.DESCRIPTIONFILES;

                    WhereFilterValue fValueDI = filterOr.AddFilterValue(_BusinessCore.Config.GetConstraint("ReferenceType"));
                    fValueDI.CompareOperator = EnumCompareOperator.ISEQUAL;
                    fValueDI.Value = (int)URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES;

                    filterOr = _DescriptionFiles.ViewFilter.FilterRoot.AddFilterOperator(EnumBindOperator.OR);
                    fValueDF = filterOr.AddFilterValue(_BusinessCore.Config.GetConstraint("ReferenceType"));
                    fValueDF.CompareOperator = EnumCompareOperator.ISEQUAL;
                    fValueDF.Value = (int)URLReference.EnumUrlReferenceType.DESCRIPTIONFILES;

                    fValueDI = filterOr.AddFilterValue(_BusinessCore.Config.GetConstraint("ReferenceType"));
                    fValueDI.CompareOperator = EnumCompareOperator.ISEQUAL;
                    fValueDI.Value = (int)URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES;
                }
                return _DescriptionFiles;
            }
        }

        public URLReferenceCollection OtherUrlReferences
        {
            get
            {
                if (_OtherUrlReferences == null)
                {
                    _OtherUrlReferences = new URLReferenceCollection(_BusinessCore, "OtherUrlReferences", this);
                    // Two NONEQUAL conditions, excluding DESCRIPTIONFILES and ENHDESCRIPTIONFILES,
                    // are added straight to the filter root with no OR operator, so they combine
                    // under whatever operator the root uses.
                    WhereFilterValue fValueDF = _OtherUrlReferences.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("ReferenceType"));
                    fValueDF.CompareOperator = EnumCompareOperator.NONEQUAL;
                    fValueDF.Value = (int)URLReference.EnumUrlReferenceType.DESCRIPTIONFILES;

                    WhereFilterValue fValueDI = _OtherUrlReferences.DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("ReferenceType"));
                    fValueDI.CompareOperator = EnumCompareOperator.NONEQUAL;
                    fValueDI.Value = (int)URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES;


                   
                    // The same two conditions are repeated on ViewFilter.
                    fValueDF = _OtherUrlReferences.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("ReferenceType"));
                    fValueDF.CompareOperator = EnumCompareOperator.NONEQUAL;
                    fValueDF.Value = (int)URLReference.EnumUrlReferenceType.DESCRIPTIONFILES;

                    fValueDI = _OtherUrlReferences.ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("ReferenceType"));
                    fValueDI.CompareOperator = EnumCompareOperator.NONEQUAL;
                    fValueDI.Value = (int)URLReference.EnumUrlReferenceType.ENHDESCRIPTIONFILES;
                }
                return _OtherUrlReferences;
            }
        }

        public override void ReUpdateFilePaths(string AbsolutePath)
        {
            // UrlReferences is reached through its property, so this creates that collection if
            // needed, while the other two are updated only if they already exist.
            for (int i = 0; i < UrlReferences.Count; i++)
            {
                UrlReferences[i].ReUpdateFilePaths(AbsolutePath);
            }

            if (_OtherUrlReferences != null)
            {
                for (int i = 0; i < _OtherUrlReferences.Count; i++)
                {
                    _OtherUrlReferences[i].ReUpdateFilePaths(AbsolutePath);
                }
            }
            if (_DescriptionFiles != null)
            {
                for (int i = 0; i < _DescriptionFiles.Count; i++)
                {
                    _DescriptionFiles[i].ReUpdateFilePaths(AbsolutePath);
                }
            }
        }



        public URLReference AddNewUrlReference()
        {
            URLReference newUrl = new URLReference(_BusinessCore);
            newUrl.ISObject = this;
            // Each new reference gets a fresh GUID in "N" format, which is 32 hex digits with no
            // hyphens. Reading the collection property creates the collection on first use.
            newUrl.Guid = System.Guid.NewGuid().ToString("N");
            this.UrlReferences.Add(newUrl);
            return newUrl;
        }

        public URLReference AddNewOtherUrlReference()
        {
            URLReference newUrl = new URLReference(_BusinessCore);
            newUrl.ISObject = this;
            newUrl.Guid = System.Guid.NewGuid().ToString("N");
            this.OtherUrlReferences.Add(newUrl);
            return newUrl;
        }

        public URLReference AddNewDescriptionFile()
        {
            URLReference newUrl = new URLReference(_BusinessCore);
            newUrl.ISObject = this;
            newUrl.Guid = System.Guid.NewGuid().ToString("N");
            this.DescriptionFiles.Add(newUrl);
            return newUrl;
        }

        public URLReference GetDefaultPage()
        {
            try
            {
                // Returns the first reference of type DEFAULTPAGE, or null when the lookup throws
                // EdbItmNotExists.
                return UrlReferences.FindFirstUrlReference(URLReference.EnumUrlReferenceType.DEFAULTPAGE);
            }
            catch (EdbItmNotExists)
            {
                return null;
            }
        }


#region "Enums"
        /// <summary>
        /// Results of CheckVersionObject.
        /// </summary>
        public enum EnumObjectImportState : int
        {
            OK = 0,
            OLDVERSION = 1,
            ACTUALIZEDBYCLIENT = 2,
        }
#endregion
    }
}
