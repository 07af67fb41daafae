/*
 * Checks the HTML parser used by the description editor. HtmlToXhtml turns loose HTML into XHTML,
 * and parse returns a document whose tags can be selected, changed and written back. The cases
 * cover lower-casing and quoting, tags closed by the tag rules, styles that contain colons, CDATA
 * text, a stray less-than sign and an empty element left open.
 */
using Quaretix.InShop.Modules.HtmlParser.HtmlDoc;
using Quaretix.InShop.Modules.HtmlParser.Parser;
using Xunit;

namespace InShop.Tests.Foundation
{
	public class HtmlParserTests
	{
		[Fact]
		public void WritesParsedHtmlBackAsXhtml()
		{
			// As the description editor stores what it was given.
			XhtmlOptions options = new XhtmlOptions();
			// With these options, align moves into a style, b becomes strong, br and img close
			// themselves and img gets an empty alt.
			string xhtml = new HtmlParser().HtmlToXhtml("<P ALIGN=center>Hello<BR><b>world</b></P><img src=x.png>", options, false);

			Assert.Equal("<p style=\"text-align: center\">Hello<br /><strong>world</strong></p><img src=\"x.png\" alt=\"\" />", xhtml);
		}

		[Fact]
		public void ClosesOmittedEndTagsByTheTagRules()
		{
			// An unclosed li, td, p or option ends at its next sibling or at the end of its
			// parent, while nested lists and tables keep their own levels.
			string xhtml = new HtmlParser().HtmlToXhtml(
				"<ul><li>a<li>b<ul><li>c</ul></ul><table><tr><td>1<td>2<table><tr><td>x</td></tr></table></td></tr></table><p>one<p>two<div>three</div>"
				+ "<select><option selected>a<option>b</select>", false);

			// The bare selected attribute is written as selected="selected".
			Assert.Equal("<ul><li>a</li><li>b<ul><li>c</li></ul></li></ul>"
				+ "<table><tr><td>1</td><td>2<table><tr><td>x</td></tr></table></td></tr></table><p>one</p><p>two</p><div>three</div>"
				+ "<select><option selected=\"selected\">a</option><option>b</option></select>", xhtml);
		}

		[Fact]
		public void FindsTagsAndRewritesAnAttribute()
		{
			// As the editor rewrites local image paths.
			HtmlDocument doc = new HtmlParser().parse("<html><head><title>T</title></head><body><p>x<img src=\"a.png\"><IMG SRC='b.png'></p></body></html>");
			HtmlNodeList images = doc.SelectTags("img");

			Assert.Equal(2, images.Count);
			((HtmlTag)images[1]).attributes["SRC"].value = "c.png";
			Assert.Contains("<title>T</title>", doc.getSource(true));
			Assert.Contains("c.png", doc.getSource(true));
			Assert.DoesNotContain("b.png", doc.getSource(true));
		}

		[Fact]
		public void KeepsAColonInsideAStyleValue()
		{
			// The editor's options move align into the style, which parses the style first.
			string xhtml = new HtmlParser().HtmlToXhtml("<p align=center style=\"background: url(http://shop.example/a.png)\">x</p>", new XhtmlOptions(), false);

			// The colon inside url(...) must not split the declaration, and the moved align is
			// appended after the existing style.
			Assert.Equal("<p style=\"background: url(http://shop.example/a.png); text-align: center\">x</p>", xhtml);
		}

		[Fact]
		public void KeepsTheTextOfACDataSection()
		{
			string xhtml = new HtmlParser().HtmlToXhtml("<p>a<![CDATA[b < c]]>d</p>", new XhtmlOptions(), false);

			// The CDATA markers are dropped and the text joins its neighbours, with < escaped.
			Assert.Equal("<p>ab &lt; cd</p>", xhtml);
		}

		[Fact]
		public void ReadsATagRightAfterALessThanSignInText()
		{
			string xhtml = new HtmlParser().HtmlToXhtml("<p>if a<b<strong>then</strong> c</p>", new XhtmlOptions(), false);

			// The "<b" runs straight into another <, so it is kept as escaped text, and the real
			// strong tag right after it is still read.
			Assert.Equal("<p>if a&lt;b<strong>then</strong> c</p>", xhtml);
		}

		[Fact]
		public void ClosesAnEmptyTagThatWasNeverClosed()
		{
			string xhtml = new HtmlParser().HtmlToXhtml("<div>x<p></div>", new XhtmlOptions(), false);

			// The p left open is closed inside the div as an empty pair, not as a self-closing
			// tag.
			Assert.Equal("<div>x<p></p></div>", xhtml);
		}
	}
}
