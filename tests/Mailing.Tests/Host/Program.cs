using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace InShop.Tests.Mailing
{
	/// <summary>
	/// MailingTestHost &lt;shop address&gt; &lt;FTP address&gt;: the Designer (MailingDesigner.cs) with the mailing agenda
	/// opened from its tree item; "S náhledem" off, "Odeslat" pressed, its question answered Yes. Prints each message
	/// box as a dialog= line and ends after the one that closes the exchange (or after three minutes).
	/// </summary>
	static class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			Designer designer = new Designer(args[0], args[1]);
			Control control = designer.Open(designer.Manager.TreeItems.Items.Single(i => i.Text == "Rozesílání e-mailů"));
			bool asked = false, done = false;
			Timer dialogs = new Timer();
			dialogs.Interval = 300;
			dialogs.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToArray())
				{
					Console.WriteLine("dialog=" + string.Join(" ", form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
						.Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form))));
					form.DialogResult = asked ? DialogResult.OK : DialogResult.Yes;
					done = asked;
					asked = true;
				}
			};
			dialogs.Start();
			((CheckBox)control.Controls.Find("cbWithPreview", true).Single()).Checked = false;
			((Button)control.Controls.Find("bSend", true).Single()).PerformClick();
			for (DateTime end = DateTime.Now.AddMinutes(3); !done && DateTime.Now < end; System.Threading.Thread.Sleep(50))
				Application.DoEvents();
			designer.Dispose();
			return done ? 0 : 1;
		}
	}
}
