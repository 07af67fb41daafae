/*
 * Drives the auction module inside a hosted Designer and checks what its grids, dialogs and
 * database rows show. Most tests start with OpenAuctions, which clears the stored login and
 * scripts the settings dialog, so the module opens with the site's categories. They then make
 * auctions from seeded products through AuctionCategory.CreateNewAuction, publish them with an
 * AukroConnector pointed at Shop.Connection.0's web address, buy on the site through designer.Buy
 * and turn the deals into orders with generateOrders. Dialog answers are set up before each action
 * with OnDialogs, whose returned list is compared with the expected captions. Module objects are
 * reached by reflection through Get, Listed, Headers and Cell. All tests share one designer and
 * database through the "Aukro designer" collection, and each test makes its own auctions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Modules.Aukro;
using Xunit;

namespace InShop.Tests.AukroModule
{
	/// <summary>
	/// The auction module's jobs in the Designer: its agendas opened from their tree items, auctions made from
	/// products for the products module, the deals of the site, the exchanges of its Aukce menu (publishing, download)
	/// run by the test host in the programs' layout, and the checks of the shop's settings on opening.
	/// </summary>
	[Collection("Aukro designer")]
	public class AukroModuleTests
	{
		public const string Seller = "inshop-test";
		readonly AukroDesigner designer;

		public AukroModuleTests(AukroDesigner designer)
		{
			this.designer = designer;
		}

		/// <summary>
		/// Reads product ids in ascending order and skips the first index rows, so the same index
		/// gives the same product in every test; index 2 gives the third product.
		/// </summary>
		Product SeededProduct(int index)
		{
			using (SqlConnection connection = new SqlConnection(AukroDesigner.ConnectionString(AukroDesigner.DatabaseName)))
			using (SqlCommand command = new SqlCommand("SELECT intIDProduct FROM Product ORDER BY intIDProduct", connection))
			{
				connection.Open();
				using (SqlDataReader reader = command.ExecuteReader())
				{
					// The results of these reads are ignored; if there are too few products, the
					// assertion below fails instead.
					for (int i = 0; i < index; i++)
						reader.Read();
					Assert.True(reader.Read());
					return new Product(designer.Core, reader.GetInt32(0));
				}
			}
		}

		/// <summary>
		/// The auctions agenda opened as at its first use: the account's settings it asks for filled in (the seller's
		/// login and the city new auctions are offered from), the site's categories taken into its tree.
		/// </summary>
		UserControl OpenAuctions()
		{
			// With the login cleared, opening the agenda has to ask for the account's settings,
			// which the handler below fills in.
			designer.SetLogin(null, null, null);
			// any other window is closed, and the auctions fail with its text
			List<string> dialogs = designer.OnDialogs(delegate(Form dialog)
			{
				// Any dialog other than the settings form is cancelled, which makes the opening
				// fail and shows up as an extra entry in the returned list.
				if (dialog.GetType().Name != "ProviderSettings")
				{
					dialog.DialogResult = DialogResult.Cancel;
					return true;
				}
				// Pairs of text box name and value, one row per field the settings form needs.
				string[,] fields = { { "txtUserName", Seller }, { "txtPassword", "Aukce-Test-1" }, { "txtWebAPIkey", "webapi-test-key" }, { "txtCity", "Praha" } };
				for (int i = 0; i < fields.GetLength(0); i++)
					AukroDesigner.All<TextBox>(dialog).Single(t => t.Name == fields[i, 0]).Text = fields[i, 1];
				AukroDesigner.All<Button>(dialog).Single(b => b.Name == "btnOK").PerformClick();
				return true;
			});
			UserControl module = designer.Open(151002);
			// Exactly one dialog, the settings form, may appear; an error or confirmation dialog
			// would add an entry and fail here.
			Assert.Equal(new[] { "Aukro" }, dialogs);
			return module;
		}

		/// <summary>A property of the module's objects (the module's assembly is loaded from the Modules folder).</summary>
		static object Get(object item, string name)
		{
			// Looks the property up on the runtime type, so no compile-time reference to the
			// module's types is needed; a wrong name makes GetProperty return null and the call
			// throw.
			return item.GetType().GetProperty(name).GetValue(item, null);
		}

		static System.Collections.Generic.IEnumerable<object> Listed(object codebook)
		{
			Quaretix.InShop.Designer.Modules.SortedCollection items = (Quaretix.InShop.Designer.Modules.SortedCollection)Get(codebook, "DataCollection");
			// Exposes the codebook's sorted collection by index, in the order the grid lists it,
			// so a position found here is also a grid row number.
			return Enumerable.Range(0, items.Count).Select(i => items[i]);
		}

		/// <summary>The column captions of a codebook's grid, in their order.</summary>
		static string[] Headers(object codebook)
		{
			DataGridView grid = (DataGridView)Get(codebook, "DataGrid");
			// Takes only the visible columns and sorts them by DisplayIndex, so the result is the
			// on-screen order, not the order of the Columns collection.
			return grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).Select(c => c.HeaderText).ToArray();
		}

		/// <summary>
		/// Linear search by the site's category id; it returns null if the category is missing, and
		/// callers use the result directly, so that case throws when they call it.
		/// </summary>
		static AuctionCategory Category(AuctionProvider provider, int idCategoryAukro)
		{
			for (int i = 0; i < provider.Categories.Count; i++)
				if ((provider.Categories[i] as AuctionCategory).IDCategory_Aukro == idCategoryAukro)
					return provider.Categories[i] as AuctionCategory;
			return null;
		}

		[Fact]
		public void AuctionsItemShowsTheSitesCategoriesAndTheShopsAuctions()
		{
			UserControl module = OpenAuctions();
			TreeView tree = AukroDesigner.All<TreeView>(module).First();
			Assert.Contains("Mobilní telefony", AukroDesigner.Nodes(tree.Nodes).Select(n => n.Text));

			Auction auction = Category((AuctionProvider)Get(module, "AuctionProvider"), 21).CreateNewAuction(SeededProduct(0));
			auction.Title = "Nabíječka do auta";
			auction.Save();
			object codebook = Get(module, "Codebook");
			// The grid is refreshed by reflection so the auction saved just above is listed.
			codebook.GetType().GetMethod("RefreshGrid").Invoke(codebook, null);
			Assert.Contains("Nabíječka do auta", Listed(codebook).Select(a => ((Auction)a).Title));
			Assert.Equal(new[] { "Stav", "Název", "Cena Kup teď", "Konec aukce" }, Headers(codebook));
		}

		[Fact]
		public void ProductsModuleMakesAnAuctionOfAProductInTheChosenCategory()
		{
			OpenAuctions();
			Product product = SeededProduct(1);
			// A manually filled collection holding the one product is what CreateAuctions receives
			// from the products module.
			ProductCollection products = new ProductCollection(designer.Core, "aukce");
			products.ManuallyFilled = true;
			products.Add(product);
			// the category chosen in the picker; no jump to the auctions afterwards
			List<string> dialogs = designer.OnDialogs(delegate(Form dialog)
			{
				// In the picker, selecting the node and returning OK chooses the category; every
				// other dialog gets No, which declines opening the auctions afterwards.
				if (dialog.GetType().Name == "AuctionCategorySelector")
				{
					TreeView tree = AukroDesigner.All<TreeView>(dialog).First();
					tree.SelectedNode = AukroDesigner.Nodes(tree.Nodes).Single(n => n.Text == "Mobilní telefony");
					dialog.DialogResult = DialogResult.OK;
				}
				else
					dialog.DialogResult = DialogResult.No;
				return true;
			});

			designer.Manager.InterModuleMethodInvoker.InvokeModuleMethod(AukroDesigner.AukroID, "CreateAuctions", products);

			AuctionProvider provider = new AukroBaseModule(designer.Core).GetAukroczProvider();
			// Two dialogs are expected: the category picker and the question that was answered No.
			Assert.Equal(2, dialogs.Count);
			Assert.True(provider.ProductInActiveAuction(product.IDProduct));
			Auction made = Enumerable.Range(0, provider.Auctions.Count).Select(i => (Auction)provider.Auctions[i]).Single(a => a.IDProduct == product.IDProduct);
			Assert.Equal(20, made.AuctionCategory.IDCategory_Aukro);
			// Making an auction from a product only prepares it; nothing is published to the site.
			Assert.Equal(Auction.STATUSPREPARING, made.Status);
		}

		/// <summary>
		/// A deal of the site made into its order (as "Stáhnout nové obchody" does): the deals item lists it with its order,
		/// and "Objednávky" lists that order in its default period, with its date, total and item, as the Designer's orders.
		/// </summary>
		[Fact]
		public void DealsItemShowsTheSitesDealsWithTheirOrders()
		{
			UserControl module = OpenAuctions();
			AuctionProvider provider = (AuctionProvider)Get(module, "AuctionProvider");
			AukroConnector connector = new AukroConnector(designer.Core, provider);
			// The connector needs the site address from the settings; without it the connector
			// would not reach the test site.
			connector.url = designer.Infrastructure.ConfigManager.ReadValue("Shop.Connection.0", "WWWAddress");
			AuctionCategory books = Category(provider, 30);
			Auction auction = books.CreateNewAuction(SeededProduct(2));
			auction.Title = "Kniha";
			auction.StartAmmount = 2;
			auction.BuyNowPrice = 120;
			auction.Save();
			string message;
			Assert.True(connector.getLogin(), connector.LastError);
			Assert.True(connector.vystavAukci(auction, out message), message);
			// The site's auction id is read from a fresh load of the auction by IDAuction, the
			// copy that vystavAukci stored.
			long deal = designer.Buy(new Auction(designer.Core, auction.IDAuction).IDProviderAuction, "kupujici2", 1);
			Assert.True(connector.generateOrders().Result);

			designer.Open(151003);
			Control deals = AukroDesigner.All<Control>(module).Single(c => c.GetType().Name == "AuctionDealCodebook");
			// The deal number from Buy is a long and the list's id is an int, so it is cast;
			// Single also checks the deal is listed once.
			AuctionDeal listed = Listed(deals).Cast<AuctionDeal>().Single(d => d.DealAukroID == (int)deal);
			Assert.True(listed.IDOrder > 0);
			Assert.Equal("Eva Malá", listed.Order.InvoiceAddress.Surname);
			Assert.Equal(new[] { "Aukce", "Kupující", "Počet", "Cena za kus", "Objednávka" }, Headers(deals));

			// The orders item is found by its tree id and shown through the manager; Pump then
			// lets the window process the opening before its control is read.
			Quaretix.InShop.Designer.Modules.Menu.TreeItemInfo item = designer.Manager.TreeItems.Items.Cast<Quaretix.InShop.Designer.Modules.Menu.TreeItemInfo>().Single(i => i.ItemID == 600000300);
			Assert.True(designer.Manager.ShowModule(item.ModuleID, item));
			AukroDesigner.Pump();
			Control orders = designer.Manager.GetModuleInfo(item.ModuleID).ModuleInstance.ClientInstance;
			Quaretix.InShop.Designer.Codebooks.BaseCodebook codebook = (Quaretix.InShop.Designer.Codebooks.BaseCodebook)Get(orders, "OrdersCodebook");
			// Pairs each order with its row index, using -1 for non-matches, so Single yields the
			// one grid row holding this order.
			int row = Listed(codebook).Select((o, i) => ((Order)o).IDOrder == listed.IDOrder ? i : -1).Single(i => i >= 0);
			Order order = listed.Order;
			Assert.Equal(DateTime.Today, order.CreatedOn.Date);
			Assert.Equal(120, order.MerchantPriceAndPaymentWithVAT);
			// The grid's text must equal the currency's own formatting of the same amount, so the
			// check does not depend on the culture.
			Assert.Equal(order.Currency.FormatPrice(order.MerchantPriceAndPayment), Cell(codebook, row, "merchantpriceandpayment"));
			codebook.DataGrid.ClearSelection();
			codebook.DataGrid.Rows[row].Selected = true;
			// the detail follows the selection after the codebook's timer (200 ms)
			for (int i = 0; i < 5; i++)
				AukroDesigner.Pump();
			Control detail = AukroDesigner.All<Control>(orders).Single(c => c.GetType().Name == "OrderDetail");
			// The detail's renderer is held in a private field, so it is read with non-public
			// instance binding flags.
			object renderer = detail.GetType().GetField("renderer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(detail);
			// The HTML is decoded first so that entity-encoded letters and the price text can be
			// compared as plain strings.
			string document = System.Net.WebUtility.HtmlDecode((string)Get(renderer, "InnerHTML"));
			Assert.Contains("Levandule", document);
			Assert.Contains("1 ks", document);
			Assert.Contains(order.Currency.FormatPrice(120), document);
			// the detail goes on past the document: the deal's auction site and its transaction
			Assert.Equal("ID: " + order.IDAuctionTransaction, AukroDesigner.All<LinkLabel>(detail).Single(c => c.Name == "lbAuctionTransaction").Text);
		}

		/// <summary>The deals of two buyers are not made into one order: the deals item says so and opens no order.</summary>
		[Fact]
		public void DealsOfTwoBuyersAreNotMadeIntoOneOrder()
		{
			UserControl module = OpenAuctions();
			AuctionProvider provider = (AuctionProvider)Get(module, "AuctionProvider");
			AukroConnector connector = new AukroConnector(designer.Core, provider);
			connector.url = designer.Infrastructure.ConfigManager.ReadValue("Shop.Connection.0", "WWWAddress");
			Auction auction = Category(provider, 30).CreateNewAuction(SeededProduct(3));
			auction.Title = "Atlas";
			auction.StartAmmount = 2;
			auction.BuyNowPrice = 90;
			auction.Save();
			string message;
			Assert.True(connector.getLogin(), connector.LastError);
			Assert.True(connector.vystavAukci(auction, out message), message);
			long id = new Auction(designer.Core, auction.IDAuction).IDProviderAuction;
			// Two buyers each take one of the two pieces, which gives two deals with different
			// buyers.
			long[] bought = { designer.Buy(id, "kupujici1", 1), designer.Buy(id, "kupujici2", 1) };
			Assert.True(connector.generateOrders().Result);

			designer.Open(151003);
			Quaretix.InShop.Designer.Codebooks.BaseCodebook deals = AukroDesigner.All<Quaretix.InShop.Designer.Codebooks.BaseCodebook>(module).Single(c => c.GetType().Name == "AuctionDealCodebook");
			deals.DataGrid.ClearSelection();
			// Selects the grid rows of both deals, so the menu action below gets both at once.
			foreach (int row in Listed(deals).Select((d, i) => bought.Contains(((AuctionDeal)d).DealAukroID) ? i : -1).Where(i => i >= 0))
				deals.DataGrid.Rows[row].Selected = true;
			List<string> dialogs = designer.OnDialogs(delegate(Form dialog)
			{
				dialog.DialogResult = DialogResult.Cancel;
				return true;
			});
			// "Vytvořit objednávky" of the grid's menu
			deals.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == designer.Infrastructure.LanguageManager.GetString(4314)).PerformClick();

			// The action's only dialog must be the one with string 4315, and no order is made from
			// the two deals.
			Assert.Equal(new[] { designer.Infrastructure.LanguageManager.GetString(4315) }, dialogs);
		}

		/// <summary>The text a codebook's grid shows in a row's column (its grid definition's name).</summary>
		static string Cell(Quaretix.InShop.Designer.Codebooks.BaseCodebook codebook, int row, string column)
		{
			// Finds the column's position in the grid definition by name and uses it as the cell
			// index, so it relies on the cells following the definition's order.
			int index = Enumerable.Range(0, codebook.DataGrid.GridDefinition.Columns.Count).Single(i => codebook.DataGrid.GridDefinition.Columns[i].Name == column);
			return Convert.ToString(codebook.DataGrid.Rows[row].Cells[index].FormattedValue);
		}

		[Fact]
		public void PublishingFromTheAuctionsMenuPutsThePreparedAuctionUpOnTheSite()
		{
			AuctionProvider provider = (AuctionProvider)Get(OpenAuctions(), "AuctionProvider");
			Auction auction = Category(provider, 30).CreateNewAuction(SeededProduct(3));
			auction.Title = "Sbírka básní";
			auction.StartAmmount = 1;
			auction.BuyNowPrice = 150;
			auction.Save();
			// auctions are published only of products the catalogue exchange has put on the shop's server
			using (SqlConnection connection = new SqlConnection(AukroDesigner.ConnectionString(AukroDesigner.DatabaseName)))
			using (SqlCommand command = new SqlCommand("UPDATE [ISObject] SET [datServerUpdating] = GETDATE() WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [Product])", connection))
			{
				connection.Open();
				command.ExecuteNonQuery();
			}

			// The host's output is passed as the assertion message, so a failure shows what the
			// exchange printed.
			string output = designer.RunHost("publish");

			Auction published = new Auction(designer.Core, auction.IDAuction);
			Assert.True(published.IDProviderAuction > 0, output);
			Assert.Equal(Auction.STATUSPUBLISHED, published.Status);
		}

		[Fact]
		public void VerifyingAllAuctionsListsTheAuctionsTheSiteRefusedWithItsReasons()
		{
			UserControl module = OpenAuctions();
			AuctionProvider provider = (AuctionProvider)Get(module, "AuctionProvider");
			string[] titles = { "Nabíječka do auta s prodlouženým kabelem a dvěma porty USB", "Držák telefonu do auta s magnetickým uchycením a otočným kloubem" };
			for (int i = 0; i < titles.Length; i++)
			{
				// Products 0 and 2 get titles longer than fifty characters, so the site refuses
				// both when they are verified.
				Auction auction = Category(provider, 21).CreateNewAuction(SeededProduct(2 * i));
				auction.Title = titles[i];
				auction.Save();
			}
			string header = null;
			string[] headers = null;
			string[][] rows = null;
			designer.OnDialogs(delegate(Form dialog)
			{
				// The results are copied while the dialog is still open, because the grid is gone
				// once the handler cancels it.
				Control results = AukroDesigner.All<Control>(dialog).FirstOrDefault(c => c.GetType().Name == "AuctionsResultCodebook");
				if (results != null)
				{
					header = (string)Get(results, "HeaderText");
					headers = Headers(results);
					rows = ((DataGridView)Get(results, "DataGrid")).Rows.Cast<DataGridViewRow>().Select(r => r.Cells.Cast<DataGridViewCell>()
						.Where(c => c.OwningColumn.Visible).OrderBy(c => c.OwningColumn.DisplayIndex).Select(c => Convert.ToString(c.Value)).ToArray()).ToArray();
				}
				dialog.DialogResult = DialogResult.Cancel;
				return true;
			});
			ToolStrip tools = (ToolStrip)Get(Get(module, "Codebook"), "ToolStrip");

			// Aukce -> Ověřit všechny aukce
			((ToolStripDropDownButton)tools.Items["btnAuctions"]).DropDownItems[1].PerformClick();
			AukroDesigner.Pump();

			Assert.Equal("Výsledky aukcí", header);
			Assert.Equal(new[] { "Název", "Chyba" }, headers);
			// Every refused auction must come with a reason from the site.
			Assert.All(rows, r => Assert.NotEmpty(r[1]));
			foreach (string title in titles)
				Assert.Contains(new[] { title, "Název aukce je delší než 50 znaků." }, rows);
		}

		/// <summary>"Uzavřít aukce" of an auction the site did not cancel (it refused the account's login): the auction stays published.</summary>
		[Fact]
		public void ClosingAnAuctionTheSiteDidNotCancelLeavesItPublished()
		{
			UserControl module = OpenAuctions();
			AuctionProvider provider = (AuctionProvider)Get(module, "AuctionProvider");
			AukroConnector connector = new AukroConnector(designer.Core, provider);
			connector.url = designer.Infrastructure.ConfigManager.ReadValue("Shop.Connection.0", "WWWAddress");
			Auction auction = Category(provider, 30).CreateNewAuction(SeededProduct(1));
			auction.Title = "Slovník";
			auction.StartAmmount = 1;
			auction.BuyNowPrice = 80;
			auction.Save();
			string message;
			Assert.True(connector.getLogin(), connector.LastError);
			Assert.True(connector.vystavAukci(auction, out message), message);

			Quaretix.InShop.Designer.Codebooks.BaseCodebook codebook = (Quaretix.InShop.Designer.Codebooks.BaseCodebook)Get(module, "Codebook");
			codebook.RefreshGrid();
			codebook.DataGrid.ClearSelection();
			codebook.DataGrid.Rows[Listed(codebook).Select((a, i) => ((Auction)a).IDAuction == auction.IDAuction ? i : -1).Single(i => i >= 0)].Selected = true;
			List<string> dialogs = designer.OnDialogs(delegate(Form dialog)
			{
				dialog.DialogResult = DialogResult.Yes;
				return true;
			});
			// The password is changed on the module's provider object, so the site refuses the
			// login when the close action runs; the finally block restores it for the later tests
			// that share this provider.
			provider.UserPassword = "Jine-Heslo-2";
			try
			{
				codebook.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == designer.Infrastructure.LanguageManager.GetString(4092)).PerformClick();
			}
			finally
			{
				provider.UserPassword = "Aukce-Test-1";
			}

			// The confirmation is answered Yes and then the module reports failure with string
			// 4465, in that order.
			Assert.Equal(new[] { designer.Infrastructure.LanguageManager.GetString(4341), designer.Infrastructure.LanguageManager.GetString(4465) }, dialogs);
			Assert.Equal(Auction.STATUSPUBLISHED, new Auction(designer.Core, auction.IDAuction).Status);
		}

		[Fact]
		public void DownloadingFromTheAuctionsMenuRunsTheExchange()
		{
			// Unlike OpenAuctions, this stores the full login first, so the exchange can log in
			// without any dialog.
			designer.SetLogin(Seller, "Aukce-Test-1", "webapi-test-key");

			string output = designer.RunHost("download");

			Assert.Contains("result=SUCCESS", output);
		}

		[Fact]
		public void OpeningWithoutTheSellersLoginAsksForItAndRefusesToConnect()
		{
			// With no login and every dialog cancelled, the settings are asked for and then the
			// module refuses to connect.
			designer.SetLogin(null, null, null);
			List<string> dialogs = designer.OnDialogs(delegate(Form dialog)
			{
				dialog.DialogResult = DialogResult.Cancel;
				return true;
			});

			designer.Open(151002);

			// the account's settings are asked for, then the module refuses to connect without them
			Assert.Equal(new[] { "Aukro", designer.Infrastructure.LanguageManager.GetString(4279) }, dialogs);
		}
	}
}
