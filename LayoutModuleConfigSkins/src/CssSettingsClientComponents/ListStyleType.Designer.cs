namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    partial class ListStyleType
    {
        private System.Windows.Forms.ComboBox cbListStyle;
        private System.Windows.Forms.Label lblInfo;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.cbListStyle = new System.Windows.Forms.ComboBox();
            this.lblInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cbListStyle
            // 
            this.cbListStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbListStyle.FormattingEnabled = true;
            this.cbListStyle.Location = new System.Drawing.Point(5, 27);
            this.cbListStyle.Name = "cbListStyle";
            this.cbListStyle.Size = new System.Drawing.Size(180, 21);
            this.cbListStyle.TabIndex = 7;
            this.cbListStyle.SelectedIndexChanged += new System.EventHandler(this.cbListStyle_SelectedIndexChanged);
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(3, 13);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(264, 13);
            this.lblInfo.TabIndex = 6;
            this.lblInfo.Text = "Vzhled uvozujícího symbolu položky seznamu položek";
            // 
            // ListStyleType
            // 
            this.Controls.Add(this.cbListStyle);
            this.Controls.Add(this.lblInfo);
            this.Name = "ListStyleType";
            this.Size = new System.Drawing.Size(268, 68);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListStyleType_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
