/*
 * Checks that the surcharges of an ordered product survive a round trip through its ExtraPay text.
 * Assigning a list to ExtraPayXml writes the text, and assigning that text to ExtraPay on another
 * product makes ExtraPayXml parse it back into a list with sums per surcharge type.
 */
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules.PriceModule;
using Xunit;

namespace InShop.Tests.BusinessLayer
{
	/// <summary>
	/// Surcharges kept with an ordered product as XML text, read back into sums per surcharge type.
	/// </summary>
	public class ExtraPayTests
	{
		private readonly BusinessCore _Core = CoreFixture.NewCore();

		[Fact]
		public void SurchargesSurviveTheXmlOfTheOrderedProduct()
		{
			ExtraPay.OrderExtraPaylist list = new ExtraPay.OrderExtraPaylist();
			list.Add(new ExtraPay.OrderExtraPay(101, 10, 12.1));
			list.Add(new ExtraPay.OrderExtraPay(102, 5, 6.05));
			list.Add(new ExtraPay.OrderExtraPay(101, 1.5, 1.815));

			OrderedProductBase written = new OrderedProductBase(_Core);
			written.ExtraPayXml = list;

			OrderedProductBase read = new OrderedProductBase(_Core);
			read.ExtraPay = written.ExtraPay;

			Assert.Equal(3, read.ExtraPayXml.Count);
			Assert.Equal(102, read.ExtraPayXml[1].IDExtraPayType);
			// The two type-101 entries add up: 10 + 1.5 = 11.5 net and 12.1 + 1.815 = 13.915 with
			// VAT. Type 103 has no entry and sums to 0.
			Assert.Equal(11.5, read.ExtraPayXml.Sum_101, 9);
			Assert.Equal(13.915, read.ExtraPayXml.SumWithVat_101, 9);
			Assert.Equal(5, read.ExtraPayXml.Sum_102, 9);
			Assert.Equal(0, read.ExtraPayXml.Sum_103, 9);
			// The totals cover all types: 11.5 + 5 = 16.5 net and 13.915 + 6.05 = 19.965 with VAT.
			Assert.Equal(16.5, read.ExtraPayXml.Sum, 9);
			Assert.Equal(19.965, read.ExtraPayXml.SumWithVat, 9);
		}

		[Fact]
		public void NewTextReplacesTheParsedSurcharges()
		{
			OrderedProductBase product = new OrderedProductBase(_Core);
			// With no text set yet, the parsed list is empty rather than null.
			Assert.Equal(0, product.ExtraPayXml.Count);

			product.ExtraPay = "<EXTRAPAYS><EXTRAPAY type=\"103\" value=\"2.5\" valuewithvat=\"3\" /></EXTRAPAYS>";
			Assert.Equal(2.5, product.ExtraPayXml.Sum_103, 9);
		}
	}
}
