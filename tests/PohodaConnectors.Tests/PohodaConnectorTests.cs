/*
 * Runs PohodaConnector end to end against PohodaStandIn.exe, each test in a temp folder of its
 * own. The constructor lays out the program folder with PhDir.ini and the units' data, deploys the
 * connector's configuration and XSLT templates, and creates four empty relation tables. It then
 * saves the first settings through Configure. Each test changes settings through Configure and
 * builds a fresh connector that reads the saved configuration. Execute runs it and collects its
 * completion and failure events into a Run. The test then checks the XML files the import wrote,
 * the transfer records, the shared relation tables or the program's agenda file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Configurations.Designer;
using Quaretix.InShop.DataConnectors.DataExchangeLayer;
using Quaretix.InShop.DataConnectors.DataTransformLayer;
using Quaretix.InShop.DataConnectors.Exceptions;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.PohodaConnectors;
using Xunit;

namespace InShop.Tests.PohodaConnectors
{
	/// <summary>
	/// The Pohoda connector deployed and set up the way the data-exchange managers do it (configuration
	/// and templates copied from the program folder, a folder for every location, the settings saved
	/// through PohodaSetuper) and run against the accounting-program stand-in, installed with its
	/// PhDir.ini and the data of two accounting units.
	/// </summary>
	[Collection("LogManager")]
	public class PohodaConnectorTests : IDisposable
	{
		static readonly string BinDir = Path.GetDirectoryName(new Uri(typeof(PohodaConnectorTests).Assembly.CodeBase).LocalPath);
		/// <summary>
		/// XML namespaces of the stock and order elements in the program's agenda file, which the
		/// export test reads back.
		/// </summary>
		static readonly XNamespace Stk = "http://www.stormware.cz/schema/version_2/stock.xsd";
		static readonly XNamespace Ord = "http://www.stormware.cz/schema/version_2/order.xsd";
		/// <summary>
		/// The accounting unit's file name without its extension: Unit + ".mdb" is the data file
		/// named in the settings, and Unit + ".xml" is the agenda file read back.
		/// </summary>
		const string Unit = "StwPh_12345678_2024";

		/// <summary>
		/// A new folder for every test instance, since xUnit builds the class anew for each test,
		/// so tests never see each other's files; Dispose deletes it.
		/// </summary>
		private readonly string dir = Path.Combine(Path.GetTempPath(), "pohoda_" + Guid.NewGuid().ToString("N"));
		private readonly string configPath;
		private readonly string dataDir;
		/// <summary>
		/// One relation database per test, shared by every connector that Connector creates, so
		/// records one run adds, such as the export's, are seen by the next run.
		/// </summary>
		private readonly XmlRelationDatabase relations = new XmlRelationDatabase();
		/// <summary>
		/// Created by the first Configure and kept afterwards, so later calls change and save the
		/// same object and earlier changes carry over.
		/// </summary>
		private PohodaSetuper setuper;

		public PohodaConnectorTests()
		{
			// the accounting program: the stand-in, PhDir.ini with its Data and Log folders, the units' data
			string program = Directory.CreateDirectory(Path.Combine(dir, "Pohoda")).FullName;
			File.Copy(Path.Combine(BinDir, "PohodaStandIn.exe"), Path.Combine(program, "PohodaStandIn.exe"));
			dataDir = Directory.CreateDirectory(Path.Combine(program, "Data")).FullName;
			Directory.CreateDirectory(Path.Combine(program, "Log"));
			// Both paths are written quoted under the Dirs section;
			// APhDirWithoutALogEntryGivesNoLogFolder rewrites this file without the Log entry.
			File.WriteAllText(Path.Combine(program, "PhDir.ini"), string.Format("[Dirs]\r\nData=\"{0}\"\r\nLog=\"{1}\"\r\n", dataDir, Path.Combine(program, "Log")));
			foreach (string file in Directory.GetFiles(Path.Combine(BinDir, "Data", "Pohoda")))
				File.Copy(file, Path.Combine(dataDir, Path.GetFileName(file)));

			// the connector as DataConnectorDeployer deploys it
			configPath = Path.Combine(dir, "PohodaConnector.config.xml");
			File.Copy(Path.Combine(BinDir, "PohodaConnector.config.xml"), configPath);
			string stylesheets = Directory.CreateDirectory(Path.Combine(dir, "Templates")).FullName;
			foreach (string file in Directory.GetFiles(Path.Combine(BinDir, "PohodaConnectorTemplates"), "*.xslt"))
				File.Copy(file, Path.Combine(stylesheets, Path.GetFileName(file)));

			// the relation tables the templates use
			foreach (string table in new[] { "Products", "Levels", "Customers", "Orders" })
				relations.Tables.Add(new Table { Name = table, Records = new List<Quaretix.InShop.DataConnectors.Relations.Record>() });

			Configure(setuper =>
			{
				setuper.LogFolder = Path.Combine(dir, "log");
				setuper.IsLogServiceEnable = true;
				setuper.IsBackupIsEnable = true;
				// PrepareLocations gives every location, the stylesheet one included, a new empty
				// folder, so the stylesheet locations are pointed at the copied templates only
				// after it.
				PrepareLocations(setuper.ImportLocations, Path.Combine(dir, "App", "Import"));
				PrepareLocations(setuper.ExportLocations, Path.Combine(dir, "App", "Export"));
				setuper.ImportLocations.StylesheetLocation = stylesheets;
				setuper.ExportLocations.StylesheetLocation = stylesheets;

				// what PohodaConnectorManager.GenerateConfig copies from the module's settings
				setuper.AppPath = Path.Combine(program, "PohodaStandIn.exe");
				setuper.User = "Admin";
				setuper.Password = "tajne";
				setuper.DataFile = Unit + ".mdb";
				setuper.PreferenceWraper.ExternalHomeCurrency = "CZK";
				setuper.PreferenceWraper.Ico = "12345678";
				setuper.PreferenceWraper.NewLevelParentLevel = "root";
				setuper.RateTypesMapping.Add(new Mapping("21", "high"));
				setuper.PaymentTypesMapping.Add(new Mapping("DOBIRKA", "Dobírkou"));
			});
		}

		public void Dispose()
		{
			Directory.Delete(dir, true);
		}

		/// <summary>
		/// Changes the settings and saves them, as GenerateConfig does before each run with the
		/// setuper the manager deployed once.
		/// </summary>
		void Configure(Action<PohodaSetuper> change)
		{
			if (setuper == null)
				setuper = new PohodaSetuper(configPath);
			// Save writes the whole settings object to the configuration file each time, and
			// connectors built afterwards read their settings from that file.
			change(setuper);
			setuper.Save();
		}

		static void PrepareLocations(Locations locations, string root)
		{
			// Every public property of Locations gets a folder named after it under root, created
			// if missing; this needs every property to take a string path.
			foreach (PropertyInfo property in typeof(Locations).GetProperties())
				property.SetValue(locations, Directory.CreateDirectory(Path.Combine(root, property.Name)).FullName, null);
		}

		class Run
		{
			public readonly List<ExecutedCompletedEventArgs> Completed = new List<ExecutedCompletedEventArgs>();
			public ExecutedFailEventArgs Failed;
			/// <summary>
			/// Single throws unless exactly one completion event has IsExecuteCompleted set, so a
			/// run that never completes, or completes twice, fails the test here.
			/// </summary>
			public ExecutedCompletedEventArgs Final { get { return Completed.Single(e => e.IsExecuteCompleted); } }

			public TransferRecord Record(string entity, string table, string inShopID)
			{
				// Finds the entity by name, expects exactly one transfer in it, and looks the
				// record up by the shop's ID in the given relation table.
				return Final.ExchangeEntites.Single(e => e.Name == entity).Transfers.Single().GetTransferRecordByInShopID(inShopID, table);
			}
		}

		static Run Execute(DataConnector connector, bool import)
		{
			Run run = new Run();
			// The handlers are attached before the run starts, and the results are read as soon as
			// the call returns; Failed keeps only the last failure event.
			connector.ExecuteCompleted += (sender, e) => run.Completed.Add(e);
			connector.ExecuteFailed += (sender, e) => run.Failed = e;
			if (import)
				connector.ExecuteImport();
			else
				connector.ExecuteExport();
			return run;
		}

		PohodaConnector Connector()
		{
			// A new connector every time, reading the configuration file as last saved, so
			// settings changed through Configure take effect.
			return new PohodaConnector(configPath, relations, null);
		}

		XDocument Imported(string file)
		{
			// The configuration is reloaded to find the import's target folder, where the
			// connector writes its files.
			return XDocument.Load(Path.Combine(ConfigurationManager.Load(configPath).Channels.Import.Locations.TargetDataLocation, file));
		}

		XElement Agenda()
		{
			return XDocument.Load(Path.Combine(dataDir, Unit + ".xml")).Root;
		}

		Run Export()
		{
			string source = ConfigurationManager.Load(configPath).Channels.Export.Locations.SourceDataLocation;
			foreach (string file in Directory.GetFiles(Path.Combine(BinDir, "Data", "Shop")))
				File.Copy(file, Path.Combine(source, Path.GetFileName(file)), true);
			PohodaConnector connector = Connector();
			connector.ExportCustomer = Mode.All;
			connector.ExportOrder = Mode.All;
			return Execute(connector, false);
		}

		[Fact]
		public void ProductImportTurnsTheSelectedStockIntoProductsWithItsStorageAsLevels()
		{
			Configure(setuper =>
			{
				setuper.PreferenceWraper.ProductImportRequestType = ProductImportRequestTypes.ByInternetFlag;
				setuper.PreferenceWraper.ProductImportRequestValue = "true";
				setuper.PreferenceWraper.UseStorageTreeAsLevels = true;
				setuper.PreferenceWraper.NameFrom = ProductImportNameFrom.ShortName;
				setuper.PreferenceWraper.UseCountMinusReceivedOrders = true;
				setuper.PreferenceWraper.UseNotNegativeCount = true;
			});
			PohodaConnector connector = Connector();
			connector.ImportProduct = Mode.All;

			Run run = Execute(connector, true);

			Assert.Null(run.Failed);
			Assert.Equal(States.Success, run.Final.State);
			XElement products = Imported("Product.xml").Root;
			Assert.Equal("all", (string)products.Attribute("Mode"));
			// only the stock flagged for the internet shop was asked for
			Dictionary<string, XElement> byId = products.Elements("PRODUCT").ToDictionary(p => (string)p.Attribute("EXTERNALID"));
			Assert.Equal(new[] { "1", "2" }, byId.Keys.OrderBy(k => k));
			XElement table = byId["1"];
			// The product's UniqueID must be the shop ID that the import recorded in the Products
			// relation table for external ID 1.
			Assert.Equal(relations.GetRecordByExternalID("1", "Products").InShopID, (string)table.Attribute("UniqueID"));
			Assert.Equal("STUL-01", (string)table.Element("CATALOGUENUMBER"));
			Assert.Equal("dubový masiv", (string)table.Element("NAME"));
			Assert.Equal("Stůl pro šest osob.", (string)table.Element("DESCRIPTION"));
			Assert.Equal("Olejovaný dub, 180 x 90 cm.", (string)table.Element("ENHANCEDDESCRIPTION"));
			Assert.Equal("21", (string)table.Element("VATRATE").Attribute("UniqueID"));
			// count less the received orders, never below zero
			Assert.Equal("3", (string)table.Element("AMOUNTINSTORE"));
			Assert.Equal("0", (string)byId["2"].Element("AMOUNTINSTORE"));

			// the levels come from the storage paths (the category transfer is switched off), each once
			XElement[] levels = Imported("Levels.xml").Root.Elements("LEVEL").ToArray();
			Assert.Equal(new[] { "Zboží", "Nábytek", "Stoly", "Židle" }, levels.Select(l => (string)l.Element("NAME")));
			// levels[1] is the parent of levels[2], and the product's own level is levels[2], so
			// the storage path is kept as a chain.
			Assert.Equal((string)levels[1].Attribute("UniqueID"), (string)levels[2].Element("PARENTLEVEL").Attribute("UniqueID"));
			Assert.Equal((string)levels[2].Attribute("UniqueID"), (string)table.Element("PRODUCTLEVELS").Element("LEVEL").Attribute("UniqueID"));
		}

		[Fact]
		public void StoreImportGivesTheCountsOfTheProductsAlreadyImported()
		{
			Configure(setuper =>
			{
				setuper.PreferenceWraper.ProductImportRequestType = ProductImportRequestTypes.stockStore;
				setuper.PreferenceWraper.ProductImportRequestValue = "Zboží/Nábytek";
			});
			// The product import runs first to fill the Products relation table, and the request
			// type is then set to None before the store import runs.
			PohodaConnector products = Connector();
			products.ImportProduct = Mode.All;
			Assert.Null(Execute(products, true).Failed);
			Configure(setuper => setuper.PreferenceWraper.ProductImportRequestType = ProductImportRequestTypes.None);
			PohodaConnector store = Connector();
			store.ImportStore = Mode.OnlyChange;

			Run run = Execute(store, true);

			Assert.Null(run.Failed);
			XElement[] counts = Imported("Store.xml").Root.Elements("PRODUCT").ToArray();
			Assert.Equal(new[] { "1", "2" }, counts.Select(p => (string)p.Attribute("EXTERNALID")));
			Assert.Equal(new[] { "5", "1" }, counts.Select(p => (string)p.Element("AMOUNTINSTORE")));
		}

		[Fact]
		public void CustomerImportPutsTheAddressBookIntoTheChosenAddress()
		{
			Configure(setuper => setuper.PreferenceWraper.AddressFromTo = CustomerImportExportAddressFromTo.InvoiceAddress);
			PohodaConnector connector = Connector();
			connector.ImportCustomer = Mode.All;

			Run run = Execute(connector, true);

			Assert.Null(run.Failed);
			XElement customer = Imported("Customer.xml").Root.Elements("CUSTOMER").Single();
			Assert.Equal(relations.GetRecordByExternalID("1", "Customers").InShopID, (string)customer.Attribute("UniqueID"));
			Assert.Equal("svoboda@kancelarplus.cz.1", (string)customer.Element("USERNAME"));
			Assert.Null(customer.Element("SUBJECTOBJECT").Element("CONTACTADDRESSOBJECT"));
			XElement address = customer.Element("SUBJECTOBJECT").Element("INVOICEADDRESSOBJECT");
			Assert.Equal("Kancelář Plus a.s.", (string)address.Element("FIRMNAME"));
			Assert.Equal("Petr", (string)address.Element("FIRSTNAME"));
			Assert.Equal("Svoboda", (string)address.Element("SURNAME"));
			Assert.Equal("Masarykova", (string)address.Element("STREET"));
			Assert.Equal("25", (string)address.Element("STREETNO"));
		}

		[Fact]
		public void AccountingUnitsAreListedWithoutADataFile()
		{
			// as PohodaAccountingUnitHelper runs it
			Configuration configuration = ConfigurationManager.Load(configPath);
			// The database metadata is emptied only on the loaded configuration, which is never
			// saved, so the connector built from it lists the units without naming a data file.
			configuration.Channels.Import.Binding.GetMetadata("database").Value = string.Empty;
			PohodaConnector connector = new PohodaConnector(configuration, new XmlRelationDatabase(), null);
			connector.ListAccountingUnit = Mode.All;

			Run run = Execute(connector, true);

			Assert.Null(run.Failed);
			XElement[] units = Imported("ListAccountingUnit.xml").Root.Elements("PohodaAccountingUnit").ToArray();
			Assert.Equal(new[] { "StwPh_12345678_2023.mdb", "StwPh_12345678_2024.mdb" }, units.Select(u => (string)u.Attribute("DataFile")));
			Assert.Equal(new[] { "2023", "2024" }, units.Select(u => (string)u.Attribute("Year")));
			Assert.All(units, u => Assert.Equal("12345678", (string)u.Attribute("IC")));
		}

		[Fact]
		public void CodebookImportGivesThePriceListsAsRows()
		{
			// as PohodaCodebooksHelper runs it and reads the result
			PohodaConnector connector = new PohodaConnector(ConfigurationManager.Load(configPath), new XmlRelationDatabase(), null);
			connector.ImportCodebooks = Mode.All;

			Run run = Execute(connector, true);

			Assert.Null(run.Failed);
			string file = Path.Combine(ConfigurationManager.Load(configPath).Channels.Import.Locations.TargetDataLocation,
				((Transform)run.Final.ExchangeEntites.Single().Transfers.Single()).Routes.Single().TargetDataFile);
			List<DatabaseRow> rows;
			using (FileStream stream = File.OpenRead(file))
				rows = (List<DatabaseRow>)new XmlSerializer(typeof(List<DatabaseRow>)).Deserialize(stream);
			Assert.Equal(new[] { "Prodejní", "VO" }, rows.Select(r => r.ID));
			Assert.Equal("Velkoobchod", rows[1].Code);
		}

		[Fact]
		public void ExportRecordsWhatTheProgramAnsweredForEachCustomerAndOrder()
		{
			Configure(setuper => setuper.PreferenceWraper.OrderComment = "{:ShowComment:}");

			Run run = Export();

			Assert.Null(run.Failed);
			// one address was refused, so the run ends with errors
			Assert.Equal(States.WithErrors, run.Final.State);
			// As the asserts below show, c-1 is accepted with external ID 2 and c-2 is refused
			// with the program's message and no ID; only accepted records reach the relation
			// table.
			TransferRecord added = run.Record("ExportCustomer", "Customers", "c-1");
			Assert.Equal(States.Success, added.TransferState);
			Assert.Equal("2", added.ExternalID);
			TransferRecord refused = run.Record("ExportCustomer", "Customers", "c-2");
			Assert.Equal(States.Failed, refused.TransferState);
			Assert.Null(refused.ExternalID);
			Assert.Equal("Adresa musí mít vyplněnou firmu nebo jméno.", refused.Message);
			// the unknown stock item came back as a warning
			TransferRecord order = run.Record("ExportOrder", "Orders", "o-1");
			Assert.Equal(States.SuccessWithWarnings, order.TransferState);
			Assert.Equal("1", order.ExternalID);
			Assert.Equal("2", relations.GetRecordByInShopID("c-1", "Customers").ExternalID);
			Assert.Equal("1", relations.GetRecordByInShopID("o-1", "Orders").ExternalID);
			Assert.Null(relations.GetRecordByInShopID("c-2", "Customers"));

			// what the program keeps: the order, its items and the stock it reserves
			XElement agenda = Agenda();
			XElement header = agenda.Descendants(Ord + "orderHeader").Single();
			Assert.Equal("2024", (string)header.Element(Ord + "numberOrder"));
			Assert.Equal("Prosím volat předem.", (string)header.Element(Ord + "note"));
			Assert.Equal("Dobírkou", header.Element(Ord + "paymentType").Value);
			Assert.Equal(new[] { "Jídelní stůl", "Lampa", "Poštovné" }, agenda.Descendants(Ord + "orderItem").Select(i => (string)i.Element(Ord + "text")));
			XElement table = agenda.Descendants(Stk + "stockHeader").First(s => (string)s.Element(Stk + "code") == "STUL-01");
			Assert.Equal("3", (string)table.Element(Stk + "countReceivedOrders"));
		}

		[Fact]
		public void ExportedOrdersComeBackInTheOrderImportWithTheFullConnectionRoutes()
		{
			// The export runs first, so the Orders relation table already maps o-1 to the
			// program's order before the import reads it back.
			Assert.Null(Export().Failed);
			// the routes the Pohoda module adds for a full order connection
			Configuration configuration = ConfigurationManager.Load(configPath);
			// The routes are added only to the loaded configuration object, and the connector is
			// built from that object rather than from the file, so the saved settings stay as they
			// were.
			Transform orders = (Transform)configuration.Channels.Import.GetExchangeEntity("ImportOrder").GetTransferByID("OrderT1");
			orders.Routes.Add(new Route("OrderAllImportDataTemplate.xslt", "Order.xml") { DefaultRelationTable = "Orders", IsEnable = true });
			orders.Routes.Add(new Route("OrderedProductAllImportDataTemplate.xslt", "OrderedProduct.xml") { DefaultRelationTable = "Orders", IsEnable = true });
			PohodaConnector connector = new PohodaConnector(configuration, relations, null);
			connector.ImportOrder = Mode.All;

			Run run = Execute(connector, true);

			Assert.Null(run.Failed);
			// the order is not settled yet: its state stays as the shop has it
			XElement state = Imported("OrderState.xml").Root.Elements("ORDER").Single();
			Assert.Equal("o-1", (string)state.Attribute("UniqueID"));
			Assert.Null(state.Element("ORDERSTATE"));
			Assert.Equal("2024", (string)Imported("Order.xml").Root.Element("ORDER").Element("NUMBER"));
			XElement[] items = Imported("OrderedProduct.xml").Root.Elements("ORDEREDPRODUCT").ToArray();
			Assert.All(items, i => Assert.Equal("o-1", (string)i.Attribute("ORDERID")));
			// Only the first item carries a catalogue number; the other two give empty strings.
			Assert.Equal(new[] { "STUL-01", "", "" }, items.Select(i => (string)i.Element("CATALOGUENUMBER")));
		}

		[Fact]
		public void ProgramErrorsFailTheImportOrLeaveTheExportUnrecorded()
		{
			// a refused login ends the run with the program's own message
			Configure(setuper => setuper.Password = "spatne");
			PohodaConnector connector = Connector();
			connector.ImportCustomer = Mode.All;
			Run run = Execute(connector, true);
			Assert.Equal(ActionsIdentifier.DataProviderSelectData, run.Failed.ActionIdentifier);
			Assert.IsType<DataProviderException>(run.Failed.Exception);
			Assert.Equal("Nepodařilo se přihlásit uživatele Admin.", run.Failed.Exception.Message);

			// any other error only gets logged, and then the missing answers fail the run
			Configure(setuper => { setuper.Password = "tajne"; setuper.DataFile = "StwPh_99999999_2024.mdb"; });
			connector = Connector();
			connector.ImportCustomer = Mode.All;
			run = Execute(connector, true);
			Assert.Equal("Aplikace Pohoda nevygenerovala požadované datové soubory.", run.Failed.Exception.Message);

			// a package for another unit is refused whole: nothing is recorded
			Configure(setuper => { setuper.DataFile = Unit + ".mdb"; setuper.PreferenceWraper.Ico = "11111111"; });
			run = Export();
			Assert.Null(run.Failed);
			Assert.Equal(States.WithErrors, run.Final.State);
			// The refused package leaves c-1 in the Undefine state, and the Customers relation
			// table stays empty.
			Assert.Equal(States.Undefine, run.Record("ExportCustomer", "Customers", "c-1").TransferState);
			Assert.Empty(relations.GetRecordsFromTable("Customers"));
		}

		[Fact]
		public void APhDirWithoutALogEntryGivesNoLogFolder()
		{
			string program = Path.Combine(dir, "Pohoda");
			// The file is rewritten with only the Data entry.
			File.WriteAllText(Path.Combine(program, "PhDir.ini"), string.Format("[Dirs]\r\nData=\"{0}\"\r\n", dataDir));
			Assert.Equal(string.Empty, PohodaSetuper.GetLogPath(Path.Combine(program, "PohodaStandIn.exe")));
		}

		[Fact]
		public void HomeUnitPriceOfAMissingValueIsZero()
		{
			PohodaXslExtension extension = new PohodaXslExtension(ConfigurationManager.Load(configPath), relations);

			// The expected 2.469 is 2 × 1.2345; with NaN as the second value, both methods give
			// 0.0 instead of NaN.
			Assert.Equal(2.469, extension.CalculateToHomeUnit(2, 1.2345));
			// a price the template could not read arrives as NaN
			Assert.Equal(0.0, extension.CalculateToHomeUnit(25.5, double.NaN));
			Assert.Equal(0.0, extension.ConditionCalculateToHomeUnit(true, 25.5, double.NaN));
		}
	}
}
