using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.ShopManager;
using Xunit;

namespace InShop.Tests.Catalogue
{
	/// <summary>
	/// The catalogue's pages of the shop: DoChangeLevel shows a level's product list (productlist.ascx), its link
	/// DoViewProductDetail the product's detail (productdetail.ascx), both in the catalogue's layout with the category
	/// list of the left bar; the catalogue module answers their tags from the installed start data (the categories Nářadí
	/// and Rostliny of Zahrada, 10 % off the tools).
	/// </summary>
	public class CatalogueTests : IClassFixture<CatalogueSite>
	{
		readonly CatalogueSite site;

		public CatalogueTests(CatalogueSite site)
		{
			this.site = site;
		}

		/// <summary>The inner HTML of the page's element with the id (elements holding no nested element of their kind).</summary>
		static string Element(string html, string tag, string id)
		{
			Match match = Regex.Match(html, "<" + tag + " id=\"" + id + "\">(.*?)</" + tag + ">", RegexOptions.Singleline);
			Assert.True(match.Success, id + " missing in " + html);
			return match.Groups[1].Value.Trim();
		}

		/// <summary>The products of the page's list: name, catalogue number and price of each row.</summary>
		static string[] Products(string html)
		{
			ArrayList rows = new ArrayList();
			foreach (Match row in Regex.Matches(html, "<tr class=\"product\"><td class=\"name\"><a [^>]*>(.*?)</a></td><td class=\"number\">(.*?)</td><td class=\"price\">(.*?)</td></tr>"))
				rows.Add(row.Groups[1].Value + " " + row.Groups[2].Value + " " + row.Groups[3].Value);
			return (string[])rows.ToArray(typeof(string));
		}

		/// <summary>The link of the page whose text is given.</summary>
		static string Link(string html, string text)
		{
			Match match = Regex.Match(html, "<a [^>]*href=\"([^\"]*)\"[^>]*>" + Regex.Escape(text) + "</a>");
			Assert.True(match.Success, text + " missing in " + html);
			return HttpUtility.HtmlDecode(match.Groups[1].Value);
		}

		int Level(string externalID)
		{
			return Convert.ToInt32(site.Scalar("SELECT L.intIDLevel FROM [Level] L INNER JOIN ISObject ISO ON ISO.intIDISObject = L.intIDISObject WHERE ISO.strExternalID = @externalID", new SqlParameter("@externalID", externalID)));
		}

		string LevelPage(HttpClient browser, string externalID)
		{
			return site.Get(browser, new UrlBuilder("DoChangeLevel", new Hashtable { { "level", Level(externalID) } }).Url);
		}

		[Fact]
		public void CategoryPageListsTheCategoriesAndTheProductsOfTheLevelWithTheirPrices()
		{
			using (HttpClient browser = CatalogueSite.Browser())
			{
				string html = LevelPage(browser, "TOOLS");

				Assert.Equal("Nářadí", Element(html, "h2", "level"));
				Assert.Equal(new string[] { "Hrábě HRA-01 359 Kč", "Zahradní nůžky NUZ-01 1089 Kč" }, Products(html));

				// the left bar: the department's categories and theirs, each a link to its product list
				string categories = Element(html, "div", "leftbar");
				Assert.Equal("/scripts/shop.aspx?action=DoChangeLevel&level=" + Level("GARDEN"), Link(categories, "Zahrada"));
				html = site.Get(browser, Link(categories, "Rostliny"));
				Assert.Equal("Rostliny", Element(html, "h2", "level"));
				Assert.Contains("<link href=\"/layout/schemata/default/schema.css\" type=\"text/css\" rel=\"stylesheet\" title=\"InShop\" />", html);
			}
		}

		[Fact]
		public void ProductDetailOfTheListsLinkShowsTheProductWithItsCatalogueAndDiscountedPrices()
		{
			using (HttpClient browser = CatalogueSite.Browser())
			{
				string html = site.Get(browser, Link(LevelPage(browser, "TOOLS"), "Zahradní nůžky"));

				Assert.Equal("Zahradní nůžky", Element(html, "h2", "name"));
				Assert.Equal("NUZ-01", Element(html, "p", "number"));
				Assert.Equal("Nůžky na živý plot", Element(html, "p", "description"));
				// net 1000 Kč with 21 % VAT, 10 % off
				Assert.Equal("1210 Kč", Element(html, "p", "catalogueprice"));
				Assert.Equal("1089 Kč", Element(html, "p", "price"));
				Assert.Equal("900 Kč", Element(html, "p", "pricewithoutvat"));
				Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Element(html, "p", "added"));
				Assert.Equal("Skladem", Element(html, "p", "stock"));
			}
		}

		/// <summary>The detail's price of Zahradní nůžky, as the browser's visitor sees it.</summary>
		string ShearsPrice(HttpClient browser)
		{
			return Element(site.Get(browser, Link(LevelPage(browser, "TOOLS"), "Zahradní nůžky")), "p", "price");
		}

		/// <summary>A browser logged in through the web administration's login form.</summary>
		HttpClient LogIn(string userName, string password)
		{
			HttpClient browser = CatalogueSite.Browser();
			string login = site.Get(browser, "scripts/shop.aspx?action=WebAdmin");
			Dictionary<string, string> fields = new Dictionary<string, string> { { "username", userName }, { "password", password } };
			foreach (Match input in Regex.Matches(login, "<input (?=[^>]*type=\"hidden\")[^>]*name=\"([^\"]*)\"[^>]*value=\"([^\"]*)\""))
				fields[input.Groups[1].Value] = HttpUtility.HtmlDecode(input.Groups[2].Value);
			Uri page = new Uri(new Uri(Regex.Match(login, "<base href=\"([^\"]*)\"").Groups[1].Value), HttpUtility.HtmlDecode(Regex.Match(login, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value));
			Assert.True(browser.PostAsync(page, new FormUrlEncodedContent(fields)).Result.IsSuccessStatusCode);
			return browser;
		}

		const int Customers = 1002, AccountGroups = 2008;

		/// <summary>
		/// In the Designer: a customer with his password added in Zákazníci, then a group added in Skupiny zákazníků with
		/// the discount entered (none: the field left empty) and saved, and the customer put into it from the group's card
		/// (Zobrazit účty v této skupině, Přidat, the customer picked).
		/// </summary>
		static void MemberOfANewGroup(string username, string group, double? discount)
		{
			using (CatalogueDesigner designer = new CatalogueDesigner())
			{
				BaseCodebook accounts = (BaseCodebook)designer.Open(Customers);
				((ToolStripDropDownButton)accounts.ToolStrip.Items["btnAddCombo"]).DropDownItems[0].PerformClick();
				CatalogueDesigner.Pump();
				MasterEditForm form = Application.OpenForms.OfType<MasterEditForm>().Single();
				CatalogueDesigner.Find<AVLabeledEdit>(form.ClientUserControl, "leUsername").Text = username;
				CatalogueDesigner.Find<AVLabeledEdit>(form.ClientUserControl, "lePassword").Text = "Heslo-1";
				CatalogueDesigner.Find<TextBox>(form.ClientUserControl, "tbSurname").Text = "Lípa";
				CatalogueDesigner.Find<AVLabeledEdit>(form.ClientUserControl, "leCompanyName").Text = username + " s.r.o.";
				((IMasterEditForm)form).Save();
				form.ForceClose();

				BaseCodebook groups = designer.Open(AccountGroups).Controls.OfType<BaseCodebook>().Single(c => c.Visible);
				groups.ToolStrip.Items["btnAdd"].PerformClick();
				CatalogueDesigner.Pump();
				form = Application.OpenForms.OfType<MasterEditForm>().Single();
				CatalogueDesigner.Find<AVLabeledEdit>(form.ClientUserControl, "leName").Text = group;
				if (discount.HasValue)
					CatalogueDesigner.Find<LabeledCurrencyEdit>(form.ClientUserControl, "leDiscount").Value = discount.Value;
				((IMasterEditForm)form).Save();
				int members = -1;
				string outside = null;
				CatalogueDesigner.WhenShown(dialog =>
				{
					BaseCodebook codebook = ((MasterModalDialog)dialog).Codebook;
					CatalogueDesigner.WhenShown(picker =>
					{
						BaseCodebook customers = ((MasterModalDialog)picker).Codebook;
						customers.DataGrid.ClearSelection();
						customers.DataGrid.Rows[Enumerable.Range(0, customers.DataCollection.Count).Single(i => ((Account)customers.DataCollection[i]).Username == username)].Selected = true;
						// OK and Storno show within the dialog, where the user clicks them
						foreach (Button button in new[] { picker.AcceptButton, picker.CancelButton })
						{
							Rectangle bounds = picker.RectangleToClient(button.RectangleToScreen(button.ClientRectangle));
							if (!button.Visible || !picker.ClientRectangle.Contains(bounds))
								outside = button.Text + " " + bounds + " outside " + picker.ClientRectangle;
						}
						((Button)picker.AcceptButton).PerformClick();
					});
					codebook.ToolStrip.Items["btnAdd"].PerformClick();
					members = codebook.DataGrid.RowCount;
				});
				Button show = CatalogueDesigner.Find<Button>(form.ClientUserControl, "btnShowAccounts");
				Assert.Equal("Zobrazit účty v této skupině", show.Text);
				show.PerformClick();
				Assert.Null(outside);
				Assert.Equal(1, members);
				form.ForceClose();
			}
		}

		[Fact]
		public void AGroupsDiscountLowersTheMembersPricesOnly()
		{
			MemberOfANewGroup("lipa", "VIP Lipa", 20);
			using (HttpClient visitor = CatalogueSite.Browser())
			using (HttpClient member = LogIn("lipa", "Heslo-1"))
			using (HttpClient admin = LogIn("admin", "demo"))
			{
				// 20 % off for the member; the administrator outside the group and the visitor keep the tools' 10 % off
				Assert.Equal("968 Kč", ShearsPrice(member));
				Assert.Equal("1089 Kč", ShearsPrice(admin));
				Assert.Equal("1089 Kč", ShearsPrice(visitor));
			}
		}

		[Fact]
		public void AGroupSavedWithAnEmptyDiscountLeavesTheMembersPrices()
		{
			MemberOfANewGroup("habr", "Bez slevy", null);
			// no discount of the plants' level either: Levandule keeps its price
			using (HttpClient member = LogIn("habr", "Heslo-1"))
				Assert.Equal(new string[] { "Levandule LEV-01 120 Kč" }, Products(LevelPage(member, "PLANTS")));
		}

		[Fact]
		public void PricesAndListsFollowTheRulesOfTheLevels()
		{
			using (HttpClient browser = CatalogueSite.Browser())
			{
				// The discount of Nářadí is not given in Rostliny; 99 Kč net with VAT is 119.79 Kč, rounded to the crown's
				// half; the hidden Růže is not listed.
				Assert.Equal(new string[] { "Levandule LEV-01 120 Kč" }, Products(LevelPage(browser, "PLANTS")));
				// Zahrada shows the products of its categories; the department Obchod does not.
				Assert.Equal(new string[] { "Hrábě HRA-01 359 Kč", "Levandule LEV-01 120 Kč", "Zahradní nůžky NUZ-01 1089 Kč" }, Products(LevelPage(browser, "GARDEN")));
				string html = LevelPage(browser, "SHOP");
				Assert.Empty(Products(html));
				Assert.Contains("<p id=\"noproducts\">", html);
			}
		}

		[Fact]
		public void TextsFollowTheLanguageAndPricesTheCurrency()
		{
			int english = Convert.ToInt32(site.Scalar("SELECT L.intIDLanguage FROM [Language] L INNER JOIN ISObject ISO ON ISO.intIDISObject = L.intIDISObject WHERE ISO.strExternalID = 'EN'"));
			using (HttpClient browser = CatalogueSite.Browser())
			{
				site.Get(browser, new UrlBuilder("DoChangeLanguage", new Hashtable { { "LangID", english } }).Url);
				string html = LevelPage(browser, "TOOLS");

				Assert.Equal("Tools", Element(html, "h2", "level"));
				// English comes with the euro: 25 Kč a euro
				string[] products = Products(html);
				Assert.Equal(2, products.Length);
				Assert.Matches("^Garden shears NUZ-01 43[.,]56 €$", products[1]);
				html = site.Get(browser, Link(html, "Garden shears"));
				Assert.Equal("Hedge shears", Element(html, "p", "description"));
				Assert.Matches("^48[.,]4 €$", Element(html, "p", "catalogueprice"));
			}
		}

		/// <summary>The error page has the common layout (layout.ascx), not the catalogue's.</summary>
		[Fact]
		public void AnUnknownLevelOrProductGivesTheErrorPage()
		{
			using (HttpClient browser = CatalogueSite.Browser())
			{
				Assert.Contains("id=\"categories\"", LevelPage(browser, "TOOLS"));
				foreach (string url in new string[] { "scripts/shop.aspx?action=DoChangeLevel&level=99999", "scripts/shop.aspx?action=DoViewProductDetail&productid=99999" })
				{
					string html = site.Get(browser, url);
					Assert.Contains("<div id=\"layout\" data-language=\"CS\"", html);
					Assert.DoesNotContain("<p id=\"home\">", html);
				}
			}
		}

		[Fact]
		public void TextTagsWriteTheirValues()
		{
			using (HttpClient browser = CatalogueSite.Browser())
			{
				string html = site.Get(browser, "scripts/tests/texts.aspx");

				Assert.Equal("9", Element(html, "p", "textlen"));
				Assert.Equal("True", Element(html, "p", "module"));
				Assert.Equal("False", Element(html, "p", "nomodule"));
				// numbers compare as numbers, texts ignoring case
				Assert.Equal("False", Element(html, "p", "evaluate"));
				Assert.Equal("same", Element(html, "p", "if"));
				Assert.Equal("05.03.2024", Element(html, "p", "date"));
			}
		}

		[Fact]
		public void AProductListShowsAsManyProductsAsItsItemsCountOnPage()
		{
			using (HttpClient browser = CatalogueSite.Browser())
				Assert.Equal("<li>HRA-01</li>", Element(site.Get(browser, "scripts/tests/list.aspx?action=DoChangeLevel&level=" + Level("TOOLS")), "ul", "list"));
		}
	}
}
