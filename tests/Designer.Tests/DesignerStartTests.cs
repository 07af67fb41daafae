/*
 * Prepares the Designer's layout next to the test binaries. It copies the modules and libraries,
 * creates the shop database with installdb.sql, and runs the install steps inside one transaction.
 * Each test first writes config.xml for the situation it needs, with or without data store 0. It
 * then runs one DesignerTestHost scenario as a separate process, whose standard output is gathered
 * as name=value lines. The checks read those lines and sometimes the saved config or the database.
 * All tests share the one config file and the fixture database, so they rely on running one after
 * another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer;
using Quaretix.InShop.Misc.Configuration;
using Xunit;

namespace InShop.Tests.Designer
{
	/// <summary>
	/// The Designer's layout for the tests (out/tests/Designer.Tests: bin\ with the libraries of out\bin, Config\config.xml, Modules\ with every module)
	/// and its shop database, made with the first-run Wizard's CommandExecutor (installdb.sql) and the
	/// install steps of InshopInstaller.
	/// </summary>
	public class DesignerLayout
	{
		public const string DatabaseName = "InShopDesignerTests";
		/// <summary>
		/// INSHOP_SQLSERVER overrides the default server; the same value is written into configs
		/// and expected in the host's labels.
		/// </summary>
		public static readonly string Server = Environment.GetEnvironmentVariable("INSHOP_SQLSERVER") ?? "127.0.0.1,14330";

		/// <summary>
		/// The folder of the test assembly, from its CodeBase URI turned into a local path.
		/// </summary>
		public static readonly string BinDir = Path.GetDirectoryName(new Uri(typeof(DesignerLayout).Assembly.CodeBase).LocalPath);
		public static readonly string Root = Path.GetDirectoryName(BinDir);
		/// <summary>
		/// The build's output folder, two levels above the layout root.
		/// </summary>
		public static readonly string OutDir = Path.GetFullPath(Path.Combine(Root, "..", ".."));
		public static readonly string ConfigFile = Path.Combine(Root, "Config", "config.xml");

		public DesignerLayout()
		{
			// Modules overwrite any copy already present, while libraries below are copied only if
			// bin doesn't hold a file of that name yet.
			Directory.CreateDirectory(Path.Combine(Root, "Modules"));
			// the whole program: every module, and the libraries of out\bin the modules use
			foreach (string module in Directory.GetFiles(Path.Combine(OutDir, "Modules"), "*.dll"))
				File.Copy(module, Path.Combine(Root, "Modules", Path.GetFileName(module)), true);
			foreach (string library in Directory.GetFiles(Path.Combine(OutDir, "bin"), "*.dll"))
				if (!File.Exists(Path.Combine(BinDir, Path.GetFileName(library))))
					File.Copy(library, Path.Combine(BinDir, Path.GetFileName(library)));

			// Install scripts and data files are read from the build output, and only the Wizard's
			// two scripts are copied into the layout.
			string upgradeDB = Path.Combine(OutDir, "UpgradeDB");
			// the first-run Wizard reads its script from <root>\UpgradeDB (WizardPage7)
			Directory.CreateDirectory(Path.Combine(Root, "UpgradeDB"));
			foreach (string script in new string[] { "installdb.sql", "installdb.sql.rep" })
				File.Copy(Path.Combine(upgradeDB, script), Path.Combine(Root, "UpgradeDB", script), true);
			// Drops and recreates the fixture database before the install steps fill it.
			CreateEmptyDatabase(DatabaseName);

			// the install steps of InshopInstaller.RunInstall, as the schema's tests take them
			using (DBEngine db = new DBEngine(ConnectionString(DatabaseName)))
			{
				// The schema, the data and the version mark are all applied inside one
				// transaction, committed only after the last step.
				db.BeginTransaction();
				// The object and full-text scripts are split into batches by CommandExecutor, and
				// blank batches are skipped.
				foreach (string script in new string[] { "objectsdb.sql", "fulltextdb.sql" })
				{
					CommandExecutor objects = new CommandExecutor();
					objects.LoadCommandsFromFile(Path.Combine(upgradeDB, script));
					foreach (string batch in objects.Commands)
						if (batch.Trim().Length > 0)
							db.ExecuteNonQuery(CommandType.Text, batch);
				}
				// Pairs of stored procedure name and XML file; each file is passed as one @xmltext
				// string.
				foreach (string[] data in new string[][] { new[] { "spInstallISObjectType", "isobjecttype.xml" }, new[] { "spInstallDSGGrid", "DSG_Grid.xml" },
					new[] { "spInstallDSGGrid_Column", "DSG_GridColumn.xml" }, new[] { "spInstallGlobalRestrictions", "GlobalRestrictions.xml" } })
				{
					XmlDocument doc = new XmlDocument();
					doc.Load(Path.Combine(upgradeDB, data[1]));
					db.ExecuteNonQuery(CommandType.StoredProcedure, data[0], new SqlParameter("@xmltext", doc.OuterXml));
				}
				db.ExecuteNonQuery(CommandType.StoredProcedure, "spInsertBasicAppData");
				// the Designer's version (1.0.0) with its data installed (what InshopInstaller's data step sets last)
				db.ExecuteNonQuery(CommandType.StoredProcedure, "UpdateVersionInfo",
					new SqlParameter("@MajorVersion", (object)1), new SqlParameter("@MinorVersion", (object)0), new SqlParameter("@SubVersion", (object)0));
				// Marks the data step as done, as the install does last;
				// FirstStartInstallsAnEmptyDatabase checks this same bit on its own database.
				db.ExecuteNonQuery(CommandType.Text, "UPDATE App_Version SET bitDataSucces = 1 WHERE strKEY = 'DB'");
				db.CommitTransaction();
			}
		}

		/// <summary>An empty shop database as the first-run Wizard makes it (WizardPage7: installdb.sql with its markers).</summary>
		public static void CreateEmptyDatabase(string database)
		{
			// DB_ID is given the name as a parameter, while DROP DATABASE needs it spliced in
			// brackets.
			using (DBEngine master = new DBEngine(ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(@database) IS NOT NULL DROP DATABASE [" + database + "]", new SqlParameter("@database", database));

			CommandExecutor installDB = new CommandExecutor();
			installDB.LoadCommandsFromFile(Path.Combine(OutDir, "UpgradeDB", "installdb.sql"));
			// Only the <DBNAME> marker is set here; the script is run against master.
			installDB.ReplaceTable["<DBNAME>"] = database;
			installDB.ConnectionString = ConnectionString("master");
			installDB.ExecuteCommands();
		}

		public static string ConnectionString(string database)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + database + ";User ID=inshop;Password=InShop-Test-1";
		}

		/// <summary>The shipped config.xml with the test's folders, and warehouse 0 on the test database (or none).</summary>
		public static void WriteConfig(bool withWarehouse)
		{
			// Uses the fixture database.
			WriteConfig(withWarehouse, DatabaseName);
		}

		public static void WriteConfig(bool withWarehouse, string database)
		{
			ConfigManager config = new ConfigManager();
			// Starts from the shipped config each time, so one test's changes don't reach the
			// next.
			config.LoadConfig(Path.Combine(OutDir, "Config", "config.xml"));
			config.WriteValue("Shop.Directories", "Languages", Path.Combine(OutDir, "Languages"));
			config.WriteValue("Shop.Directories", "UpgradeDB", Path.Combine(OutDir, "UpgradeDB"));
			config.WriteValue("Shop.Directories.BusinessCore", "Config", Path.Combine(OutDir, "bin", "config"));
			config.WriteValue("Shop.Exchange.Config", "ConfigFile", Path.Combine(OutDir, "bin", "config", "exchange_cfg.xml"));
			if (withWarehouse)
			{
				config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER", Server);
				config.WriteValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME", database);
			}
			else
			{
				// Without a warehouse, the connection section is removed and CSCount set to 0, so
				// the host starts with no data store and the Wizard's tests begin there.
				config.DeleteSection("Shop.DatabaseLayer.ConnectionString.0");
				config.WriteValue("Shop.DatabaseLayer.Config", "CSCount", "0");
			}
			// The Config folder under the layout root may not exist on the first write.
			Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
			config.SaveConfig(ConfigFile);
		}

		/// <summary>Runs one scenario of DesignerTestHost to its end; its name=value lines.</summary>
		public static ILookup<string, string> Run(params string[] scenario)
		{
			// End checks for exit code 0; disposing kills the process if the run was left early.
			using (HostRun run = new HostRun(scenario))
				return run.End();
		}
	}

	/// <summary>A running DesignerTestHost scenario and the name=value lines it printed.</summary>
	public class HostRun : IDisposable
	{
		/// <summary>
		/// The scenario's arguments joined with spaces; they are used both as the command line and
		/// in failure messages.
		/// </summary>
		readonly string scenario;
		readonly Process process;
		/// <summary>
		/// Filled from the output event on another thread and read by the test thread, hence the
		/// lock on every access.
		/// </summary>
		readonly StringBuilder output = new StringBuilder();

		public HostRun(params string[] scenario)
		{
			this.scenario = string.Join(" ", scenario);
			string host = Path.Combine(DesignerLayout.BinDir, "DesignerTestHost.exe");
			// Under Mono (Mono.Runtime exists) the host is started through mono with --debug;
			// elsewhere the exe runs directly.
			ProcessStartInfo start = Type.GetType("Mono.Runtime") != null
				? new ProcessStartInfo("mono", "--debug \"" + host + "\" " + this.scenario)
				: new ProcessStartInfo(host, this.scenario);
			// Output redirection needs UseShellExecute off.
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.WorkingDirectory = DesignerLayout.BinDir;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";

			process = Process.Start(start);
			// The handler is attached before BeginOutputReadLine, so no line is lost; the final
			// null Data at end of stream is skipped.
			process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e) { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
			process.BeginOutputReadLine();
		}

		string Output
		{
			get { lock (output) return output.ToString(); }
		}

		ILookup<string, string> Lines
		{
			// Keeps lines with '=' after the first character, splits at the first '=' and trims a
			// trailing '\r'. A repeated name keeps all its values; for example "login=A" printed
			// twice gives two values under "login". A name never printed gives an empty sequence.
			get { return Output.Split('\n').Where(l => l.IndexOf('=') > 0).ToLookup(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1).TrimEnd('\r')); }
		}

		/// <summary>Waits until the scenario has printed the line name=...</summary>
		public void WaitFor(string name)
		{
			// Polls every 200 ms for up to two minutes, and stops early if the host has exited;
			// the assertion then shows the output so far.
			DateTime until = DateTime.Now.AddMinutes(2);
			while (!Lines.Contains(name) && !process.HasExited && DateTime.Now < until)
				System.Threading.Thread.Sleep(200);
			Assert.True(Lines.Contains(name), scenario + " did not print " + name + ":\n" + Output);
		}

		/// <summary>Waits for the scenario's end: it must end with 0.</summary>
		public ILookup<string, string> End()
		{
			// After four minutes the host is killed; the second wait makes sure it has exited
			// before ExitCode is read.
			if (!process.WaitForExit(240000))
				process.Kill();
			process.WaitForExit();
			Assert.True(process.ExitCode == 0, scenario + " ended with " + process.ExitCode + ":\n" + Output);
			return Lines;
		}

		public void Dispose()
		{
			if (!process.HasExited)
				process.Kill();
			process.Dispose();
		}
	}

	/// <summary>One layout, one database: the starts run one after another.</summary>
	public class DesignerStartTests : IClassFixture<DesignerLayout>
	{
		[Fact]
		public void StartLogsInAndShowsTheModules()
		{
			// Points data store 0 at the fixture database.
			DesignerLayout.WriteConfig(true);
			ILookup<string, string> seen = DesignerLayout.Run("start", "150", "90");

			Assert.Equal(new[] { "True" }, seen["started"]);
			Assert.Equal(new[] { "InShop (" + DesignerLayout.Server + ")" }, seen["login"]);
			Assert.Equal(new[] { "Quaretix InShop Manager" }, seen["title"]);
			Assert.StartsWith("Soubor,", seen["menu"].Single());
			Assert.Equal(new[] { "True" }, seen["module ContentPanel"]);
			Assert.Equal(new[] { "True" }, seen["module StatusBar"]);
			Assert.Contains("Obsah", seen["tree"].Single().Split(','));
			Assert.Equal(new[] { "admin" }, seen["statusLabelUserName"]);
			Assert.Equal(new[] { "InShop" }, seen["statusLabelShopName"]);
			// The warehouse label begins with server\database followed by " (".
			Assert.StartsWith(DesignerLayout.Server + "\\" + DesignerLayout.DatabaseName + " (", seen["statusLabelWarehouse"].Single());
			// the exit asks: "No" keeps the window, "Yes" closes it
			Assert.Equal(2, seen["message"].Count(m => m.StartsWith("Ukončení aplikace: Opravdu chcete ukončit aplikaci?")));
			// Printed after the first exit question, which is answered "No".
			Assert.Equal(new[] { "True" }, seen["open after no"]);
			Assert.Equal(new[] { "True" }, seen["closed"]);
		}

		[Fact]
		public void FirstStartInstallsAnEmptyDatabase()
		{
			// A database of its own, so the fixture database stays installed for the other tests.
			string database = DesignerLayout.DatabaseName + "Install";
			// Holds only what installdb.sql creates, so the Designer's start must install the
			// rest.
			DesignerLayout.CreateEmptyDatabase(database);
			DesignerLayout.WriteConfig(true, database);
			ILookup<string, string> seen = DesignerLayout.Run("start", "100", "100");

			Assert.Equal(new[] { "True" }, seen["started"]);
			Assert.Equal(new[] { "admin" }, seen["statusLabelUserName"]);
			using (DBEngine db = new DBEngine(DesignerLayout.ConnectionString(database)))
			using (SqlDataReader version = db.ExecuteReader(CommandType.Text, "SELECT intMajorVersion, intMinorVersion, bitDataSucces FROM APP_Version WHERE strKey = 'DB'"))
			{
				Assert.True(version.Read());
				// Major and minor version joined with a dot, followed by the data bit, for example
				// "1.0 True".
				Assert.Equal("1.0 True", version.GetInt32(0) + "." + version.GetInt32(1) + " " + version.GetBoolean(2));
			}
		}

		[Fact]
		public void FirstStartWithAMistypedUserNameIsCompletedByTheNextLogin()
		{
			string database = DesignerLayout.DatabaseName + "Mistyped";
			DesignerLayout.CreateEmptyDatabase(database);
			DesignerLayout.WriteConfig(true, database);
			// The scenario mistypes the user name on the first login.
			ILookup<string, string> seen = DesignerLayout.Run("mistyped");

			// the first login installs the schema and stops at the data, whose import logs in
			Assert.Contains("EAccountNotFound", seen["error box"].Single());
			// One login line for the mistyped attempt and one for the login that completes the
			// install.
			Assert.Equal(2, seen["login"].Count());
			Assert.Equal(new[] { "admin" }, seen["statusLabelUserName"]);
			using (DBEngine db = new DBEngine(DesignerLayout.ConnectionString(database)))
			{
				// The data step was completed by the second login.
				Assert.True((bool)db.ExecuteScalar(CommandType.Text, "SELECT bitDataSucces FROM APP_Version WHERE strKey = 'DB'"));
				// the start data of the install: the dealer groups' price lists
				Assert.Equal(4, Convert.ToInt32(db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM [ISObject] WHERE [strExternalID] LIKE 'PRICELIST_GROUP%'")));
			}
		}

		[Fact]
		public void SpecialUpgradeDataImportsTheSpecialDataFolder()
		{
			DesignerLayout.WriteConfig(true);
			// The folder lies under the layout root, which is where the /specialupgradedata switch
			// is expected to find it.
			string folder = Path.Combine(DesignerLayout.Root, "SpecialData");
			Directory.CreateDirectory(Path.Combine(folder, "FILES"));
			// A single built-in price list, so the count below can only be 1 if this file was
			// imported.
			File.WriteAllText(Path.Combine(folder, "PRICELISTS.xml"), "<DATA Mode=\"all\"><PRICELISTS UniqueID=\"PRICELIST_SPECIAL\"><DESCRIPTION>Ceník S</DESCRIPTION><TYPE>2</TYPE></PRICELISTS></DATA>");
			File.WriteAllText(Path.Combine(folder, "FILES", "fileinfos.xml"), "<FILES />");
			try
			{
				Assert.Equal(new[] { "admin" }, DesignerLayout.Run("start", "131", "87", "/specialupgradedata")["statusLabelUserName"]);
			}
			finally
			{
				// Removed even on failure, so later starts don't import it again.
				Directory.Delete(folder, true);
			}
			using (DBEngine db = new DBEngine(DesignerLayout.ConnectionString(DesignerLayout.DatabaseName)))
				Assert.Equal(1, Convert.ToInt32(db.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM [ISObject] WHERE [strExternalID] = 'PRICELIST_SPECIAL' AND [bitBuiltIn] = 1")));
		}

		[Fact]
		public void ExitKeepsTheWindowPositionForTheNextStart()
		{
			DesignerLayout.WriteConfig(true);
			// The two numbers given to start come back as the location printed by the reopen
			// scenario.
			DesignerLayout.Run("start", "131", "87");

			Assert.Equal(new[] { "131,87" }, DesignerLayout.Run("reopen")["location"]);
		}

		[Fact]
		public void LogoutLogsInAgain()
		{
			DesignerLayout.WriteConfig(true);
			ILookup<string, string> seen = DesignerLayout.Run("logout");

			Assert.Equal(2, seen["login"].Count());
			Assert.Equal(new[] { "True" }, seen["module ContentPanel"]);
			Assert.Contains("Obsah", seen["tree"].Single().Split(','));
			Assert.Equal(new[] { "admin" }, seen["statusLabelUserName"]);
		}

		[Fact]
		public void WrongPasswordIsRefused()
		{
			DesignerLayout.WriteConfig(true);
			// The scenario enters a wrong password.
			ILookup<string, string> seen = DesignerLayout.Run("refused");

			Assert.Equal(new[] { "Přihlášení: Zadané heslo není správné." }, seen["message"]);
			// Both the login form and the warehouse selection report being cancelled, in that
			// order.
			Assert.Equal(new[] { "frmLogin", "WarehouseSelection" }, seen["cancelled"]);
			Assert.Equal(new[] { "False" }, seen["started"]);
		}

		[Fact]
		public void SecondStartHandsOverToTheRunningOneAndARestartWaitsForTheOldOne()
		{
			DesignerLayout.WriteConfig(true);
			// The first host holds its instance open until the second start has been checked.
			using (HostRun first = new HostRun("hold"))
			{
				first.WaitFor("shown");
				// the second start finds the running instance and ends
				Assert.Equal(new[] { "False" }, DesignerLayout.Run("second")["registered"]);

				// a start while the old instance exits (a restart) becomes the instance
				first.WaitFor("closed");
				// Started after the first host printed "closed", the second start registers as the
				// instance itself.
				Assert.Equal(new[] { "True" }, DesignerLayout.Run("second")["registered"]);
				// Lets the first host end and checks that it exits with 0.
				first.End();
			}
		}

		[Fact]
		public void EditGridLayoutSavesTheUsersColumns()
		{
			DesignerLayout.WriteConfig(true);
			ILookup<string, string> seen = DesignerLayout.Run("gridlayout");

			// The layout dialog lists the columns in their original order.
			Assert.Equal(new[] { "Rozložení tabulky: code,name,rate" }, seen["layout dialog"]);
			Assert.Equal(new[] { "name,code (hidden),rate" }, seen["grid"]);
			// The saved layout matches what the grid shows: name moved first and code hidden.
			Assert.Equal(new[] { "name,code (hidden),rate" }, seen["saved"]);
		}

		[Fact]
		public void WithoutWarehouseTheWizardCreatesANewStoreOnATypedServer()
		{
			// the Wizard names the database after the store: "Pobočka" -> Pobocka_inshop
			using (DBEngine master = new DBEngine(DesignerLayout.ConnectionString("master")))
				master.ExecuteNonQuery(CommandType.Text, "IF DB_ID(N'Pobocka_inshop') IS NOT NULL DROP DATABASE [Pobocka_inshop]");
			// No data store is configured, so the start goes through the Wizard.
			DesignerLayout.WriteConfig(false);
			ILookup<string, string> seen = DesignerLayout.Run("newstore", DesignerLayout.Server, "Pobočka");

			// Only the first three pages are compared; the Wizard may show more after them.
			Assert.Equal(new[] { "WizardPage00", "WizardPage1", "WizardPage4" }, seen["wizard page"].Take(3));
			Assert.Equal(new[] { "True" }, seen["password field shown"]);
			Assert.Equal(new[] { "Pobočka (" + DesignerLayout.Server + ")" }, seen["login"]);
			Assert.Equal(new[] { "admin" }, seen["statusLabelUserName"]);
			Assert.StartsWith(DesignerLayout.Server + "\\Pobocka_inshop (", seen["statusLabelWarehouse"].Single());

			ConfigManager config = new ConfigManager();
			config.LoadConfig(DesignerLayout.ConfigFile);
			// The Wizard has saved exactly one data store into the config.
			Assert.Equal("1", config.ReadValue("Shop.DatabaseLayer.Config", "CSCount"));
			Assert.Equal("Pobocka_inshop", config.ReadValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME"));
			using (DBEngine db = new DBEngine(DesignerLayout.ConnectionString("Pobocka_inshop")))
			using (SqlDataReader version = db.ExecuteReader(CommandType.Text, "SELECT intMajorVersion, intMinorVersion, bitDataSucces FROM APP_Version WHERE strKey = 'DB'"))
			{
				Assert.True(version.Read());
				Assert.Equal("1.0 True", version.GetInt32(0) + "." + version.GetInt32(1) + " " + version.GetBoolean(2));
			}
		}

		[Fact]
		public void WithoutWarehouseTheWizardAddsTheExistingDataStore()
		{
			DesignerLayout.WriteConfig(false);
			ILookup<string, string> seen = DesignerLayout.Run("wizard", DesignerLayout.Server, DesignerLayout.DatabaseName);

			Assert.Equal(new[] { "Průvodce instalací" }, seen["wizard"]);
			// Page names are compared as the host prints them, spelling included.
			Assert.Equal(new[] { "WizardPage00", "WizzardPage8" }, seen["wizard page"]);
			// the saved data store is the one the login offers
			Assert.Equal(new[] { "Testovací sklad (" + DesignerLayout.Server + ")" }, seen["login"]);
			// This scenario ends at the login without starting the Designer.
			Assert.Equal(new[] { "False" }, seen["started"]);

			ConfigManager config = new ConfigManager();
			config.LoadConfig(DesignerLayout.ConfigFile);
			Assert.Equal("1", config.ReadValue("Shop.DatabaseLayer.Config", "CSCount"));
			Assert.Equal(DesignerLayout.Server, config.ReadValue("Shop.DatabaseLayer.ConnectionString.0", "SQLSERVER"));
			Assert.Equal(DesignerLayout.DatabaseName, config.ReadValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME"));
			Assert.Equal("Testovací sklad", config.ReadValue("Shop.DatabaseLayer.ConnectionString.0", "ShopName"));
		}

		[Fact]
		public void WizardReturnsToTheDataStorePageWhenTheDatabaseIsMissing()
		{
			DesignerLayout.WriteConfig(false);
			// "NoSuchDatabase" is given to the data store page before the right name.
			ILookup<string, string> seen = DesignerLayout.Run("wizard", DesignerLayout.Server, DesignerLayout.DatabaseName, "NoSuchDatabase");

			// the error, then the same page again, where the right database is chosen and saved
			Assert.Single(seen["error box"]);
			// The data store page appears twice: once before the error and once after it.
			Assert.Equal(new[] { "WizardPage00", "WizzardPage8", "WizzardPage8" }, seen["wizard page"]);
			Assert.Equal(new[] { "Testovací sklad (" + DesignerLayout.Server + ")" }, seen["login"]);
			ConfigManager config = new ConfigManager();
			config.LoadConfig(DesignerLayout.ConfigFile);
			Assert.Equal(DesignerLayout.DatabaseName, config.ReadValue("Shop.DatabaseLayer.ConnectionString.0", "DATABASENAME"));
		}
	}
}
