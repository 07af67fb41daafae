using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace InShop.Tests.ShopModulesWeb
{
	/// <summary>The poll's captcha: the code of a picture the visitor's page showed is good for one vote.</summary>
	public partial class ShopModulesTests
	{
		string Challenge(string html)
		{
			return WebUtility.HtmlDecode(Regex.Match(html, "name=\"enquiry_challenge\" value=\"([^\"]*)\"").Groups[1].Value);
		}

		string Code(HttpClient browser, string challenge)
		{
			return Regex.Match(Get(browser, "scripts/tests/captcha.aspx?challenge=" + Uri.EscapeDataString(challenge)), "<pre id=\"code\">([^<]*)</pre>").Groups[1].Value;
		}

		[Fact]
		public void ASolvedCaptchaCountsOneVoteAndTheNextVoteTakesTheNewPicturesCode()
		{
			int first = NewPoll(true), second = NewPoll(true);
			using (HttpClient browser = Browser())
			{
				string challenge = Challenge(Get(browser, "scripts/tests/enquiry.aspx"));
				string code = Code(browser, challenge);
				string html = Get(browser, "scripts/tests/enquiry.aspx?action=EnquiryVote&enquiryid=" + first + "&answer=1&captchacode=" + code + "&enquiry_challenge=" + Uri.EscapeDataString(challenge));
				Assert.Equal(1, Count1(first));

				// the same picture's code again, for the other poll: refused
				Get(browser, "scripts/tests/enquiry.aspx?action=EnquiryVote&enquiryid=" + second + "&answer=1&captchacode=" + code + "&enquiry_challenge=" + Uri.EscapeDataString(challenge));
				Assert.Equal(0, Count1(second));

				// the code of the picture the page shows now: counted
				string next = Challenge(html);
				Assert.NotEqual(challenge, next);
				Get(browser, "scripts/tests/enquiry.aspx?action=EnquiryVote&enquiryid=" + second + "&answer=1&captchacode=" + Code(browser, next) + "&enquiry_challenge=" + Uri.EscapeDataString(next));
				Assert.Equal(1, Count1(second));
			}
		}
	}
}
