namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.WebFonts
{
    partial class NewWebFontPage1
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
            this.rbSystemFont = new System.Windows.Forms.RadioButton();
            this.cbSystemFonts = new System.Windows.Forms.ComboBox();
            this.rbWebFont = new System.Windows.Forms.RadioButton();
            this.lblFamilyName = new System.Windows.Forms.Label();
            this.eFamilyName = new System.Windows.Forms.TextBox();
            this.lblUrl = new System.Windows.Forms.Label();
            this.eUrl = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblWarning = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbSystemFont
            // 
            this.rbSystemFont.AutoSize = true;
            this.rbSystemFont.Checked = true;
            this.rbSystemFont.Location = new System.Drawing.Point(49, 55);
            this.rbSystemFont.Name = "rbSystemFont";
            this.rbSystemFont.TabIndex = 0;
            this.rbSystemFont.TabStop = true;
            this.rbSystemFont.Text = "Písmo z tohoto PC:";
            this.rbSystemFont.CheckedChanged += new System.EventHandler(this.selection_Changed);
            // 
            // cbSystemFonts
            // 
            this.cbSystemFonts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbSystemFonts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSystemFonts.Location = new System.Drawing.Point(67, 78);
            this.cbSystemFonts.Name = "cbSystemFonts";
            this.cbSystemFonts.Size = new System.Drawing.Size(337, 21);
            this.cbSystemFonts.Sorted = true;
            this.cbSystemFonts.TabIndex = 1;
            this.cbSystemFonts.SelectedIndexChanged += new System.EventHandler(this.selection_Changed);
            // 
            // rbWebFont
            // 
            this.rbWebFont.AutoSize = true;
            this.rbWebFont.Location = new System.Drawing.Point(49, 113);
            this.rbWebFont.Name = "rbWebFont";
            this.rbWebFont.TabIndex = 2;
            this.rbWebFont.Text = "Webové písmo:";
            this.rbWebFont.CheckedChanged += new System.EventHandler(this.selection_Changed);
            // 
            // lblFamilyName
            // 
            this.lblFamilyName.AutoSize = true;
            this.lblFamilyName.Location = new System.Drawing.Point(64, 139);
            this.lblFamilyName.Name = "lblFamilyName";
            this.lblFamilyName.TabIndex = 3;
            this.lblFamilyName.Text = "Název písma:";
            // 
            // eFamilyName
            // 
            this.eFamilyName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eFamilyName.Location = new System.Drawing.Point(67, 155);
            this.eFamilyName.Name = "eFamilyName";
            this.eFamilyName.Size = new System.Drawing.Size(337, 20);
            this.eFamilyName.TabIndex = 4;
            this.eFamilyName.TextChanged += new System.EventHandler(this.selection_Changed);
            // 
            // lblUrl
            // 
            this.lblUrl.AutoSize = true;
            this.lblUrl.Location = new System.Drawing.Point(64, 181);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.TabIndex = 5;
            this.lblUrl.Text = "Webová adresa písma (CSS):";
            // 
            // eUrl
            // 
            this.eUrl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eUrl.Location = new System.Drawing.Point(67, 197);
            this.eUrl.Name = "eUrl";
            this.eUrl.Size = new System.Drawing.Size(337, 20);
            this.eUrl.TabIndex = 6;
            this.eUrl.TextChanged += new System.EventHandler(this.selection_Changed);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblWarning);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5);
            this.panel2.Size = new System.Drawing.Size(491, 45);
            this.panel2.TabIndex = 7;
            // 
            // lblWarning
            // 
            this.lblWarning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblWarning.ForeColor = System.Drawing.Color.FromArgb(255, 128, 128);
            this.lblWarning.Location = new System.Drawing.Point(5, 5);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(481, 35);
            this.lblWarning.TabIndex = 0;
            this.lblWarning.Visible = false;
            // 
            // NewWebFontPage1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.eUrl);
            this.Controls.Add(this.lblUrl);
            this.Controls.Add(this.eFamilyName);
            this.Controls.Add(this.lblFamilyName);
            this.Controls.Add(this.rbWebFont);
            this.Controls.Add(this.cbSystemFonts);
            this.Controls.Add(this.rbSystemFont);
            this.Name = "NewWebFontPage1";
            this.Size = new System.Drawing.Size(491, 237);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbSystemFont;
        private System.Windows.Forms.ComboBox cbSystemFonts;
        private System.Windows.Forms.RadioButton rbWebFont;
        private System.Windows.Forms.Label lblFamilyName;
        private System.Windows.Forms.TextBox eFamilyName;
        private System.Windows.Forms.Label lblUrl;
        private System.Windows.Forms.TextBox eUrl;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblWarning;
    }
}
