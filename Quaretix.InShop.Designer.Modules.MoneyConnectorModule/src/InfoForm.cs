/*
 * Shows a fixed-size information dialog whose caption and text come from the language manager,
 * with a check box that turns the dialog off for good. The controls are built in the constructor,
 * and the texts are filled on Load from InstanceInfo. On FormClosed, a checked box sets the
 * connector's ShowInfoForm setting to false and saves it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.DataExchange.DataConnectors.Money;

namespace Quaretix.InShop.Designer.Modules.MoneyConnectorModule
{
    /// <summary>
    /// Informacni dialog zobrazeny pri otevreni propojeni, dokud uzivatel nezvoli, ze ho uz nechce
    /// videt (nastaveni ShowInfoForm).
    /// </summary>
    public class InfoForm : Form
    {
        private Label lblInfo;
        private CheckBox chbDontShow;
        private Button btnOK;
        private MoneyConnectorManager connectorManager;

        public InfoForm(MoneyConnectorManager connectorManager)
        {
            this.connectorManager = connectorManager;
            lblInfo = new Label();
            chbDontShow = new CheckBox();
            btnOK = new Button();
            SuspendLayout();
            lblInfo.Location = new Point(12, 12);
            lblInfo.Size = new Size(420, 60);
            lblInfo.Name = "lblInfo";
            chbDontShow.Location = new Point(12, 80);
            chbDontShow.Size = new Size(300, 20);
            chbDontShow.Name = "chbDontShow";
            chbDontShow.Text = "Tento dialog již nezobrazovat";
            // OK closes the dialog with DialogResult.OK and, as AcceptButton, also answers Enter.
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(357, 78);
            btnOK.Size = new Size(75, 23);
            btnOK.Name = "btnOK";
            btnOK.Text = "OK";
            AcceptButton = btnOK;
            ClientSize = new Size(444, 113);
            Controls.AddRange(new Control[] { lblInfo, chbDontShow, btnOK });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "InfoForm";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            Load += new EventHandler(InfoForm_Load);
            FormClosed += new FormClosedEventHandler(InfoForm_FormClosed);
        }

        private void InfoForm_Load(object sender, EventArgs e)
        {
            Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Caption);
            lblInfo.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(LMKey.Description);
        }

        private void InfoForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs however the dialog is closed, including through the window's close box. An
            // unchecked box leaves the stored setting untouched, so this dialog never turns
            // ShowInfoForm back on.
            if (chbDontShow.Checked)
            {
                connectorManager.Settings.ShowInfoForm = false;
                connectorManager.Settings.Save();
            }
        }
    }
}
