/*
 * A collection of CoupledProduct objects built on BasicCollection. When the business core runs in
 * exchange mode, loading adds an equality filter on the CoupledProductSignificance constraint to
 * both the dynamic SQL and the view filter. Items are read through a typed indexer, and
 * ContainsBanded scans them in order.
 */
using System;

using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;
using Quaretix.InShop.MicroCore;

namespace Quaretix.InShop.BusinessLayer
{

    /// <summary>
    /// Kolekce nabízených doplňků
    /// </summary>
    public class CoupledProductCollection : BasicCollection
    {
        #region constructors

        public CoupledProductCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        { }

        public CoupledProductCollection(BusinessCore inpBussinessCore, String inpName)
            : base(inpBussinessCore, inpName)
        { }

        public CoupledProductCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        { }

        public CoupledProductCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList)
            : base(inpBussinessCore, objAttrsList)
        { }

        #endregion

        #region propertis

        #endregion

        #region methods

        protected override void AddBasicConditions()
        {
            base.AddBasicConditions();
            // The base conditions are added first. The extra filter is added only when ForExchange
            // is set.
            if (_BusinessCore.ForExchange)
                AddFilterForAutoGrouped();
        }

        private void AddFilterForAutoGrouped()
        {
            ConstraintDef Constraint = _BusinessCore.Config.GetConstraint("CoupledProductSignificance");
            // A missing constraint raises EConstraintMissing, so loading stops instead of going on
            // without the filter.
            if (Constraint == null)
                throw new EConstraintMissing("Chyba konfigurace, constraint CoupledProductSignificance nenalezen");

            // The same condition, the value 7 as a short, goes into both the SQL filter root and
            // the view filter root, so both are restricted alike.
            WhereFilterValue Filter = _DynamicSql.FilterRoot.AddFilterValue(Constraint);
            Filter.CompareOperator = EnumCompareOperator.ISEQUAL;
            Filter.Value = (short)7;

            Filter = ViewFilter.FilterRoot.AddFilterValue(Constraint);
            Filter.CompareOperator = EnumCompareOperator.ISEQUAL;
            Filter.Value = (short)7;
        }

        override internal BaseModule Get_Module()
        {
            // Returns the currency module under the catalogue's prices.
            return _BusinessCore.MicroCore.Catalogue.Prices.Currency;
        }
        #endregion

        public CoupledProduct this[int index]
        {
            // The cast expects every stored object to be a CoupledProduct; any other type throws
            // InvalidCastException.
            get { return (CoupledProduct)GetObject(index); }
        }


        public virtual bool ContainsBanded(Product product)
        {
            // Returns true at the first item whose BandedProduct matches through Compare, and
            // false when the collection is empty or has no match.
            for (int i = 0; i < this.Count; i++)
                if (this[i].BandedProduct.Compare(product))
                    return true;
            return false;
        }
    }
}
