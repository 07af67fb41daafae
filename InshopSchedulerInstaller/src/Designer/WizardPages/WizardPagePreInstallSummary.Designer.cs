namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages {
    partial class WizardPagePreInstallSummary {

        #region Change

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.ulLabel = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.tvSummary = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // ulLabel
            // 
            this.ulLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Bold)));
            this.ulLabel.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulLabel.GradientHeight = 1;
            this.ulLabel.GradientLength = 80;
            this.ulLabel.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulLabel.LineStartLeft = 0;
            this.ulLabel.LineStartTop = 14;
            this.ulLabel.Location = new System.Drawing.Point(14, 16);
            this.ulLabel.Name = "ulLabel";
            this.ulLabel.Size = new System.Drawing.Size(312, 15);
            this.ulLabel.TabIndex = 6;
            this.ulLabel.Text = "Připraveno k instalaci:";
            // 
            // tvSummary
            // 
            this.tvSummary.Location = new System.Drawing.Point(55, 54);
            this.tvSummary.Name = "tvSummary";
            this.tvSummary.ShowNodeToolTips = true;
            this.tvSummary.ShowPlusMinus = false;
            this.tvSummary.Size = new System.Drawing.Size(295, 127);
            this.tvSummary.TabIndex = 7;
            this.tvSummary.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvSummary_BeforeSelect);
            this.tvSummary.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvSummary_MouseDown);
            // 
            // WizardPagePreInstallSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvSummary);
            this.Controls.Add(this.ulLabel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPagePreInstallSummary";
            this.Size = new System.Drawing.Size(353, 222);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        #region Pom

        //defaults
        private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulLabel;
        private System.Windows.Forms.TreeView tvSummary;
        private System.ComponentModel.IContainer components = null;

        #endregion
    }
}
