/*
 * Prices of products for a tree level, whose IDCurrency setter works on ViewFilter rather than on
 * the SQL query. A real value updates an existing ISEQUAL IDSelectedCurrency filter or adds one,
 * and int.MinValue removes it.
 */
using System;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce cen produktů pro úroveň stromu
    /// </summary>
    public class ProductPricesForLevel : PriceCollection
    {
        private int _IDCurrency;

        public ProductPricesForLevel(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        public ProductPricesForLevel(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }

        public int IDCurrency
        {
            get
            {
                return _IDCurrency;
            }
            set
            {
                WhereFilterValue fltval;
                // _IDCurrency changes only for real values, so after a removal the getter still
                // returns the last currency set.
                if (value == Int32.MinValue)
                {
                    if ((fltval = ViewFilter.FilterRoot.IsAppliedConstr("IDSelectedCurrency", EnumCompareOperator.ISEQUAL)) != null)
                    {
                        this.ViewFilter.FilterRoot.RemoveFilterValue(fltval);
                    }
                }
                else
                {
                    if ((fltval = ViewFilter.FilterRoot.IsAppliedConstr("IDSelectedCurrency", EnumCompareOperator.ISEQUAL)) != null)
                    {
                        fltval.Value = value;
                    }
                    else
                    {
                        fltval = ViewFilter.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDSelectedCurrency"));
                        fltval.CompareOperator = EnumCompareOperator.ISEQUAL;
                        fltval.Value = value;
                    }
                    this._IDCurrency = value;
                }
            }
        }
    }
}
