using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Quaretix.InShop.BusinessLayer.BusinessConfig.Schemes;
using Quaretix.InShop.BusinessLayer.DataExchangeConfig;
using Quaretix.InShop.DataConnectors;
using Quaretix.InShop.DataExchange;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DataExchange.DataConnectors.Money;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.MoneyConnectorModule;
using Xunit;
using ModuleControl = Quaretix.InShop.Designer.Modules.MoneyConnectorModule.ModuleControl;

namespace InShop.Tests.MoneyModules
{
	[CollectionDefinition("Money designer")]
	public class MoneyDesignerCollection : ICollectionFixture<MoneyDesignerFixture>
	{
	}

	[Collection("Money designer")]
	public class MoneyConnectorModuleTests : IDisposable
	{
		readonly MoneyDesignerFixture designer;
		readonly Timer dialogs = new Timer();

		public MoneyConnectorModuleTests(MoneyDesignerFixture designer)
		{
			this.designer = designer;
			// The user in the module's dialogs: the connector's info dialog is confirmed, the Money finder cancelled.
			dialogs.Interval = 100;
			dialogs.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					if (form.Modal)
						form.DialogResult = form is InfoForm ? DialogResult.OK : DialogResult.Cancel;
			};
			dialogs.Start();
		}

		/// <summary>The module's settings as a previous session saved them.</summary>
		void SaveSettings(string moneyAppPath, string agenda, string year)
		{
			SqlSettingsProvider.SqlConfig = designer.Infrastructure.SQLConfig;
			MoneyConnectorManagerSettings settings = new MoneyConnectorManagerSettings();
			settings.Reload();
			settings.MoneyAppPath = moneyAppPath;
			settings.MoneyAgend = agenda;
			settings.MoneyYear = year;
			settings.Save();
			designer.Infrastructure.SQLConfig.ApplyChanges();
		}

		/// <summary>Opens the module from its tree item, as the Designer's navigation tree does.</summary>
		ModuleControl Open()
		{
			IDesignerModule module = designer.Manager.GetModuleInfo(MoneyDesignerFixture.MoneyID).ModuleInstance;
			TreeItems tree = new TreeItems();
			module.CreateTreeItems(tree);
			TreeItemInfo item = tree.Items.Cast<TreeItemInfo>().Single();
			Assert.Equal(designer.Infrastructure.LanguageManager.GetString(5423), item.Text);
			Assert.True(designer.Manager.ShowModule(MoneyDesignerFixture.MoneyID, item));
			ModuleControl control = Assert.IsType<ModuleControl>(module.ClientInstance);
			Assert.Same(designer.ClientPanel, control.Parent);
			Application.DoEvents();
			return control;
		}

		static T Find<T>(Control parent, string name) where T : System.ComponentModel.Component
		{
			return (T)(object)parent.Controls.Find(name, true).Single();
		}

		static ToolStripItem Tool(Control control, string name)
		{
			return control.Controls.Find("toolStrip1", true).Cast<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Name == name);
		}

		string Text(string key)
		{
			return designer.Infrastructure.LanguageManager.GetString("Exchanges", key);
		}

		[Fact]
		public void OpeningTheModule_ShowsTheSavedMoneyAgendaAndAsksForTheConversionFirst()
		{
			SaveSettings(designer.MoneyAppPath, "ABC", "2024");
			ModuleControl control = Open();

			Assert.Equal("ABC", Find<ComboBox>(control, "cmbAgenda").SelectedValue);
			Assert.Equal("2024", Find<ComboBox>(control, "cmbYear").SelectedValue);
			// the year's currency in Money
			Assert.Equal("CZK", Find<TextBox>(control, "txbExternalHomeCurrency").Text);
			// a new shop has not been through the switch from the old connection yet
			SetupWarning warning = Find<SetupWarning>(control, "warningControl");
			Assert.True(warning.Visible);
			Assert.Equal(Text("DataConnectorModuleLibrary.msgConvertRequired"), warning.Message);
			Assert.True(Tool(control, "tsbConvert").Enabled);
			Assert.False(Tool(control, "tsbImport").Enabled);
		}

		[Fact]
		public void SavedSettings_AreReadBackFromTheDatabase()
		{
			SaveSettings(designer.MoneyAppPath, "ABC", "2024");
			ModuleControl control = Open();
			Find<CheckBox>(control, "chbUseDiscountAsAction").Checked = true;
			Find<TextBox>(control, "txbPassword").Text = "heslo-1";
			ToolStripItem save = Tool(control, "btnSaveChanges");
			Assert.True(save.Enabled);
			save.PerformClick();
			Assert.False(save.Enabled);

			// another session of the same user reads the stored values
			SQLConfig sqlConfig = new SQLConfig(designer.Infrastructure.DbEngine);
			sqlConfig.AccountID = designer.Infrastructure.SQLConfig.AccountID;
			sqlConfig.LoadConfig();
			SqlSettingsProvider.SqlConfig = sqlConfig;
			MoneyConnectorManagerSettings settings = new MoneyConnectorManagerSettings();
			settings.Reload();
			SqlSettingsProvider.SqlConfig = designer.Infrastructure.SQLConfig;
			Assert.True(settings.UseDiscountAsAction);
			Assert.Equal("heslo-1", settings.Password);
			Assert.Equal("ABC", settings.MoneyAgend);
			Assert.Equal("CZK", settings.HomeCurrency);
		}

		[Fact]
		public void WithoutMoneyAndItsAgenda_NoExchangeCanBeStarted()
		{
			// no Money program: the finder opens and the user cancels it
			SaveSettings("", null, null);
			ModuleControl control = Open();

			Assert.Null(Find<ComboBox>(control, "cmbAgenda").SelectedValue);
			SetupWarning warning = Find<SetupWarning>(control, "warningControl");
			Assert.True(warning.Visible);
			Assert.Equal(Text("MoneyConnectorModule.msgMainSetupMissing"), warning.Message);
			Assert.False(Tool(control, "tsbImport").Enabled);
			Assert.False(Tool(control, "tsbExport").Enabled);
			Assert.False(Tool(control, "tsbConvert").Enabled);
		}

		[Fact]
		public void TheRunPagesImportSchema_CarriesTheStoredChoicesToTheConnectorsFiles()
		{
			SaveSettings(designer.MoneyAppPath, "ABC", "2024");
			MoneyConnectorManager manager = new MoneyConnectorManager(designer.Infrastructure);
			// the user chose in the module's tree to take only new customers (stored as the schema's setup values)
			SchemaSetuperItem customers = manager.SchemaSetuper.GeSchemaWithDBValues(manager.CustomerImportSchemaPath);
			customers.Items[0].DisplayValue = "OnlyNew";
			manager.SchemaSetuper.SaveSchemaValuesToDb(manager.CustomerImportSchemaPath, customers);

			// what ViewRunning does for an import of customers (all) and the catalogue (changes)
			string path = Path.Combine(designer.Infrastructure.DesignerPaths.Temp, "esconnectortemplate.xml");
			manager.GenerateInShopImportSchema(path, Mode.All, Mode.None, Mode.OnlyChange, Mode.None);

			// the engine's reading of it (LocalImportAction): one table per file the connector writes
			XmlNode tables = new ExchangeConfig(path).Configuration;
			Assert.Equal(new[] { "CUSTOMERS", "PRODUCTS" }, tables.ChildNodes.Cast<XmlNode>().Select(n => n.Name));
			ExchConfig customerTable = new ExchConfig(tables.OwnerDocument, "CUSTOMERS");
			Assert.Equal("customers", customerTable.XmlFile);
			Assert.Equal("CUSTOMER", customerTable.ISObjectType);
			Assert.Equal(ExchConfigItem.EnumItemImportMode.ONLYNEW, customerTable.ImportModeEnum);
			Assert.Equal("ALL", ((XmlElement)tables.ChildNodes[0]).GetAttribute("ExchangeMode"));
			ExchConfig productTable = new ExchConfig(tables.OwnerDocument, "PRODUCTS");
			Assert.Equal("products", productTable.XmlFile);
			Assert.Equal(ExchConfigItem.EnumItemImportMode.ALWAYS, productTable.ImportModeEnum);
			Assert.Equal("CHANGES", ((XmlElement)tables.ChildNodes[1]).GetAttribute("ExchangeMode"));
		}

		/// <summary>Runs the host program (the Designer and the module over the given database, the user in the exchange
		/// wizard) for an import or export (see Host/Program.cs); returns the result its run page showed.</summary>
		static string RunFromTheModule(string database, params string[] args)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(MoneyDesignerFixture.TestDir, "MoneyModuleTestHost.exe") + "\" "
				+ string.Join(" ", args.Select(a => "\"" + a + "\"")));
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			start.EnvironmentVariables["INSHOP_MONEY_DB"] = database;
			using (Process process = Process.Start(start))
			{
				System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
				if (!process.WaitForExit(300000))
				{
					process.Kill();
					Assert.True(false, "The exchange run did not end: " + output.Result);
				}
				return output.Result.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("result=") || l.StartsWith("error=")).Single();
			}
		}

		static object Scalar(string database, string sql)
		{
			using (SqlConnection connection = new SqlConnection(MoneyDesignerFixture.ConnectionString(database)))
			{
				connection.Open();
				return new SqlCommand(sql, connection).ExecuteScalar();
			}
		}

		static string Agenda(string database, string agenda)
		{
			return Path.Combine(Path.GetTempPath(), database, "Money", "Data", "Agenda." + agenda);
		}

		[Fact]
		public void ImportRunFromTheModule_BringsMoneysGoodsAndAddressBookIntoTheShop()
		{
			const string database = "InShopMoneyModulesImport";
			Assert.Equal("result=SUCCESS", RunFromTheModule(database, "import", "ABC", "2024", ""));

			// the agenda's stock items are the shop's goods, with their stock and paired VAT rate
			const string product = " FROM [Product] P INNER JOIN [ProductBase] B ON B.intIDProductBase = P.intIDProductBase"
				+ " INNER JOIN [ProductBaseLangAttrs] L ON L.intIDProductBase = B.intIDProductBase INNER JOIN [VATRate] V ON V.intIDVATRate = P.intIDVATRate"
				+ " INNER JOIN [ISObject] VI ON VI.intIDISObject = V.intIDISObject WHERE B.strCatalogueNumber = N'ST-1'";
			Assert.Equal("Stůl dubový, VATRATE_STANDARD", Scalar(database, "SELECT L.strName + ', ' + VI.strExternalID" + product));
			Assert.Equal(9.0, Convert.ToDouble(Scalar(database, "SELECT P.numAmountInStore" + product)));
			// its firms are the shop's customers, under Money's GUIDs, with their contact addresses
			Assert.Equal("Jan Novák, Praha", Scalar(database, "SELECT AD.strFirstName + ' ' + AD.strSurname + ', ' + AD.strCity FROM [Account] A"
				+ " INNER JOIN [ISObject] ISO ON ISO.intIDISObject = A.intIDISObject INNER JOIN [Subject] S ON S.intIDSubject = A.intIDSubject"
				+ " INNER JOIN [Address] AD ON AD.intIDAddress = S.intIDContactAddress WHERE ISO.strExternalID = N'7c1d2e3f4a5b4c6d8e7f901a2b3c4d5e'"));
			// the exchange folders written into the agenda's settings, its Czech names kept
			string agendaIni = File.ReadAllText(Path.Combine(Agenda(database, "ABC"), "AGENDA.INI"), System.Text.Encoding.GetEncoding("windows-1250"));
			Assert.Contains("[Údaje o firmě]", agendaIni);
			Assert.Contains("uncexpdatadir=", agendaIni);
		}

		[Fact]
		public void ExportRunFromTheModule_HandsTheShopsCustomersAndOrderToMoney()
		{
			const string database = "InShopMoneyModulesExport";
			Assert.Equal("result=SUCCESS", RunFromTheModule(database, "export", "EKO", "2025", "Eko-2025"));

			// the seeded customers are firms of the agenda's address book (the shop's visitor account is none)
			XDocument firms = XDocument.Load(Path.Combine(Agenda(database, "EKO"), "Data", "Adresar.xml"));
			Assert.Equal(new[] { "Jan Novák", "Zahradnictví Malá s.r.o." }, firms.Descendants("Firma").Select(f => (string)f.Element("Nazev")).OrderBy(n => n));
			// the seeded order is a received order of the agenda, under its number, of its customer's firm, with its item
			XElement order = XDocument.Load(Path.Combine(Agenda(database, "EKO"), "Data", "Objednavky.xml")).Descendants("ObjPrij").Single();
			Assert.Equal("00001", (string)order.Element("Doklad"));
			Assert.Equal(firms.Descendants("Firma").Single(f => (string)f.Element("Nazev") == "Jan Novák").Element("GUID").Value, (string)order.Element("DodOdb").Element("GUID"));
			Assert.Equal("NUZ-01", (string)order.Element("Polozka").Element("SklPolozka").Element("KmKarta").Element("Katalog"));
		}

		/// <summary>A file of another program lies in Money's import folder: Money's report is a fatal error, and the run page
		/// shows the export ended with errors.</summary>
		[Fact]
		public void AFileMoneyCannotReadInItsImportFolder_EndsTheExportWithErrors()
		{
			string foreign = Path.Combine(Quaretix.InShop.DataExchange.DataConnectors.DataConnectorDeployer.GetDefaultAppFolder(typeof(Quaretix.InShop.MoneyConnectors.MoneyConnector)),
				"Export", "TargetDataLocation", "Cizi.xml");
			Directory.CreateDirectory(Path.GetDirectoryName(foreign));
			File.WriteAllText(foreign, "<Jiny />");
			try
			{
				Assert.Equal("result=WITHERRORS", RunFromTheModule("InShopMoneyModulesFailed", "export", "EKO", "2025", "Eko-2025"));
			}
			finally
			{
				File.Delete(foreign);
			}
		}

		/// <summary>After an import, the user types a password the agenda does not have: Money refuses it, and the shop
		/// keeps what it had (a customer changed since is not overwritten from the earlier run's files).</summary>
		[Fact]
		public void AnImportWithAWrongAgendaPassword_IsRefusedAndLeavesTheShopAsItWas()
		{
			const string database = "InShopMoneyModulesRefused";
			Assert.Equal("result=SUCCESS", RunFromTheModule(database, "import", "ABC", "2024", ""));
			const string address = "(SELECT S.intIDContactAddress FROM [Account] A INNER JOIN [ISObject] ISO ON ISO.intIDISObject = A.intIDISObject"
				+ " INNER JOIN [Subject] S ON S.intIDSubject = A.intIDSubject WHERE ISO.strExternalID = N'7c1d2e3f4a5b4c6d8e7f901a2b3c4d5e')";
			Scalar(database, "UPDATE [Address] SET strCity = N'Kolín' WHERE intIDAddress = " + address);

			Assert.DoesNotContain("SUCCESS", RunFromTheModule(database, "import", "ABC", "2024", "Heslo-1", "again"));

			Assert.Contains("Neplatné heslo agendy ABC.", File.ReadAllText(Path.Combine(Quaretix.InShop.DataExchange.DataConnectors.DataConnectorDeployer.GetDefaultAppFolder(typeof(Quaretix.InShop.MoneyConnectors.MoneyConnector)),
				"Export", "TemplateLocation", "MoneyLog.txt")));
			Assert.Equal("Kolín", Scalar(database, "SELECT strCity FROM [Address] WHERE intIDAddress = " + address));
		}

		public void Dispose()
		{
			designer.Manager.DisposeModuleInstances();
			dialogs.Dispose();
		}
	}
}
