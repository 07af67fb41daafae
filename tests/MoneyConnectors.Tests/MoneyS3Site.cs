using System;
using System.IO;
using System.Text;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataConnectors.Configurations;
using Quaretix.InShop.DataConnectors.Log;
using Quaretix.InShop.DataConnectors.Relations;
using Quaretix.InShop.MoneyConnectors;
using Xunit;

namespace InShop.Tests.MoneyConnectors
{
	/// <summary>
	/// A Money S3 installation in a temporary folder (the stand-in program with its MonS3.ini, the data
	/// root with agendas from Data/&lt;installation&gt;) and the connector deployed and set up beside it the way
	/// Quaretix.InShop.DataExchange's DataConnectorDeployer.Deploy and MoneyConnectorManager.GenerateConfig do it: the shipped
	/// MoneyConnector.config.xml and MoneyConnectorTemplates copied from the program folder, every
	/// location a folder, then the Money settings saved through MoneySetuper.
	/// </summary>
	public class MoneyS3Site : IDisposable
	{
		public static readonly string BinDir = Path.GetDirectoryName(new Uri(typeof(MoneyS3Site).Assembly.CodeBase).LocalPath);

		public readonly string Dir = Path.Combine(Path.GetTempPath(), "money_" + Guid.NewGuid().ToString("N"));
		public readonly string AppPath;
		public readonly string DataRoot;

		public MoneyS3Site() : this("MoneyS3")
		{
		}

		public MoneyS3Site(string installation)
		{
			CopyTree(Path.Combine(Path.Combine(BinDir, "Data"), installation), Path.Combine(Dir, "Money"));
			AppPath = Path.Combine(Path.Combine(Path.Combine(Dir, "Money"), "Program"), "MoneyS3.exe");
			File.Copy(Path.Combine(BinDir, "MoneyS3.exe"), AppPath);
			DataRoot = Path.Combine(Path.Combine(Dir, "Money"), "Data") + Path.DirectorySeparatorChar;
			// The program's settings files are in its code page, windows-1250.
			foreach (string file in Directory.GetFiles(Path.Combine(Dir, "Money"), "*", SearchOption.AllDirectories))
				if (Path.GetExtension(file).ToUpperInvariant() == ".INI")
					File.WriteAllText(file, File.ReadAllText(file, Encoding.UTF8).Replace("%DIR%", Path.Combine(Dir, "Money")), Encoding.GetEncoding("windows-1250"));
		}

		static void CopyTree(string source, string target)
		{
			Directory.CreateDirectory(target);
			foreach (string dir in Directory.GetDirectories(source))
				CopyTree(dir, Path.Combine(target, Path.GetFileName(dir)));
			foreach (string file in Directory.GetFiles(source))
				File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
		}

		public void Dispose()
		{
			Directory.Delete(Dir, true);
		}

		/// <summary>Deploys the connector and saves its setup for the agenda and year.</summary>
		public MoneySetuper Deploy(string agenda, string year)
		{
			string root = Path.Combine(Dir, "Connector");
			string stylesheets = Path.Combine(root, "Sablony");
			Directory.CreateDirectory(stylesheets);
			foreach (string file in Directory.GetFiles(Path.Combine(BinDir, "MoneyConnectorTemplates"), "*.xslt"))
				File.Copy(file, Path.Combine(stylesheets, Path.GetFileName(file)));
			string configPath = Path.Combine(root, "MoneyConnector.config.xml");
			File.Copy(Path.Combine(BinDir, "MoneyConnector.config.xml"), configPath);

			MoneySetuper setuper = new MoneySetuper(configPath);
			setuper.LogFolder = Path.Combine(root, "log");
			setuper.IsLogServiceEnable = true;
			setuper.IsBackupIsEnable = true;
			foreach (Locations locations in new[] { setuper.ImportLocations, setuper.ExportLocations })
				foreach (System.Reflection.PropertyInfo prop in locations.GetType().GetProperties())
				{
					string folder = Path.Combine(Path.Combine(Path.Combine(Dir, "App"), locations == setuper.ImportLocations ? "Import" : "Export"), prop.Name);
					Directory.CreateDirectory(folder);
					prop.SetValue(locations, folder, null);
				}
			setuper.ImportLocations.StylesheetLocation = stylesheets;
			setuper.ExportLocations.StylesheetLocation = stylesheets;

			setuper.MoneyLogFile = Path.Combine(setuper.ExportLocations.TemplateLocation, "MoneyLog.txt");
			setuper.Agenda = agenda;
			setuper.Year = year;
			setuper.Password = string.Empty;
			setuper.AppPath = AppPath;
			setuper.PreferenceWraper.ExternalHomeCurrency = "CZK";
			setuper.RateTypesMapping.Add(new Mapping { InShopCode = "VATRATE_STANDARD", ExternalCode = "21" });
			setuper.RateTypesMapping.Add(new Mapping { InShopCode = "REDUCED", ExternalCode = "12" });
			setuper.Save();
			return setuper;
		}

		/// <summary>An empty relation database with the connector's tables.</summary>
		public static XmlRelationDatabase Relations()
		{
			XmlRelationDatabase relations = new XmlRelationDatabase();
			foreach (string table in new[] { "Products", "Customers", "Orders" })
				relations.Tables.Add(new Table { Name = table, Records = new System.Collections.Generic.List<Quaretix.InShop.DataConnectors.Relations.Record>() });
			return relations;
		}

		/// <summary>Runs an import or export and returns what the log manager reported at its end.</summary>
		public static LogManagerEventArgs Run(System.Action execute)
		{
			LogManagerEventArgs finished = null;
			LogManager.LogManagerEventHandler handler = e => finished = e;
			LogManager.LogFinish += handler;
			try
			{
				execute();
			}
			finally
			{
				LogManager.LogFinish -= handler;
			}
			Assert.NotNull(finished);
			return finished;
		}
	}
}
