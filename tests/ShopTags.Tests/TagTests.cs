/*
 * Runs each tag-library test page on the shared TagSite, which xUnit builds once for the whole
 * class, fetching pages with a cookie-keeping client from TagSite.Browser. The helpers cut the
 * part under test out of the returned HTML: Element by tag and id, Between by two text marks.
 * Template reads a template's markup straight from the web root on disk so it can be compared with
 * what the page served.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace InShop.Tests.ShopTags
{
	/// <summary>
	/// The tag library's tags on a page of the shop (pages/tags.aspx, a ShopBasePage): each asks the request's
	/// ShopManager for its value, which the registered modules give (here the layout module) from the test database.
	/// </summary>
	public class TagTests : IClassFixture<TagSite>
	{
		readonly TagSite site;

		public TagTests(TagSite site)
		{
			this.site = site;
		}

		/// <summary>The inner HTML of the page's element with the id (the test page's elements hold no nested element of their kind).</summary>
		static string Element(string html, string tag, string id)
		{
			// The lazy group with Singleline stops at the first closing tag of the same kind, even
			// across lines, so for <p id="text">Obchod InShop</p> it yields "Obchod InShop". A
			// nested element of that kind would cut the result short. Only the first match is
			// used.
			Match match = Regex.Match(html, "<" + tag + " id=\"" + id + "\">(.*?)</" + tag + ">", RegexOptions.Singleline);
			Assert.True(match.Success, id + " missing in " + html);
			return match.Groups[1].Value;
		}

		/// <summary>The part of the page between two marks.</summary>
		static string Between(string html, string from, string to)
		{
			int start = html.IndexOf(from, StringComparison.Ordinal);
			Assert.True(start >= 0, from + " missing in " + html);
			// The start mark itself is skipped. The end mark is searched only after it, so an end
			// mark that also occurs earlier in the page is not taken.
			start += from.Length;
			return html.Substring(start, html.IndexOf(to, start, StringComparison.Ordinal) - start);
		}

		/// <summary>The markup of a template of the default template set, without its Control directive.</summary>
		static string Template(string name)
		{
			string text = File.ReadAllText(Path.Combine(TagSite.WebRoot, "layout", "templates", "default", name + ".ascx"));
			// The lazy pattern removes each <%@ ... %> directive separately, and the trim drops
			// the blank lines left around them, so only the markup the page writes remains.
			return Regex.Replace(text, "<%@.*?%>", "", RegexOptions.Singleline).Trim();
		}

		[Fact]
		public void LanguageSelectLinksSwitchTheLanguageTheTextTagsWrite()
		{
			using (HttpClient browser = TagSite.Browser())
			{
				string html = site.Get(browser, "scripts/tests/tags.aspx");
				Assert.Equal("Obchod InShop", Element(html, "p", "text"));
				Assert.Equal("CS", Element(html, "p", "language"));

				// Without a LanguageSelection config the tag shows its default: a link per language, the active one marked.
				string select = Element(html, "p", "languageselect");
				Assert.Contains("<span class=\"selectedlanguage\">CS</span>", select);
				Match english = Regex.Match(select, "<a href=\"([^\"]*)\"><span>EN</span></a>");
				Assert.True(english.Success, select);

				// The href is HTML-encoded in the page (&amp;), so it is decoded before it is
				// requested. The next request on the same client, and so with the same session
				// cookies, shows the switched language.
				site.Get(browser, HttpUtility.HtmlDecode(english.Groups[1].Value));
				html = site.Get(browser, "scripts/tests/tags.aspx");
				Assert.Equal("InShop store", Element(html, "p", "text"));
				Assert.Equal("EN", Element(html, "p", "language"));
				Assert.Contains("<span class=\"selectedlanguage\">EN</span>", Element(html, "p", "languageselect"));
			}
		}

		[Fact]
		public void CollectionTagsRepeatTheirBodyWithEachItemOfTheModulesCollection()
		{
			using (HttpClient browser = TagSite.Browser())
			{
				string html = site.Get(browser, "scripts/tests/tags.aspx");

				// The items must come in this order, one li each, with nothing between them.
				Assert.Equal("<li>CS</li><li>EN</li>", Element(html, "ul", "languages"));
				Assert.Equal("<li>CZK</li><li>EUR</li>", Element(html, "ul", "currencies"));
			}
		}

		[Fact]
		public void IncludeTagsPlaceThePagesTemplateOfTheirPositionOrTheNamedTemplateOfTheTemplateSet()
		{
			using (HttpClient browser = TagSite.Browser())
			{
				string html = site.Get(browser, "scripts/tests/tags.aspx");

				string positions = Between(html, "<div id=\"positions\">", "<div id=\"path\">");
				int at = 0;
				// Each template's first div must appear at or after the end of the previous one's,
				// so the four must come in this order. For example, if header's div ends at offset
				// 40, leftbar is looked for from 40 on.
				foreach (string template in new string[] { "header", "leftbar", "main", "footer" })
				{
					// the template's own element (header and left bar hold tags of their own)
					string element = Regex.Match(Template(template), "<div id=\"[a-z]+\">").Value;
					int found = positions.IndexOf(element, at, StringComparison.Ordinal);
					// IndexOf gives -1 when the element is missing, which fails this check.
					Assert.True(found >= at, template + " missing in " + positions);
					at = found + element.Length;
				}
				// the named template, its text tag writing the shop's text
				Assert.Contains(Template("error").Replace("<shop:GetText TextID=\"Error\" runat=\"server\" />", "Chyba"), html.Substring(html.IndexOf("<div id=\"path\">", StringComparison.Ordinal)));
			}
		}

		[Fact]
		public void DefineBlockKeepsItsInnerMarkupForInsertBlock()
		{
			using (HttpClient browser = TagSite.Browser())
				Assert.Equal("<b>Note</b>", Element(site.Get(browser, "scripts/tests/blocks.aspx"), "p", "block"));
		}

		[Fact]
		public void GetIndexMultipleTakesBracesInItsTextBesideNestedTags()
		{
			using (HttpClient browser = TagSite.Browser())
				Assert.Contains("<p id=\"index\">", site.Get(browser, "scripts/tests/index.aspx"));
		}

		[Fact]
		public void CheckBoxStaysUncheckedOnceAPostbackUnchecksIt()
		{
			using (HttpClient browser = TagSite.Browser())
			{
				string html = site.Get(browser, "scripts/tests/checkbox.aspx");
				// The first round posts news=on and expects the box checked. The second leaves the
				// field out, as a browser does for an unchecked box, and expects it unchecked.
				foreach (string news in new string[] { "on", null })
				{
					var form = new System.Collections.Generic.Dictionary<string, string> { { "hfch_news", "send" } };
					// Carries the previous answer's double-underscore fields, such as the view
					// state, so each post continues from the page state the last one left.
					foreach (Match field in Regex.Matches(html, "name=\"(__\\w+)\"[^>]*value=\"([^\"]*)\""))
						form[field.Groups[1].Value] = HttpUtility.HtmlDecode(field.Groups[2].Value);
					if (news != null)
						form["news"] = news;
					html = browser.PostAsync(site.BaseUrl + "scripts/tests/checkbox.aspx", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
					Assert.Equal(news != null, html.Contains("checked=\"checked\""));
				}
				// A fresh GET must show the box unchecked as well.
				Assert.DoesNotContain("checked=\"checked\"", site.Get(browser, "scripts/tests/checkbox.aspx"));
			}
		}

		[Fact]
		public void ASelectWithoutADefaultValueIsWritten()
		{
			using (HttpClient browser = TagSite.Browser())
				Assert.Contains("<option value=\"a\">A</option>", Element(site.Get(browser, "scripts/tests/select.aspx"), "p", "select"));
		}

		[Fact]
		public void ALinkedImagesOtherQueryParamsJoinItsLinkAndNeedNone()
		{
			using (HttpClient browser = TagSite.Browser())
			{
				string html = site.Get(browser, "scripts/tests/links.aspx");
				// The extra query parameter joins the link after &amp;.
				Assert.Contains("href=\"shop.aspx?action=a&amp;p=1\"", Element(html, "p", "withurl"));
				Assert.Contains("<img src=\"/layout/img/1px.gif\"", Element(html, "p", "withouturl"));
			}
		}

		[Fact]
		public void ALabelOnAPageOutsideTheShopLetsThePageRender()
		{
			using (HttpClient browser = TagSite.Browser())
				Assert.Equal("", Element(site.Get(browser, "scripts/tests/plain.aspx"), "p", "label"));
		}

		[Fact]
		public void ALinkInTheContentOfAMasterPageLetsThePageRender()
		{
			using (HttpClient browser = TagSite.Browser())
				Assert.Equal("<a href=\"/scripts/shop.aspx\">Obchod</a>", Element(site.Get(browser, "scripts/tests/master.aspx"), "p", "link"));
		}
	}
}
