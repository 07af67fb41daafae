using System;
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
	/// MoneyModuleTestHost import|export: the Designer with the Money S3 module over the database INSHOP_MONEY_DB, the
	/// module's settings as a previous session saved them (Money, agenda ABC, year 2024, the switch from the old
	/// connection done), then the module's Import or Export button, the user ticking the customers in the wizard and
	/// waiting for the run page's result. Prints result=.
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			try
			{
				bool import = args[0] == "import";
				// the exchange control's texts (<root>\languages, the root being the parent of this program's folder)
				string languages = Path.Combine(Path.GetDirectoryName(MoneyDesignerFixture.TestDir), "languages");
				Directory.CreateDirectory(languages);
				File.Copy(Path.Combine(MoneyDesignerFixture.OutDir, "Languages", "Czech.dll"), Path.Combine(languages, "Czech.dll"), true);
				MoneyDesignerFixture designer = new MoneyDesignerFixture();
				DesignerInfrastructure infrastructure = designer.Infrastructure;
				SqlSettingsProvider.SqlConfig = infrastructure.SQLConfig;
				MoneyConnectorManagerSettings settings = new MoneyConnectorManagerSettings();
				settings.Reload();
				settings.MoneyAppPath = designer.MoneyAppPath;
				settings.MoneyAgend = "ABC";
				settings.MoneyYear = "2024";
				settings.Save();
				infrastructure.SQLConfig.ApplyChanges();
				MoneyConnectorConvertor convertor = (MoneyConnectorConvertor)new MoneyConnectorManager(infrastructure).Convertor;
				convertor.Agenda = "ABC";
				convertor.MarkAsConvert();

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
							((CheckBox)page.Controls.Find("chbAccounts", true).Single()).Checked = true;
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
				ToolStrip tools = ((Control)module.ClientInstance).Controls.Find("toolStrip1", true).Cast<ToolStrip>().Single();
				tools.Items.Cast<ToolStripItem>().Single(i => i.Name == (import ? "tsbImport" : "tsbExport")).PerformClick();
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
