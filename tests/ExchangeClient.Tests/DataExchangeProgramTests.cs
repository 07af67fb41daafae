/*
 * Runs the DataExchange program against the installation and database of the shared Exchange shop
 * fixture. It parses command lines into ExchangeParams, and it starts DataExchange.exe batches as
 * separate processes. Results are checked through the exit code, the protocol XML, database rows
 * and exported text files. The download test first sends customers and orders with MainExchanger
 * and then runs its batch. The manual run changes the installation's settings file and restores it
 * afterwards.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataTransfer;
using Xunit;

namespace ExchangeClient.Tests
{
	/// <summary>The DataExchange program: its command line, an .osf batch run through the stand-ins, the manual start.</summary>
	[Collection("Exchange shop")]
	public class DataExchangeProgramTests
	{
		/// <summary>
		/// xUnit creates one fixture for the whole collection, so database changes made by one test
		/// remain for the others.
		/// </summary>
		readonly ExchangeShop shop;

		public DataExchangeProgramTests(ExchangeShop shop)
		{
			this.shop = shop;
		}

		/// <summary>
		/// Reads the description of the VAT rate whose ISObject carries the given external ID.
		/// </summary>
		static string VatRate(string externalID)
		{
			return (string)ExchangeShop.Scalar("SELECT [strDescription] FROM [VATRate] WHERE [intIDISObject] IN (SELECT [intIDISObject] FROM [ISObject] WHERE [strExternalID] = @externalID)", new SqlParameter("@externalID", externalID));
		}

		[Fact]
		public void CommandLine_IsParsedIntoTheRunParameters()
		{
			string protocol = Path.Combine(Path.GetTempPath(), "protocols", "exchange.xml");
			// as the manual box and the settings hand it over: one text, quoted values may hold spaces
			ExchangeParams parameters = new ExchangeParams("\"dávky/upload catalogue.osf\" /UserName=admin -password=\"tajné heslo\" \\storeroom=2 /autocredentials "
				+ "/local_to_server_withfiles=0 /local_to_server_exchangemode=ALL /datefrom=2024-3-5 \"/protocolfilename=" + protocol + "\" /protocolfilenamemode=prefixdatetime /UserName=other");

			// The quoted leading argument has no switch, so it is taken whole, spaces included, as
			// the batch file.
			Assert.Equal("dávky/upload catalogue.osf", parameters.OSFFile);
			// a repeated switch (same spelling): the first one counts
			Assert.Equal("admin", parameters.UserName);
			// The switch prefixes /, - and \ are all accepted, and switch names match whatever
			// their case.
			Assert.Equal("tajné heslo", parameters.Password);
			Assert.Equal("2", parameters.StoreRoom);
			Assert.True(parameters.AutoCredentials);
			// Switches left out stay null; =0 gives false, and a switch with no value gives true.
			Assert.False(parameters.LOCAL_TO_SERVER_WithFiles.Value);
			Assert.Equal(EnumExchangeMode.ALL, parameters.LOCAL_TO_SERVER_ExchangeMode);
			Assert.Null(parameters.ES_TO_LOCAL_ImportMode);
			Assert.Equal(new DateTime(2024, 3, 5), parameters.DateFrom);
			DataExchangeInfo.Runned = new DateTime(2024, 3, 5, 14, 7, 9);
			// With prefixdatetime the protocol keeps its directory, and its name gets the static
			// Runned moment as yyyy-MM-dd_HH-mm-ss plus an underscore in front, so Runned must be
			// set before this is read.
			Assert.Equal(Path.Combine(Path.GetDirectoryName(protocol), "2024-03-05_14-07-09_exchange.xml"), parameters.ProtocolFileNameByMode);

			// the shell's split form of the same switches
			ExchangeParams split = new ExchangeParams(new string[] { "/importfrominshop3", "/sessionid=17", "/storeroom=0", "/suppresserrormessages" });
			Assert.True(split.ImportFromInShop3);
			Assert.Equal("17", split.SessionID);
			Assert.True(split.SuppressErrorMessages);
			// Without a batch file the array form gives an empty string, not null.
			Assert.Equal("", split.OSFFile);

			CommandlineArgumentValueException invalid = Assert.Throws<CommandlineArgumentValueException>(() => new ExchangeParams("/protocolfilenamemode=weekly"));
			// An unknown mode value throws, and ParamName names the property.
			Assert.Equal("ProtocolFileNameMode", invalid.ParamName);
			// A date in a slash form is rejected.
			Assert.Throws<CommandlineArgumentValueException>(() => new ExchangeParams("/datefrom=5/3/2024"));
		}

		[Fact]
		public void UploadBatch_ImportsTheAccountingFilesSendsTheCatalogueWritesTheProtocolAndReturnsSuccess()
		{
			string data = Path.Combine(shop.Bin, "data", "out");
			Directory.CreateDirectory(data);
			// The accounting system's rate file goes into the installation's data/out folder
			// before the run; the VAT rate description checked below comes from it.
			File.Copy(ExchangeShop.Folder(Path.Combine("Data", "sazby.txt")), Path.Combine(data, "sazby.txt"), true);
			string protocol = Path.Combine(shop.Root, "protocols", "upload.xml");

			string output;
			int exitCode = shop.Run("DataExchange.exe", "\"" + ExchangeShop.Folder(Path.Combine("sample", "upload_catalogue.osf")) + "\" /username=admin /password=demo /storeroom=0 "
				+ "/local_to_server_exchangemode=ALL /suppresserrormessages \"/protocolfilename=" + protocol + "\"", out output);

			XmlDocument written = new XmlDocument();
			written.Load(protocol);
			// The protocol XML is the failure message, so a failed batch shows what it wrote.
			Assert.True(exitCode == (int)ExitCodeEnum.SUCCESS, written.OuterXml);
			// one protocol of each action: the import of the accounting system's files, the upload
			Assert.Equal(new[] { "ONLYIMPORT", "UPLOADTOSERVERFROMDB" }, new[] { written.SelectNodes("/PROTOCOLS/PROTOCOL/SETTINGS/METHOD")[0].InnerText, written.SelectNodes("/PROTOCOLS/PROTOCOL/SETTINGS/METHOD")[1].InnerText });
			Assert.Equal("Základní sazba DPH z účetnictví", VatRate("VATRATE_STANDARD"));
			// FinishUploadAction: the shop's version of each VAT rate sent
			Assert.Equal(0, Convert.ToInt32(ExchangeShop.Scalar("SELECT COUNT(*) FROM [ISObject] WHERE [intIDISObjectType] = 21 AND [intServerVersionID] IS NULL")));
		}

		[Fact]
		public void DownloadBatch_ExportsTheShopsCustomersAndOrdersAsTextFilesIntoTheExportDir()
		{
			// the shop's customers and orders: this store's, sent to the shop by the exchange
			foreach (string type in new[] { "customers", "orders" })
			{
				MainExchanger upload = new MainExchanger(shop.ConfigPath, "0", "admin", "demo");
				upload.UserData.ProtocolPath = Path.Combine(shop.Root, "protocols", "upload_" + type + ".xml");
				upload.UserData.ExportXmlDocument = Path.Combine(shop.Root, "ExchangeClient", "export_" + type + "_cfg.xml");
				upload.UserData.ExportType = type.ToUpper();
				upload.UserData.ExchangeMode = EnumExchangeMode.ALL;
				ResultData uploaded = null;
				using (System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false))
				{
					upload.onExchangeCompleted += r => { uploaded = r; done.Set(); };
					// The upload finishes on another thread and reports through
					// onExchangeCompleted; WaitOne fails the test after three minutes instead of
					// reading a null result.
					upload.UploadToServer(false);
					Assert.True(done.WaitOne(TimeSpan.FromMinutes(3)));
				}
				Assert.True(uploaded.Result == EnumFinishState.SUCCESS, uploaded.Error?.ToString());
			}
			string export = Path.Combine(shop.Root, "export");
			string protocol = Path.Combine(shop.Root, "protocols", "download.xml");

			string output;
			int exitCode = shop.Run("DataExchange.exe", "\"" + ExchangeShop.Folder(Path.Combine("Data", "download_orders.osf")) + "\" /username=admin /password=demo /storeroom=0 "
				+ "/suppresserrormessages \"/exportdir=" + export + "\" \"/protocolfilename=" + protocol + "\"", out output);

			XmlDocument written = new XmlDocument();
			written.Load(protocol);
			Assert.True(exitCode == (int)ExitCodeEnum.SUCCESS, written.OuterXml);
			// The exported files use code page 1250, so they are read with it for the Czech text
			// to compare.
			System.Text.Encoding text = System.Text.Encoding.GetEncoding(1250);
			// A header line and then the first customer, as semicolon-separated quoted fields.
			Assert.Equal(new[] { "UniqueID;Username;Note;SendNews", "\"admin\";\"admin\";\"\";\"False\"" }, File.ReadAllLines(Path.Combine(export, "customers.txt"), text).Take(2));
			Assert.Contains("\"0d0e0000000040008000000000000001\";\"00001\";\"Zahradní nůžky, 1 ks\";\"1\"", File.ReadAllLines(Path.Combine(export, "orders.txt"), text));
		}

		[Fact]
		public void RegistryString_OfTheCurrentUser_IsWrittenWhereItIsRead()
		{
			// A new key for each run under the current user, so earlier runs cannot supply the
			// value.
			string key = @"Software\ExchangeClient.Tests." + Guid.NewGuid().ToString("N");
			try
			{
				new RegistryString(Microsoft.Win32.Registry.CurrentUser, key, "LastWorkspace", "", false, false).Value = "shop2";
				// A second instance reads what the first wrote, so the value went to the registry.
				Assert.Equal("shop2", new RegistryString(Microsoft.Win32.Registry.CurrentUser, key, "LastWorkspace", "", false, false).Value);
			}
			finally
			{
				// throwOnMissingSubKey is false, so cleanup does not throw if the write never
				// created the key.
				Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key, false);
			}
		}

		[Fact]
		public void MissingBatch_EndsWithTheErrorExitCode()
		{
			string output;
			int exitCode = shop.Run("DataExchange.exe", "\"" + Path.Combine(shop.Root, "none.osf") + "\" /username=admin /password=demo /storeroom=0 /suppresserrormessages", out output);
			Assert.Equal((int)ExitCodeEnum.ERROR, exitCode);
		}

		[Fact]
		public void ManualRun_ShowsTheParameterBoxAndWaits()
		{
			// The setting is appended to the installation's settings file; the finally block
			// copies the shipped file back so other tests do not run in manual mode.
			shop.Setting("SETTINGS", "ManualRun", "True");
			try
			{
				string output;
				shop.Run("ExchangeClientTestHost.exe", "manualrun upload_catalogue.osf /storeroom=0", out output);
				// The test host prints the parameter box's state with each argument quoted, and
				// ExchangeStarted=False shows that nothing ran before the button was pressed.
				Assert.Contains("ParameterBox=True \"upload_catalogue.osf\" \"/storeroom=0\"", output);
				Assert.Contains("RunButton=True", output);
				Assert.Contains("ExchangeStarted=False", output);
			}
			finally
			{
				shop.Setting(null, null, null);
			}
		}
	}
}
