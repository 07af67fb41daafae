using Quaretix.InShop.Designer.GUI.Components;
namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    partial class WizardPageFileName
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
            this.lblErrDescription = new System.Windows.Forms.Label();
            this.lblErr = new System.Windows.Forms.Label();
            this.btnFileBrowse = new System.Windows.Forms.Button();
            this.rbFileDefault = new System.Windows.Forms.RadioButton();
            this.rbFileDefined = new System.Windows.Forms.RadioButton();
            this.leFile = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.ulLabel = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.fbdService = new System.Windows.Forms.FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // lblErrDescription
            // 
            this.lblErrDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblErrDescription.BackColor = System.Drawing.SystemColors.Info;
            this.lblErrDescription.Location = new System.Drawing.Point(21, 175);
            this.lblErrDescription.Name = "lblErrDescription";
            this.lblErrDescription.Size = new System.Drawing.Size(353, 33);
            this.lblErrDescription.TabIndex = 60;
            // 
            // lblErr
            // 
            this.lblErr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblErr.BackColor = System.Drawing.SystemColors.Info;
            this.lblErr.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblErr.Location = new System.Drawing.Point(21, 155);
            this.lblErr.Name = "lblErr";
            this.lblErr.Size = new System.Drawing.Size(353, 20);
            this.lblErr.TabIndex = 64;
            // 
            // btnFileBrowse
            // 
            this.btnFileBrowse.Image = global::Quaretix.InShop.Modules.Scheduler.Installer.Properties.Resources.folder;
            this.btnFileBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnFileBrowse.Location = new System.Drawing.Point(328, 117);
            this.btnFileBrowse.Name = "btnFileBrowse";
            this.btnFileBrowse.Size = new System.Drawing.Size(47, 20);
            this.btnFileBrowse.TabIndex = 66;
            this.btnFileBrowse.Text = "...";
            this.btnFileBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnFileBrowse.UseVisualStyleBackColor = true;
            this.btnFileBrowse.Click += new System.EventHandler(this.btnFileBrowse_Click);
            // 
            // rbFileDefault
            // 
            this.rbFileDefault.AutoSize = true;
            this.rbFileDefault.Location = new System.Drawing.Point(35, 65);
            this.rbFileDefault.Name = "rbFileDefault";
            this.rbFileDefault.Size = new System.Drawing.Size(192, 17);
            this.rbFileDefault.TabIndex = 67;
            this.rbFileDefault.TabStop = true;
            this.rbFileDefault.Text = "Automatické umístění dle intalátoru";
            this.rbFileDefault.UseVisualStyleBackColor = true;
            this.rbFileDefault.CheckedChanged += new System.EventHandler(this.rbFileDefault_CheckedChanged);
            // 
            // rbFileDefined
            // 
            this.rbFileDefined.AutoSize = true;
            this.rbFileDefined.Location = new System.Drawing.Point(35, 93);
            this.rbFileDefined.Name = "rbFileDefined";
            this.rbFileDefined.Size = new System.Drawing.Size(98, 17);
            this.rbFileDefined.TabIndex = 68;
            this.rbFileDefined.TabStop = true;
            this.rbFileDefined.Text = "Vlastní umístění";
            this.rbFileDefined.UseVisualStyleBackColor = true;
            this.rbFileDefined.CheckedChanged += new System.EventHandler(this.rbFileDefined_CheckedChanged);
            // 
            // leFile
            // 
            this.leFile.AcceptsReturn = true;
            this.leFile.AcceptsTab = true;
            this.leFile.EmptyText = "";
            this.leFile.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leFile.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leFile.LabelSpacing = 8;
            this.leFile.LabelText = "";
            this.leFile.Location = new System.Drawing.Point(53, 117);
            this.leFile.Name = "leFile";
            this.leFile.Size = new System.Drawing.Size(274, 21);
            this.leFile.TabIndex = 70;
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
            this.ulLabel.Text = "Umístění služby:";
            // 
            // WizardPageFileName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.leFile);
            this.Controls.Add(this.rbFileDefined);
            this.Controls.Add(this.rbFileDefault);
            this.Controls.Add(this.btnFileBrowse);
            this.Controls.Add(this.lblErr);
            this.Controls.Add(this.lblErrDescription);
            this.Controls.Add(this.ulLabel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPageFileName";
            this.Size = new System.Drawing.Size(401, 222);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblErrDescription;
        private System.Windows.Forms.Label lblErr;
        private System.Windows.Forms.Button btnFileBrowse;
        private System.Windows.Forms.RadioButton rbFileDefault;
        private System.Windows.Forms.RadioButton rbFileDefined;
        private UnderlineLabel ulLabel;
        private AVLabeledEdit leFile;
        private System.Windows.Forms.FolderBrowserDialog fbdService;
    }
}
