using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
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

		[Fact]
		public void AGroupsDiscountLowersTheMembersPricesOnly()
		{
			// the customer group "VIP Lipa" with 20 % off the tools (a special discount of the level), as the Designer stores it
			site.Scalar("INSERT INTO RightsHolder (intHolderType) VALUES (2) DECLARE @holder int SET @holder = SCOPE_IDENTITY() " +
				"INSERT INTO ISObject (intIDISObjectType, intIDNest, datCreatedOn, datChangedOn, bitIsDeleted, bitBuiltIn, intVersionID, strTextID) VALUES (2, 1, GETDATE(), GETDATE(), 0, 0, 1, @name) " +
				"INSERT INTO AccountGroup (intIDISObject, intType, intIDRightsHolder) VALUES (SCOPE_IDENTITY(), 0, @holder) DECLARE @group int SET @group = SCOPE_IDENTITY() " +
				"INSERT INTO ISObject (intIDISObjectType, intIDNest, datCreatedOn, datChangedOn, bitIsDeleted, bitBuiltIn, intVersionID) VALUES (22, 1, GETDATE(), GETDATE(), 0, 0, 1) " +
				"INSERT INTO Discount (intIDISObject, intDiscountType, numValue, bitIsAbsolute, intIDLevel) VALUES (SCOPE_IDENTITY(), 2, @value, 0, @level) " +
				"INSERT INTO DiscountForRightsHolder (intIDRightsHolder, intIDDiscount) VALUES (@holder, SCOPE_IDENTITY()) SELECT @group",
				new SqlParameter("@name", "VIP Lipa"), new SqlParameter("@value", 20), new SqlParameter("@level", Level("TOOLS")));
			// its member, the administrator; a merchant's account outside it
			site.Scalar("INSERT INTO AccountInAccountGroup (intIDAccount, intIDAccountGroup) SELECT A.intIDAccount, G.intIDAccountGroup FROM Account A, AccountGroup G " +
				"INNER JOIN ISObject ISO ON ISO.intIDISObject = G.intIDISObject WHERE A.strUsername = @user AND ISO.strTextID = @name " +
				"INSERT INTO RightsHolder (intHolderType) VALUES (1) DECLARE @holder int SET @holder = SCOPE_IDENTITY() " +
				"INSERT INTO ISObject (intIDISObjectType, intIDNest, datCreatedOn, datChangedOn, bitIsDeleted, bitBuiltIn, strExternalID, intVersionID) VALUES (1, 1, GETDATE(), GETDATE(), 0, 0, @merchant, 1) " +
				"INSERT INTO Account (intIDISObject, strUsername, strPassword, datPasswordChanged, intLoginAttempts, bitDisabled, intIDRightsHolder, intIDRole, datRegistrationDate) " +
				"SELECT SCOPE_IDENTITY(), @merchant, strPassword, GETDATE(), 0, 0, @holder, 3, GETDATE() FROM Account WHERE strUsername = @user",
				new SqlParameter("@user", "admin"), new SqlParameter("@name", "VIP Lipa"), new SqlParameter("@merchant", "merchant"));
			using (HttpClient visitor = CatalogueSite.Browser())
			using (HttpClient merchant = LogIn("merchant", "demo"))
			using (HttpClient admin = LogIn("admin", "demo"))
			{
				// 20 % off for the member; the merchant and the visitor keep the tools' 10 % off
				Assert.Equal("1089 Kč", ShearsPrice(merchant));
				Assert.Equal("968 Kč", ShearsPrice(admin));
				Assert.Equal("1089 Kč", ShearsPrice(visitor));
			}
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
	}
}
