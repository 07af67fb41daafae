/*
 * Borderless splash window used during start-up. The caller shows it, reports each step through
 * SetStatusMessage and ends it with FadeOut, which closes and disposes it. Status calls made after
 * that are ignored instead of touching disposed controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Splash screen shown from the start until the main window is shown: logo and the current start step.
    /// </summary>
    public class frmSplash : Form
    {
        private PictureBox pbLogo;
        private Label lblTitle;
        private Label lblStatus;

        public frmSplash()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.pbLogo = new PictureBox();
            this.lblTitle = new Label();
            this.lblStatus = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // pbLogo
            // 
            this.pbLogo.Image = Properties.Resources.inshop4_logo_BW;
            this.pbLogo.Location = new Point(12, 12);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new Size(48, 48);
            this.pbLogo.SizeMode = PictureBoxSizeMode.CenterImage;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new Font("Tahoma", 14.25F, FontStyle.Bold);
            this.lblTitle.Location = new Point(70, 20);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(318, 30);
            this.lblTitle.Text = "Quaretix InShop Manager";
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new Point(12, 120);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(376, 18);
            // 
            // frmSplash
            // 
            this.BackColor = Color.White;
            this.ClientSize = new Size(400, 150);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblStatus);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmSplash";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Quaretix InShop Manager";
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the current start step
        /// </summary>
        public void SetStatusMessage(string message)
        {
            // after FadeOut the splash is closed; a later login (logout) has no splash
            if (IsDisposed)
                return;

            lblStatus.Text = message;
            // Refresh forces an immediate repaint, so the new text appears even while the calling
            // thread goes on with the next step.
            lblStatus.Refresh();
        }

        /// <summary>
        /// Fades the splash out and closes it
        /// </summary>
        public void FadeOut()
        {
            // Lowers opacity by 0.1 with a 20 ms pause per step, about a fifth of a second in
            // total, and blocks the calling thread meanwhile.
            for (double opacity = 1.0; opacity > 0; opacity -= 0.1)
            {
                Opacity = opacity;
                Refresh();
                System.Threading.Thread.Sleep(20);
            }

            // Closing a form shown modelessly also disposes it, which is what makes later
            // SetStatusMessage calls return early.
            Close();
        }
    }
}
