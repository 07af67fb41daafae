/*
 * Tests the skin editor's CSS model and its value parsers. An EnhCSSParser merges the schema sheet
 * with the skin's own part. SetElementData marks an element New, MarkAllAsSaved turns it Modified,
 * and DifCss holds only the differences, which reload as the own part. Shadow, gradient and
 * background texts are parsed into their parts and written out for each browser. Batch update
 * commands read from XML work on a plain CSSParser. Derived colours are checked with HSL and HSB
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using Quaretix.InShop.Designer.DesignerUtilities;
using Xunit;

namespace InShop.Tests.DesignerUtilities
{
	/// <summary>
	/// The skin editor's CSS model: the schema's style sheet is the original part, the skin's saved
	/// differences the own part; edits go in through SetElementData and the differences come out of
	/// DifCss, which the editor stores and loads back as the own part.
	/// </summary>
	public class CssParserTests
	{
		/// <summary>
		/// Each test reads one of these rules: the body colour and layered background, the box
		/// shadow and border, the header gradient.
		/// </summary>
		const string SchemaCss =
			"@import url(\"https://fonts.googleapis.com/css?family=Roboto\");\n" +
			"body { color: #333333; background: #ffffff url(\"img/bg.png\") repeat-x left top; }\n" +
			".box { box-shadow: 2px 2px 4px #000000; border: 1px solid #cccccc; }\n" +
			".header { background: linear-gradient(to bottom, #ff0000 0%, #0000ff 100%); }\n";

		/// <summary>
		/// Every EnhCSSParser in these tests comes from here: the schema part is set first, then
		/// the skin's own part.
		/// </summary>
		static EnhCSSParser Load(string css, string own)
		{
			EnhCSSParser parser = new EnhCSSParser();
			parser.OriginalCss = css;
			parser.OwnCss = own;
			return parser;
		}

		[Fact]
		public void EditedValuesAreWrittenAsDifferencesAndReadBack()
		{
			EnhCSSParser parser = Load(SchemaCss, string.Empty);
			Assert.Equal("#333333", parser.GetElementData("body", "color"));
			// A value taken unchanged from the schema reads Unchanged.
			Assert.Equal(ElementStateEnum.Unchanged, parser.GetElement("body", "color").ElementState);

			parser.SetElementData("body", "color", "#112233");
			parser.SetElementData(".box", "box-shadow", "inset 1px 1px 3px 2px rgba(0,0,0,0.5)");
			parser.SetElementData(".header", "background", "linear-gradient(45deg, #00ff00, #ffffff 50%, #000000)");
			parser.AddImportUrl("https://fonts.googleapis.com/css?family=Lato");
			// Not saved yet (red in the editor), then saved but still differing from the schema (blue).
			Assert.Equal(ElementStateEnum.New, parser.GetElement("body", "color").ElementState);
			// Taken while the edits are still New; the checks below show it holds the edited
			// colour but not the untouched border.
			string dif = parser.DifCss;
			parser.MarkAllAsSaved();
			Assert.Equal(ElementStateEnum.Modified, parser.GetElement("body", "color").ElementState);
			Assert.Contains("#112233", dif);
			Assert.DoesNotContain("#cccccc", dif);

			// With the differences as the own part, edited values win and untouched ones such as
			// the border still come from the schema.
			EnhCSSParser reloaded = Load(SchemaCss, dif);
			Assert.Equal("#112233", reloaded.GetElementData("body", "color"));
			Assert.Equal("1px solid #cccccc", reloaded.GetElementData(".box", "border"));
			// In inset 1px 1px 3px 2px the third length is the radius and the fourth the spread;
			// alpha 0.5 becomes 128 (0.5 × 255 = 127.5, rounded up).
			BoxShadowCssElement shadow = new BoxShadowCssElement(reloaded.GetElementData(".box", "box-shadow"));
			Assert.True(shadow.IsInset);
			Assert.Equal("3px", shadow.Radius.RawValue);
			Assert.Equal("2px", shadow.Spread.RawValue);
			Assert.Equal(Color.FromArgb(128, 0, 0, 0), shadow.ColorValue.Color);
			GradientCssValue gradient = new GradientCssValue(reloaded.GetElementData(".header", "background"));
			// 45deg is not one of the named directions, so it reads as custom with the angle kept;
			// the three stops are counted even where one has no position.
			Assert.Equal(BackgroundElement.GradientOrientationEnum.custom, gradient.Orientation.AngleType);
			Assert.Equal(45, gradient.Orientation.AngleValue);
			Assert.Equal(3, gradient.ColorStops.Count);
			Assert.Equal("#00ff00", gradient.StartColor.RawValue);
			// Both font families end up in one import rule.
			Assert.Contains("family=Roboto|Lato", reloaded.ExportCss());
		}

		[Fact]
		public void BackgroundAndGradientAreReadAndWrittenForEachBrowser()
		{
			BackgroundElement background = new BackgroundElement();
			// The shorthand is split into colour, image address with its quotes removed, repeat
			// and position.
			background.RawValue = "#ffffff url(\"img/bg.png\") repeat-x left top";
			Assert.Equal("#ffffff", background.ColorValue);
			Assert.Equal("img/bg.png", background.ImageUrl);
			Assert.Equal(BackgroundElement.RepeatEnum.repeatX, background.Repeat);
			Assert.Equal("left top", background.Position);

			BackgroundElement.GradientOrientation down = new GradientCssValue("linear-gradient(to bottom, #ff0000 0%, #0000ff 100%)").Orientation;
			Assert.Equal(BackgroundElement.GradientOrientationEnum.toDown, down.AngleType);
			Assert.Equal("to bottom", down.ToCssString(BrowserCompatibilityEnum.standard));
			// Prefixed gradients name the side they start from; the old WebKit form names both points.
			Assert.Equal("top", down.ToCssString(BrowserCompatibilityEnum.Webkit));
			Assert.Equal("left top, left bottom", down.ToCssString(BrowserCompatibilityEnum.WebkitOld));
			// IE8 gets a filter parameter instead of a direction, with 0 for this top-to-bottom
			// gradient.
			Assert.Equal("GradientType=0", down.ToCssString(BrowserCompatibilityEnum.IE8));
		}

		[Fact]
		public void CommentsAndTheConfigCommentSurviveASave()
		{
			// The config comment (parser options) heads the skin's own part.
			string own = "/* <css><parseroptions><onerowstyle>true</onerowstyle></parseroptions></css> */\nbody { color: #333333; }\n";
			EnhCSSParser parser = Load(string.Empty, own);
			// The options come from the XML inside the leading comment of the own part.
			Assert.True(parser.ParserOptions.OneRowStyle);

			string saved = parser.DifCss;
			EnhCSSParser reloaded = Load(string.Empty, saved);
			Assert.True(reloaded.ParserOptions.OneRowStyle);
			// Saving the reloaded parser gives the same text again, so a save followed by a load
			// changes nothing.
			Assert.Equal(saved, reloaded.DifCss);

			string exported = Load("/* hlavička */\nbody { color: #333333; }\n", string.Empty).ExportCss();
			Assert.Contains("/* hlavička */", exported);
			// The schema comment is exported once, without its delimiters being wrapped a second
			// time.
			Assert.DoesNotContain("/* /*", exported);
		}

		[Fact]
		public void MediaBlocksAreExportedAndKeptInTheSavedDifferences()
		{
			const string media = "@media print { .box { display: none; } }\n";
			Assert.Contains("display: none", Load(SchemaCss + media, string.Empty).ExportCss());
			// A block rule of the skin's own part is saved with its block and read back.
			string dif = Load(SchemaCss, media).DifCss;
			Assert.Contains("display: none", Load(SchemaCss, dif).ExportCss());
		}

		[Fact]
		public void BatchSetColorReplacesOnlyTheGivenColourAndKeepsThePosition()
		{
			// The skin editor's batch update of a CSS file by a command file.
			CSSParser parser = new CSSParser();
			parser.SplitMoreSelectors = false;
			parser.OneRowStyle = true;
			// Both options are set before InnerText, so the text is parsed with them.
			parser.InnerText = ".a { background: #000000 url(img/a.png) no-repeat center; }\n.b { background: #ffffff url(img/b.png) no-repeat center; }\n";
			XmlDocument file = new XmlDocument();
			file.LoadXml("<commands><command name='setcolor' element='background'><params><color>#336699</color><replace>#000000</replace></params></command></commands>");
			CssUpdateCommand command = new CssUpdateCommand();
			command.LoadFromXml(file.SelectSingleNode("/commands/command"));
			parser.ProcessCssUpdatesByList(new List<CssUpdateCommand> { command });
			// Only the value holding #000000 gets the new colour; both values come back with a
			// single-quoted url and an added scroll, so the untouched rule is rewritten too.
			Assert.Equal("#336699 url('img/a.png') no-repeat center scroll", parser.GetElement(".a", "background").RawValue);
			Assert.Equal("#ffffff url('img/b.png') no-repeat center scroll", parser.GetElement(".b", "background").RawValue);
		}

		[Fact]
		public void BatchReplaceUrlPassesOverALayerWithoutAnImage()
		{
			CSSParser parser = new CSSParser();
			parser.SplitMoreSelectors = false;
			parser.OneRowStyle = true;
			// The first background layer is a gradient with no url; the replacement still reaches
			// the url of the second layer.
			parser.InnerText = ".a { background: linear-gradient(#000000, #ffffff), url(img/a.png) no-repeat; }\n";
			XmlDocument file = new XmlDocument();
			file.LoadXml("<commands><command name='replaceurl' element='background'><params><search>img/</search><replaceWith>obr/</replaceWith></params></command></commands>");
			CssUpdateCommand command = new CssUpdateCommand();
			command.LoadFromXml(file.SelectSingleNode("/commands/command"));
			parser.ProcessCssUpdatesByList(new List<CssUpdateCommand> { command });
			Assert.Contains("obr/a.png", parser.GetElement(".a", "background").RawValue);
		}

		[Fact]
		public void FadeGivesATranslucentColour()
		{
			// #336699 gives 51, 102 and 153; fade sets the alpha to 50 %, written with two
			// decimals.
			Assert.Equal("rgba(51,102,153,0.50)", new ColorCssValue("fade(#336699, 50%)").Evaluate(new Dictionary<string, CssVariable>()));
		}

		[Fact]
		public void DerivedColoursAreComputedInHslAndHsb()
		{
			Dictionary<string, CssVariable> variables = new Dictionary<string, CssVariable>();
			// lighten/darken work on HSL lightness, saturate and spin on HSB.
			Assert.Equal("#6699cc", new ColorCssValue("lighten(#336699, 20%)").Evaluate(variables));
			Assert.Equal("#996633", new ColorCssValue("spin(#336699, 180)").Evaluate(variables));
			Assert.Equal("#336699", new ColorCssValue("saturate(#336699, 0)").Evaluate(variables));

			HSLColor hsl = new HSLColor(Color.FromArgb(255, 51, 102, 153));
			// For 51,102,153 the channel maximum is 0.6 and the minimum 0.2, so lightness is 0.4,
			// saturation is (0.6 − 0.2) / (0.6 + 0.2) = 0.5, and hue is 210.
			Assert.Equal(210, Math.Round(hsl.Hue));
			Assert.Equal(50, Math.Round(hsl.Saturation));
			Assert.Equal(40, Math.Round(hsl.Lightness));
			HSBColor hsb = new HSBColor(Color.FromArgb(255, 51, 102, 153));
			// In HSB the brightness is the maximum, 0.6, and the saturation is 0.4 / 0.6 ≈ 0.67.
			Assert.Equal(67, Math.Round(hsb.Saturation));
			Assert.Equal(60, Math.Round(hsb.Brightness));

			// Setting a component to its own value gives the same colour back, for any colour.
			Random random = new Random(7);
			for (int i = 0; i < 500; i++)
			{
				Color color = Color.FromArgb(255, random.Next(256), random.Next(256), random.Next(256));
				HSLColor l = new HSLColor(color);
				// Assigning the property recomputes RGB from the stored components, so the
				// conversion has to round-trip exactly.
				l.Lightness = l.Lightness;
				Assert.Equal(color, l.RGB);
				HSBColor b = new HSBColor(color);
				b.Hue = b.Hue;
				Assert.Equal(color, b.RGB);
			}
		}
	}
}
