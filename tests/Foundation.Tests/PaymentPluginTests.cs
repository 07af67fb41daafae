/*
 * Loads the example payment plugin by assembly and type name and checks its price recalculation.
 * Input fills one order price, 8000 without VAT and 9680 with 21 % VAT, and passes on the given
 * order parameters. The plugin reads a coupon from orderparam_kupon.
 */
using System;
using System.Collections;
using System.Reflection;
using Quaretix.InShop.Modules.InshopPaymentPluginInterface;
using Xunit;

namespace InShop.Tests.Foundation
{
	public class PaymentPluginTests
	{
		// As the price calculation level loads a configured "Type[Assembly]" entry.
		static IInshopPaymentPluginInterface LoadExample()
		{
			Type tp = Assembly.Load("Quaretix.InShop.Modules.InshopPaymentPluginInterface").GetType("Quaretix.InShop.Modules.InshopPaymentPluginInterface.PayPluginExample");
			// With true, GetInterface ignores case in the interface's full name; it returns null
			// when the type does not implement the interface.
			Assert.NotNull(tp.GetInterface(typeof(IInshopPaymentPluginInterface).ToString(), true));
			// The as cast gives null instead of throwing if the created object is not a plugin.
			return Activator.CreateInstance(tp) as IInshopPaymentPluginInterface;
		}

		static PluginInputParams Input(Hashtable args)
		{
			PluginInputParams p = new PluginInputParams();
			p.Price = 8000;
			p.PriceWithVat = 9680;
			p.VatRate = 21;
			p.InputActionParams = args;
			return p;
		}

		[Fact]
		public void CouponSetsThePrice()
		{
			Hashtable args = new Hashtable();
			args["orderparam_kupon"] = "JARO";
			PluginOutput o = LoadExample().ReCalcPrices(1, Input(args));

			Assert.Equal(5000, o.Price);
			// 6050 is 5000 plus 21 % VAT, compared to six decimal places.
			Assert.Equal(6050, o.PriceWithVat, 6);
		}

		[Fact]
		public void NoOrEmptyCouponKeepsThePrices()
		{
			IInshopPaymentPluginInterface plugin = LoadExample();
			Hashtable empty = new Hashtable();
			empty["orderparam_kupon"] = "";

			// Both a missing key and an empty coupon must leave both prices unchanged.
			foreach (Hashtable args in new[] { new Hashtable(), empty })
			{
				PluginOutput o = plugin.ReCalcPrices(1, Input(args));
				Assert.Equal(8000, o.Price);
				Assert.Equal(9680, o.PriceWithVat);
			}
		}
	}
}
