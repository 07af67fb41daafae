/*
 * Computes a product's prices with its selected components added in. The component list is read
 * once at construction and reused by every method here. CalcPrice runs the base part calculation,
 * adds each component's amount-part base price scaled by its count, and copies the component
 * discounts. It then feeds the buying price, extra pays and discount base to the shared
 * PriceCalculator, runs the unit and with-props levels, and derives the packing price.
 */
using System;
using System.Collections.Generic;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Modules.PriceModule
{
	public class PricesForProduct : PricesForProductPart
	{
		private CalcPrice _UnitPrice;
		private CalcPrice _UnitPriceWithProps;
		private CalcPrice _PackingPrice;

		public CalcPrice UnitPrice { get { return _UnitPrice; } }
		public CalcPrice UnitPriceWithProps { get { return _UnitPriceWithProps; } }
		public CalcPrice PackingPrice { get { return _PackingPrice; } set { _PackingPrice = value; } }

		protected IComponentCollection _Components = null;
		private CalcPrice _UnitBuyingPrice = null;
		private CalcPrice _PriceForDiscountApply = null;

		public PricesForProduct(BusinessCore inBusinessCore, IItemForPriceCalc inProduct) 
			: base(inBusinessCore, inProduct)
		{
			_Components = inProduct.GetSelectedComponents();
		}

		/// <summary>
		/// Adds the product's own minimal-discount buying price to each component's times its
		/// Count, e.g. own 10 plus a component at 3 with Count 2 gives 16. If the product's or any
		/// component's value is null, the result is null.
		/// </summary>
		protected CalcPrice GetBuyingPriceWithMinimalDiscount()
		{
			if (BuyingPriceWithMin != null)
			{
				_UnitBuyingPrice = BuyingPriceWithMin.Copy();
				for (int c = 0; c < _Components.Count; c++)
				{
					if (_Components[c].ComponentPrices.BuyingPriceWithMin == null)
					{
						_UnitBuyingPrice = null;
						break;
					}
					CalcPrice componentBuyingPrice = _Components[c].ComponentPrices.BuyingPriceWithMin.Copy();
					componentBuyingPrice.Multiply(_Components[c].Count);
					_UnitBuyingPrice.Add(componentBuyingPrice);
				}
			}
			else
				_UnitBuyingPrice = null;

			return _UnitBuyingPrice;
		}

		private CalcPrice SetBaseTotalPriceForCalculator()
		{
			// The discount base is built once per calculation and cached; CalcPrice clears it so
			// each recalculation rebuilds it.
			if (_PriceForDiscountApply == null)
			{
				_PriceForDiscountApply = SetBasePriceForCalculator().Copy();
				for (int c = 0; c < _Components.Count; c++)
				{
					// Only components whose product supports the GROUPPRODUCT apply way add to the
					// discount base; the rest are left out of it.
					if (_Components[c].ComponentOfProduct.SupportDiscount(EnumComponentDiscountApplyWay.GROUPPRODUCT))
					{
						CalcPrice componentPrice = _Components[c].ComponentPrices.SetBasePriceForCalculator();
						componentPrice.Multiply(_Components[c].Count);
						_PriceForDiscountApply.Add(componentPrice);
					}
				}
			}
			return _PriceForDiscountApply;
		}

		/// <summary>
		/// Joins the base extra pays with each component's, skipping null lists, so the result is
		/// empty rather than null when none exist.
		/// </summary>
		public override List<ExtraPay> GetExtraPay()
		{
			List<ExtraPay> list = new List<ExtraPay>();
			
			List<ExtraPay> pay = base.GetExtraPay();
			if (pay != null) list.AddRange(pay);
			
			for (int i=0;i<_Components.Count;i++)
			{
				pay = _Components[i].ComponentPrices.GetExtraPay();
				if (pay != null) list.AddRange(pay);
			}
			return list;
		}

		public override void CalcPrice(Currency inSelectedCurrency, Country inCountry, double inAmount, ref PriceCalculator priceCalculator)
		{
			// The component loop below appends to CalcDiscounts, so clearing it first keeps
			// repeated calls from stacking earlier discounts.
			if (CalcDiscounts != null) CalcDiscounts.Clear();
			_PriceForDiscountApply = null;
			
			base.CalcPrice(inSelectedCurrency, inCountry, inAmount, ref priceCalculator);
			
			_UnitPrice = _AmountPartBasePrice.Copy();
			
			for (int c=0; c < _Components.Count; c++) 
			{
				// The component is recalculated before its AmountPartBasePrice is read, so the sum
				// uses current values.
				_Components[c].RecalculateCompPrice();

				CalcPrice componentPrice = _Components[c].ComponentPrices.AmountPartBasePrice.Copy();
				componentPrice.Multiply(_Components[c].Count);
				_UnitPrice.Add(componentPrice);

				for (int i=0;i<_Components[c].ComponentPrices.CalcDiscounts.Count;i++)
				{
					// A new CalcDiscount is built, so scaling it by Count leaves the component's
					// own discount unchanged.
					CalcDiscount calcDisc = new CalcDiscount(_BusinessCore, _Components[c].ComponentPrices.CalcDiscounts[i].Currency,_Components[c].ComponentPrices.CalcDiscounts[i].CountryVatRate,_Components[c].ComponentPrices.CalcDiscounts[i].Discount);
					calcDisc.Value = _Components[c].ComponentPrices.CalcDiscounts[i].Value;
					calcDisc.ValueWithVat = _Components[c].ComponentPrices.CalcDiscounts[i].ValueWithVat;
					calcDisc.Multiply(_Components[c].Count);
					CalcDiscounts.Add(calcDisc);
				}
			}

			// These calculator inputs must be set before the CalcPrice call below, which uses
			// them.
			priceCalculator.BuingPrice = GetBuyingPriceWithMinimalDiscount();
			priceCalculator.ExtraPays = GetExtraPay();
			priceCalculator.BasePrice = SetBaseTotalPriceForCalculator();
			_UnitPrice = priceCalculator.CalcPrice(_UnitPrice, EnumCalculationLevel.UNITPRICE);

			_UnitPriceWithProps = _UnitPrice;
			// The with-props level starts from the unit-level result, not from the raw sum.
			_UnitPriceWithProps = priceCalculator.CalcPrice(_UnitPriceWithProps, EnumCalculationLevel.UNIPRICEWITHPROPS);

			CatPrice = priceCalculator.RoundPrice((PriceCalculationLevel)_BusinessCore.PriceModule.PriceCalculationLevels.FindByPrimaryKey(5), CatPrice);
			CatPrice = PriceCalculator.ApplyExtraPay(CatPrice, EnumCalculationLevel.UNIPRICEWITHPROPS, priceCalculator.ExtraPays);

			_PackingPrice = _UnitPriceWithProps.Copy();
			
			// The packing price is one unit's with-props price, or that price times
			// PiecesInPackage (e.g. 4.50 × 6 = 27.00) when only whole packages are sold and the
			// count is positive.
			if (Product.Product.OnlySellWholePackages && (Product.Product.PiecesInPackage > 0))
				_PackingPrice.Multiply(Product.Product.PiecesInPackage);
		}
	}
}
