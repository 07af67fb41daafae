/*
 * Gives each test a database of its own on the configured SQL Server and a deployed connector
 * folder. The constructor creates the database through master, then runs the schema script and the
 * data script batch by batch. Deploy copies the templates and configuration into a temporary
 * folder and points every import and export location at fresh folders there. It then fills in the
 * server, login, e-shop and code mappings and saves the setup. Scalar opens a short connection per
 * query for assertions, and Dispose removes only the folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.MoneyS5Connectors;

namespace InShop.Tests.MoneyConnectors
{
	/// <summary>
	/// A Money S5 database made by stubs/MoneyS5Db on the SQL Server stand-in that .ci/run starts
	/// (address from INSHOP_SQLSERVER, default 127.0.0.1,14330) and filled from Data/MoneyS5Data.sql,
	/// and the connector deployed and set up for its e-shop the way Quaretix.InShop.DataExchange's DataConnectorDeployer.Deploy
	/// and MoneyS5ConnectorManager.GenerateConfig do it.
	/// </summary>
	public class MoneyS5Site : IDisposable
	{
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";
		public const string Shop = "E5E5E5E5-0000-4000-8000-000000000001";

		/// <summary>
		/// Eight hex digits of a new GUID keep parallel sites apart, and the name uses only
		/// letters, digits and an underscore, so it fits inside the brackets of CREATE DATABASE.
		/// </summary>
		public readonly string Database = "MoneyS5_" + Guid.NewGuid().ToString("N").Substring(0, 8);
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "moneys5_" + Guid.NewGuid().ToString("N"));

		public static string ConnectionString(string database)
		{
			// SQL Server authentication with a fixed login; only the database name varies between
			// calls.
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		public MoneyS5Site()
		{
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "CREATE DATABASE [" + Database + "]");
			using (SqlConnection connection = new SqlConnection(ConnectionString(Database)))
			{
				connection.Open();
				// Schema runs before data because the data script fills tables that the first
				// script creates. Each GO-separated batch runs as its own command, since GO is not
				// T-SQL.
				foreach (string script in new[] { "MoneyS5Db.sql", Path.Combine("Data", "MoneyS5Data.sql") })
					foreach (string batch in Batches(Path.Combine(MoneyS3Site.BinDir, script)))
						using (SqlCommand command = new SqlCommand(batch, connection))
							command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Splits a script at lines that are only GO, in any case and with any surrounding spaces.
		/// Batches that are empty after trimming are dropped, and text after the last GO is still
		/// returned. Example: the lines A, GO, a blank line, GO, B give "A\n" and "B\n". Being an
		/// iterator, it reads the file only when enumerated.
		/// </summary>
		static IEnumerable<string> Batches(string file)
		{
			StringBuilder batch = new StringBuilder();
			foreach (string line in File.ReadAllLines(file))
			{
				if (string.Compare(line.Trim(), "GO", true) == 0)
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

		/// <summary>
		/// The database stays on the stand-in (the connector keeps its connections open); .ci/run gives
		/// the stand-in a fresh data folder.
		/// </summary>
		public void Dispose()
		{
			if (Directory.Exists(Dir))
				Directory.Delete(Dir, true);
		}

		/// <summary>Deploys the connector and saves its setup for the e-shop.</summary>
		public MoneyS5Setuper Deploy()
		{
			string root = Path.Combine(Dir, "Connector");
			string stylesheets = Path.Combine(root, "Sablony");
			Directory.CreateDirectory(stylesheets);
			foreach (string file in Directory.GetFiles(Path.Combine(MoneyS3Site.BinDir, "MoneyS5ConnectorTemplates"), "*.xslt"))
				File.Copy(file, Path.Combine(stylesheets, Path.GetFileName(file)));
			string configPath = Path.Combine(root, "MoneyS5Connector.config.xml");
			File.Copy(Path.Combine(MoneyS3Site.BinDir, "MoneyS5Connector.config.xml"), configPath);

			MoneyS5Setuper setuper = new MoneyS5Setuper(configPath);
			setuper.LogFolder = Path.Combine(root, "log");
			setuper.IsLogServiceEnable = true;
			setuper.IsBackupIsEnable = true;
			// Reflection sets every public property of both location objects to its own new
			// folder, named after the property, under App/Import or App/Export. SetValue throws
			// for a property without a setter or of a type that a string cannot be assigned to.
			foreach (Locations locations in new[] { setuper.ImportLocations, setuper.ExportLocations })
				foreach (System.Reflection.PropertyInfo prop in locations.GetType().GetProperties())
				{
					string folder = Path.Combine(Path.Combine(Path.Combine(Dir, "App"), locations == setuper.ImportLocations ? "Import" : "Export"), prop.Name);
					Directory.CreateDirectory(folder);
					prop.SetValue(locations, folder, null);
				}
			// This runs after the loop, which also gave the stylesheet location an empty folder of
			// its own, so both channels read the copied templates.
			setuper.ImportLocations.StylesheetLocation = stylesheets;
			setuper.ExportLocations.StylesheetLocation = stylesheets;

			setuper.SQLCompanyName = "Nábytek ABC";
			setuper.SQLServerName = Server;
			setuper.SQLInstanceName = string.Empty;
			setuper.SQLAuthorization = true;
			setuper.SQLID = "inshop";
			setuper.SQLPassword = "InShop-Test-1";
			setuper.SQLDB = Database;
			setuper.eShopGUID = Shop;
			setuper.eShopName = "Hlavní e-shop";
			// the shop's payment and delivery methods paired with Money S5's
			setuper.PaymentTypesMapping.Add(new Mapping { InShopCode = "COD", ExternalCode = "b0b0b0b0-0000-4000-8000-000000000001" });
			setuper.PaymentTypesMapping.Add(new Mapping { InShopCode = "TRANSFER", ExternalCode = "b0b0b0b0-0000-4000-8000-000000000002" });
			setuper.DeliveryMethodsMapping.Add(new Mapping { InShopCode = "PPL", ExternalCode = "d0d0d0d0-0000-4000-8000-000000000001" });
			// the shop's VAT rates paired with Money S5's
			setuper.RateTypesMapping.Add(new Mapping { InShopCode = "VATRATE_STANDARD", ExternalCode = "21" });
			setuper.RateTypesMapping.Add(new Mapping { InShopCode = "REDUCED", ExternalCode = "12" });
			setuper.Save();
			return setuper;
		}

		public object Scalar(string sql, params SqlParameter[] parameters)
		{
			// A new DBEngine is made for each call and disposed as soon as the scalar is read.
			using (DBEngine db = new DBEngine(ConnectionString(Database)))
				return db.ExecuteScalar(CommandType.Text, sql, parameters);
		}
	}
}
