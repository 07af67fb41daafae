using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange;
using Quaretix.InShop.Designer.GUI.Dialogs;
using Quaretix.InShop.Designer.Modules.Exchange;

namespace InShop.Tests.AukroModule
{
	/// <summary>
	/// AukroModuleTestHost publish | download: the Designer over the test's folder (its parent) with the auction module,
	/// the auctions agenda opened and the job chosen from its Aukce menu as the user does (Publikovat všechny aukce,
	/// Stáhnout produkty ze serveru), every question answered Yes; prints result= (the exchange's end: its state and
	/// error) and dialog= lines (the windows the module showed).
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			try
			{
				AukroDesigner.TestDir = Path.GetDirectoryName(Path.GetDirectoryName(Application.ExecutablePath));
				AukroDesigner.Hosted = true;
				using (AukroDesigner designer = new AukroDesigner())
				{
					UserControl module = designer.Open(151002);
					List<string> dialogs = designer.OnDialogs(delegate(Form dialog)
					{
						dialog.DialogResult = dialog is DropShadowForm ? DialogResult.Yes : DialogResult.OK;
						return true;
					});
					object codebook = module.GetType().GetProperty("Codebook").GetValue(module, null);
					ToolStrip tools = (ToolStrip)codebook.GetType().GetProperty("ToolStrip").GetValue(codebook, null);
					bool done = false;
					((ToolStripDropDownButton)tools.Items["btnAuctions"]).DropDownItems[args[0] == "publish" ? 0 : 3].PerformClick();
					ExchangeForm exchange = (ExchangeForm)codebook.GetType().GetField("exchangeForm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(codebook);
					if (exchange != null)
						exchange.ExchangeClientControl.OnCompletedAction += delegate(ResultData result)
						{
							Console.WriteLine("result=" + result.Result + (result.Error == null ? "" : " " + result.Error.Message.Replace(Environment.NewLine, " | ")));
							done = true;
						};
					for (DateTime end = DateTime.Now.AddMinutes(3); exchange != null && !done && DateTime.Now < end; )
						AukroDesigner.Pump();
					AukroDesigner.Pump();
					foreach (string dialog in dialogs)
						Console.WriteLine("dialog=" + dialog);
				}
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
