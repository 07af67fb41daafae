/*
 * Checks the price arithmetic on objects built against a core with no database. It covers net
 * prices turned into gross by a VAT rate, percentage discounts worked out on a price and summed
 * into it, and surcharges computed from a price and added to a total only at their calculation
 * level. It also covers discount validity dates and rounding to a currency step. Discounts and
 * surcharge definitions are built from attribute objects, the way cached objects are restored, and
 * int.MinValue stands for a side of a price that is not set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.MicroCore;
using Quaretix.InShop.MicroCore.Catalogue.Prices;
using Quaretix.InShop.Modules.PriceModule;
using Xunit;

namespace InShop.Tests.BusinessLayer
{
	/// <summary>
	/// Prices as PricesForProductPart builds them: a net price given VAT, discounts worked out on
	/// it, surcharges worked out from it and added at their calculation level, and rounding.
	/// </summary>
	public class PriceCalculationTests
	{
		/// <summary>
		/// xUnit creates a new class instance for every test, so each test gets its own core and
		/// temporary folder.
		/// </summary>
		private readonly BusinessCore _Core = CoreFixture.NewCore();

		// A discount as it comes back from the cache (the way collections restore their items).
		private Discount NewDiscount(EnumDiscountType type, double value, bool absolute, DateTime validThru)
		{
			DiscountAttributes a = new DiscountAttributes();
			a.DiscountType = (short)type;
			a.Value = value;
			// A percentage discount gets no gross value (int.MinValue), while an absolute one
			// carries the same amount on both sides.
			a.ValueWithVat = absolute ? value : int.MinValue;
			a.IsAbsolute = absolute;
			// Starting ten days back keeps the start date out of the way, so the validity tests
			// vary only ValidThru, where DateTime.MinValue means no end date.
			a.ValidSince = DateTime.Now.AddDays(-10);
			a.ValidThru = validThru;
			return new Discount(_Core, new ObjectAttributes(a));
		}

		private CalcPrice NetPrice(double net, CountryVATRate rate)
		{
			CalcPrice price = new CalcPrice(_Core, (Currency)null, rate);
			price.Value = net;
			// Marking the gross side unset makes CalculatePricesForVat derive it from the net:
			// 1000 at 21 % gives 1210.
			price.ValueWithVat = int.MinValue;
			price.CalculatePricesForVat(rate);
			return price;
		}

		[Fact]
		public void DiscountedPriceWithSurchargeForTheOrderedAmount()
		{
			CountryVATRate vat21 = CoreFixture.VatRate(_Core, 1, 21);
			CalcPrice price = NetPrice(1000, vat21);
			Assert.Equal(1210, price.ValueWithVat, 6);

			// 10 % discount worked out on the price (PriceCalculator adds it to the price).
			CalcDiscount discount = price.ApplyDiscount(NewDiscount(EnumDiscountType.ACTION, 10, false, DateTime.MinValue), vat21);
			// The discount comes back as a negative amount, 10 % of 1000 = -100, and AddValues
			// sums it into both sides, giving 900 net and 900 × 1.21 = 1089 gross.
			Assert.Equal(-100, discount.Value, 6);
			price.AddValues(discount.Value, discount.ValueWithVat);
			Assert.Equal(900, price.Value, 6);
			Assert.Equal(1089, price.ValueWithVat, 6);

			// 5 % surcharge (type 101) on the discounted price, for 3 pieces, added to the sum of
			// the products.
			ExtraPay extraPay = new ExtraPay();
			extraPay.ExtraPayDef = NewDiscount(EnumDiscountType.EXTRAPAY_1, 5, false, DateTime.MinValue);
			extraPay.IncludeAt = ExtraPay.EnumExtraPayInclude.SUMPRODUCTSPRICE;
			extraPay.Amount = 3;
			// The surcharge is computed from the discounted unit price and not multiplied by
			// Amount: 5 % of 900 = 45, with gross 45 × 1.21 = 54.45.
			extraPay.CalcInitPrice(price);
			Assert.Equal(45, extraPay.Value, 6);
			Assert.Equal(54.45, extraPay.ValueWithVat, 6);

			// The cart total of the three pieces is 3 × 900 = 2700 net. Applying at UNITPRICE
			// leaves it unchanged for this surcharge included at SUMPRODUCTSPRICE, while applying
			// at CARTBASEPRICE adds 3 × 45 = 135, giving 2835.
			CalcPrice cart = NetPrice(2700, vat21);
			List<ExtraPay> extraPays = new List<ExtraPay>();
			extraPays.Add(extraPay);
			PriceCalculator.ApplyExtraPay(cart, EnumCalculationLevel.UNITPRICE, extraPays);
			Assert.Equal(2700, cart.Value, 6);
			PriceCalculator.ApplyExtraPay(cart, EnumCalculationLevel.CARTBASEPRICE, extraPays);
			Assert.Equal(2835, cart.Value, 6);
		}

		[Fact]
		public void SurchargeFollowsOnlyTheDiscountsItIsSetFor()
		{
			CountryVATRate vat21 = CoreFixture.VatRate(_Core, 1, 21);
			CalcPrice price = NetPrice(1000, vat21);
			// The discount is computed but not added to the price, so both surcharges below start
			// from 5 % of 1000 = 50.
			CalcDiscount discount = price.ApplyDiscount(NewDiscount(EnumDiscountType.ACTION, 10, false, DateTime.MinValue), vat21);

			ExtraPay productOnly = new ExtraPay();
			productOnly.ExtraPayDef = NewDiscount(EnumDiscountType.EXTRAPAY_2, 5, false, DateTime.MinValue);
			productOnly.ApplyOnDiscounts = ExtraPay.EnumExtraPayApplyDiscount.PRODUCTDISCOUNTS;
			productOnly.CalcInitPrice(price);
			ExtraPay volumeOnly = new ExtraPay();
			volumeOnly.ExtraPayDef = NewDiscount(EnumDiscountType.EXTRAPAY_3, 5, false, DateTime.MinValue);
			volumeOnly.ApplyOnDiscounts = ExtraPay.EnumExtraPayApplyDiscount.VOLUMEDISCOUNTS;
			volumeOnly.CalcInitPrice(price);

			PriceCalculator calculator = new PriceCalculator(_Core);
			calculator.ExtraPays = new List<ExtraPay>(new ExtraPay[] { productOnly, volumeOnly });
			// Passing the ACTION discount on to the surcharges lowers only the one set for product
			// discounts, to 5 % of 900 = 45; the one set for volume discounts keeps 50.
			calculator.ApplyDiscountOnExtraPay(discount, EnumCalculationLevel.UNITPRICE);

			Assert.Equal(45, productOnly.Value, 6);
			Assert.Equal(50, volumeOnly.Value, 6);
		}

		[Fact]
		public void ExpiredDiscountIsNotApplied()
		{
			CountryVATRate vat21 = CoreFixture.VatRate(_Core, 1, 21);
			CalcPrice price = NetPrice(1000, vat21);

			// ApplyDiscount returns null for a discount it does not apply. A ValidThru of
			// yesterday is expired, while one of today's date still applies, so the end date
			// includes its whole day.
			Assert.Null(price.ApplyDiscount(NewDiscount(EnumDiscountType.ACTION, 10, false, DateTime.Now.Date.AddDays(-1)), vat21));
			Assert.NotNull(price.ApplyDiscount(NewDiscount(EnumDiscountType.ACTION, 10, false, DateTime.Now.Date), vat21));
		}

		// A discount without an end date is not valid before its start.
		[Fact]
		public void DiscountStartingTomorrowIsNotValidYet()
		{
			DiscountAttributes a = new DiscountAttributes();
			a.DiscountType = (short)EnumDiscountType.ACTION;
			a.Value = 10;
			a.ValidSince = DateTime.Now.AddDays(1);
			// There is no end date here, so only the start date decides validity.
			a.ValidThru = DateTime.MinValue;
			Assert.False(new Discount(_Core, new ObjectAttributes(a)).IsValidDiscount());
		}

		[Fact]
		public void MovingToAnotherVatRateKeepsTheNetPrice()
		{
			CountryVATRate vat21 = CoreFixture.VatRate(_Core, 1, 21);
			CountryVATRate vat15 = CoreFixture.VatRate(_Core, 2, 15);
			CalcPrice price = NetPrice(1000, vat21);

			// Recalculating for 15 % keeps the net at 1000 and gives a gross of 1150.
			price.CalculatePricesForVat(vat15);
			Assert.Equal(1000, price.Value, 6);
			Assert.Equal(1150, price.ValueWithVat, 6);

			// A gross-only price keeps its net value as well.
			CalcPrice gross = new CalcPrice(_Core, (Currency)null, vat21);
			// With only the gross set, the net is derived back: 1210 / 1.21 = 1000.
			gross.Value = int.MinValue;
			gross.ValueWithVat = 1210;
			gross.CalculatePricesForVat(vat21);
			Assert.Equal(1000, gross.Value, 6);
		}

		[Theory]
		[InlineData(CalcPrice.EnumRoundType.CEILING, 10.01, 10.5)]
		[InlineData(CalcPrice.EnumRoundType.CEILING, 10.5, 10.5)]
		[InlineData(CalcPrice.EnumRoundType.FLOOR, 10.49, 10.0)]
		[InlineData(CalcPrice.EnumRoundType.ROUND, 10.3, 10.5)]
		public void PricesRoundToTheCurrencyStep(CalcPrice.EnumRoundType roundType, double value, double expected)
		{
			// With a step of 0.5, CEILING raises 10.01 to 10.5 and keeps 10.5, FLOOR lowers 10.49
			// to 10.0, and ROUND takes 10.3 to the nearer 10.5. Both rounding methods must agree
			// on every case.
			Assert.Equal(expected, CalcPrice.RoundValue(value, roundType, 0.5), 9);
			Assert.Equal(expected, CalcPrice.RoundValueEx(value, roundType, 0.5), 9);
		}

		[Fact]
		public void UnsetPriceIsNotRounded()
		{
			// int.MinValue, the unset marker, passes through RoundValueEx unchanged instead of
			// being rounded.
			Assert.Equal(int.MinValue, CalcPrice.RoundValueEx(int.MinValue, CalcPrice.EnumRoundType.CEILING, 0.5));
		}

		// The level's setting "Type[Assembly];..." names the payment plug-ins; entries whose type
		// is missing or does not implement the plug-in interface are skipped.
		[Fact]
		public void PaymentPluginIsFoundFromTheLevelSetting()
		{
			// The level is created through a non-public constructor that takes the core.
			PriceCalculationLevel level = (PriceCalculationLevel)Activator.CreateInstance(typeof(PriceCalculationLevel),
				BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { _Core }, null);

			level.strExternalModules = "Quaretix.InShop.Modules.InshopPaymentPluginInterface.NoSuchPlugin[Quaretix.InShop.Modules.InshopPaymentPluginInterface]";
			// A single entry naming a type that does not exist is skipped, leaving no plug-in
			// defined. Adding a second, valid entry after the semicolon makes the check succeed.
			Assert.False(level.IsDefinedExternalModule());

			level.strExternalModules = "Quaretix.InShop.Modules.InshopPaymentPluginInterface.NoSuchPlugin[Quaretix.InShop.Modules.InshopPaymentPluginInterface];"
				+ "Quaretix.InShop.Modules.InshopPaymentPluginInterface.PayPluginExample[Quaretix.InShop.Modules.InshopPaymentPluginInterface]";
			Assert.True(level.IsDefinedExternalModule());
		}

		[Fact]
		public void GrossOnlyPriceMovedToAnotherVatRateKeepsTheNetPrice()
		{
			CountryVATRate vat21 = CoreFixture.VatRate(_Core, 1, 21);
			CountryVATRate vat15 = CoreFixture.VatRate(_Core, 2, 15);
			CalcPrice gross = new CalcPrice(_Core, (Currency)null, vat21);
			gross.Value = int.MinValue;
			gross.ValueWithVat = 1210;

			// The gross 1210 at 21 % moves to 15 % through its net of 1000, giving 1150, and the
			// net is checked only to one decimal place.
			gross.CalculatePricesForVat(vat15);
			Assert.Equal(1150, gross.ValueWithVat, 6);
			Assert.Equal(1000, gross.Value, 1);
		}
	}
}
