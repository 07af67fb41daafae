using System;
using System.Drawing;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules.Aukro;
using Xunit;

namespace InShop.Tests.Aukro
{
	/// <summary>
	/// The auction service through AukroConnector: the provider's login, the verification of an
	/// auction's parameters with its fee, the auction picture within the site's size limit.
	/// </summary>
	[Collection("Aukro")]
	public class ConnectorTests
	{
		readonly AukroFixture fixture;
		readonly BusinessCore core;

		public ConnectorTests(AukroFixture fixture)
		{
			this.fixture = fixture;
			core = fixture.LoggedInCore();
		}

		AukroConnector Seller()
		{
			return fixture.Connector(core, AukroFixture.Provider(core, AukroFixture.Seller, AukroFixture.SellerPassword, AukroFixture.WebApiKey));
		}

		/// <summary>A phone of category 20 for 250 Kč Buy now, as the auction editor fills it.</summary>
		Auction Phone()
		{
			Auction auction = new Auction(core);
			auction.Title = "Mobilní telefon X1";
			auction.Description = "Nový telefon v krabici.";
			auction.SetPropertyValue(Auction.AUCTIONPARAM_CATEGORY, "20");
			auction.Duration = 2;
			auction.StartAmmount = 3;
			auction.BuyNowPrice = 250;
			auction.CountryIndex = 56;
			auction.City = "Praha";
			return auction;
		}

		[Fact]
		public void SellerLogsInAndAWrongOrMissingLoginIsRefused()
		{
			AukroConnector seller = Seller();
			Assert.True(seller.getLogin(), seller.LastError);

			AukroConnector wrong = fixture.Connector(core, AukroFixture.Provider(core, AukroFixture.Seller, "wrong", AukroFixture.WebApiKey));
			Assert.False(wrong.getLogin());
			Assert.Contains("heslo", wrong.LastError);

			// no password: the exchange's order action is skipped ("loginempty"), nothing is asked
			AukroConnector empty = fixture.Connector(core, AukroFixture.Provider(core, AukroFixture.Seller, null, AukroFixture.WebApiKey));
			Assert.False(empty.getLogin());
			Assert.Equal("loginempty", empty.LastError);
			Quaretix.InShop.AukroService.RequestResult orders = empty.generateOrders();
			Assert.False(orders.Result);
			Assert.Equal("loginempty", orders.Error);
		}

		[Fact]
		public void AuctionIsVerifiedWithItsFeeOnlyWithTheRequiredParametersOfItsCategory()
		{
			AukroConnector seller = Seller();
			Auction auction = Phone();
			float fee;
			string message;

			// the connector logs in by itself (the exchange's publish action does not call getLogin)
			Assert.False(seller.verifikujAukci(auction, out fee, out message));
			Assert.Contains("Stav", message);

			auction.SetPropertyValue(1001, "1");
			Assert.True(seller.verifikujAukci(auction, out fee, out message), message);
			Assert.Equal(3f, fee);
		}

		[Fact]
		public void ProductPictureIsStoredWithinTheSiteLimit()
		{
			Bitmap photo = new Bitmap(1600, 1200);
			Random random = new Random(1);
			for (int y = 0; y < photo.Height; y += 2)
				for (int x = 0; x < photo.Width; x += 2)
					photo.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));

			Auction auction = Phone();
			auction.SetPropertyValue(1001, "1");
			auction.Picture1 = photo;

			Assert.True(Convert.FromBase64String(auction.GetPropertyValue(Auction.AUCTIONPARAM_PICTURE1)).Length <= 50000);
			Assert.NotNull(auction.Picture1);
			float fee;
			string message;
			Assert.True(Seller().verifikujAukci(auction, out fee, out message), message);
			Assert.Equal(3.5f, fee);
		}
	}
}
