namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFonts
{
    partial class NewWebFontPage2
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
            this.lblSelectAlternative = new System.Windows.Forms.Label();
            this.eFamilies = new System.Windows.Forms.TextBox();
            this.lblEditAlternatives = new System.Windows.Forms.Label();
            this.cbAlternativeFamilies = new WebFontFamilyListCombo();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblWarning = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSelectAlternative
            // 
            this.lblSelectAlternative.AutoSize = true;
            this.lblSelectAlternative.Location = new System.Drawing.Point(49, 61);
            this.lblSelectAlternative.Name = "lblSelectAlternative";
            this.lblSelectAlternative.Size = new System.Drawing.Size(128, 13);
            this.lblSelectAlternative.TabIndex = 1;
            this.lblSelectAlternative.Text = "Zvolte alternativní písmo:";
            // 
            // eFamilies
            // 
            this.eFamilies.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eFamilies.Location = new System.Drawing.Point(51, 137);
            this.eFamilies.Name = "eFamilies";
            this.eFamilies.Size = new System.Drawing.Size(353, 20);
            this.eFamilies.TabIndex = 2;
            this.eFamilies.TextChanged += new System.EventHandler(this.eFamilies_TextChanged);
            // 
            // lblEditAlternatives
            // 
            this.lblEditAlternatives.AutoSize = true;
            this.lblEditAlternatives.Location = new System.Drawing.Point(48, 121);
            this.lblEditAlternatives.Name = "lblEditAlternatives";
            this.lblEditAlternatives.Size = new System.Drawing.Size(102, 13);
            this.lblEditAlternatives.TabIndex = 1;
            this.lblEditAlternatives.Text = "Všechny alternativy:";
            // 
            // cbAlternativeFamilies
            // 
            this.cbAlternativeFamilies.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAlternativeFamilies.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbAlternativeFamilies.DropDownHeight = 300;
            this.cbAlternativeFamilies.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAlternativeFamilies.EmptyEnabled = false;
            this.cbAlternativeFamilies.FontNotSelectedText = " nevybráno ";
            this.cbAlternativeFamilies.FormattingEnabled = true;
            this.cbAlternativeFamilies.IntegralHeight = false;
            this.cbAlternativeFamilies.Items = null;
            this.cbAlternativeFamilies.Location = new System.Drawing.Point(51, 79);
            this.cbAlternativeFamilies.Name = "cbAlternativeFamilies";
            this.cbAlternativeFamilies.SelectedItem = null;
            this.cbAlternativeFamilies.Size = new System.Drawing.Size(353, 21);
            this.cbAlternativeFamilies.TabIndex = 0;
            this.cbAlternativeFamilies.SelectedIndexChanged += new System.EventHandler(this.cbAlternativeFamilies_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblWarning);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5);
            this.panel2.Size = new System.Drawing.Size(491, 45);
            this.panel2.TabIndex = 4;
            // 
            // lblWarning
            // 
            this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWarning.ForeColor = System.Drawing.Color.FromArgb(255, 128, 128);
            this.lblWarning.Location = new System.Drawing.Point(5, 5);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(481, 35);
            this.lblWarning.TabIndex = 0;
            this.lblWarning.Text = "label2";
            this.lblWarning.Visible = false;
            // 
            // NewWebFontPage2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.eFamilies);
            this.Controls.Add(this.lblEditAlternatives);
            this.Controls.Add(this.lblSelectAlternative);
            this.Controls.Add(this.cbAlternativeFamilies);
            this.Name = "NewWebFontPage2";
            this.Size = new System.Drawing.Size(491, 237);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WebFontFamilyListCombo cbAlternativeFamilies;
        private System.Windows.Forms.Label lblSelectAlternative;
        private System.Windows.Forms.TextBox eFamilies;
        private System.Windows.Forms.Label lblEditAlternatives;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblWarning;
    }
}
