using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using Quaretix.InShop.DataExchange.DataConnectors.Money;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.MoneyConnectorModule;

namespace InShop.Tests.MoneyModules
{
	/// <summary>
	/// MoneyModuleTestHost import|export AGENDA YEAR PASSWORD [again]: the Designer with the Money S3 module over the
	/// database INSHOP_MONEY_DB. Without again: a new database and Money, the module's settings as a previous session
	/// saved them (Money, the agenda, its year and password, the VAT rates paired with Money's, the switch from the
	/// old connection done). With again: the Designer started again over them and the user typing the password into
	/// the module and saving. Then the module's Import or Export button, the user ticking every kind of data in the
	/// wizard and waiting for the run page's result. Prints result=.
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			try
			{
				bool import = args[0] == "import";
				bool again = args.Length > 4 && args[4] == "again";
				string password = args[3];
				// the exchange control's texts (<root>\languages, the root being the parent of this program's folder)
				string languages = Path.Combine(Path.GetDirectoryName(MoneyDesignerFixture.TestDir), "languages");
				Directory.CreateDirectory(languages);
				File.Copy(Path.Combine(MoneyDesignerFixture.OutDir, "Languages", "Czech.dll"), Path.Combine(languages, "Czech.dll"), true);
				MoneyDesignerFixture designer = new MoneyDesignerFixture(!again);
				DesignerInfrastructure infrastructure = designer.Infrastructure;
				if (!again)
				{
					SqlSettingsProvider.SqlConfig = infrastructure.SQLConfig;
					MoneyConnectorManagerSettings settings = new MoneyConnectorManagerSettings();
					settings.Reload();
					settings.MoneyAppPath = designer.MoneyAppPath;
					settings.MoneyAgend = args[1];
					settings.MoneyYear = args[2];
					settings.Password = password;
					settings.VatRateMapping = new List<string> { "VATRATE_STANDARD@21", "REDUCED@12" };
					settings.Save();
					infrastructure.SQLConfig.ApplyChanges();
					MoneyConnectorConvertor convertor = (MoneyConnectorConvertor)new MoneyConnectorManager(infrastructure).Convertor;
					convertor.Agenda = args[1];
					convertor.MarkAsConvert();
				}

				string result = null;
				Timer user = new Timer();
				user.Interval = 200;
				user.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					{
						ExchangeWizard wizard = form as ExchangeWizard;
						if (wizard == null)
						{
							if (form.Modal)
								form.DialogResult = form is InfoForm ? DialogResult.OK : DialogResult.Cancel;
						}
						else if (wizard.CurrentPage is SettingForImport || wizard.CurrentPage is SettingForExport)
						{
							Control page = (Control)wizard.CurrentPage;
							foreach (CheckBox box in page.Controls.OfType<CheckBox>())
								box.Checked = box.Name != "chbOnlyChanges";
							wizard.MoveToNextStep();
						}
						else if (wizard.CurrentPage is ViewRunning && wizard.CurrentPage.CanClose)
						{
							Label shown = (Label)((Control)wizard.CurrentPage).Controls.Find("lblResult", true).Single();
							if (shown.Parent != null && shown.Text.Length > 0)
							{
								result = shown.Text;
								wizard.DialogResult = DialogResult.OK;
							}
						}
					}
				};
				user.Start();

				IDesignerModule module = designer.Manager.GetModuleInfo(MoneyDesignerFixture.MoneyID).ModuleInstance;
				TreeItems tree = new TreeItems();
				module.CreateTreeItems(tree);
				designer.Manager.ShowModule(MoneyDesignerFixture.MoneyID, tree.Items.Cast<TreeItemInfo>().Single());
				Application.DoEvents();
				Control control = (Control)module.ClientInstance;
				ToolStripItem[] tools = control.Controls.Find("toolStrip1", true).Cast<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).ToArray();
				if (again)
				{
					control.Controls.Find("txbPassword", true).Single().Text = password;
					tools.Single(i => i.Name == "btnSaveChanges").PerformClick();
				}
				tools.Single(i => i.Name == (import ? "tsbImport" : "tsbExport")).PerformClick();
				Console.WriteLine("result=" + (result ?? string.Empty).Replace(Environment.NewLine, " | "));
				return 0;
			}
			catch (Exception exc)
			{
				Console.WriteLine("error=" + exc.ToString().Replace(Environment.NewLine, " | "));
				return 1;
			}
		}
	}
}
