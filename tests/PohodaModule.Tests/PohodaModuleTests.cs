using System;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;
using Quaretix.InShop.Designer.Modules.Menu;
using Xunit;

namespace InShop.Tests.PohodaModule
{
	/// <summary>
	/// The Pohoda connector agenda (Quaretix.InShop.Designer.Modules.PohodaConnectorModule): its tree item, the connector settings it shows and saves (read by the
	/// connector manager the exchange and the scheduled tasks use), the accounting units it reads from the
	/// accounting program (the stand-in, installed with its PhDir.ini and one accounting unit), a run refused
	/// while the settings are incomplete, and the imports and exports its toolbar runs with what the user ticks
	/// in the exchange wizard.
	/// </summary>
	[Collection("Designer")]
	public class PohodaModuleTests : IDisposable
	{
		const string Unit = "StwPh_12345678_2024";
		readonly string program;
		readonly string appPath;

		public PohodaModuleTests() : this(Path.Combine(Path.GetTempPath(), "pohoda_" + Guid.NewGuid().ToString("N")))
		{
			string data = Directory.CreateDirectory(Path.Combine(program, "Data")).FullName;
			Directory.CreateDirectory(Path.Combine(program, "Log"));
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PohodaStandIn.exe"), appPath);
			File.WriteAllText(Path.Combine(program, "PhDir.ini"), string.Format("[Dirs]\r\nData=\"{0}\"\r\nLog=\"{1}\"\r\n", data, Path.Combine(program, "Log")));
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", Unit + ".xml"), Path.Combine(data, Unit + ".xml"));
			// no accounting units read from the program on this machine yet
			File.Delete(Path.Combine(DataConnectorDeployer.GetDocumentRootFolder(typeof(Quaretix.InShop.PohodaConnectors.PohodaConnector)), "ListAccountingUnit.xml"));
		}

		/// <summary>The folder of the program the test installs.</summary>
		PohodaModuleTests(string program)
		{
			this.program = program;
			appPath = Path.Combine(program, "PohodaStandIn.exe");
		}

		public void Dispose()
		{
			Directory.Delete(program, true);
			// the program goes with its accounting unit: the next test's shop is paired with none of its records
			Scalar("DELETE FROM [DataConnectorRelationDatabase] WHERE [ConnectorName] = N'PohodaConnector'");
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
				s.AddressFromTo = Quaretix.InShop.PohodaConnectors.CustomerImportExportAddressFromTo.ContactAddress;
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
				Assert.Equal("Propojení s účetnictvím Pohoda", Find<Control>(control, "tpHeadLine").Text);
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

		/// <summary>
		/// Runs the exchange a toolbar button starts in its wizard to the end: on the wizard's choice page the user ticks
		/// only what to move (all of it) and presses "Další"; the result the run page shows.
		/// </summary>
		static string Run(UserControl control, string button, string choice)
		{
			return Answer<Quaretix.InShop.Designer.Modules.WizardModule.DefaultWizard>(() => Tool(control, button).PerformClick(), w =>
			{
				Control page = (Control)w.CurrentPage;
				if (page.GetType().Name.StartsWith("SettingFor"))
				{
					// the page shows the previous run's choice
					foreach (CheckBox box in page.Controls.OfType<CheckBox>())
						box.Checked = box.Name == choice;
					Find<Button>(w, "btnNext").PerformClick();
					return null;
				}
				Control result = w.Controls.Find("ActionResult", true).FirstOrDefault();
				if (result == null || !result.Visible)
					return null;
				w.Close();
				return result.Controls["lblResult"].Text + " " + result.Controls["txbDetail"].Text;
			});
		}

		/// <summary>
		/// The test host's run (PohodaModuleTestHost, its exe folder's ..\languages the exchange's texts): the agenda
		/// opened over the stored settings, the accounting unit read from the program first (no exchange starts without
		/// it), and the run the toolbar button starts with the given choice taken to its end.
		/// </summary>
		public static string HostRun(string button, string choice)
		{
			using (Designer designer = new Designer())
			{
				UserControl control = Open(designer);
				Answer<Form>(() => Find<Button>(control, "btnLoadListAccountingUnit").PerformClick(), f =>
				{
					if (!Find<Button>(f, "btnClose").Enabled)
						return null;
					f.Close();
					return "";
				});
				return Run(control, button, choice);
			}
		}

		/// <summary>The run of a toolbar button with the choice ticked in its wizard in the test host; what the host printed.</summary>
		static string Host(string button, string choice)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(ShopDatabase.TestDir, "bin", "PohodaModuleTestHost.exe") + "\" " + button + " " + choice);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.EnvironmentVariables["MONO_IOMAP"] = "all";
			using (Process host = Process.Start(start))
			{
				System.Threading.Tasks.Task<string> output = host.StandardOutput.ReadToEndAsync();
				if (!host.WaitForExit(240000))
					host.Kill();
				return output.Result;
			}
		}

		static object Scalar(string sql, params System.Data.SqlClient.SqlParameter[] parameters)
		{
			using (Quaretix.InShop.DatabaseLayer.DBEngine db = new Quaretix.InShop.DatabaseLayer.DBEngine(ShopDatabase.ConnectionString(ShopDatabase.DatabaseName)))
				return db.ExecuteScalar(System.Data.CommandType.Text, sql, parameters);
		}

		[Fact]
		public void ImportRunBringsTheProgramsStockItemsIntoTheCatalogue()
		{
			using (Designer designer = new Designer())
			{
				Installed(designer);
				Store(designer, s => s.VatRateMapping = new System.Collections.Generic.List<string> { ((Quaretix.InShop.BusinessLayer.ISObjectBase)designer.Infrastructure.BusinessCore.GetVatRates()[0]).UniqueID + "@high" });
			}
			string output = Host("tsbImport", "chbProducts");
			// the stock item with its count and the internet flag as the shop's product
			Assert.True(1 == Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Product] P INNER JOIN [ProductBase] B ON B.[intIDProductBase] = P.[intIDProductBase] "
				+ "WHERE B.[strCatalogueNumber] = N'STUL-01' AND P.[numAmountInStore] = 5 AND P.[bitHidden] = 0")), output);
			// with its name, in the texts of its product base
			Assert.True(1 == Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [ProductBaseLangAttrs] L INNER JOIN [ProductBase] B ON B.[intIDProductBase] = L.[intIDProductBase] "
				+ "WHERE B.[strCatalogueNumber] = N'STUL-01' AND L.[strName] = N'Jídelní stůl'")), output);
			// with its selling price, with VAT as the program keeps it, as the product's price
			Assert.True(12100 == Convert.ToDouble(Scalar("SELECT PR.[numValueWithVat] FROM [Price] PR INNER JOIN [Product] P ON P.[intIDProduct] = PR.[intIDProduct] "
				+ "INNER JOIN [ProductBase] B ON B.[intIDProductBase] = P.[intIDProductBase] WHERE B.[strCatalogueNumber] = @code", new System.Data.SqlClient.SqlParameter("@code", "STUL-01"))), output);
			// no parent category chosen on the screen, the program's unit without categories: nothing went wrong
			Assert.StartsWith("result=ES: SUCCESS", output);
		}

		[Fact]
		public void CustomerImportRunBringsTheProgramsAddressBookIntoTheShopsCustomers()
		{
			using (Designer designer = new Designer())
				Installed(designer);
			// the shop's customers (novak, firma) handed to the address book first
			Host("tsbExport", "chbAccounts");
			string output = Host("tsbImport", "chbAccounts");
			// they keep their user names; the program's own entry gets a new one
			foreach (string name in new[] { "novak", "firma", "svoboda@kancelarplus.cz.1" })
				Assert.True(1 == Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Account] WHERE [strUsername] = @name", new System.Data.SqlClient.SqlParameter("@name", name))), name + " " + output);
			// the address book entry is a customer of the shop now, with its address
			Assert.True(1 == Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Account] A INNER JOIN [Subject] S ON S.[intIDSubject] = A.[intIDSubject] "
				+ "INNER JOIN [Address] AD ON AD.[intIDAddress] = S.[intIDContactAddress] WHERE AD.[strFirmName] = N'Kancelář Plus a.s.' "
				+ "AND AD.[strSurname] = N'Svoboda' AND AD.[strCity] = N'Brno' AND AD.[strStreet] = N'Masarykova' AND AD.[strStreetNo] = N'25'")), output);
			Assert.StartsWith("result=ES: SUCCESS", output);
		}

		[Fact]
		public void WrongPasswordIsRefusedByTheProgram()
		{
			using (Designer designer = new Designer())
			{
				Installed(designer);
				Store(designer, s => s.Password = "spatne");
			}
			int customers = Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Account]"));
			string output = Host("tsbImport", "chbAccounts");
			// no accounting unit is read and nothing moves
			Assert.True(customers == Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Account]")), output);
			Assert.DoesNotContain("SUCCESS", output);
		}

		[Fact]
		public void CustomerExportRunWithAnAddressTheProgramRefusesEndsWithErrors()
		{
			string refused;
			using (Designer designer = new Designer())
			{
				// a customer registered with his address but without a name (the program's address book wants a firm or a name)
				Quaretix.InShop.BusinessLayer.Account account = designer.Infrastructure.BusinessCore.CreateAccount();
				account.AccountRole = designer.Infrastructure.BusinessCore.GetRole(Quaretix.InShop.BusinessLayer.EnumRole.CUSTOMER);
				account.RegistrationDate = DateTime.Now;
				account.Username = "bezjmena";
				account.Password = "heslo";
				Quaretix.InShop.BusinessLayer.Address address = account.CreateNewSubject().CreateNewContactAddress();
				address.Street = "Dlouhá";
				address.City = "Opava";
				account.Save();
				refused = account.UniqueID;
				Installed(designer);
			}
			string output = Host("tsbExport", "chbAccounts");
			Assert.StartsWith("result=ES: WITHERRORS", output);
			// the refused customer is not recorded as handed over to the program
			Assert.True(0 == Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [DataConnectorRelationDatabase] WHERE [ConnectorName] = N'PohodaConnector' "
				+ "AND [RelationTable] = N'Customers' AND [InShopID] = @refused", new System.Data.SqlClient.SqlParameter("@refused", refused))), output);
		}

		[Fact]
		public void CustomerExportRunHandsTheShopsCustomerToTheProgram()
		{
			using (Designer designer = new Designer())
			{
				// a customer registered in the shop, as the customers' agenda (Quaretix.InShop.Designer.Modules.Accounts) makes one
				Quaretix.InShop.BusinessLayer.Account account = designer.Infrastructure.BusinessCore.CreateAccount();
				account.AccountRole = designer.Infrastructure.BusinessCore.GetRole(Quaretix.InShop.BusinessLayer.EnumRole.CUSTOMER);
				account.RegistrationDate = DateTime.Now;
				account.Username = "dvorak";
				account.Password = "heslo";
				Quaretix.InShop.BusinessLayer.Address address = account.CreateNewSubject().CreateNewContactAddress();
				address.FirstName = "Tomáš";
				address.Surname = "Dvořák";
				address.Street = "Hlavní";
				address.StreetNo = "7";
				address.City = "Olomouc";
				account.Save();
				Installed(designer);
			}
			string output = Host("tsbExport", "chbAccounts");
			// the program's address book holds the shop's customer with his address
			XmlDocument agenda = new XmlDocument();
			agenda.Load(Path.Combine(program, "Data", Unit + ".xml"));
			Assert.True(agenda.SelectNodes("//*[local-name()='addressbookHeader'][.//*[local-name()='name']='Tomáš Dvořák']"
				+ "[.//*[local-name()='city']='Olomouc'][.//*[local-name()='street']='Hlavní 7']").Count == 1, output);
		}

		/// <summary>
		/// The first order of a new shop, placed by its customer and paid by the shop's bank transfer (the payment
		/// method the user picks by its name in the agenda's payments, and the VAT rate, mapped to the program's); the
		/// agenda over the program.
		/// </summary>
		void ShopsOrder()
		{
			string transfer = (string)Scalar("SELECT I.[strExternalID] FROM [PaymentMethod] P INNER JOIN [ISObject] I ON I.[intIDISObject] = P.[intIDISObject]"
				+ " INNER JOIN [LanguageAttrs] L ON L.[intIDLanguageDependant] = P.[intIDLanguageDependant] WHERE L.[strName] = N'Bankovní převod'");
			using (Designer designer = new Designer())
			{
				Installed(designer);
				Store(designer, s =>
				{
					s.PaymentsMapping = new System.Collections.Generic.List<string> { transfer + "@Příkazem" };
					s.VatRateMapping = new System.Collections.Generic.List<string> { "VATRATE_STANDARD@high" };
				});
			}
		}

		XmlNode AgendasOrder(XmlDocument agenda)
		{
			agenda.Load(Path.Combine(program, "Data", Unit + ".xml"));
			return agenda.SelectSingleNode("//*[local-name()='orderHeader'][*[local-name()='numberOrder']='00001']");
		}

		[Fact]
		public void OrderExportRunHandsTheShopsOrderToTheProgram()
		{
			ShopsOrder();
			string output = Host("tsbExport", "chbOrders");
			// the program's agenda holds the shop's order as a received order of its customer, paid by transfer order
			XmlNode order = AgendasOrder(new XmlDocument());
			Assert.True(order != null, output);
			Assert.Equal("Jan Novák, Praha, Příkazem", order.SelectSingleNode(".//*[local-name()='partnerIdentity']//*[local-name()='name']").InnerText + ", "
				+ order.SelectSingleNode(".//*[local-name()='partnerIdentity']//*[local-name()='city']").InnerText + ", " + order.SelectSingleNode("*[local-name()='paymentType']").InnerText);
			Assert.StartsWith("result=ES: SUCCESS", output);
		}

		[Fact]
		public void OrderImportRunBringsTheProgramsSettlementOfTheShopsOrderBack()
		{
			ShopsOrder();
			string output = Host("tsbExport", "chbOrders");
			// the accountant settles the order the shop handed over
			XmlDocument agenda = new XmlDocument();
			XmlNode order = AgendasOrder(agenda);
			Assert.True(order != null, output);
			order.SelectSingleNode("*[local-name()='isExecuted']").InnerText = "true";
			agenda.Save(Path.Combine(program, "Data", Unit + ".xml"));
			output = Host("tsbImport", "chbOrders");
			// the shop's order is finished
			Assert.True(8 == Convert.ToInt32(Scalar("SELECT [intOrderState] FROM [Order] WHERE [strDocumentNumber] = N'00001'")), output);
			Assert.StartsWith("result=ES: SUCCESS", output);
		}
	}
}
