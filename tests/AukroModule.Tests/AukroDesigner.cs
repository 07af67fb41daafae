/*
 * Fixture for the auction module tests. Unless Hosted is set, it prepares the test folder, builds
 * the database, starts the auction site process and the shop web services process, and writes the
 * config. After that it always builds the Designer infrastructure, logs in and loads modules into
 * a form. A guard timer cancels modal dialogs that stay open; OnDialogs installs a second timer
 * that answers dialogs. RunHost runs the separate host executable over the same folder, and Buy
 * posts purchases to the site.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Languages;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules.Aukro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InShop.Tests.AukroModule
{
	/// <summary>
	/// The auction site stand-in and the shop's server stand-in on free ports of 127.0.0.1 (the shop's address hands its
	/// auction service to the site), the shop database made from the build's UpgradeDB folder on the SQL Server
	/// stand-in as the installer makes it (its auction tables and procedures included) with the shop's auction site
	/// account, and the Designer as frmMain starts it (shipped Config/config.xml with warehouse 0 pointed at the test
	/// database and at the shop's address and FTP, login of the demo administrator, LoadModules from a Modules folder
	/// holding the auction module and the modules it calls). The test folder is laid out as the programs' folder
	/// (Config\config.xml as written here, ExchangeClient\, languages\), for the test host in its bin\ (Hosted: the
	/// Designer only, over it).
	/// </summary>
	public class AukroDesigner : IDisposable
	{
		/// <summary>
		/// Also names the temp work folder that holds logs, cache, temp files and the shop root.
		/// </summary>
		public const string DatabaseName = "InShopAukroModuleTests";
		/// <summary>
		/// The module ID that Open uses to find tree items and the module's instance.
		/// </summary>
		public static readonly Guid AukroID = new Guid("{1D518F87-CD77-405D-97EE-C0621487B444}");
		/// <summary>
		/// Prepare copies these into ModulesDir, so LoadModules sees only them.
		/// </summary>
		static readonly string[] ModuleFiles = { "Quaretix.InShop.Designer.Modules.Aukro.dll",
			"Quaretix.InShop.Designer.Modules.Products.dll", "Quaretix.InShop.Designer.Modules.Categories.dll",
			"Quaretix.InShop.Designer.Modules.Exchange.dll", "Quaretix.InShop.Designer.Modules.Orders.dll" };
		static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		/// <summary>
		/// Settable, and OutDir and ModulesDir are properties that read it on each use, so a new
		/// value applies to later path lookups.
		/// </summary>
		public static string TestDir = AppDomain.CurrentDomain.BaseDirectory;
		public static bool Hosted;
		static string OutDir { get { return Path.GetFullPath(Path.Combine(TestDir, "..", "..")); } }
		static string ModulesDir { get { return Path.Combine(TestDir, "Modules"); } }

		/// <summary>
		/// Null when Hosted, which makes Dispose skip killing them.
		/// </summary>
		readonly Process site, shop;
		public readonly int Port;
		public readonly Form Form = new Form();
		public readonly Panel ClientPanel = new Panel();
		public readonly ModuleManager Manager = new ModuleManager();
		public readonly DesignerInfrastructure Infrastructure;
		/// <summary>Message boxes nobody expected: one open for a whole tick of the guard is noted and closed.</summary>
		public readonly List<string> StrayDialogs = new List<string>();
		readonly Timer guard = new Timer();

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public AukroDesigner()
		{

			// Readonly fields can only be filled through out arguments inside the constructor, so
			// Prepare returns them this way.
			if (!Hosted)
				Prepare(out site, out shop, out Port);
			AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs e)
			{
				// the modules, then the programs' libraries (bin\ of the build) the modules use
				foreach (string folder in new[] { ModulesDir, Path.Combine(OutDir, "bin") })
					if (File.Exists(Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll")))
						return Assembly.LoadFrom(Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll"));
				return null;
			};

			// The first tick that sees a modal dialog only notes it; a later tick that still finds
			// it records its text and cancels it, so a stray dialog lives 3 to 6 seconds.
			List<Form> seen = new List<Form>();
			guard.Interval = 3000;
			guard.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToArray())
					if (seen.Contains(form))
					{
						// For a DropShadowForm the message is read from its AVHTMLLabel, and
						// Single throws unless there is exactly one.
						StrayDialogs.Add(form is DropShadowForm ? form.Controls.OfType<AVHTMLLabel>().Single().Text : form.Text);
						form.DialogResult = DialogResult.Cancel;
					}
					else
						seen.Add(form);
			};
			guard.Start();
			ClientPanel.Dock = DockStyle.Fill;
			Form.Controls.Add(ClientPanel);
			Form.Size = new System.Drawing.Size(1000, 700);

			ConfigManager config = new ConfigManager();
			// Reads the config that Prepare wrote into TestDir; in Hosted mode this is the one
			// written by the earlier, non-hosted run.
			config.LoadConfig(Path.Combine(TestDir, "Config", "config.xml"));

			string work = Path.Combine(Path.GetTempPath(), DatabaseName);
			Directory.CreateDirectory(Path.Combine(work, "Log"));
			LogObject log = new LogObject(true, Path.Combine(work, "Log"));
			// A new GUID folder ("N" format, 32 hex digits) gives each construction its own cache,
			// separate from any other instance.
			CacheManager cache = new CacheManager(Path.Combine(work, "Cache", Guid.NewGuid().ToString("N")), null);
			DBEngine dbe = new DBEngine(ConnectionString(DatabaseName), log, null);
			Hashtable businessConfig = new Hashtable();
			businessConfig.Add("ConfigPath", Path.Combine(OutDir, "bin", "config"));
			BusinessCore core = new BusinessCore(dbe, log, cache, businessConfig);

			LanguageManager languages = new LanguageManager();
			// Matched case-insensitively, since the folder's case may differ on a case-sensitive
			// file system; First throws if there is none.
			languages.LanguageDirectory = Directory.GetDirectories(OutDir).First(d => string.Equals(Path.GetFileName(d), "Languages", StringComparison.OrdinalIgnoreCase));
			languages.LoadLanguages();
			languages.SelectLanguage("cs-CZ");

			DesignerPaths paths = new DesignerPaths();
			// The test folder is laid out as the programs' folder, so it serves as the application
			// root.
			paths.ApplicationRoot = TestDir;
			paths.Modules = ModulesDir;
			paths.Languages = languages.LanguageDirectory;
			paths.Temp = Path.Combine(work, "Temp");
			paths.LocalUser = work;
			Directory.CreateDirectory(paths.Temp);
			Manager.ModulesDirectory = paths.Modules;
			Manager.CoreModuleName = "core";
			Manager.OnClientAreaNeeded += delegate(object sender, DesignerModuleLayoutType layoutType, ref ScrollableControl clientArea)
			{
				clientArea = ClientPanel;
			};
			FormPlacementManager placement = new FormPlacementManager();
			placement.DBEngine = dbe;
			SQLConfig sqlConfig = new SQLConfig(dbe);
			placement.SQLConfig = sqlConfig;
			Infrastructure = new DesignerInfrastructure(dbe, log, cache, config, core, languages, paths, null, placement,
				sqlConfig, new GlobalUtils(), Manager);
			Manager.DesignerInfrastructure = Infrastructure;
			Infrastructure.InterModuleMethodInvoker = Manager.InterModuleMethodInvoker;
			Infrastructure.HelpProvider = new HelpProvider();
			Infrastructure.WarehouseIndex = 0;
			Infrastructure.Session = core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			sqlConfig.AccountID = core.UserSession.IDAccount;
			// Runs after AccountID is set and before LoadConfig.
			sqlConfig.EraseUserSettings();
			sqlConfig.LoadConfig();
			Infrastructure.DefaultLanguage = Infrastructure.ActiveLanguage = core.GetDefaultLanguage();
			CurrencyCollection currencies = core.GetCurrencies();
			for (int i = 0; i < currencies.Count; i++)
				if (currencies[i].IsRoot)
					Infrastructure.DefaultCurrency = currencies[i];
			// The restrictions singleton gets the infrastructure before any module is loaded.
			MSRestrictions.Instance.Infrastructure = Infrastructure;
			Manager.LoadModules();
			Form.Show();
		}

		/// <summary>
		/// Copies the modules and folders, builds the database, starts both processes, and then
		/// writes the config that needs their ports.
		/// </summary>
		void Prepare(out Process site, out Process shop, out int port)
		{
			Directory.CreateDirectory(ModulesDir);
			foreach (string moduleFile in ModuleFiles)
				File.Copy(Path.Combine(OutDir, "Modules", moduleFile), Path.Combine(ModulesDir, moduleFile), true);
			foreach (string folder in new[] { "Config", "ExchangeClient", "languages" })
				Directory.CreateDirectory(Path.Combine(TestDir, folder));
			foreach (string file in Directory.GetFiles(Path.Combine(OutDir, "ExchangeClient")))
				File.Copy(file, Path.Combine(TestDir, "ExchangeClient", Path.GetFileName(file)), true);
			// Only the Czech language library is copied into the test folder's languages folder.
			File.Copy(Path.Combine(OutDir, "Languages", "Czech.dll"), Path.Combine(TestDir, "languages", "Czech.dll"), true);
			MakeDatabase();
			port = FreePort();
			site = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(OutDir, "stubs", "AuctionSite", "AuctionSite.dll") + "\" --port " + port)
			{ UseShellExecute = false, RedirectStandardOutput = true });
			// Waits for the site's first output line without checking what it says.
			site.StandardOutput.ReadLine();
			// the shop's server at the shop's address, handing the auction service to the site
			int webPort = FreePort(), ftpPort = FreePort();
			// --service routes the shop's auction service path to the site's URL on its port.
			shop = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(OutDir, "stubs", "ShopWebServices", "ShopWebServices.dll") + "\" --http-port " + webPort +
				" --ftp-port " + ftpPort + " --root \"" + Path.Combine(Path.GetTempPath(), DatabaseName, "shop") + "\" --service /inshop/webservices/aukroservice.asmx=http://127.0.0.1:" + port)
			{ UseShellExecute = false, RedirectStandardOutput = true });
			shop.StandardOutput.ReadLine();

			// the shop's address and FTP entered as the Designer's settings wizard saves them
			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(OutDir, "Config", "config.xml"));
			config.WriteValue("Shop.Connection.0", "WWWAddress", "127.0.0.1:" + webPort);
			config.WriteValue("Shop.Connection.0", "FtpAddress", "127.0.0.1:" + ftpPort);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", Server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", DatabaseName);
			config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(OutDir, "bin", "config"));
			config.WriteValue("Shop.Exchange.Config", "ConfigFile", Path.Combine(OutDir, "bin", "config", "exchange_cfg.xml"));
			config.SaveConfig(Path.Combine(TestDir, "Config", "config.xml"));
		}

		static int FreePort()
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		/// <summary>The test host (bin\AukroModuleTestHost.exe) over the prepared folder: a job of the module; its output.</summary>
		public string RunHost(string job)
		{
			// Runs under mono with MONO_IOMAP=all, which makes Mono ignore case and backslashes in
			// paths.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(TestDir, "bin", "AukroModuleTestHost.exe") + "\" " + job);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process host = Process.Start(start))
			{
				// Reading starts before the wait so that a full output pipe cannot stall the host;
				// after 240000 ms (4 minutes) the host is killed, and Result waits for the stream
				// to end.
				System.Threading.Tasks.Task<string> output = host.StandardOutput.ReadToEndAsync();
				if (!host.WaitForExit(240000))
					host.Kill();
				return output.Result;
			}
		}

		/// <summary>
		/// The same steps as the other fixture's database build, but without a transaction, with
		/// fewer start-data files, and with spInstallAuctionProvider... spInstallAukroProvider run
		/// at the end.
		/// </summary>
		void MakeDatabase()
		{
			string upgradeDB = Path.Combine(OutDir, "UpgradeDB");
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));
			Hashtable markers = new Hashtable();
			foreach (string line in File.ReadAllLines(Path.Combine(upgradeDB, "installdb.sql.rep")))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			markers["<DBNAME>"] = DatabaseName;
			using (SqlConnection connection = new SqlConnection(ConnectionString("master")))
			{
				connection.Open();
				foreach (string batch in Batches(Path.Combine(upgradeDB, "installdb.sql")))
				{
					StringBuilder sql = new StringBuilder(batch);
					foreach (string marker in markers.Keys)
						sql.Replace(marker, (string)markers[marker]);
					using (SqlCommand command = new SqlCommand(sql.ToString(), connection))
						command.ExecuteNonQuery();
				}
			}
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
			{
				foreach (string script in new string[] { "objectsdb.sql", "fulltextdb.sql" })
					foreach (string batch in Batches(Path.Combine(upgradeDB, script)))
						db.ExecuteNonQuery(CommandType.Text, batch);
				string[,] startData = {
					{ "spInstallISObjectType", "isobjecttype.xml" }, { "spInstallDSGGrid", "DSG_Grid.xml" },
					{ "spInstallDSGGrid_Column", "DSG_GridColumn.xml" }, { "spInstallGlobalRestrictions", "GlobalRestrictions.xml" } };
				for (int i = 0; i < startData.GetLength(0); i++)
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(Path.Combine(upgradeDB, startData[i, 1]));
					db.ExecuteNonQuery(CommandType.StoredProcedure, startData[i, 0], new SqlParameter("@xmltext", doc.OuterXml));
				}
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertBasicAppData");
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInstallAukroProvider");
			}
		}

		/// <summary>
		/// Lazy: the file is read only when enumerated. It splits at GO lines and drops blank
		/// batches.
		/// </summary>
		static IEnumerable<string> Batches(string file)
		{
			StringBuilder batch = new StringBuilder();
			foreach (string line in File.ReadAllLines(file))
			{
				if (string.Compare(line.Trim(), "go", true) == 0)
				{
					if (batch.ToString().Trim().Length > 0)
						yield return batch.ToString();
					batch.Length = 0;
				}
				else
					batch.Append(line).Append('\n');
			}
			if (batch.ToString().Trim().Length > 0)
				yield return batch.ToString();
		}

		public BusinessCore Core
		{
			get { return Infrastructure.BusinessCore; }
		}

		/// <summary>The shop's account at the site with the given login (null: none), as its settings dialog saves it.</summary>
		public AuctionProvider SetLogin(string user, string password, string key)
		{
			AuctionProvider provider = new AukroBaseModule(Core).GetAukroczProvider();
			provider.UserName = user ?? string.Empty;
			provider.UserPassword = password ?? string.Empty;
			provider.WebAPIkey = key ?? string.Empty;
			provider.Save();
			return provider;
		}

		/// <summary>The module shown as the core's ActivateModule does it for its tree item.</summary>
		public UserControl Open(int treeItemID)
		{
			// Tree items are filtered to this module as well as the item ID; Single throws unless
			// exactly one matches.
			TreeItemInfo item = Manager.TreeItems.Items.Cast<TreeItemInfo>().Single(i => i.ModuleID == AukroID && i.ItemID == treeItemID);
			Assert.True(Manager.ShowModule(AukroID, item));
			Pump();
			return Manager.GetModuleInfo(AukroID).ModuleInstance.ClientInstance;
		}

		public static void Pump()
		{
			for (int i = 0; i < 20; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(5);
			}
		}

		/// <summary>
		/// From now on every window shown modally is recorded (a message box by its text, another window by its
		/// title) and handed to the answer, which closes the ones it knows (returns true).
		/// </summary>
		public List<string> OnDialogs(Func<Form, bool> answer)
		{
			List<string> texts = new List<string>();
			List<Form> handled = new List<Form>();
			if (answers != null)
				answers.Dispose();
			answers = new Timer();
			answers.Interval = 100;
			answers.Tick += delegate
			{
				foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !handled.Contains(f)).ToArray())
				{
					texts.Add(dialog is DropShadowForm ? dialog.Controls.OfType<AVHTMLLabel>().Single().Text : dialog.Text);
					handled.Add(dialog);
					if (!answer(dialog))
						handled.Remove(dialog);
				}
			};
			answers.Start();
			return texts;
		}
		Timer answers;

		/// <summary>
		/// Depth-first walk that yields matches at any depth, each parent before its children.
		/// </summary>
		public static IEnumerable<T> All<T>(Control parent) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				if (child is T)
					yield return (T)child;
				foreach (T inner in All<T>(child))
					yield return inner;
			}
		}

		/// <summary>
		/// Depth-first walk that yields each node before its children.
		/// </summary>
		public static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode inner in Nodes(node.Nodes))
					yield return inner;
			}
		}

		/// <summary>The site's buyer buys pieces of an auction; the deal number.</summary>
		public long Buy(long auctionId, string buyer, int quantity)
		{
			using (WebClient client = new WebClient())
			{
				client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
				// Posts the form body to the site's /buy endpoint; long.Parse throws if the reply
				// is not a number.
				return long.Parse(client.UploadString("http://127.0.0.1:" + Port + "/buy", "auction=" + auctionId + "&buyer=" + buyer + "&quantity=" + quantity));
			}
		}

		public void Dispose()
		{
			// The timers are disposed first, so they cannot act on forms that are being disposed.
			guard.Dispose();
			if (answers != null)
				answers.Dispose();
			Manager.DisposeModuleInstances();
			Form.Dispose();
			// Null when Hosted, since this instance started no processes.
			if (site == null)
				return;
			foreach (Process process in new[] { site, shop })
			{
				// Kill throws InvalidOperationException if the process has already exited, which
				// is ignored.
				try { process.Kill(); } catch (InvalidOperationException) { }
				process.Dispose();
			}
		}
	}

	/// <summary>
	/// Test classes marked [Collection("Aukro designer")] share one instance, created before the
	/// first of them and disposed after the last.
	/// </summary>
	[CollectionDefinition("Aukro designer")]
	public class AukroDesignerCollection : ICollectionFixture<AukroDesigner>
	{
	}
}
