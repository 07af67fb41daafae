using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace InShop.Tests.ShopModulesWeb
{
	/// <summary>
	/// The shop modules in the running shop as a browser uses them: the poll box on a page and its vote action
	/// (025), the discussion item action with its reCAPTCHA check (023), the web administration (051).
	/// </summary>
	public class ShopModulesTests : IClassFixture<ShopModulesSite>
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

		/// <summary>The web administration's login form (admin/pages/login.ascx) sent: the page that follows.</summary>
		string LogIn(HttpClient browser, string userName, string password)
		{
			HttpResponseMessage response = browser.PostAsync(site.BaseUrl + "scripts/shop.aspx", new FormUrlEncodedContent(new Dictionary<string, string> {
				{ "action", "Login" }, { "nextaction", "WebAdmin" }, { "username", userName }, { "password", password } })).Result;
			string html = response.Content.ReadAsStringAsync().Result;
			Assert.True(response.StatusCode == HttpStatusCode.OK, html);
			return html;
		}

		/// <summary>A poll shown now with two answers in Czech (the profile's default language); its id.</summary>
		int NewPoll(bool captcha)
		{
			return Convert.ToInt32(site.Scalar(
				"INSERT INTO ISObject (intIDISObjectType, intIDNest, datCreatedOn, datChangedOn, bitIsDeleted, bitBuiltIn, intVersionID) VALUES (6010, 1, GETDATE(), GETDATE(), 0, 0, 1) " +
				"INSERT INTO ENQ_Enquiry (intIDISObject, intPeriod, bitShowResult, bitCaptcha, bitVisibility, intCount1, intCount2) VALUES (SCOPE_IDENTITY(), 10, 1, " + (captcha ? 1 : 0) + ", 1, 0, 0) " +
				"DECLARE @id int SET @id = SCOPE_IDENTITY() " +
				"INSERT INTO ENQ_EnquiryLangAttrs (intIDEnquiry, intIDLanguage, strTitle, strQuestion, strAnswer1, strAnswer2) " +
				"SELECT @id, L.intIDLanguage, N'Poll', N'Do you like it?', N'Yes', N'No' FROM Language L INNER JOIN ISObject ISO ON ISO.intIDISObject = L.intIDISObject WHERE ISO.strExternalID = N'CS' " +
				"SELECT @id"));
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

				LogIn(browser, "admin", "demo");
				string html = Get(browser, "scripts/shop.aspx?action=WebAdmin&SubAction=DiscussionList");
				Assert.Contains("Welcome(autor: Tom )", html);
				Assert.DoesNotContain("Refused", html);
			}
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
				// the form and links of the administration's pages are relative to the shop's address
				Assert.Contains("<base href=\"" + site.BaseUrl + "\"/>", html);
				Assert.Contains("<form method=\"post\" action=\"scripts/shop.aspx\">", html);

				// the login goes on with the page that asked for it
				html = LogIn(browser, "admin", "demo");
				Assert.Contains("First question(autor: Tom )", html);
				Assert.Contains("An answer(autor: Ann )", html);
			}
		}

		[Fact]
		public void TheWebAdministrationsLoginRefusesAWrongPasswordWithTheShopsMessage()
		{
			using (HttpClient browser = Browser())
			{
				Get(browser, "scripts/shop.aspx?action=WebAdmin");
				string html = LogIn(browser, "admin", "wrong password");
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
				LogIn(browser, "admin", "demo");
				Assert.Contains("Web administration: log in", Get(browser, "scripts/shop.aspx?action=AdminDiscussions"));

				LogIn(browser, "merchant", "demo");
				string html = Get(browser, "scripts/shop.aspx?action=AdminDiscussions");
				Assert.Contains("<td>Delivery time</td><td>Eva</td>", html);
				Assert.Contains("<td>Spare parts</td><td>Jan</td>", html);
			}
		}

		[Fact]
		public void TheWebAdministrationListsEveryPoll()
		{
			int first = NewPoll(false), second = NewPoll(false);
			using (HttpClient browser = Browser())
			{
				LogIn(browser, "admin", "demo");
				string html = Get(browser, "scripts/shop.aspx?action=WebAdmin&SubAction=EnquiryList");
				Assert.Contains("ide=" + first + "\">Do you like it?</a>", html);
				Assert.Contains("ide=" + second + "\">Do you like it?</a>", html);
				Assert.DoesNotContain("Invalid item", html);
			}
		}
	}
}
