using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Designer.Modules.MoneyS5ConnectorModule;

namespace InShop.Tests.MoneyS5Module
{
	/// <summary>
	/// MoneyS5ModuleTestHost (import | export &lt;agenda check box&gt;)...: the Designer over the test's database (MoneyS5Designer.cs)
	/// with the Money S5 module opened from its tree item; for each job in turn, in the same Designer, Import or Export pressed,
	/// on the wizard's first page only the given agenda checked (chbProducts, chbAccounts, chbOrders) and Next pressed as the
	/// user does; prints result= (what the run page shows at its end), log= (its log folder) and dialog= lines.
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			try
			{
				MoneyS5Designer.TestDir = System.IO.Path.GetDirectoryName(System.IO.Path.GetDirectoryName(Application.ExecutablePath));
				MoneyS5Designer.Hosted = true;
				MoneyS5Designer designer = new MoneyS5Designer();
				IDesignerModule module = designer.Manager.GetModuleInfo(MoneyS5Designer.ModuleID).ModuleInstance;
				TreeItems tree = new TreeItems();
				module.CreateTreeItems(tree);
				designer.Manager.ShowModule(MoneyS5Designer.ModuleID, tree.Items.Cast<TreeItemInfo>().Single());
				Control control = module.ClientInstance;
				Application.DoEvents();

				for (int job = 0; job + 1 < args.Length; job += 2)
				{
					string agenda = args[job + 1];
					bool started = false;
					Timer user = new Timer();
					user.Interval = 200;
					user.Tick += delegate
					{
						foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToArray())
						{
							ExchangeWizard wizard = form as ExchangeWizard;
							if (wizard == null)
							{
								Console.WriteLine("dialog=" + form.Text + " " + string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
								form.DialogResult = DialogResult.No;
							}
							else if (!started)
							{
								foreach (string name in new[] { "chbProducts", "chbAccounts", "chbOrders", "chbOnlyChanges" })
									foreach (CheckBox box in wizard.Controls.Find(name, true))
										box.Checked = name == agenda;
								started = true;
								wizard.btnNext.PerformClick();
							}
							else
							{
								Control result = wizard.Controls.Find("lblResult", true).FirstOrDefault();
								if (result != null && wizard.CurrentPage.CanClose)
								{
									Console.WriteLine("result=" + result.Text.Replace(Environment.NewLine, " | "));
									foreach (ViewRunning page in wizard.Controls.Find("ViewRunning", true).OfType<ViewRunning>())
										Console.WriteLine("log=" + page.LogFolder);
									wizard.DialogResult = DialogResult.OK;
								}
							}
						}
					};
					user.Start();
					ToolStripItem button = control.Controls.Find("toolStrip1", true).Cast<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>())
						.Single(i => i.Name == (args[job] == "import" ? "tsbImport" : "tsbExport"));
					Console.WriteLine("enabled=" + button.Enabled);
					if (button.Enabled)
						button.PerformClick();
					user.Dispose();
				}
				designer.Dispose();
				return 0;
			}
			catch (Exception e)
			{
				Console.WriteLine("error=" + e.ToString().Replace(Environment.NewLine, " | "));
				return 1;
			}
		}
	}
}
