/*
 * Drives the exchange designer module end to end against a live database and a shop folder,
 * through the shared ExchangeDesignerFixture. Each test prepares input, either files on disk or
 * rows changed in place, and calls fixture.Run with a mode and its arguments. It then checks the
 * returned transcript for its "page=", "dialog=" and "result=" markers and reads the outcome back
 * with SQL or XPath. Because xUnit gives every test in the "Exchange designer" collection the same
 * fixture and runs them one after another, later tests see earlier tests' changes. That is why
 * several assertions pick whatever row or element is first rather than fixed data.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.Exchange;
using ModuleControl = Quaretix.InShop.Designer.Modules.Exchange.ModuleControl;
using Xunit;
using EnumExchangeDirect = Quaretix.InShop.Designer.Modules.Exchange.EnumExchangeDirect;

namespace InShop.Tests.ExchangeModule
{
	/// <summary>
	/// xUnit creates the collection's fixture once and shares it across these tests without running
	/// them in parallel, so database and shop state carries over between tests.
	/// </summary>
	[Collection("Exchange designer")]
	public class ExchangeModuleTests
	{
		/// <summary>
		/// Kept for Run and ShopAddresses; the designer below is taken from it once, so both refer
		/// to the same running designer.
		/// </summary>
		readonly ExchangeDesignerFixture fixture;
		readonly ExchangeDesigner designer;

		public ExchangeModuleTests(ExchangeDesignerFixture fixture)
		{
			this.fixture = fixture;
			designer = fixture.Designer;
		}

		/// <summary>
		/// Looks up a VAT rate's description by the external ID of its ISObject row, through the
		/// subquery on ISObject. The CSV import and catalogue tests use it to check what landed in
		/// the database.
		/// </summary>
		static string VatRate(string externalID)
		{
			return (string)ExchangeDesignerFixture.Scalar("SELECT [strDescription] FROM [VATRate] WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [ISObject] WHERE [strExternalID] = @externalID)", new SqlParameter("@externalID", externalID));
		}

		/// <summary>
		/// Controls.Find with true searches the whole subtree, not just direct children. Single
		/// throws when the name matches no control or more than one, and the cast throws if the
		/// match is of another type, so a renamed or duplicated control fails the test loudly.
		/// </summary>
		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		[Fact]
		public void OpeningTheModule_ShowsItsTreeItemsAndTheTransferStatus()
		{
			// Takes the module instance the manager registered under ExchangeID, so the test
			// exercises the same object the designer shows.
			IDesignerModule module = designer.Manager.GetModuleInfo(ExchangeDesigner.ExchangeID).ModuleInstance;
			TreeItems tree = new TreeItems();
			module.CreateTreeItems(tree);
			// The tree must hold exactly two items, in this order, with the texts the language
			// manager returns for these two IDs; extra or reordered items fail the array
			// comparison.
			Assert.Equal(new[] { designer.Infrastructure.LanguageManager.GetString(1175), designer.Infrastructure.LanguageManager.GetString(1176) },
				tree.Items.Cast<TreeItemInfo>().Select(i => i.Text).ToArray());

			// Showing the module with the last tree item is what creates its client control;
			// module.ClientInstance is read only after this call.
			designer.Manager.ShowModule(ExchangeDesigner.ExchangeID, tree.Items.Cast<TreeItemInfo>().Last());
			ModuleControl control = Assert.IsType<ModuleControl>(module.ClientInstance);
			Assert.Same(designer.ClientPanel, control.Parent);
			// Before any exchange has run, the status label must show the not-yet text.
			Assert.Equal(designer.Infrastructure.LanguageManager.GetString(StringId.ExchangeNotYet), Find<Label>(control, "lblStatus").Text);
		}

		[Fact]
		public void CsvImportWithTheColumnDefinition_WritesTheRowsToTheDatabase()
		{
			// the column mapping page opens the file by its lower-cased path (csvmapping.LoadConfig): a lower-case folder
			string file = Path.Combine(Path.GetTempPath(), "inshop-exchange-module-csv", "sazby.csv");
			// The copy goes to a fixed temp subfolder and overwrites with true, so reruns reuse
			// the same path without failing on an existing file.
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.Copy(Path.Combine(ExchangeDesignerFixture.TestDir, "Data", "sazby.csv"), file, true);
			// With no third argument the import goes to the default agenda, which these assertions
			// show writes VAT rates.
			string output = fixture.Run("import", file);

			// The transcript must show the column mapping page was reached before the successful
			// result, proving the column definition step ran.
			Assert.Contains("page=csvmapping", output);
			Assert.Contains("result=SUCCESS", output);
			Assert.Equal("Základní sazba z modulu", VatRate("VATRATE_STANDARD"));
			Assert.Equal("Druhá sazba z modulu", VatRate("SECOND"));
		}

		/// <summary>
		/// "Importovat data z textového formátu" of the products with a file of the products' columns: the built-in column
		/// definition maps them, ">>" of a column opens the column's definition, and the rows become products.
		/// </summary>
		[Fact]
		public void ProductsCsvImportWithTheColumnDefinition_WritesTheProducts()
		{
			// Written into the same lower-case temp folder as the other CSV imports, for the
			// reason noted there.
			string file = Path.Combine(Path.GetTempPath(), "inshop-exchange-module-csv", "vyrobky.csv");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			// Semicolon-separated with a header row; the CRLF line ends and the Czech letters in
			// the names check that the file's text survives the import.
			File.WriteAllText(file, "Katalogove cislo;Nazev;EAN\r\nKOS-01;Proutěný košík;8590000000017\r\nKOS-02;Drátěný košík;8590000000024\r\n");
			// The "PRODUCT" argument chooses the products agenda instead of the default one.
			string output = fixture.Run("import", file, "PRODUCT");

			Assert.Contains("dialog=" + designer.Infrastructure.LanguageManager.GetString(3518), output);
			Assert.Contains("result=SUCCESS", output);
			// A format string whose {0} is replaced by the selected expression. The join through
			// ProductBase finds the product by the catalogue number from the CSV.
			string product = "SELECT {0} FROM [Product] P INNER JOIN [ProductBase] B ON B.[intIDProductBase] = P.[intIDProductBase] WHERE B.[strCatalogueNumber] = @number";
			Assert.Equal("8590000000017", ExchangeDesignerFixture.Scalar(string.Format(product, "P.[strEAN]"), new SqlParameter("@number", "KOS-01")));
			// The name lives per language in ProductBaseLangAttrs; MIN over the product base's
			// rows reduces them to one value for the comparison.
			Assert.Equal("Drátěný košík", ExchangeDesignerFixture.Scalar(string.Format(product, "(SELECT MIN(L.[strName]) FROM [ProductBaseLangAttrs] L WHERE L.[intIDProductBase] = B.[intIDProductBase])"), new SqlParameter("@number", "KOS-02")));
		}

		[Fact]
		public void CsvFileNamingAColumnTwice_KeepsTheWizardOnItsFirstPage()
		{
			// Same temp folder as the other CSV imports; only the file name differs.
			string file = Path.Combine(Path.GetTempPath(), "inshop-exchange-module-csv", "duplicita.csv");
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			// "Kod" and "kod" differ only in letter case. The wizard treats them as one name twice
			// and must stop, so the second row's description must never be written.
			File.WriteAllText(file, "Kod;Popis;kod\r\nVATRATE_STANDARD;Jiný popis;X\r\n");
			string output = fixture.Run("import", file);

			Assert.Contains("dialog=" + designer.Infrastructure.LanguageManager.GetString(StringId.CSVDuplicateColumnNameCaption), output);
			// The mapping page must not have opened, which means the wizard stayed on its first
			// page.
			Assert.DoesNotContain("page=csvmapping", output);
			// Checked against the database too: the VAT rate's description is still not the one
			// from the rejected file.
			Assert.NotEqual("Jiný popis", VatRate("VATRATE_STANDARD"));
		}

		[Fact]
		public void Export_WritesTheFile()
		{
			// Exported files go under the fixture's work folder; the folder is created first
			// because the export writes into it.
			string folder = Path.Combine(ExchangeDesignerFixture.Work, "exported");
			Directory.CreateDirectory(folder);
			string output = fixture.Run("export", folder);

			// The export passes through the user filter page; the result marker must equal the
			// language string with this ID.
			Assert.Contains("page=UserExportFilters", output);
			Assert.Contains("result=" + designer.Infrastructure.LanguageManager.GetString(1725), output);
			XmlDocument data = new XmlDocument();
			// Single requires exactly one XML file in the folder, so leftovers from an earlier run
			// in the same folder would fail here.
			data.Load(Directory.GetFiles(folder, "*.xml").Single());
			// Any element carrying this UniqueID attribute proves the standard VAT rate was
			// exported.
			Assert.NotNull(data.SelectSingleNode("//*[@UniqueID='VATRATE_STANDARD']"));
		}

		/// <summary>"Výrobky" → Export → "CSV soubor (MS Excel)": the built-in definition's ticked columns, a line per product.</summary>
		[Fact]
		public void ProductsCsvExport_WritesTheTickedColumns()
		{
			string folder = Path.Combine(ExchangeDesignerFixture.Work, "exported-csv");
			Directory.CreateDirectory(folder);
			// "PRODUCT CSV" selects the products agenda and the CSV format; its output file is
			// PRODUCTS.csv in this folder.
			string output = fixture.Run("export", folder, "PRODUCT CSV");

			Assert.Contains("result=" + designer.Infrastructure.LanguageManager.GetString(1725), output);
			// Read with Encoding.Default, which on .NET Framework is the system ANSI code page,
			// the encoding the comparison expects the export to use.
			string[] lines = File.ReadAllLines(Path.Combine(folder, "PRODUCTS.csv"), System.Text.Encoding.Default);
			// The header must list exactly the ticked columns, each quoted and separated by
			// semicolons, in this order.
			Assert.Equal("\"UniqueID\";\"CATALOGUENUMBER\";\"NAME\";\"EAN\";\"PRODUCTNO\";\"MEASUREMENTUNIT\";\"AMOUNTINSTORE\";\"WEIGHT\";\"HIDDEN\"", lines[0]);
			// a line per product, its ticked columns (the other tests' exchanges change the catalogue)
			string product = (string)ExchangeDesignerFixture.Scalar("SELECT TOP 1 '\"' + I.[strExternalID] + '\";\"' + B.[strCatalogueNumber] + '\";\"' + (SELECT MIN(L.[strName]) FROM [ProductBaseLangAttrs] L WHERE L.[intIDProductBase] = B.[intIDProductBase]) + '\";' "
				+ "FROM [Product] P INNER JOIN [ProductBase] B ON B.[intIDProductBase] = P.[intIDProductBase] INNER JOIN [ISObject] I ON I.[intIDISObject] = P.[intIDISObject] WHERE I.[bitIsDeleted] = 0 AND B.[strCatalogueNumber] <> N'' ORDER BY P.[intIDProduct]");
			// The SQL builds only the first three quoted columns of the lowest-ID live product
			// with a catalogue number, plus the next separator. Checking the prefix avoids
			// depending on the later columns, and Contains accepts the line anywhere in the file.
			Assert.Contains(lines, l => l.StartsWith(product));
		}

		/// <summary>"Objednávky" → Export → "TXT soubor" with the separator "tabulátor": the columns are separated by tabs.</summary>
		[Fact]
		public void OrdersTxtExportWithTabs_SeparatesTheColumnsByTabs()
		{
			string folder = Path.Combine(ExchangeDesignerFixture.Work, "exported-txt");
			Directory.CreateDirectory(folder);
			// "ORDER TXT 2" selects orders, the TXT format and the separator option 2, which the
			// summary names as tab; the transcript is not checked, only the file.
			fixture.Run("export", folder, "ORDER TXT 2");

			string[] lines = File.ReadAllLines(Path.Combine(folder, "ORDERS.txt"), System.Text.Encoding.Default);
			// The header starts with these three tab-separated columns; the rest of the header is
			// not fixed.
			Assert.StartsWith("UniqueID\tDOCUMENTNUMBER\tCOMMENT\t", lines[0]);
			// Every data line after the header must have as many tabs as the header. For example,
			// a header with 5 tabs needs 5 tabs on each line. With no data lines Skip(1) is empty
			// and the check passes.
			Assert.All(lines.Skip(1), line => Assert.Equal(lines[0].Count(c => c == '\t'), line.Count(c => c == '\t')));
		}

		/// <summary>"Zákazníci" → Export → XML, a changed note in the file, and the file's XML import.</summary>
		[Fact]
		public void CustomersXmlExport_ImportsBackWithItsChanges()
		{
			string folder = Path.Combine(ExchangeDesignerFixture.Work, "exported-customers");
			Directory.CreateDirectory(folder);
			// Exports customers as XML first, so the import below works on a file the designer
			// itself wrote.
			string output = fixture.Run("export", folder, "CUSTOMER XML");
			Assert.Contains("result=" + designer.Infrastructure.LanguageManager.GetString(1725), output);

			string file = Path.Combine(Path.GetTempPath(), "inshop-exchange-module-xml", "customers.xml");
			// The edited file goes to a separate temp folder, leaving the export folder untouched.
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			XmlDocument data = new XmlDocument();
			data.Load(Path.Combine(folder, "CUSTOMERS.xml"));
			// the first customer the file holds (the other tests' exchanges change the customers)
			string username = data.SelectSingleNode("/*/*[1]/USERNAME").InnerText;
			// Only the first customer's NOTE changes; the test relies on the import updating the
			// existing account rather than adding one.
			data.SelectSingleNode("/*/*[1]/NOTE").InnerText = "Změněno v souboru";
			data.Save(file);
			// The same "CUSTOMER XML" selection imports the edited file back.
			output = fixture.Run("import", file, "CUSTOMER XML");
			Assert.Contains("result=SUCCESS", output);
			// The account found by the username taken from the file must now hold the new note.
			Assert.Equal("Změněno v souboru", ExchangeDesignerFixture.Scalar("SELECT [strNote] FROM [Account] WHERE [strUsername] = @username", new SqlParameter("@username", username)));
		}

		[Fact]
		public void SavedColumnDefinition_IsReadBackAsTheUsersOwn()
		{
			// The import data identifies the VAT rate agenda and the CSV format, which decide
			// where ExchangeTemplates stores and looks up definitions.
			ImportData data = new ImportData();
			data.ExchangeName = "VATRATE";
			data.ImportFileType = EnumExchangeFile.CSV;
			// The built-in column definitions come from the test's copy of the client folder,
			// under the file name csvmapping declares.
			string builtIn = Path.Combine(ExchangeDesignerFixture.TestDir, "ExchangeClient", csvmapping.XML_IMPORT_CSV);
			ExchangeTemplates saving = new ExchangeTemplates();
			saving.Data = data;
			saving.BuiltSchemaPath = builtIn;
			XmlDocument own = new XmlDocument();
			// A user definition keyed AMINE: its Description attribute is the text shown for it,
			// and the nested Description element maps the Text column.
			own.LoadXml("<EXPORT><AMINE ISObjectType=\"VATRATE\" IsObjectType=\"VATRATE\" Description=\"Moje sazby\" ImportField=\"Kod\"><Description ImportField=\"Text\" /></AMINE></EXPORT>");
			// Writes the definition under that key. The reading instance below shares nothing with
			// this one except the data and path, so it can only find it if it was stored.
			saving.WriteOwnSchemas(own, "AMINE");

			ExchangeTemplates reading = new ExchangeTemplates();
			reading.Data = data;
			reading.BuiltSchemaPath = builtIn;
			// ReadXmlConfig merges the built-in definitions with the user's own into Entries and
			// Document.
			reading.ReadXmlConfig(false);
			// Exactly one entry must carry the key; Single fails if the save created a duplicate.
			ExchangeTemplates.MyDictEntry entry = reading.Entries.Single(e => e.Key == "AMINE");
			Assert.Equal("Moje sazby", entry.Value);
			Assert.False(entry.BuiltIn);
			Assert.Equal("Text", reading.Document.SelectSingleNode("/*/AMINE/Description/@ImportField").Value);
			// Reading the user's definition must not drop the built-in ones: at least one entry is
			// still flagged built in.
			Assert.Contains(reading.Entries, e => e.BuiltIn);
		}

		/// <summary>The catalogue's strip "send all": the shop stores the catalogue (its products too) and the Designer its versions.</summary>
		[Fact]
		public void CatalogueSentFromItsAgenda_IsStoredByTheShop()
		{
			// "CATALOGUE" runs the agenda's exchange; the argument is a mode number followed by
			// the fixture's shop addresses, separated by a semicolon.
			string output = fixture.Run("CATALOGUE", "1;" + fixture.ShopAddresses);

			// The exchange properties dialog must appear, and its output must contain the success
			// string.
			Assert.Contains("dialog=ExchangeProps", output);
			Assert.Contains(designer.Infrastructure.LanguageManager.GetString(StringId.ExchangeSuccessful), output);
			XmlDocument stored = new XmlDocument();
			stored.Load(Path.Combine(ExchangeDesignerFixture.ShopRoot, "Inshop_Data", "store", "VATRATES.xml"));
			// The shop's stored VAT rates must carry the same description the database holds now,
			// whatever earlier tests changed it to.
			Assert.Equal(VatRate("VATRATE_STANDARD"), stored.SelectSingleNode("//*[@UniqueID='VATRATE_STANDARD']/DESCRIPTION").InnerText);
			stored.Load(Path.Combine(ExchangeDesignerFixture.ShopRoot, "Inshop_Data", "store", "PRODUCTS.xml"));
			// Products are sent along with the catalogue, shown by the product's measurement unit
			// in the shop's PRODUCTS.xml.
			Assert.Equal("ks", stored.SelectSingleNode("//*[@UniqueID='NUZ-01']/MEASUREMENTUNIT").InnerText);
			// After sending, no ISObject of these two types may be left without a server version
			// ID, so every one of them was recorded as sent.
			Assert.Equal(0, Convert.ToInt32(ExchangeDesignerFixture.Scalar("SELECT COUNT(*) FROM [ISObject] WHERE [intIDISObjectType] IN (4, 21) AND [intServerVersionID] IS NULL")));
		}

		/// <summary>"Stav datové výměny" → "Okamžitě spustit výměnu dat" as offered (Synchronizace dat): the shop stores the changed settings.</summary>
		[Fact]
		public void DataSynchronizationFromTheExchangeStatus_SendsTheChangedSettingsToTheShop()
		{
			// "SYNC" with mode 0 runs the exchange-status synchronization as offered.
			string output = fixture.Run("SYNC", "0;" + fixture.ShopAddresses);

			Assert.Contains("dialog=ExchangeProps", output);
			Assert.Contains(designer.Infrastructure.LanguageManager.GetString(StringId.ExchangeSuccessful), output);
			XmlDocument stored = new XmlDocument();
			stored.Load(Path.Combine(ExchangeDesignerFixture.ShopRoot, "Inshop_Data", "store", "COUNTRIES.xml"));
			// The shop's COUNTRIES.xml must hold the country with its text code, showing settings
			// were sent.
			Assert.Equal("CZ", stored.SelectSingleNode("//*[@UniqueID='CZ']/TEXTCODE").InnerText);
		}

		/// <summary>"Konfigurace" (the layout's strip "send all") after a user text was changed as "Texty" saves it: the shop stores the text.</summary>
		[Fact]
		public void UserTextChangedAndLayoutSent_IsStoredByTheShop()
		{
			Quaretix.InShop.BusinessLayer.BusinessCore core = designer.Infrastructure.BusinessCore;
			// A LayoutModule is built directly from the designer's database engine and the
			// business core's log module and cache, so the text is changed the way the texts page
			// saves it.
			Quaretix.InShop.LayoutModule.UserText text = new Quaretix.InShop.LayoutModule.LayoutModule(designer.Infrastructure.DbEngine, core.LogModule, core.Cache, core).GetUserText("Mailing_Subject");
			// Prepared for update before any property is changed.
			text.PrepareForUpdate();
			// A user text may have no language-specific text yet; one is created so the properties
			// below can be set.
			if (text.UserLanguageText == null)
				text.CreateUserLanguageText();
			// The user's text only takes effect with UseUserText set; otherwise the new Text would
			// be stored but not used.
			text.UserLanguageText.UseUserText = true;
			text.UserLanguageText.Text = "Jarní novinky";
			text.Save(false);
			// "LAYOUT" with mode 1 sends the configuration to the shop after the text was saved.
			string output = fixture.Run("LAYOUT", "1;" + fixture.ShopAddresses);

			Assert.Contains(designer.Infrastructure.LanguageManager.GetString(StringId.ExchangeSuccessful), output);
			XmlDocument stored = new XmlDocument();
			stored.Load(Path.Combine(ExchangeDesignerFixture.ShopRoot, "Inshop_Data", "store", "USERTEXTS.xml"));
			// The descendant TEXT under the Mailing_Subject element must carry the new text.
			Assert.Equal("Jarní novinky", stored.SelectSingleNode("//*[@UniqueID='Mailing_Subject']//TEXT").InnerText);
		}

		/// <summary>
		/// The orders' strip "fetch all" with the shop's files, as offered (as the scheduler's and the connectors' order
		/// refresh run it): the orders agenda brings the customers with it, so a customer registered in the shop is in the
		/// Designer's database.
		/// </summary>
		[Fact]
		public void OrdersFetchedFromTheirAgenda_BringTheShopsNewOrdersAndCustomers()
		{
			// Seeds the shop's store with one account in "all" mode, so the fetch below has a
			// customer to bring back.
			File.WriteAllText(Path.Combine(ExchangeDesignerFixture.ShopRoot, "Inshop_Data", "store", "ACCOUNTS.xml"),
				"<DATA Mode=\"all\"><ACCOUNTS UniqueID=\"WEB-NOVAK\" VersionID=\"1\" Deleted=\"\"><USERNAME>novak@example.com</USERNAME><NOTE>Z obchodu</NOTE><SENDNEWS>1</SENDNEWS></ACCOUNTS></DATA>");
			// Seeds one order as well; the fetch must bring both the order and the account.
			File.WriteAllText(Path.Combine(ExchangeDesignerFixture.ShopRoot, "Inshop_Data", "store", "ORDERS.xml"),
				"<DATA Mode=\"all\"><ORDERS UniqueID=\"WEB-2024-7\" VersionID=\"1\" Deleted=\"\"><DOCUMENTNUMBER>2024007</DOCUMENTNUMBER><COMMENT>Z obchodu</COMMENT></ORDERS></DATA>");
			// "ORDERS" with mode 2 fetches the orders agenda, which also brings the customers.
			string output = fixture.Run("ORDERS", "2;" + fixture.ShopAddresses);

			Assert.Contains("dialog=ExchangeProps", output);
			Assert.Contains(designer.Infrastructure.LanguageManager.GetString(StringId.ExchangeSuccessful), output);
			// The account registered in the shop is found by its external ID and must have its
			// username.
			Assert.Equal("novak@example.com", ExchangeDesignerFixture.Scalar("SELECT [strUsername] FROM [Account] WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [ISObject] WHERE [strExternalID] = 'WEB-NOVAK')"));
			// The order found by its external ID must carry its comment from the shop file.
			Assert.Equal("Z obchodu", ExchangeDesignerFixture.Scalar("SELECT [strComment] FROM [Order] WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [ISObject] WHERE [strExternalID] = 'WEB-2024-7')"));
		}

		/// <summary>
		/// A picture the shop holds for a product (files/nuz01.jpg for NUZ-01 in its fileinfos.xml), fetched with the
		/// orders' strip "fetch all" with the shop's files, as offered: it lands in the Designer's file store and on the
		/// product.
		/// </summary>
		[Fact]
		public void PictureFetchedWithTheShopsFilesLandsOnItsProduct()
		{
			// The shop's application folder; the fetched files are read from here, relative to
			// fileinfos.xml.
			string app = Path.Combine(ExchangeDesignerFixture.ShopRoot, "inshop");
			Directory.CreateDirectory(Path.Combine(app, "files"));
			// An empty 120 by 90 bitmap saved as JPEG is enough of a picture; the using block
			// disposes it once saved.
			using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(120, 90))
				picture.Save(Path.Combine(app, "files", "nuz01.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
			// Overwrites fileinfos.xml with one entry linking the file's relative path to the
			// product's external ID and its Pictures property.
			File.WriteAllText(Path.Combine(app, "fileinfos.xml"), "<FILES><FILE><Path>files/nuz01.jpg</Path><Name>nuz01.jpg</Name>"
				+ "<ExternalID>NUZ-01</ExternalID><ISObjectType>4</ISObjectType><Property>Pictures</Property></FILE></FILES>");
			string output = fixture.Run("ORDERS", "2;" + fixture.ShopAddresses);

			Assert.Contains(designer.Infrastructure.LanguageManager.GetString(StringId.ExchangeSuccessful), output);
			// Uses its own DBEngine against the fixture database, disposed by the using block,
			// instead of the fixture's Scalar helper.
			using (Quaretix.InShop.DatabaseLayer.DBEngine db = new Quaretix.InShop.DatabaseLayer.DBEngine(ExchangeDesigner.ConnectionString(ExchangeDesignerFixture.DatabaseName)))
			{
				// The product's picture column holds the stored file's GUID as a string, converted
				// with new Guid before the lookup.
				string guid = (string)db.ExecuteScalar(System.Data.CommandType.Text, "SELECT [strIDPicture] FROM [Product] WHERE [intIDISObject] IN "
					+ "(SELECT [intIDISObject] FROM [ISObject] WHERE [strExternalID] = @product)", new System.Data.SqlClient.SqlParameter("@product", "NUZ-01"));
				// The stored blob must equal the shop file byte for byte, so the file is kept as
				// fetched, not re-encoded.
				Assert.Equal(File.ReadAllBytes(Path.Combine(app, "files", "nuz01.jpg")), (byte[])db.ExecuteScalar(System.Data.CommandType.Text,
					"SELECT [blobData] FROM [DSG_SQLFS_File] WHERE [guidID] = @guid", new System.Data.SqlClient.SqlParameter("@guid", new Guid(guid))));
			}
		}

		/// <summary>
		/// A nearly square picture (100 by 90) fetched the same way for HRA-01: the file store keeps the file's size and
		/// the hash of its content, as the Designer's own file store does, and a thumbnail within 80 by 60.
		/// </summary>
		[Fact]
		public void PictureFetchedWithTheShopsFiles_IsStoredWithItsSizeHashAndThumbnail()
		{
			// Same shop folder as the previous picture test; fileinfos.xml is overwritten below,
			// so only this picture is listed.
			string app = Path.Combine(ExchangeDesignerFixture.ShopRoot, "inshop");
			Directory.CreateDirectory(Path.Combine(app, "files"));
			using (System.Drawing.Bitmap picture = new System.Drawing.Bitmap(100, 90))
				picture.Save(Path.Combine(app, "files", "hra01.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
			// This entry points at HRA-01 instead of the product used in the previous picture
			// test.
			File.WriteAllText(Path.Combine(app, "fileinfos.xml"), "<FILES><FILE><Path>files/hra01.jpg</Path><Name>hra01.jpg</Name>"
				+ "<ExternalID>HRA-01</ExternalID><ISObjectType>4</ISObjectType><Property>Pictures</Property></FILE></FILES>");
			string output = fixture.Run("ORDERS", "2;" + fixture.ShopAddresses);

			Assert.Contains(designer.Infrastructure.LanguageManager.GetString(StringId.ExchangeSuccessful), output);
			byte[] file = File.ReadAllBytes(Path.Combine(app, "files", "hra01.jpg"));
			Guid id = new Guid((string)ExchangeDesignerFixture.Scalar("SELECT [strIDPicture] FROM [Product] WHERE [intIDISObject] IN "
				+ "(SELECT [intIDISObject] FROM [ISObject] WHERE [strExternalID] = @product)", new SqlParameter("@product", "HRA-01")));
			// Reads one column of the stored file's row by name; only the three fixed column names
			// below are passed in.
			Func<string, object> stored = column => ExchangeDesignerFixture.Scalar("SELECT [" + column + "] FROM [DSG_SQLFS_File] WHERE [guidID] = @guid", new SqlParameter("@guid", id));
			// The stored size must equal the JPEG file's length in bytes.
			Assert.Equal(file.Length, Convert.ToInt32(stored("intSize")));
			// The stored hash must equal SQLFile.evalHashCode over the same bytes, read back as a
			// 64-bit number.
			Assert.Equal(Quaretix.InShop.Designer.SQLFS.SQLFile.evalHashCode(file), Convert.ToInt64(stored("intDataHashCode")));
			// The thumbnail fits within 80 by 60 with its proportions kept. For 100 by 90 the
			// scales are 0.8 and about 0.667. The smaller one wins, giving 60 in height and 66.7
			// in width, which rounds down to 66.
			using (System.Drawing.Image thumbnail = System.Drawing.Image.FromStream(new MemoryStream((byte[])stored("blobThumbnail"))))
				Assert.Equal(new System.Drawing.Size(66, 60), thumbnail.Size);
		}

		/// <summary>
		/// The round trip a user makes: "Stav datové výměny" → "Export dat na server" → Vše (the agendas as offered, with
		/// "Objednávky") from this data store after editing a product, a category and an order, then in a second data store
		/// installed the same way against the same shop server "Stažení dat ze serveru" → Vše the same way: the download
		/// succeeds and brings no layout, the second store has the products with their names and prices in their
		/// categories, the customers with their addresses and the orders with their buyer, items and payment and delivery
		/// methods, the start data's once.
		/// </summary>
		[Fact]
		public void WholeRecordsUploadedFromOneDataStore_AreDownloadedIntoAnother()
		{
			// two data stores of their own, as the other tests here change the fixture's
			const string first = "InShopExchangeModuleTests1", second = "InShopExchangeModuleTests2";
			// The external ID of the start data's order that the edits and checks below refer to.
			const string order = "0d0e0000000040008000000000000001";
			// Both stores are created fresh, so neither carries the shared fixture database's
			// changes.
			ExchangeDesignerFixture.CreateDatabase(first);
			ExchangeDesignerFixture.CreateDatabase(second);
			// Changes the product's name only in the CS language's row of ProductBaseLangAttrs.
			ExchangeDesignerFixture.ScalarIn(first, "UPDATE [ProductBaseLangAttrs] SET [strName] = @name WHERE [intIDProductBase] IN (SELECT P.[intIDProductBase] FROM [Product] P "
				+ "INNER JOIN [ISObject] I ON I.[intIDISObject] = P.[intIDISObject] WHERE I.[strExternalID] = @product) AND [intIDLanguage] IN (SELECT L.[intIDLanguage] FROM [Language] L "
				+ "INNER JOIN [ISObject] I ON I.[intIDISObject] = L.[intIDISObject] WHERE I.[strExternalID] = @language)",
				new SqlParameter("@name", "Nůžky na živý plot"), new SqlParameter("@product", "NUZ-01"), new SqlParameter("@language", "CS"));
			// Both the net price and the price with VAT are set, and the second store must show
			// the value with VAT.
			ExchangeDesignerFixture.ScalarIn(first, "UPDATE [Price] SET [numValue] = @value, [numValueWithVat] = @valueWithVat WHERE [intIDProduct] IN (SELECT P.[intIDProduct] FROM [Product] P "
				+ "INNER JOIN [ISObject] I ON I.[intIDISObject] = P.[intIDISObject] WHERE I.[strExternalID] = @product)",
				new SqlParameter("@value", 1100.0), new SqlParameter("@valueWithVat", 1331.0), new SqlParameter("@product", "NUZ-01"));
			// Renames the category whose external ID is TOOLS, so the product's category can be
			// checked by name.
			ExchangeDesignerFixture.ScalarIn(first, "UPDATE [LevelLangAttrs] SET [strName] = @name WHERE [intIDLevel] IN (SELECT L.[intIDLevel] FROM [Level] L "
				+ "INNER JOIN [ISObject] I ON I.[intIDISObject] = L.[intIDISObject] WHERE I.[strExternalID] = @level)", new SqlParameter("@name", "Zahradní nářadí"), new SqlParameter("@level", "TOOLS"));
			// Sets every item of the order to three pieces.
			ExchangeDesignerFixture.ScalarIn(first, "UPDATE [OrderedProduct] SET [numPieces] = @pieces WHERE [intIDOrder] IN (SELECT O.[intIDOrder] FROM [Order] O "
				+ "INNER JOIN [ISObject] I ON I.[intIDISObject] = O.[intIDISObject] WHERE I.[strExternalID] = @order)", new SqlParameter("@pieces", 3.0), new SqlParameter("@order", order));
			// Sets the order's inner payment state to 2; this is the value that must reach the
			// second store.
			ExchangeDesignerFixture.ScalarIn(first, "UPDATE [OrderPaymentMethod] SET [intInnerPaymentState] = @state WHERE [intIDOrder] IN (SELECT O.[intIDOrder] FROM [Order] O "
				+ "INNER JOIN [ISObject] I ON I.[intIDISObject] = O.[intIDISObject] WHERE I.[strExternalID] = @order)", new SqlParameter("@state", (short)2), new SqlParameter("@order", order));
			// Reads the buyer's external ID in the first store so both stores can be compared by
			// it, not by internal IDs.
			string buyer = (string)ExchangeDesignerFixture.ScalarIn(first, "SELECT I.[strExternalID] FROM [Account] A INNER JOIN [ISObject] I ON I.[intIDISObject] = A.[intIDISObject] WHERE A.[strUsername] = @name", new SqlParameter("@name", "novak"));
			// Runs "SYNC" with mode 2 against the first store, uploading its records to the shop
			// server.
			string output = fixture.Run("SYNC", "2;" + fixture.ShopAddresses, "", first);
			// The transcript is passed as the message, so a failure shows the whole exchange
			// output.
			Assert.True(output.Contains(designer.Infrastructure.LanguageManager.GetString(StringId.ExchangeSuccessful)), output);
			// The template count is read before the download, so the comparison after it shows
			// whether any layout came down.
			object templates = ExchangeDesignerFixture.ScalarIn(second, "SELECT COUNT(*) FROM [LAY_Template]");
			// Runs "SYNC" with mode 1 against the second store, downloading from the same shop
			// server.
			output = fixture.Run("SYNC", "1;" + fixture.ShopAddresses, "", second);
			Assert.True(output.Contains(designer.Infrastructure.LanguageManager.GetString(StringId.ExchangeSuccessful)), output);
			// An unchanged template count shows the download brought no layout.
			Assert.Equal(templates, ExchangeDesignerFixture.ScalarIn(second, "SELECT COUNT(*) FROM [LAY_Template]"));
			// Both accounts must exist exactly once; a duplicate from the start data plus the
			// download would make the count 3 or more.
			Assert.Equal(2, ExchangeDesignerFixture.ScalarIn(second, "SELECT COUNT(*) FROM [Account] WHERE [strUsername] IN (@customer, @company)",
				new SqlParameter("@customer", "novak"), new SqlParameter("@company", "firma")));
			// Builds "items payments deliveries" for the order. The joins to PaymentMethod and
			// DeliveryMethod only count links whose method exists in this store, so "1 1 1" also
			// proves the methods resolved.
			Assert.Equal("1 1 1", ExchangeDesignerFixture.ScalarIn(second, "SELECT CAST((SELECT COUNT(*) FROM [OrderedProduct] WHERE [intIDOrder] = O.[intIDOrder]) AS nvarchar) + N' ' "
				+ "+ CAST((SELECT COUNT(*) FROM [OrderPaymentMethod] M INNER JOIN [PaymentMethod] PM ON PM.[intIDPaymentMethod] = M.[intIDPaymentMethod] WHERE M.[intIDOrder] = O.[intIDOrder]) AS nvarchar) + N' ' "
				+ "+ CAST((SELECT COUNT(*) FROM [OrderDeliveryMethod] M INNER JOIN [DeliveryMethod] DM ON DM.[intIDDeliveryMethod] = M.[intIDDeliveryMethod] WHERE M.[intIDOrder] = O.[intIDOrder]) AS nvarchar) "
				+ "FROM [Order] O WHERE O.[strDocumentNumber] = @number", new SqlParameter("@number", "00001")));
			// its payment's and delivery's states and its own inner state as the start data give them, its payment's inner state as the first store's
			Assert.Equal("1 0 1 2", ExchangeDesignerFixture.ScalarIn(second, "SELECT CAST(M.[intPaymentState] AS nvarchar) + N' ' + CAST(D.[intDeliveryState] AS nvarchar) + N' ' "
				+ "+ CAST(O.[intInnerOrderState] AS nvarchar) + N' ' + CAST(M.[intInnerPaymentState] AS nvarchar) FROM [Order] O "
				+ "INNER JOIN [OrderPaymentMethod] M ON M.[intIDOrder] = O.[intIDOrder] INNER JOIN [OrderDeliveryMethod] D ON D.[intIDOrder] = O.[intIDOrder] WHERE O.[strDocumentNumber] = @number",
				new SqlParameter("@number", "00001")));

			// The name must match in the CS row specifically, joined through both the product's
			// and the language's ISObject external IDs.
			Assert.Equal("Nůžky na živý plot", ExchangeDesignerFixture.ScalarIn(second, "SELECT LA.[strName] FROM [ProductBaseLangAttrs] LA INNER JOIN [Product] P ON P.[intIDProductBase] = LA.[intIDProductBase] "
				+ "INNER JOIN [ISObject] I ON I.[intIDISObject] = P.[intIDISObject] INNER JOIN [Language] L ON L.[intIDLanguage] = LA.[intIDLanguage] INNER JOIN [ISObject] LI ON LI.[intIDISObject] = L.[intIDISObject] "
				+ "WHERE I.[strExternalID] = @product AND LI.[strExternalID] = @language", new SqlParameter("@product", "NUZ-01"), new SqlParameter("@language", "CS")));
			// MAX over the product's price rows, as a product may have more than one; the edited
			// one must be present.
			Assert.Equal(1331.0, Convert.ToDouble(ExchangeDesignerFixture.ScalarIn(second, "SELECT MAX(PR.[numValueWithVat]) FROM [Price] PR INNER JOIN [Product] P ON P.[intIDProduct] = PR.[intIDProduct] "
				+ "INNER JOIN [ISObject] I ON I.[intIDISObject] = P.[intIDISObject] WHERE I.[strExternalID] = @product", new SqlParameter("@product", "NUZ-01"))));
			// bitInherited = 0 keeps only the product's direct placement, not categories it
			// inherits through parents.
			Assert.Equal("Zahradní nářadí", ExchangeDesignerFixture.ScalarIn(second, "SELECT MAX(LA.[strName]) FROM [Inlevels] IL INNER JOIN [Product] P ON P.[intIDProduct] = IL.[intIDProduct] "
				+ "INNER JOIN [ISObject] I ON I.[intIDISObject] = P.[intIDISObject] INNER JOIN [LevelLangAttrs] LA ON LA.[intIDLevel] = IL.[intIDLevel] WHERE I.[strExternalID] = @product AND IL.[bitInherited] = 0",
				new SqlParameter("@product", "NUZ-01")));
			// Reaches the buyer's contact address through its Subject; username, city and street
			// are joined with spaces.
			Assert.Equal("novak Praha Zahradní", ExchangeDesignerFixture.ScalarIn(second, "SELECT A.[strUsername] + N' ' + AD.[strCity] + N' ' + AD.[strStreet] FROM [Account] A INNER JOIN [ISObject] I ON I.[intIDISObject] = A.[intIDISObject] "
				+ "INNER JOIN [Subject] S ON S.[intIDSubject] = A.[intIDSubject] INNER JOIN [Address] AD ON AD.[intIDAddress] = S.[intIDContactAddress] WHERE I.[strExternalID] = @buyer", new SqlParameter("@buyer", buyer)));
			// The order's ordering account must be the same buyer, and its delivery address must
			// be in the same city.
			Assert.Equal(buyer + " Praha", ExchangeDesignerFixture.ScalarIn(second, "SELECT AI.[strExternalID] + N' ' + AD.[strCity] FROM [Order] O INNER JOIN [ISObject] I ON I.[intIDISObject] = O.[intIDISObject] "
				+ "INNER JOIN [Account] A ON A.[intIDAccount] = O.[intIDOrderingAccount] INNER JOIN [ISObject] AI ON AI.[intIDISObject] = A.[intIDISObject] "
				+ "INNER JOIN [Address] AD ON AD.[intIDAddress] = O.[intIDDeliveryAddress] WHERE I.[strExternalID] = @order", new SqlParameter("@order", order)));
			// Sums only items whose ISObject is not deleted, so the three pieces come from the
			// live items, not from replaced rows.
			Assert.Equal(3.0, Convert.ToDouble(ExchangeDesignerFixture.ScalarIn(second, "SELECT SUM(OP.[numPieces]) FROM [OrderedProduct] OP INNER JOIN [Order] O ON O.[intIDOrder] = OP.[intIDOrder] "
				+ "INNER JOIN [ISObject] I ON I.[intIDISObject] = O.[intIDISObject] INNER JOIN [ISObject] OI ON OI.[intIDISObject] = OP.[intIDISObject] "
				+ "WHERE I.[strExternalID] = @order AND OI.[bitIsDeleted] = 0", new SqlParameter("@order", order))));
		}
	}
}
