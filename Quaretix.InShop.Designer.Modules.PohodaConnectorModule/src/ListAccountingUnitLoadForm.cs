/*
 * A modal status dialog that loads the list of accounting units into targetFile. Once the form is
 * shown it starts a PohodaAccountingUnitHelper. The completion event then either closes the form
 * with OK or leaves it open with the error text and an enabled close button.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange.DataConnectors;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
	/// <summary>
	/// Nacteni seznamu ucetnich jednotek z Pohody do souboru (PohodaAccountingUnitHelper).
	/// </summary>
	public class ListAccountingUnitLoadForm : Form
	{
		private PohodaConnectorManager connectorManager;
		private string targetFile;
		private Label lblState;
		private Button btnClose;

		public ListAccountingUnitLoadForm(PohodaConnectorManager connectorManager, string targetFile)
		{
			this.connectorManager = connectorManager;
			this.targetFile = targetFile;

			lblState = new Label() { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(460, 90), Name = "lblState" };
			// The button stays disabled until the load completes. If the user closes with it after
			// a failure, its DialogResult Cancel is what the caller receives.
			btnClose = new Button() { Location = new System.Drawing.Point(392, 108), Size = new System.Drawing.Size(80, 23), Name = "btnClose", DialogResult = DialogResult.Cancel, Enabled = false };
			Controls.AddRange(new Control[] { lblState, btnClose });
			CancelButton = btnClose;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(484, 143);
			Name = "ListAccountingUnitLoadForm";
			Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3961);
			Shown += new EventHandler(ListAccountingUnitLoadForm_Shown);
		}

		private void ListAccountingUnitLoadForm_Shown(object sender, EventArgs e)
		{
			btnClose.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3628);
			lblState.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(4005) + " ...";
			// Forces the status text to paint before helper.Load is called.
			Refresh();

			PohodaAccountingUnitHelper helper = new PohodaAccountingUnitHelper();
			helper.LoadCompleted += new EventHandler<ExecuteCompletedEventArgs>(helper_LoadCompleted);
			helper.Load(connectorManager, targetFile);
		}

		private void helper_LoadCompleted(object sender, ExecuteCompletedEventArgs e)
		{
			// Completion may be raised off the UI thread. In that case the handler re-posts itself
			// with BeginInvoke and returns, so the control changes below always run on the UI
			// thread.
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<ExecuteCompletedEventArgs>(helper_LoadCompleted), sender, e);
				return;
			}
			btnClose.Enabled = true;
			if (e.IsSuccess)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
			else
				lblState.Text = e.Exception != null ? e.Exception.Message : String.Empty;
		}
	}
}
