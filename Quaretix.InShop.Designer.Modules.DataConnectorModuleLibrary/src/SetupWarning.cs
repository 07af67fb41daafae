/*
 * Warning strip with a system warning icon on the left, a bold caption line and a message below
 * it. The constructor builds the three controls in code. Caption and Message pass straight through
 * to the two labels, so they can be set at any time after construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.DataConnectorModuleLibrary
{
    /// <summary>
    /// Pruh s varovanim, ze propojeni neni nastaveno (nadpis a zprava), zobrazeny nad nastavenim konektoru.
    /// </summary>
    public class SetupWarning : UserControl
    {
        private PictureBox pbIcon;
        private Label lblCaption;
        private Label lblMessage;

        public SetupWarning()
        {
            pbIcon = new PictureBox();
            lblCaption = new Label();
            lblMessage = new Label();
            SuspendLayout();
            // The system icon is converted to a bitmap and stretched to fill the 32 x 32 box.
            pbIcon.Image = SystemIcons.Warning.ToBitmap();
            pbIcon.Location = new Point(4, 4);
            pbIcon.Size = new Size(32, 32);
            pbIcon.SizeMode = PictureBoxSizeMode.StretchImage;
            pbIcon.Name = "pbIcon";
            // The caption grows only in width. The message is anchored on all four sides, so it
            // also grows in height when the strip is made taller.
            lblCaption.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblCaption.Font = new Font("Tahoma", 8.25F, FontStyle.Bold);
            lblCaption.Location = new Point(42, 2);
            lblCaption.Size = new Size(500, 16);
            lblCaption.Name = "lblCaption";
            lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblMessage.Location = new Point(42, 18);
            // Both labels start at x 42 and are 500 wide, ending at 542 inside the 545-wide strip.
            lblMessage.Size = new Size(500, 33);
            lblMessage.Name = "lblMessage";
            BackColor = Color.LightYellow;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(pbIcon);
            Controls.Add(lblCaption);
            Controls.Add(lblMessage);
            Size = new Size(545, 53);
            // ResumeLayout(false) ends the suspension without forcing a layout pass right away.
            ResumeLayout(false);
        }

        /// <summary>
        /// Nadpis varovani
        /// </summary>
        public string Caption
        {
            get { return lblCaption.Text; }
            set { lblCaption.Text = value; }
        }

        /// <summary>
        /// Text varovani
        /// </summary>
        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }
    }
}
