/*
 * A collection of TagProperties records whose query is shaped by three properties. OrderByPriority
 * swaps in an ordering on the configured "Ordering" constraint. Priority and Using each keep an
 * equality filter on a configured constraint in step across both DynamicSql and ViewFilter. Both
 * treat int.MinValue as "no filter": assigning it removes the filter from both trees, while any
 * other value adds or updates it. For Priority and Using, assigning the value already held does
 * nothing.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using System;
using System.Data;
using System.Data.SqlClient;

namespace Quaretix.InShop.LayoutModule
{
    public class TagPropertiesCollection : BasicCollection
    {
        #region Constructors
        public TagPropertiesCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        { }

        public TagPropertiesCollection(BusinessCore inpBussinessCore, string inpName, Tag Owner)
            : base(inpBussinessCore, inpName, Owner)
        { }

        public TagPropertiesCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        { }
        #endregion

        /// <summary>
        /// Hides the base indexer with a typed version. An item that is not a TagProperties makes
        /// the cast throw InvalidCastException.
        /// </summary>
        public new TagProperties this[int index]
        {
            get
            {
                return (TagProperties)GetObject(index);
            }
        }

        #region OrderByPriority
        /// <summary>
        /// Only records the last assignment; the setter is what changes the query ordering.
        /// </summary>
        private bool _OrderByPriority = false;

        public bool OrderByPriority
        {
            get
            {
                return _OrderByPriority;
            }
            set
            {
                if (value == true)
                {
                    // Clearing first makes the "Ordering" constraint the sole sort key, replacing
                    // any ordering set before.
                    DynamicSql.Ordering.Clear();
                    DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("Ordering")));
                }
                else
                {
                    Int32 i = -1;

                    for (int n = 0; n < DynamicSql.Ordering.Count; n++)
                    {
                        // Names are compared in lower case, so "Ordering" and "ORDERING" both
                        // match.
                        if (DynamicSql.Ordering[n].Constraint.Name.ToLower() == "ordering")
                        {
                            i = n;
                            break;
                        }
                    }
                    if (i < 0) // pokud se nenasla vyhovujici konstrukce
                        DynamicSql.Ordering.Clear();
                }
                _OrderByPriority = value;
            }
        }
        #endregion
        #region Priority
        /// <summary>
        /// int.MinValue marks that no Priority filter is applied. It is also the starting value, so
        /// a new collection has none.
        /// </summary>
        private int _Priority = int.MinValue;

        public int Priority
        {
            get
            {
                return _Priority;
            }
            set
            {
                if (_Priority != value)
                {
                    WhereFilterValue hiddenFilter = null;

                    // The "Hidden" constraint is looked up with ISEQUAL in each tree and reused
                    // when present, so repeated assignments update one filter instead of adding
                    // more. For example, setting 3 and then 5 leaves a single Hidden = 5 filter in
                    // both DynamicSql and ViewFilter.
                    if (value != int.MinValue)
                    {
                        hiddenFilter = ((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL);
                        if (hiddenFilter == null)
                            hiddenFilter = ((FilterBindOperator)DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Hidden"));
                        hiddenFilter.CompareOperator = EnumCompareOperator.ISEQUAL;
                        hiddenFilter.Value = value;

                        hiddenFilter = ((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL);
                        if (hiddenFilter == null)
                            hiddenFilter = ((FilterBindOperator)ViewFilter.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Hidden"));
                        hiddenFilter.CompareOperator = EnumCompareOperator.ISEQUAL;
                        hiddenFilter.Value = value;
                    }
                    else
                    {
                        // Removal is tried in each tree on its own, so a filter present in only
                        // one of them is still removed.
                        if ((hiddenFilter = ((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL)) != null)
                            ((FilterBindOperator)DynamicSql.FilterRoot).RemoveFilterValue(hiddenFilter);

                        if ((hiddenFilter = ((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL)) != null)
                            ((FilterBindOperator)ViewFilter.FilterRoot).RemoveFilterValue(hiddenFilter);

                    }
                    // Stored only after both trees have been changed; if a filter call throws, the
                    // field keeps its old value.
                    _Priority = value;
                }
            }
        }
        #endregion
        #region Using
        /// <summary>
        /// Same int.MinValue sentinel as Priority, here for the "Using" constraint.
        /// </summary>
        private int _Using = int.MinValue;

        public int Using
        {
            get
            {
                return _Using;
            }
            set
            {
                if (_Using != value)
                {
                    WhereFilterValue whereFilter = null;

                    // Mirrors the Priority setter. An ISEQUAL filter on the configured "Using"
                    // constraint is found or added in DynamicSql and ViewFilter and given the new
                    // value; for example, Using = 2 yields one Using = 2 filter in each.
                    if (value != int.MinValue)
                    {
                        whereFilter = ((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL);
                        if (whereFilter == null)
                            whereFilter = ((FilterBindOperator)DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Using"));
                        whereFilter.CompareOperator = EnumCompareOperator.ISEQUAL;
                        whereFilter.Value = value;

                        whereFilter = ((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL);
                        if (whereFilter == null)
                            whereFilter = ((FilterBindOperator)ViewFilter.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Using"));
                        whereFilter.CompareOperator = EnumCompareOperator.ISEQUAL;
                        whereFilter.Value = value;
                    }
                    else
                    {
                        // Assigning int.MinValue removes the Using filter from whichever trees
                        // have it.
                        if ((whereFilter = ((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL)) != null)
                            ((FilterBindOperator)DynamicSql.FilterRoot).RemoveFilterValue(whereFilter);

                        if ((whereFilter = ((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL)) != null)
                            ((FilterBindOperator)ViewFilter.FilterRoot).RemoveFilterValue(whereFilter);
                    }
                    _Using = value;
                }
            }
        }
        #endregion
    }
}
