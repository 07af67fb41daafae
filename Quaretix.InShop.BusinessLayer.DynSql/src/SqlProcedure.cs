/*
 * Builds either a stored-procedure call or a dynamic SQL statement for one configured read query,
 * and derives a text or hashed fingerprint from the same inputs. Callers pass the filter tree,
 * ordering, query config, tables and user ID to a constructor, then set optional context
 * (languages, owner, selected fields, IN list, random row numbers, export mode) before calling
 * ToSql, ToText or ToHash. ToSql first narrows the requested procedure type through
 * GetSupportedProcedure, then either collects SqlParameters for a stored procedure or fills
 * placeholder tags inside a SQL body taken from the config. ToText and ToHash write the same
 * inputs in a fixed order, so two instances with equal state give equal output.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Data.SqlTypes;

namespace Quaretix.InShop.BusinessLayer.DynSql
{
    /// <summary>
    /// Every method that casts QueryConfig assumes it is either a StoreProcedureConfig or a
    /// DynSqlConfig; anything that is not the former is cast to the latter.
    /// </summary>
    public class SqlProcedure
    {
        private FilterRoot _FilterRoot = null;
        /// <summary>
        /// Only the second and third constructors set this; it stays null otherwise, and ToSql
        /// reads it whenever the dynamic config reports ParamSearchSupported.
        /// </summary>
        private FilterRoot _ParamsFilterRoot = null;        
        /// <summary>
        /// Row numbers for random selection; they become the "RowNum in (...)" text for {RNDCOND}
        /// and a RND segment in the fingerprint.
        /// </summary>
        private int[] _Rnds;
        private bool _ForExchange = false;
        /// <summary>
        /// Left at DateTime.MinValue until set; ToText and ToHash treat that value as "not set" and
        /// skip it.
        /// </summary>
        private DateTime _ExportFrom;
        /// <summary>
        /// Only int[] and string[] produce IN list text in CreateListForInOperator; any other array
        /// type yields an empty list there.
        /// </summary>
        private Array _InOperatorList;
        private OrderingSet _Ordering = null;
        private SelectedFields _SelectedFields = null;
        private Quaretix.InShop.BusinessLayer.BusinessConfig.MappedTableList _Tables;
        private Quaretix.InShop.BusinessLayer.BusinessConfig.SqlReadQueryConfig _QueryConfig = null;
        private int _CurrentUserID = 0;
        private int _priority = 0;
        /// <summary>
        /// Chooses which exchange conditions and change-table join ToSql puts into a dynamic query;
        /// NONE and ALL are handled the same way.
        /// </summary>
        private EnumExportMode _ExportMode = EnumExportMode.NONE;
        /// <summary>
        /// Together with ExchangeID, this only affects the temp table name used in CHANGES export
        /// mode.
        /// </summary>
        private bool _ServerMode = false;
        private string _ExchangeID;

        public FilterRoot FilterRoot
        {
            get { return _FilterRoot; }
        }

        public FilterRoot ParamsFilterRoot
        {
            get { return _ParamsFilterRoot; }
        }

        public int[] Rnds
        {
            get { return _Rnds; }
            set { _Rnds = value; }
        }

        private int _CurrentLanguageID = 0;
        public int CurrentLanguageID
        {
            get { return _CurrentLanguageID; }
            set { _CurrentLanguageID = value; }
        }

        private int _DefaultLanguageID = 0;
        public int DefaultLanguageID
        {
            get { return _DefaultLanguageID; }
            set { _DefaultLanguageID = value; }
        }

        public bool ForExchange
        {
            get { return _ForExchange; }
            set { _ForExchange = value; }
        }

        public DateTime ExportFrom
        {
            get {return _ExportFrom ; }
            set { _ExportFrom = value; }
        }

        public Array InOperatorList
        {
            get { return _InOperatorList; }
            set {_InOperatorList = value ; }
        }

        public OrderingSet Ordering
        {
            get { return _Ordering ; }
        }

        private int _OwnerID = 0;
        public int OwnerID
        {
            get { return _OwnerID; }
            set { _OwnerID = value; }
        }

        /// <summary>
        /// Must be set before ToSql, because both of its branches call ToDynSql on it; ToText and
        /// ToHash skip it when null.
        /// </summary>
        public SelectedFields SelectedFields
        {
            get { return _SelectedFields; }
            set { _SelectedFields= value; }
        }

        public Quaretix.InShop.BusinessLayer.BusinessConfig.MappedTableList Tables
        {
            get { return _Tables; }
        }

        public Quaretix.InShop.BusinessLayer.BusinessConfig.SqlReadQueryConfig QueryConfig
        {
            get { return _QueryConfig; }
        }

        public int CurrentUserID
        {
            get { return _CurrentUserID; }
        }

        public int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
        /// <summary>
        /// Leaves ParamsFilterRoot null, so a dynamic config with ParamSearchSupported needs one of
        /// the other overloads.
        /// </summary>
        public SqlProcedure(FilterRoot inFilterRoot, OrderingSet inOrderingSet, Quaretix.InShop.BusinessLayer.BusinessConfig.SqlReadQueryConfig inQueryConfig, Quaretix.InShop.BusinessLayer.BusinessConfig.MappedTableList Tables, int CurrentUserID)
        {            
            _FilterRoot = inFilterRoot;
            _Ordering = inOrderingSet;
            _QueryConfig = inQueryConfig;
            _Tables = Tables;
            _CurrentUserID = CurrentUserID;
        }

        public SqlProcedure(FilterRoot inFilterRoot, FilterRoot inParamsFilterRoot, OrderingSet inOrderingSet, Quaretix.InShop.BusinessLayer.BusinessConfig.SqlReadQueryConfig inQueryConfig, Quaretix.InShop.BusinessLayer.BusinessConfig.MappedTableList Tables, int CurrentUserID)
        {
            _FilterRoot = inFilterRoot;
            _ParamsFilterRoot = inParamsFilterRoot;
            _Ordering = inOrderingSet;
            _QueryConfig = inQueryConfig;
            _Tables = Tables;
            _CurrentUserID = CurrentUserID;
        }

        /// <summary>
        /// Same as the previous constructor, but also stores the priority.
        /// </summary>
        public SqlProcedure(FilterRoot inFilterRoot, FilterRoot inParamsFilterRoot, OrderingSet inOrderingSet, Quaretix.InShop.BusinessLayer.BusinessConfig.SqlReadQueryConfig inQueryConfig, Quaretix.InShop.BusinessLayer.BusinessConfig.MappedTableList Tables, int CurrentUserID, int priority)
        {
            _FilterRoot = inFilterRoot;
            _ParamsFilterRoot = inParamsFilterRoot;
            _Ordering = inOrderingSet;
            _QueryConfig = inQueryConfig;
            _Tables = Tables;
            _CurrentUserID = CurrentUserID;
            _priority = priority;
        }

        /// <summary>
        /// Equivalent to ToHash(0, true): no MaxCount segment, and random row numbers are included.
        /// </summary>
        public string ToHash()
        {
            return this.ToHash(0);
        }

        /// <summary>
        /// Builds the same string that ToHash hashes, but returns it readable and always includes
        /// the RND segment when Rnds is set. Name, owner, filter, params filter and ordering always
        /// keep their ';' slots, even when empty, while selected fields, export time and export
        /// mode add a ';' only when present. For example, name "Products", owner 5, filter text
        /// "F", no params, ordering "O" and MaxCount 10 give "Products;5;F;;O;MaxCount 10".
        /// </summary>
        public string ToText(int MaxCount)
        {
            StringBuilder hashString = new StringBuilder();
            hashString.Append(_QueryConfig.Name);
            hashString.Append(";");
            hashString.Append(_OwnerID.ToString());
            hashString.Append(";");
            hashString.Append(this.FilterRoot.ToText());
            hashString.Append(";");
            if (ParamsFilterRoot != null)
                hashString.Append(ParamsFilterRoot.ToText());
            hashString.Append(";");
            if (this.Ordering != null)
                hashString.Append(this.Ordering.ToText());
            hashString.Append(";");
            if (this.SelectedFields != null)
            {
                hashString.Append(this.SelectedFields.ToText());
                hashString.Append(";");
            }
            if (_ExportFrom != DateTime.MinValue)
            {
                hashString.Append(_ExportFrom.ToString());
                hashString.Append(";");
            }
            if (_ExportMode != EnumExportMode.NONE)
            {
                hashString.Append(_ExportMode.ToString ());
                hashString.Append(";");
            }
            // MaxCount, IN and RND are appended without separators; the "IN (" and "RND ("
            // prefixes keep them apart.
            if (MaxCount > 0)
                hashString.Append(String.Format("MaxCount {0}", MaxCount));

            if (_InOperatorList != null)
                hashString.Append("IN (" + this.CreateListForInOperator() + ")");
            if (this.Rnds != null)
                hashString.Append("RND (" + this.CreateListRndOperator() + ")");
            
            return hashString.ToString(); 
        }

        public string ToHash(int MaxCount)
        {
            return this.ToHash(MaxCount, true);
        }

        /// <summary>
        /// Passing withRndIndexes false leaves out the random row numbers, so two instances that
        /// differ only in Rnds produce the same hash.
        /// </summary>
        public string ToHash(int MaxCount, bool withRndIndexes)
        {
            StringBuilder hashString = new StringBuilder();
            hashString.Append(_QueryConfig.Name);
            hashString.Append(";");
            hashString.Append(_OwnerID.ToString());
            hashString.Append(";");
            hashString.Append(this.FilterRoot.ToText());
            hashString.Append(";");
            if (ParamsFilterRoot != null)
                hashString.Append(ParamsFilterRoot.ToText());
            hashString.Append(";");
            if (this.Ordering != null)
                hashString.Append(this.Ordering.ToText());
            hashString.Append(";");
            if (this.SelectedFields != null)
            {
                hashString.Append(this.SelectedFields.ToText());
                hashString.Append(";");
            }
            if (_ExportFrom != DateTime.MinValue)
            {
                hashString.Append(_ExportFrom.ToString());
                hashString.Append(";");
            }
            if (_ExportMode != EnumExportMode.NONE)
            {
                hashString.Append(_ExportMode.ToString ());
                hashString.Append(";");
            }

            if (MaxCount > 0)
                hashString.Append(String.Format("MaxCount {0}", MaxCount));

            if (_InOperatorList != null)
                hashString.Append("IN (" + this.CreateListForInOperator() + ")");
            if (withRndIndexes && this.Rnds != null )
                hashString.Append("RND (" + this.CreateListRndOperator() + ")");

            // UnicodeEncoding turns the text into UTF-16 little-endian bytes without a byte-order
            // mark; the 16-byte MD5 digest becomes a 24-character Base64 string ending in "==".
            UnicodeEncoding encoding = new UnicodeEncoding();
            Byte[] ByteSourceText = encoding.GetBytes(hashString.ToString());
            MD5 md5 = new MD5CryptoServiceProvider();
            Byte[] ByteHash = md5.ComputeHash(ByteSourceText);
            return Convert.ToBase64String(ByteHash);
        }

        /// <summary>
        /// Joins the IN values with commas, and returns an empty string for an empty array.
        /// Integers are written as-is, e.g. {3,7} gives "3,7". Strings are quoted with inner quotes
        /// doubled, so {"O'Neil","A"} gives "'O''Neil','A'".
        /// </summary>
        private string CreateListForInOperator()
        {            
            string result = String.Empty;
            if (_InOperatorList is int[])
            {
                int[] ids = _InOperatorList as int[];
                for (int i = 0; i < ids.Length; i++)
                {
                    if (result != String.Empty) result += ",";
                    result += ids[i].ToString();                   
                }
            }
            if (_InOperatorList is string[])
            {
                string[] ids = _InOperatorList as string[];
                for (int i = 0; i<ids.Length; i++)
                {
                    if (result != String.Empty) result += ",";                    
                    result += "'" + ids[i].ToString().Replace("'","''") + "'";
                }
            }
            return result;
        }

        /// <summary>
        /// Joins Rnds with commas, e.g. {4,9,12} gives "4,9,12"; callers check Rnds for null before
        /// calling.
        /// </summary>
        private string CreateListRndOperator()
        {
            string result = String.Empty;
            for (int i = 0; i < this.Rnds.Length; i++)
            {
                if (result != String.Empty)
                    result += ",";
                result += this.Rnds[i].ToString();
            }
            return result;
        }


        /// <summary>
        /// The casts in the other methods depend on this test to pick between StoreProcedureConfig
        /// and DynSqlConfig.
        /// </summary>
        public bool IsStoreProcedure()
        {
            return QueryConfig is StoreProcedureConfig;
        }

        /// <summary>
        /// Tree queries never support counting. Otherwise a count is supported only when the config
        /// names a non-empty count procedure or count body.
        /// </summary>
        public bool IsSupportedCountMethod()
        {
            if (_QueryConfig.IsTreeQuery ) return false;
            if (IsStoreProcedure())
            {
                StoreProcedureConfig storeProcedureConfig = (StoreProcedureConfig)_QueryConfig;
                return (storeProcedureConfig.SqlCountProcedureName != null && storeProcedureConfig.SqlCountProcedureName != string.Empty);
            }
            else
            {
                DynSqlConfig dynSqlQueryConfig = (DynSqlConfig)_QueryConfig;
                return ( dynSqlQueryConfig.CountQueryBody != null && dynSqlQueryConfig.CountQueryBody != string.Empty); 
            }
        }

        /// <summary>
        /// Stored procedures never support random selection. A dynamic query supports it only when
        /// Rnds has at least one entry and RandomQueryBody is not null; an empty body still counts.
        /// GetSupportedProcedure passes RANDOM through without calling this, so callers decide.
        /// </summary>
        public bool IsSupportedRndMethod()
        {
            if (IsStoreProcedure())
                return false;
            DynSqlConfig dynSqlQueryConfig = (DynSqlConfig)_QueryConfig;
            if (this.Rnds != null && this.Rnds.Length > 0 )
                return (dynSqlQueryConfig.RandomQueryBody != null);
            return false;
        }

        /// <summary>
        /// Same rules as IsSupportedCountMethod, but checked against the paged procedure name or
        /// the paged query body.
        /// </summary>
        public bool IsSupportedPageMethod()
        {
            if (_QueryConfig.IsTreeQuery) return false;
            if (IsStoreProcedure())
            {
                StoreProcedureConfig storeProcedureConfig = (StoreProcedureConfig)_QueryConfig;
                return (storeProcedureConfig.SqlProcedureNameByPage != null && storeProcedureConfig.SqlProcedureNameByPage != string.Empty);
            }
            else
            {
                DynSqlConfig dynSqlQueryConfig = (DynSqlConfig)_QueryConfig;
                return (dynSqlQueryConfig.PageQueryBody != null && dynSqlQueryConfig.PageQueryBody != string.Empty);
            }
        }

        /// <summary>
        /// Passes page index and page size 0, so a PAGE request always falls back to ALL in
        /// GetSupportedProcedure, which requires PageSize &gt; 0.
        /// </summary>
        public string ToSql(EnumProcedureType procType, out CommandType comType, out SqlParameter[] Params, out EnumProcedureType realType, int MaxCount)
        {             
            return  ToSql(procType, out comType, out Params, 0, 0, out realType, MaxCount);
        }

        public EnumExportMode ExportMode
        {
            get { return _ExportMode; }
            set { _ExportMode = value; }
        }

        /// <summary>
        /// Checks that the filter tree's bind operator matches the one the procedure config
        /// expects, and throws otherwise. Only then does it let the filter tree add its parameters.
        /// It is valid only for stored-procedure configs because of the casts.
        /// </summary>
        private List<SqlParameter> CreateParams()
        {            
                if (!_FilterRoot.CompareFilterOperator((((StoreProcedureConfig)QueryConfig).BindOperator)))
                    throw new Exception("Error CreateSQLProcedure");
                List<SqlParameter> result = new List<SqlParameter>();
                this.FilterRoot.CreateParams(result,((StoreProcedureConfig)QueryConfig).BindOperator);
                return result ;
        }

        /// <summary>
        /// Builds a parenthesised list, e.g. {2,5} gives "(2,5)" and {"a'b"} gives "('a''b')". The
        /// "(" is written together with the first element, so an empty array yields only ")".
        /// Elements that are neither int nor string still get a separator but no value.
        /// </summary>
        private string InArrayToStr(Array values)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < values.Length; i++)
            {
                // An empty builder marks the first element, which gets "(" instead of a comma.
                if (result.ToString () != string.Empty )
                    result.Append(",");
                else
                    result.Append("(");
                Object value = values.GetValue(i);
                if (value is int)
                {
                    result.Append(value);
                }
                else
                {
                    if (value is string)
                    {
                        result.Append("'" + value.ToString().Replace("'", "''") + "'");
                    }
                }
            }
            result.Append(")");
            return result.ToString();
        }

        /// <summary>
        /// Uses the procedure's SelectFields for stored procedures and AvalaibleSelectFields for
        /// dynamic SQL, the same lists ToSql passes.
        /// </summary>
        public void AssignSqlDefinitionsToSelectedFields()
        {            
            if (IsStoreProcedure())
                this.SelectedFields.ToDynSql(((StoreProcedureConfig)_QueryConfig).SelectFields);
            else
                this.SelectedFields.ToDynSql(((DynSqlConfig)_QueryConfig).AvalaibleSelectFields);
        }

        public bool ServerMode
        {
            get { return _ServerMode; }
            set { _ServerMode = value; }
        }
        public string ExchangeID
        {
            get
            {
                return _ExchangeID;
            }
            set { _ExchangeID = value; }
        }

        /// <summary>
        /// FilterRoot is passed as a FilterBindOperator, so the search starts from the root of the
        /// whole filter tree.
        /// </summary>
        public bool FullTextNeeded
        {
            get
            {
                FilterBindOperator filter = this.FilterRoot;
                return SqlProcedure.IsFullTextFilter(filter);
            }
        }

        /// <summary>
        /// Searches depth-first and stops at the first match. It is true when a bind operator is a
        /// FilterContainsBindOperator or a WhereFilterValue compares with CONTAINS or FREETEXT.
        /// Other kinds of child items are ignored.
        /// </summary>
        private static bool IsFullTextFilter(FilterBindOperator bindOperator)
        {
            if (bindOperator is FilterContainsBindOperator) return true;
            foreach(IFilter iFilter in bindOperator.ChildItems)
            {               
                if (iFilter is WhereFilterValue)
                {
                    WhereFilterValue filterValue = iFilter as WhereFilterValue;
                    if (filterValue.CompareOperator == EnumCompareOperator.CONTAINS || filterValue.CompareOperator == EnumCompareOperator.FREETEXT) return true;
                }
                else if (iFilter is FilterBindOperator)
                    if (IsFullTextFilter(iFilter as FilterBindOperator)) return true;
            }
            return false;
        }

        /// <summary>
        /// Requests the full field list, not the short one.
        /// </summary>
        public string ToSql(EnumProcedureType procType, out CommandType comType, out SqlParameter[] Params, int PageID, int PageSize, out EnumProcedureType realType, int maxCount)
        {
            return this.ToSql(procType, false ,out comType, out Params, PageID, PageSize, out realType, maxCount);
        }

        /// <summary>
        /// realType tells the caller which variant was built after any fallback. For stored
        /// procedures the result is a procedure name plus parameters. For dynamic SQL it is the
        /// finished statement text, and Params stays null.
        /// </summary>
        public string ToSql(EnumProcedureType procType, bool onlyShortData, out CommandType comType, out SqlParameter[] Params, int PageID, int PageSize, out EnumProcedureType realType, int maxCount)
        {
            string result = string.Empty;
            // The fallback happens first, so the switches below only see a type the config can
            // actually serve.
            realType = GetSupportedProcedure(procType, PageSize);            
            if (IsStoreProcedure())
            {
                string fieldsClause;
                comType = CommandType.StoredProcedure;
                fieldsClause = SelectedFields.ToDynSql(((StoreProcedureConfig)_QueryConfig).SelectFields);
                // Parameters are added in this order: filter parameters first, then paging, IN
                // list, owner, languages and session account.
                List<SqlParameter> SqlParametres = CreateParams();
                Params = null;
                // There is no RANDOM case here, so a RANDOM realType leaves the returned procedure
                // name empty.
                switch (realType)
                { 
                    case EnumProcedureType.ALL:
                        result = ((StoreProcedureConfig)_QueryConfig).SqlName;
                        break;
                    case EnumProcedureType.COUNT:
                        result = ((StoreProcedureConfig)_QueryConfig).SqlCountProcedureName ;
                        break;
                    case EnumProcedureType.PAGE:
                        result = ((StoreProcedureConfig)_QueryConfig).SqlProcedureNameByPage  ;
                        // PageID is sent as @pageindex exactly as given; no conversion happens
                        // here.
                        SqlParametres.Add(new SqlParameter("@pagesize", PageSize));
                        SqlParametres.Add(new SqlParameter("@pageindex", PageID));
                        break;
                }
                // When the procedure supports the IN operator, InArrayToStr needs InOperatorList
                // to be set.
                if (((StoreProcedureConfig) QueryConfig).InOperatorSupported)                
                    SqlParametres.Add(new SqlParameter("@strInOperator", this.InArrayToStr(_InOperatorList)));
                // The owner parameter is sent only to owner-dependent procedures that do not take
                // the IN list.
                if (((StoreProcedureConfig)QueryConfig).IsOwnerDepend && !((StoreProcedureConfig)QueryConfig).InOperatorSupported)
                    SqlParametres.Add(new SqlParameter("@intidowner", _OwnerID));
                if (((StoreProcedureConfig)_QueryConfig).IsLanguageDepend)
                {
                    SqlParametres.Add(new SqlParameter("@idlanguage", _CurrentLanguageID));
                    SqlParametres.Add(new SqlParameter("@iddefaultlanguage", _DefaultLanguageID));
                }
                if (((StoreProcedureConfig)_QueryConfig).IsRightSupported)
                {
                    SqlParametres.Add(new SqlParameter("@intSessionAccountID", _CurrentUserID));
                }

                Params = SqlParametres.ToArray ();
            }
            else
            {
                comType = CommandType.Text;                
                Params = null;
                string queryBody = string.Empty;
                switch (realType)
                { 
                    case EnumProcedureType.ALL:
                        queryBody = ((DynSqlConfig)_QueryConfig).QueryBody;
                        break;
                    case EnumProcedureType.RANDOM:
                        queryBody = ((DynSqlConfig)_QueryConfig).RandomQueryBody;
                        break;
                    case EnumProcedureType.COUNT:
                        queryBody = ((DynSqlConfig)_QueryConfig).CountQueryBody;
                        break;
                    case EnumProcedureType.PAGE:
                        queryBody = ((DynSqlConfig)_QueryConfig).PageQueryBody;
                        break;
                }

                // result is still empty at this point, so the builder starts with exactly the
                // chosen query body.
                StringBuilder query = new StringBuilder(result);
                query.Append(queryBody);
                string filterParams = String.Empty;

                // When param search is not supported, {PARAMSEARCH} stays in the text unchanged.
                if (((DynSqlConfig)_QueryConfig).ParamSearchSupported)
                {
                    filterParams = _ParamsFilterRoot.ParamSearchToDynSql( ((DynSqlConfig)_QueryConfig).AvalaibleWhereConstraints );
                    query.Replace("{PARAMSEARCH}", filterParams);
                }

                // {FULLTEXTSEARCH} is always resolved, either to the config's full-text fragment
                // or to nothing.
                if (this.FullTextNeeded == true)
                {
                    query.Replace("{FULLTEXTSEARCH}", ((_QueryConfig as DynSqlConfig)).FullTextSearch);
                }
                else
                    query.Replace("{FULLTEXTSEARCH}", String.Empty);

                // The flags pick how the filter and ordering are rendered. When the filter
                // produces join text and the raw config body has a {FULLTEXTJOIN} tag, the join is
                // inserted and both flags flip. Otherwise the join text is dropped and the tag is
                // cleared. The check uses queryBody, so it sees the body as configured, not the
                // partly replaced text.
                bool onlyFilterBindOperatorTag = true;
                bool onlyOrderByTag = false;
                filterParams = _FilterRoot.ToDynSqlJoin(((DynSqlConfig)_QueryConfig).AvalaibleWhereConstraints);                
                if (!String.IsNullOrEmpty(filterParams))
                {
                    if (queryBody.Contains("{FULLTEXTJOIN}") == true)
                    {
                        onlyFilterBindOperatorTag = false;
                        onlyOrderByTag = true;
                    }
                    else
                        filterParams = String.Empty;
                }

                query.Replace("{FULLTEXTJOIN}", filterParams);

                // The same filter text serves both {ANDWHERE} and {WHERE}. For example, "p.Price >
                // 10" becomes "\n AND p.Price > 10" and "\n WHERE p.Price > 10"; an empty filter
                // clears both tags.
                filterParams = _FilterRoot.ToDynSql(((DynSqlConfig)_QueryConfig).AvalaibleWhereConstraints, onlyFilterBindOperatorTag);
                if (filterParams != string.Empty)
                    query.Replace("{ANDWHERE}", "\n AND " + filterParams);
                else
                    query.Replace("{ANDWHERE}", filterParams);

                if (filterParams != string.Empty)
                    query.Replace("{WHERE}", "\n WHERE " + filterParams);
                else
                    query.Replace("{WHERE}", filterParams);
                
                // Unlike ToText and ToHash, this branch needs Ordering to be non-null.
                filterParams = this.Ordering.ToDynSql(((DynSqlConfig)_QueryConfig).AvalaibleOrderByConstraints, onlyOrderByTag);
                if (filterParams != string.Empty)
                    query.Replace("{ORDERBY}", "\n ORDER BY " + filterParams);
                else
                    query.Replace("{ORDERBY}", filterParams);

                // Assembles the field list as TOP, then the generated fields, then the selected
                // fields. For example, maxCount 20, generated "p.ID, p.Name" and selected
                // "p.Price" give "\n  TOP 20 p.ID, p.Name , p.Price".
                filterParams = string.Empty;
                if (maxCount > 0)
                    filterParams = " TOP " + maxCount.ToString() + " ";

                filterParams += this.QueryConfig.GenerateFields(onlyShortData);

                string fieldsClause = this.SelectedFields.ToDynSql(((DynSqlConfig)_QueryConfig).AvalaibleSelectFields);
                if (fieldsClause != string.Empty && filterParams != string.Empty )
                    filterParams += " , " ;
                filterParams += fieldsClause;
                
                query.Replace("{FIELDS}", "\n " + filterParams);
                // {INVALUES} gets a list such as "IN (3,7)" and {INVALUESLIST} gets the same
                // values as one quoted literal such as "'3,7'". Without an IN list both tags stay
                // in the text.
                if (_InOperatorList != null)
                {
                    filterParams = this.CreateListForInOperator();
                    query.Replace("{INVALUES}", "IN (" + filterParams  + ")");
                    query.Replace("{INVALUESLIST}", "'" + filterParams + "'");
                }

                // NONE and ALL use no change table and apply ExchangeAllCond. Note that
                // {EXCHANGECOND} always receives a leading space, even when the condition is
                // empty.
                if (ExportMode == EnumExportMode.NONE || ExportMode == EnumExportMode.ALL)
                {
                    query.Replace("{JOINCHANGETABLE}", "");
                    if (_QueryConfig.ExchangeAllCond != string.Empty)
                        query.Replace("{ANDEXCHANGECOND}", " AND " + _QueryConfig.ExchangeAllCond);
                    else
                        query.Replace("{ANDEXCHANGECOND}", String.Empty);
                    query.Replace("{EXCHANGECOND}", " " + _QueryConfig.ExchangeAllCond);
                    if (_QueryConfig.ExchangeAllCond != string.Empty)
                        query.Replace("{WHEREEXCHANGECOND}", " WHERE " + _QueryConfig.ExchangeAllCond);
                    else
                        query.Replace("{WHEREEXCHANGECOND}", String.Empty);
                }
                else if (ExportMode == EnumExportMode.CHANGES)
                {
                    // CHANGES mode joins a global temp table. In server mode with an ExchangeID,
                    // the ID is appended with ']' doubled so it stays inside the bracketed name,
                    // e.g. "A]1" gives "[##tmp_change_isobjectsA]]1]".
                    string table;
                    table = "[##tmp_change_isobjects";
                    if (this.ServerMode == true && this.ExchangeID != null)
                        table += this.ExchangeID.Replace("]", "]]");
                    table += "]";
                    filterParams = _QueryConfig.JoinToChangeTable.Replace("{CHANGETABLE}", table);
                    query.Replace("{JOINCHANGETABLE}", " " + filterParams + " ");
                    if (_QueryConfig.ExchangeChangesCond != string.Empty)
                    {
                        query.Replace("{ANDEXCHANGECOND}", " AND " + _QueryConfig.ExchangeChangesCond);
                        query.Replace("{WHEREEXCHANGECOND}", " WHERE " + _QueryConfig.ExchangeChangesCond);
                        query.Replace("{EXCHANGECOND}", "  " + _QueryConfig.ExchangeChangesCond);

                        // SqlDateTime cannot hold dates before its minimum, such as the unset
                        // DateTime.MinValue, so the value is raised first. This writes back
                        // through ExportFrom, and later ToText or ToHash calls will include the
                        // raised value.
                        if (this.ExportFrom < SqlDateTime.MinValue.Value)
                            this.ExportFrom = SqlDateTime.MinValue.Value;
                        // {LASTEXCHANGE} is filled only when a changes condition exists; otherwise
                        // the tag is left as it is.
                        query.Replace("{LASTEXCHANGE}", "'" + new SqlDateTime(this.ExportFrom).ToString() + "'");
                    }
                    else
                    {
                        query.Replace("{ANDEXCHANGECOND}", string.Empty);
                        query.Replace("{WHEREEXCHANGECOND}", string.Empty);
                        query.Replace("{EXCHANGECOND}", string.Empty);                       
                    }
                }
                // These scalar tags are replaced with plain numbers in every dynamic query,
                // whatever the export mode.
                query.Replace("{CURRENTUSERID}", _CurrentUserID.ToString());
                query.Replace("{PAGEINDEX}", PageID.ToString());
                query.Replace("{PAGESIZE}", PageSize.ToString());
                query.Replace("{IDOWNER}", _OwnerID.ToString());
                query.Replace("{CURRENTLANGUAGEID}", _CurrentLanguageID.ToString());
                query.Replace("{DEFAULTLANGUAGEID}", _DefaultLanguageID.ToString());
                // Produces text such as " RowNum in (4,9)"; without Rnds the tag stays unchanged.
                if (this.Rnds != null)
                    query.Replace("{RNDCOND}", " RowNum in " + InArrayToStr(this.Rnds));
                // These replacements run after every named tag, so each key is matched against the
                // fully expanded text, including filter text inserted above.
                if (_FilterRoot.Parametres != null)
                {
                    foreach (DictionaryEntry pair in _FilterRoot.Parametres)
                    {
                        query = query.Replace(pair.Key.ToString(), pair.Value.ToString());
                    }
                }

                // Each join goes on its own tab-indented line; without WhereJoinSupported the
                // {WHEREJOIN} tag is left untouched.
                if (this.QueryConfig.WhereJoinSupported)
                {
                    string whereJoinsStr = String.Empty;
                    if (_FilterRoot.WhereJoins != null)
                        foreach (string joinStr in _FilterRoot.WhereJoins)
                            whereJoinsStr = whereJoinsStr + "\t" + joinStr + "\n";
                    query.Replace("{WHEREJOIN}", whereJoinsStr);
                }

                result = query.ToString();
                
            }

            return result ;
        }

        /// <summary>
        /// Tree queries always get ALL. COUNT falls back to ALL when it is unsupported, and PAGE
        /// falls back when it is unsupported or PageSize ≤ 0; for example, PAGE with PageSize 0
        /// gives ALL. RANDOM and ALL pass through unchecked, and any other value keeps the initial
        /// ALL.
        /// </summary>
        private EnumProcedureType GetSupportedProcedure(EnumProcedureType requiredType, int PageSize)
        {
            EnumProcedureType result = EnumProcedureType.ALL;
            if (!_QueryConfig.IsTreeQuery)
            {
                switch (requiredType)
                {
                    case EnumProcedureType.COUNT:
                        if (this.IsSupportedCountMethod())
                            result = EnumProcedureType.COUNT;
                        else
                            result = EnumProcedureType.ALL;
                        break;
                    case EnumProcedureType.ALL:
                        result = EnumProcedureType.ALL;
                        break;
                    case EnumProcedureType.RANDOM:
                        result = EnumProcedureType.RANDOM;
                        break;
                    case EnumProcedureType.PAGE:
                        if (!this.IsSupportedPageMethod())
                            result = EnumProcedureType.ALL;
                        else
                        {
                            if (PageSize > 0)
                                result = EnumProcedureType.PAGE;
                            else
                                result = EnumProcedureType.ALL;
                        }
                        break;
                }
            }
            return result;
        }
    }
}
