/*
 * Tests packing exchange data into numbered zip parts with DataPacking and moving those parts to
 * and from the shop with DataTransporter, using the connection section of config.xml. Each test
 * gets its own temporary folder, created in the constructor and removed in Dispose. The upload and
 * download test keeps the order of requests that the exchange actions use. Login comes first, the
 * files are sent before the import requests or fetched after the packing request, and a finish
 * request comes last. The remaining tests show a file download, an import failing when its table
 * was never uploaded, and requests refused with a wrong password or without login.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Misc.Configuration;
using Xunit;

namespace DataTransfer.Tests
{
	/// <summary>
	/// Packing of exchange data (DataPacking) and its transport to and from the shop through the
	/// shop server stand-in (stubs/ShopWebServices, started by .ci/run): DataTransporter with its
	/// web-service client and FTP client, driven in the order the exchange actions drive it.
	/// </summary>
	public class DataTransferTests : IDisposable
	{
		readonly string work = Path.Combine(Path.GetTempPath(), "DataTransfer.Tests", Guid.NewGuid().ToString("N"));

		public DataTransferTests()
		{
			Directory.CreateDirectory(work);
		}

		public void Dispose()
		{
			// An IOException during the delete is ignored, so a file that is still locked leaves
			// the folder behind instead of failing the test.
			try { Directory.Delete(work, true); } catch (IOException) { }
		}

		/// <summary>
		/// The run's settings built as the exchange program builds them: the connection section of
		/// config.xml (Shop.Connection.0), a fresh exchange id, the data folder.
		/// </summary>
		UserData CreateUserData()
		{
			ConfigManager cfgMan = new ConfigManager();
			cfgMan.LoadConfig(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.xml"));
			// The section's values arrive as strings in a Hashtable and are converted one by one
			// below.
			Hashtable directories = cfgMan.ReadValues("Shop.Connection.0");

			ConfigTable table = new ConfigTable();
			table.DataDir = work;
			// The FTP address gets its scheme and the /inshop folder; the flags count as true only
			// when they are "1".
			table.FtpAddress = "ftp://" + (string)directories["FtpAddress"] + "/inshop";
			table.FtpEnabled = (string)directories["FtpIsEnabled"] == "1";
			table.FtpUID = (string)directories["FtpUser"];
			table.FtpPassword = (string)directories["FtpPassword"];
			table.WWWAddress = "http://" + (string)directories["WWWAddress"];
			table.PassiveMode = (string)directories["PassiveMode"] == "1";
			// ProxyMode is stored as an integer string and cast to the enum.
			table.ProxySettings.ProxyMode = (ProxyModeEnum)int.Parse((string)directories["ProxyMode"]);

			UserData data = new UserData(table);
			data.ServerUser = (string)directories["ServerUser"];
			data.ServerPassword = (string)directories["ServerPassword"];
			// A fresh ExchangerID on every call keeps the remote folders named after it apart
			// between tests.
			data.ExchangerID = Guid.NewGuid().ToString();
			data.ExportType = "CATALOGUE";
			data.ExchangeMode = EnumExchangeMode.ALL;
			data.ClientComputerName = Environment.MachineName;
			data.ClientUserName = Environment.UserName;
			return data;
		}

		static XmlDocument ExchangeConfig()
		{
			XmlDocument config = new XmlDocument();
			// Two entries, PRODUCTS and CATEGORIES, each name their object type; the upload and
			// download loops send one request per entry.
			config.LoadXml("<EXCHANGE><PRODUCTS ISOBJECTTYPE=\"PRODUCT\" /><CATEGORIES ISOBJECTTYPE=\"CATEGORY\" /></EXCHANGE>");
			return config;
		}

		/// <summary>
		/// Writes a DATA element holding one element per record, named after the table without its
		/// trailing S (PRODUCTS gives PRODUCT), each with about 2000 characters of text.
		/// </summary>
		static void WriteTable(string dir, string name, int records)
		{
			Directory.CreateDirectory(dir);
			using (XmlWriter w = XmlWriter.Create(Path.Combine(dir, name + ".xml")))
			{
				w.WriteStartElement("DATA");
				for (int i = 1; i <= records; i++)
				{
					w.WriteStartElement(name.TrimEnd('S'));
					w.WriteAttributeString("ID", i.ToString());
					w.WriteString("Položka " + i + " " + new string('x', 2000));
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}
		}

		[Fact]
		public void PackAndUnpack_SplitsIntoPartsAndRestoresTheFiles()
		{
			string source = Path.Combine(work, "out");
			WriteTable(source, "PRODUCTS", 40);
			WriteTable(source, "CATEGORIES", 5);
			// An empty file checks that a zero-length entry survives the round trip.
			File.WriteAllBytes(Path.Combine(source, "empty.bin"), new byte[0]);
			string zipDir = Path.Combine(work, "zip");
			Directory.CreateDirectory(zipDir);

			// as the upload packs: output.zip0, output.zip1, ... no bigger than MaxSize before a new file
			DataPacking packing = new DataPacking();
			packing.Comprime = true;
			packing.Directory = source;
			// With MaxSize at 1, the 40 products, 5 categories and the empty file spread over
			// three parts, output.zip0 to output.zip2.
			packing.MaxSize = 1;
			packing.ZipFile = Path.Combine(zipDir, "output.zip");
			packing.Pack();

			Assert.Equal(new[] { "output.zip0", "output.zip1", "output.zip2" }, Directory.GetFiles(zipDir).Select(Path.GetFileName).OrderBy(n => n).ToArray());

			// as the download unpacks all parts of a folder
			string target = Path.Combine(work, "in");
			DataPacking unpacking = new DataPacking();
			unpacking.Directory = target;
			// Starting at -1 shows whether OnOperation was raised at all.
			long lastPosition = -1, total = -1;
			unpacking.OnOperation += (long position, long count, string filename, out bool c) => { lastPosition = position; total = count; c = false; };
			unpacking.UnPack(zipDir);

			foreach (string file in Directory.GetFiles(source))
				Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(target, Path.GetFileName(file))));
			// The total that unpacking reports equals the sum of the source file sizes; the empty
			// file adds 0.
			Assert.Equal(Directory.GetFiles(source).Sum(f => new FileInfo(f).Length), total);
		}

		[Fact]
		public void UnPack_RefusesAnEntryOutsideTheTargetFolder()
		{
			string zip = Path.Combine(work, "evil.zip0");
			using (ZipOutputStream stream = new ZipOutputStream(File.Create(zip)))
			{
				stream.PutNextEntry(new ZipEntry("ok.txt"));
				stream.Write(new byte[] { 1 }, 0, 1);
				// This entry's path climbs out of the target folder, so UnPackFile must throw
				// EUnPackData.
				stream.PutNextEntry(new ZipEntry("../escaped.txt"));
				stream.Write(new byte[] { 2 }, 0, 1);
			}

			DataPacking unpacking = new DataPacking();
			unpacking.Directory = Path.Combine(work, "target");

			Assert.Throws<EUnPackData>(() => unpacking.UnPackFile(zip));
			// The target is work/target, so the escaping entry would have landed directly in work.
			Assert.False(File.Exists(Path.Combine(work, "escaped.txt")));
		}

		/// <summary>
		/// Upload as the upload actions run it (pack, log in, send by FTP, init import, remote
		/// unpacking, import of each table, import status, finish), then download into a new folder
		/// as the download actions run it (log in, export of each table, remote packing, FTP
		/// download, unpacking, finish): the shop hands back the tables that were uploaded.
		/// </summary>
		[Fact]
		public void UploadToShop_ThenDownloadFromShop_GivesBackTheTables()
		{
			// Taken one second early, so that the last successful export stamped during this test
			// can be compared against it.
			DateTime started = DateTime.Now.AddSeconds(-1);
			XmlDocument config = ExchangeConfig();

			// upload
			UserData up = CreateUserData();
			up.ExchangeDirect = 0;
			up.OutputDir = Path.Combine(work, "out", up.ExchangerID);
			up.ZipOutputDir = Path.Combine(up.OutputDir, "zip");
			// Remote folders are named after the exchange id, with zip below them.
			up.RemoteInDir = Path.Combine(@"..\Inshop_Data\in", up.ExchangerID);
			up.RemoteZipInDir = up.RemoteInDir + @"\zip";
			WriteTable(up.OutputDir, "PRODUCTS", 12);
			WriteTable(up.OutputDir, "CATEGORIES", 3);
			Directory.CreateDirectory(up.ZipOutputDir);

			DataPacking packing = new DataPacking();
			packing.Directory = up.OutputDir;
			// The configured ZipMaxSize is used; the size check below expects everything in the
			// single part output.zip0.
			packing.MaxSize = up.ConfigTable.ZipMaxSize;
			packing.ZipFile = Path.Combine(up.ZipOutputDir, "output.zip");
			packing.Pack();

			DataTransporter upload = new DataTransporter(up);
			List<XmlNode> progress = new List<XmlNode>();
			upload.OnProcessingWWWRequest += node => progress.Add(node);
			long uploadSize = -1;
			// OnInitUploadFiles reports the number of bytes about to be sent.
			upload.OnInitUploadFiles += count => uploadSize = count;

			upload.SendWWWRequest(DataTransporter.EnumWWWAction.SHOPLOGIN, null);
			upload.SendFiles(up.ZipOutputDir, up.RemoteZipInDir);
			upload.SendWWWRequest(DataTransporter.EnumWWWAction.INITIMPORT, null);
			upload.SendWWWRequest(DataTransporter.EnumWWWAction.UNPACKINGDATA, null);
			// Sends one IMPORTDATA request per config entry, carrying the object type, action
			// name, data file and config node.
			foreach (XmlNode node in config.DocumentElement.ChildNodes)
			{
				Hashtable ht = new Hashtable();
				ht.Add("ISObjectType", node.Attributes["ISOBJECTTYPE"].Value);
				ht.Add("ActionName", node.Name);
				ht.Add("DataFile", node.Name + ".xml");
				ht.Add("Config", node);
				upload.SendWWWRequest(DataTransporter.EnumWWWAction.IMPORTDATA, ht);
			}
			upload.SendWWWRequest(DataTransporter.EnumWWWAction.GETIMPORTDTATUS, null);
			// The second table of the import status lists failed imports, and here it must be
			// empty.
			Assert.Equal(0, upload.ImportStatus.Tables[1].Rows.Count);
			Hashtable finish = new Hashtable();
			finish.Add("ExchangeStatus", 100);
			upload.SendWWWRequest(DataTransporter.EnumWWWAction.FINISHUPLOAD, finish);

			Assert.Equal(new FileInfo(packing.ZipFile + "0").Length, uploadSize);
			// Each progress node holds one child per table; the last PRODUCTS child gives the
			// final inserted count, 12.
			XmlNode products = progress.SelectMany(p => p.ChildNodes.Cast<XmlNode>()).Last(n => n.Name == "PRODUCTS");
			Assert.Equal("12", products.Attributes["INSERTED"].Value);

			// download
			UserData down = CreateUserData();
			down.ExchangeDirect = 1;
			down.LocalInDir = Path.Combine(work, "in", down.ExchangerID);
			down.LocalZipInDir = Path.Combine(down.LocalInDir, "zip");
			down.RemoteOutDir = Path.Combine(@"..\Inshop_Data\out", down.ExchangerID);
			down.RemoteZipOutDir = down.RemoteOutDir + @"\zip";
			Directory.CreateDirectory(down.LocalZipInDir);

			DataTransporter download = new DataTransporter(down);
			download.SendWWWRequest(DataTransporter.EnumWWWAction.SHOPLOGIN, null);
			foreach (XmlNode node in config.DocumentElement.ChildNodes)
			{
				Hashtable ht = new Hashtable();
				ht.Add("ISObjectType", node.Attributes["ISOBJECTTYPE"].Value);
				ht.Add("ExportFilesDisabled", false);
				ht.Add("Config", node);
				download.SendWWWRequest(DataTransporter.EnumWWWAction.EXPORTDATA, ht);
			}
			// Remote packing has to follow every EXPORTDATA request and come before the FTP
			// download.
			download.SendWWWRequest(DataTransporter.EnumWWWAction.PACKINGDATA, null);
			download.DownloadFiles(down.RemoteZipOutDir, down.LocalZipInDir);
			DataPacking unpacking = new DataPacking();
			unpacking.Directory = down.LocalInDir;
			unpacking.UnPack(down.LocalZipInDir);
			Hashtable done = new Hashtable();
			done.Add("ExchangeStatus", 100);
			download.SendWWWRequest(DataTransporter.EnumWWWAction.FINISHEXPORTFROMSERVER, done);

			// the shop keeps what earlier uploads stored beside the records sent
			foreach (string table in new[] { "PRODUCTS", "CATEGORIES" })
			{
				XmlDocument sent = new XmlDocument(), received = new XmlDocument();
				sent.Load(Path.Combine(up.OutputDir, table + ".xml"));
				received.Load(Path.Combine(down.LocalInDir, table + ".xml"));
				// Contains rather than Equal, because the shop may send back records stored by
				// earlier uploads beside the ones sent here.
				Assert.Contains(sent.DocumentElement.InnerXml, received.DocumentElement.InnerXml);
			}

			object lastExport;
			// This overload returns the request's result through the out argument, here the time
			// of the last successful export.
			download.SendWWWRequest(DataTransporter.EnumWWWAction.GETLASTSUCCESSEXPORT, null, out lastExport);
			Assert.True((DateTime)lastExport >= started);
		}

		[Fact]
		public void DownloadFile_OverALongerFileOfAnEarlierExchange_GivesTheShopsFile()
		{
			UserData data = CreateUserData();
			string outDir = Path.Combine(work, "send");
			Directory.CreateDirectory(outDir);
			File.WriteAllText(Path.Combine(outDir, "fileinfos.xml"), "<FILES />");
			string remote = Path.Combine(@"..\Inshop_Data\in", data.ExchangerID) + @"\zip";
			DataTransporter transporter = new DataTransporter(data);
			transporter.SendWWWRequest(DataTransporter.EnumWWWAction.SHOPLOGIN, null);
			transporter.SendFiles(outDir, remote);

			string local = Path.Combine(work, "fileinfos.xml");
			File.WriteAllText(local, "<FILES><FILE NAME=\"old.jpg\" /></FILES>");
			// The local file is longer than the remote one, and afterwards it must equal the
			// remote file exactly, with no leftover tail.
			transporter.DownloadFile(remote + "/fileinfos.xml", local);

			Assert.Equal("<FILES />", File.ReadAllText(local));
		}

		[Fact]
		public void ImportOfATableThatWasNotUploaded_FailsAndIsListedInTheImportStatus()
		{
			UserData data = CreateUserData();
			DataTransporter transporter = new DataTransporter(data);
			transporter.SendWWWRequest(DataTransporter.EnumWWWAction.SHOPLOGIN, null);
			transporter.SendWWWRequest(DataTransporter.EnumWWWAction.INITIMPORT, null);
			XmlNode node = ExchangeConfig().DocumentElement.FirstChild;
			Hashtable ht = new Hashtable();
			ht.Add("ISObjectType", "PRODUCT");
			ht.Add("ActionName", node.Name);
			ht.Add("DataFile", node.Name + ".xml");
			ht.Add("Config", node);

			// Nothing was uploaded for this exchange id, so IMPORTDATA throws EWebRequest.
			Assert.Throws<EWebRequest>(() => transporter.SendWWWRequest(DataTransporter.EnumWWWAction.IMPORTDATA, ht));

			transporter.SendWWWRequest(DataTransporter.EnumWWWAction.GETIMPORTDTATUS, null);
			// The failed table shows up in the status table by its action name.
			Assert.Equal("PRODUCTS", transporter.ImportStatus.Tables[1].Rows[0]["ACTIONNAME"]);
		}

		[Fact]
		public void TestConnection_WithAWrongPassword_Fails_AndARequestWithoutLoginIsRefused()
		{
			UserData data = CreateUserData();
			DataTransporter transporter = new DataTransporter(data);
			// With the configured password, the test request passes without an exception.
			transporter.SendWWWRequest(DataTransporter.EnumWWWAction.TESTWEBSERVICE, null);

			data.ServerPassword = "wrong";
			// A new transporter is built so that the request uses the wrong password.
			EWebRequest wrong = Assert.Throws<EWebRequest>(() => new DataTransporter(data).SendWWWRequest(DataTransporter.EnumWWWAction.TESTWEBSERVICE, null));
			Assert.Contains("password", wrong.Message);

			// This transporter never sent SHOPLOGIN, and the shop's refusal names EUserNotLogin.
			EWebRequest notLogged = Assert.Throws<EWebRequest>(() => new DataTransporter(CreateUserData()).SendWWWRequest(DataTransporter.EnumWWWAction.PACKINGDATA, null));
			Assert.Contains("EUserNotLogin", notLogged.Message);
		}
	}
}
