using System;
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

			// the user enters the database and tests the connection
			Find<TextBox>(control, "tbServerName").Text = MoneyS5Designer.Server;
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

			// the user in the conversion wizard: the old connection was not used, then Next to its end (the conversion page is skipped)
			using (Timer user = new Timer())
			{
				user.Interval = 200;
				user.Tick += delegate
				{
					foreach (DataConvertorForm form in Application.OpenForms.OfType<DataConvertorForm>().ToArray())
					{
						Find<RadioButton>(form, "rbNotUsed").Checked = true;
						form.MoveToNextStep();
					}
				};
				user.Start();
				Tool(control, "tsbConvert").PerformClick();
			}

			Assert.False(Find<SetupWarning>(control, "warningControl").Visible);
			Assert.True(Tool(control, "tsbImport").Enabled);
			Assert.True(Tool(control, "tsbExport").Enabled);
		}
	}
}
