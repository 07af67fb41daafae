using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Modules.Exchange;
using Quaretix.InShop.Designer.Modules.Menu;
using Quaretix.InShop.Misc.Configuration;
using EnumExchangeDirect = Quaretix.InShop.Designer.Modules.Exchange.EnumExchangeDirect;

namespace InShop.Tests.ExchangeModule
{
	/// <summary>
	/// ExchangeModuleTestHost &lt;database&gt; &lt;out folder&gt; &lt;work folder&gt; import &lt;csv file&gt; [&lt;object&gt;] | export &lt;folder&gt; |
	/// &lt;agenda&gt; &lt;1 upload / 2 download;www;ftp&gt;: the Designer with the Exchange module, then its import wizard for a
	/// CSV file (or a file of the given type) of VAT rates or of the given object (the built-in column definition; with an object, ">>" of its first
	/// column is pressed too), its export wizard of the VAT rates (or of the given object, as XML or the given file type, with the TXT
	/// format's separator of the given index) into a folder, the user's
	/// part played by pressing Next, or an agenda's exchange with the shop (its strip's "send/fetch all": the module's
	/// RunExchangeFromAgend, the exchange dialog confirmed; agenda SYNC: the exchange status page's button, with 1 / 2 its
	/// dialog's "Stažení dat ze serveru" / "Export dat na server" → Vše). Prints page=,
	/// dialog= and result= lines.
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			try
			{
				string root = Path.GetDirectoryName(Path.GetDirectoryName(Application.ExecutablePath));
				ExchangeDesigner designer = new ExchangeDesigner(args[0], args[1], Path.Combine(root, "Modules"), args[2]);
				Timer dialogs = new Timer();
				dialogs.Interval = 300;
				WizzForm wizard = new WizzForm();
				dialogs.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
						if (form != wizard && form != designer.Form && form.Visible)
						{
							Report("dialog", form.Text + ": " + Texts(form) + " " + string.Join(" ", form.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form))));
							form.Close();
						}
				};
				dialogs.Start();
				if (args[3] != "import" && args[3] != "export")
					return Synchronize(designer, dialogs, args[3], args[4].Split(';'), args[2]);
				wizard.ExchangeDirect = args[3] == "import" ? EnumExchangeDirect.IMPORT : EnumExchangeDirect.EXPORT;
				if (args[3] == "import")
				{
					wizard.ImportData.ExchangeName = args.Length > 5 ? args[5] : "VATRATE";
					wizard.ImportData.ImportFileType = args.Length > 6 ? (EnumExchangeFile)Enum.Parse(typeof(EnumExchangeFile), args[6]) : EnumExchangeFile.CSV;
				}
				else
				{
					wizard.ExportData.ExportXmlSchema = new XmlDocument();
					wizard.ExportData.ExportXmlSchema.AppendChild(wizard.ExportData.ExportXmlSchema.CreateElement("EXPORT"));
					wizard.ExportData.ExportName = args.Length > 5 ? args[5] : "VATRATE";
				}
				wizard.Show();
				wizard.Initialize();
				((Control)wizard.wizList[0]).Controls.Find("txFileName", true).Single().Text = args[4];
				if (args.Length > 6 && args[3] == "export")
					((ComboBox)((Control)wizard.wizList[0]).Controls.Find("cbExportType", true).Single()).SelectedIndex = (int)Enum.Parse(typeof(EnumExchangeFile), args[6]);
				if (args.Length > 7 && args[3] == "export")
					((ComboBox)((Control)wizard.wizList[0]).Controls.Find("cbColumnSeparator", true).Single()).SelectedIndex = int.Parse(args[7]);
				Control last = (Control)wizard.wizList[wizard.wizList.Count - 1];
				while (wizard.Cursor < wizard.wizList.Count - 1 && wizard.Visible)
				{
					int cursor = wizard.Cursor;
					Report("page", wizard.wizList[cursor].GetType().Name);
					if (wizard.wizList[cursor] is csvmapping && args.Length > 5)
					{
						// ">>" of the first column: the column's definition (closed by the dialog timer)
						DataGridView columns = (DataGridView)((Control)wizard.wizList[cursor]).Controls.Find("dgwCSVImport", true).Single();
						typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
							.Invoke(columns, new object[] { new DataGridViewCellEventArgs(csvmapping.BUTTON_COLUMN, 0) });
					}
					wizard.NextButton.PerformClick();
					ExchangeDesigner.WaitFor(() => true);
					if (wizard.Cursor == cursor)
						break;
					last = (Control)wizard.wizList[wizard.wizList.Count - 1];
				}
				Report("page", wizard.wizList[wizard.Cursor].GetType().Name);
				if (wizard.Cursor == wizard.wizList.Count - 1)
					ExchangeDesigner.WaitFor(() => last.Controls.OfType<ImportFinished>().Any() || last.Controls.OfType<ExportFinished>().Any() || !wizard.Visible);
				foreach (ImportFinished finished in last.Controls.OfType<ImportFinished>())
					Report("result", finished.ImportState);
				foreach (ExportFinished finished in last.Controls.OfType<ExportFinished>())
					Report("result", finished.Result);
				wizard.Close();
				designer.Dispose();
				return 0;
			}
			catch (Exception exc)
			{
				Report("error", exc.ToString().Replace(Environment.NewLine, " | "));
				return 1;
			}
		}

		static int Synchronize(ExchangeDesigner designer, Timer dialogs, string agenda, string[] method, string work)
		{
			// the shop's connection (the settings module's page): the shop server stand-in
			ConfigManager config = designer.Infrastructure.ConfigManager;
			config.WriteValue("Shop.Connection.0", "WWWAddress", method[1]);
			config.WriteValue("Shop.Connection.0", "FtpAddress", method[2]);
			config.WriteValue("Shop.Connection.0", "FtpIsEnabled", "1");
			config.WriteValue("Shop.Connection.0", "FtpUser", "inshopftp");
			config.WriteValue("Shop.Connection.0", "FtpPassword", "Ftp-Test-1");
			config.WriteValue("Shop.Connection.0", "ServerUser", "exchange");
			config.WriteValue("Shop.Connection.0", "ServerPassword", "Exchange-Test-1");
			config.WriteValue("Shop.Connection.0", "PassiveMode", "1");
			config.SaveConfig(Path.Combine(work, "Config", "config.xml"));
			TreeItems tree = new TreeItems();
			designer.Manager.GetModuleInfo(ExchangeDesigner.ExchangeID).ModuleInstance.CreateTreeItems(tree);
			designer.Manager.ShowModule(ExchangeDesigner.ExchangeID, tree.Items.Cast<TreeItemInfo>().Last());

			bool finished = false, started = false;
			System.Collections.Generic.HashSet<Form> handled = new System.Collections.Generic.HashSet<Form>();
			dialogs.Stop();
			dialogs = new Timer();
			dialogs.Interval = 300;
			dialogs.Tick += delegate
			{
				started |= Application.OpenForms.OfType<ExchangeForm>().Any();
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					if (form is ExchangeProps && form.Visible)
					{
						if (!handled.Add(form))
							continue;
						Report("dialog", form.GetType().Name);
						if (agenda == "SYNC" && method[0] != "0")
						{
							// "Stažení dat ze serveru" (1) or "Export dat na server" (2) → Vše, the agendas as offered and "Objednávky"
							((ComboBox)form.Controls.Find("cbExchType", true).Single()).SelectedIndex = int.Parse(method[0]);
							((RadioButton)form.Controls.Find("rbExchAllData", true).Single()).Checked = true;
							((CheckedListBox)form.Controls.Find("cblExchAgends", true).Single()).SetItemChecked(2, true);
						}
						Button start = (Button)form.Controls.Find("button2", true).Single();
						form.BeginInvoke((Action)start.PerformClick);
					}
					else if (form != designer.Form && !(form is ExchangeForm) && form.Visible && !started && form.Controls.Find("yesButton", true).Length > 0)
					{
						// the question before fetching all data: the user answers yes
						if (!handled.Add(form))
							continue;
						Report("dialog", form.Text + ": " + Texts(form));
						form.BeginInvoke((Action)((Button)form.Controls.Find("yesButton", true)[0]).PerformClick);
					}
					else if (form != designer.Form && !(form is ExchangeForm) && form.Visible)
					{
						Report("dialog", form.Text + ": " + Texts(form) + " " + string.Join(" ", form.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form))));
						form.Close();
						finished = true;
					}
			};
			dialogs.Start();
			if (agenda == "SYNC")
			{
				// "Stav datové výměny" → "Okamžitě spustit výměnu dat": the exchange dialog's defaults (Synchronizace dat)
				Button start = (Button)((Control)designer.Manager.GetModuleInfo(ExchangeDesigner.ExchangeID).ModuleInstance.ClientInstance).Controls.Find("button1", true).Single();
				designer.Form.BeginInvoke((Action)start.PerformClick);
			}
			else
				designer.Infrastructure.InterModuleMethodInvoker.InvokeModuleMethod("Exchange", "RunExchangeFromAgend", agenda, true, int.Parse(method[0]));
			ExchangeDesigner.WaitFor(() => finished);
			designer.Dispose();
			return 0;
		}

		static string Texts(Control control)
		{
			return string.Join(" ", control.Controls.Cast<Control>().Select(c => (c is Quaretix.InShop.Designer.GUI.Components.AVHTMLLabel ? ((Quaretix.InShop.Designer.GUI.Components.AVHTMLLabel)c).Text : c.Text) + " " + Texts(c)).Where(t => t.Trim().Length > 0)).Trim();
		}

		static void Report(string name, object value)
		{
			Console.WriteLine(name + "=" + value);
		}
	}
}
