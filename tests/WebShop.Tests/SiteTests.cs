/*
 * Fetches the shop's pages over HTTP from the site in the ShopSite fixture and checks the HTML,
 * and sometimes the database, that comes back. xUnit creates one fixture for the whole class, so
 * every test shares the same site and database and compares row counts before and after instead of
 * absolute values. Browser gives each test its own cookie session, and Get takes
 * application-relative paths, including UrlBuilder's "~/" addresses. Probe drives the test page
 * parser.aspx with name/value pairs and returns its result lines for the expression and tag
 * parameter tests.
 */
using System;
using System.Collections;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using Quaretix.InShop.ShopManager;
using Xunit;

namespace InShop.Tests.WebShop
{
	/// <summary>
	/// The shop's pages as a browser gets them from xsp4: ShopBasePage builds the ShopManager of the
	/// request (profile, languages, skin, template set from the database), loads the layout template
	/// of the page and runs the actions of the query.
	/// </summary>
	public partial class SiteTests : IClassFixture<ShopSite>
	{
		/// <summary>
		/// The fixture is injected by xUnit and supplies BaseUrl and Scalar for queries against the
		/// shop database.
		/// </summary>
		readonly ShopSite site;

		public SiteTests(ShopSite site)
		{
			this.site = site;
		}

		/// <summary>A browser: one client with its cookies (the ASP.NET session).</summary>
		HttpClient Browser()
		{
			// Each client gets its own CookieContainer, so two clients are two visitors with
			// separate ASP.NET sessions.
			return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
		}

		string Get(HttpClient browser, string url)
		{
			// TrimStart removes every leading '~' and '/', so "~/scripts/shop.aspx?action=X"
			// becomes "scripts/shop.aspx?action=X" after BaseUrl. Unlike Open, the page is
			// returned without decoding its entities.
			HttpResponseMessage response = browser.GetAsync(site.BaseUrl + url.TrimStart('~', '/')).Result;
			string html = response.Content.ReadAsStringAsync().Result;
			Assert.True(response.StatusCode == HttpStatusCode.OK, html);
			return html;
		}

		[Fact]
		public void HomePageIsTheLayoutTemplateOfTheDefaultProfileWithItsSchemaAndTexts()
		{
			using (HttpClient browser = Browser())
			{
				string html = Get(browser, "scripts/shop.aspx");

				Assert.Contains("<base href=\"" + site.BaseUrl + "\"/>", html);
				Assert.Contains("<link href=\"/inshop/layout/schemata/default/schema.css\" type=\"text/css\" rel=\"stylesheet\" />", html);
				Assert.Contains("Obchod InShop", html);
				Assert.Contains("<div id=\"layout\" data-language=\"CS\" data-currency=\"CZK\">", html);
			}
		}

		[Fact]
		public void LanguageAndCurrencyActionsChangeTheSessionsLanguageAndCurrency()
		{
			// Ids are created by the database, so they are looked up by the language's external id
			// and the currency's code.
			int english = Convert.ToInt32(site.Scalar("SELECT L.intIDLanguage FROM [Language] L INNER JOIN ISObject ISO ON ISO.intIDISObject = L.intIDISObject WHERE ISO.strExternalID = 'EN'"));
			int crown = Convert.ToInt32(site.Scalar("SELECT intIDCurrency FROM Currency WHERE strCode = 'CZK'"));
			using (HttpClient browser = Browser())
			{
				// The first request opens the session that the following action requests change.
				Get(browser, "scripts/shop.aspx");

				string html = Get(browser, new UrlBuilder("DoChangeLanguage", new Hashtable { { "LangID", english } }).Url);
				Assert.Contains("InShop store", html);
				// Only LangID was sent, yet the currency is expected to change to EUR together
				// with the language.
				Assert.Contains("data-language=\"EN\" data-currency=\"EUR\"", html);

				html = Get(browser, new UrlBuilder("DoChangeCurrency", new Hashtable { { "CurrID", crown } }).Url);
				Assert.Contains("data-language=\"EN\" data-currency=\"CZK\"", html);

				// The session keeps both choices; another visitor gets the profile's defaults.
				Assert.Contains("data-language=\"EN\" data-currency=\"CZK\"", Get(browser, "scripts/shop.aspx"));
				using (HttpClient other = Browser())
					Assert.Contains("data-language=\"CS\" data-currency=\"CZK\"", Get(other, "scripts/shop.aspx"));
			}
		}

		[Fact]
		public void ACategoryListsItsProducts()
		{
			object tools = site.Scalar("SELECT L.intIDLevel FROM [Level] L INNER JOIN ISObject ISO ON ISO.intIDISObject = L.intIDISObject WHERE ISO.strExternalID = 'TOOLS'");
			using (HttpClient browser = Browser())
			{
				// The category is chosen by its database id in the level parameter.
				string html = Get(browser, "scripts/shop.aspx?action=DoChangeLevel&level=" + tools);

				Assert.Contains("Zahradní nůžky", html);
				Assert.Contains("Hrábě", html);
				Assert.DoesNotContain("Levandule", html);
			}
		}

		[Fact]
		public void TheSearchListsTheVisibleProductsWhoseNameOrCatalogueNumberHoldsTheText()
		{
			using (HttpClient browser = Browser())
			{
				string html = Get(browser, "scripts/shop.aspx?action=DoSearch&ProductName=" + Uri.EscapeDataString("nůžky"));
				Assert.Contains("Zahradní nůžky", html);
				Assert.DoesNotContain("Hrábě", html);

				// a page of the search's list as the Pager links it; the hidden product stays out
				html = Get(browser, "scripts/shop.aspx?action=dosearch&ProductCatalogueNumber=-01&pageindex=1");
				Assert.Contains("Zahradní nůžky", html);
				Assert.Contains("Hrábě", html);
				Assert.Contains("Levandule", html);
				Assert.DoesNotContain("Růže", html);
			}
		}

		[Fact]
		public void TheFirstPageOfAVisitIsRecordedOnceInTheVisitStatistics()
		{
			// The counts are read before the visit because other tests in the shared database also
			// add visits.
			int visits = Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM VLOG_Visit"));
			int profile = Convert.ToInt32(site.Scalar("SELECT intIDProfile FROM LAY_Profile WHERE bitIsDefault = 1"));
			using (HttpClient browser = Browser())
			{
				Get(browser, "scripts/shop.aspx");
				// Both requests use one client and so one session, which must give one visit row
				// with two actions.
				Get(browser, "scripts/shop.aspx");
			}

			Assert.Equal(visits + 1, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM VLOG_Visit")));
			// The newest visit id is taken as the visit just made.
			int visit = Convert.ToInt32(site.Scalar("SELECT MAX(intIDVisit) FROM VLOG_Visit"));
			Assert.Equal(profile, Convert.ToInt32(site.Scalar("SELECT intIDProfile FROM VLOG_Visit WHERE intIDVisit = @visit", new SqlParameter("@visit", visit))));
			// The test client runs on the same machine, so the recorded address is the IPv4
			// loopback.
			Assert.Equal("127.0.0.1", site.Scalar("SELECT strIPAddress FROM VLOG_Visit WHERE intIDVisit = @visit", new SqlParameter("@visit", visit)));
			// Both requests went to the start page: each is an action of the one visit.
			Assert.Equal(2, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM VLOG_VisitAction WHERE intIDVisit = @visit", new SqlParameter("@visit", visit))));
		}

		/// <summary>The test page pages/parser.aspx: the request's ShopManager, its Parser and GetTagParams.</summary>
		string Probe(HttpClient browser, params string[] query)
		{
			// The query comes as pairs, name then value, so its length must be even: Probe(b,
			// "e1", "1 + 2") requests "scripts/tests/parser.aspx?e1=1%20%2B%202".
			string url = "scripts/tests/parser.aspx?";
			for (int i = 0; i < query.Length; i += 2)
				url += (i > 0 ? "&" : "") + query[i] + "=" + Uri.EscapeDataString(query[i + 1]);
			string html = Get(browser, url);
			// The 18 characters skipped are the opening <pre id="results"> tag, so only the result
			// lines remain.
			return html.Substring(html.IndexOf("<pre id=\"results\">") + 18);
		}

		[Fact]
		public void ParserEvaluatesArithmeticComparisonsAndLogicWithPrecedence()
		{
			using (HttpClient browser = Browser())
			{
				// e1 and e9 check precedence: '*' binds before '+', and '<' binds before '&&', so
				// 1 < 2 && 3 < 2 is True && False.
				string results = Probe(browser, "e1", "1 + 2 * 3", "e2", "(1 + 2) * 3", "e3", "10 / 4", "e4", "-5 + 2", "e5", "7 % 3",
					"e6", "abc = abc", "e7", "abc <> abd", "e8", "2 > 1", "e9", "1 < 2 && 3 < 2");

				Assert.Contains("e1=7\n", results);
				Assert.Contains("e2=9\n", results);
				// The quotient 2.5 is written with the decimal comma of the site's culture.
				Assert.Contains("e3=2,5\n", results);
				Assert.Contains("e4=-3\n", results);
				Assert.Contains("e5=1\n", results);
				Assert.Contains("e6=True\n", results);
				Assert.Contains("e7=True\n", results);
				Assert.Contains("e8=True\n", results);
				Assert.Contains("e9=False\n", results);
			}
		}

		[Fact]
		public void TagParametersAreTheSetAttributesAsTheirTypesWithShopExpressionsEvaluated()
		{
			using (HttpClient browser = Browser())
			{
				// Names with the a_ prefix set tag attributes; each result line reads
				// p.Name=Type:value, with the value converted to the parameter's type.
				string results = Probe(browser, "a_Text", "plain", "a_Count", "5", "a_Enabled", "true",
					"a_Caption", "shop:GetText(TextID=ShopName)");

				Assert.Contains("p.Text=String:plain\n", results);
				Assert.Contains("p.Count=Int32:5\n", results);
				Assert.Contains("p.Enabled=Boolean:True\n", results);
				// The layout module's GetText tag, through the module registry.
				Assert.Contains("p.Caption=String:Obchod InShop\n", results);
			}
		}

		[Fact]
		public void ATagWithABooleanParameterRegisteredWithItsDefaultAs1IsProcessed()
		{
			// as module registration stores a Boolean default: "1" (a tag no other test here uses)
			site.Scalar("INSERT INTO SMA_InShopModuleTagParameter (intTagID, strParamName, strParamDescription, strParamType, strDefaultValue, bitRequired) " +
				"SELECT intTagID, 'Flag', '', 'System.Boolean', '1', 0 FROM SMA_InShopModuleTag WHERE strTagName = 'GetLanguage'");
			using (HttpClient browser = Browser())
				Assert.Contains("p.Caption=String:CS\n", Probe(browser, "a_Caption", "shop:GetLanguage(Property=Code)"));
		}

		[Fact]
		public void CaptchaHandlerDrawsAJpeg()
		{
			using (HttpClient browser = Browser())
			{
				// A prefix is passed in the query, as a page with a login captcha would do.
				HttpResponseMessage response = browser.GetAsync(site.BaseUrl + "Scripts/captcha.ashx?prefix=login").Result;
				byte[] image = response.Content.ReadAsByteArrayAsync().Result;

				Assert.Equal(HttpStatusCode.OK, response.StatusCode);
				Assert.Equal("image/jpeg", response.Content.Headers.ContentType.MediaType);
				// A JPEG starts with the bytes FF D8, and the length check rules out an almost
				// empty body.
				Assert.True(image.Length > 100 && image[0] == 0xFF && image[1] == 0xD8, "not a JPEG");
			}
		}
	}
}
