using System;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange;

namespace ExchangeClient.Tests
{
	/// <summary>
	/// manualrun &lt;arguments&gt;: DataExchange's main window as Main starts it; prints what it shows once shown.
	/// control &lt;config.xml&gt; &lt;user&gt; &lt;password&gt; &lt;storeroom&gt; &lt;method&gt; &lt;export config&gt; &lt;dest dir&gt; &lt;protocol&gt;:
	/// ExchangeClientControl on a form runs one action (InitCore, RunActionAsync); prints the result it reports.
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			Form form;
			if (args[0] == "manualrun")
			{
				string[] rest = new string[args.Length - 1];
				Array.Copy(args, 1, rest, 0, rest.Length);
				DataExchangeInfo.Runned = DateTime.Now;
				form = new frmMain(rest);
				form.Shown += (s, e) =>
				{
					Control box = form.Controls.Find("tbManualParams", true)[0];
					Console.WriteLine("ParameterBox=" + box.Visible + " " + box.Text);
					Console.WriteLine("RunButton=" + form.Controls.Find("btnRun", true)[0].Visible);
					Console.WriteLine("ExchangeStarted=" + DataExchangeInfo.Started.HasValue);
					form.BeginInvoke(new MethodInvoker(form.Close));
				};
			}
			else
			{
				form = new Form();
				ExchangeClientControl control = new ExchangeClientControl();
				control.Dock = DockStyle.Fill;
				form.Controls.Add(control);
				form.Shown += (s, e) =>
				{
					control.InitCore(args[1], args[2], args[3], args[4]);
					control.ConfigPath = args[1];
					control.SuppressErrorMessage = true;
					control.ExchangeMethod = (EnumExchangeMethod)Enum.Parse(typeof(EnumExchangeMethod), args[5]);
					control.ExportXmlSchema = args[6];
					control.ExchangeMode = 0;
					control.DestDir = args[7];
					control.ProtocolPath = args[8];
					bool reported = false;
					control.OnCompletedAction += result =>
					{
						if (reported)
							return;
						reported = true;
						Console.WriteLine("Result=" + result.Result);
						Console.WriteLine("Error=" + (result.Error == null ? "" : result.Error.Message));
						form.BeginInvoke(new MethodInvoker(form.Close));
					};
					control.RunActionAsync();
				};
			}
			Application.Run(form);
			return 0;
		}
	}
}
