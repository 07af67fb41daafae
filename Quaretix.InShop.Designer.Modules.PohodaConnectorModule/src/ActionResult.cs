using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
	/// <summary>
	/// Vysledek probehle vymeny s ES (zobrazi se v pruvodci po dokonceni akce)
	/// </summary>
	public class ActionResult : UserControl
	{
		private DesignerInfrastructure _Infrastructure;
		private Label lblResult;
		private TextBox txbDetail;

		public ActionResult(DesignerInfrastructure infrastructure)
		{
			_Infrastructure = infrastructure;

			lblResult = new Label();
			lblResult.Dock = DockStyle.Top;
			lblResult.Height = 30;
			lblResult.Font = new Font(lblResult.Font, FontStyle.Bold);
			lblResult.Name = "lblResult";

			txbDetail = new TextBox();
			txbDetail.Dock = DockStyle.Fill;
			txbDetail.Multiline = true;
			txbDetail.ReadOnly = true;
			txbDetail.ScrollBars = ScrollBars.Vertical;
			txbDetail.Name = "txbDetail";

			Controls.Add(txbDetail);
			Controls.Add(lblResult);
			Name = "ActionResult";
		}

		/// <summary>
		/// Slozka logu teto vymeny
		/// </summary>
		public string LogFolder { get; set; }

		/// <summary>
		/// Cesta k protokolu vymeny
		/// </summary>
		public string ProtocolPath { get; set; }

		/// <summary>
		/// V tichem rezimu se zobrazi jen vysledek bez podrobnosti
		/// </summary>
		public bool SilentMode { get; set; }

		/// <summary>
		/// Posledni zobrazeny vysledek (EnumFinishState)
		/// </summary>
		public EnumFinishState Result { get; private set; }

		/// <summary>
		/// Zobrazi vysledek akce
		/// </summary>
		/// <param name="result">Vysledek (EnumFinishState)</param>
		/// <param name="error">Chyba akce nebo null</param>
		/// <param name="phase">Faze vymeny, ve ktere akce skoncila</param>
		public void UpdateGuiData(int result, Exception error, string phase)
		{
			Result = (EnumFinishState)result;
			lblResult.Text = String.Format("{0}: {1}", phase, Result);
			lblResult.ForeColor = Result == EnumFinishState.SUCCESS ? Color.DarkGreen : Color.DarkRed;

			txbDetail.Visible = !SilentMode;
			txbDetail.Text = String.Empty;
			if (error != null)
				txbDetail.AppendText(error.Message + Environment.NewLine);
			if (!String.IsNullOrEmpty(LogFolder))
				txbDetail.AppendText(LogFolder + Environment.NewLine);
			if (!String.IsNullOrEmpty(ProtocolPath))
				txbDetail.AppendText(ProtocolPath);
		}
	}
}
