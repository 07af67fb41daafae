/*
 * Runs the exchange's jobs through MainExchanger against the database installed by the shared
 * ShopInstallation fixture. The jobs are XML export and import, XSL transformation, upload to the
 * shop and download back, CSV import, connector relation records, and an import with one faulty
 * record. Each job starts through ShopInstallation.Run and is judged by its ResultData, then
 * checked against rows read back with plain SQL. The round trips first record a value, change it
 * with SetVatRate, and expect the import to bring the recorded value back. All classes in the Shop
 * collection share one database and run one at a time.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataTransfer;
using Xunit;

namespace DataExchange.Tests
{
	/// <summary>The exchange's jobs through MainExchanger on the installed shop database.</summary>
	[Collection("Shop")]
	public class ExchangeTests
	{
		readonly ShopInstallation shop;

		public ExchangeTests(ShopInstallation shop)
		{
			this.shop = shop;
		}

		static string VatRate(string externalID)
		{
			// Joins VATRate to ISObject on intIDISObject and selects the rate by its object's
			// external id.
			return (string)ShopInstallation.Scalar("SELECT [strDescription] FROM [VATRate] WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [ISObject] WHERE [strExternalID] = @externalID)", new SqlParameter("@externalID", externalID));
		}

		static void SetVatRate(string externalID, string description)
		{
			// Uses the same join as VatRate, run through Scalar because only the update matters.
			ShopInstallation.Scalar("UPDATE [VATRate] SET [strDescription] = @description WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [ISObject] WHERE [strExternalID] = @externalID)", new SqlParameter("@description", description), new SqlParameter("@externalID", externalID));
		}

		[Fact]
		public void ExportToXmlAndImportBack_RestoresTheObjects()
		{
			string config = ShopInstallation.Folder(Path.Combine("Data", "vatrates_cfg.xml"));
			// The export writes VATRATES.xml into this folder, and the import below reads the same
			// folder back.
			string folder = Path.Combine(shop.Work, "vatrates");
			string description = VatRate("VATRATE_STANDARD");
			MainExchanger export = shop.CreateExchanger();
			export.UserData.ExportXmlDocument = config;
			export.UserData.ExchangeMode = EnumExchangeMode.ALL;
			export.UserData.DestDir = folder;
			ResultData exported = ShopInstallation.Run(export, export.OnlyExportFromDB);
			// The message argument shows the job's error only when the assertion fails.
			Assert.True(exported.Result == EnumFinishState.SUCCESS, exported.Error?.ToString());

			XmlDocument data = new XmlDocument();
			data.Load(Path.Combine(folder, "VATRATES.xml"));
			Assert.Equal(description, data.SelectSingleNode("//*[@UniqueID='VATRATE_STANDARD']/DESCRIPTION")?.InnerText);

			// Changes the stored description so that the import has something to restore.
			SetVatRate("VATRATE_STANDARD", "Jiná");
			MainExchanger import = shop.CreateExchanger();
			import.UserData.ImportXmlDocument = config;
			import.UserData.ExchangeMode = EnumExchangeMode.ALL;
			ResultData imported = ShopInstallation.Run(import, () => import.OnlyImportToDB(folder));
			Assert.True(imported.Result == EnumFinishState.SUCCESS, imported.Error?.ToString());
			Assert.Equal(description, VatRate("VATRATE_STANDARD"));
		}
	
		[Fact]
		public void DataTransformation_RunsTheTransformationsAndStopsAtOneWritingItsOwnSource()
		{
			string output = Path.Combine(shop.Work, "xsl");
			MainExchanger exchanger = shop.CreateExchanger();
			exchanger.UserData.XslInputDir = ShopInstallation.Folder("Data");
			exchanger.UserData.XslTransformationTemplatesDir = ShopInstallation.Folder("Data");
			exchanger.UserData.XslOutputDir = output;
			exchanger.UserData.XslTransformations = new XslTransformationList();
			// CENIK reads products.xml from Data, applies pricelist.xslt with the currency
			// parameter set to Kč, and writes cenik.xml into output.
			exchanger.UserData.XslTransformations.Add(new XslTransformationData("CENIK", "Ceník", "products.xml", "pricelist.xslt", "cenik.xml",
				new XsltParam[] { XsltParam.Create("currency", "", "Kč", "System.String") }));
			ResultData result = ShopInstallation.Run(exchanger, exchanger.DataTransformation);
			Assert.True(result.Result == EnumFinishState.SUCCESS, result.Error?.ToString());

			XmlDocument cenik = new XmlDocument();
			cenik.Load(Path.Combine(output, "cenik.xml"));
			// The price of P2 carries the currency parameter appended after the amount.
			Assert.Equal("120 Kč", cenik.SelectSingleNode("/CENIK/POLOZKA[@kod='P2']/@cena").Value);
			Assert.Equal("Káva", cenik.SelectSingleNode("/CENIK/POLOZKA[@kod='P2']").InnerText);

			// a transformation onto its own source aborts the run; the next one is not run
			exchanger = shop.CreateExchanger();
			exchanger.UserData.XslTransformations = new XslTransformationList();
			// SAMO has the same file as input and output, which aborts the run, so DALSI after it
			// must not produce dalsi.xml.
			exchanger.UserData.XslTransformations.Add(new XslTransformationData("SAMO", "", Path.Combine(output, "cenik.xml"), ShopInstallation.Folder(Path.Combine("Data", "pricelist.xslt")), Path.Combine(output, "cenik.xml")));
			exchanger.UserData.XslTransformations.Add(new XslTransformationData("DALSI", "", ShopInstallation.Folder(Path.Combine("Data", "products.xml")), ShopInstallation.Folder(Path.Combine("Data", "pricelist.xslt")), Path.Combine(output, "dalsi.xml")));
			result = ShopInstallation.Run(exchanger, exchanger.DataTransformation);
			Assert.Equal(EnumFinishState.ABORT, result.Result);
			Assert.False(File.Exists(Path.Combine(output, "dalsi.xml")));
		}
	
		[Fact]
		public void UploadToTheShopAndDownloadBack_StoresTheShopsVersionsAndRestoresTheObjects()
		{
			string config = ShopInstallation.Folder(Path.Combine("Data", "vatrates_cfg.xml"));
			string description = VatRate("REDUCED");
			MainExchanger upload = shop.CreateExchanger();
			upload.UserData.ExportXmlDocument = config;
			upload.UserData.ExportType = "VATRATES";
			upload.UserData.ExchangeMode = EnumExchangeMode.ALL;
			ResultData uploaded = ShopInstallation.Run(upload, () => upload.UploadToServer(false));
			Assert.True(uploaded.Result == EnumFinishState.SUCCESS, uploaded.Error?.ToString());
			// FinishUploadAction: the shop's version and key of each uploaded object, the local files gone
			Assert.Equal(0, Convert.ToInt32(ShopInstallation.Scalar("SELECT COUNT(*) FROM [ISObject] WHERE [intIDISObjectType] = 21 AND ([intServerVersionID] IS NULL OR [intServerPrimaryKey] IS NULL)")));
			// A finished upload removes its local output folder.
			Assert.False(Directory.Exists(upload.UserData.OutputDir));

			SetVatRate("REDUCED", "Jiná");
			MainExchanger download = shop.CreateExchanger();
			download.UserData.ImportXmlDocument = config;
			download.UserData.ExportType = "VATRATES";
			download.UserData.ExchangeMode = EnumExchangeMode.ALL;
			// The download brings back the rates uploaded above, and they overwrite the changed
			// description.
			ResultData downloaded = ShopInstallation.Run(download, () => download.DownloadFromServer(false));
			Assert.True(downloaded.Result == EnumFinishState.SUCCESS, downloaded.Error?.ToString());
			Assert.Equal(description, VatRate("REDUCED"));
		}
	
		[Fact]
		public void CsvImport_ConvertsTheLegacyFileThroughRalsaRelAndImportsIt()
		{
			string folder = Path.Combine(shop.Work, "csv");
			Directory.CreateDirectory(folder);
			File.Copy(ShopInstallation.Folder(Path.Combine("Data", "sazby.txt")), Path.Combine(folder, "sazby.txt"));
			string reduced = VatRate("REDUCED");

			MainExchanger exchanger = shop.CreateExchanger();
			exchanger.UserData.ExportFileType = 1;
			exchanger.UserData.ImportCSVSchema = new XmlDocument();
			// The CSV schema loaded from vatrates_csv.xml describes sazby.txt for this import.
			exchanger.UserData.ImportCSVSchema.Load(ShopInstallation.Folder(Path.Combine("Data", "vatrates_csv.xml")));
			exchanger.UserData.ExchangeMode = EnumExchangeMode.CHANGES;
			ResultData result = ShopInstallation.Run(exchanger, () => exchanger.OnlyImportToDB(folder));
			Assert.True(result.Result == EnumFinishState.SUCCESS, result.Error?.ToString());

			// The value from the text file replaces the one in the database.
			Assert.Equal("Základní sazba DPH", VatRate("VATRATE_STANDARD"));
			// "***" marks a value the legacy export left out (CSVImportConversions.getField): the rate keeps its own
			Assert.Equal(reduced, VatRate("REDUCED"));
			Assert.Equal("Druhá snížená sazba", VatRate("SECOND"));
		}
	
		/// <summary>A connector's pairing of a shop object with the accounting program's record, handed over once.</summary>
		[Fact]
		public void ARecordHandedOverToTheAccountingProgram_CountsAsTransferred()
		{
			// the Designer's connection (its config.xml's CS), which the connectors' modules hand over
			using (Quaretix.InShop.DatabaseLayer.DBEngine db = new Quaretix.InShop.DatabaseLayer.DBEngine(ShopInstallation.ConnectionString(ShopInstallation.DatabaseName) + ";MultipleActiveResultSets=True"))
			{
				// Relations are stored in the shop database through this DBEngine and are kept
				// apart by connector name.
				var relations = new Quaretix.InShop.DataExchange.DataConnectors.DataConnectorRelationDatabase(db, "MoneyS5Connector");
				relations.Insert("NUZ-01", "Z-0815", "Products");
				// A freshly inserted pair has no transfer time yet, so it does not count as
				// updated.
				Assert.False(relations.UpdatedByInShopID("NUZ-01", "Products"));
				relations.UpdateLastTransferTime("NUZ-01", "Z-0815", "Products", DateTime.Now);
				// Once a transfer time is stored, both lookups, by shop id and by external id,
				// report the pair as updated.
				Assert.True(relations.UpdatedByInShopID("NUZ-01", "Products"));
				Assert.True(relations.UpdatedByExternalID("Z-0815", "Products"));
			}
		}
	
		[Fact]
		public void ImportOfAFaultyRecord_ImportsTheOthersAndListsItsError()
		{
			MainExchanger exchanger = shop.CreateExchanger();
			exchanger.UserData.ImportXmlDocument = ShopInstallation.Folder(Path.Combine("Data", "pricelists_cfg.xml"));
			exchanger.UserData.ExchangeMode = EnumExchangeMode.ALL;
			ResultData result = ShopInstallation.Run(exchanger, () => exchanger.OnlyImportToDB(ShopInstallation.Folder(Path.Combine("Data", "pricelists"))));

			// WITHERRORS: the run finished, but some records failed.
			Assert.Equal(EnumFinishState.WITHERRORS, result.Result);
			// The good price list is stored exactly once, and the bad one not at all.
			Assert.Equal(1, Convert.ToInt32(ShopInstallation.Scalar("SELECT COUNT(*) FROM [ISObject] WHERE [strExternalID] = 'PRICELIST_VIP' AND [intIDISObjectType] = 10")));
			Assert.Equal(0, Convert.ToInt32(ShopInstallation.Scalar("SELECT COUNT(*) FROM [ISObject] WHERE [strExternalID] = 'PRICELIST_BAD'")));
			// Assert.Single on Errors.Select() requires the errors table to hold exactly one row,
			// the one for the bad record.
			System.Data.DataRow error = Assert.Single(result.Errors.Select());
			Assert.Equal("PRICELIST_BAD", error["strExternalID"]);
			// the quotes the importer doubles for the table are stored as they were
			Assert.Contains("'abc'", (string)error["strErrorDescription"]);
			// No doubled quote may remain in the stored description.
			Assert.DoesNotContain("''", (string)error["strErrorDescription"]);
		}
	}
}
