/*
 * Builds a small fixed dialog in code, with one label and a close button that serves as both the
 * accept and the cancel button. The constructor sets no texts; the caller must call UpdateGUI for
 * that. UpdateGUI reads InstanceInfo.Infrastructure, so that must already be set. The label then
 * shows the product version and the application root folder on two lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.AboutBox
{
    /// <summary>
    /// Informace o verzi upravené pro partnera (menu 22010): verze programu a složka, ze které běží.
    /// </summary>
    public class CustomizeManager : Form
    {
        private Label lblInfo;
        private Button btnClose;

        public CustomizeManager()
        {
            lblInfo = new Label();
            lblInfo.Location = new Point(12, 12);
            lblInfo.Size = new Size(346, 48);
            lblInfo.Name = "lblInfo";
            btnClose = new Button();
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new Point(283, 68);
            btnClose.Size = new Size(75, 23);
            btnClose.Name = "btnClose";
            // Setting both lets Enter and Escape close the dialog with OK.
            AcceptButton = btnClose;
            CancelButton = btnClose;
            ClientSize = new Size(370, 100);
            Controls.Add(lblInfo);
            Controls.Add(btnClose);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ThemeColorManager.ThemeForm(this);
        }

        public void UpdateGUI()
        {
            Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2783);
            btnClose.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(74);
            lblInfo.Text = Application.ProductVersion + Environment.NewLine + InstanceInfo.Infrastructure.DesignerPaths.ApplicationRoot;
        }
    }
}
