/*
 * Checks how UrlBuilder forms shop.aspx action links: Url appends the parameters raw, and
 * EncodedUrl form-encodes them.
 */
using System.Collections;
using Quaretix.InShop.ShopManager;
using Xunit;

namespace InShop.Tests.WebShop
{
	/// <summary>The links of the shop's actions (the tags' and modules' links to shop.aspx).</summary>
	public class UrlBuilderTests
	{
		[Fact]
		public void ActionLinkCarriesTheParametersRawOrEncoded()
		{
			Hashtable parameters = new Hashtable();
			parameters.Add("Phrase", "a&b c");
			UrlBuilder builder = new UrlBuilder("DoSearch", parameters);

			Assert.Equal("~/scripts/shop.aspx?action=DoSearch&Phrase=a&b c", builder.Url);
			// In the encoded form '&' becomes %26 and a space becomes '+', so the value cannot
			// split the query.
			Assert.Equal("~/scripts/shop.aspx?action=DoSearch&Phrase=a%26b+c", builder.EncodedUrl);
			// With null parameters the link carries only the action.
			Assert.Equal("~/scripts/shop.aspx?action=ShowShoppingCart", new UrlBuilder("ShowShoppingCart", null).EncodedUrl);
		}
	}
}
