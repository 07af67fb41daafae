namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    partial class TextDecoration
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
            this.cbTextDec = new System.Windows.Forms.ComboBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbTextDec
            // 
            this.cbTextDec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTextDec.FormattingEnabled = true;
            this.cbTextDec.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
            this.cbTextDec.Location = new System.Drawing.Point(8, 20);
            this.cbTextDec.Name = "cbTextDec";
            this.cbTextDec.Size = new System.Drawing.Size(190, 21);
            this.cbTextDec.TabIndex = 4;
            this.cbTextDec.SelectedIndexChanged += new System.EventHandler(this.cbAlign_SelectedIndexChanged);
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(6, 6);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(55, 13);
            this.lblInfo.TabIndex = 5;
            this.lblInfo.Text = "Zarovnani";
            // 
            // TextDecoration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbTextDec);
            this.Controls.Add(this.lblInfo);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "TextDecoration";
            this.Size = new System.Drawing.Size(310, 64);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextDecoration_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cbTextDec;
        private System.Windows.Forms.Label lblInfo;
    }
}
