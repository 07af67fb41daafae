using System;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Modules.Aukro;
using Xunit;

namespace InShop.Tests.Aukro
{
	/// <summary>
	/// The auction jobs on the shop database: the provider's categories and attributes taken from the
	/// site, an auction made in a category, verified and published, and the orders made from its
	/// deals.
	/// </summary>
	[Collection("Aukro")]
	public class AuctionTests
	{
		readonly AukroFixture fixture;

		public AuctionTests(AukroFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>
		/// The shop's provider with the seller's login, brought up to date with the site as the
		/// Designer's auction module does when it opens (ModuleControl.UpdateProvidersData).
		/// </summary>
		AuctionProvider UpdatedProvider(BusinessCore core, out AukroConnector connector)
		{
			AuctionProvider provider = new AukroBaseModule(core).GetAukroczProvider();
			provider.UserName = AukroFixture.Seller;
			provider.UserPassword = AukroFixture.SellerPassword;
			provider.WebAPIkey = AukroFixture.WebApiKey;
			provider.PreferredCity = "Praha";
			provider.Save();

			connector = fixture.Connector(core, provider);
			Assert.True(connector.getLogin(), connector.LastError);
			if (provider.CategoryVersion != connector.getCatVer() || provider.AttributeVersion != connector.getAtrVer())
			{
				connector.aktualizujKategorie();
				provider.CategoryVersion = connector.getCatVer();
				connector.aktualizujSeznamAtributu();
				provider.AttributeVersion = connector.getAtrVer();
				provider.Save();
			}
			connector.RepairAuctionProperties();
			return provider;
		}

		static AuctionCategory Category(AuctionProvider provider, int idCategoryAukro)
		{
			for (int i = 0; i < provider.Categories.Count; i++)
			{
				AuctionCategory category = provider.Categories[i] as AuctionCategory;
				if (category.IDCategory_Aukro == idCategoryAukro)
					return category;
			}
			return null;
		}

		/// <summary>
		/// A phone auction made in the provider's category 20 (its "Stav" attribute defaulted to new)
		/// and published the way the exchange's publish action does it: every new auction verified,
		/// then published.
		/// </summary>
		Auction PublishedPhone(BusinessCore core, AuctionProvider provider, AukroConnector connector)
		{
			AuctionCategory phones = Category(provider, 20);
			Assert.Equal("Mobilní telefony", phones.Name);
			AttributeColumn state = phones.AllAttributes.FindAttributeByID(1001);
			Assert.Equal(2, state.Options.Count);
			state.DefaultValue = "1";
			state.Save();

			Auction auction = phones.CreateNewAuction(null);
			auction.Title = "Mobilní telefon X1";
			auction.Description = "Nový telefon v krabici.";
			auction.StartAmmount = 3;
			auction.BuyNowPrice = 250;
			auction.Save();
			Assert.Equal("Elektronika|Telefony|Mobilní telefony", auction.CategoryPath);

			AuctionCollection auctions = provider.Auctions.GetNewAuctions();
			Assert.NotEqual(0, auctions.Count);
			for (int i = 0; i < auctions.Count; i++)
			{
				float fee;
				string message;
				Auction listed = auctions[i] as Auction;
				Assert.True(connector.verifikujAukci(listed, out fee, out message), message);
				Assert.True(connector.vystavAukci(listed, out message), message);
			}
			Assert.Equal(0, provider.Auctions.GetNewAuctions().Count);
			return new Auction(core, auction.IDAuction);
		}

		[Fact]
		public void AuctionMadeInACategoryIsPublishedAndFollowed()
		{
			BusinessCore core = fixture.LoggedInCore();
			AukroConnector connector;
			AuctionProvider provider = UpdatedProvider(core, out connector);

			Auction published = PublishedPhone(core, provider, connector);
			Assert.Equal(Auction.STATUSPUBLISHED, published.Status);
			Assert.True(published.IDProviderAuction > 0);
			Assert.Equal(3, published.QuantityAct);
			Assert.Equal(250, published.PriceBuyNow);
			Assert.Contains(published.IDAuction, Ids(provider.Auctions.GetPublishedAuctions()));

			// a buyer takes two pieces on the site; the state read back is stored with the auction
			fixture.Buy(published.IDProviderAuction, "kupujici1", 2);
			Assert.True(connector.updateOnLocalAndServer(published));
			Assert.Equal(1, new Auction(core, published.IDAuction).QuantityAct);

			// cancelled on the site, the auction ends; a second cancel is refused with the site's reason
			Assert.True(connector.cancelAuction(published));
			Assert.True(connector.updateOnLocalAndServer(published));
			Assert.Equal(Auction.STATUSFINISHED, new Auction(core, published.IDAuction).Status);
			Assert.False(connector.cancelAuction(published));
			Assert.Contains("skončila", published.CancelMessage);
		}

		static System.Collections.Generic.List<int> Ids(AuctionCollection auctions)
		{
			System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
			for (int i = 0; i < auctions.Count; i++)
				ids.Add((auctions[i] as Auction).IDAuction);
			return ids;
		}

		[Fact]
		public void DealsOfAPublishedAuctionBecomeOrders()
		{
			BusinessCore core = fixture.LoggedInCore();
			AukroConnector connector;
			AuctionProvider provider = UpdatedProvider(core, out connector);
			Auction published = PublishedPhone(core, provider, connector);
			long deal = fixture.Buy(published.IDProviderAuction, "kupujici1", 2);

			Quaretix.InShop.AukroService.RequestResult orders = connector.generateOrders();
			Assert.True(orders.Result, orders.Error);
			AuctionDeal won = new AuctionDeal(core, provider.IDProvider, (int)deal);
			Assert.Equal(EnumDealType.WIN, won.EventType);
			Assert.Equal(published.IDAuction, won.IDAuction);
			Order order = won.Order;
			Assert.Equal(provider.IDProvider, order.IDAuctionProvider);
			Assert.Equal((int)deal, order.IDAuctionTransaction);
			Assert.Equal("Jan Novák", order.InvoiceAddress.Surname);
			Assert.Equal(2, ((OrderedProduct)order.OrderedProducts[0]).Pieces);
			Assert.Equal(250, ((OrderedProduct)order.OrderedProducts[0]).PiecePriceWithVAT);

			// a second run makes no second order of the same deal
			Assert.True(connector.generateOrders().Result);
			Assert.Equal(order.IDOrder, new AuctionDeal(core, provider.IDProvider, (int)deal).IDOrder);
		}
	}
}
