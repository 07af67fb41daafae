/*
 * Chooses and caches one read query for a configured collection, based on the caller's filters,
 * parameter filters, ordering, selected fields, tree depth, IN arguments and language or exchange
 * flags. The filter, ordering and field objects raise change events, and ServeChangedAttrs turns
 * each of them into dropping the cached SqlProcedure; the LevelsCount, ForCurrentLang and
 * ForExchange setters drop it directly. Reading SqlProcedure runs SelectProcedure, which scans the
 * collection's queries in two passes, checks each candidate against the request, may sort the
 * candidates and then picks one. Owner, language, random indexes, the IN list and export settings
 * are copied onto the chosen object on every read.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Quaretix.InShop.BusinessLayer.BusinessConfig;


namespace Quaretix.InShop.BusinessLayer.DynSql
{
    /// <summary>
    /// Describes one read on a configured collection and picks the query that fits its filters,
    /// ordering, requested fields, tree depth and IN arguments, caching that choice until something
    /// changes.
    /// </summary>
    public class DynSql
    {
        /// <summary>
        /// Signature of OnChangedAttrs, which is raised after the cached query has been cleared.
        /// </summary>
        public delegate void ChangeAttrs(EventArgs Args);

        /// <summary>
        /// Set only by the constructors and has no setter, so an instance stays bound to one
        /// collection.
        /// </summary>
        private BusinessCollectionConfig _CollConfig = null;
        private int _IDOwner = 0;
        private int _CurrentLangID = 0; 
        private int _DefaultLanguageID = 0;
        private int _RandomCount = 0;
        /// <summary>
        /// Not part of query selection; it is copied onto the chosen procedure as Rnds on each
        /// read.
        /// </summary>
        private int[] _RndIndexs = null;
        private bool _ForCurrentLang = false;
        private int _LevelsCount = 0;
        private bool _ForExchange = false;
        /// <summary>
        /// Selection depends only on whether this is null; the array itself is handed over as
        /// InOperatorList.
        /// </summary>
        private Array _InArgs = null;

        /// <summary>
        /// Fixed at construction and passed into every candidate SqlProcedure, so it never makes
        /// the cache stale.
        /// </summary>
        private int _CurrentUserID;

        /// <summary>
        /// Cached choice; null means the next read of SqlProcedure scans the configured queries
        /// again.
        /// </summary>
        private SqlProcedure _SqlProcedure = null;
        /// <summary>
        /// These default instances are used only by the first constructor; the others replace some
        /// or all of them with caller objects.
        /// </summary>
        private FilterRoot _FilterRoot = new FilterRoot();
        private FilterRoot _ParamsFilterRoot = new FilterRoot();
        private SelectedFields _SelectedFields = new SelectedFields();
        private OrderingSet _OrderingSet = new OrderingSet();

        private string _ExchangeID;
        private bool _ServerMode;
        private DateTime _ExportFrom;
        private EnumExportMode _ExportMode;

        public BusinessCollectionConfig CollConfig
        {
            get { return _CollConfig; }
        }

        public int IDOwner
        {
            get { return _IDOwner; }
            // Changing the owner does not clear the cache, because SelectProcedure copies it onto
            // the chosen procedure on every read.
            set { _IDOwner = value; }
        }

        public int CurrentLangID
        {
            get { return _CurrentLangID; }
            set { _CurrentLangID = value; }
        }
        public int DefaultLangID
        {
            get { return _DefaultLanguageID; }
            set { _DefaultLanguageID = value; }
        }
        public int RandomCount
        {
            get { return _RandomCount; }
            set { _RandomCount = value; }
        }

        public int[] RndIndexs
        {
            get { return _RndIndexs; }
            set { _RndIndexs = value; }
        }

        public bool ForCurrentLang
        {
            get { return _ForCurrentLang; }
            // Clears the cache because this flag decides which comparer orders the candidates.
            set { _ForCurrentLang = value; _SqlProcedure = null; }
        }

        public int LevelsCount
        {
            get { return _LevelsCount; }
            // Clears the cache because a value above zero switches selection from flat queries to
            // tree queries.
            set { _LevelsCount = value; _SqlProcedure = null; }
        }

        public bool ForExchange
        {
            get { return _ForExchange; }
            // Clears the cache because this flag enables the exchange sort when ForCurrentLang is
            // off.
            set { _ForExchange = value; _SqlProcedure = null; }
        }

        /// <summary>
        /// Resets the request to its defaults; RandomCount goes to -1 here, although a new instance
        /// starts with 0.
        /// </summary>
        public void ClearConditions()
        {
            this.FilterRoot.ChildItems.Clear();
            this.FilterRoot.EnumOperator = EnumBindOperator.AND;
            // Parameters on the main filter root are dropped, while ParamsFilterRoot keeps its
            // Parametres value.
            this.FilterRoot.Parametres = null;

            ParamsFilterRoot.ChildItems.Clear();
            ParamsFilterRoot.EnumOperator = EnumBindOperator.AND;

            this.Ordering.Clear();
            this.SelectedFields.Clear();

            // These go through the property setters, so the cached query is dropped even if the
            // cleared collections raise no event.
            LevelsCount = 0;
            ForCurrentLang = false;
            // The RandomCount setter leaves the cache alone; this value is not used during
            // selection.
            RandomCount = -1;
        }

        public List<CollectionSqlQuery> AvalaibleQueries
        {
            // The config's own list is returned, and its order decides each candidate's Priority.
            get { return _CollConfig.SqlQueries; }
        }

        public FilterRoot FilterRoot
        {
            get { return _FilterRoot; }
        }

        public FilterRoot ParamsFilterRoot
        {
            get { return _ParamsFilterRoot; }
        }

        /// <summary>
        /// A non-null value, or null in place of an earlier list, drops the cached query.
        /// </summary>
        public Array InArgs
        {
            get { return _InArgs; }
            set
            {
                // For example, null to null raises nothing, while a list to null, or anything to a
                // list, clears the cache.
                bool wasSet = _InArgs != null;
                _InArgs = value;
                if (value != null || wasSet)
                {
                    // Routed through ServeChangedAttrs so outside listeners are told about the
                    // change as well.
                    ServeChangedAttrs(EventArgs.Empty);
                }
            }
        }

        public SelectedFields SelectedFields
        {
            get { return _SelectedFields; }
        }

        public OrderingSet Ordering
        {
            get { return _OrderingSet; }
        }

        public int CurrentUserID
        {
            get { return _CurrentUserID; }
        }

        /// <summary>
        /// Each read may rebuild the choice and always copies the current owner, language and
        /// export settings onto it.
        /// </summary>
        public SqlProcedure SqlProcedure
        {
            get
            {
                // Can return null when no configured query fits the request.
                return SelectProcedure();
            }
        }

		public DynSql(BusinessLayerConfig Config, string CollectionIdentity, int CurrentUserID, int IDOwner, int CurrentLangID)
		{
		    // Collection keys are looked up in upper case, so the identity is case-insensitive for
		    // callers.
		    _CollConfig = (BusinessCollectionConfig)Config.Collections[CollectionIdentity.ToUpper()];
            _CurrentUserID = CurrentUserID;
            _IDOwner = IDOwner;
            // Subscribing means edits a caller makes to these objects later invalidate this
            // instance's cached choice.
            _FilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
            _ParamsFilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
            _OrderingSet.OnChangedAttrs += new OrderingSet.ChangeAttrs(ServeChangedAttrs);
            _SelectedFields.OnChangedAttrs += new SelectedFields.ChangeAttrs(ServeChangedAttrs);
            _CurrentLangID = CurrentLangID;
		}

        public DynSql(BusinessLayerConfig Config, string CollectionIdentity, int CurrentUserID, int IDOwner, int CurrentLangID, FilterRoot FilterRoot, OrderingSet Ordering, SelectedFields selFields)
        {
            _CollConfig = (BusinessCollectionConfig)Config.Collections[CollectionIdentity.ToUpper()];
            _CurrentUserID = CurrentUserID;
            _IDOwner = IDOwner;
            // This overload keeps its own new ParamsFilterRoot but shares the caller's filter,
            // ordering and field objects. If another holder edits them, this instance's cache is
            // also cleared.
            _FilterRoot = FilterRoot;
            _OrderingSet = Ordering;
            _SelectedFields = selFields;
            _SelectedFields.OnChangedAttrs += new SelectedFields.ChangeAttrs(ServeChangedAttrs);
            _FilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
            _ParamsFilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
            _OrderingSet.OnChangedAttrs += new OrderingSet.ChangeAttrs(ServeChangedAttrs);
            _CurrentLangID = CurrentLangID;
        }

        /// <summary>
        /// The supplied filter, ordering and field objects are shared, not copied, and this
        /// instance subscribes to their change events.
        /// </summary>
        public DynSql(BusinessLayerConfig Config, string CollectionIdentity, int CurrentUserID, int IDOwner, int CurrentLangID, FilterRoot FilterRoot, FilterRoot ParamsFilterRoot, OrderingSet Ordering, SelectedFields selFields)
        {
            _CollConfig = (BusinessCollectionConfig)Config.Collections[CollectionIdentity.ToUpper()];
            _CurrentUserID = CurrentUserID;
            _IDOwner = IDOwner;
            _FilterRoot = FilterRoot;
            _ParamsFilterRoot = ParamsFilterRoot;
            _OrderingSet = Ordering;
            _SelectedFields = selFields;
            _SelectedFields.OnChangedAttrs += new SelectedFields.ChangeAttrs(ServeChangedAttrs);
            _FilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
            _ParamsFilterRoot.OnChangedAttrs += new FilterBindOperator.ChangeAttrs(ServeChangedAttrs);
            _OrderingSet.OnChangedAttrs += new OrderingSet.ChangeAttrs(ServeChangedAttrs);
            _CurrentLangID = CurrentLangID;
        }

        /// <summary>
        /// Any change to filters, ordering or fields clears the cached query so the next read
        /// selects again.
        /// </summary>
        private void ServeChangedAttrs(EventArgs Args)
        {
            // The cache is cleared before listeners are notified, so a listener that reads
            // SqlProcedure gets a fresh selection.
            _SqlProcedure = null;

            // The null check avoids invoking the event when nothing has subscribed.
            if (OnChangedAttrs != null)
                OnChangedAttrs(new EventArgs());
        }

        public event ChangeAttrs OnChangedAttrs;

        /// <summary>
        /// Stored procedures are collected before dynamic SQL queries, and each candidate's
        /// position becomes its Priority, so with no special sorting the first matching stored
        /// procedure wins.
        /// </summary>
        private SqlProcedure SelectProcedure()
        {
            if (_SqlProcedure == null)
            {
                // procList holds candidates that pass the filter and ordering checks; result keeps
                // those that also supply every selected field.
                ArrayList procList = new ArrayList();
                ArrayList result = new ArrayList();

                foreach (CollectionSqlQuery collQueryCfg in AvalaibleQueries)
                {
                    // GetQuery resolves the collection entry to its read configuration, which
                    // carries the tree, IN and parameter-search flags.
                    SqlReadQueryConfig queryCfg = _CollConfig.GetQuery(collQueryCfg);
                    // A tree query is eligible only when levels are requested (LevelsCount > 0),
                    // and a flat query only when none are.
                    if (queryCfg.IsTreeQuery == _LevelsCount > 0)
                    {
                        // Because the second pass looks only for DynSqlConfig, a configuration of
                        // neither type never becomes a candidate.
                        if (queryCfg is StoreProcedureConfig)
                        {
                            // A query qualifies only if its IN-operator support agrees with
                            // whether IN arguments were supplied.
                            if ((_InArgs != null && queryCfg.InOperatorSupported) || (_InArgs == null && !queryCfg.InOperatorSupported))
                            {
                                // A stored procedure must match the filter against its bind
                                // operator, and its ordering must match exactly in count and
                                // position.
                                if (CompareToProcedure(_FilterRoot, _OrderingSet, (StoreProcedureConfig)queryCfg))
                                {
                                    // Each candidate receives this instance's filter, parameter
                                    // filter and ordering objects plus the current user ID.
                                    procList.Add(new SqlProcedure(_FilterRoot, _ParamsFilterRoot, _OrderingSet, queryCfg, collQueryCfg.MappedTables, _CurrentUserID));
                                }
                            }
                        }
                    }
                }
                foreach (CollectionSqlQuery collQueryCfg in AvalaibleQueries)
                {
                    SqlReadQueryConfig queryCfg = _CollConfig.GetQuery(collQueryCfg);
                    if (queryCfg.IsTreeQuery == _LevelsCount > 0)
                    {
                        if (queryCfg is DynSqlConfig)
                        {
                            if ((_InArgs != null && queryCfg.InOperatorSupported) || (_InArgs == null && !queryCfg.InOperatorSupported))
                            {
                                // A dynamic query needs the filter to fit its available WHERE
                                // constraints and the ordering to fit its available ORDER BY
                                // constraints; the brace-less if controls the Add below.
                                if (CompareToDynSql(_FilterRoot, _OrderingSet, (DynSqlConfig)queryCfg))

                                    procList.Add(new SqlProcedure(_FilterRoot, _ParamsFilterRoot, _OrderingSet, queryCfg, collQueryCfg.MappedTables, _CurrentUserID));
                            }
                        }
                    }
                }
                // Priority is assigned before the field check, so it can have gaps. For example,
                // with candidates 0, 1 and 2 where 1 lacks a field, result holds priorities 0 and
                // 2.
                for (int i = 0; i < procList.Count; i++)
                {
                    SqlProcedure SqlProc = (SqlProcedure) procList[i];
                    // Priority records the config order so the comparers can keep that order among
                    // equals.
                    SqlProc.Priority = i;

                    if (SqlProc.IsStoreProcedure())
                    {
                        // Stored procedures are checked against their fixed SelectFields, and
                        // dynamic queries against their AvalaibleSelectFields.
                        if (_SelectedFields.CompareToAvailableSelectFields(((StoreProcedureConfig)SqlProc.QueryConfig).SelectFields))
                        {
                            result.Add(SqlProc);
                        }
                    }
                    else
                    {
                        if (_SelectedFields.CompareToAvailableSelectFields(((DynSqlConfig)SqlProc.QueryConfig).AvalaibleSelectFields))
                        {
                            result.Add(SqlProc);
                        }
                    }
                }

                // Language preference takes precedence; the exchange sort is applied only when the
                // language flag is off.
                if (ForCurrentLang)
                {
                    // ArrayList.Sort is not stable, so any tie-breaking on config order has to
                    // come from Priority inside the comparer.
                    ProceduresLanguageDependedComparer pLDComp = new ProceduresLanguageDependedComparer();
                    result.Sort(pLDComp);
                }
                else if (_ForExchange)
                {
                    ProceduresForExchangeComparer pExpComp = new ProceduresForExchangeComparer();
                    result.Sort(pExpComp);
                }

                if (_SqlProcedure == null && result.Count > 0)
                {
                    // When parameter filters exist, only a query that supports parameter search
                    // can be chosen; if none does, the result stays null.
                    if (_ParamsFilterRoot.ChildItems != null && _ParamsFilterRoot.ChildItems.Count > 0)
                    {
                        // For example, if result holds A without parameter search and then B with
                        // it, B is chosen even though A comes first.
                        for (int i = 0; i < result.Count; i++)
                        {
                            if (((SqlProcedure)result[i]).QueryConfig.ParamSearchSupported)
                            {
                                _SqlProcedure = (SqlProcedure)result[i];
                                // Only the chosen procedure receives the requested fields object,
                                // and only after selection has finished.
                                _SqlProcedure.SelectedFields = _SelectedFields;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // With no parameter filters the first entry wins, whatever its
                        // parameter-search flag.
                        _SqlProcedure = (SqlProcedure)result[0];
                        _SqlProcedure.SelectedFields = _SelectedFields;
                    }
                }
            }

            // These settings are reapplied on every call because they may have changed without
            // clearing the cache.
            if (_SqlProcedure != null)
            {
                _SqlProcedure.Rnds = RndIndexs;
                _SqlProcedure.OwnerID = _IDOwner;
                _SqlProcedure.InOperatorList = _InArgs;
                _SqlProcedure.CurrentLanguageID = _CurrentLangID;
                _SqlProcedure.DefaultLanguageID = _DefaultLanguageID;
                _SqlProcedure.ForExchange = _ForExchange;
                // The setters for these export and exchange values do not clear the cache, so they
                // reach the procedure only through this copy.
                _SqlProcedure.ExportMode = this.ExportMode;
                _SqlProcedure.ExportFrom = this.ExportFrom;
                _SqlProcedure.ExchangeID = this.ExchangeID;
                _SqlProcedure.ServerMode = this.ServerMode;
            }

            // A null result is not cached, so while nothing fits, every read repeats the full
            // scan.
            return _SqlProcedure;
        }

        public string ExchangeID
        {
            get { return _ExchangeID; }
            // A new value takes effect on the next read of SqlProcedure.
            set { _ExchangeID = value; }
        }

        public bool ServerMode
        {
            get { return _ServerMode; }
            set { _ServerMode = value; }
        } 
        
        public DateTime ExportFrom
        {
            get { return _ExportFrom; }
            set { _ExportFrom = value; }
        }

        public EnumExportMode ExportMode
        {
            get { return _ExportMode; }
            set { _ExportMode = value; }
        }

        private bool CompareToDynSql(FilterBindOperator inpFilterBindOperator, OrderingSet Ordering, DynSqlConfig DynSqlCfg)
        {
            bool result = false;

            // Ordering is checked only when the filter already fits, so a filter mismatch alone
            // rejects the query.
            result = inpFilterBindOperator.CompareToAvalaibleConstraints(DynSqlCfg.AvalaibleWhereConstraints);

            if (result)
            {
                result = Ordering.CompareToAvalaibleOrdering(DynSqlCfg.AvalaibleOrderByConstraints);
            }

            return result;
        }
        

        private bool CompareToProcedure(FilterBindOperator inpFilterBindOperator, OrderingSet Ordering, StoreProcedureConfig storeProcCfg)
        {
            bool result = false;

            // Unlike dynamic queries, the filter is compared with the procedure's configured bind
            // operator rather than with a list of available constraints.
            result = inpFilterBindOperator.CompareFilterOperator(storeProcCfg.BindOperator);

            if (result)
            {
                result = CompareOrdering(Ordering, storeProcCfg.OrderByConstraints);
            }
            return result;
        }

        /// <summary>
        /// Ordering must match in count and position; for example a request sorted by A then B will
        /// not match a procedure ordered B then A.
        /// </summary>
        private bool CompareOrdering(OrderingSet inOrdering, List<OrderByConstraint> OrderByConstraints)
        {
            // A count mismatch returns false without comparing entries. An empty request ordering
            // matches only a procedure that declares no ordering.
            bool result = (inOrdering.Count == OrderByConstraints.Count);
            if (result)
            {
                for (int i = 0; i < inOrdering.Count; i++)
                {
                    // Each position is compared with CompareToOrdering, and the first mismatch
                    // ends the check with false.
                    if (!(inOrdering[i].CompareToOrdering(OrderByConstraints[i])))
                        return false;
                }
            }
            return result;
        }
	}
}
