using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DataExchange.DataConnectors.MoneyS5;
using Quaretix.InShop.DatabaseLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule;
using Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.DataConvertorWizard;
using Xunit;
using ModuleControl = Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule.ModuleControl;

namespace InShop.Tests.MoneyS5Module
{
	[Collection("Money S5 designer")]
	public class MoneyS5ModuleTests : IDisposable
	{
		readonly MoneyS5Designer designer;
		readonly Timer dialogs = new Timer();

		public MoneyS5ModuleTests(MoneyS5Designer designer)
		{
			this.designer = designer;
			// the user in the module's questions (save changes on closing? close the wizard with pages not visited?): No
			dialogs.Interval = 100;
			dialogs.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					if (form.Modal && !(form is DataConvertorForm))
						form.DialogResult = DialogResult.No;
			};
			dialogs.Start();
		}

		public void Dispose()
		{
			designer.Manager.DisposeModuleInstances();
			dialogs.Dispose();
			// each test starts with the e-shops not yet through the conversion
			MoneyS5Designer.Run(MoneyS5Designer.DatabaseName, "DELETE FROM SVR_GARBAGE WHERE strKey LIKE N'MONEYS5CONVERTOR[_]%'");
		}

		/// <summary>The module's settings as a previous session saved them: the Money S5 database with SQL login, or none.</summary>
		void Store(bool withMoneyS5)
		{
			SqlSettingsProvider.SqlConfig = designer.Infrastructure.SQLConfig;
			MoneyS5ConnectorManagerSettings settings = new MoneyS5ConnectorManagerSettings();
			settings.Reload();
			settings.SQLServerName = withMoneyS5 ? MoneyS5Designer.Server : string.Empty;
			settings.SQLInstanceName = string.Empty;
			settings.SQLAuthorization = true;
			settings.SQLID = "inshop";
			settings.SQLPassword = "InShop-Test-1";
			settings.SQLDB = withMoneyS5 ? MoneyS5Designer.MoneyS5Database : string.Empty;
			settings.eShopGUID = MoneyS5Designer.Shop.ToLowerInvariant();
			settings.Save();
			designer.Infrastructure.SQLConfig.ApplyChanges();
		}

		/// <summary>Opens the module from its tree item, as the Designer's navigation tree does.</summary>
		ModuleControl Open()
		{
			IDesignerModule module = designer.Manager.GetModuleInfo(MoneyS5Designer.ModuleID).ModuleInstance;
			TreeItems tree = new TreeItems();
			module.CreateTreeItems(tree);
			TreeItemInfo item = tree.Items.Cast<TreeItemInfo>().Single();
			Assert.Equal(designer.Infrastructure.LanguageManager.GetString(4370), item.Text);
			Assert.True(designer.Manager.ShowModule(MoneyS5Designer.ModuleID, item));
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

		[Fact]
		public void OpeningTheModule_ListsTheMoneyS5EshopsAndAsksForTheConversionFirst()
		{
			Store(true);
			ModuleControl control = Open();

			ComboBox eshops = Find<ComboBox>(control, "cmbAgenda");
			Assert.Equal(new[] { "Hlavní e-shop (ESHOP)", "Velkoobchod (VO)" }, eshops.Items.Cast<object>().Select(i => eshops.GetItemText(i)).OrderBy(t => t));
			Assert.Equal("Hlavní e-shop (ESHOP)", eshops.Text);
			// the shop's price lists, each to be paired with one of the e-shop's price lists in Money S5
			DataGridView prices = Find<DataGridView>(control, "dgvPriceLists");
			Assert.NotEqual(0, prices.Rows.Count);
			Assert.Equal(new[] { "Akce", "Základní" }, prices.ContextMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).OrderBy(t => t));
			// a new shop has not been through the switch from the old connection yet
			SetupWarning warning = Find<SetupWarning>(control, "warningControl");
			Assert.True(warning.Visible);
			Assert.Equal(designer.Infrastructure.LanguageManager.GetString("Exchanges", "DataConnectorModuleLibrary.msgConvertRequired"), warning.Message);
			Assert.True(Tool(control, "tsbConvert").Enabled);
			Assert.False(Tool(control, "tsbImport").Enabled);
		}

		[Fact]
		public void SavedSettings_AreReadBackFromTheDatabase()
		{
			Store(true);
			ModuleControl control = Open();
			Find<CheckBox>(control, "chbImageProduct").Checked = true;
			Find<TextBox>(control, "tbFileDirectory2").Text = "/tmp/obrazky";
			ComboBox eshops = Find<ComboBox>(control, "cmbAgenda");
			eshops.SelectedIndex = eshops.FindStringExact("Velkoobchod (VO)");
			ToolStripItem save = Tool(control, "btnSaveChanges");
			Assert.True(save.Enabled);
			save.PerformClick();
			Assert.False(save.Enabled);

			// another session of the same user reads the stored values
			SQLConfig sqlConfig = new SQLConfig(designer.Infrastructure.DbEngine);
			sqlConfig.AccountID = designer.Infrastructure.SQLConfig.AccountID;
			sqlConfig.LoadConfig();
			SqlSettingsProvider.SqlConfig = sqlConfig;
			MoneyS5ConnectorManagerSettings settings = new MoneyS5ConnectorManagerSettings();
			settings.Reload();
			SqlSettingsProvider.SqlConfig = designer.Infrastructure.SQLConfig;
			Assert.True(settings.ImportProductImg);
			Assert.Equal("/tmp/obrazky", settings.SourceFileLocationImgProduct);
			Assert.Equal("E5E5E5E5-0000-4000-8000-000000000002", settings.eShopGUID.ToUpperInvariant());
			Assert.Equal("Velkoobchod (VO)", settings.eShopName);
			Assert.Equal(MoneyS5Designer.MoneyS5Database, settings.SQLDB);
		}

		[Fact]
		public void WithoutTheMoneyS5Database_NothingRunsUntilTheTestedConnectionListsItsEshops()
		{
			Store(false);
			ModuleControl control = Open();

			ComboBox eshops = Find<ComboBox>(control, "cmbAgenda");
			Assert.Equal(0, eshops.Items.Count);
			SetupWarning warning = Find<SetupWarning>(control, "warningControl");
			Assert.True(warning.Visible);
			Assert.Equal(designer.Infrastructure.LanguageManager.GetString("Exchanges", "MoneyS5ConnectorModule.msgMainSetupMissing"), warning.Message);
			Assert.False(Tool(control, "tsbImport").Enabled);
			Assert.False(Tool(control, "tsbExport").Enabled);
			Assert.False(Tool(control, "tsbConvert").Enabled);

			// the user enters the server and, first, the shop's own database: no Money S5 database, refused
			Find<TextBox>(control, "tbServerName").Text = MoneyS5Designer.Server;
			Find<TextBox>(control, "tbDatabase").Text = MoneyS5Designer.DatabaseName;
			Find<Button>(control, "btnTestJetsoftMoney").PerformClick();
			Assert.Equal(0, eshops.Items.Count);
			Assert.False(Tool(control, "tsbConvert").Enabled);

			// then the Money S5 database
			Find<TextBox>(control, "tbDatabase").Text = MoneyS5Designer.MoneyS5Database;
			Find<Button>(control, "btnTestJetsoftMoney").PerformClick();
			Assert.Equal(2, eshops.Items.Count);
			Assert.Equal("Hlavní e-shop (ESHOP)", eshops.Text);
			Assert.Equal(designer.Infrastructure.LanguageManager.GetString("Exchanges", "DataConnectorModuleLibrary.msgConvertRequired"), warning.Message);
			Assert.True(Tool(control, "tsbConvert").Enabled);
			Assert.True(Tool(control, "btnSaveChanges").Enabled);
		}

		[Fact]
		public void ConversionAnsweredAsNotUsed_EnablesTheExchangesOfThatEshop()
		{
			Store(true);
			ModuleControl control = Open();
			ComboBox eshops = Find<ComboBox>(control, "cmbAgenda");
			eshops.SelectedIndex = eshops.FindStringExact("Velkoobchod (VO)");
			Assert.False(Tool(control, "tsbImport").Enabled);

			AnswerConversionNotUsed(control);

			Assert.False(Find<SetupWarning>(control, "warningControl").Visible);
			Assert.True(Tool(control, "tsbImport").Enabled);
			Assert.True(Tool(control, "tsbExport").Enabled);
		}

		/// <summary>The user in the conversion wizard: the old connection was not used, then Next to its end (the conversion page is
		/// skipped). A wizard still open after a minute is closed and the test fails.</summary>
		static void AnswerConversionNotUsed(ModuleControl control)
		{
			DateTime deadline = DateTime.Now.AddMinutes(1);
			bool late = false;
			using (Timer user = new Timer())
			{
				user.Interval = 200;
				user.Tick += delegate
				{
					foreach (DataConvertorForm form in Application.OpenForms.OfType<DataConvertorForm>().ToArray())
					{
						if (DateTime.Now > deadline)
						{
							if (late)
								form.Dispose();
							late = true;
							form.DialogResult = DialogResult.Cancel;
							continue;
						}
						Find<RadioButton>(form, "rbNotUsed").Checked = true;
						form.MoveToNextStep();
					}
				};
				user.Start();
				Tool(control, "tsbConvert").PerformClick();
			}
			Assert.False(late, "the conversion wizard did not end");
		}

		/// <summary>The shop's products of the given codes: code, VAT rate and end price without and with VAT, one line each.</summary>
		static string Products(params string[] codes)
		{
			using (SqlConnection connection = new SqlConnection(MoneyS5Designer.ConnectionString(MoneyS5Designer.DatabaseName)))
			using (SqlCommand command = new SqlCommand(@"SELECT PB.strCatalogueNumber + N' ' + ISNULL(V.strExternalID, N'-') + N' ' + ISNULL(CAST(CAST(PR.numValue AS decimal(18, 2)) AS nvarchar(30)), N'-') + N' ' + ISNULL(CAST(CAST(PR.numValueWithVat AS decimal(18, 2)) AS nvarchar(30)), N'-')
FROM Product P JOIN ProductBase PB ON PB.intIDProductBase = P.intIDProductBase
LEFT JOIN VATRate VR ON VR.intIDVATRate = P.intIDVATRate LEFT JOIN ISObject V ON V.intIDISObject = VR.intIDISObject
LEFT JOIN Price PR ON PR.intIDProduct = P.intIDProduct
WHERE PB.strCatalogueNumber IN (@c0, @c1, @c2) ORDER BY 1", connection))
			{
				for (int i = 0; i < 3; i++)
					command.Parameters.AddWithValue("@c" + i, i < codes.Length ? codes[i] : string.Empty);
				connection.Open();
				using (SqlDataReader reader = command.ExecuteReader())
				{
					string lines = string.Empty;
					while (reader.Read())
						lines += reader.GetString(0) + "\n";
					return lines;
				}
			}
		}

		[Fact]
		public void ImportRunFromTheModule_BringsTheEshopsArticlesWithPricesAndMappedVatRatesIntoTheShopsProducts()
		{
			Store(true);
			ModuleControl control = Open();
			// the user pairs the shop's VAT rates with Money S5's rates on the module's VAT page and saves
			foreach (DataGridViewRow row in Find<DataGridView>(control, "dgvVatRates").Rows)
				row.Cells[1].Value = row.Cells[0].Value.ToString() == "Základní sazba" ? "21" : "12";
			Tool(control, "btnSaveChanges").PerformClick();
			AnswerConversionNotUsed(control);
			designer.Manager.DisposeModuleInstances();
			MoneyS5Designer.Run(MoneyS5Designer.MoneyS5Database, @"INSERT INTO S5_Artikl (ID, Kod, Nazev, Popis, SazbaDPH, DodaciLhuta, Zmeneno) VALUES
	('A0000000-0000-4000-8000-000000000001', N'STUL-01', N'Dubový stůl', N'Masiv', 21, N'3 dny', '2024-03-01T10:00:00'),
	('A0000000-0000-4000-8000-000000000002', N'KNIHA-02', N'Kniha o dřevě', NULL, 12, NULL, '2024-03-01T10:00:00'),
	('A0000000-0000-4000-8000-000000000003', N'REGAL-03', N'Regál', NULL, 21, NULL, '2024-03-01T10:00:00')
INSERT INTO S5_ArtiklObchod (Artikl_ID, Obchod_ID, Cena) VALUES
	('A0000000-0000-4000-8000-000000000001', @shop, 12100),
	('A0000000-0000-4000-8000-000000000002', @shop, 448),
	('A0000000-0000-4000-8000-000000000003', 'E5E5E5E5-0000-4000-8000-000000000002', 3000)", new SqlParameter("@shop", MoneyS5Designer.Shop));

			string output = MoneyS5Designer.RunHost("import chbProducts");

			// the e-shop's two articles (not the other e-shop's) are the shop's products now, under their codes, with the
			// e-shop's prices (with VAT in Money S5) as end prices and the book at the reduced rate
			Assert.True(Products("STUL-01", "KNIHA-02", "REGAL-03") == "KNIHA-02 REDUCED 400.00 448.00\nSTUL-01 VATRATE_STANDARD 10000.00 12100.00\n", output + " " + Products("STUL-01", "KNIHA-02", "REGAL-03"));
			// "Katalog zboží → Výrobky" shows the price the web shop takes: its grid reads the end price of the product's end price
			// list, which is the profile's default price list, the web shop's
			Quaretix.InShop.BusinessLayer.Product table = designer.Infrastructure.BusinessCore.GetProduct("STUL-01");
			Assert.Equal(designer.Infrastructure.BusinessCore.PriceModule.IDDefaultPriceList, table.GetPriceListWithEndPrices());
			Assert.Equal(12100, table.EndPriceValueWithVat);
		}

		[Fact]
		public void AnotherRunInTheSameDesignerAfterAnImport_RunsAndEachRunsLogIsWritten()
		{
			Store(true);
			AnswerConversionNotUsed(Open());
			designer.Manager.DisposeModuleInstances();

			string output = MoneyS5Designer.RunHost("import chbProducts import chbProducts");

			// both runs end with success, and each run's folder holds its protocol (the module's log page files the folders
			// under their month)
			string[] lines = output.Split('\n');
			Assert.True(lines.Count(l => l.StartsWith("result=SUCCESS")) == 2, output);
			string[] logs = lines.Where(l => l.StartsWith("log=")).Select(l => l.Substring(4).Trim().Replace('\\', '/')).ToArray();
			Assert.True(logs.Length == 2, output);
			string[] protocols = System.IO.Directory.GetFiles(System.IO.Path.GetDirectoryName(logs[0]), "LogProtocol.xml", System.IO.SearchOption.AllDirectories);
			Assert.True(logs.All(l => protocols.Any(p => System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(p)) == System.IO.Path.GetFileName(l))), output);
		}

		/// <summary>The Money S5 ID of the shop's account of the user name: its external ID in Money S5's form.</summary>
		static string MoneyID(string userName)
		{
			using (SqlConnection connection = new SqlConnection(MoneyS5Designer.ConnectionString(MoneyS5Designer.DatabaseName)))
			using (SqlCommand command = new SqlCommand("SELECT I.[strExternalID] FROM [Account] A JOIN [ISObject] I ON I.[intIDISObject] = A.[intIDISObject] WHERE A.[strUsername] = @name", connection))
			{
				command.Parameters.AddWithValue("@name", userName);
				connection.Open();
				string id = ((string)command.ExecuteScalar()).ToUpperInvariant();
				return new Guid(id).ToString().ToUpperInvariant();
			}
		}

		[Fact]
		public void CustomerExportRunFromTheModule_StoresTheShopsCustomersInMoneyS5()
		{
			Store(true);
			AnswerConversionNotUsed(Open());
			designer.Manager.DisposeModuleInstances();

			string output = MoneyS5Designer.RunHost("export chbAccounts");
			// the shop's visitor account (GUEST) is no customer of Money S5's: the run has nothing refused
			Assert.True(output.Split('\n').Any(l => l.StartsWith("result=SUCCESS")), output);

			// the shop's two customers, each under its own ID, with the firm or the name and the contact address, through Money
			// S5's import procedure, in the e-shop's customers
			using (SqlConnection connection = new SqlConnection(MoneyS5Designer.ConnectionString(MoneyS5Designer.MoneyS5Database)))
			using (SqlCommand command = new SqlCommand("SELECT UPPER(CAST(ID AS nvarchar(40))) + N' ' + Nazev + N' ' + ISNULL(NULLIF(ICO, N''), N'-') + N', ' + Ulice + N', ' + Misto FROM S5JET_SCS5_ViewZakaznici WHERE GUIeShop = @shop AND Email LIKE N'%example.com' ORDER BY Nazev", connection))
			{
				command.Parameters.AddWithValue("@shop", MoneyS5Designer.Shop);
				connection.Open();
				string customers = string.Empty;
				using (SqlDataReader reader = command.ExecuteReader())
					while (reader.Read())
						customers += reader.GetString(0) + "\n";
				Assert.True(MoneyID("novak") + " Jan Novák -, Zahradní 12, Praha\n" + MoneyID("firma") + " Zahradnictví Malá s.r.o. 12345678, Polní 3, Brno\n" == customers, output + customers);
			}
		}

		/// <summary>The shop code of the shop's payment or delivery method (table) the user finds by its name in the module's mapping.</summary>
		static string ShopMethod(string table, string name)
		{
			using (SqlConnection connection = new SqlConnection(MoneyS5Designer.ConnectionString(MoneyS5Designer.DatabaseName)))
			using (SqlCommand command = new SqlCommand("SELECT I.[strExternalID] FROM [" + table + "] M JOIN [ISObject] I ON I.[intIDISObject] = M.[intIDISObject] JOIN [LanguageAttrs] L ON L.[intIDLanguageDependant] = M.[intIDLanguageDependant] WHERE L.[strName] = @name", connection))
			{
				command.Parameters.AddWithValue("@name", name);
				connection.Open();
				return (string)command.ExecuteScalar();
			}
		}

		[Fact]
		public void OrderExportRunFromTheModule_StoresTheShopsOrderInMoneyS5()
		{
			Store(true);
			AnswerConversionNotUsed(Open());
			designer.Manager.DisposeModuleInstances();
			// the shop's bank transfer and Česká pošta mapped to Money S5's payment and delivery, as the user maps them in the module
			MoneyS5ConnectorManagerSettings settings = new MoneyS5ConnectorManagerSettings();
			settings.Reload();
			settings.PaymentsMapping = new System.Collections.Generic.List<string> { ShopMethod("PaymentMethod", "Bankovní převod") + "@b0b0b0b0-0000-4000-8000-000000000002" };
			settings.DeliveryMethodsMapping = new System.Collections.Generic.List<string> { ShopMethod("DeliveryMethod", "Česká pošta") + "@d0d0d0d0-0000-4000-8000-000000000002" };
			settings.Save();
			designer.Infrastructure.SQLConfig.ApplyChanges();
			// its item, the shop's garden shears, is an article of Money S5's
			MoneyS5Designer.Run(MoneyS5Designer.MoneyS5Database, @"IF NOT EXISTS (SELECT ID FROM S5_Artikl WHERE Kod = N'NUZ-01')
INSERT INTO S5_Artikl (ID, Kod, Nazev, SazbaDPH, Zmeneno) VALUES ('A0000000-0000-4000-8000-000000000011', N'NUZ-01', N'Zahradní nůžky', 21, '2024-03-01T10:00:00')");

			string output = MoneyS5Designer.RunHost("export chbOrders");

			// Money S5's import procedure stored it as a received order of the e-shop, under the order's and the customer's IDs, with its delivery address
			// and the e-shop's pair of its delivery and payment
			using (SqlConnection connection = new SqlConnection(MoneyS5Designer.ConnectionString(MoneyS5Designer.MoneyS5Database)))
			using (SqlCommand command = new SqlCommand("SELECT UPPER(CAST(ID AS nvarchar(40)) + N' ' + CAST(Odberatel_ID AS nvarchar(40))) + N' ' + Jmeno + N', ' + Misto + N' ' + ISNULL(UPPER(CAST(DopravaPlatba_ID AS nvarchar(40))), N'-') FROM S5_ObjednavkaPrijata WHERE Obchod_ID = @shop AND CisloObjednavky = N'00001'", connection))
			{
				command.Parameters.AddWithValue("@shop", MoneyS5Designer.Shop);
				connection.Open();
				Assert.True("0D0E0000-0000-4000-8000-000000000001 " + MoneyID("novak") + " Jan Novák, Praha DB000000-0000-4000-8000-000000000002" == Convert.ToString(command.ExecuteScalar()), output);
				command.CommandText = "SELECT P.Nazev + N' ' + CAST(CAST(P.Mnozstvi AS int) AS nvarchar(10)) FROM S5_ObjednavkaPrijataPolozka P JOIN S5_ObjednavkaPrijata O ON O.ID = P.Objednavka_ID WHERE O.Obchod_ID = @shop AND O.CisloObjednavky = N'00001'";
				Assert.True("Zahradní nůžky 1" == Convert.ToString(command.ExecuteScalar()), output);
			}
		}
	}
}
