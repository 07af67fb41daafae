/*
 * Holds a user-defined filter as a tree of FilterLevel groups and turns it into WHERE conditions
 * on a collection's DynamicSql. Edits to Name, ModuleID or the Levels list raise OnChanged and
 * recompute whether the tree is simple; setting Loading true suppresses both. A quick-search value
 * enters through SetValueInConditions and flows down to every level's conditions. ApplyFilter then
 * walks the same tree recursively, mapping logical and search operators to DynSql bind and compare
 * operators. CopyTo produces a deep copy of the level tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using System.Windows.Forms;
using Quaretix.InShop;

namespace Quaretix.InShop.Designer
{
    public class Filter
    {
        #region Events - change status
        /// <summary>
        /// Raised from SetIsSimpleFilter only when the computed simple state differs from the
        /// previous one.
        /// </summary>
        public event EventHandler onFilterStateChanged;
        /// <summary>
        /// Null until first computed; filled lazily by the IsSimpleFilter getter and refreshed on
        /// every change that is not suppressed by Loading.
        /// </summary>
        bool? isSimpleFilter;


        /// <summary>
        /// A filter is simple when its first top-level group has no child groups. With no levels at
        /// all it is also simple. The Count &lt;= 1 result only survives when Levels is empty,
        /// because any nonempty list overwrites it. So two flat top-level groups still count as
        /// simple.
        /// </summary>
        private void SetIsSimpleFilter()
        {
            bool? oldValue = isSimpleFilter;
            isSimpleFilter = Levels.Count <= 1;
            if (Levels.Count > 0)
                isSimpleFilter = (Levels[0].ChildLevels.Count == 0);
            
            // The first computation goes from null to a value, so it always raises the event, even
            // when it is triggered from inside the IsSimpleFilter getter.
            if(oldValue!=isSimpleFilter)
                if (onFilterStateChanged != null)
                    onFilterStateChanged(this, EventArgs.Empty);
        }

        public event EventHandler OnChanged;

        private void NotifyChange()
        {
            // While Loading is true, neither OnChanged nor the simple-state recomputation runs, so
            // isSimpleFilter keeps its old value until the next change made after loading ends.
            if (!Loading)
            {
                if (OnChanged != null)
                    OnChanged(this, EventArgs.Empty);

                SetIsSimpleFilter();
            }
        }

        bool loading = false;

        public bool Loading
        {
            get { return loading; }
            set { loading = value; }
        }


        #endregion

        #region Basic Filter Properties
        int id = int.MinValue;
        int accountID = int.MinValue;
        string name = string.Empty;
        Guid moduleID = Guid.Empty;
        string _toolTip;
        bool _builtIn = false;
        /// <summary>
        /// Levels has no setter, so the ListChanged subscription made in the constructor covers
        /// this list for the object's whole lifetime.
        /// </summary>
        BindingList<FilterLevel> levels = new BindingList<FilterLevel>();
        /// <summary>
        /// When nonempty, ApplyFilter passes these IDs to the query as InArgs, in addition to the
        /// level conditions.
        /// </summary>
        int[] _selectedIds;

        public Filter()
        {
            // Any add, remove or reset in Levels flows into NotifyChange, so structural edits
            // behave like property edits.
            levels.ListChanged += new ListChangedEventHandler(levels_ListChanged);
            BuiltIn = false;
        }

        void levels_ListChanged(object sender, ListChangedEventArgs e)
        {
            NotifyChange();
        }


        public int ID
        {
            get { return id; }
            set { id = value; }
        }

        public int AccountID
        {
            get { return accountID; }
            set { accountID = value; }
        }

        public string Name
        {
            get { return name; }
            set 
            { 
                name = value;
                NotifyChange();
            }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { _toolTip = value; }
        }

        public bool BuiltIn
        {
            get { return _builtIn; }
            set { _builtIn = value; }
        }

        public Guid ModuleID
        {
            get { return moduleID; }
            set { moduleID = value;
            NotifyChange();
            }
        }

        public bool IsSimpleFilter
        {
            get 
            { 
                if(isSimpleFilter==null)
                    SetIsSimpleFilter();
                    
                return isSimpleFilter.Value; 
            }
        }

        public BindingList<FilterLevel> Levels
        {
            get { return levels; }
        }

        public int[] SelectedIDs
        {
            get { return _selectedIds; }
            set { _selectedIds = value; }
        }

        object _externalValue;

        public object ExternalValue
        {
            get { return _externalValue; }
            set { _externalValue = value; }
        }

        /// <summary>
        /// gets or sets value of an external information - usually quick search
        /// </summary>
        /// <param name="value"></param>
        public void SetValueInConditions(object value, bool onlyWhenEmpty)
        {
            // The raw value is kept even when no condition accepts it, and CopyTo carries it over
            // to copies.
            ExternalValue = value;
            foreach (FilterLevel level in Levels)
            {
                // Each level converts the value to its conditions' data types and recurses into
                // its child levels. With onlyWhenEmpty true, conditions that already hold a value
                // are left alone.
                level.SetValueInConditions(value, onlyWhenEmpty);
            }


        }

        /// <summary>
        /// True as soon as any level, or any nested child level, has a condition whose value is
        /// null, empty or "?". The search stops at the first such level.
        /// </summary>
        private bool getNeedValue()
        {

            foreach (FilterLevel level in Levels)
            {

                bool nv = level.getNeedValue();
                
                if (nv)
                    return true;
                
            }


            return false;
        }
        #endregion


        #region Methods for filterEditor

        /// <summary>
        /// Scalar fields are written directly, so the target's Name and ModuleID setters do not
        /// fire NotifyChange. The Levels rebuild does fire it, through ListChanged, unless the
        /// target is Loading. SelectedIDs and ExternalValue are shared by reference, while every
        /// level is deep-copied via FilterLevel.CopyTo.
        /// </summary>
        public void CopyTo(Filter target)
        {
            target.id = this.id;
            target.accountID = this.accountID;
            target.moduleID = this.moduleID;
            target.name = this.name;
            target.ToolTip = this.ToolTip;
            target.ExternalValue = this.ExternalValue;
            target.BuiltIn = this.BuiltIn;
            target.SelectedIDs = this.SelectedIDs;
            // Clearing first makes the target's levels an exact copy rather than an append to what
            // was there.
            target.Levels.Clear();
            foreach (FilterLevel item in this.Levels)
            {
                FilterLevel newItem = new FilterLevel();
                item.CopyTo(newItem);
                target.Levels.Add(newItem);
            }
        }

        #endregion


        #region Filtraci a dotazy

        /// <summary>
        /// Negation is not expressed here: NAND maps to AND and NOR maps to OR. ApplyFilter wraps
        /// the group in a NOT node to complete the meaning. Unknown values fall back to AND.
        /// </summary>
        private EnumBindOperator GetEnumBindOperator(EnumLogicalOperator logicalOperator)
        {
            switch (logicalOperator)
            {
                case EnumLogicalOperator.AND:
                    return EnumBindOperator.AND;
                case EnumLogicalOperator.NAND:
                    return EnumBindOperator.AND;
                case EnumLogicalOperator.OR:
                    return EnumBindOperator.OR;
                case EnumLogicalOperator.NOR:
                    return EnumBindOperator.OR;
                default:
                    return EnumBindOperator.AND;
            }
        }
        /// <summary>
        /// Several search operators share a compare operator and differ only in how ApplyFilter
        /// shapes the value. STARTSWITH and LIKE both become LIKE, and INLIST becomes ISEQUAL with
        /// a comma-joined list. OLDER maps to LESSEQUAL and YOUNGER to HIGHEREQUAL. Unlisted
        /// operators default to ISEQUAL.
        /// </summary>
        private EnumCompareOperator GetEnumCompareOperator(EnumSearchOperator searchOperator)
        {
            switch (searchOperator)
            {
                case EnumSearchOperator.HIGHER:
                    return EnumCompareOperator.HIGHER;
                case EnumSearchOperator.HIGHEREQUAL:
                    return EnumCompareOperator.HIGHEREQUAL;
                case EnumSearchOperator.LESS:
                    return EnumCompareOperator.LESS;
                case EnumSearchOperator.LESSEQUAL:
                    return EnumCompareOperator.LESSEQUAL;
                case EnumSearchOperator.LIKE:
                    return EnumCompareOperator.LIKE;
                case EnumSearchOperator.NONEQUAL:
                    return EnumCompareOperator.NONEQUAL;
                case EnumSearchOperator.STARTSWITH:
                    return EnumCompareOperator.LIKE;
                case EnumSearchOperator.INLIST:
                    return EnumCompareOperator.ISEQUAL;
                case EnumSearchOperator.OLDER:
                    return EnumCompareOperator.LESSEQUAL;
                case EnumSearchOperator.YOUNGER:
                    return EnumCompareOperator.HIGHEREQUAL;
                case EnumSearchOperator.NOTDEFINED:
                    return EnumCompareOperator.ISNOTNULL;
                default:
                    return EnumCompareOperator.ISEQUAL;
            }
        }

        /// <summary>
        /// Vytvoří ze seznamu SelectConditions sarzu SQL pro vložení do propert SelectWhere
        /// objektu BusinessLayer
        /// </summary>
        /// <param name="collection"></param>
        public void ApplyFilter(BasicCollection collection, BusinessCore core)
        {
            // A null or empty array adds no IN restriction.
            if (SelectedIDs != null && SelectedIDs.Length > 0)
            {
                //SelectedIds - vytvoří se IN v dotaz
                collection.DynamicSql.InArgs = SelectedIDs;
            }

            //Create WHERE conditions in collection.DynamicSql
            ApplyFilter(Levels, collection, null, core);
        }

        /// <summary>
        /// Recursive step. Each level adds a bind node under parentBind, or under FilterRoot at the
        /// top, and that level's conditions become values of the node. Child levels are then built
        /// beneath it, so the level tree becomes the same nesting of bind nodes.
        /// </summary>
        private void ApplyFilter(BindingList<FilterLevel> levels, BasicCollection collection, FilterBindOperator parentBind, BusinessCore core)
        {
            foreach (FilterLevel level in levels)
            {
                // Zpracování další úrovně zanoření
                FilterBindOperator bind = null;

                FilterBindOperator operation = null;

                if (parentBind == null)
                    operation = collection.DynamicSql.FilterRoot;
                else
                    operation = parentBind;
                
                // For NAND and NOR, a NOT node is inserted first and the AND or OR node is placed
                // under it. This gives NOT over the AND or OR of the group's conditions.
                if (level.LogicalOperator == EnumLogicalOperator.NAND || level.LogicalOperator == EnumLogicalOperator.NOR)
                {
                    FilterBindOperator not = operation.AddFilterOperator(EnumBindOperator.NOT);
                    operation = not;
                }

                // Obecný typ filtru
                bind = operation.AddFilterOperator(GetEnumBindOperator(level.LogicalOperator));

                // Zpracování SelectConditions
                foreach (SelectCondition item in level.SelectConditions)
                {
                    // The constraint is looked up by name in the core configuration, so each
                    // condition's constraint name must be known there.
                    WhereFilterValue value = bind.AddFilterValue(core.Config.GetConstraint( item.Constraint.ConstraintName));
                    value.CompareOperator = GetEnumCompareOperator(item.SearchOperator);

                    // Because of the type check, LIKE on a non-string value skips the pattern
                    // shaping and falls through to the final branch, which assigns the raw value.
                    if (item.SearchOperator == EnumSearchOperator.LIKE && item.Value.GetType() == typeof(string))
                    {
                        // A typed % is escaped as [%], _ becomes ?, and * becomes the % wildcard.
                        // The escape runs before the * replacement, so only user asterisks act as
                        // wildcards. Example: " ab*c " trims to "ab*c", becomes "ab%c", then
                        // "%ab%c%".
                        string text = item.Value.ToString().Trim().Replace("%", "[%]").Replace('_', '?').Replace('*','%');
                        // An empty or blank input matches everything through a lone %.
                        if (text == string.Empty)
                            text = "%";
                        else
                            text = "%" + text + "%";
                        value.Value = text;
                    }
                    else
                        if (item.SearchOperator == EnumSearchOperator.STARTSWITH && item.Value.GetType() == typeof(string))
                        {
                            // Same escaping as LIKE, but the pattern is anchored at the start:
                            // "ab" becomes "ab%".
                            string text = item.Value.ToString().Trim().Replace("%", "[%]").Replace('_', '?').Replace('*', '%');
                            if (text == string.Empty)
                                text = "%";
                            else
                                text = text + "%";
                            value.Value = text;
                        }
                        else
                            if (item.SearchOperator == EnumSearchOperator.INLIST)
                            {

                                // For INLIST, a non-array value leaves this filter value
                                // unassigned.
                                if(item.Value is System.Array)
                                {
                                    //Prepare value for IN operator
                                    String result = string.Empty;
                                    // Only int arrays are joined, so {3, 7} becomes "3, 7". Any
                                    // other array type yields an empty string.
                                    if (item.Value is int[])
                                    {
                                        int[] values=item.Value as int[];
                                        foreach (int val in values)
                                        {
                                            if (!string.IsNullOrEmpty(result))
                                                result += ", ";
    
                                            result += val.ToString();
                                        }
                                    }
   
                                    value.Value = result;
                                }
                            }
                            else
                                value.Value = item.Value;
                }
                //Zpracování podřízených skupin
                if (level.ChildLevels.Count > 0)
                {
                    //Zanoření
                    ApplyFilter(level.ChildLevels, collection, bind, core);
                }
            }
        }

        #endregion

        #region BasicsTests for ExternalGroup
        /// <summary>
        /// True if any of the given names occurs anywhere in the level tree. An empty array returns
        /// false.
        /// </summary>
        public bool ContainsConstraints(string[] constraintNames)
        {
            foreach (string item in constraintNames)
            {
                if (ContainsConstraint(item))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Delegates to each top-level group, which compares names ignoring case and also searches
        /// its child levels.
        /// </summary>
        public bool ContainsConstraint(string constraintName)
        {
            foreach (FilterLevel level in Levels )
            {
                if(level.ContainsConstraint(constraintName))
                    return true;
            }
            return false;
        }
        #endregion

        #region NeedValue
        /// <summary>
        /// Property for determining a need to add filter value for the type
        /// </summary>
        public bool NeedValue
        {
            // Computed on every read by walking the whole tree; nothing is cached.
            get
            { 
                return getNeedValue();
            }
        }


        #endregion

        #region FastFilter

        bool isFast = false;
        public bool IsFast
        {
            get { return isFast; }
            set { isFast = value; }
        }

        /// <summary>
        /// Counts conditions that still lack a value across the whole tree, grouped by the type
        /// each constraint reports for its search operator. The filter qualifies when it has only
        /// empty text conditions, or exactly one empty date or numeric condition and no empty text
        /// one. Example: two empty string conditions give true. One empty int plus one empty
        /// DateTime sum to 2 and give false. One empty string plus one empty int give false.
        /// </summary>
        internal bool CanBeFast()
        {
            int dateCount = 0, doubleCount = 0, intCount = 0, stringCount = 0;


            foreach (FilterLevel level in Levels)
            {
                // float and double are pooled into one numeric count.
                doubleCount += level.getCountOfType(typeof(float), true);
                doubleCount += level.getCountOfType(typeof(double), true);
                intCount += level.getCountOfType(typeof(int), true);
                stringCount += level.getCountOfType(typeof(string), true);
                dateCount += level.getCountOfType(typeof(DateTime), true);
            }

            return (stringCount > 0 && dateCount + doubleCount + intCount == 0) ||
                    (stringCount == 0 && (dateCount + doubleCount + intCount) == 1);
        }
        #endregion
    }
}
