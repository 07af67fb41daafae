namespace Quaretix.InShop.Designer.Modules.WizardModule {
    partial class WizardPageStart {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.cbDontShowAgain = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.avGradientPanel2 = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // cbDontShowAgain
            // 
            this.cbDontShowAgain.AutoSize = true;
            this.cbDontShowAgain.BackColor = System.Drawing.Color.Transparent;
            this.cbDontShowAgain.Location = new System.Drawing.Point(14, 291);
            this.cbDontShowAgain.Name = "cbDontShowAgain";
            this.cbDontShowAgain.Size = new System.Drawing.Size(131, 17);
            this.cbDontShowAgain.TabIndex = 57;
            this.cbDontShowAgain.Text = "Priste jiz nezobrazovat";
            this.cbDontShowAgain.UseVisualStyleBackColor = false;
            this.cbDontShowAgain.CheckedChanged += new System.EventHandler(this.cbDontShowAgain_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(31, 79);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(492, 39);
            this.label2.TabIndex = 59;
            this.label2.Text = "S pomocí tohoto průvodce lze nastavit všechny důležité parametry obchodu nutné pro první spuštění. \r\nPokud nechcete nyní průvodce vyplňovat, můžete se k jeho vyplnění kdyko" +
    "liv později vrátit.\r\n\r\n";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::WizardModule.Properties.Resources.ManagerIconBackground;
            this.pictureBox1.Location = new System.Drawing.Point(453, 145);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(136, 146);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 64;
            this.pictureBox1.TabStop = false;
            // 
            // avGradientPanel2
            // 
            this.avGradientPanel2.BackgroundImageEnabled = false;
            this.avGradientPanel2.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.avGradientPanel2.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.avGradientPanel2.DoubleBufferedEnabled = true;
            this.avGradientPanel2.DrawBottomLine = false;
            this.avGradientPanel2.DrawGradient = true;
            this.avGradientPanel2.DrawLeftLine = false;
            this.avGradientPanel2.DrawRightLine = false;
            this.avGradientPanel2.DrawTopLine = false;
            this.avGradientPanel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.avGradientPanel2.FrameBottomColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.FrameLeftColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.FrameRightColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.FrameTopColor = System.Drawing.Color.Gray;
            this.avGradientPanel2.GradientAngle = 90F;
            this.avGradientPanel2.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.avGradientPanel2.Image = null;
            this.avGradientPanel2.ImageXPos = 4;
            this.avGradientPanel2.ImageYPos = 3;
            this.avGradientPanel2.InnerMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel2.Location = new System.Drawing.Point(14, 12);
            this.avGradientPanel2.Name = "avGradientPanel2";
            this.avGradientPanel2.Size = new System.Drawing.Size(553, 21);
            this.avGradientPanel2.TabIndex = 70;
            this.avGradientPanel2.Text = "Vítá Vás průvodce základním nastavením InShop Managera";
            this.avGradientPanel2.TextMargin = new System.Windows.Forms.Padding(0);
            this.avGradientPanel2.ThemesEnabled = true;
            this.avGradientPanel2.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // WizardPageStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.avGradientPanel2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbDontShowAgain);
            this.Controls.Add(this.pictureBox1);
            this.Name = "WizardPageStart";
            this.Size = new System.Drawing.Size(592, 320);
            this.Load += new System.EventHandler(this.WizardPageStart_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox cbDontShowAgain;
        private System.Windows.Forms.Label label2;
        private GUI.Components.AVGradientPanel avGradientPanel3;
        private System.Windows.Forms.PictureBox pictureBox1;
        private GUI.Components.AVGradientPanel avGradientPanel1;
        private GUI.Components.AVGradientPanel avGradientPanel2;
    }
}
