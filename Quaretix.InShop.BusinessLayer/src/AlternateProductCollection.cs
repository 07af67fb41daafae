/*
 * Holds coupled products and narrows them by one extra condition on the CoupledProductSignificance
 * constraint. AddBasicConditions puts the same condition on both the dynamic SQL filter and the
 * view filter, so the loaded data and the view are restricted alike.
 */
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Collection of alternate products
    /// </summary>
    public class AlternateProductCollection : CoupledProductCollection
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="inpBussinessCore">reference to BussinessCore</param>
        /// <param name="inpName">name of collection</param>
        /// <param name="Owner">reference to owner of this collection</param>
        public AlternateProductCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner) { }

        public AlternateProductCollection(BasicCollection inParentCollection) : base(inParentCollection)
        {
        }

        public AlternateProductCollection(BusinessCore inpBussinessCore, Quaretix.InShop.MicroCore.ObjectAttributesList objAttrsList) : base(inpBussinessCore, objAttrsList)
        {
        }

        protected override void AddBasicConditions()
        {
            WhereFilterValue whereFilterVal = this._DynamicSql.FilterRoot.AddFilterValue(
                this._BusinessCore.Config.GetConstraint("CoupledProductSignificance"));
            whereFilterVal.CompareOperator = EnumCompareOperator.NOTDEFINEDWITHVALUE;
            // The constraint is compared with the short value 5 using NOTDEFINEDWITHVALUE.
            whereFilterVal.Value = (short) 5;

            // The same condition is repeated on ViewFilter; changing one of the two without the
            // other lets the query and the view disagree.
            WhereFilterValue whereFilterVal2 = this.ViewFilter.FilterRoot.AddFilterValue(
                this._BusinessCore.Config.GetConstraint("CoupledProductSignificance"));
            whereFilterVal2.CompareOperator = EnumCompareOperator.NOTDEFINEDWITHVALUE;
            whereFilterVal2.Value = (short) 5;
        }
    }
}
