using Quaretix.InShop.Designer.GUI.Components;
namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
    partial class WizardPageAccount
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
            this.lblLogin = new System.Windows.Forms.Label();
            this.lePassword = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.leLogin = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.ulLabel = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.lblErr = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblErrDescription
            // 
            this.lblErrDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblErrDescription.BackColor = System.Drawing.SystemColors.Info;
            this.lblErrDescription.Location = new System.Drawing.Point(21, 175);
            this.lblErrDescription.Name = "lblErrDescription";
            this.lblErrDescription.Size = new System.Drawing.Size(305, 33);
            this.lblErrDescription.TabIndex = 60;
            // 
            // lblLogin
            // 
            this.lblLogin.AutoSize = true;
            this.lblLogin.Location = new System.Drawing.Point(143, 61);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(142, 13);
            this.lblLogin.TabIndex = 61;
            this.lblLogin.Text = "(doména\\uživatelské jméno)";
            // 
            // lePassword
            // 
            this.lePassword.AcceptsReturn = true;
            this.lePassword.AcceptsTab = true;
            this.lePassword.EmptyText = "";
            this.lePassword.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lePassword.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lePassword.LabelSpacing = 8;
            this.lePassword.LabelText = "Uživatelské heslo:";
            this.lePassword.Location = new System.Drawing.Point(143, 117);
            this.lePassword.Name = "lePassword";
            this.lePassword.PasswordChar = '●';
            this.lePassword.Size = new System.Drawing.Size(142, 21);
            this.lePassword.TabIndex = 59;
            this.lePassword.TextChanged += new System.EventHandler(this.leAccount_TextChanged);
            // 
            // leLogin
            // 
            this.leLogin.AcceptsReturn = true;
            this.leLogin.AcceptsTab = true;
            this.leLogin.EmptyText = "";
            this.leLogin.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.leLogin.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.leLogin.LabelSpacing = 8;
            this.leLogin.LabelText = "Uživatelské jmeno:";
            this.leLogin.Location = new System.Drawing.Point(143, 80);
            this.leLogin.Name = "leLogin";
            this.leLogin.Size = new System.Drawing.Size(142, 21);
            this.leLogin.TabIndex = 58;
            this.leLogin.TextChanged += new System.EventHandler(this.leAccount_TextChanged);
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
            this.ulLabel.Text = "Účet pod kterým se bude služba pouštět:";
            // 
            // lblErr
            // 
            this.lblErr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
            this.lblErr.BackColor = System.Drawing.SystemColors.Info;
            this.lblErr.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblErr.Location = new System.Drawing.Point(21, 155);
            this.lblErr.Name = "lblErr";
            this.lblErr.Size = new System.Drawing.Size(305, 20);
            this.lblErr.TabIndex = 64;
            // 
            // WizardPageAccount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblErr);
            this.Controls.Add(this.lblLogin);
            this.Controls.Add(this.lblErrDescription);
            this.Controls.Add(this.lePassword);
            this.Controls.Add(this.leLogin);
            this.Controls.Add(this.ulLabel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPageAccount";
            this.Size = new System.Drawing.Size(353, 222);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private UnderlineLabel ulLabel;
        private System.Windows.Forms.Label lblErrDescription;
        private AVLabeledEdit lePassword;
        private AVLabeledEdit leLogin;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.Label lblErr;

    }
}
