/*
 * Tests the language manager against the Czech language plugin in the build's Languages folder.
 * The cases cover loading and selecting, keyed texts by table, the errors raised before loading or
 * selecting, Czech plural forms in count strings, and localizing a control by its class and field
 * names. The assembly attribute here turns off parallel runs for the whole test assembly.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Languages;
using Xunit;

// One test class at a time: Mono's WinForms starting its X11 input method while another class's thread loads
// assemblies crashed the test host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InShop.Tests.Foundation
{
	public class LanguageTests
	{
		// The build's layout: out/tests/Foundation.Tests/ next to out/Languages/.
		static readonly string LanguagesDir = Path.GetFullPath(Path.Combine(
			Path.GetDirectoryName(new Uri(typeof(LanguageTests).Assembly.CodeBase).LocalPath), "..", "..", "Languages"));

		static LanguageManager Czech()
		{
			LanguageManager lm = new LanguageManager();
			lm.LanguageDirectory = LanguagesDir;
			lm.LoadLanguages();
			// SelectLanguage returns false for an unknown code, so this assert stops every test at
			// once if the Czech plugin is missing.
			Assert.True(lm.SelectLanguage("cs-CZ"));
			return lm;
		}

		[Fact]
		public void LoadsTheCzechPluginAndReturnsKeyedTexts()
		{
			LanguageManager lm = Czech();

			Assert.Equal("Čeština", lm.SelectedLanguage.LanguageName);
			Assert.NotNull(lm.SelectedLanguage.LanguageFlag);
			Assert.Equal("Ano", lm.GetString("Yes"));
			// A null table with an upper-case key still finds the same text as the one-argument
			// overload.
			Assert.Equal("Ano", lm.GetString((string)null, "YES"));
			Assert.Equal("Rok {0}", lm.GetString("Exchanges", "logprotocolexplorer.yearlabel"));
			// An unknown key in a known table gives an empty string; only an unknown table throws.
			Assert.Equal(string.Empty, lm.GetString("Normal", "no.such.key"));
		}

		[Fact]
		public void RefusesTextsUntilLoadedAndSelected()
		{
			LanguageManager lm = new LanguageManager();
			lm.LanguageDirectory = LanguagesDir;
			Assert.Throws<ENoLanguagesLoaded>(() => lm.GetString("Yes"));
			lm.LoadLanguages();
			Assert.Throws<ENoLanguageSelected>(() => lm.GetString("Yes"));
			// A failed selection keeps the current one: null before any choice, and cs-CZ after
			// one.
			Assert.False(lm.SelectLanguage("xx-XX"));
			Assert.Null(lm.SelectedLanguage);

			lm = Czech();
			Assert.False(lm.SelectLanguage("xx-XX"));
			Assert.Equal("cs-CZ", lm.SelectedLanguage.LanguageCode);
			Assert.Throws<EUnknownTextTableException>(() => lm.GetString("NoSuchTable", "Yes"));
		}

		[Fact]
		public void CountStringsTakeTheCzechPluralForm()
		{
			LanguageManager lm = Czech();

			Assert.Equal("1 soubor", lm.FormatCountString("{0} {0:soubor,soubory,souborů}", 1));
			Assert.Equal("3 soubory", lm.FormatCountString("{0} {0:soubor,soubory,souborů}", 3));
			Assert.Equal("5 souborů", lm.FormatCountString("{0} {0:soubor,soubory,souborů}", 5));
			// With commas, 1 takes the first form, 3 the second and 5 the third; with semicolons,
			// the list starts with an extra form used for zero.
			Assert.Equal("nic", lm.FormatCountString("{0:nic;soubor;soubory;souborů}", 0));
		}

		// Named like the screen whose texts the Czech table holds under "emailNews.".
		class emailNews : UserControl
		{
			public GroupBox gbPosition = new GroupBox();
			/// <summary>
			/// Private fields are localized too, and the test reads this one back through
			/// FooterCollsText.
			/// </summary>
			private RadioButton rbFooterColls = new RadioButton();
			public string FooterCollsText { get { return rbFooterColls.Text; } }
		}

		[Fact]
		public void LocalizesTheControlsOfAScreen()
		{
			emailNews screen = new emailNews();
			Czech().LocalizeControl("Normal", screen);

			Assert.Equal("Umístění formuláře", screen.gbPosition.Text);
			Assert.Equal("V pravém nebo levém sloupci", screen.FooterCollsText);
		}
	}
}
