/*
 * Typed collection of tags that can narrow and order its own query. OrderByPriority edits the
 * DynamicSql ordering list, while Using and Priority edit the filter trees of both DynamicSql and
 * ViewFilter. All three work with constraints looked up by name from the business core
 * configuration, and each remembers its last value in a private field. For Using and Priority,
 * Int32.MinValue clears the filter and re-setting the current value does nothing.
 */
using System;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;

using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.LayoutModule
{
    public class TagCollection : BasicCollection
    {
        private bool _OrderByPriority = false;
        /// <summary>
        /// Both start at Int32.MinValue, the value their setters treat as no filter.
        /// </summary>
        private int _Using = Int32.MinValue;
        private int _Priority = Int32.MinValue;

        public TagCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {

        }

        public TagCollection(BusinessCore inpBussinessCore, string inpName, TagGroups Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }

        public TagCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {

        }

        /// <summary>
        /// Hides the base indexer and casts each stored object to Tag.
        /// </summary>
        new public Tag this[int index]
        {
            get
            {
                return (Tag)GetObject(index);
            }

        }

        public Tag FindTag(string TagID)
        {
            for (int i = 0; i < Count; i++)
            {
                // Case-insensitive through ToLower on both sides, returning the first tag whose
                // Name matches and null when none does. A null TagID or tag Name throws
                // NullReferenceException.
                if (this[i].Name.ToLower() == TagID.ToLower())
                    return this[i];
            }

            return null;
        }

        public bool OrderByPriority
        {
            get
            {
                return _OrderByPriority;
            }
            set
            {
                if (value)
                {
                    // Clearing first drops every other ordering, so true leaves a single ordering
                    // built from the "Ordering" constraint, and setting true twice does not add it
                    // twice.
                    DynamicSql.Ordering.Clear();
                    DynamicSql.Ordering.Add(new Quaretix.InShop.BusinessLayer.DynSql.Ordering(_BusinessCore.Config.GetConstraint("Ordering")));
                }
                else
                {
                    // Setting false removes only the "ordering" entry; other orderings stay.
                    int i = -1;
                    // Only the first entry whose constraint name lowercases to "ordering" is
                    // removed. If none is found, the list stays as it is.
                    for (int _i = 0; _i < DynamicSql.Ordering.Count; _i++)
                    {
                        if (DynamicSql.Ordering[_i].Constraint.Name.ToLower() == "ordering")
                        {
                            i = _i;
                            break;
                        }
                    }
                    if (i > -1)
                        DynamicSql.Ordering.RemoveAt(i);
                }
                // The flag is stored even when there was no entry to remove.
                _OrderByPriority = value;
            }
        }
        public int Using
        {
            get
            {
                return _Using;
            }
            set
            {
                // Equal values return early, so repeated assignments neither add nor change filter
                // entries.
                if (_Using != value)
                {
                    WhereFilterValue FilterValue;
                    // Any value but Int32.MinValue sets an ISEQUAL "Using" filter, reusing and
                    // updating an existing one or else adding one. So Using = 3 and then Using = 5
                    // leaves a single filter holding 5 in each tree.
                    if (value != Int32.MinValue)
                    {
                        if ((FilterValue = DynamicSql.FilterRoot.IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL)) == null)
                            FilterValue = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("Using"));
                        FilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
                        FilterValue.Value = value;

                        // The same find-or-add steps are repeated on ViewFilter, so both trees end
                        // up holding the same value.
                        if ((FilterValue = ViewFilter.FilterRoot.IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL)) == null)
                            FilterValue = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("Using"));
                        FilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
                        FilterValue.Value = value;
                    }
                    else
                    {
                        // Int32.MinValue removes the ISEQUAL "Using" filter from each tree where
                        // one is found and leaves a tree without one unchanged.
                        if ((FilterValue = DynamicSql.FilterRoot.IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL)) != null)
                            DynamicSql.FilterRoot.RemoveFilterValue(FilterValue);

                        if ((FilterValue = ViewFilter.FilterRoot.IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL)) != null)
                            ViewFilter.FilterRoot.RemoveFilterValue(FilterValue);
                    }

                    _Using = value;
                }
            }
        }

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
                    WhereFilterValue FilterValue;
                    // Same find-or-add, update and remove steps as Using, but on the "Hidden"
                    // constraint in both trees. Priority = Int32.MinValue removes that filter.
                    if (value != Int32.MinValue)
                    {
                        if ((FilterValue = DynamicSql.FilterRoot.IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL)) == null)
                            FilterValue = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("Hidden"));
                        FilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
                        FilterValue.Value = value;

                        if ((FilterValue = ViewFilter.FilterRoot.IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL)) == null)
                            FilterValue = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("Hidden"));
                        FilterValue.CompareOperator = EnumCompareOperator.ISEQUAL;
                        FilterValue.Value = value;
                    }
                    else
                    {
                        if ((FilterValue = DynamicSql.FilterRoot.IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL)) != null)
                            DynamicSql.FilterRoot.RemoveFilterValue(FilterValue);

                        if ((FilterValue = ViewFilter.FilterRoot.IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL)) != null)
                            ViewFilter.FilterRoot.RemoveFilterValue(FilterValue);
                    }

                    _Priority = value;
                }
            }
        }



    }
}
