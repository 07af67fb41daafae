/*
 * Walks the shipped templates the way a visitor does, using only what the pages offer. Open
 * fetches a page and decodes its entities. Link and Resolve find a link by its visible text and
 * make its address absolute against the page's base href. Form picks a form by its hidden action
 * field and returns its hidden fields and target address; a test then adds the visible fields and
 * sends them back by POST or as a query. Each test uses its own Browser, so its session is
 * separate. The shared site fixture supplies ids and row counts from the database.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace InShop.Tests.WebShop
{
	/// <summary>
	/// The shipped templates as a visitor walks them: the links and forms of the pages lead to what the
	/// registered modules offer (catalogue, language and currency, discussions, poll).
	/// </summary>
	public partial class SiteTests
	{
		/// <summary>A page at an absolute address, as text with the entities decoded.</summary>
		string Open(HttpClient browser, string url, HttpContent form = null)
		{
			// With no form content the page is fetched with GET, otherwise it is posted; .Result
			// blocks until the response arrives.
			HttpResponseMessage response = form == null ? browser.GetAsync(url).Result : browser.PostAsync(url, form).Result;
			// Entities are decoded before the asserts, so the accented texts can be matched as
			// plain characters.
			string html = WebUtility.HtmlDecode(response.Content.ReadAsStringAsync().Result);
			// The failure message carries the address and the returned page, so a server error
			// page shows up in the test output.
			Assert.True(response.StatusCode == HttpStatusCode.OK, url + "\n" + html);
			return html;
		}

		/// <summary>The address of the first link whose text matches, against the page's base.</summary>
		static string Link(string html, string text)
		{
			// The link text is put into the pattern as is, so it must be followed right away by
			// '<'; an opening span may wrap it, so <a href="x"><span>EN</span> matches "EN". The
			// first such anchor in the page wins.
			Match link = Regex.Match(html, "<a [^>]*href=\"([^\"]*)\"[^>]*>(?:<span[^>]*>)?" + text + "<");
			Assert.True(link.Success, "no link " + text + "\n" + html);
			return Resolve(html, link.Groups[1].Value);
		}

		static string Resolve(string html, string href)
		{
			return new Uri(new Uri(Regex.Match(html, "<base href=\"([^\"]*)\"").Groups[1].Value), href).ToString();
		}

		/// <summary>The fields of the page's form whose hidden action is the given one, and its address.</summary>
		static Dictionary<string, string> Form(string html, string action, out string url)
		{
			// Singleline lets the body span lines, and the (?!</form>) guards keep the match
			// inside one form. The hidden action field must therefore be in the same form as the
			// action attribute captured in group 1, with its name written before its value.
			Match form = Regex.Match(html, "<form [^>]*action=\"([^\"]*)\"[^>]*>((?:(?!</form>).)*name=\"action\" value=\"" + action + "\"(?:(?!</form>).)*)</form>", RegexOptions.Singleline);
			Assert.True(form.Success, "no form " + action + "\n" + html);
			url = Resolve(html, form.Groups[1].Value);
			Dictionary<string, string> fields = new Dictionary<string, string>();
			// Only hidden inputs are collected; a later input with the same name overwrites an
			// earlier one, and an input with no value gives an empty string.
			foreach (Match input in Regex.Matches(form.Groups[2].Value, "<input (?=[^>]*type=\"hidden\")[^>]*>"))
				fields[Regex.Match(input.Value, "name=\"([^\"]*)\"").Groups[1].Value] = Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value;
			return fields;
		}

		string Home(HttpClient browser)
		{
			return Open(browser, site.BaseUrl + "scripts/shop.aspx");
		}

		[Fact]
		public void TheHomePageLeadsThroughTheCategoriesToAProductItsDiscussionAndItsForm()
		{
			using (HttpClient browser = Browser())
			{
				string home = Home(browser);
				// The enquiry block marks the poll on the home page, which the voting test relies
				// on.
				Assert.Contains("class=\"enquiry\"", home);

				string list = Open(browser, Link(home, "Nářadí"));
				Assert.Contains("<h2 id=\"level\">Nářadí</h2>", list);
				string detail = Open(browser, Link(list, "Zahradní nůžky"));
				Assert.Contains("<p id=\"number\">NUZ-01</p>", detail);
				Assert.Contains("<p id=\"stock\">Skladem</p>", detail);
				string discussion = Open(browser, Link(detail, "Diskuse"));
				Assert.Contains("Zahradní nůžky</a></h2>", discussion);
				Assert.Contains("<p id=\"noitems\">", discussion);
				string form;
				// The discussion form carries the product as a hidden ProductID, here the id 1 of
				// the product reached through the links.
				Assert.Equal("1", Form(Open(browser, Link(discussion, "Nový příspěvek")), "AddItemToDiscussion", out form)["ProductID"]);
			}
		}

		[Fact]
		public void TheHeaderChoosesTheCurrencyByItsFormAndTheLanguageByItsLink()
		{
			using (HttpClient browser = Browser())
			{
				string html = Home(browser);
				string url;
				Dictionary<string, string> fields = Form(html, "DoChangeCurrency", out url);
				// CurrID comes from a select, not a hidden field, so the id is read from the
				// option whose text is EUR.
				fields["CurrID"] = Regex.Match(html, "<option[^>]*value=\"([0-9]+)\">EUR</option>").Groups[1].Value;
				html = Open(browser, url, new FormUrlEncodedContent(fields));
				Assert.Contains("data-language=\"CS\" data-currency=\"EUR\"", html);

				// the words of the templates are the shop's texts of the language
				Assert.Contains("<input type=\"submit\" value=\"Hledat\"/>", html);
				// The language is changed by its link, and the currency chosen just before must
				// survive in the session.
				html = Open(browser, Link(html, "EN"));
				Assert.Contains("data-language=\"EN\" data-currency=\"EUR\"", html);
				Assert.Contains("InShop store", html);
				Assert.Contains("<input type=\"submit\" value=\"Search\"/>", html);
			}
		}

		[Fact]
		public void TheHeadersSearchFormListsTheProductsOfTheName()
		{
			using (HttpClient browser = Browser())
			{
				string url;
				Dictionary<string, string> fields = Form(Home(browser), "DoSearch", out url);
				fields["ProductName"] = "nůžky";
				// The form's fields are sent as the query of a GET; FormUrlEncodedContent is only
				// used to encode them.
				string html = Open(browser, url + "?" + new FormUrlEncodedContent(fields).ReadAsStringAsync().Result);

				Assert.Contains(">Zahradní nůžky</a>", html);
				Assert.DoesNotContain("Hrábě", html);
			}
		}

		[Fact]
		public void AVoteInThePollOfTheHomePageIsCountedAndThanked()
		{
			using (HttpClient browser = Browser())
			{
				string url;
				Dictionary<string, string> fields = Form(Home(browser), "EnquiryVote", out url);
				// Answer 1 is the one whose count, in the span votes1, is checked afterwards.
				fields["answer"] = "1";
				string html = Open(browser, url + "?" + new FormUrlEncodedContent(fields).ReadAsStringAsync().Result);

				Assert.Contains("<span class=\"votes\" id=\"votes1\">1</span>", html);
				Assert.Contains("<p class=\"message\">Děkujeme za váš hlas.</p>", html);
			}
		}

		[Fact]
		public void AnItemFromTheDiscussionFormIsStoredAndListedAndAnEmptyOneIsRefused()
		{
			using (HttpClient browser = Browser())
			{
				string detail = Open(browser, Link(Open(browser, Link(Home(browser), "Rostliny")), "Levandule"));
				string url;
				Dictionary<string, string> fields = Form(Open(browser, Link(detail, "Nový příspěvek")), "AddItemToDiscussion", out url);
				// The count is read first because the fixture's database is shared by all tests,
				// so only the change can be checked.
				int items = Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM DISC_Discussion"));

				// The first post holds only the hidden fields, so the required fields are missing
				// and nothing may be stored.
				string html = Open(browser, url, new FormUrlEncodedContent(fields));
				Assert.Contains("<p class=\"message\">Vyplňte prosím všechny povinné údaje.</p>", html);
				Assert.Equal(items, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM DISC_Discussion")));

				fields["Name"] = "Eva";
				fields["Subject"] = "Does it winter outside?";
				fields["Body"] = "In a sheltered place.";
				// The same form posted again with Name, Subject and Body must add exactly one row
				// and show it in the list.
				html = Open(browser, url, new FormUrlEncodedContent(fields));
				Assert.Contains("<strong class=\"subject\">Does it winter outside?</strong> <span class=\"author\">Eva</span>", html);
				Assert.Equal(items + 1, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM DISC_Discussion")));
			}
		}

		[Fact]
		public void PricesOfTheCzechShopHaveTheDecimalComma()
		{
			using (HttpClient browser = Browser())
			{
				string detail = Open(browser, Link(Open(browser, Link(Home(browser), "Rostliny")), "Levandule"));

				// The price is written with the decimal comma of the shop's Czech culture.
				Assert.Contains("<p id=\"catalogueprice\">119,79 Kč</p>", detail);
			}
		}

		[Fact]
		public void AHiddenProductIsNeitherListedNorShownByItsDetailAddress()
		{
			// The hidden product is not linked anywhere, so its id is read from the database by
			// its catalogue number.
			object rose = site.Scalar("SELECT P.intIDProduct FROM Product P INNER JOIN ProductBase PB ON PB.intIDProductBase = P.intIDProductBase WHERE PB.strCatalogueNumber = 'ROZ-01'");
			using (HttpClient browser = Browser())
			{
				Assert.DoesNotContain("Růže", Open(browser, Link(Home(browser), "Rostliny")));

				// Opening the detail address directly must give the error layout, not the product.
				string html = Open(browser, site.BaseUrl + "scripts/shop.aspx?action=DoViewProductDetail&ProductID=" + rose);
				Assert.Contains("<div id=\"mainbar\" class=\"error\">", html);
				Assert.DoesNotContain("Růže", html);
			}
		}
	}
}
