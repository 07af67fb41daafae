using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;


namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce uga objektu použitá pro seznam produktů spojených s produktem, pro něhož je vytvořena.
    /// </summary>
    public class CoupledProductCollectionForProduct : CoupledProductCollection
    {

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="inpBussinessCore">Zdrojová kolekce</param>
        /// <param name="inpName">Název kolekce</param>
        /// <param name="Owner">Nadřazený objekt</param>
        public CoupledProductCollectionForProduct(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ParentCollection">Rodičovská kolekce</param>
        public CoupledProductCollectionForProduct(BasicCollection inParentCollection) : base(inParentCollection)
        {
        }
        /// <summary>
        /// Builds the collection from an attribute list rather than by query.
        /// </summary>
        public CoupledProductCollectionForProduct(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList) : base(inpBussinessCore, objAttrsList)
        {
        }
    }

    /// <summary>
    /// Kolekce uga objektu použitá pro seznam produktů spojených s produktem, pro něhož je vytvořena.
    /// </summary>
    public class BandedProductCollection : CoupledProductCollection
    {

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="inpBusinessCore">Zdrojová kolekce</param>
        /// <param name="inpName">Název kolekce</param>
        /// <param name="Owner">Nadřazený objekt</param>
        public BandedProductCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner) : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ParentCollection">Rodičovská kolekce</param>
        public BandedProductCollection(BasicCollection inParentCollection) : base(inParentCollection)
        {
        }        
        /// <summary>
        /// Builds the collection from an attribute list; AddBasicConditions below still decides
        /// what a query would select.
        /// </summary>
        public BandedProductCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList)
            : base(inpBussinessCore, objAttrsList)
        {
        }

        /// <summary>
        /// Přidání filtrování pouze pro spojení vázané
        /// </summary>
        protected override void AddBasicConditions()
        {
            // Restricts both the SQL query and the view filter to couplings whose significance
            // equals 1. The base conditions are not called here, so only this filter is added.
            WhereFilterValue value = _DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("CoupledProductSignificance"));
            value.CompareOperator = EnumCompareOperator.ISEQUAL;
            // The value is boxed as short, so the constraint is compared with a short value of 1.
            value.Value=(short)1;
            value = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("CoupledProductSignificance"));
            value.CompareOperator = EnumCompareOperator.ISEQUAL;
            value.Value=(short)1;
        }
    }
}
