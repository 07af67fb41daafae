/*
 * Restricts a coupled-product collection to rows whose CoupledProductSignificance equals 6 or 7.
 * The same OR group goes into two filter trees: the dynamic SQL filter and the view filter. Apart
 * from AddBasicConditions, the class adds nothing; its two constructors only forward their
 * arguments to the base.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.BusinessConfig;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce take object Product
    /// </summary>
    public class GroupedProductCollection : CoupledProductCollection
    {
        public GroupedProductCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public GroupedProductCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        /// <summary>
        /// Each tree gets its own OR group holding the two equality tests. The trees are separate
        /// objects, so changing the values in one group here does not change the other; keep both
        /// pairs in step.
        /// </summary>
        protected override void  AddBasicConditions()
        {
            FilterBindOperator filterOper = _DynamicSql.FilterRoot.AddFilterOperator(EnumBindOperator.OR);
            WhereFilterValue whereValue = filterOper.AddFilterValue(_BusinessCore.Config.GetConstraint("CoupledProductSignificance"));

            whereValue.CompareOperator = EnumCompareOperator.ISEQUAL;
            // The cast to short boxes the value as an Int16 rather than an int. Reassigning
            // whereValue below creates a second filter value and leaves this one attached to the
            // group.
            whereValue.Value = (short)6;

            whereValue = filterOper.AddFilterValue(_BusinessCore.Config.GetConstraint("CoupledProductSignificance"));
            whereValue.CompareOperator = EnumCompareOperator.ISEQUAL;
            whereValue.Value = (short)7;


            //we filter collection by related products through URL
            filterOper = ViewFilter.FilterRoot.AddFilterOperator(EnumBindOperator.OR);

            whereValue = filterOper.AddFilterValue(_BusinessCore.Config.GetConstraint("CoupledProductSignificance"));
            whereValue.CompareOperator = EnumCompareOperator.ISEQUAL;
            whereValue.Value = (short)6;


            whereValue = filterOper.AddFilterValue(_BusinessCore.Config.GetConstraint("CoupledProductSignificance"));
            whereValue.CompareOperator = EnumCompareOperator.ISEQUAL;
            whereValue.Value = (short)7;
        }

    }
}
