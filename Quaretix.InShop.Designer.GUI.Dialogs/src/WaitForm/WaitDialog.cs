/*
 * Builds a small fixed tool window in code, with a text label stacked above a progress bar that
 * runs from 0 to 100. Both controls stretch with the window width. AllowClose and the UserClosed
 * event together decide what a close by the user does. While AllowClose is false, such a close
 * becomes a hide plus the event. Any other close reason, or any close after AllowClose is set to
 * true, goes through normally.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.WaitForm
{
    /// <summary>
    /// Okno čekání: informační text nad ukazatelem průběhu. Zavření uživatelem okno jen skryje
    /// a ohlásí se událostí UserClosed; skutečně je zavírá WaitFormHelper.
    /// </summary>
    internal class WaitDialog : Form
    {
        internal Label InfoLabel;
        internal ProgressBar ProgressBar;
        /// <summary>
        /// Starts false, so a close by the user is intercepted until the owner sets this to true.
        /// </summary>
        internal bool AllowClose = false;

        public event EventHandler UserClosed;

        public WaitDialog()
        {
            InfoLabel = new Label();
            ProgressBar = new ProgressBar();
            SuspendLayout();

            // Long texts are cut with an ellipsis instead of overflowing the 36-pixel-high label.
            InfoLabel.AutoEllipsis = true;
            InfoLabel.Location = new Point(12, 12);
            InfoLabel.Size = new Size(356, 36);
            InfoLabel.TextAlign = ContentAlignment.MiddleLeft;
            InfoLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            ProgressBar.Location = new Point(12, 54);
            ProgressBar.Size = new Size(356, 20);
            ProgressBar.Minimum = 0;
            ProgressBar.Maximum = 100;
            ProgressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            ClientSize = new Size(380, 88);
            Controls.Add(InfoLabel);
            Controls.Add(ProgressBar);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "WaitDialog";
            ResumeLayout(false);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Zavření křížkem čekání nepřeruší: okno se skryje a vlastník se dozví z UserClosed.
            if (!AllowClose && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
                if (UserClosed != null)
                    UserClosed(this, EventArgs.Empty);
                return;
            }
            // Closes from code or from the system, and any close after AllowClose is set, fall
            // through to the normal handling.
            base.OnFormClosing(e);
        }
    }
}
