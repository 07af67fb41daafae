/*
 * Checks the rules MoneyXslExtension applies when data moves between the shop and the program
 * MoneyS3Site provides, together with MoneySetuper's agenda listing and MoneyAccess's reading of
 * one agenda. The extension tests build it through Extension, which loads the connector
 * configuration from the build folder on every call, so a test that changes the configuration
 * affects no other test. Several worked values here are the same ones the connector tests expect
 * in imported and exported files.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.MoneyConnectors;
using Quaretix.InShop.MoneyConnectors.Utils;
using Xunit;

namespace InShop.Tests.MoneyConnectors
{
	public class MoneyS3RulesTests
	{
		/// <summary>
		/// Hands the loaded configuration back through out, so a test can change it and build a new
		/// extension on it.
		/// </summary>
		static MoneyXslExtension Extension(out Configuration config)
		{
			config = ConfigurationManager.Load(Path.Combine(MoneyS3Site.BinDir, "MoneyConnector.config.xml"));
			return new MoneyXslExtension(config, MoneyS3Site.Relations());
		}

		[Fact]
		public void GetAgendsListsTheAgendasWithTheirYears()
		{
			// A site built from the MoneyAgendas data set and disposed at the end of the block.
			using (MoneyS3Site site = new MoneyS3Site("MoneyAgendas"))
			{
				// Sorted by code, so the asserts do not depend on the order in which agendas are
				// listed.
				MoneySetuper.MoneyAgenda[] agendas = MoneySetuper.GetAgends(site.AppPath).OrderBy(a => a.Code).ToArray();

				// Agenda.OLD has no settings file and is left out
				Assert.Equal(new[] { "ABC", "XYZ" }, agendas.Select(a => a.Code));
				Assert.Equal("Nábytek ABC s.r.o.", agendas[0].Name);
				// ROK.2023 of ABC has no settings file either
				MoneySetuper.MoneyYear year = (MoneySetuper.MoneyYear)agendas[0].Years.Single();
				Assert.Equal("2024", year.Code);
				Assert.Equal("2024", year.Name);
				// A year without a currency gives null.
				Assert.Null(year.Currency);
				// the agenda kept in the program's data file
				Assert.Equal("Truhlářství XYZ", agendas[1].Name);
				Assert.Equal("EUR", ((MoneySetuper.MoneyYear)agendas[1].Years.Single()).Currency);
			}
		}

		[Fact]
		public void AgendaAccessReadsPriceListsVatRatesAndTheAccountingYear()
		{
			using (MoneyS3Site site = new MoneyS3Site())
			{
				MoneyAccess access = new MoneyAccess(site.AppPath, "ABC", "2024");

				// each price list of the agenda once, in the order the agenda names them
				Assert.Equal(new[] { "PC", "VO" }, access.GetPrices().Select(p => p.ID));
				// Rates come in the agenda's order, not sorted.
				Assert.Equal(new[] { "21", "12", "0" }, access.GetVatRates().Select(r => r.ID));

				DateTime? from, to;
				MoneySetuper.SetupAccountingYearFromIniFile(site.AppPath, "ABC", "2024", out from, out to);
				Assert.Equal(new DateTime(2024, 1, 1), from);
				Assert.Equal(new DateTime(2024, 12, 31), to);

				// A year the agenda does not have fails in the constructor with
				// FileNotFoundException.
				Assert.Throws<FileNotFoundException>(() => new MoneyAccess(site.AppPath, "ABC", "2019"));
			}
		}

		[Fact]
		public void ExtensionSplitsNamesStreetsAndPhones()
		{
			Configuration config;
			MoneyXslExtension ext = Extension(out config);

			// The first word is the first name and all further words form the surname.
			Assert.Equal("Jan", ext.GetFirstName("Jan van Dijk"));
			Assert.Equal("van Dijk", ext.GetSurname("Jan van Dijk"));
			// one word is a surname
			Assert.Equal(string.Empty, ext.GetFirstName("Novák"));
			Assert.Equal("Novák", ext.GetSurname("Novák"));

			// whole-number tokens are the house number, the rest the street
			Assert.Equal("Dlouhá Staré Město", ext.GetStreetName("Dlouhá 12, Staré Město"));
			Assert.Equal("12", ext.GetStreetNumber("Dlouhá 12, Staré Město"));
			Assert.Equal("Na Příkopě 3a", ext.GetStreetName("Na Příkopě 3a"));
			Assert.Equal(string.Empty, ext.GetStreetNumber("Na Příkopě 3a"));

			// A + followed by three digits is the prefix and the rest is the body; without a +, or
			// with nothing after those digits, the prefix is empty and the whole text is the body.
			Assert.Equal("+420", ext.GetPhonePrefix("+420603123456"));
			Assert.Equal("603123456", ext.GetPhoneBody("+420603123456"));
			Assert.Equal(string.Empty, ext.GetPhonePrefix("603123456"));
			Assert.Equal("603123456", ext.GetPhoneBody("603123456"));
			Assert.Equal(string.Empty, ext.GetPhonePrefix("+42"));
			Assert.Equal("+42", ext.GetPhoneBody("+42"));
		}

		[Fact]
		public void ExtensionComputesVatRatesAndStockStages()
		{
			Configuration config;
			MoneyXslExtension ext = Extension(out config);

			// The expected rates equal the gross price's markup over the net price in percent:
			// (121 - 100) / 100 = 21%, (3.63 - 3) / 3 = 21%, and equal prices give 0.
			Assert.Equal("21", ext.ComputeVatRate(100, 121));
			Assert.Equal("12", ext.ComputeVatRate(100, 112));
			Assert.Equal("21", ext.ComputeVatRate(3, 3.63));
			Assert.Equal("0", ext.ComputeVatRate(50, 50));
			// a rate Money gave wins over the prices
			Assert.Equal("15", ext.ComputeVatRateIfNotExists("15", 100, 121));
			Assert.Equal("21", ext.ComputeVatRateIfNotExists(string.Empty, 100, 121));

			// Both expected values fit first + second - third: 10 + 2 - 3 = 9 and 0 + 1 - 3 = -2;
			// a negative result is returned as is.
			Assert.Equal(9, ext.CalculateStockStage(10, 2, 3));
			Assert.Equal(-2, ext.CalculateStockStage(0, 1, 3));
		}

		[Fact]
		public void ExtensionTranslatesIdsBetweenMoneyAndTheShop()
		{
			Configuration config;
			MoneyXslExtension ext = Extension(out config);
			const string card = "{0F5A1B2C-3D4E-4F60-8192-A3B4C5D6E7F8}", stock = "{11111111-2222-3333-4444-555555555555}";

			// The braced form is hyphenated upper case and the shop form is 32 lower-case hex
			// digits; the two convert both ways.
			Assert.Equal(card, ext.GetAsMoneyGUID("0f5a1b2c3d4e4f608192a3b4c5d6e7f8"));
			Assert.Equal("0f5a1b2c3d4e4f608192a3b4c5d6e7f8", ext.GetAsInShopGUID(card));
			// a short source is padded
			Assert.Equal("{ABC00000-0000-0000-0000-000000000000}", ext.GetAsMoneyGUID("abc"));

			// The shop's product ID puts the stock GUID first, then an underscore and the card
			// GUID, each in shop form; ToMoneyStockID restores both in braced form in the same
			// order.
			string inShopID = ext.CreateProductInShopID(card, stock);
			Assert.Equal("11111111222233334444555555555555_0f5a1b2c3d4e4f608192a3b4c5d6e7f8", inShopID);
			string moneyID = ext.ToMoneyStockID(inShopID);
			Assert.Equal(stock + "_" + card, moneyID);
			Assert.True(ext.IsStockItem(moneyID));
			Assert.Equal(card, ext.GetProductID(moneyID));
			Assert.Equal(stock, ext.GetStockID(moneyID));
			// A card GUID alone has no stock part, so asking it for a product ID throws.
			Assert.Throws<Quaretix.InShop.DataConnectors.Exceptions.DataConnectorException>(() => ext.GetProductID(card));
			Assert.Equal("$000000ff$00000001", ext.GetProductIDES(255, 1));

			// shop GUIDs get their Money form; orders keep the number they are given
			Assert.Equal("{AAAAAAAA-AAAA-AAAA-AAAA-AAAAAAAAAAAA}", ext.TranslateInShopID("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa", "Customers", null));
			Assert.Equal("2024001", ext.TranslateInShopID("bbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbb", "Orders", "2024001"));
			Assert.Equal("7c1d2e3f4a5b4c6d8e7f901a2b3c4d5e", ext.TranslateExternalID("{7C1D2E3F-4A5B-4C6D-8E7F-901A2B3C4D5E}", "Customers", null));
		}

		[Fact]
		public void PriceListsAndCurrencyFallBackToMoneysDefaults()
		{
			Configuration config;
			MoneyXslExtension ext = Extension(out config);
			// Maps the shop's price list P1 to the external PC.
			config.PricelistMapping.Add(new Mapping { InShopCode = "P1", ExternalCode = "PC" });

			// no price list and no default one: nothing to translate from
			Assert.Throws<UnmappingValueException>(() => ext.CanTranslateExternalPricelistType(string.Empty));
			// Once PC is the default price list, an empty one can be translated; the extension is
			// built again on the changed configuration before the check.
			config.GetPreferenceWraper<MoneyPreferenceWraper>().DefaultMoneyPriceList = "PC";
			ext = new MoneyXslExtension(config, MoneyS3Site.Relations());
			Assert.True(ext.CanTranslateExternalPricelistType(string.Empty));
			XPathNodeIterator pricelists = ext.TranslateExternalPricelistType(string.Empty);
			Assert.True(pricelists.MoveNext());
			Assert.Equal("P1", pricelists.Current.Value);

			// This mapping is added after the extension was built and still takes effect; since it
			// is the only one, for CZK, the empty currency resolves to that code.
			config.CurrencyMapping.Add(new Mapping { InShopCode = "Kč", ExternalCode = "CZK" });
			Assert.Equal("Kč", ext.TranslateExternalCurrencyType(string.Empty));
		}
	}
}
