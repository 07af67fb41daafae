using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.BusinessLayer.BusinessConfig;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Misc.Cache;
using Quaretix.InShop.Misc.Configuration;
using Quaretix.InShop.Misc.Logging;
using Quaretix.InShop.Modules.Aukro;

namespace InShop.Tests.Aukro
{
	[Xunit.CollectionDefinition("Aukro")]
	public class AukroCollection : Xunit.ICollectionFixture<AukroFixture>
	{
	}

	/// <summary>
	/// The auction site stand-in started on a free port of 127.0.0.1, the shop's settings (config.xml
	/// with the shop's web address pointing at it) and the business configuration as shipped (it
	/// holds the auction module's entries).
	/// </summary>
	public class AukroFixture : IDisposable
	{
		public const string Seller = "inshop-test";
		public const string SellerPassword = "Aukce-Test-1";
		public const string WebApiKey = "webapi-test-key";

		readonly Process site;
		public readonly int Port;
		public readonly string Work;
		public readonly string ConfigDir;
		public readonly ConfigManager Settings;

		public AukroFixture()
		{
			Work = Path.Combine(Path.GetTempPath(), "aukro_tests_" + Guid.NewGuid().ToString("N"));
			ConfigDir = Folder("config");
			Directory.CreateDirectory(Work);

			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			site = Process.Start(new ProcessStartInfo("dotnet", "\"" + Folder("../../stubs/AuctionSite/AuctionSite.dll") + "\" --port " + Port)
			{ UseShellExecute = false, RedirectStandardOutput = true });
			site.StandardOutput.ReadLine();

			// the shop's settings as the Designer keeps them: the shop's web address of warehouse 1
			string configXml = Path.Combine(Work, "config.xml");
			File.WriteAllText(configXml, "<configuration><section name=\"Shop.Connection.1\"><key name=\"WWWAddress\" value=\"127.0.0.1:" + Port + "\"/></section></configuration>");
			Settings = new ConfigManager();
			Settings.LoadConfig(configXml);
		}

		public static string Folder(string name)
		{
			return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name));
		}

		/// <summary>Each shipped *_cfg.xml with the module's entries of the same file appended.</summary>
		/// <summary>The shop's web address as AuctionsCodebook.GetShopDomain reads it.</summary>
		public string ShopDomain
		{
			get { return Settings.ReadValue("Shop.Connection.1", "WWWAddress"); }
		}

		/// <summary>A connector for a provider with the given login, pointed at the shop's web address.</summary>
		public AukroConnector Connector(BusinessCore core, AuctionProvider provider)
		{
			AukroConnector connector = new AukroConnector(core, provider);
			connector.url = ShopDomain;
			return connector;
		}

		public static AuctionProvider Provider(BusinessCore core, string user, string password, string key)
		{
			AuctionProvider provider = new AuctionProvider(core);
			provider.UserName = user;
			if (password != null)
				provider.UserPassword = password;
			provider.WebAPIkey = key;
			return provider;
		}

		public const string DatabaseName = "InShopAukroTests";
		public static readonly string SqlServer = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		bool databaseMade;

		public static string ConnectionString(string database)
		{
			return "Data Source=" + SqlServer + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		/// <summary>
		/// The shop database made once on the SQL Server stand-in the way the installer makes it
		/// (installdb.sql, objectsdb.sql, start and basic data) with the auction module's tables
		/// and its provider, and a business core logged in as the demo administrator in the
		/// "Server" nest, as the Designer works.
		/// </summary>
		public BusinessCore LoggedInCore()
		{
			lock (this)
			{
				if (!databaseMade)
					MakeDatabase();
				databaseMade = true;
			}
			string log = Path.Combine(Work, "Log");
			Directory.CreateDirectory(log);
			LogObject logObject = new LogObject(true, log);
			DBEngine db = new DBEngine(ConnectionString(DatabaseName), logObject, null);
			Hashtable configTable = new Hashtable();
			configTable["ConfigPath"] = ConfigDir;
			BusinessCore core = new BusinessCore(db, logObject, new CacheManager(Path.Combine(Work, "Cache")), configTable, new BusinessLayerConfig(ConfigDir));
			core.Login("admin", "demo");
			core.UserSession.UserNest = core.GetNest("Server");
			return core;
		}

		void MakeDatabase()
		{
			string upgradeDB = Folder("UpgradeDB");
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + DatabaseName + "]", new SqlParameter("@database", DatabaseName));
			Dictionary<string, string> markers = new Dictionary<string, string>();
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
					foreach (KeyValuePair<string, string> marker in markers)
						sql.Replace(marker.Key, marker.Value);
					using (SqlCommand command = new SqlCommand(sql.ToString(), connection))
						command.ExecuteNonQuery();
				}
			}
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
			{
				foreach (string script in new string[] { "objectsdb.sql", "fulltextdb.sql" })
					foreach (string batch in Batches(Path.Combine(upgradeDB, script)))
						db.ExecuteNonQuery(CommandType.Text, batch);
				XmlDocument types = new XmlDocument();
				types.Load(Path.Combine(upgradeDB, "isobjecttype.xml"));
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInstallISObjectType", new SqlParameter("@xmltext", types.OuterXml));
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertBasicAppData");
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInstallAukroProvider");
			}
		}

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

		/// <summary>A buyer buys pieces of an auction on the site; the deal number, or the site's refusal as an exception.</summary>
		public long Buy(long auctionId, string buyer, int quantity)
		{
			using (WebClient client = new WebClient())
			{
				client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
				return long.Parse(client.UploadString("http://127.0.0.1:" + Port + "/buy", "auction=" + auctionId + "&buyer=" + buyer + "&quantity=" + quantity));
			}
		}

		public void Dispose()
		{
			try { site.Kill(); } catch (InvalidOperationException) { }
			site.Dispose();
			try { Directory.Delete(Work, true); } catch (IOException) { }
		}
	}
}
