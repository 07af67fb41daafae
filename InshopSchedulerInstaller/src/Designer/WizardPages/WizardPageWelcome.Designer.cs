using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    partial class WizardPageWelcome
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ulLabel = new UnderlineLabel();
            this.lblWelcome = new System.Windows.Forms.Label();
            this.lblNext = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ulLabel
            // 
            this.ulLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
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
            this.ulLabel.Text = "Vítejte";
            // 
            // lblWelcome
            // 
            this.lblWelcome.Location = new System.Drawing.Point(47, 66);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(291, 39);
            this.lblWelcome.TabIndex = 11;
            this.lblWelcome.Text = "Na následujících stránkách budete vyzváni k zadání údajů potřebných k instalaci sl" +
                "užby plánovače Quaretix InShop.";
            // 
            // lblNext
            // 
            this.lblNext.Location = new System.Drawing.Point(47, 115);
            this.lblNext.Name = "lblNext";
            this.lblNext.Size = new System.Drawing.Size(291, 23);
            this.lblNext.TabIndex = 12;
            this.lblNext.Text = "Pokračujte stiskem tlačítka Další.";
            this.lblNext.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // WizardPageWelcome
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblNext);
            this.Controls.Add(this.lblWelcome);
            this.Controls.Add(this.ulLabel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPageWelcome";
            this.Size = new System.Drawing.Size(353, 222);
            this.ResumeLayout(false);
        }

        #endregion

        private UnderlineLabel ulLabel;
        private System.Windows.Forms.Label lblWelcome;
        private System.Windows.Forms.Label lblNext;

    }
}
