/*
 * Runs MoneyConnector's import and export against a site that MoneyS3Site deploys for each test,
 * and checks the files, transfer records and protocols they leave. Each test deploys agenda ABC,
 * loads the configuration the setup wrote and builds a connector from the relation database and
 * chosen modes. MoneyS3Site.Run then executes it and hands back the finishing event arguments.
 * Import reads the program's exports and writes shop XML into the import channel's target folder.
 * Export puts shop XML into the export channel's source folder, lets the program take it, and
 * reads its reports back into the transfers. The LogManager collection keeps these tests from
 * running in parallel with others in that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Log.File;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.MoneyConnectors;
using Xunit;

namespace InShop.Tests.MoneyConnectors
{
	[Collection("LogManager")]
	public class MoneyS3ConnectorTests : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance per test, so every test gets its own site, disposed in
		/// Dispose.
		/// </summary>
		readonly MoneyS3Site site = new MoneyS3Site();

		public void Dispose()
		{
			site.Dispose();
		}

		static XmlDocument LoadXml(string path)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			return doc;
		}

		[Fact]
		public void ImportStartsMoneyAndTransformsItsExportsIntoShopData()
		{
			// Deploy prepares agenda ABC with its year and returns the setuper that holds the
			// deployment's paths and configuration file.
			MoneySetuper setuper = site.Deploy("ABC", "2024");
			// the setup told the agenda where to exchange its files
			string agendaIni = File.ReadAllText(MoneySetuper.GetAgendaIniFile(site.AppPath, "ABC"), System.Text.Encoding.GetEncoding("windows-1250"));
			Assert.Contains("UNCExpDataDir=" + setuper.ImportLocations.SourceDataLocation, agendaIni, StringComparison.OrdinalIgnoreCase);

			Configuration config = ConfigurationManager.Load(setuper.ConfigurationPath);
			XmlRelationDatabase relations = MoneyS3Site.Relations();
			// Seeds a relation between a shop order ID and an external number for Orders; it is
			// the only order the import is expected to return.
			relations.Insert("00000000000000000000000000000050", "2023050", "Orders");
			MoneyConnector connector = new MoneyConnector(config, relations, null);
			// AllWithFiles also brings product files such as pictures; customers and orders come
			// without files.
			connector.ImportProduct = Mode.AllWithFiles;
			connector.ImportCustomer = Mode.All;
			connector.ImportOrder = Mode.All;

			LogManagerEventArgs finished = MoneyS3Site.Run(connector.ExecuteImport);

			Assert.Equal(States.Success, finished.CompleteState);
			string target = config.Channels.Import.Locations.TargetDataLocation;
			XmlDocument products = LoadXml(Path.Combine(target, "products.xml"));
			Assert.Equal("all", products.DocumentElement.GetAttribute("Mode"));
			// Selects one product by catalogue number; the checks that follow all read from this
			// element.
			XmlElement table = (XmlElement)products.SelectSingleNode("/DATA/PRODUCT[CATALOGUENUMBER='ST-1']");
			// stock GUID, then card GUID, each in the shop's form
			Assert.Equal("11111111222233334444555555555555_0f5a1b2c3d4e4f608192a3b4c5d6e7f8", table.GetAttribute("UniqueID"));
			Assert.Equal("Stůl dubový", table.SelectSingleNode("NAME").InnerText);
			Assert.Equal("VATRATE_STANDARD", ((XmlElement)table.SelectSingleNode("VATRATE")).GetAttribute("UniqueID"));
			Assert.Equal("10", table.SelectSingleNode("AMOUNTINSTORE").InnerText);
			// the picture came with the export and was kept under the product's ID
			Assert.Equal(Path.Combine(config.Channels.Import.Locations.SourceFileLocation, table.GetAttribute("UniqueID") + "_V.jpg"), table.SelectSingleNode("PICTURE").InnerText);
			// The thumbnail path must name a file that exists after the import.
			Assert.True(File.Exists(table.SelectSingleNode("THUMBNAIL").InnerText));
			// no rate in Money: computed from the prices (100 and 112)
			Assert.Equal("REDUCED", ((XmlElement)products.SelectSingleNode("/DATA/PRODUCT[CATALOGUENUMBER='ZI-2']/VATRATE")).GetAttribute("UniqueID"));

			XmlDocument customers = LoadXml(Path.Combine(target, "customers.xml"));
			XmlElement company = (XmlElement)customers.SelectSingleNode("/DATA/CUSTOMER[SUBJECTOBJECT/CONTACTADDRESSOBJECT/COMPANYID='12345678']");
			Assert.Equal("7c1d2e3f4a5b4c6d8e7f901a2b3c4d5e", company.GetAttribute("UniqueID"));
			Assert.Equal("Jan", company.SelectSingleNode("SUBJECTOBJECT/CONTACTADDRESSOBJECT/FIRSTNAME").InnerText);
			Assert.Equal("Novák", company.SelectSingleNode("SUBJECTOBJECT/CONTACTADDRESSOBJECT/SURNAME").InnerText);
			// Street and house number are split from one address field: whole-number tokens become
			// STREETNO and the rest is joined as STREET, while a number with a letter stays in the
			// street, as the Brno record shows.
			Assert.Equal("Dlouhá Staré Město", company.SelectSingleNode("SUBJECTOBJECT/CONTACTADDRESSOBJECT/STREET").InnerText);
			Assert.Equal("12", company.SelectSingleNode("SUBJECTOBJECT/CONTACTADDRESSOBJECT/STREETNO").InnerText);
			Assert.Equal("+420603123456", company.SelectSingleNode("SUBJECTOBJECT/CONTACTADDRESSOBJECT/PHONE").InnerText);
			XmlElement person = (XmlElement)customers.SelectSingleNode("/DATA/CUSTOMER[SUBJECTOBJECT/CONTACTADDRESSOBJECT/CITY='Brno']");
			Assert.Equal("Eva", person.SelectSingleNode("SUBJECTOBJECT/CONTACTADDRESSOBJECT/FIRSTNAME").InnerText);
			Assert.Equal("Malá", person.SelectSingleNode("SUBJECTOBJECT/CONTACTADDRESSOBJECT/SURNAME").InnerText);
			Assert.Equal("Na Příkopě 3a", person.SelectSingleNode("SUBJECTOBJECT/CONTACTADDRESSOBJECT/STREET").InnerText);

			// only the order the shop had sent comes back, with its state
			XmlNodeList orders = LoadXml(Path.Combine(target, "orders.xml")).SelectNodes("/DATA/ORDER");
			// Exactly one order, identified by the seeded shop ID rather than by the external
			// number.
			Assert.Equal(1, orders.Count);
			Assert.Equal("00000000000000000000000000000050", ((XmlElement)orders[0]).GetAttribute("UniqueID"));
			Assert.Equal("8", orders[0].SelectSingleNode("ORDERSTATE").InnerText);

			// The protocol file written during the run holds the same result state in its header.
			Header header = LogProtocol.LoadHeader(finished.LogProtocolPath);
			Assert.Equal(States.Success, header.ResultState);
		}

		[Fact]
		public void ConversionWritesTheRecordsThePairingReads()
		{
			MoneySetuper setuper = site.Deploy("ABC", "2024");
			Configuration config = ConfigurationManager.Load(setuper.ConfigurationPath);
			// Only conversion is switched on; no import mode is set.
			MoneyConnector connector = new MoneyConnector(config, MoneyS3Site.Relations(), null) { Conversion = Mode.All };

			MoneyS3Site.Run(connector.ExecuteImport);

			// The record's externalID keeps the same stock-then-card order as the shop's UniqueID,
			// but with braces, hyphens and upper case.
			XmlElement product = (XmlElement)LoadXml(Path.Combine(config.Channels.Import.Locations.TargetDataLocation, "ConvertProducts.xml"))
				.SelectSingleNode("/records/record[@catalogueNumber='ST-1']");
			Assert.Equal("product", product.GetAttribute("type"));
			Assert.Equal("{11111111-2222-3333-4444-555555555555}_{0F5A1B2C-3D4E-4F60-8192-A3B4C5D6E7F8}", product.GetAttribute("externalID"));
			// ides equals what GetProductIDES(255, 1) yields: each number as eight lower-case hex
			// digits after a $.
			Assert.Equal("$000000ff$00000001", product.GetAttribute("ides"));
			XmlElement customer = (XmlElement)LoadXml(Path.Combine(config.Channels.Import.Locations.TargetDataLocation, "ConvertCustomers.xml"))
				.SelectSingleNode("/records/record[@ic='12345678']");
			Assert.Equal("{7C1D2E3F-4A5B-4C6D-8E7F-901A2B3C4D5E}", customer.GetAttribute("externalID"));
		}

		[Fact]
		public void ExportHandsShopDataToMoneyAndReadsItsReportsIntoTheTransfers()
		{
			MoneySetuper setuper = site.Deploy("ABC", "2024");
			Configuration config = ConfigurationManager.Load(setuper.ConfigurationPath);
			// The shop's customers and orders are copied from the site's sample data into the
			// export source folder.
			foreach (string file in new[] { "customers.xml", "orders.xml" })
				File.Copy(Path.Combine(Path.Combine(Path.Combine(MoneyS3Site.BinDir, "Data"), "Shop"), file), Path.Combine(config.Channels.Export.Locations.SourceDataLocation, file));
			MoneyConnector connector = new MoneyConnector(config, MoneyS3Site.Relations(), null);
			connector.ExportCustomer = Mode.All;
			connector.ExportOrder = Mode.All;

			LogManagerEventArgs finished = MoneyS3Site.Run(connector.ExecuteExport);

			// Money refused one order and one firm
			Assert.Equal(States.WithErrors, finished.CompleteState);
			// Money took the files from its import folder and reported on each record
			Assert.Empty(Directory.GetFiles(config.Channels.Export.Locations.TargetDataLocation));
			// Records land on the first transfer of each exchange entity, grouped under the entity
			// name.
			TransferRecord[] orders = config.Channels.Export.GetExchangeEntity("ExportOrder").Transfers[0].TransferRecords["Orders"].ToArray();
			TransferRecord good = orders.Single(r => r.Name == "2024001");
			Assert.Equal(States.Success, good.TransferState);
			TransferRecord bad = orders.Single(r => r.Name == "2024002");
			Assert.Equal(States.WithErrors, bad.TransferState);
			Assert.Equal("Zásoba s katalogovým číslem XX-9 v agendě neexistuje.", bad.Message);
			TransferRecord[] customers = config.Channels.Export.GetExchangeEntity("ExportCustomer").Transfers[0].TransferRecords["Customers"].ToArray();
			// Customers are matched by the shop's ID; a successful one gets the braced GUID as
			// ExternalID.
			TransferRecord company = customers.Single(r => r.InShopID == "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
			Assert.Equal("{AAAAAAAA-AAAA-AAAA-AAAA-AAAAAAAAAAAA}", company.ExternalID);
			Assert.Equal(States.Success, company.TransferState);
			TransferRecord nameless = customers.Single(r => r.InShopID == "bbbbbbbbbbbbbbbbbbbbbbbbbbbbbbbb");
			Assert.Equal(States.WithErrors, nameless.TransferState);
			Assert.Equal("Osoba firmy nemá příjmení.", nameless.Message);

			// the agenda holds what was imported, in Money's form
			XDocument agendaOrders = XDocument.Load(Path.Combine(Path.Combine(Path.Combine(site.DataRoot, "Agenda.ABC"), "Data"), "Objednavky.xml"));
			XElement imported = agendaOrders.Descendants("ObjPrij").Single(o => (string)o.Element("Doklad") == "2024001");
			Assert.Equal("{AAAAAAAA-AAAA-AAAA-AAAA-AAAAAAAAAAAA}", (string)imported.Element("DodOdb").Element("GUID"));
			Assert.Equal("+420", (string)imported.Element("DodOdb").Element("Tel").Element("Pred"));
			Assert.Equal("777888999", (string)imported.Element("DodOdb").Element("Tel").Element("Cislo"));
			Assert.Equal("Dlouhá 12", (string)imported.Element("DodOdb").Element("ObchAdresa").Element("Ulice"));
			// Money's log was kept with the protocol and removed
			Assert.False(File.Exists(setuper.MoneyLogFile));
			// The log is moved into the protocol's Miscellaneously folder.
			Assert.True(File.Exists(Path.Combine(Path.Combine(finished.LogFolder, "Miscellaneously"), "MoneyLog.txt")));
		}

		[Fact]
		public void AReportRecordWithoutTheShopsIDLeavesTheOtherRecordsAndReportsRead()
		{
			MoneySetuper setuper = site.Deploy("ABC", "2024");
			Configuration config = ConfigurationManager.Load(setuper.ConfigurationPath);
			// Only customers are exported in this test.
			File.Copy(Path.Combine(MoneyS3Site.BinDir, "Data", "Shop", "customers.xml"), Path.Combine(config.Channels.Export.Locations.SourceDataLocation, "customers.xml"));
			// a report on a firm that names it by Money's own ID only
			string reports = Path.Combine(site.DataRoot, "eShops", "Agenda.ABC", "Documents", "Report");
			Directory.CreateDirectory(reports);
			// This report's record has the external ID 7 and no shop ID, so it cannot be matched
			// to any transfer record.
			File.WriteAllText(Path.Combine(reports, "Report_Jiny.xml"), "<MoneyReport><Status>OK</Status><SeznamFirem><Firma><Status>OK</Status><Reference><ID>7</ID></Reference></Firma></SeznamFirem></MoneyReport>");
			MoneyConnector connector = new MoneyConnector(config, MoneyS3Site.Relations(), null) { ExportCustomer = Mode.All };

			MoneyS3Site.Run(connector.ExecuteExport);

			TransferRecord[] customers = config.Channels.Export.GetExchangeEntity("ExportCustomer").Transfers[0].TransferRecords["Customers"].ToArray();
			// The unmatched report leaves the other record's success in place, and every report
			// file is consumed.
			Assert.Equal(States.Success, customers.Single(r => r.InShopID == "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa").TransferState);
			Assert.Empty(Directory.GetFiles(reports));
		}

		[Fact]
		public void AReportMoneyCouldNotReadFailsTheExport()
		{
			MoneySetuper setuper = site.Deploy("ABC", "2024");
			Configuration config = ConfigurationManager.Load(setuper.ConfigurationPath);
			// An orders file with no ORDER elements.
			File.WriteAllText(Path.Combine(config.Channels.Export.Locations.SourceDataLocation, "orders.xml"), "<DATA Mode=\"all\" />");
			// a file of another program lies in Money's import folder
			File.WriteAllText(Path.Combine(config.Channels.Export.Locations.TargetDataLocation, "Cizi.xml"), "<Jiny />");
			MoneyConnector connector = new MoneyConnector(config, MoneyS3Site.Relations(), null) { ExportOrder = Mode.All };

			LogManagerEventArgs finished = MoneyS3Site.Run(connector.ExecuteExport);

			// The whole run ends as Failed, not WithErrors.
			Assert.Equal(States.Failed, finished.CompleteState);
		}

		/// <summary>Money opens the agenda only with its password (ABC has none): set up with another, the import gets nothing.</summary>
		[Fact]
		public void ImportWithAPasswordTheAgendaDoesNotHaveGetsNothingFromMoney()
		{
			MoneySetuper setuper = site.Deploy("ABC", "2024");
			// Save writes the changed password into the deployment before the configuration is
			// loaded, so the connector runs with it.
			setuper.Password = "Heslo-1";
			setuper.Save();
			Configuration config = ConfigurationManager.Load(setuper.ConfigurationPath);
			MoneyConnector connector = new MoneyConnector(config, MoneyS3Site.Relations(), null) { ImportCustomer = Mode.All };

			LogManagerEventArgs finished = MoneyS3Site.Run(connector.ExecuteImport);

			Assert.Equal(States.Failed, finished.CompleteState);
			// The refusal appears in the program's own log file, which still exists after this
			// run.
			Assert.Contains("Neplatné heslo agendy ABC.", File.ReadAllText(setuper.MoneyLogFile));
		}

		[Fact]
		public void ImportWithoutMoneysExportFailsTheSelect()
		{
			MoneySetuper setuper = site.Deploy("ABC", "2024");
			// the agenda's year is gone, so Money exports nothing
			Directory.Delete(Path.Combine(Path.Combine(site.DataRoot, "Agenda.ABC"), "ROK.2024"), true);
			Configuration config = ConfigurationManager.Load(setuper.ConfigurationPath);
			MoneyConnector connector = new MoneyConnector(config, MoneyS3Site.Relations(), null) { ImportProduct = Mode.All };
			ExecutedFailEventArgs failure = null;
			// Keeps only the first failure; ?? stops later events from overwriting it.
			connector.ExecuteFailed += (s, e) => failure = failure ?? e;

			LogManagerEventArgs finished = MoneyS3Site.Run(connector.ExecuteImport);

			Assert.Equal(States.Failed, finished.CompleteState);
			// The first failure belongs to the provider's data selection step.
			Assert.Equal(ActionsIdentifier.DataProviderSelectData, failure.ActionIdentifier);
			Assert.Equal("Aplikace Money nevyexportovala požadované datové soubory.", failure.Exception.Message);
		}
	}
}
