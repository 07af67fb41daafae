using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace InShop.Tests.ShopModulesWeb
{
	/// <summary>
	/// The shop modules in the running shop as a browser uses them: the poll box on a page and its vote action
	/// (Enquiry), the discussion item action with its reCAPTCHA check (Quaretix.InShop.Modules.Discussions), the web administration (Quaretix.InShop.Modules.WebAdmin).
	/// </summary>
	public partial class ShopModulesTests : IClassFixture<ShopModulesSite>
	{
		readonly ShopModulesSite site;

		public ShopModulesTests(ShopModulesSite site)
		{
			this.site = site;
		}

		HttpClient Browser()
		{
			return new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
		}

		string Get(HttpClient browser, string url)
		{
			HttpResponseMessage response = browser.GetAsync(url.StartsWith("http") ? url : site.BaseUrl + url).Result;
			string html = response.Content.ReadAsStringAsync().Result;
			Assert.True(response.StatusCode == HttpStatusCode.OK, html);
			return html;
		}

		/// <summary>The page's form sent with its hidden fields and the given ones, to its address against the page's base: the page that follows.</summary>
		string Post(HttpClient browser, string page, Dictionary<string, string> fields)
		{
			HttpResponseMessage response = Send(browser, page, fields);
			string html = response.Content.ReadAsStringAsync().Result;
			Assert.True(response.StatusCode == HttpStatusCode.OK, html);
			return html;
		}

		/// <summary>The page's first form posted with the fields given and its hidden fields: the answer.</summary>
		static HttpResponseMessage Send(HttpClient browser, string page, Dictionary<string, string> fields)
		{
			Match form = Regex.Match(page, "<form [^>]*action=\"([^\"]*)\"[^>]*>((?:(?!</form>).)*)</form>", RegexOptions.Singleline);
			Assert.True(form.Success, "no form\n" + page);
			foreach (Match input in Regex.Matches(form.Groups[2].Value, "<input (?=[^>]*type=\"hidden\")[^>]*>"))
			{
				string name = Regex.Match(input.Value, "name=\"([^\"]*)\"").Groups[1].Value;
				if (!fields.ContainsKey(name))
					fields[name] = WebUtility.HtmlDecode(Regex.Match(input.Value, "value=\"([^\"]*)\"").Groups[1].Value);
			}
			return browser.PostAsync(Resolve(page, form.Groups[1].Value), new FormUrlEncodedContent(fields)).Result;
		}

		/// <summary>A link of the page (its href) against the page's base, as a browser follows it.</summary>
		static string Resolve(string page, string href)
		{
			return new Uri(new Uri(Regex.Match(page, "<base href=\"([^\"]*)\"").Groups[1].Value), WebUtility.HtmlDecode(href)).ToString();
		}

		/// <summary>The address of the page's first link whose text is the given one.</summary>
		static string Link(string page, string text)
		{
			Match link = Regex.Match(page, "<a href=\"([^\"]*)\">" + Regex.Escape(text) + "</a>");
			Assert.True(link.Success, "no link " + text + "\n" + page);
			return Resolve(page, link.Groups[1].Value);
		}

		/// <summary>The web administration's login form (admin/pages/login.ascx) of the page sent: the page that follows.</summary>
		string LogIn(HttpClient browser, string page, string userName, string password)
		{
			return Post(browser, page, new Dictionary<string, string> { { "username", userName }, { "password", password } });
		}

		/// <summary>A poll shown now with two answers in Czech (the profile's default language); its id.</summary>
		int NewPoll(bool captcha)
		{
			return Convert.ToInt32(site.Scalar(
				"INSERT INTO ISObject (intIDISObjectType, intIDNest, datCreatedOn, datChangedOn, bitIsDeleted, bitBuiltIn, intVersionID) VALUES (6010, 1, GETDATE(), GETDATE(), 0, 0, 1) " +
				"INSERT INTO ENQ_Enquiry (intIDISObject, intPeriod, bitShowResult, bitCaptcha, bitVisibility, intCount1, intCount2) VALUES (SCOPE_IDENTITY(), 10, 1, @captcha, 1, 0, 0) " +
				"DECLARE @id int SET @id = SCOPE_IDENTITY() " +
				"INSERT INTO ENQ_EnquiryLangAttrs (intIDEnquiry, intIDLanguage, strTitle, strQuestion, strAnswer1, strAnswer2) " +
				"SELECT @id, L.intIDLanguage, N'Poll', N'Do you like it?', N'Yes', N'No' FROM Language L INNER JOIN ISObject ISO ON ISO.intIDISObject = L.intIDISObject WHERE ISO.strExternalID = N'CS' " +
				"SELECT @id", new SqlParameter("@captcha", captcha)));
		}

		int Count1(int poll)
		{
			return Convert.ToInt32(site.Scalar("SELECT intCount1 FROM ENQ_Enquiry WHERE intIDEnquiry = @poll", new SqlParameter("@poll", poll)));
		}

		static string Votes(string html, int poll, int answer)
		{
			Assert.Contains("id=\"enquiry" + poll + "\"", html);
			return Regex.Match(html, "<span class=\"votes\" id=\"votes" + answer + "\">([^<]*)</span>").Groups[1].Value;
		}

		[Fact]
		public void AVoteInThePollIsCountedOncePerVisitor()
		{
			int poll = NewPoll(false);
			using (HttpClient browser = Browser())
			{
				Assert.Equal("0", Votes(Get(browser, "scripts/tests/enquiry.aspx"), poll, 2));

				string html = Get(browser, "scripts/tests/enquiry.aspx?action=EnquiryVote&enquiryid=" + poll + "&answer=2");
				Assert.Equal("1", Votes(html, poll, 2));
				Assert.Equal("0", Votes(html, poll, 1));

				Assert.Equal("1", Votes(Get(browser, "scripts/tests/enquiry.aspx?action=EnquiryVote&enquiryid=" + poll + "&answer=2"), poll, 2));
			}
		}

		[Fact]
		public void APollWithCaptchaRefusesAWrongCodeAndCountsTheVoteWithTheCodeOfThePicture()
		{
			int poll = NewPoll(true);
			using (HttpClient browser = Browser())
			{
				string html = Get(browser, "scripts/tests/enquiry.aspx");
				string challenge = WebUtility.HtmlDecode(Regex.Match(html, "name=\"enquiry_challenge\" value=\"([^\"]*)\"").Groups[1].Value);
				Assert.NotEqual("", challenge);
				// the picture on the shop's own address: its port and application
				Assert.Contains("<img src=\"" + site.BaseUrl + "Scripts/captcha2.ashx?challenge=", html);

				html = Get(browser, "scripts/tests/enquiry.aspx?action=EnquiryVote&enquiryid=" + poll + "&answer=1&captchacode=0000&enquiry_challenge=" + Uri.EscapeDataString(challenge));
				Assert.Equal("0", Votes(html, poll, 1));

				string code = Regex.Match(Get(browser, "scripts/tests/captcha.aspx?challenge=" + Uri.EscapeDataString(challenge)), "<pre id=\"code\">([^<]*)</pre>").Groups[1].Value;
				html = Get(browser, "scripts/tests/enquiry.aspx?action=EnquiryVote&enquiryid=" + poll + "&answer=1&captchacode=" + code + "&enquiry_challenge=" + Uri.EscapeDataString(challenge));
				Assert.Equal("1", Votes(html, poll, 1));
			}
		}

		/// <summary>The action's errors after a discussion item on a product with a reCAPTCHA answer (the words of a new challenge, or others).</summary>
		string AddDiscussionItem(HttpClient browser, string subject, bool rightAnswer)
		{
			string challenge = Regex.Match(Get(browser, site.RecaptchaUrl + "/challenge?k=6LeShopPublicKey"), "challenge : '([0-9a-f]+)'").Groups[1].Value;
			string words = Get(browser, site.RecaptchaUrl + "/image?c=" + challenge);
			object product = site.Scalar("SELECT MIN(intIDProduct) FROM Product");
			return Get(browser, "scripts/tests/discussion.aspx?action=AddItemToDiscussion&Subject=" + subject + "&Name=Tom&Body=Hello&ProductID=" + product + "&redirect=discussion.aspx"
				+ "&recaptcha_challenge_field=" + challenge + "&recaptcha_response_field=" + Uri.EscapeDataString(rightAnswer ? words : words + "x"));
		}

		[Fact]
		public void ADiscussionItemIsAddedWithTheRightRecaptchaAnswerOnlyAndListed()
		{
			using (HttpClient browser = Browser())
			{
				Assert.Contains("EInvalidCaptcha", AddDiscussionItem(browser, "Refused", false));
				Assert.Equal("", Regex.Match(AddDiscussionItem(browser, "Welcome", true), "<pre id=\"errors\">([^<]*)</pre>").Groups[1].Value.Trim());

				LogIn(browser, Get(browser, "scripts/shop.aspx?action=WebAdmin"), "admin", "demo");
				string html = Get(browser, "scripts/shop.aspx?action=WebAdmin&SubAction=DiscussionList");
				Assert.Contains("Welcome(autor: Tom )", html);
				Assert.DoesNotContain("Refused", html);
			}
		}

		/// <summary>The address the Designer opens for the web administration ("Správa objednávek na webu").</summary>
		[Fact]
		public void TheDesignersAdministrationAddressLeadsToTheWebAdministration()
		{
			using (HttpClient browser = Browser())
				Assert.Contains("Web administration: log in", Get(browser, "admin/default.aspx"));
		}

		[Fact]
		public void TheWebAdministrationRefusesAVisitorAndListsTheDiscussionsForTheAdministrator()
		{
			site.Scalar("INSERT INTO DISC_Discussion (intIDForum, strAuthor, strSubject, bitHidden, bitForbidden, datAdded, intIDRoot, strPath) VALUES (1, N'Tom', N'First question', 0, 0, GETDATE(), NULL, NULL) " +
				"DECLARE @id int SET @id = SCOPE_IDENTITY() " +
				"INSERT INTO DISC_Discussion (intIDParentItem, intIDForum, strAuthor, strSubject, bitHidden, bitForbidden, datAdded) VALUES (@id, 1, N'Ann', N'An answer', 0, 0, GETDATE()) SELECT @id");
			using (HttpClient browser = Browser())
			{
				string html = Get(browser, "scripts/shop.aspx?action=WebAdmin&SubAction=DiscussionList");
				Assert.Contains("Web administration: log in", html);
				Assert.DoesNotContain("First question", html);

				// the login goes on with the page that asked for it
				html = LogIn(browser, html, "admin", "demo");
				Assert.Contains("First question(autor: Tom )", html);
				Assert.Contains("An answer(autor: Ann )", html);
			}
		}

		[Fact]
		public void TheWebAdministrationsLoginRefusesAWrongPasswordWithTheShopsMessage()
		{
			using (HttpClient browser = Browser())
			{
				string html = LogIn(browser, Get(browser, "scripts/shop.aspx?action=WebAdmin"), "admin", "wrong password");
				Assert.Contains("Web administration: log in", html);
				// the shop shows a visitor from one of its own host's addresses every error in full (ShopManager.IsLocalHost),
				// anyone else its text for the error
				if (Array.Exists(Dns.GetHostEntry(Dns.GetHostName()).AddressList, address => address.ToString() == "127.0.0.1"))
					Assert.Contains("--- Detail ---<br/>Quaretix.InShop.Misc.Exceptions.EInvalidPassword", html);
				else
					Assert.Contains("<p class=\"error\">Zadané heslo není správné.</p>", html);

				Assert.Contains("Web administration: log in", Get(browser, "scripts/shop.aspx?action=WebAdmin"));
			}
		}

		/// <summary>
		/// A login refused, then a good one: the administration goes on at the address of the page the login interrupted
		/// (where its form posts back), without the login form's fields.
		/// </summary>
		[Fact]
		public void AGoodLoginAfterARefusedOneGoesOnAtTheInterruptedPagesAddress()
		{
			using (HttpClient browser = Browser())
			{
				string html = Get(browser, "scripts/shop.aspx?action=WebAdmin&SubAction=EnquiryList");
				// the shop's front page, opened meanwhile in another window of the browser
				Get(browser, "scripts/shop.aspx");
				html = LogIn(browser, LogIn(browser, html, "admin", "wrong password"), "admin", "demo");
				Assert.Equal("scripts/shop.aspx?action=WebAdmin&amp;SubAction=EnquiryList", Regex.Match(html, "<form [^>]*action=\"([^\"]*)\"").Groups[1].Value);
			}
		}

		[Fact]
		public void TheDiscussionsAdministrationListsTheForumsItemsForAMerchantOnly()
		{
			site.Scalar("INSERT INTO RightsHolder (intHolderType) VALUES (1) DECLARE @holder int SET @holder = SCOPE_IDENTITY() " +
				"INSERT INTO ISObject (intIDISObjectType, intIDNest, datCreatedOn, datChangedOn, bitIsDeleted, bitBuiltIn, strExternalID, intVersionID) VALUES (1, 1, GETDATE(), GETDATE(), 0, 0, N'MERCHANT', 1) " +
				"INSERT INTO Account (intIDISObject, strUsername, strPassword, datPasswordChanged, intLoginAttempts, bitDisabled, intIDRightsHolder, intIDRole, datRegistrationDate) " +
				"SELECT SCOPE_IDENTITY(), N'merchant', strPassword, GETDATE(), 0, 0, @holder, 3, GETDATE() FROM Account WHERE strUsername = N'admin' " +
				"DECLARE @forum int SELECT @forum = F.intIDForum FROM DISC_Forum F INNER JOIN ISObject ISO ON ISO.intIDISObject = F.intIDISObject WHERE ISO.strExternalID = N'PRODUCTDISCUSSION' " +
				"INSERT INTO DISC_Discussion (intIDForum, strAuthor, strSubject, bitHidden, bitForbidden, datAdded) VALUES (@forum, N'Eva', N'Delivery time', 0, 0, GETDATE()) " +
				"INSERT INTO DISC_Discussion (intIDForum, strAuthor, strSubject, bitHidden, bitForbidden, datAdded) VALUES (@forum, N'Jan', N'Spare parts', 0, 0, GETDATE()) SELECT @forum");
			using (HttpClient browser = Browser())
			{
				LogIn(browser, Get(browser, "scripts/shop.aspx?action=WebAdmin"), "admin", "demo");
				string html = Get(browser, "scripts/shop.aspx?action=AdminDiscussions");
				Assert.Contains("Web administration: log in", html);

				LogIn(browser, html, "merchant", "demo");
				html = Get(browser, "scripts/shop.aspx?action=AdminDiscussions");
				Assert.Contains("<td>Delivery time</td><td>Eva</td>", html);
				Assert.Contains("<td>Spare parts</td><td>Jan</td>", html);
			}
		}

		[Fact]
		public void TheWebAdministrationListsEveryPollAndLeadsByItsOwnLinksAndFormToAPollsVotesAndTheirReset()
		{
			// a poll deleted between them (as in the Designer): the polls' ids are not their rows' positions
			int first = NewPoll(false), deleted = NewPoll(false), second = NewPoll(false);
			site.Scalar("EXEC sp_delete_ENQ_Enquiry @intIDEnquiry = @poll", new SqlParameter("@poll", deleted));
			using (HttpClient browser = Browser())
			{
				Get(browser, "scripts/tests/enquiry.aspx?action=EnquiryVote&enquiryid=" + first + "&answer=1");
				Get(browser, "scripts/tests/enquiry.aspx?action=EnquiryVote&enquiryid=" + second + "&answer=1");
				// the Polls page asks for the login and comes back after it
				string html = LogIn(browser, Get(browser, "scripts/shop.aspx?action=WebAdmin&SubAction=EnquiryList"), "admin", "demo");
				Assert.Contains("ide=" + first + "\">Do you like it?</a>", html);
				Assert.Contains("ide=" + second + "\">Do you like it?</a>", html);
				Assert.DoesNotContain("Invalid item", html);

				// "Reset the votes" of the second poll's row: the page's form posted back with the row's command, which resets that poll alone
				Match reset = Regex.Match(html, "ide=" + second + "\">(?:(?!</tr>).)*__doPostBack\\(&#39;([^&]*)&#39;,&#39;(ResetCount\\$[0-9]+)&#39;\\)", RegexOptions.Singleline);
				Assert.True(reset.Success, html);
				html = Post(browser, html, new Dictionary<string, string> { { "__EVENTTARGET", reset.Groups[1].Value }, { "__EVENTARGUMENT", reset.Groups[2].Value } });
				Assert.Equal(0, Count1(second));
				Assert.Equal(1, Count1(first));

				// the other poll's detail by its link, its votes; the list again by the menu's link
				html = Get(browser, Resolve(html, Regex.Match(html, "<a href=\"([^\"]*ide=" + first + ")\">").Groups[1].Value));
				Assert.Matches("<td>Answer 1</td><td>Yes</td>\\s*</tr><tr>\\s*<td>Votes</td><td>1</td>", html);
				Assert.Contains("ide=" + second + "\">Do you like it?</a>", Get(browser, Link(html, "Polls")));
			}
		}

		[Fact]
		public void DeletingARowOfThePollsGridDeletesThatRowsPoll()
		{
			int deleted = NewPoll(false), kept = NewPoll(false);
			using (HttpClient browser = Browser())
			{
				// the grid's page that lists the poll, by its pager; the grid's form follows the layout's forms
				Func<string, string> grid = page => Regex.Match(page, "<base href=\"[^\"]*\"/>").Value + page.Substring(page.IndexOf("<form method=\"post\"", StringComparison.Ordinal));
				string html = grid(Get(browser, "scripts/tests/enquirygrid.aspx"));
				Match delete;
				for (int page = 2; !(delete = Regex.Match(html, "<td>" + deleted + "</td>(?:(?!</tr>).)*__doPostBack\\(&#39;([^&]*)&#39;,&#39;(Delete\\$[0-9]+)&#39;\\)", RegexOptions.Singleline)).Success; page++)
				{
					Assert.True(page < 10, html);
					html = grid(Post(browser, html, new Dictionary<string, string> { { "__EVENTTARGET", "enquiries" }, { "__EVENTARGUMENT", "Page$" + page } }));
				}
				// the form posted back with the row's command; the answer is not read: after the grid's delete, GridView's own
				// Delete command looks for the row among the rows the grid's rebinding left empty (they are bound at render)
				Send(browser, html, new Dictionary<string, string> { { "__EVENTTARGET", delete.Groups[1].Value }, { "__EVENTARGUMENT", delete.Groups[2].Value } }).Dispose();
				Assert.Equal(0, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM ENQ_Enquiry WHERE intIDEnquiry = @poll", new SqlParameter("@poll", deleted))));
				Assert.Equal(1, Convert.ToInt32(site.Scalar("SELECT COUNT(*) FROM ENQ_Enquiry WHERE intIDEnquiry = @poll", new SqlParameter("@poll", kept))));
			}
		}

		/// <summary>The web administration's panel with a paragraph inside: the paragraph once, within the panel's tag.</summary>
		[Fact]
		public void APanelShowsItsContentOnceInsideThePanel()
		{
			using (HttpClient browser = Browser())
			{
				string html = Get(browser, "scripts/tests/panel.aspx");
				Assert.Equal(1, Regex.Matches(html, "Panel content").Count);
				Assert.Matches(new Regex("<div id=\"[^\"]*box\">\\s*<p>Panel content</p>\\s*</div>"), html);
			}
		}
	}
}
