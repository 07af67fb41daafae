/*
 * Loads sub-items for one page of the parent collection at a time, sending that page's parent keys
 * as the query's IN arguments and then handing out results per parent. Assigning a new PageIndex
 * clears the read flag, so the next access reloads the rows, and ReadItems also discards the
 * per-parent dictionary. The lookups take a parent's key, match it against a key column in the
 * loaded rows, and wrap each match as a business object built by reflection from configured
 * assembly and type names. Collections built per key stay cached until the page is reloaded or
 * ClearItemFromMemory removes them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// zkusi se o nem coll. pres ktery se snazime iterovat a na 
    /// zaklade zmenen indexu v naplni _ObjectDataList
    /// QUERY BY LOOKUP
    /// </summary>
    public class SubQueryPageCollection : SubQueryCollection
    {
        #region internalVariables
        /// <summary>
        /// Starts at -1, so the first real page index always counts as a change and loads the IN
        /// arguments.
        /// </summary>
        protected int _PageIndex = -1;
        /// <summary>
        /// When this is empty, parent primary keys serve as IN arguments and as match keys.
        /// Otherwise the value of this named property on each parent is used.
        /// </summary>
        protected string _InPropertyIndex = string.Empty;
        /// <summary>
        /// Names the sub-item column, compared in lower case, that holds the parent key. When set,
        /// it takes precedence over the column found through _PropertyName.
        /// </summary>
        protected string _SqlColumn = string.Empty;
        protected string _PropertyName;
        /// <summary>
        /// Holds collections for the current page keyed by parent key. Entries are added one parent
        /// at a time as they are first requested.
        /// </summary>
        Dictionary<int, BasicCollection> _CollectionTable;
        #endregion


        #region constructors
        public SubQueryPageCollection(BasicCollection inParentCollection, Type collType,string PropertyName)
            : base(inParentCollection)
        {
            // The query targets the configured collection named by collType, with int.MinValue as
            // the owner. No filter, ordering or field list is passed here.
            this._DynamicSql = new DynSql.DynSql(this._BusinessCore.Config, collType.Name, this._BusinessCore.UserSession.IDAccount, int.MinValue, this._BusinessCore.ActiveLanguage == null ? 0 : this._BusinessCore.ActiveLanguage.IDLanguage);
            this._DynamicSql.DefaultLangID = this._BusinessCore.GetDefaultLanguageID();
            this._PropertyName = PropertyName;
        }
        #endregion

        #region properties
        public virtual int PageIndex
        {
            get
            {
                return this._PageIndex;
            }
            protected set
            {
                // Only a real change of page resets state. Repeated requests for parents on the
                // same page reuse the rows already loaded.
                if (this._PageIndex != value)
                {
                    this._IsRead = false;
                    this._PageIndex = value;
                    if (this._InPropertyIndex == string.Empty)
                        this._DynamicSql.InArgs = this.ParentCollection.GetPrimaryKeys(this._PageIndex);
                    else
                        this._DynamicSql.InArgs = this.ParentCollection.GetKeys(this._PageIndex, this._InPropertyIndex);

                    this._PageIndex = value;
                }
            }
        }



        public string InPropertyIndex
        {
            get
            {
                return this._InPropertyIndex;
            }
            set
            {
                this._InPropertyIndex = value;
            }
        }
        public string SqlColumn
        {
            get
            {
                return this._SqlColumn;
            }
            set
            {
                this._SqlColumn = value;
            }
        }
        #endregion

        #region methods
        protected override void ReadItems()
        {
            base.ReadItems();
            // The base read replaces the rows, so groupings built from the previous rows are
            // dropped.
            this._CollectionTable = null;
        }

        /// <summary>
        /// vrati polozky pro objekt na indexu "Index" v dane kolekci
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public BasicCollection FindValuesByID(int Index)
        {
            return FindValuesByID(Index, string.Empty);
        }
        public object FindValueByID(int Identity, int ObjectIndex)
        {
            // Moves to the page holding the object at ObjectIndex, then looks up through the base
            // identity index.
            this.PageIndex = this.ParentCollection.GetPageIndex(ObjectIndex);
            return (FindValueByID(Identity));
        }


    
        public void FindValuesByID(int Identity, DataList inDataList, int ObjectIndex)
        {
            string ss = string.Empty;
            this.PageIndex = this.ParentCollection.GetPageIndex(ObjectIndex);

            if (!this._IsRead)
                ReadItems();
            // Unlike the base overload, this one clears the target list first. It then takes this
            // list's mapping object.
            inDataList.Clear();
            inDataList.ColumnMapping = this._ObjectDataList.ColumnMapping;
            inDataList.ReadAll = true;


            MappedColumn tmpColum;
            // The key column is _SqlColumn when set. Otherwise it is the column mapped to
            // _PropertyName in the sub-item configuration.
            if (this._SqlColumn == string.Empty)
            {

                tmpColum = this.ParentCollection.GetSubItemConfig().FindColumn(_PropertyName);
                ss = tmpColum.Name.ToLower();
            }
            else
                ss = _SqlColumn.ToLower();
            BaseData tmpBD;
            int tmpRowIndex;
            for (int i = 0; i < this.Count; i++)
            {
                tmpBD = ((BaseData)this._ObjectDataList[i]);

                tmpRowIndex = System.Convert.ToInt32(((System.Collections.ArrayList)tmpBD.Data)[(int)this._ObjectDataList.ColumnMapping[ss]]);
                if (Identity.CompareTo(tmpRowIndex) == 0)
                {
                    inDataList.Add(tmpBD);
                }
            }
        }

        public BaseBusinessObject FindValueByID(int Index, string SqlIndexColumn)
        {

            int tmpKEY;
            // The parent's key is read through the parent's indexer before switching pages.
            if (this._InPropertyIndex == string.Empty)
                tmpKEY = ((BaseBusinessObject)this.ParentCollection[Index]).PrimaryKey;
            else
                tmpKEY = (int)((BaseBusinessObject)this.ParentCollection[Index]).GetValue(_InPropertyIndex);
            this.PageIndex = this.ParentCollection.GetPageIndex(Index);

            if (!this._IsRead)
                ReadItems();
            // The sub-item type is resolved by name from CollConfig.Assembly and
            // CollConfig.SubItem, and built with the constructor taking BusinessCore, ObjectData
            // and "this".
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.Load(DynamicSql.CollConfig.Assembly);
            Type mySubType = myAssembly.GetType(DynamicSql.CollConfig.SubItem);
            string tmpIndCol;
            // The key column is chosen in this order: _SqlColumn, then the column of
            // _PropertyName, then the SqlIndexColumn argument.
            if (this._SqlColumn != string.Empty)
            {
                tmpIndCol = _SqlColumn.ToLower();
            }
            else if (this._PropertyName != string.Empty)
            {
                MappedColumn tmpCol = this.ParentCollection.GetSubItemConfig().FindColumn(_PropertyName);
                tmpIndCol = tmpCol.Name.ToLower();
            }
            else
                tmpIndCol = SqlIndexColumn.ToLower();
            BaseData tmpBD;
            int tmpRowIndex;
            int sqlIndexColumnIndex = -1;
            if (this._ObjectDataList.ColumnMapping.Count > 0)
                sqlIndexColumnIndex = (int)this._ObjectDataList.ColumnMapping[tmpIndCol];

            for (int i = 0; i < this.Count; i++)
            {
                tmpBD = ((BaseData)this._ObjectDataList[i]);

                tmpRowIndex = System.Convert.ToInt32(((ArrayList)tmpBD.Data)[(int)this._ObjectDataList.ColumnMapping[tmpIndCol]]);
                if (tmpRowIndex == tmpKEY)
                {
                    // The row data receives the procedure's tables and the shared mapping so the
                    // new object can resolve its columns. The first matching row wins, and null is
                    // returned when none matches.
                    tmpBD.Data.Tables = this._DynamicSql.SqlProcedure.Tables;
                    tmpBD.Data.ColumnMapping = this._ObjectDataList.ColumnMapping;
                    object[] parameters = new object[] { this._BusinessCore, tmpBD.Data, "this" };
                    return ((BaseBusinessObject)Activator.CreateInstance(mySubType, parameters));
                }
            }
            return null;
        }

        public BasicCollection FindValuesByID(int Index, string SqlIndexColumn)
        {
            return FindValuesByID(Index, SqlIndexColumn, false);
        }

        public BasicCollection FindValuesByID(int Index, string SqlIndexColumn, bool useProduct)
        {
            int tmpKEY = getParentIdentityByIndex(Index);

            this.PageIndex = this.ParentCollection.GetPageIndex(Index);

            if (!this._IsRead)
                ReadItems();

            BasicCollection bc=null;
            
            // The table is consulted by the parent's key, so each parent's collection is built
            // once per loaded page.
            if (_CollectionTable == null || !_CollectionTable.ContainsKey(tmpKEY))
            {
                // The table is filled per parent key on that page, when that parent is first asked for.
                fillCollectionTable(Index, SqlIndexColumn, useProduct);
            }
            if (_CollectionTable.ContainsKey(tmpKEY))
                bc = _CollectionTable[tmpKEY];
            else
            {
                // When no rows match, a new empty collection is returned. It is not stored, so
                // each call creates another one.
                bc = createEmptyCollection(Index,useProduct );
            }
            return bc;
        }

        private int getParentIdentityByIndex(int Index)
        {
            int tmpKEY;
            // The cast requires the property value to be a boxed int.
            if (this._InPropertyIndex == string.Empty)
                tmpKEY = ((BaseBusinessObject)this.ParentCollection[Index]).PrimaryKey;
            else
                tmpKEY = (int)((BaseBusinessObject)this.ParentCollection[Index]).GetValue(_InPropertyIndex);
            return tmpKEY;
        }

        /// <summary>
        /// Groups the loaded rows whose key column value equals the key of the parent at Index
        /// into one collection created for that parent.
        /// </summary>
        private void fillCollectionTable(int Index, string SqlIndexColumn,  bool useProduct)
        {
            // Only rows whose key equals this parent's key are added, so one call creates at most
            // one collection. For example, parent key 42 and row keys 42, 7, 42 give one
            // collection of two objects under 42.
            if (_CollectionTable == null)
                _CollectionTable = new Dictionary<int, BasicCollection>();
            int tmpKEY = getParentIdentityByIndex(Index);
            System.Type mySubType = getSubitemType();
            BaseBusinessObject bbo;
            string tmpIndCol;
            if (this._SqlColumn != string.Empty)
            {
                tmpIndCol = _SqlColumn.ToLower();
            }
            else if (this._PropertyName != string.Empty)
            {
                MappedColumn tmpCol = this.ParentCollection.GetSubItemConfig().FindColumn(_PropertyName);
                tmpIndCol = tmpCol.Name.ToLower();
            }
            else
                tmpIndCol = SqlIndexColumn.ToLower();
            BaseData tmpBD;
            int tmpRowIndex;
            int sqlIndexColumnIndex = -1;
            if (this._ObjectDataList.ColumnMapping.Count > 0)
                sqlIndexColumnIndex = (int)this._ObjectDataList.ColumnMapping[tmpIndCol];

            for (int i = 0; i < this.Count; i++)
            {
                tmpBD = ((BaseData)this._ObjectDataList[i]);
                
                

                tmpRowIndex = System.Convert.ToInt32(((ArrayList)tmpBD.Data)[(int)this._ObjectDataList.ColumnMapping[tmpIndCol]]);
                if (tmpRowIndex != tmpKEY)
                    continue;
                BasicCollection bc;
                if (!_CollectionTable.ContainsKey(tmpRowIndex))
                {
                    
                    bc = createEmptyCollection(Index, useProduct);
                    _CollectionTable.Add(tmpRowIndex, bc);
                }
                else
                    bc = _CollectionTable[tmpRowIndex];
                tmpBD.Data.Tables = this._DynamicSql.SqlProcedure.Tables;
                tmpBD.Data.ColumnMapping = this._ObjectDataList.ColumnMapping;
                object[] parameters = new object[] { this._BusinessCore, tmpBD.Data, "this" };
                bbo = ((BaseBusinessObject)Activator.CreateInstance(mySubType, parameters));
                bc.Add(bbo); 
                
            }
        }

        private System.Type getSubitemType()
        {
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.Load(DynamicSql.CollConfig.Assembly);
            return myAssembly.GetType(DynamicSql.CollConfig.SubItem);
        }

        private BasicCollection createEmptyCollection(int Index,  bool useProduct)
        {
            BasicCollection bc;
            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.Load(DynamicSql.CollConfig.Assembly);
            // The collection type comes from CollConfig.ItemType. It is built with the
            // BusinessCore, its own type name and the parent item as owner.
            Type myType = myAssembly.GetType(DynamicSql.CollConfig.ItemType);

            object parentCollectionItem = ParentCollection[Index];
            // When asked, a SelectedProduct parent is replaced by its Product as the owner.
            if(parentCollectionItem is SelectedProduct  && useProduct)
            {
               parentCollectionItem= (parentCollectionItem as SelectedProduct).Product;
            }
            object[] parameters = new object[] { this._BusinessCore, myType.Name, parentCollectionItem };
            
            bc = (BasicCollection)Activator.CreateInstance(myType, parameters);
            // The collection is marked ManuallyFilled because its items are added here rather than
            // read by the collection itself.
            bc.ManuallyFilled=true;
            return bc;
        }


        public override void ClearItemFromMemory(int index)
        {
            // The key is taken before the base call. Removing the grouping makes the next
            // FindValuesByID rebuild it from the loaded rows.
            int tmpKEY = getParentIdentityByIndex(index);
            base.ClearItemFromMemory(index);
            if (this._CollectionTable != null && this._CollectionTable.ContainsKey(tmpKEY))
                this._CollectionTable.Remove(tmpKEY);
        }
        #endregion
    }
}
