/*
 * Defines collections of user texts on BasicCollection. The base type adds lookup by text
 * identifier that ignores case, and the other types are owned by a profile or a text group.
 * AllUserTextForGroupCollection changes its query instead of its current items: OrderByPriority
 * edits the DynamicSql ordering list, and Priority adds or removes a "TextCategory" equality
 * filter on both DynamicSql and ViewFilter.
 */
using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.DynSql;
using System.Data;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Kolekce těchto objektů.
    /// </summary>
    public class UserTextCollection : BasicCollection
    {
        public UserTextCollection(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        /// <summary>
        /// Protected, so only subclasses such as the text group collections can bind a text group
        /// as owner.
        /// </summary>
        protected UserTextCollection(BusinessCore inpBussinessCore, string inpName, TextGroup Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }

        public UserTextCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        public UserText GetUserText(string TextIdentifier)
        {
            // Linear scan that returns the first item whose identifier equals TextIdentifier
            // ignoring case, or null when none does; every item is cast to UserText.
            for (int i = 0; i < base.Count; i++)
            {
                if (string.Compare(((this[i] as UserText).UserTextIdentifier), TextIdentifier, true) == 0)
                    return (this[i] as UserText);
            }
            return null;
        }
    }
    /// <summary>
    /// Kolekce těchto objektů.
    /// </summary>
    public class UserTextCollectionForProfile : BasicCollection
    {
        public UserTextCollectionForProfile(BusinessCore inpBussinessCore, string inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        public UserTextCollectionForProfile(BusinessCore inpBussinessCore, string inpName, Profile Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }

        public UserTextCollectionForProfile(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }
    }
    /// <summary>
    /// Kolekce jen
    /// </summary>
    public class UserTextForGroupCollection : UserTextCollection
    {
        public UserTextForGroupCollection(BusinessCore inpBussinessCore, string inpName, TextGroup Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }

        public UserTextForGroupCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }
    }
    /// <summary>
    /// Kolekce UserTextu pro dom·cÌ grupu
    /// </summary>
    public class AllUserTextForGroupCollection : UserTextCollection
    {
        /// <summary>
        /// int.MinValue means that no category filter is applied.
        /// </summary>
        private bool _OrderByPriority = false;
        private int _Priority = int.MinValue;

        /// <summary>
        /// Kolekce textu
        /// </summary>
        public AllUserTextForGroupCollection(BusinessCore inpBussinessCore, string inpName, TextGroup Owner)
            : base(inpBussinessCore, inpName, Owner)
        {

        }

        public AllUserTextForGroupCollection(BasicCollection ParentCollection)
            : base(ParentCollection)
        {
        }

        /// <summary>
        /// Seradit kolekci podle priority
        /// </summary>
        public bool OrderByPriority
        {
            get
            {
                return _OrderByPriority;
            }
            set
            {
                // Turning this on discards every existing ordering and leaves only the one built
                // from the configured "Ordering" constraint.
                if (value == true)
                {
                    ///pridame razeni podle priority
                    base.DynamicSql.Ordering.Clear();
                    base.DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("Ordering")));
                }
                else
                {
                    // Turning this off removes only the ordering on "ordering" (the name is
                    // compared ignoring case); the other orderings stay as they are.
                    int index = -1;
                    for (int i = 0; i < base.DynamicSql.Ordering.Count; i++)
                    {
                        if (base.DynamicSql.Ordering[i].Constraint.Name.ToLower() == "ordering")
                        {
                            index = i;
                            break;
                        }
                    }
                    if (index > -1)
                        base.DynamicSql.Ordering.RemoveAt(index);
                }
                _OrderByPriority = value;
            }
        }
        /// <summary>
        /// Priorita, predevsim z podoblasti textu
        /// </summary>
        public int Priority
        {
            get
            {
                return _Priority;
            }
            set
            {
                // Assigning the current value again leaves the filters untouched.
                if (_Priority != value)
                {
                    if (value != int.MinValue)
                    {
                        WhereFilterValue wfv;
                        // An existing "TextCategory" equality filter is reused instead of adding a
                        // second one, so setting 3 and then 5 leaves one filter with value 5.
                        wfv = ((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("TextCategory", EnumCompareOperator.ISEQUAL);
                        if (wfv == null)
                            wfv = (((FilterBindOperator)DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("TextCategory")));
                        wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
                        wfv.Value = value;

                        // ViewFilter gets the same filter so that it matches the DynamicSql query.
                        wfv = (((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("TextCategory", EnumCompareOperator.ISEQUAL));
                        if (wfv == null)
                            wfv = (((FilterBindOperator)ViewFilter.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("TextCategory")));

                        wfv.CompareOperator = EnumCompareOperator.ISEQUAL;
                        wfv.Value = value;
                    }
                    else
                    {
                        ///reset hodnoty
                        WhereFilterValue wfv = ((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("TextCategory", EnumCompareOperator.ISEQUAL);
                        // Assigning int.MinValue removes the category filter from both DynamicSql
                        // and ViewFilter, wherever one is applied.
                        if (wfv != null)
                            ((FilterBindOperator)DynamicSql.FilterRoot).RemoveFilterValue(wfv);

                        wfv = ((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("TextCategory", EnumCompareOperator.ISEQUAL);
                        if (wfv != null)
                            ((FilterBindOperator)ViewFilter.FilterRoot).RemoveFilterValue(wfv);
                    }

                    this._Priority = value;
                }
            }
        }
    }
}
