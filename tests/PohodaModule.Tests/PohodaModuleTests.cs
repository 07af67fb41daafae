using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.Designer.Modules.Menu;
using Xunit;

namespace InShop.Tests.PohodaModule
{
	/// <summary>
	/// The Pohoda connector agenda (085): its tree item, the connector settings it shows and saves (read by the
	/// connector manager the exchange and the scheduled tasks use), the accounting units it reads from the
	/// accounting program (the stand-in, installed with its PhDir.ini and one accounting unit) and a run refused
	/// while the settings are incomplete.
	/// </summary>
	[Collection("Designer")]
	public class PohodaModuleTests : IDisposable
	{
		const string Unit = "StwPh_12345678_2024";
		readonly string program = Path.Combine(Path.GetTempPath(), "pohoda_" + Guid.NewGuid().ToString("N"));
		readonly string appPath;

		public PohodaModuleTests()
		{
			string data = Directory.CreateDirectory(Path.Combine(program, "Data")).FullName;
			Directory.CreateDirectory(Path.Combine(program, "Log"));
			appPath = Path.Combine(program, "PohodaStandIn.exe");
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PohodaStandIn.exe"), appPath);
			File.WriteAllText(Path.Combine(program, "PhDir.ini"), string.Format("[Dirs]\r\nData=\"{0}\"\r\nLog=\"{1}\"\r\n", data, Path.Combine(program, "Log")));
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", Unit + ".xml"), Path.Combine(data, Unit + ".xml"));
			// no accounting units read from the program on this machine yet
			File.Delete(Path.Combine(DataConnectorDeployer.GetDocumentRootFolder(typeof(Quaretix.InShop.PohodaConnectors.PohodaConnector)), "ListAccountingUnit.xml"));
		}

		public void Dispose()
		{
			Directory.Delete(program, true);
		}

		/// <summary>The settings the agenda starts from, stored for the administrator as the Designer stores them.</summary>
		static void Store(Designer designer, Action<PohodaConnectorManagerSettings> change)
		{
			SqlSettingsProvider.SqlConfig = designer.Infrastructure.SQLConfig;
			PohodaConnectorManagerSettings settings = new PohodaConnectorManagerSettings();
			settings.Reload();
			change(settings);
			settings.Save();
			designer.Infrastructure.SQLConfig.ApplyChanges();
		}

		void Installed(Designer designer)
		{
			Store(designer, s =>
			{
				s.ShowInfoForm = false;
				s.AppPath = appPath;
				s.User = "Admin";
				s.Password = "tajne";
				s.HomeCurrency = "CZK";
				s.ProductImportRequestType = Quaretix.InShop.PohodaConnectors.ProductImportRequestTypes.PLU;
				s.ProductImportRequestValue = "1";
				s.DataFile = Unit + ".mdb";
			});
		}

		static UserControl Open(Designer designer)
		{
			TreeItemInfo item = designer.Manager.TreeItems.Items.Single(i => i.Text == "Pohoda");
			// among the economic systems, beside the two Money connectors
			Assert.Equal(100501, item.ParentItemID);
			return designer.Open(item);
		}

		static T Find<T>(Control control, string name) where T : Control
		{
			return (T)control.Controls.Find(name, true).Single();
		}

		static ToolStripItem Tool(Control control, string name)
		{
			return Find<ToolStrip>(control, "toolStrip1").Items[name];
		}

		/// <summary>Answers the modal window of type T the action opens (an answer of null waits for the window to change).</summary>
		static string Answer<T>(Action action, Func<T, string> answer) where T : Form
		{
			string seen = null;
			Form[] before = Application.OpenForms.Cast<Form>().ToArray();
			Timer timer = new Timer() { Interval = 200 };
			timer.Tick += delegate
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !before.Contains(f));
				if (form != null && seen == null)
					seen = answer(form);
			};
			timer.Start();
			try { action(); }
			finally { timer.Dispose(); }
			return seen;
		}

		[Fact]
		public void AgendaOpensFromItsTreeItemWithTheStoredConnection()
		{
			using (Designer designer = new Designer())
			{
				Installed(designer);
				UserControl control = Open(designer);
				Assert.Same(designer.ClientPanel, control.Parent);
				Assert.Equal("Nastavení modulu", Find<Control>(control, "tpHeadLine").Text);
				Assert.Equal("Admin", Find<TextBox>(control, "txbUserName").Text);
				Assert.Equal("CZK", Find<TextBox>(control, "txbExternalHomeCurrency").Text);
				// no accounting unit read from the program yet: no exchange can start
				Assert.False(Tool(control, "tsbExport").Enabled);
				Assert.False(Tool(control, "btnSaveChanges").Enabled);
			}
		}

		[Fact]
		public void SettingsChangedInTheAgendaAreSavedForTheConnector()
		{
			using (Designer designer = new Designer())
			{
				Installed(designer);
				UserControl control = Open(designer);
				Find<TextBox>(control, "txbUserName").Text = "Účetní";
				Find<CheckBox>(control, "chbSurnameToCompaneyName").Checked = true;
				Find<ComboBox>(control, "cmbAddress").SelectedIndex = 1;
				Assert.True(Tool(control, "btnSaveChanges").Enabled);
				Tool(control, "btnSaveChanges").PerformClick();
				Assert.False(Tool(control, "btnSaveChanges").Enabled);
			}
			using (Designer designer = new Designer())
			{
				// what the exchange and the scheduled Pohoda task read
				SqlSettingsProvider.SqlConfig = designer.Infrastructure.SQLConfig;
				PohodaConnectorManager manager = new PohodaConnectorManager(designer.Infrastructure);
				Assert.Equal("Účetní", manager.Settings.User);
				Assert.True(manager.Settings.SurnameToCompaneyName);
				Assert.Equal(Quaretix.InShop.PohodaConnectors.CustomerImportExportAddressFromTo.InvoiceAddress, manager.Settings.AddressFromTo);
				Assert.Equal("Účetní", Find<TextBox>(Open(designer), "txbUserName").Text);
			}
		}

		[Fact]
		public void AccountingUnitsAreReadFromTheProgramAndOneChosenEnablesTheExchange()
		{
			using (Designer designer = new Designer())
			{
				Installed(designer);
				UserControl control = Open(designer);
				// the load window closes itself when the program has answered; a failure stays shown
				string failure = Answer<Form>(() => Find<Button>(control, "btnLoadListAccountingUnit").PerformClick(), f =>
				{
					if (!Find<Button>(f, "btnClose").Enabled)
						return null;
					f.Close();
					return Find<Label>(f, "lblState").Text;
				});
				Assert.Null(failure);
				ComboBox units = Find<ComboBox>(control, "cmbListAccountingUnit");
				Assert.Equal(Unit + ".mdb", units.Items.Cast<PohodaAccountingUnit>().Single().DataFile);
				Assert.Equal(0, units.SelectedIndex);
				Assert.True(Tool(control, "tsbExport").Enabled);
			}
		}

		[Fact]
		public void RunIsRefusedWhileTheConnectionIsIncomplete()
		{
			using (Designer designer = new Designer())
			{
				Installed(designer);
				Store(designer, s => s.ProductImportRequestValue = "");
				UserControl control = Open(designer);
				// the message box of the refusal (its text is drawn, not a control's)
				string refused = Answer<Form>(() => Tool(control, "tsbImport").PerformClick(), f =>
				{
					System.Reflection.FieldInfo text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
					f.Close();
					return text != null ? (string)text.GetValue(f) : f.Text;
				});
				Assert.Empty(Application.OpenForms.OfType<Quaretix.InShop.Designer.Modules.WizardModule.DefaultWizard>());
				Assert.Contains("Není nastavena volba pro způsob načtení zboží", refused);
			}
		}
	}
}
