/*
 * Holds product property refinements for exchange and is the shared source that
 * ProductPropertyRefinementCollection.ReadFromAllItems copies from. In exchange runs its basic
 * conditions add AutoCreated = 0 to both the SQL filter and the view filter, and the indexer casts
 * each stored item to ProductPropertyRefinement.
 */
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
    public class ProductPropertyRefinementCollectionForExchange : BasicCollection
    {
        public ProductPropertyRefinementCollectionForExchange(BusinessCore inpBussinessCore, string inpName)
            :
            base(inpBussinessCore, inpName)
        { }

        /// <summary>
        /// Owner is not passed to the base constructor, so this overload sets up the collection the
        /// same way as the two-argument one.
        /// </summary>
        public ProductPropertyRefinementCollectionForExchange(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            :
            base(inpBussinessCore, inpName)
        { }

        public ProductPropertyRefinementCollectionForExchange(BasicCollection inParentCollection)
            : base(inParentCollection)
        { }


        protected override void  AddBasicConditions()
        {
            base.AddBasicConditions();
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


            // The view filter gets the same AutoCreated = 0 condition as the SQL filter.
            filtr = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("AutoCreated"));
            filtr.CompareOperator = EnumCompareOperator.ISEQUAL;
            filtr.Value = 0;		    		    
        }

        public ProductPropertyRefinement this[int index]
        {
            get
            {
                return (ProductPropertyRefinement)GetObject(index);
            }
        }
    }
}
