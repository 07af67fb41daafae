/*
 * Checks the shared helper rules: working-day arithmetic with public holidays, HTML filtering and
 * plain-text conversion, culture-independent XML formatting, address templates, and conversions
 * that map empty input to sentinel values. Every test calls static helpers directly and needs no
 * core or database. Only the XML formatter test changes shared state, the thread culture, and it
 * restores it in finally.
 */
using System;
using System.Globalization;
using System.Threading;
using Quaretix.InShop.Misc.General;
using Quaretix.InShop.Misc.Xml;
using Xunit;

namespace InShop.Tests.BusinessConfig
{
	public class MiscRulesTests
	{
		[Fact]
		public void DayHelperKnowsCzechHolidaysAndEasterMonday()
		{
			Assert.True(DayHelper.IsHolidayDay(new DateTime(2024, 4, 1)));   // Easter Monday 2024
			Assert.True(DayHelper.IsHolidayDay(new DateTime(2025, 4, 21)));  // Easter Monday 2025
			Assert.False(DayHelper.IsHolidayDay(new DateTime(2025, 4, 22)));
			Assert.True(DayHelper.IsHolidayDay(new DateTime(2025, 5, 1)));   // Labour Day
			Assert.True(DayHelper.IsHolidayDay(new DateTime(2025, 10, 28)));
			// Friday before Easter: the weekend and Easter Monday are skipped.
			Assert.Equal(new DateTime(2025, 4, 22), DayHelper.GetWorkDay(new DateTime(2025, 4, 18), 1));
			// Starting from a day that is itself a holiday, the result skips the holidays that
			// follow and the weekend after them.
			Assert.Equal(new DateTime(2025, 12, 29), DayHelper.GetNearestWorkDayWithCurrent(new DateTime(2025, 12, 24)));
		}

		[Fact]
		public void AdvancedFilterDropsScriptsEventsAndUnsafeUrls()
		{
			string html = "<p onclick=\"steal()\">Hi<script>alert(1)</script> <a href=\"javascript:alert(1)\" target=\"_x\">x</a>"
				+ "<a href=\"https://shop.cz/\">ok</a><img src=\"http://shop.cz/a.png\" onerror=\"x()\" alt=\"a\"><iframe src=\"http://evil\"></iframe></p>";
			bool modified = false;
			// Both arguments are passed by ref: the HTML string is rewritten in place, and the
			// flag reports that something was removed or changed.
			SafeHtml.AdvancedFilter(ref html, ref modified);

			Assert.True(modified);
			Assert.DoesNotContain("script", html);
			Assert.DoesNotContain("onclick", html);
			Assert.DoesNotContain("onerror", html);
			Assert.DoesNotContain("iframe", html);
			Assert.DoesNotContain("javascript", html);
			Assert.DoesNotContain("target", html);
			// The link with a javascript URL is kept, but its href is replaced by "#blocked" and
			// its target attribute is dropped. The https link passes through unchanged.
			Assert.Contains("href=\"#blocked\"", html);
			Assert.Contains("<a href=\"https://shop.cz/\">ok</a>", html);
			Assert.Contains("alt=\"a\"", html);
			// The event attribute is removed from the paragraph tag itself, so the tag stays but
			// has no attributes.
			Assert.StartsWith("<p>Hi", html);
		}

		[Fact]
		public void HtmlToPlainTextDropsTagsScriptsAndDecodesEntities()
		{
			Assert.Equal("Tom & Jerry", SafeHtml.HTMLToPlainText("<b>Tom &amp; Jerry</b><script>var a = 1;</script>").Trim());
			// A lone "<" that opens no tag is kept as text, and this result is compared without
			// trimming.
			Assert.Equal("plain < text", SafeHtml.HTMLToPlainText("plain < text"));
		}

		[Fact]
		public void XmlFormatterWritesCultureIndependentTextAndNullSentinels()
		{
			CultureInfo old = Thread.CurrentThread.CurrentCulture;
			// cs-CZ uses a comma as its decimal separator, so the "1.5" assertions would fail if
			// the formatter followed the thread culture.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
			try
			{
				Assert.Equal("1.5", XmlFormatter.Format(1.5d));
				Assert.Equal("1.5", XmlFormatter.Format(1.5f));
				Assert.Equal(1.5f, XmlFormatter.Parse(XmlFormatter.Format(1.5f), typeof(float)));
				Assert.Equal("2024-03-05T07:08:09", XmlFormatter.Format(new DateTime(2024, 3, 5, 7, 8, 9)));
				// int.MinValue and DateTime.MinValue are the null sentinels, which FormatWithNull
				// turns into null.
				Assert.Null(XmlFormatter.FormatWithNull(int.MinValue));
				Assert.Null(XmlFormatter.FormatWithNull(DateTime.MinValue));
				Assert.Equal(true, XmlFormatter.Parse("1", typeof(bool)));
				// A whitespace-only string parses as false rather than failing.
				Assert.Equal(false, XmlFormatter.Parse(" ", typeof(bool)));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = old;
			}
		}

		[Fact]
		public void XmlFormatterReadsDecimalCommaAsDecimalSeparator()
		{
			// A comma is also read as the decimal separator, with the culture left as it is.
			Assert.Equal(1.5d, XmlFormatter.Parse("1,5", typeof(double)));
			Assert.Equal(1.5f, XmlFormatter.Parse("1,5", typeof(float)));
		}

		[Fact]
		public void AddressFormatterDropsSeparatorsOfEmptyParts()
		{
			// A "[?...]" separator is kept only when the parts on both sides of it are non-empty.
			// The "\n" separator comes out as "\r\n", as the expected strings show.
			const string format = "{0}[?, ][{1}][?\n][{2}]";
			Assert.Equal("Main 1, Flat 2\r\n110 00 Praha", AddressFormatter.Format(format, new object[] { "Main 1", "Flat 2", "110 00 Praha" }));
			Assert.Equal("Main 1, Flat 2", AddressFormatter.Format(format, new object[] { "Main 1", "Flat 2", "" }));
			Assert.Equal("Flat 2\r\n110 00 Praha", AddressFormatter.Format(format, new object[] { "", "Flat 2", "110 00 Praha" }));
		}

		[Fact]
		public void StaticFunctionsConvertEmptyValuesToNullSentinels()
		{
			// Empty input for int gives the int.MinValue sentinel, while null for short gives 0,
			// so the two cases do not map to the same value.
			Assert.Equal(int.MinValue, StaticFunctions.ConvertValueFromString("", typeof(int)));
			Assert.Equal((short)0, StaticFunctions.ConvertValueFromString(null, typeof(short)));
			Assert.Equal(12.5, StaticFunctions.ConvertValueFromString("12.5", typeof(double)));
			Assert.Equal(true, StaticFunctions.ConvertToSystemType("on", typeof(bool)));
			Assert.Equal(false, StaticFunctions.ConvertToSystemType(DBNull.Value, typeof(bool)));
			// Dates are written as ODBC timestamp escapes. DateTime.MinValue is raised to the
			// earliest value a SQL Server datetime column accepts.
			Assert.Equal("{ts '2009-03-05 07:08:09'}", StaticFunctions.DateTimeToSql(new DateTime(2009, 3, 5, 7, 8, 9)));
			Assert.Equal("{ts '1753-01-01 00:00:00'}", StaticFunctions.DateTimeToSql(DateTime.MinValue));
			Assert.True(StaticFunctions.isEmail("jan.novak@shop.cz"));
			// An address whose domain has no dot is rejected.
			Assert.False(StaticFunctions.isEmail("jan.novak@shop"));
		}
	}
}
