/*
 * Builds the shop database for the web tests in the order a first start uses. CreateDatabase drops
 * any database of the same name and runs installdb.sql against master, one go-separated batch at a
 * time, with the markers from installdb.sql.rep replaced. Run then reads the web root's config.xml
 * and points its folders, exchange data and connection at the web root, the work folder and the
 * new database. It saves the result as a copy in the work folder. The installer reads that copy,
 * must report the database as CLEAN, and then installs it.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Misc.Configuration;
using Xunit;

namespace InShop.Tests.WebShop
{
	/// <summary>
	/// The shop database as README's first start makes it: the first-run Wizard creates it (installdb.sql with the
	/// markers of installdb.sql.rep, batch by batch), then the Designer's first login finds it clean
	/// (InshopInstaller.CheckVersion) and installs it (InshopInstaller.RunInstall) with the Designer's config.xml of
	/// the web root (out/Config), whose folders are the web root's.
	/// </summary>
	public static class DesignerInstall
	{
		public static void Run(string webRoot, string server, string database, string work)
		{
			// The database has to exist before the installer runs, because CheckVersion is
			// expected to find it clean.
			CreateDatabase(Path.Combine(webRoot, "UpgradeDB"), server, database);

			Directory.CreateDirectory(work);
			ConfigManager config = new ConfigManager();
			config.LoadConfig(Path.Combine(webRoot, "Config", "config.xml"));
			config.WriteValue("Shop.Directories", "UpgradeDB", Path.Combine(webRoot, "UpgradeDB"));
			config.WriteValue("Shop.Directories", "Bin", Path.Combine(webRoot, "bin"));
			config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(webRoot, "bin", "config"));
			config.WriteValue("Shop.Exchange.Config", "ConfigFile", Path.Combine(webRoot, "bin", "config", "exchange_cfg.xml"));
			// Exchange data goes into the work folder, so runs do not write into the web root.
			config.WriteValue("Shop.Exchange.Config", "DataDir", Path.Combine(work, "Exchange"));
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", server);
			config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", database);
			// The overrides are saved to the work folder, so the web root's own config.xml is only
			// read here.
			string configPath = Path.Combine(work, "config.xml");
			config.SaveConfig(configPath);

			InshopInstaller installer = new InshopInstaller(configPath, "0", "admin", "demo");
			// RunInstall is called only after the clean check passes, so an already installed
			// database fails the test instead of being installed twice.
			Assert.Equal(EnumVersionStatus.CLEAN, installer.CheckVersion(1, 0, 0));
			installer.RunInstall("admin", "demo", 1, 0, 0);
		}

		static string ConnectionString(string server, string database)
		{
			return "Data Source=" + server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		static void CreateDatabase(string upgradeDB, string server, string database)
		{
			// The connection goes to master because the target database may be missing, and it
			// cannot be dropped while connected to it.
			using (DBEngine master = new DBEngine(ConnectionString(server, "master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + database + "]", new SqlParameter("@database", database));
			Hashtable markers = new Hashtable();
			// Only lines with '=' after their first character become markers: "<X> = y" maps "<X>"
			// to "y", and a later duplicate key overwrites an earlier one.
			foreach (string line in File.ReadAllLines(Path.Combine(upgradeDB, "installdb.sql.rep")))
				if (line.IndexOf('=') > 0)
					markers[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
			// Set after the file is read, so the test's own database name always wins over any
			// <DBNAME> given in the .rep file.
			markers["<DBNAME>"] = database;
			using (SqlConnection connection = new SqlConnection(ConnectionString(server, "master")))
			{
				connection.Open();
				StringBuilder batch = new StringBuilder();
				foreach (string line in File.ReadAllLines(Path.Combine(upgradeDB, "installdb.sql")))
				{
					// Lines gather into the batch until a line that is only "go", in any case and
					// with surrounding spaces; that line ends the batch and is not sent itself.
					if (string.Compare(line.Trim(), "go", true) != 0)
					{
						batch.Append(line).Append('\n');
						continue;
					}
					foreach (string marker in markers.Keys)
						batch.Replace(marker, (string)markers[marker]);
					// Empty batches, such as two go lines in a row, are skipped rather than sent.
					if (batch.ToString().Trim().Length > 0)
						using (SqlCommand command = new SqlCommand(batch.ToString(), connection))
							command.ExecuteNonQuery();
					// The builder is cleared so the next batch starts empty.
					batch.Length = 0;
				}
			}
		}
	}
}
