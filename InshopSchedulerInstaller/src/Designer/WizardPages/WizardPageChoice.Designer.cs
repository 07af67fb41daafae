using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    partial class WizardPageChoice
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
            this.rbInstall = new System.Windows.Forms.RadioButton();
            this.rbStart = new System.Windows.Forms.RadioButton();
            this.rbStop = new System.Windows.Forms.RadioButton();
            this.rbUnInstall = new System.Windows.Forms.RadioButton();
            this.ulLabel = new UnderlineLabel();
            this.SuspendLayout();
            // 
            // rbInstall
            // 
            this.rbInstall.AutoSize = true;
            this.rbInstall.Location = new System.Drawing.Point(61, 64);
            this.rbInstall.Name = "rbInstall";
            this.rbInstall.Size = new System.Drawing.Size(182, 17);
            this.rbInstall.TabIndex = 7;
            this.rbInstall.TabStop = true;
            this.rbInstall.Text = "Instalovat službu plánovače úloh";
            this.rbInstall.UseVisualStyleBackColor = true;
            this.rbInstall.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbStart
            // 
            this.rbStart.AutoSize = true;
            this.rbStart.Location = new System.Drawing.Point(61, 87);
            this.rbStart.Name = "rbStart";
            this.rbStart.Size = new System.Drawing.Size(166, 17);
            this.rbStart.TabIndex = 8;
            this.rbStart.TabStop = true;
            this.rbStart.Text = "Spustit službu plánovače úloh";
            this.rbStart.UseVisualStyleBackColor = true;
            this.rbStart.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbStop
            // 
            this.rbStop.AutoSize = true;
            this.rbStop.Location = new System.Drawing.Point(61, 110);
            this.rbStop.Name = "rbStop";
            this.rbStop.Size = new System.Drawing.Size(172, 17);
            this.rbStop.TabIndex = 9;
            this.rbStop.TabStop = true;
            this.rbStop.Text = "Zastavit službu plánovače úloh";
            this.rbStop.UseVisualStyleBackColor = true;
            this.rbStop.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
            // 
            // rbUnInstall
            // 
            this.rbUnInstall.AutoSize = true;
            this.rbUnInstall.Location = new System.Drawing.Point(61, 133);
            this.rbUnInstall.Name = "rbUnInstall";
            this.rbUnInstall.Size = new System.Drawing.Size(194, 17);
            this.rbUnInstall.TabIndex = 10;
            this.rbUnInstall.TabStop = true;
            this.rbUnInstall.Text = "Odinstalovat službu plánovače úloh";
            this.rbUnInstall.UseVisualStyleBackColor = true;
            this.rbUnInstall.CheckedChanged += new System.EventHandler(this.rb_CheckedChanged);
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
            this.ulLabel.Text = "Vyberte akci, kterou budete provádět:";
            // 
            // WizardPageChoice
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbUnInstall);
            this.Controls.Add(this.rbStop);
            this.Controls.Add(this.rbStart);
            this.Controls.Add(this.rbInstall);
            this.Controls.Add(this.ulLabel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPageChoice";
            this.Size = new System.Drawing.Size(353, 222);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        private UnderlineLabel ulLabel;
        private System.Windows.Forms.RadioButton rbInstall;
        private System.Windows.Forms.RadioButton rbStart;
        private System.Windows.Forms.RadioButton rbStop;
        private System.Windows.Forms.RadioButton rbUnInstall;





    }
}
