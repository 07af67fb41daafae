/*
 * Builds and shows a modal dialog before printing. Two radio buttons choose selected or all rows,
 * and an optional settings control from the caller sits in a panel below them. The layout is
 * computed from the panel's size, so the dialog grows with the settings control but stays at least
 * 300 pixels wide. Only after OK does the control, if it implements IPrintSettings, write its
 * values into the parameters table. The return value tells which rows to print, or Nothing when
 * the dialog was cancelled.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Dialog pred tiskem codebooku: tisk vsech nebo vybranych radku a nastaveni sablony
    /// (control IPrintSettings, ktery sve hodnoty zapise do parametru tisku).
    /// </summary>
    public static class PrinterSettingsHelper
    {
        private const int TEXT_OK = 10;
        private const int TEXT_CANCEL = 13;

        /// <summary>
        /// Vraci, ktere radky se maji tisknout; Nothing, pokud uzivatel tisk zrusil.
        /// </summary>
        public static EPrintCollectionType Show(DesignerInfrastructure infrastructure, PrinterTemplate template, Hashtable parameters, UserControl settingsControl)
        {
            using (Form form = new Form())
            {
                RadioButton rbSelected = new RadioButton();
                RadioButton rbAll = new RadioButton();
                Panel pnlSettings = new Panel();
                Button btnOK = new Button();
                Button btnCancel = new Button();

                rbSelected.Checked = true;
                rbSelected.Location = new Point(12, 10);
                rbSelected.Size = new Size(300, 20);
                rbSelected.Text = infrastructure.LanguageManager.GetString("PrinterSettingsHelper.SelectedRows");
                rbAll.Location = new Point(12, 32);
                rbAll.Size = new Size(300, 20);
                rbAll.Text = infrastructure.LanguageManager.GetString("PrinterSettingsHelper.AllRows");

                // Without a settings control the panel is empty but still keeps the dialog 300
                // pixels wide.
                int settingsHeight = settingsControl != null ? settingsControl.Height : 0;
                pnlSettings.Location = new Point(12, 58);
                pnlSettings.Size = new Size(Math.Max(300, settingsControl != null ? settingsControl.Width : 0), settingsHeight);
                if (settingsControl != null)
                {
                    settingsControl.Dock = DockStyle.Fill;
                    pnlSettings.Controls.Add(settingsControl);
                }

                btnOK.DialogResult = DialogResult.OK;
                btnOK.Size = new Size(75, 23);
                btnOK.Text = infrastructure.LanguageManager.GetString(TEXT_OK);
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.Size = new Size(75, 23);
                btnCancel.Text = infrastructure.LanguageManager.GetString(TEXT_CANCEL);

                // With no settings control the panel is 300 by 0 at (12, 58). The width is then
                // 324 and the buttons' top is 68, with Cancel at x 237 and OK at x 156,
                // right-aligned with a 12 pixel margin.
                int width = pnlSettings.Right + 12;
                int top = pnlSettings.Bottom + 10;
                btnCancel.Location = new Point(width - 12 - btnCancel.Width, top);
                btnOK.Location = new Point(btnCancel.Left - 6 - btnOK.Width, top);

                form.Controls.AddRange(new Control[] { rbSelected, rbAll, pnlSettings, btnOK, btnCancel });
                form.AcceptButton = btnOK;
                form.CancelButton = btnCancel;
                form.ClientSize = new Size(width, btnOK.Bottom + 10);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.Text = template.Name;
                ThemeColorManager.ThemeForm(form);

                // Parameters are filled only after OK; any other dialog result returns Nothing
                // without touching them.
                if (form.ShowDialog() != DialogResult.OK)
                    return EPrintCollectionType.Nothing;

                IPrintSettings settings = settingsControl as IPrintSettings;
                if (settings != null)
                    settings.FillSettingsTable(parameters);
                // Detaching the caller's control before the using block disposes the form keeps it
                // from being disposed with the form's child controls.
                pnlSettings.Controls.Clear();

                return rbAll.Checked ? EPrintCollectionType.AllRows : EPrintCollectionType.SelectedRows;
            }
        }
    }
}
