/*
 * Defines price collections whose query is narrowed by filter values. PriceCollectionForPriceList
 * only passes its constructors on. PriceBasicCollection adds three equality filters to the dynamic
 * SQL (default price list, selected currency and default currency), each starting at 0, and
 * selects the BasicPriceType constraint. Its three properties read and write those filter values,
 * so they must be set before the collection is filled to affect the query. A collection built from
 * a parent reuses the parent's filter objects. FindPriceByConstraint then picks a loaded price by
 * a constraint value, preferring the selected currency.
 */
using System;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// kolekce všech cen pro ceník
    /// </summary>
    public class PriceCollectionForPriceList : PriceCollection
    {
        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="inpBussinessCore">Zdrojová kolekce</param>
        /// <param name="inpName">Název kolekce</param>
        /// <param name="Owner">Nadřazený objekt</param>
        public PriceCollectionForPriceList(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="ParentCollection">Rodičovská kolekce</param>
        public PriceCollectionForPriceList(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }
    }

    public class PriceBasicCollection : PriceCollection
    {
        /// <summary>
        /// Filter handles kept so the properties can change the filter values after the
        /// constructor.
        /// </summary>
        WhereFilterValue _IDDefaultPriceList;
        WhereFilterValue _IDSelectedCurrency;
        WhereFilterValue _IDDefaultCurrency;

        public PriceBasicCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
            // Each filter is added to FilterRoot with ISEQUAL and the value 0, which stays in the
            // query until a property sets a real id.
            this._IDDefaultPriceList = _DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDDefaultPriceList"));
            this._IDDefaultPriceList.CompareOperator = EnumCompareOperator.ISEQUAL;
            this._IDDefaultPriceList.Value = 0;

            this._IDSelectedCurrency = _DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDSelectedCurrency"));
            this._IDSelectedCurrency.CompareOperator = EnumCompareOperator.ISEQUAL;
            this._IDSelectedCurrency.Value = 0;
            
            this._IDDefaultCurrency = _DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDDefaultCurrency"));
            this._IDDefaultCurrency.CompareOperator = EnumCompareOperator.ISEQUAL;
            this._IDDefaultCurrency.Value = 0;
            _DynamicSql.SelectedFields.Add(_BusinessCore.Config.GetConstraint("BasicPriceType"));
        }

        /// <summary>
        /// The parent is cast to PriceBasicCollection, so any other parent type throws
        /// InvalidCastException. The filter objects are shared, not copied, so setting
        /// IDDefaultPriceList on either collection changes both.
        /// </summary>
        public PriceBasicCollection(BasicCollection inParentCollection): base(inParentCollection)
        {
            // The price list and currency filters are taken over from the parent.
            WhereFilterValue fltval = ((PriceBasicCollection)inParentCollection)._IDDefaultPriceList;
            this._IDDefaultPriceList = fltval;
            this._IDSelectedCurrency = ((PriceBasicCollection)inParentCollection)._IDSelectedCurrency;
            this._IDDefaultCurrency = ((PriceBasicCollection)inParentCollection)._IDDefaultCurrency;
        }

        public int IDDefaultPriceList
        {
            get
            {
                // Value is unboxed with a cast to int, so it must hold an int; it reads 0 until
                // set.
                return (int)_IDDefaultPriceList.Value;
            }
            set
            {
                _IDDefaultPriceList.Value = value;
            }
        }

        public int IDSelectedCurrency
        {
            get
            {
                return (int)_IDSelectedCurrency.Value;
            }
            set
            {
                this._IDSelectedCurrency.Value = value;
            }
        }

        public int IDDefaultCurrency
        {
            get
            {
                return (int)this._IDDefaultCurrency.Value;
            }
            set
            {
                this._IDDefaultCurrency.Value = value;
            }
        }

        /// <summary>
        /// Najde cenu (soulad hodnoty FilterValue a codetableConstr)
        /// </summary>
        /// <returns></returns>
        public Price FindPriceByConstraint(ConstraintDef Constr, int PriceType, Currency SelectedCurrency)
        {
            // Keeps the latest price of the right type whose currency differs from
            // SelectedCurrency, as a fallback.
            int pType;
            Price mayBe = null;
            // The constraint value of each price, converted with Convert.ToInt32, is compared with
            // PriceType. A match in SelectedCurrency returns at once; other matches overwrite
            // mayBe. Example: types and currencies [1 EUR, 1 USD, 2 CZK], searching type 1 with
            // CZK returns the USD price, the last type 1 match. No type match returns null.
            // SelectedCurrency must be non-null as soon as a type matches.
            for (int i = 0; i < this.Count; i++)
            {
                pType = Convert.ToInt32(this[i].GetConstraintValue(Constr));
                if (pType == PriceType)
                {
                    if (this[i].IDCurrency == SelectedCurrency.IDCurrency) return this[i];
                    mayBe = this[i];
                }
            }
            return mayBe;
        }
    }

    public class ComponentPriceBasicCollection:PriceBasicCollection
    {
        public ComponentPriceBasicCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
            // A non-null owner is also assigned to _ParentObject; a null owner leaves what the
            // base constructor set.
            if(Owner!=null)this._ParentObject = Owner;
        }

        public ComponentPriceBasicCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }
    }
}
