using System;

using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.Misc.General;

namespace Quaretix.InShop.LayoutModule
{
    /// <summary>
    /// Represents complete collection of ImageIdentifiers.
    /// </summary>
    public class ImageIdentifierCollection : BasicCollection
    {
        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: ImageIdentifierCollection, ImageIdentifierForSchemaCollection.</param>
        public ImageIdentifierCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName)
        {
        }

        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: ImageIdentifierCollection, ImageIdentifierForSchemaCollection.</param>
        /// <param name="Owner">Owner of this collection.</param>
        public ImageIdentifierCollection(BusinessCore inpBussinessCore, String inpName, Schema Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }
        /// <summary>
        /// Activate ordering by Ordering field.
        /// </summary>
        private bool _OrderByPriority = false;
        /// <summary>
        /// True replaces every existing ordering with the single constraint named "Ordering". False
        /// removes only the entry named "ordering" (any case), if there is one; other orderings
        /// are kept.
        /// </summary>
        public bool OrderByPriority
        {
            get { return _OrderByPriority; }
            set
            {
                if (value == true)
                {
                    DynamicSql.Ordering.Clear();
                    DynamicSql.Ordering.Add(new Ordering(_BusinessCore.Config.GetConstraint("Ordering")));
                }
                else
                {
                    int found = -1;
                    for (int i = 0; i < DynamicSql.Ordering.Count; i++)
                    {
                        // The match ignores case, so "Ordering" and "ORDERING" both count.
                        if (DynamicSql.Ordering[i].Constraint.Name.ToLower() == "ordering")
                        {
                            found = i;
                            break;
                        }
                    }
                    if (found > -1)
                        DynamicSql.Ordering.RemoveAt(found);
                }
                _OrderByPriority = value;
            }
        }

        /// <summary>
        /// int.MinValue means no priority filter is applied.
        /// </summary>
        int _Priority = int.MinValue;


        /// <summary>
        /// returs Image Identifiers with given Priority
        /// </summary>
        public int Priority
        {
            set
            {
                // Setting the current value again does nothing, so no filter is added or removed.
                if (this._Priority != value)
                {
                    WhereFilterValue fv;
                    if (value != int.MinValue)
                    {
                        // An existing Equals filter on Priority is reused, not added again.
                        // Repeated sets with different values therefore keep one filter, not
                        // several.
                        fv = ((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Priority", EnumCompareOperator.ISEQUAL);
                        if (fv == null)
                            fv = ((FilterBindOperator)DynamicSql.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Priority"));
                        fv.CompareOperator = EnumCompareOperator.ISEQUAL;
                        fv.Value = value;

                        // ViewFilter gets the same change as DynamicSql, so both stay filtered on
                        // the same priority.
                        fv = ((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Priority", EnumCompareOperator.ISEQUAL);
                        if (fv == null)
                            fv = ((FilterBindOperator)ViewFilter.FilterRoot).AddFilterValue(_BusinessCore.Config.GetConstraint("Priority"));
                        fv.CompareOperator = EnumCompareOperator.ISEQUAL;
                        fv.Value = value;
                    }
                    else
                    {
                        // Resetting to int.MinValue removes the Priority filter from both
                        // DynamicSql and ViewFilter, if it is present.
                        fv = ((FilterBindOperator)DynamicSql.FilterRoot).IsAppliedConstr("Priority", EnumCompareOperator.ISEQUAL);
                        if (fv != null)
                            ((FilterBindOperator)DynamicSql.FilterRoot).RemoveFilterValue(fv);

                        fv = ((FilterBindOperator)ViewFilter.FilterRoot).IsAppliedConstr("Priority", EnumCompareOperator.ISEQUAL);
                        if (fv != null)
                            ((FilterBindOperator)ViewFilter.FilterRoot).RemoveFilterValue(fv);
                    }
                    this._Priority = value;
                }
            }

            get
            {
                return this._Priority;
            }
        }
    }

    /// <summary>
    /// Represents complete collection of ImageIdentifiers for Schema.
    /// </summary>
    public class ImageIdentifierForSchemaCollection : ImageIdentifierCollection
    {
        /// <summary>
        /// Constructor for EShop BusinessLayer framework - DO NOT USE TO CREATE NEW OBJECT!
        /// Please use existing objects only or methods <b>Create(), CreateListFromSQL( )</b>
        /// </summary>
        /// <param name="inpBussinessCore">Current BusinessCore.</param>
        /// <param name="inpName">Identifier of this collection. Must be unique within owner. Examples used at built-in property collections in this library is: ImageIdentifierCollection, ImageIdentifierForSchemaCollection.</param>
        /// <param name="Owner">Owner of this collection.</param>
        public ImageIdentifierForSchemaCollection(BusinessCore inpBussinessCore, String inpName, Schema Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }
    }
}
