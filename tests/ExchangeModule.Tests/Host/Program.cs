using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.Modules.Exchange;
using EnumExchangeDirect = Quaretix.InShop.Designer.Modules.Exchange.EnumExchangeDirect;

namespace InShop.Tests.ExchangeModule
{
	/// <summary>
	/// ExchangeModuleTestHost &lt;database&gt; &lt;out folder&gt; &lt;work folder&gt; import &lt;csv file&gt; | export &lt;folder&gt;:
	/// the Designer with the Exchange module, then its import wizard for a CSV file of VAT rates (the built-in column
	/// definition) or its export wizard of the VAT rates into a folder, the user's part played by pressing Next.
	/// Prints page=, dialog= and result= lines.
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
				wizard.ExchangeDirect = args[3] == "import" ? EnumExchangeDirect.IMPORT : EnumExchangeDirect.EXPORT;
				if (args[3] == "import")
				{
					wizard.ImportData.ExchangeName = "VATRATE";
					wizard.ImportData.ImportFileType = EnumExchangeFile.CSV;
				}
				else
				{
					wizard.ExportData.ExportXmlSchema = new XmlDocument();
					wizard.ExportData.ExportXmlSchema.AppendChild(wizard.ExportData.ExportXmlSchema.CreateElement("EXPORT"));
					wizard.ExportData.ExportName = "VATRATE";
				}
				wizard.Show();
				wizard.Initialize();
				((Control)wizard.wizList[0]).Controls.Find("txFileName", true).Single().Text = args[4];
				Control last = (Control)wizard.wizList[wizard.wizList.Count - 1];
				while (wizard.Cursor < wizard.wizList.Count - 1 && wizard.Visible)
				{
					int cursor = wizard.Cursor;
					Report("page", wizard.wizList[cursor].GetType().Name);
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

		static string Texts(Control control)
		{
			return string.Join(" ", control.Controls.Cast<Control>().Select(c => c.Text + " " + Texts(c)).Where(t => t.Trim().Length > 0)).Trim();
		}

		static void Report(string name, object value)
		{
			Console.WriteLine(name + "=" + value);
		}
	}
}
