/*
 * Prices bound to one product, filtered in the SQL by currency, price list and minimum amount. The
 * IDCurrency and IDPriceList setters update an existing ISEQUAL filter or add one, and
 * AmountPriceFilter swaps between MinAmount > 0 and MinAmount = 0. The Find methods and GetPrices
 * only scan prices already loaded. ReadFromAllItems fills the collection from the shared
 * all-prices collection during exchange-all mode.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.BusinessLayer.DynSql;

namespace Quaretix.InShop.BusinessLayer
{
    /// <summary>
    /// Kolekce cen navázaná na produkt.
    /// </summary>
    public class ProductPriceCollection : PriceCollection
    {
        /// <summary>
        /// Last currency id set; passing int.MinValue to the setter leaves it unchanged.
        /// </summary>
        private int _IDCurrency;
        private int _IDPriceList;
        /// <summary>
        /// null means no MinAmount filter is applied.
        /// </summary>
        private Nullable<bool> _AmountPriceFilter = null;


        /// <summary>
        /// Konstruktor kolekce
        /// </summary>
        /// <param name="inpBussinessCore">Source kolekce</param>
        /// <param name="inpName">Název kolekce (managment v cache)</param>
        /// <param name="Owner">Objekt, který tuto kolekci používá</param>
        public ProductPriceCollection(BusinessCore inpBussinessCore, string inpName, BaseBusinessObject Owner)
            : base(inpBussinessCore, inpName, Owner)
        {
        }

        /// <summary>
        /// Konstruktor vytvářející kolekci z již existující (stejný vlastník a název, jedna složka v cestě ke kolekci od existující)
        /// </summary>
        /// <param name="inParentCollection"></param>
        public ProductPriceCollection(BasicCollection inParentCollection)
            : base(inParentCollection)
        {
        }
        public ProductPriceCollection(BusinessCore inpBussinessCore, ObjectAttributesList objAttrsList)
            : base(inpBussinessCore, objAttrsList)
        {
        }

        /// <summary>
        /// Nastavení ID zobrazované měny - podle ní jsou pak vyhodnocovány ceny
        /// </summary>
        public int IDCurrency
        {
            get
            {
                return _IDCurrency;
            }
            set
            {
                WhereFilterValue fltval;
                // int.MinValue asks for the currency filter to be dropped, and _IDCurrency is not
                // updated.
                if( value == Int32.MinValue)
				{
					if( (fltval = DynamicSql.FilterRoot.IsAppliedConstr( "IDSelectedCurrency", EnumCompareOperator.ISEQUAL)) != null)
					{
						this.ViewFilter.FilterRoot.RemoveFilterValue( fltval);
					}
				}
				else
				{
                    // An existing ISEQUAL filter is reused and only its value changes, so repeated
                    // sets never add a second currency condition.
                    if ((fltval = DynamicSql.FilterRoot.IsAppliedConstr("IDSelectedCurrency", EnumCompareOperator.ISEQUAL)) != null)
                    {
                        fltval.Value = value;
                    }
                    else
                    {
                        fltval = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("IDSelectedCurrency"));
                        fltval.CompareOperator = EnumCompareOperator.ISEQUAL;
                        fltval.Value = value;
                    }
					this._IDCurrency = value;
				}
            }
        }
        /// <summary>
        /// ID zobrazeného ceníku pro uživatele v rámci session.
        /// </summary>
        public int IDPriceList
        {
            get
            {
                return _IDPriceList;
            }
            set
            {
                WhereFilterValue fltval;
                // Same scheme as IDCurrency: int.MinValue drops the filter, any other value
                // updates the existing IDPriceList filter or adds one, and only then is the field
                // updated.
                if( value == Int32.MinValue)
				{
					if( (fltval = DynamicSql.FilterRoot.IsAppliedConstr( "IDPriceList", EnumCompareOperator.ISEQUAL)) != null)
					{
						this.ViewFilter.FilterRoot.RemoveFilterValue( fltval);
					}
				}
				else
				{
					if( (fltval = DynamicSql.FilterRoot.IsAppliedConstr( "IDPriceList", EnumCompareOperator.ISEQUAL)) != null)
					{
						fltval.Value = value;
					}
					else
					{
						fltval = DynamicSql.FilterRoot.AddFilterValue( _BusinessCore.Config.GetConstraint( "IDPriceList"));
						fltval.CompareOperator = EnumCompareOperator.ISEQUAL;
						fltval.Value = value;
					}
					this._IDPriceList = value;
				}
            }
        }

        /// <summary>
        /// Filtrování cen podle času pro množstevní slevy. Pokud je true, jsou zobrazeny jen množstevní slevy, aktuální výkpočet se pak projede v ProductCollection
        /// </summary>
        public Nullable<bool> AmountPriceFilter
        {
            get
            {
                return _AmountPriceFilter;
            }
            set
            {
                WhereFilterValue fltval;
				// Both MinAmount filters are removed first, so after the set at most one of them
				// is applied, and none when the value is null.
				if( (fltval = DynamicSql.FilterRoot.IsAppliedConstr( "MinAmount", EnumCompareOperator.HIGHER)) != null)
				{
					DynamicSql.FilterRoot.RemoveFilterValue( fltval);
				}
				if( (fltval = DynamicSql.FilterRoot.IsAppliedConstr( "MinAmount", EnumCompareOperator.ISEQUAL)) != null)
				{
					DynamicSql.FilterRoot.RemoveFilterValue( fltval);
				}
                if (value == null) this._AmountPriceFilter = null;
				else
				{
                    bool fltr = (bool)value;
                    // true keeps only amount discounts (MinAmount > 0); false keeps only base
                    // prices (MinAmount = 0). Example: prices with MinAmount 0, 5 and 10 give 5
                    // and 10 for true and 0 for false.
                    if (fltr)
                    {
                        fltval = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("MinAmount"));
                        fltval.CompareOperator = EnumCompareOperator.HIGHER;
                        fltval.Value = 0;
                    }
                    else
                    {
                        fltval = DynamicSql.FilterRoot.AddFilterValue(_BusinessCore.Config.GetConstraint("MinAmount"));
                        fltval.CompareOperator = EnumCompareOperator.ISEQUAL;
                        fltval.Value = 0;
                    }
                    this._AmountPriceFilter = value;
                }
            }
        }

        /// <summary>
        /// Nalezení konkrétní ceny dle závislostí (dle ID měny a ceníku u kterých těmho cena působí)
        /// </summary>
        /// <param name="IDCurrency">ID měny cen</param>
        /// <param name="IDPriceList">ID ceníku cen</param>
        /// <returns>Některou ze spňujících cen</returns>
        public Price FindPrice(int idCurrency,int idPriceList, double MinAmount)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // All three values must match; MinAmount is a double compared with ==, so the
                // amount has to equal the stored value exactly. The first match in index order is
                // returned.
                if (this[i].IDPriceList == idPriceList && this[i].IDCurrency == idCurrency && this[i].MinAmount==MinAmount) return this[i];
            }
            return null;
        }

        /// <summary>
        /// Nalezení bazické ceny
        /// </summary>
        public Price FindBasePrice(int idCurrency, int idPriceList)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // A base price is one with MinAmount exactly 0 for the given currency and price
                // list.
                if (this[i].IDPriceList == idPriceList && this[i].IDCurrency == idCurrency && this[i].MinAmount==0) return this[i];
            }
            return null;
        }

        /// <summary>
        /// Vrací produktové ceny dle filtru použitého k vytvoření této kolekce.
        /// </summary>
        /// <returns></returns>
        public ProductPriceCollection GetPrices(int idCurrency, int idPriceList, bool includeAmountPrice, bool includeBasePrice)
        {
            // The result has the same parent object and is marked ManuallyFilled; it holds only
            // what the loop below adds.
            ProductPriceCollection result = new ProductPriceCollection(this._BusinessCore, "PricesForCurrency", this._ParentObject);
            result.ManuallyFilled = true;
            for (int i = 0; i < Count; i++)
            {
                if (this[i].IDPriceList == idPriceList && this[i].IDCurrency == idCurrency)
                {
                    // The two conditions are exclusive, so each price is added at most once.
                    // Example: with MinAmount 0, 5 and 10, includeBasePrice true and
                    // includeAmountPrice false give only the 0 price. Negative amounts are never
                    // included.
                    if (includeBasePrice && this[i].MinAmount == 0) result.Add(this[i]);
                    if ((this[i].MinAmount > 0) && includeAmountPrice) result.Add(this[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Only acts in exchange-all mode. Scans the shared PriceCollection from the start and adds
        /// each price whose IDProduct equals the owner's key; with OnlyMU only prices with
        /// MinAmount 0. Example: shared IDProducts [3, 5, 5, 7], owner 5: indexes 1 and 2 are
        /// added, then at index 3 both are removed from the shared list and the loop stops.
        /// </summary>
        internal void ReadFromAllItems(bool OnlyMU)
        {
            if(_BusinessCore.ExchangeAllMode)
            {
                PriceCollection collection = _BusinessCore.GetCollectionInAllExchangeMode(typeof(PriceCollection)) as PriceCollection;
                this.ManuallyFilled = true;
                bool added=false;
                List<int> addedIndices = new List<int>();
                for(int index=0;index<collection.Count;index++)
                {
                    if(collection[index].IDProduct == this.ParentObject.PrimaryKey)
                    {
                        if(!OnlyMU || collection[index].MinAmount == 0)
                        {
                            added=true;
                            addedIndices.Add(index);
                            this.Add(collection[index]);
                        }
                    }
                    else if(added)//minule se change
                    {
                        // Indexes are removed from the highest down, so each removal leaves the
                        // lower indexes still to be removed in place.
                        for(int rmindx=addedIndices.Count-1;rmindx>=0;rmindx--)collection.ClearItemFromMemoryAndList(addedIndices[rmindx]);
                        break;
                    }
                    else if(collection[index].IDProduct>(this.ParentObject.PrimaryKey))//proběhli jsme dál intervalem
                    {
                        break;
                    }
                }
            }
        }
    }
}
