/*
 * Loads and holds the rows of one sub-query that is built on a parent collection, and reads them
 * lazily the first time the indexer, Count or a lookup method needs them. ReadItems first tries
 * the shared cache under a key made from the runtime class name and the SQL procedure's hash. On a
 * miss it asks the parent's module to run the procedure, stores the rows in the cache, and then
 * adds constraint aliases to the column mapping. FindValueByID builds an identity-to-row table
 * once and reads the constraint column through it, while FindValuesByID scans every row. The
 * expiration fields decide when a cached list counts as stale.
 */
using System;
using System.Text;
using System.Collections;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Misc.Exceptions;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.Misc;
using Quaretix.InShop.Misc.Cache;

namespace Quaretix.InShop.BusinessLayer
{
    public class SubQueryCollection
    {
		/// <summary>
		/// Set once rows have come from the database or the cache. While it is false, the indexer,
		/// Count and the lookups call ReadItems first.
		/// </summary>
		protected bool _IsRead;
        protected BasicCollection _ParentCollection;
		protected BusinessCore _BusinessCore;
		protected string _Name;

        public string Name
        {
            get
            {
                return _Name;
            }
        }

        public DynSql.DynSql DynamicSql
        {
            get
            {
                return (_DynamicSql);
            }
        }


    /// <summary>
    /// Holds the rows and the mapping from column name to position in each row. A cache hit
    /// replaces this whole instance with the cached one.
    /// </summary>
    protected DataList _ObjectDataList = new DataList();

    protected DynSql.DynSql _DynamicSql = null;

    /// <summary>
    /// Maps each row's identity column value to its row. FindValueByID builds it on first use, and
    /// nothing in this class sets it back to null.
    /// </summary>
    private System.Collections.Hashtable _Indexes = null;

    public BasicCollection ParentCollection
    {
      get
      {
        return this._ParentCollection;
      }
    }

    public BusinessCore BusinessCore
    {
      get
      {
        return this._BusinessCore;
      }
    }

    /// <summary>
    /// Reads the rows if needed, then passes the index straight to the underlying list, so an index
    /// out of range fails there.
    /// </summary>
    public BaseData this[int index]
    {
      get
      {
        if (! _IsRead)
          ReadItems();
        return (BaseData) ((System.Collections.ArrayList) this._ObjectDataList)[index] ;
      }
    }

        public int Count
    {
            get { if (!_IsRead)ReadItems();return this._ObjectDataList.Count; }
    }
        


		

		/// <summary>
		/// When set above MinValue and later than the cached list's load time, ReadItemsFromCache
		/// rejects the cached list once its age exceeds MinCacheLifeTime.
		/// </summary>
		protected DateTime _cacheExpirationTime = DateTime.MinValue;
		public DateTime CacheExpirationTime
		{
			get
			{
				return _cacheExpirationTime;
			}
			set
			{
				_cacheExpirationTime = value;
			}
		}

		/// <summary>
		/// This is zero by default, so any cached list loaded before a set CacheExpirationTime is
		/// rejected as soon as it has any age.
		/// </summary>
		protected TimeSpan _minCacheLifeTime = new TimeSpan(0);
		public TimeSpan MinCacheLifeTime
		{
			get
			{
				return _minCacheLifeTime;
			}
			set
			{
				_minCacheLifeTime = value;
			}
		}

        protected virtual void ReadItems()
        {
          // A selected SQL procedure is required. Without one, the else branch throws
          // EProcedureNotSelected and includes the ToText description in the message.
          if (this._DynamicSql.SqlProcedure != null)
          {
            System.Guid tmpFuncGuid2 = System.Guid.NewGuid(); 
            // Opens an outer timing entry, identified by the Guid, only when duration logging is
            // enabled. The label adds the parent object's key when there is one.
            if(_BusinessCore.LogDurationEnabled())
            {
                if (this._ParentCollection.ParentObject == null )
                    this._BusinessCore.LogFunctionDuration("ReadItems_SubQueryColl", "Type: " + this._DynamicSql.CollConfig.Name , ref tmpFuncGuid2);
                else
                    this._BusinessCore.LogFunctionDuration("ReadItems_SubQueryColl", "Type: " + this._DynamicSql.CollConfig.Name + " for parenta " + this._ParentCollection.ParentObject.PrimaryKey.ToString(), ref tmpFuncGuid2);
            }

            Guid tmpId;
            // A cache hit skips the database. The else branch then adds only the constraint
            // aliases to the cached list's mapping and marks the collection read.
            if (!ReadItemsFromCache())
            {
                tmpId = System.Guid.NewGuid();
                if (_BusinessCore.LogDurationEnabled())
                {
                    if (this._ParentCollection.ParentObject == null)
                        this._BusinessCore.LogFunctionDuration("ReadItems_FromDB", "Type: " + this._ParentCollection.GetType().ToString(), ref tmpId);
                    else
                        this._BusinessCore.LogFunctionDuration("ReadItems_FromDB", "Type: " + this._ParentCollection.GetType().ToString() + " for parenta " + this._ParentCollection.ParentObject.PrimaryKey.ToString(), ref tmpId);
                }
                // The query goes through the module of the parent collection, which fills this
                // collection's DataList and returns the SQL text it used.
                Quaretix.InShop.MicroCore.BaseModule tmpModule = this.ParentCollection.Get_Module();

                // The time is taken before the request runs, so the stored load time marks the
                // start of the read that the expiry check compares against.
                DateTime ttt = System.DateTime.Now;

                string tmpQuery;
                RESULT_STATE tmpResult = tmpModule.ReadCollectionDataRequest(this._DynamicSql.SqlProcedure, this._ObjectDataList, 0, 0, 0, out tmpQuery);

                this._ObjectDataList.UsedQuery = tmpQuery;

                this._IsRead = true;

                if (tmpResult != RESULT_STATE.FINISHED)
                    throw this._BusinessCore.GetExceptionByResult(tmpResult);

                this._ObjectDataList.DataLoadedFromDBTime = ttt;
                // This is the cache priority. It is 3 by default and rises to 4 when this query or
                // the parent's query has RndIndexs set.
                int la = 3;
                if ((_DynamicSql.RndIndexs != null) || ((ParentCollection != null) && (ParentCollection.DynamicSql.RndIndexs != null)))
                    la = 4;
                this.SaveCollectionToCache(la);

                //v pripade urovne vnoreni se zde nastavi constrainty pro DRUHOU UROVEN!!!!! ne nacteni sama sebe !!!!
                //a naopak constrainty z nacteni bez vnoreni sa sebe se jeste nenastaveni - probehne to az v konstruktoru

                this.FillConstraintToMappedColumns(this._DynamicSql.SqlProcedure.SelectedFields, this._ObjectDataList.ColumnMapping);
                // Closes both timing entries opened above, first the inner database one and then
                // the outer one.
                this._BusinessCore.LogFunctionDuration(tmpId);
                this._BusinessCore.LogFunctionDuration(tmpFuncGuid2);
            }
            else
            {
                // The cached list carries its own column mapping, so the constraint aliases are
                // ensured here just as on the database path.
                this.FillConstraintToMappedColumns(this._DynamicSql.SqlProcedure.SelectedFields, this._ObjectDataList.ColumnMapping);
                this._IsRead = true;
            }
          }
          else throw new EProcedureNotSelected(string.Format("Procedure for collection {0} not found for conditions: {1}",ToString(), ToText())); 
        }
    internal string ToText()
    {
        // Builds "account;filter;ordering;fields" and leaves a part empty when ordering or
        // selected fields are null. For example, account 12 with neither gives "12;<filter
        // text>;;".
        StringBuilder tmpStr = new StringBuilder();
        tmpStr.Append(this._BusinessCore.UserSession.IDAccount.ToString());
        tmpStr.Append(";");
        tmpStr.Append(this._DynamicSql.FilterRoot.ToText());
        tmpStr.Append(";");
        if (this._DynamicSql.Ordering!=null) tmpStr.Append(this._DynamicSql.Ordering.ToText());
        tmpStr.Append(";");
        if (this._DynamicSql.SelectedFields!=null)  tmpStr.Append(this._DynamicSql.SelectedFields.ToText());
       
        return tmpStr.ToString();
    }

    public object FindValueByID(int  Identity)
    {
      if (!this._IsRead)
        ReadItems();
      // The table is keyed by the identity column of the sub-item configuration. Hashtable.Add
      // throws if two rows share an identity value.
      if (_Indexes == null)
      {
        MappedColumn tmpCol;
        tmpCol = this.ParentCollection.GetSubItemConfig().GetIdentity();
        this._Indexes =  new System.Collections.Hashtable() ;
        BaseData tmpBD;
		int tmpRowIndex;
        for (int i = 0; i < this.Count; i++)
        {
          tmpBD = ((BaseData) this._ObjectDataList[i] );
          // The mapping turns the column name into a position in the row's Data list, and that
          // value is converted to int to serve as the key.
          tmpRowIndex=System.Convert.ToInt32 ( ( (System.Collections.ArrayList) tmpBD.Data) [(int) this._ObjectDataList.ColumnMapping [ tmpCol.LName]] );
          this._Indexes.Add  ( tmpRowIndex,  tmpBD);
        }
      }  
      // Name is already the upper-case "CONSTRAINT_<NAME>" alias. It is present only after
      // FillConstraintToMappedColumns matched a selected field to a returned column.
      if (this._ObjectDataList.ColumnMapping.ContainsKey (this.Name.ToUpper()))
      {
        int tmpCol = (int) this._ObjectDataList.ColumnMapping [this.Name.ToUpper()];
        // An identity that is not in the table gives null. A missing alias column throws
        // EConstraintMissing instead.
        if (this._Indexes.ContainsKey(Identity ))
          return ((  (System.Collections.ArrayList) ((BaseData)this._Indexes[Identity]).Data)[tmpCol] );
        else
          return null;
      }
      else
        throw new Quaretix.InShop.BusinessLayer.BusinessConfig.EConstraintMissing ("CONSTRAINT_" + this.Name.ToUpper());
    }
    
        public virtual void FindValuesByID(int Identity, DataList inDataList)
        {
        // Appends every row whose identity column equals Identity. The target list is not cleared,
        // and it receives this list's own mapping object rather than a copy.
        if (!this._IsRead)
            ReadItems();
        inDataList.ColumnMapping = this._ObjectDataList.ColumnMapping;
        inDataList.ReadAll = true;
        BaseData tmpBD;
        int tmpRowIndex;

      MappedColumn tmpColum;
      tmpColum= this.ParentCollection.GetSubItemConfig().GetIdentity();
     
      for (int i = 0; i < this.Count; i++)
      {
        tmpBD = ((BaseData) this._ObjectDataList[i] );

        tmpRowIndex=System.Convert.ToInt32 ( ((System.Collections.ArrayList) tmpBD.Data) [(int) this._ObjectDataList.ColumnMapping [tmpColum.Name .ToLower()]] );
        if (Identity.CompareTo ( tmpRowIndex ) ==0 )
        {
          inDataList.Add(tmpBD );
        }
      }
    }
    


    public SubQueryCollection(BasicCollection inParentCollection, ConstraintDef Constraint )
            {
        // Reuses the parent's filter and ordering but selects only the given constraint. The query
        // therefore returns that one field over the parent's row set.
        this._ParentCollection = inParentCollection;
        this._BusinessCore = this.ParentCollection.BusinessCore;
        FilterRoot tmpFilter= this.ParentCollection.DynamicSql.FilterRoot;
        SelectedFields tmpSelFields = new SelectedFields ();

        // For example, a constraint named "Price" gives "CONSTRAINT_PRICE". This is the same key
        // that FillConstraintToMappedColumns adds to the mapping.
        this._Name = "CONSTRAINT_" + Constraint.Name.ToUpper();
  
        tmpSelFields.Add(Constraint);

        OrderingSet tmpOrdering =this.ParentCollection.DynamicSql.Ordering;

        // The owner comes from the parent's query. The language id is 0 when no language is
        // active.
        this._DynamicSql = new DynSql.DynSql(this._BusinessCore.Config, this.ParentCollection.GetConfig().Name, this._BusinessCore.UserSession.IDAccount , this.ParentCollection.DynamicSql.IDOwner, this._BusinessCore.ActiveLanguage==null ? 0:this._BusinessCore.ActiveLanguage.IDLanguage , tmpFilter, tmpOrdering, tmpSelFields );     
        this._DynamicSql.DefaultLangID = this._BusinessCore.GetDefaultLanguageID();
        this._DynamicSql.LevelsCount = this.ParentCollection.DynamicSql.LevelsCount;
        
            }
        

    public SubQueryCollection(BasicCollection inParentCollection)
    {
      // Leaves _DynamicSql and _Name unset. A derived class must assign _DynamicSql before any
      // read, because ReadItems dereferences it.
      this._ParentCollection = inParentCollection;
      this._BusinessCore = this.ParentCollection.BusinessCore;
    }
    

    /// <summary>
    /// fills the ConstraintN fo r a constrained sub-collections to easily access the foreign key
    /// </summary>
    /// <param name="Fields">the fron sql object</param>
    /// <param name="columnMapping">list of mapped colums from sql reader</param>
    private void FillConstraintToMappedColumns(SelectedFields Fields, Hashtable  columnMapping)
    {
        
        // For each selected field, finds the returned column whose name matches its SQL name
        // ignoring case, and points "CONSTRAINT_<NAME>" at the same position. For example,
        // SqlFieldName "t1_price" at position 5 for constraint Price gives CONSTRAINT_PRICE → 5,
        // overwriting an earlier alias.
        for (int i=0;i < Fields.Count ;i++)
        {
            //items in columnMapping will be in lower case to index it as it is in a returned sql
            //since using Case we loose the reference. If a back reference
            //to csharp mapping would be needed this must be created first
            string dbFieldName;

            foreach (object key in columnMapping.Keys)
            {
              
                // SQL names are assigned on first need. This fills them for all selected fields
                // before any comparison.
                if (Fields[i].SqlFieldName==null)
                    this._DynamicSql.SqlProcedure.AssignSqlDefinitionsToSelectedFields();

                if (Fields[i].SqlFieldName.ToLower().CompareTo(key.ToString().ToLower()) == 0)
                {
                    dbFieldName = "CONSTRAINT_" + Fields[i].ConstraintDef.Name.ToUpper();
                    if(!columnMapping.ContainsKey(dbFieldName))
                        columnMapping.Add(dbFieldName, columnMapping[key]);
                    else
                        columnMapping[dbFieldName]= columnMapping[key];
                    // Leaving the loop right after changing the Hashtable matters. Enumerating its
                    // Keys again after an add or set would throw an InvalidOperationException.
                    break;//break and continue with other field
                }
            }


        }
    }
		
		private bool CanBeCached()
		{
      // XML feed mode disables caching. Otherwise the parent collection decides, and caching is
      // allowed when there is no parent.
      if(_BusinessCore.XmlFeedMode)
        return false;

			if(ParentCollection ==null )
				return true;
			else
			{
				return ParentCollection.CanBeCached();
			}
		}

		public void SaveCollectionToCache(int Priority)
		{
			CacheManager uca= this._BusinessCore.Cache ;
      if(_DynamicSql.SqlProcedure!=null && CanBeCached())
			{
				// The entry key is the procedure's hash and the region is per runtime type. For
				// this class the region is
				// "$$__quaretix.inshop.businesslayer.subquerycollection__", and entries are also
				// separated by account.
				string idscompl=_DynamicSql.SqlProcedure.ToHash();

				string collCache="$$__"+ this.GetType().ToString().ToLower() +"__" ;

				uca.Add(	collCache,
								idscompl,
								this._ObjectDataList,this._BusinessCore.UserSession.IDAccount, 
								0,0,0,0, Priority, 24, CacheType.DiskStream);
			}


		}

		protected bool ReadItemsFromCache()
		{
			bool isCached=false;
            if (!CanBeCached() )
                return false;

            // This builds the same region and key as SaveCollectionToCache, so a read finds only
            // what was saved for the same procedure, type and account.
            if (this._DynamicSql.SqlProcedure != null)
            {
                string idscompl = _DynamicSql.SqlProcedure.ToHash();

                string collCache = "$$__" + this.GetType().ToString().ToLower() + "__";

                object item = this._BusinessCore.Cache.Get(collCache, idscompl, this._BusinessCore.UserSession.IDAccount, 0, 0, 0, 0, typeof(DataList));
                if (item != null && item is DataList)
                {
                    // The cached list becomes _ObjectDataList before the staleness check. If it is
                    // then rejected, the database read in ReadItems fills this same instance.
                    this._ObjectDataList = (DataList)item;
                    isCached = true;
                    if (isCached)
                    {
                        //pokud jsou data starsi nez expirace, pak zkusime
                        //jestli data zustala stejna od doby nacteni

                        if (CacheExpirationTime > DateTime.MinValue
                            &&
                            CacheExpirationTime > _ObjectDataList.DataLoadedFromDBTime
                            )
                        {
                            // For example, with expiration 10:00, data loaded at 9:50, the time
                            // now 10:05 and a lifetime of 2 minutes, the age of 15 minutes exceeds
                            // 2, so the cache is rejected.
                            TimeSpan dlt = DateTime.Now - _ObjectDataList.DataLoadedFromDBTime;
                            if (dlt > MinCacheLifeTime)
                                isCached = false;
                        }
                    }
                }
            }
            return isCached;

		}


        /// <summary>
        /// uvolni polozku entitniho objektu na indexu index z pameti
        /// </summary>
        /// <param name="index">index polozky k uvolneni</param>
        public virtual void ClearItemFromMemory(int index)
        {
            // No memory is released at this level. SubQueryPageCollection overrides this method to
            // drop its per-parent grouping.
            ;
        }
    }
}
