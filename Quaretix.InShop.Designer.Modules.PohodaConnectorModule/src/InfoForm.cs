/*
 * A small fixed dialog that shows a localized introductory text about the Pohoda connection and
 * lets the user turn it off for next time. The constructor builds the controls in code, Load fills
 * their texts, and closing through the button saves that choice via the connector manager's
 * settings.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange.DataConnectors.Pohoda;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
	/// <summary>
	/// Uvodni informace o propojeni s ES Pohoda (zobrazuje se, dokud si ji uzivatel nevypne).
	/// </summary>
	public class InfoForm : Form
	{
		private PohodaConnectorManager connectorManager;
		private Label lblInfo;
		private CheckBox chbDontShow;
		private Button btnClose;

		public InfoForm(PohodaConnectorManager connectorManager)
		{
			this.connectorManager = connectorManager;

			lblInfo = new Label() { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(460, 60), Name = "lblInfo" };
			chbDontShow = new CheckBox() { Location = new System.Drawing.Point(12, 80), Size = new System.Drawing.Size(300, 23), Name = "chbDontShow", Text = "Příště nezobrazovat" };
			btnClose = new Button() { Location = new System.Drawing.Point(392, 80), Size = new System.Drawing.Size(80, 23), Name = "btnClose", DialogResult = DialogResult.OK };
			btnClose.Click += new EventHandler(btnClose_Click);
			Controls.AddRange(new Control[] { lblInfo, chbDontShow, btnClose });
			// One button is both accept and cancel, so Enter and Esc also run btnClose_Click.
			AcceptButton = CancelButton = btnClose;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(484, 115);
			Name = "InfoForm";
			Text = "Pohoda";
			Load += new EventHandler(InfoForm_Load);
		}

		private void InfoForm_Load(object sender, EventArgs e)
		{
			// The button text is fetched by numeric id and the label text by string key.
			btnClose.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3628);
			lblInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString("PohodaConnectorModule.AgendTreeItem1.ToolTip");
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// An unticked box closes without touching settings; a ticked one clears ShowInfoForm,
			// saves the settings and only then applies the SQLConfig changes.
			if (chbDontShow.Checked)
			{
				connectorManager.Settings.ShowInfoForm = false;
				connectorManager.Settings.Save();
				InstanceInfo.Infrastructure.SQLConfig.ApplyChanges();
			}
			Close();
		}
	}
}
