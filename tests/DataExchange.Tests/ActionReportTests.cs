/*
 * Checks what the exchange reports while it runs. One part is the steps it sends to the client
 * through its action events. The other part is the results it writes into the XML protocols. Each
 * test gets an exchanger or a single action from the shared ShopInstallation and drives a job to
 * its end through ShopInstallation.Run. It then compares the counted events or the XPath-read
 * protocol nodes with what the action announced. Handlers that run while the job is under way
 * record into local variables, and the test reads those variables after Run returns.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.Misc.Configuration;
using Xunit;

namespace DataExchange.Tests
{
	/// <summary>What the exchange reports of its actions: steps to the client, results to the protocols.</summary>
	[Collection("Shop")]
	public class ActionReportTests
	{
		/// <summary>
		/// The installation xUnit passes in for the Shop collection; its Work folder and
		/// CreateExchanger give each test separate folders and protocol files.
		/// </summary>
		readonly ShopInstallation shop;

		public ActionReportTests(ShopInstallation shop)
		{
			this.shop = shop;
		}

		[Fact]
		public void AnImportFromFile_ReportsAsManyFinishingStepsAsItAnnounced()
		{
			// The same exchange config is used for the export and the import, so the import reads
			// exactly the files the export wrote.
			string config = ShopInstallation.Folder(Path.Combine("Data", "vatrates_cfg.xml"));
			string folder = Path.Combine(shop.Work, "vatrates-steps");
			MainExchanger export = shop.CreateExchanger();
			export.UserData.ExportXmlDocument = config;
			export.UserData.ExchangeMode = EnumExchangeMode.ALL;
			export.UserData.DestDir = folder;
			// The export must finish first: OnlyImportToDB(folder) reads the folder that this run
			// fills.
			Assert.Equal(EnumFinishState.SUCCESS, ShopInstallation.Run(export, export.OnlyExportFromDB).Result);

			MainExchanger import = shop.CreateExchanger();
			import.UserData.ImportXmlDocument = config;
			import.UserData.ExchangeMode = EnumExchangeMode.ALL;
			// Holds the guid this test hands to FinishDownloadAction, so the later events can be
			// told apart from those of the other actions.
			Guid finish = Guid.Empty;
			// announced starts at -1, so if no init event arrives for the finishing action, the
			// final comparison with a count of 0 or more fails.
			int announced = -1, steps = 0;
			bool finished = false;
			// Guards the three values shared between the event handlers and the test thread's
			// checks after the run.
			object sync = new object();
			import.OnBeforeAction += (string[] actions, out Guid[] guids) =>
			{
				// The out array needs one guid per announced action name, in the same order; the
				// later events carry these guids back.
				guids = new Guid[actions.Length];
				for (int i = 0; i < actions.Length; i++)
				{
					guids[i] = Guid.NewGuid();
					if (actions[i] == "FinishDownloadAction")
						finish = guids[i];
				}
			};
			import.OnInitAction += args =>
			{
				// MaxValue of the finishing action's init event is taken as the number of steps it
				// announces.
				lock (sync)
					if (args.GuidAction == finish)
						announced = args.MaxValue;
				// Set for every action, not only the finishing one, so anything waiting on this
				// action's init is released.
				args.InitFinishedSignal.Set();
			};
			import.OnNextAction += args => { lock (sync) if (args.ParentGuid == finish) steps++; };
			import.OnFinishAction += args => { lock (sync) if (args.Guid == finish) finished = true; };
			// Runs the import job; steps and finished are filled by the handlers while it runs.
			Assert.Equal(EnumFinishState.SUCCESS, ShopInstallation.Run(import, () => import.OnlyImportToDB(folder)).Result);

			// The finish event may still be on its way after the completion result, so the test
			// polls up to 30 seconds for it. Example: MaxValue 3 needs exactly three next-step
			// events whose ParentGuid is the finishing action.
			Assert.True(SpinWait.SpinUntil(() => { lock (sync) return finished; }, TimeSpan.FromSeconds(30)));
			lock (sync)
				Assert.Equal(steps, announced);
		}

		[Fact]
		public void AnActionOnTheSideWorker_HasItsResultInTheSecondProtocol()
		{
			// A folder of its own, named by a GUID in the "N" form (32 hex digits, no dashes).
			string folder = Path.Combine(shop.Work, Guid.NewGuid().ToString("N"));
			UserData data = new UserData(new ConfigTable());
			data.OutputDir = Path.Combine(folder, "out");
			data.DestDir = Path.Combine(folder, "dest");
			// Only OutputDir is created before the action runs on it.
			Directory.CreateDirectory(data.OutputDir);
			FinishLocalExportAction action = new FinishLocalExportAction(data);
			// The action runs directly, outside any exchange, so its FinishState and Guid are set
			// before the finish event is built from them.
			action.RunAction();

			// The worker is fed the side worker's events by hand; it writes to its first protocol
			// and to its second one (ProtocolWriterSec).
			ProcessBackgroundWorker worker = new ProcessBackgroundWorker();
			worker.WorkerReportsProgress = true;
			worker.ProtocolWriter = new ProtocolWriter(Path.Combine(folder, "protocol.xml"));
			worker.ProtocolWriterSec = new ProtocolWriter(Path.Combine(folder, "protocol_sec.xml"));
			// the side worker's events, as it hands them to the exchange's worker
			worker.worker_ProgressChanged(this, new ProgressChangedEventArgs(0, new ActionStructure { _Action = action, EventArgs = new MainExchanger.InitActionArgs() }));
			// The finish event carries the action's own finish state and guid, which end up as the
			// RESULT of its ACTION node.
			worker.worker_ProgressChanged(this, new ProgressChangedEventArgs(0, new ActionStructure { _Action = action, EventArgs = new MainExchanger.FinishActionArgs(action.FinishState, action.Guid) }));
			// Both writers are closed so the files are complete before the second one is loaded.
			worker.ProtocolWriterSec.Close();
			worker.ProtocolWriter.Close();

			XmlDocument protocol = new XmlDocument();
			protocol.Load(worker.ProtocolWriterSec.FileName);
			// The ACTION node is found by the action's class name; a missing node gives null and
			// so fails the comparison.
			Assert.Equal("SUCCESS", protocol.SelectSingleNode("/PROTOCOL/ACTION[@Name='FinishLocalExportAction']/RESULT")?.InnerText);
		}

		/// <summary>
		/// The Designer's page download from a shop whose layout has a page (the shop's server stand-in on ports of its
		/// own with that hosting folder): each step of the action is closed in the protocol before the next one opens,
		/// and the action's result is the action's own.
		/// </summary>
		[Fact]
		public void ThePageDownload_WritesItsStepsAndItsResultIntoItsActionInTheProtocol()
		{
			string root = Path.Combine(shop.Work, Guid.NewGuid().ToString("N"));
			// The page file sits under shop/inshop/layout/pages of the root passed to the server
			// process, so the download has one page to fetch.
			string layout = Path.Combine(root, "shop", "inshop", "layout", "pages");
			Directory.CreateDirectory(layout);
			File.WriteAllText(Path.Combine(layout, "index.xml"), "<PAGE />");
			// Two ports, one for HTTP and one for FTP, both given to the server process and to the
			// config.
			int port = FreePort(), ftpPort = FreePort();
			// ShopWebServices.dll is looked for two folders above the test's base directory, under
			// stubs/ShopWebServices.
			string stub = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "stubs", "ShopWebServices", "ShopWebServices.dll"));
			Process server = Process.Start(new ProcessStartInfo("dotnet", "\"" + stub + "\" --http-port " + port + " --ftp-port " + ftpPort
				+ " --root \"" + Path.Combine(root, "shop") + "\"") { UseShellExecute = false });
			try
			{
				// Both listeners must accept connections before the exchange logs in and
				// downloads.
				WaitForPort(port);
				WaitForPort(ftpPort);
				// A copy of the installation's config with connection 0 pointed at the local
				// ports, saved under root so the shared config stays as it was.
				ConfigManager config = new ConfigManager();
				config.LoadConfig(shop.ConfigPath);
				config.WriteValue("Shop.Connection.0", "WWWAddress", "127.0.0.1:" + port);
				config.WriteValue("Shop.Connection.0", "FtpAddress", "127.0.0.1:" + ftpPort);
				string configPath = Path.Combine(root, "config.xml");
				config.SaveConfig(configPath);

				// Created directly instead of through CreateExchanger, so the protocol path is
				// whatever UserData holds by default; it is read back at the end.
				MainExchanger exchanger = new MainExchanger(configPath, "0", "admin", "demo");
				string pages = Path.Combine(root, "pages");
				ResultData result = ShopInstallation.Run(exchanger, () => exchanger.DownloadPages(pages));
				// The message shown on failure is the job's error.
				Assert.True(result.Result == EnumFinishState.SUCCESS, result.Error?.ToString());
				Assert.True(File.Exists(Path.Combine(pages, "index.xml")));

				XmlDocument protocol = new XmlDocument();
				protocol.Load(exchanger.UserData.ProtocolPath);
				XmlNode action = protocol.SelectSingleNode("/PROTOCOL/ACTION[@Name='PageDownloadAction']");
				Assert.Equal("SUCCESS", action.SelectSingleNode("RESULT")?.InnerText);
				// Joins each SUBACTION as Name:RESULT followed by a space, in document order, so
				// both the steps and their order are compared.
				string steps = string.Empty;
				foreach (XmlNode step in action.SelectNodes("SUBACTION"))
					steps += step.Attributes["Name"].Value + ":" + step.SelectSingleNode("RESULT")?.InnerText + " ";
				Assert.Equal("LOGIN:SUCCESS REMOTEPACKING:SUCCESS DOWNLOAD:SUCCESS UNPACKING:SUCCESS ", steps);
			}
			finally
			{
				// The server process is killed even when an assertion fails, and the test waits
				// for it to exit.
				server.Kill();
				server.WaitForExit();
			}
		}

		/// <summary>A newsletter sent after the upload, cancelled by the user as its step starts, is not sent and the run ends cancelled.</summary>
		[Fact]
		public void ANewsletterCancelledAsItsStepStarts_EndsTheRunCancelled()
		{
			MainExchanger upload = shop.CreateExchanger();
			// Uploads the VAT rates with the newsletter switched on, so a MailingAction is among
			// the announced actions.
			upload.UserData.ExportXmlDocument = ShopInstallation.Folder(Path.Combine("Data", "vatrates_cfg.xml"));
			upload.UserData.ExportType = "VATRATES";
			upload.UserData.ExchangeMode = EnumExchangeMode.ALL;
			upload.UserData.SendNewsLetter = true;
			Guid mailing = Guid.Empty;
			upload.OnBeforeAction += (string[] actions, out Guid[] guids) =>
			{
				guids = new Guid[actions.Length];
				for (int i = 0; i < actions.Length; i++)
				{
					guids[i] = Guid.NewGuid();
					if (actions[i] == "MailingAction")
						mailing = guids[i];
				}
			};
			// The cancel is issued from inside the init handler of the newsletter's action, that
			// is, while its step starts.
			upload.OnInitAction += args =>
			{
				// the user's Cancel while the newsletter's step starts
				if (args.GuidAction == mailing)
					upload.CancelAsyncOperation();
				// The signal is still set after the cancel, so the exchange is not left waiting on
				// this init.
				args.InitFinishedSignal.Set();
			};
			ResultData result = ShopInstallation.Run(upload, () => upload.UploadToServer(false));

			// Makes sure the newsletter's action was announced at all; otherwise the cancel would
			// never have been requested.
			Assert.NotEqual(Guid.Empty, mailing);
			Assert.True(result.Result == EnumFinishState.CANCELLED, result.Result + " " + result.Error);
		}

		static int FreePort()
		{
			// Binding to port 0 lets the system pick a free loopback port; the listener is stopped
			// again so the server can take that port.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		static void WaitForPort(int port)
		{
			// Up to 100 tries 100 ms apart, about 10 seconds. It returns on the first successful
			// connect. If every try fails it ends without an error, and the following steps fail
			// instead.
			for (int i = 0; i < 100; i++)
			{
				try
				{
					using (TcpClient client = new TcpClient("127.0.0.1", port))
						return;
				}
				catch (SocketException)
				{
					Thread.Sleep(100);
				}
			}
		}
	}
}
