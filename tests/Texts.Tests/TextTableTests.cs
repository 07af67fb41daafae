using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Languages;
using Xunit;

namespace InShop.Tests.Texts
{
	public class TextTableTests
	{
		// The build's layout: out/tests/Texts.Tests/ next to out/Languages/.
		static readonly string LanguagesDir = Path.GetFullPath(Path.Combine(
			Path.GetDirectoryName(new Uri(typeof(TextTableTests).Assembly.CodeBase).LocalPath), "..", "..", "Languages"));

		// The Designer's start: load the plug-ins of the Languages folder and select Czech.
		static LanguageManager Czech()
		{
			LanguageManager lm = new LanguageManager();
			lm.LanguageDirectory = LanguagesDir;
			lm.LoadLanguages();
			Assert.True(lm.SelectLanguage("cs-CZ"));
			return lm;
		}

		[Fact]
		public void LoginAndMainMenuTextsComeByNumber()
		{
			LanguageManager lm = Czech();

			// The main window caption and the File menu with its items.
			Assert.Equal("Quaretix InShop Manager", lm.GetString(0));
			Assert.Equal("Soubor", lm.GetString(60));
			Assert.Equal("Přihlásit jiného uživatele", lm.GetString(75));
			Assert.Equal("Konec", lm.GetString(62));
			// The login: splash status, the refusals with the user name filled in.
			Assert.Equal("Přihlašuji uživatele...", lm.GetString(23));
			Assert.Equal("Přihlášení", lm.GetString(25));
			Assert.Equal("Zadané heslo není správné.", lm.GetString(24));
			Assert.Equal("Uživatel 'novak' neexistuje.", string.Format(lm.GetString(27), "novak"));
			Assert.Equal("Přihlášen uživatel Jan Novák", string.Format(lm.GetString(31), "Jan Novák"));
			// A number the code never asks for, and numbers past either end, give no text.
			Assert.Equal(string.Empty, lm.GetString(9));
			Assert.Equal(string.Empty, lm.GetString(-1));
			Assert.Equal(string.Empty, lm.GetString(100000));
			// A missing number shown by FormatNumber.
			Assert.Equal("(nezadáno)", lm.FormatNumber(Int32.MinValue, "kg"));
		}

		[Fact]
		public void TextsOfItemsAndQuestionsNameWhatTheirCodeDoes()
		{
			LanguageManager lm = Czech();

			// the File menu item of the exchange module (Quaretix.InShop.Designer.Modules.Exchange) starts the import from the older version 3
			Assert.Equal("Import dat z verze 3", lm.GetString(2413));
			// the preview module (PreviewModul) asks while its preparation runs long: Yes waits on, No stops it
			Assert.Equal("Příprava náhledu obchodu trvá déle než obvykle. Chcete dál čekat?", lm.GetString(3642));
			// the new-version check (Quaretix.InShop.Designer.Modules.AboutBox) asks when the update server does not answer: Yes asks again
			Assert.Equal("Server s aktualizacemi neodpovídá. Chcete to zkusit znovu?", lm.GetString(3848));
		}

		[Fact]
		public void ConstantsNameTextsOfTheTable()
		{
			LanguageManager lm = Czech();

			Assert.Equal("Storno", lm.GetString(StringId.Cancel));
			Assert.Equal("Chyba", lm.GetString((int)StringId.MessageBoxCaption_Error));
			// A constant that reuses a numbered text of another screen.
			Assert.Equal(lm.GetString(551), lm.GetString(LanguageConstants.IMGINFO));
			Assert.Equal("640 x 480 px, 12 kB", string.Format(lm.GetString(LanguageConstants.IMGINFO), 640, 480, "12 kB"));
			// The font-style list reads the numbers between its first and last constant in a row.
			Assert.Equal(4, (int)StringId.CSSFontAlignInherit - (int)StringId.CSSFontAlignNormal + 1);

			// Every constant of the shared classes has a text.
			foreach (StringId id in Enum.GetValues(typeof(StringId)))
				Assert.False(string.IsNullOrEmpty(lm.GetString(id)), id.ToString());
			foreach (FieldInfo f in typeof(LanguageConstants).GetFields())
				Assert.False(string.IsNullOrEmpty(lm.GetString((int)f.GetValue(null))), f.Name);
		}

		[Fact]
		public void CountTextsOfTheTableTakeTheCzechPluralForm()
		{
			LanguageManager lm = Czech();

			// Warranty in months and delivery time in days, as the product detail shows them.
			Assert.Equal("1 měsíc", lm.FormatCountString(lm.GetString(712), 1));
			Assert.Equal("3 měsíce", lm.FormatCountString(lm.GetString(712), 3));
			Assert.Equal("24 měsíců", lm.FormatCountString(lm.GetString(712), 24));
			Assert.Equal("2 dny", lm.FormatCountString(lm.GetString(713), 2));
			Assert.Equal("14 dní", lm.FormatCountString(lm.GetString(713), 14));
		}

		[Fact]
		public void KeyedTextsTheScreensAskForAreThere()
		{
			LanguageManager lm = Czech();

			// Kept in Czech.Properties.Resources, read before the Normal table.
			Assert.Equal("Nový filtr", lm.GetString("FilterEdit_NewFilter"));
			Assert.Equal("se rovná", lm.GetString("FilterConstructor.SearchOperator.Equal"));
			Assert.Equal("Okraj (všechny strany)", lm.GetString("Normal", "ControlCommon.all"));
			// The Normal table still answers the keys the resources lack.
			Assert.Equal("začíná na", lm.GetString("FilterConstructor.SearchOperator.StartsWith"));
			Assert.Equal("Detail", lm.GetString("Exchanges", "ExchangeProtocol.ErrorItems.colErrorDetailHeader"));
		}

		// Named like the social-networks settings page, whose texts the "SocialNetworks" table holds.
		class SocialNetworks : UserControl
		{
			public TabPage tpFacebookProfile = new TabPage();
			public CheckBox chbShowProfile = new CheckBox();
			public RadioButton rbCustomSkin = new RadioButton();
			private Label lPosition = new Label();
			public string PositionText { get { return lPosition.Text; } }
		}

		[Fact]
		public void LocalizeControlFillsThePageFromItsOwnTable()
		{
			LanguageManager lm = Czech();
			SocialNetworks page = new SocialNetworks();

			lm.LocalizeControl("SocialNetworks", page);

			Assert.Equal("Facebook profil", page.tpFacebookProfile.Text);
			Assert.Equal("Zobrazovat odkaz na Facebook profil", page.chbShowProfile.Text);
			Assert.Equal("Vlastní kód pro odkaz na Facebook profil", page.rbCustomSkin.Text);
			Assert.Equal("Umístění odkazu na stránce", page.PositionText);
			// The page's help texts and position names by key.
			Assert.Equal("v patičce stránky", lm.GetString("SocialNetworks", "SocialNetworks.cbPosition.down"));
		}
	}
}
