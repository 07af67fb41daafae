namespace Quaretix.InShop.Designer.Modules.Exchange
{
    partial class ImportColumnDef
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportColumnDef));
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.gpClientArea = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.spCont = new System.Windows.Forms.SplitContainer();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lNodes = new Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txbSearch = new System.Windows.Forms.TextBox();
            this.lbFormatData = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lbSourceData = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.cbReferField = new System.Windows.Forms.CheckBox();
            this.lbDefaultValue = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lbDataType = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.lbDescription = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.gpProperty = new Quaretix.InShop.Designer.GUI.Components.AVGradientPanel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.tpDesc = new Quaretix.InShop.Designer.GUI.Components.AVThinPanel();
            this.tpHeader = new Quaretix.InShop.Designer.GUI.Components.AVThickPanel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.gpClientArea.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.spCont.Panel1.SuspendLayout();
            this.spCont.Panel2.SuspendLayout();
            this.spCont.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(451, 313);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 66;
            this.button1.Text = "Storno";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            this.button2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button2.Location = new System.Drawing.Point(366, 313);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 67;
            this.button2.Text = "OK";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // gpClientArea
            // 
            this.gpClientArea.BackColor = System.Drawing.SystemColors.Control;
            this.gpClientArea.ColorGradientEnd = System.Drawing.SystemColors.Window;
            this.gpClientArea.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.gpClientArea.Controls.Add(this.panel1);
            this.gpClientArea.Controls.Add(this.tpDesc);
            this.gpClientArea.Controls.Add(this.tpHeader);
            this.gpClientArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpClientArea.DoubleBufferedEnabled = true;
            this.gpClientArea.DrawBottomLine = true;
            this.gpClientArea.DrawGradient = true;
            this.gpClientArea.DrawLeftLine = true;
            this.gpClientArea.DrawRightLine = true;
            this.gpClientArea.DrawTopLine = false;
            this.gpClientArea.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameRightColor = System.Drawing.Color.Gray;
            this.gpClientArea.FrameTopColor = System.Drawing.Color.Gray;
            this.gpClientArea.GradientAngle = 90F;
            this.gpClientArea.HorizontalStringAlignment = System.Drawing.StringAlignment.Center;
            this.gpClientArea.Image = null;
            this.gpClientArea.ImageXPos = 9;
            this.gpClientArea.ImageYPos = 18;
            this.gpClientArea.Location = new System.Drawing.Point(7, 7);
            this.gpClientArea.Name = "gpClientArea";
            this.gpClientArea.Size = new System.Drawing.Size(519, 300);
            this.gpClientArea.TabIndex = 68;
            this.gpClientArea.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Controls.Add(this.webBrowser1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 54);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(519, 246);
            this.panel1.TabIndex = 66;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.spCont);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(519, 246);
            this.panel3.TabIndex = 67;
            // 
            // spCont
            // 
            this.spCont.BackColor = System.Drawing.Color.Transparent;
            this.spCont.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spCont.Location = new System.Drawing.Point(0, 0);
            this.spCont.Name = "spCont";
            // 
            // spCont.Panel1
            // 
            this.spCont.Panel1.Controls.Add(this.panel4);
            this.spCont.Panel1.Controls.Add(this.panel2);
            // 
            // spCont.Panel2
            // 
            this.spCont.Panel2.Controls.Add(this.lbFormatData);
            this.spCont.Panel2.Controls.Add(this.lbSourceData);
            this.spCont.Panel2.Controls.Add(this.cbReferField);
            this.spCont.Panel2.Controls.Add(this.lbDefaultValue);
            this.spCont.Panel2.Controls.Add(this.lbDataType);
            this.spCont.Panel2.Controls.Add(this.lbDescription);
            this.spCont.Panel2.Controls.Add(this.gpProperty);
            this.spCont.Panel2.Padding = new System.Windows.Forms.Padding(8, 0, 8, 8);
            this.spCont.Size = new System.Drawing.Size(519, 246);
            this.spCont.SplitterDistance = 231;
            this.spCont.TabIndex = 67;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lNodes);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(0, 30);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(231, 216);
            this.panel4.TabIndex = 2;
            // 
            // lNodes
            // 
            this.lNodes.CheckOnClick = true;
            this.lNodes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lNodes.FormattingEnabled = true;
            this.lNodes.HighlightedItem = -1;
            this.lNodes.HightlightEndColor = System.Drawing.Color.FromArgb(10, 255, 0, 0);
            this.lNodes.HightlightFontStyle = System.Drawing.FontStyle.Bold;
            this.lNodes.HightlightStartColor = System.Drawing.Color.FromArgb(70, 255, 0, 0);
            this.lNodes.Location = new System.Drawing.Point(0, 0);
            this.lNodes.Name = "lNodes";
            this.lNodes.Size = new System.Drawing.Size(231, 216);
            this.lNodes.TabIndex = 0;
            this.lNodes.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lNodes_ItemCheck);
            this.lNodes.SelectedIndexChanged += new System.EventHandler(this.lNodes_SelectedIndexChanged);
            this.lNodes.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lNodes_Format);
            this.lNodes.Leave += new System.EventHandler(this.lNodes_Leave);
            this.lNodes.MouseHover += new System.EventHandler(this.lNodes_MouseHover);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this.txbSearch);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(231, 30);
            this.panel2.TabIndex = 1;
            // 
            // txbSearch
            // 
            this.txbSearch.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.txbSearch.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txbSearch.ForeColor = System.Drawing.Color.DimGray;
            this.txbSearch.Location = new System.Drawing.Point(29, 6);
            this.txbSearch.Name = "txbSearch";
            this.txbSearch.Size = new System.Drawing.Size(202, 20);
            this.txbSearch.TabIndex = 5;
            this.txbSearch.TextChanged += new System.EventHandler(this.txbSearch_TextChanged);
            this.txbSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txbSearch_KeyDown);
            // 
            // lbFormatData
            // 
            this.lbFormatData.AcceptsReturn = true;
            this.lbFormatData.AcceptsTab = true;
            this.lbFormatData.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbFormatData.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lbFormatData.LabelSpacing = 8;
            this.lbFormatData.LabelText = "Format hodnot";
            this.lbFormatData.Location = new System.Drawing.Point(124, 121);
            this.lbFormatData.Name = "lbFormatData";
            this.lbFormatData.Size = new System.Drawing.Size(152, 20);
            this.lbFormatData.TabIndex = 44;
            this.lbFormatData.Leave += new System.EventHandler(this.lbFormatData_Leave);
            // 
            // lbSourceData
            // 
            this.lbSourceData.AcceptsReturn = true;
            this.lbSourceData.AcceptsTab = true;
            this.lbSourceData.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbSourceData.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lbSourceData.LabelSpacing = 8;
            this.lbSourceData.LabelText = "Zdrojový sloupec";
            this.lbSourceData.Location = new System.Drawing.Point(119, 47);
            this.lbSourceData.Name = "lbSourceData";
            this.lbSourceData.ReadOnly = true;
            this.lbSourceData.Size = new System.Drawing.Size(157, 20);
            this.lbSourceData.TabIndex = 41;
            // 
            // cbReferField
            // 
            this.cbReferField.AutoSize = true;
            this.cbReferField.Location = new System.Drawing.Point(8, 24);
            this.cbReferField.Name = "cbReferField";
            this.cbReferField.Size = new System.Drawing.Size(15, 14);
            this.cbReferField.TabIndex = 37;
            this.cbReferField.Tag = "Použít jako referenční pole pro objekt {0}";
            this.cbReferField.UseVisualStyleBackColor = true;
            this.cbReferField.CheckedChanged += new System.EventHandler(this.cbReferField_CheckedChanged);
            // 
            // lbDefaultValue
            // 
            this.lbDefaultValue.AcceptsReturn = true;
            this.lbDefaultValue.AcceptsTab = true;
            this.lbDefaultValue.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbDefaultValue.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lbDefaultValue.LabelSpacing = 8;
            this.lbDefaultValue.LabelText = "Výchozí hodnota";
            this.lbDefaultValue.Location = new System.Drawing.Point(124, 147);
            this.lbDefaultValue.Name = "lbDefaultValue";
            this.lbDefaultValue.Size = new System.Drawing.Size(152, 20);
            this.lbDefaultValue.TabIndex = 35;
            this.lbDefaultValue.Leave += new System.EventHandler(this.lbDefaultValue_Leave);
            // 
            // lbDataType
            // 
            this.lbDataType.AcceptsReturn = true;
            this.lbDataType.AcceptsTab = true;
            this.lbDataType.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbDataType.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
            this.lbDataType.LabelSpacing = 8;
            this.lbDataType.LabelText = "Datový typ";
            this.lbDataType.Location = new System.Drawing.Point(119, 73);
            this.lbDataType.Name = "lbDataType";
            this.lbDataType.Size = new System.Drawing.Size(157, 20);
            this.lbDataType.TabIndex = 34;
            // 
            // lbDescription
            // 
            this.lbDescription.AcceptsReturn = true;
            this.lbDescription.AcceptsTab = true;
            this.lbDescription.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbDescription.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lbDescription.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.lbDescription.LabelSpacing = 3;
            this.lbDescription.LabelText = "Popis pole";
            this.lbDescription.Location = new System.Drawing.Point(8, 196);
            this.lbDescription.Multiline = true;
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(268, 42);
            this.lbDescription.TabIndex = 31;
            // 
            // gpProperty
            // 
            this.gpProperty.BackColor = System.Drawing.Color.Transparent;
            this.gpProperty.ColorGradientEnd = System.Drawing.Color.Transparent;
            this.gpProperty.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.gpProperty.Dock = System.Windows.Forms.DockStyle.Top;
            this.gpProperty.DoubleBufferedEnabled = true;
            this.gpProperty.DrawBottomLine = false;
            this.gpProperty.DrawGradient = true;
            this.gpProperty.DrawLeftLine = false;
            this.gpProperty.DrawRightLine = false;
            this.gpProperty.DrawTopLine = false;
            this.gpProperty.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.gpProperty.FrameBottomColor = System.Drawing.Color.Gray;
            this.gpProperty.FrameLeftColor = System.Drawing.Color.Gray;
            this.gpProperty.FrameRightColor = System.Drawing.Color.Gray;
            this.gpProperty.FrameTopColor = System.Drawing.Color.Gray;
            this.gpProperty.GradientAngle = 0F;
            this.gpProperty.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.gpProperty.Image = null;
            this.gpProperty.ImageXPos = 1;
            this.gpProperty.ImageYPos = 0;
            this.gpProperty.Location = new System.Drawing.Point(8, 0);
            this.gpProperty.Name = "gpProperty";
            this.gpProperty.Size = new System.Drawing.Size(268, 18);
            this.gpProperty.TabIndex = 30;
            this.gpProperty.Tag = "Vlastnost {0}";
            this.gpProperty.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(519, 246);
            this.webBrowser1.TabIndex = 65;
            // 
            // tpDesc
            // 
            this.tpDesc.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpDesc.ColorGradientStart = System.Drawing.SystemColors.ControlLightLight;
            this.tpDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpDesc.DoubleBufferedEnabled = true;
            this.tpDesc.DrawBottomLine = true;
            this.tpDesc.DrawGradient = true;
            this.tpDesc.DrawLeftLine = true;
            this.tpDesc.DrawRightLine = true;
            this.tpDesc.DrawTopLine = true;
            this.tpDesc.FrameBottomColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameLeftColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameRightColor = System.Drawing.SystemColors.ControlDarkDark;
            this.tpDesc.FrameTopColor = System.Drawing.Color.FromArgb(212, 208, 200);
            this.tpDesc.GradientAngle = 90F;
            this.tpDesc.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpDesc.Image = null;
            this.tpDesc.ImageXPos = 4;
            this.tpDesc.ImageYPos = 3;
            this.tpDesc.Location = new System.Drawing.Point(0, 25);
            this.tpDesc.Name = "tpDesc";
            this.tpDesc.Size = new System.Drawing.Size(519, 29);
            this.tpDesc.TabIndex = 64;
            this.tpDesc.Text = "Zatrhněte vlastnost, kterou chcete namapovat na vybraný sloupec zdrojového soboru";
            this.tpDesc.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // tpHeader
            // 
            this.tpHeader.BackColor = System.Drawing.SystemColors.ControlDark;
            this.tpHeader.ColorGradientEnd = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.ColorGradientStart = System.Drawing.SystemColors.ControlLight;
            this.tpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.tpHeader.DoubleBufferedEnabled = true;
            this.tpHeader.DrawBottomLine = true;
            this.tpHeader.DrawGradient = false;
            this.tpHeader.DrawLeftLine = true;
            this.tpHeader.DrawRightLine = true;
            this.tpHeader.DrawTopLine = true;
            this.tpHeader.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tpHeader.ForeColor = System.Drawing.Color.White;
            this.tpHeader.FrameBottomColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameLeftColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameRightColor = System.Drawing.Color.Gray;
            this.tpHeader.FrameTopColor = System.Drawing.Color.Gray;
            this.tpHeader.GradientAngle = 90F;
            this.tpHeader.HorizontalStringAlignment = System.Drawing.StringAlignment.Near;
            this.tpHeader.Image = null;
            this.tpHeader.ImageXPos = 4;
            this.tpHeader.ImageYPos = 3;
            this.tpHeader.Location = new System.Drawing.Point(0, 0);
            this.tpHeader.Name = "tpHeader";
            this.tpHeader.Size = new System.Drawing.Size(519, 25);
            this.tpHeader.TabIndex = 63;
            this.tpHeader.Tag = "Definice importu sloupce {0}";
            this.tpHeader.Text = "Definice importu sloupce {0}";
            this.tpHeader.VerticalStringAlignment = System.Drawing.StringAlignment.Center;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = Quaretix.InShop.Designer.Modules.Exchange.Properties.Resources.Search;
            this.pictureBox1.Location = new System.Drawing.Point(3, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // ImportColumnDef
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(533, 347);
            this.Controls.Add(this.gpClientArea);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.button2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImportColumnDef";
            this.Padding = new System.Windows.Forms.Padding(7, 7, 7, 40);
            this.Text = "ImportColumnDef";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ImportColumnDef_Load);
            this.gpClientArea.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.spCont.Panel1.ResumeLayout(false);
            this.spCont.Panel2.ResumeLayout(false);
            this.spCont.Panel2.PerformLayout();
            this.spCont.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpClientArea;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.SplitContainer spCont;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private Quaretix.InShop.Designer.GUI.Components.AVThinPanel tpDesc;
        private Quaretix.InShop.Designer.GUI.Components.AVThickPanel tpHeader;
        private Quaretix.InShop.Designer.GUI.Components.AVGradientPanel gpProperty;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lbDataType;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lbDescription;
        private Quaretix.InShop.Designer.GUI.Components.AVCheckedListBox lNodes;
        private System.Windows.Forms.CheckBox cbReferField;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lbDefaultValue;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lbSourceData;
        private Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit lbFormatData;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox txbSearch;
    }
}
