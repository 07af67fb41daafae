/*
 * Limits a coupled-product collection to entries whose CoupledProductSignificance is 6 or 7. It
 * adds an OR group of two equality tests to the dynamic SQL filter and an identical group to the
 * view filter. The constructors only hand their arguments to the base collection, so the filter
 * setup in AddBasicConditions is its only behaviour of its own.
 */
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.BusinessLayer.BusinessConfig;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce take object GroupedWithProduct
    /// </summary>
    public class GroupedWithProductCollection : CoupledProductCollection
    {
        public GroupedWithProductCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public GroupedWithProductCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        /// <summary>
        /// Inside each OR group a row passes if either equality test holds, so the group admits two
        /// values rather than one. Keep the values in both trees identical, or the two trees will
        /// hold different conditions.
        /// </summary>
        protected override void AddBasicConditions()
        {
            FilterBindOperator filterOper = _DynamicSql.FilterRoot.AddFilterOperator(EnumBindOperator.OR);
            WhereFilterValue whereValue = filterOper.AddFilterValue(_BusinessCore.Config.GetConstraint("CoupledProductSignificance"));

            whereValue.CompareOperator = EnumCompareOperator.ISEQUAL;
            // The value is boxed as short to give an Int16 comparison value. Pointing whereValue
            // at the next AddFilterValue result does not detach this earlier condition.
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
