/*
 * Holds a product's property refinements and narrows their query with SQL filter conditions. In
 * exchange runs, the basic conditions also keep only rows with AutoCreated = 0, in both the
 * dynamic SQL filter and the view filter. ReadFromAllItems can fill the collection by hand
 * instead, copying the owning product's run of items from a shared exchange collection ordered by
 * IDProduct. Lookups scan the items one by one, and Selectable keeps a cached flag in step with a
 * Selectable condition on the SQL filter root.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
    public class ProductPropertyRefinementCollection : BasicCollection
    {
        #region Privaty
        /// <summary>
        /// Last value given to Selectable; null means the setter has removed any Selectable
        /// condition or has not yet been used.
        /// </summary>
        private bool? _Selectable = null;
        #endregion

        #region Construktory a indexery

        public ProductPropertyRefinementCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            :
            base(inpBussinessCore, inpName, Owner)
        { }

        public ProductPropertyRefinementCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        { }

        public ProductPropertyRefinementCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList)
            : base(inpBussinessCore, objAttrsList)
        { }

        protected override void AddBasicConditions()
        {
            base.AddBasicConditions();
            // The base conditions come first, and the AutoCreated condition is added only in
            // exchange runs.
            if (_BusinessCore.ForExchange)
            {
                AddFilterForAutoCreated();
            }
        }

        private void AddFilterForAutoCreated()
        {
            WhereFilterValue filtr = _DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("AutoCreated"));
            filtr.CompareOperator = EnumCompareOperator.ISEQUAL;
            filtr.Value = 0;


            // The same condition goes on the view filter too, so the view and the query exclude
            // the same rows.
            filtr = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("AutoCreated"));
            filtr.CompareOperator = EnumCompareOperator.ISEQUAL;
            filtr.Value = 0;
        }

        /// <summary>
        /// Only acts in ExchangeAllMode; in any other mode the collection is left unchanged.
        /// </summary>
        internal void ReadFromAllItems()
        {
            if (_BusinessCore.ExchangeAllMode)
            {
                ProductPropertyRefinementCollectionForExchange allCol = _BusinessCore.GetCollectionInAllExchangeMode(typeof(ProductPropertyRefinementCollectionForExchange)) as ProductPropertyRefinementCollectionForExchange;
                ManuallyFilled = true;
                bool set = false;
                List<int> toclean = new List<int>();
                // The loop relies on allCol being sorted by IDProduct. Example: product IDs
                // 3,5,5,7 with parent key 5 add items 1 and 2, then 7 triggers the removal and
                // stops. With parent key 4, the first 5 stops the loop and nothing is added.
                for (var i = 0; i < allCol.Count; i++)
                {
                    if (allCol[i].IDProduct == ParentObject.PrimaryKey)
                    {
                        set = true;
                        toclean.Add(i);
                        Add(allCol[i]);
                    }
                    else
                        if (set)
                        {
                            // Removal runs from the highest index down, so each removal leaves the
                            // remaining stored indexes valid.
                            for (var ii = toclean.Count - 1; ii >= 0; ii--)
                                allCol.ClearItemFromMemoryAndList(toclean[ii]);
                            break;
                        }
                        else
                            if (allCol[i].IDProduct > ParentObject.PrimaryKey)
                                break;
                }
            }
        }
        public ProductPropertyRefinement this[int index]
        {
            get
            {
                return (ProductPropertyRefinement)GetObject(index);
            }
        }

        /// <summary>
        /// Returns the first refinement whose IDProperty matches, or null when none does.
        /// </summary>
        public ProductPropertyRefinement FindByProperty(int IDProperty)
        {
            ProductPropertyRefinement selected = null;

            for (int i = 0; i < Count; i++)
                if (this[i].IDProperty == IDProperty)
                    return this[i];

            return selected;

        }

        /// <summary>
        /// Setting false keeps the condition Selectable != 1 rather than removing it; only null
        /// removes the condition.
        /// </summary>
        public Boolean? Selectable
        {
            get
            {
                return _Selectable;
            }
            set
            {
                WhereFilterValue filtr;
                if (!value.HasValue)
                {
                    // Conditions are looked up by constraint name and operator, so both operators
                    // are checked to remove any existing condition.
                    filtr = DynamicSql.FilterRoot.IsAppliedConstr("Selectable", EnumCompareOperator.ISEQUAL);
                    if (filtr != null)
                        DynamicSql.FilterRoot.RemoveFilterValue(filtr);

                    filtr = DynamicSql.FilterRoot.IsAppliedConstr("Selectable", EnumCompareOperator.NONEQUAL);
                    if (filtr != null)
                        DynamicSql.FilterRoot.RemoveFilterValue(filtr);

                    _Selectable = null;
                    return;
                }

                // An existing condition is reused by switching its operator. A new one is added
                // only when neither operator is present.
                filtr = DynamicSql.FilterRoot.IsAppliedConstr("Selectable", EnumCompareOperator.NONEQUAL);
                if (filtr != null)
                {
                    if (value.Value)
                        filtr.CompareOperator = EnumCompareOperator.ISEQUAL;
                    else
                        filtr.CompareOperator = EnumCompareOperator.NONEQUAL;
                }
                else
                {
                    filtr = DynamicSql.FilterRoot.IsAppliedConstr("Selectable", EnumCompareOperator.ISEQUAL);
                    if (filtr != null)
                    {
                        if (value.Value)
                            filtr.CompareOperator = EnumCompareOperator.ISEQUAL;
                        else
                            filtr.CompareOperator = EnumCompareOperator.NONEQUAL;
                    }
                    else
                    {
                        filtr = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("Selectable"));
                        if (value.Value)
                            filtr.CompareOperator = EnumCompareOperator.ISEQUAL;
                        else
                            filtr.CompareOperator = EnumCompareOperator.NONEQUAL;
                        // The compared value is always 1. True or false is carried only by the
                        // operator.
                        filtr.Value = 1;
                    }
                }

                // The cached value follows whichever condition was reused or created.
                _Selectable = value;

            }

        }

        /// <summary>
        /// Returns the first refinement whose name matches after lowercasing both sides, or null
        /// when none matches.
        /// </summary>
        public ProductPropertyRefinement FindByPropertyName(string propertyName)
        {
            for (var i = 0; i < Count; i++)
            {
                var prop = this[i];
                if (prop.PropertyName.ToLower() == propertyName.ToLower())
                {
                    return prop;
                }
            }

            return null;
        }
        #endregion
    }
}
