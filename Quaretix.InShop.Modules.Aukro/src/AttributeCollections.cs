/*
 * Typed collections of attribute columns and of their options, built on BasicCollection. The
 * OrderByPriority, Using and Priority setters do not store data in the collection. They edit the
 * collection's DynamicSql ordering and the filter trees of DynamicSql and ViewFilter, so the
 * changes shape whatever query the base class later runs. For Using and Priority, int.MinValue
 * means "no filter": assigning it removes the matching equality filter. Assigning any other value
 * adds that filter or updates it in place. The subclasses add linear lookups over the loaded
 * items, by option value or by AuctionFID.
 */
using System;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.Aukro
{
    /// <summary>
    /// Collection of AttributeColumnOption items; every member here is duplicated in
    /// AttributeColumnCollection below, so a change to one class's filter logic has to be repeated
    /// in the other.
    /// </summary>
    public class AttributeColumnOptionCollection : BasicCollection
    {
                /// <summary>
                /// Remembers only the last value assigned; the getter does not inspect
                /// DynamicSql.Ordering, so an ordering changed elsewhere is not reflected here.
                /// </summary>
                private bool _OrderByPriority = false;
        /// <summary>
        /// int.MinValue is the "no filter" sentinel for both this field and _Priority, and it
        /// matches the setters' removal branch.
        /// </summary>
        private int _Using = int.MinValue;
        private int _Priority = int.MinValue;

        
                public AttributeColumnOptionCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName)
        {
        }

                public AttributeColumnOptionCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        public AttributeColumnOptionCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// Casts whatever GetObject returns; a stored object of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public AttributeColumnOption this[int index]
        {
            get
            {
                return (AttributeColumnOption)GetObject(index);
            }

        }


                /// <summary>
                /// Setting true replaces the whole ordering with a single ordering by the
                /// configured "Ordering" constraint. Setting false clears the ordering only when
                /// such an ordering is present.
                /// </summary>
                public bool OrderByPriority
        {
            get
            {
                return _OrderByPriority;
            }
            set
            {
                int k;
                if (value)
                {
                    // Clearing first makes the priority ordering the only sort key, so earlier
                    // orderings do not take precedence over it.
                    DynamicSql.Ordering.Clear();
                    DynamicSql.Ordering.Add(new Quaretix.InShop.BusinessLayer.DynSql.Ordering(_BusinessCore.Config.GetConstraint("Ordering")));
                }
                else
                {
                    // k stays -1 unless the loop finds an ordering whose constraint name is
                    // "ordering" in any letter case.
                    k = -1;
                    for (int i = 0; i < DynamicSql.Ordering.Count; i++)
						if (DynamicSql.Ordering[i].Constraint.Name.ToLower()=="ordering")
						{
							k = i;
							break;
						}
                    // The whole ordering list is cleared, not just the matching entry, so other
                    // sort keys are lost as well; when nothing matched, every ordering survives
                    // untouched.
                    if (k > -1) DynamicSql.Ordering.Clear();
                }
                _OrderByPriority = value;
            }
        }
        /// <summary>
        /// Filters items on the "Using" constraint with an equality comparison, kept identical in
        /// the query filter and the view filter.
        /// </summary>
        public int Using
        {
            get
            {
                return _Using;
            }

            set
            {
                WhereFilterValue w;
                // Assigning the current value returns without touching either filter tree; this
                // relies on _Using matching the filters, which holds only while they are changed
                // through this setter.
                if (_Using != value)
                {
                    if (value != int.MinValue)
                    {
                        // An existing ISEQUAL filter on "Using" is reused, so repeated assignments
                        // rewrite one filter value instead of adding duplicates.
                        w = (WhereFilterValue)((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL);
                        if (w == null) w = ((FilterBindOperator)DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Using"));
                        // The operator is set explicitly because a filter value just created by
                        // AddFilterValue is not shown to default to ISEQUAL.
                        w.CompareOperator = EnumCompareOperator.ISEQUAL;
                        w.Value = value;
                        // ViewFilter gets the same filter so both trees agree. For example, Using
                        // = 3 leaves "Using ISEQUAL 3" in each of them.
                        w = (WhereFilterValue)((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL);
                        if (w == null) w = ((FilterBindOperator)ViewFilter.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Using"));
                        w.CompareOperator = EnumCompareOperator.ISEQUAL;
                        w.Value = value;
                    }
                    else
                    {
                        // The sentinel removes the filter from both trees. For example, Using = 3
                        // followed by Using = int.MinValue leaves neither tree filtering on
                        // "Using".
                        w = (WhereFilterValue)((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL);
                        if (w != null) ((FilterBindOperator)DynamicSql.FilterRoot).RemoveFilterValue(w);
                        w = (WhereFilterValue)((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL);
                        if (w != null) ((FilterBindOperator)ViewFilter.FilterRoot).RemoveFilterValue(w);
                    }
                    // The field is updated only after both trees have been edited, so the change
                    // check above compares against the last applied value.
                    _Using = value;
                }
            }
        }
        /// <summary>
        /// Same add, update or remove pattern as Using, but the value goes into an equality filter
        /// on the constraint named "Hidden".
        /// </summary>
        public int Priority
        {
            get
            {
                return _Priority;
            }

            set
            {
                WhereFilterValue w;
                if (_Priority != value)
                {
                    // Any value other than int.MinValue, including 0 or a negative number, becomes
                    // a filter value.
                    if (value != int.MinValue)
                    {
                        w = (WhereFilterValue)((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL);
                        if (w == null) w = ((FilterBindOperator)DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Hidden"));
                        w.CompareOperator = EnumCompareOperator.ISEQUAL;
                        w.Value = value;
                        w = (WhereFilterValue)((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL);
                        if (w == null) w = ((FilterBindOperator)ViewFilter.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Hidden"));
                        w.CompareOperator = EnumCompareOperator.ISEQUAL;
                        w.Value = value;
                    }
                    else
                    {
                        // The sentinel removes the "Hidden" equality filter from both trees; it is
                        // found only if its operator is ISEQUAL.
                        w = (WhereFilterValue)((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL);
                        if (w != null) ((FilterBindOperator)DynamicSql.FilterRoot).RemoveFilterValue(w);
                        w = (WhereFilterValue)((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL);
                        if (w != null) ((FilterBindOperator)ViewFilter.FilterRoot).RemoveFilterValue(w);
                    }
                    _Priority = value;
                }
            }
        }
    }

    /// <summary>
    /// Option collection whose typed constructor takes an AttributeColumn owner; it adds lookup by
    /// option value.
    /// </summary>
    public class AttributeAuctionAttributeOptionCollection : AttributeColumnOptionCollection
    {
        public AttributeAuctionAttributeOptionCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        public AttributeAuctionAttributeOptionCollection(BusinessCore inpBussinessCore, string inpName, AttributeColumn Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// Scans items in index order and returns the first whose Value equals the argument by
        /// string equality, which is case-sensitive and ordinal. It returns null when nothing
        /// matches or the collection is empty. A null argument matches an option whose Value is
        /// null.
        /// </summary>
        public AttributeColumnOption FindOptionByValue(string value)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].Value == value) return this[i];
            return null;
        }                
    }

    /// <summary>
    /// Collection of AttributeColumn items with the same ordering and filter properties as
    /// AttributeColumnOptionCollection, applied to this collection's own DynamicSql and ViewFilter.
    /// </summary>
    public class AttributeColumnCollection : BasicCollection
    {
                /// <summary>
                /// Same sentinel convention as the option collection: int.MinValue means no filter
                /// on the corresponding constraint.
                /// </summary>
                private bool _OrderByPriority = false;
        private int _Using = int.MinValue;
        private int _Priority = int.MinValue;

        
                public AttributeColumnCollection(BusinessCore inpBussinessCore, string inpName) : base(inpBussinessCore, inpName)
        {
        }

                public AttributeColumnCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        public AttributeColumnCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public AttributeColumn this[int index]
        {
            get
            {
                return (AttributeColumn)GetObject(index);
            }

        }


                public bool OrderByPriority
        {
            get
            {
                return _OrderByPriority;
            }
            set
            {
                int k;
                // True discards all existing orderings and sorts by the "Ordering" constraint
                // alone.
                if (value)
                {
                    DynamicSql.Ordering.Clear();
                    DynamicSql.Ordering.Add(new Quaretix.InShop.BusinessLayer.DynSql.Ordering(_BusinessCore.Config.GetConstraint("Ordering")));
                }
                else
                {
                    k = -1;
                    for (int i = 0; i < DynamicSql.Ordering.Count; i++)
						if (DynamicSql.Ordering[i].Constraint.Name.ToLower()=="ordering")
						{
							k = i;
							break;
						}
                    // Clears every ordering once an "ordering" constraint is found in any letter
                    // case; otherwise the list is left as it is.
                    if (k > -1) DynamicSql.Ordering.Clear();
                }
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
                WhereFilterValue w;
                // Unchanged values skip all filter edits, matching the option collection's
                // behaviour.
                if (_Using != value)
                {
                    if (value != int.MinValue)
                    {
                        // Finds an existing ISEQUAL "Using" filter in the query tree to reuse
                        // before creating a new one.
                        w = (WhereFilterValue)((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL);
                        if (w == null) w = ((FilterBindOperator)DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Using"));
                        w.CompareOperator = EnumCompareOperator.ISEQUAL;
                        w.Value = value;
                        w = (WhereFilterValue)((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL);
                        if (w == null) w = ((FilterBindOperator)ViewFilter.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Using"));
                        w.CompareOperator = EnumCompareOperator.ISEQUAL;
                        w.Value = value;
                    }
                    else
                    {
                        // int.MinValue removes the "Using" filter from both trees when present; a
                        // missing filter is skipped silently.
                        w = (WhereFilterValue)((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL);
                        if (w != null) ((FilterBindOperator)DynamicSql.FilterRoot).RemoveFilterValue(w);
                        w = (WhereFilterValue)((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Using", EnumCompareOperator.ISEQUAL);
                        if (w != null) ((FilterBindOperator)ViewFilter.FilterRoot).RemoveFilterValue(w);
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
                WhereFilterValue w;
                // Priority again maps onto the "Hidden" constraint, with ISEQUAL comparison in
                // both filter trees.
                if (_Priority != value)
                {
                    if (value != int.MinValue)
                    {
                        w = (WhereFilterValue)((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL);
                        if (w == null) w = ((FilterBindOperator)DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Hidden"));
                        w.CompareOperator = EnumCompareOperator.ISEQUAL;
                        w.Value = value;
                        w = (WhereFilterValue)((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL);
                        if (w == null) w = ((FilterBindOperator)ViewFilter.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Hidden"));
                        w.CompareOperator = EnumCompareOperator.ISEQUAL;
                        w.Value = value;
                    }
                    else
                    {
                        // Removal only finds a "Hidden" filter whose operator is ISEQUAL, as added
                        // by this setter.
                        w = (WhereFilterValue)((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL);
                        if (w != null) ((FilterBindOperator)DynamicSql.FilterRoot).RemoveFilterValue(w);
                        w = (WhereFilterValue)((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Hidden", EnumCompareOperator.ISEQUAL);
                        if (w != null) ((FilterBindOperator)ViewFilter.FilterRoot).RemoveFilterValue(w);
                    }
                    _Priority = value;
                }
            }
        }
    }

    /// <summary>
    /// Column collection whose typed constructor takes an AuctionProvider owner; it adds lookup by
    /// AuctionFID.
    /// </summary>
    public class ProviderAuctionAttributeCollection : AttributeColumnCollection
    {
        public ProviderAuctionAttributeCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        public ProviderAuctionAttributeCollection(BusinessCore inpBussinessCore, string inpName, AuctionProvider Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// Linear scan returning the first column whose AuctionFID equals the argument, or null if
        /// none matches. Lookups therefore cost time proportional to Count, and a duplicate
        /// AuctionFID always resolves to the lower index.
        /// </summary>
        public AttributeColumn FindAttributeByID(int IDAuctionFID)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].AuctionFID == IDAuctionFID) return this[i];
            return null;
        }        
    }

    /// <summary>
    /// Column collection whose typed constructor takes an AuctionCategory owner; its lookup has the
    /// same behaviour as ProviderAuctionAttributeCollection's.
    /// </summary>
    public class AuctionAttributeCollectionForLevel : AttributeColumnCollection
    {
        public AuctionAttributeCollectionForLevel(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        public AuctionAttributeCollectionForLevel(BusinessCore inpBussinessCore, string inpName, AuctionCategory Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// Returns the first column with a matching AuctionFID in index order, or null when the
        /// collection is empty or nothing matches.
        /// </summary>
        public AttributeColumn FindAttributeByID(int IDAuctionFID)
        {
            for (int i = 0; i < Count; i++)
                if (this[i].AuctionFID == IDAuctionFID) return this[i];
            return null;
        }        
    }
}
