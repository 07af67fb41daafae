namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
	partial class BackgroundImage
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
	        this.components = new System.ComponentModel.Container();
	        this.cbRepeat = new System.Windows.Forms.ComboBox();
	        this.cbPositionX = new System.Windows.Forms.ComboBox();
	        this.cbPositionY = new System.Windows.Forms.ComboBox();
	        this.cbAttachment = new System.Windows.Forms.ComboBox();
	        this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
	        this.pnlHorizontalValue = new System.Windows.Forms.Panel();
	        this.cbHorizontalUnits = new System.Windows.Forms.ComboBox();
	        this.ceHorizontal = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
	        this.lblHorizontal = new System.Windows.Forms.Label();
	        this.pnlPosition = new System.Windows.Forms.Panel();
	        this.pnlVerticalValue = new System.Windows.Forms.Panel();
	        this.cbVerticalUnits = new System.Windows.Forms.ComboBox();
	        this.ceVertical = new Quaretix.InShop.Designer.GUI.Components.CurrencyEdit();
	        this.lblVertical = new System.Windows.Forms.Label();
	        this.pnlImageBase = new System.Windows.Forms.Panel();
	        this.underlineLabel2 = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
	        this.lblPosition = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
	        this.btnSmallSelectPicture = new System.Windows.Forms.Button();
	        this.lblImageName = new System.Windows.Forms.Label();
	        this.btnClearImage = new System.Windows.Forms.Button();
	        this.pictureBox1 = new System.Windows.Forms.PictureBox();
	        this.lblRepeat = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
	        this.lblAttachment = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
	        this.pnlEmptyPicture = new System.Windows.Forms.Panel();
	        this.btnSelectPicture = new System.Windows.Forms.Button();
	        this.colorDialog = new System.Windows.Forms.ColorDialog();
	        this.pnlHorizontalValue.SuspendLayout();
	        this.pnlPosition.SuspendLayout();
	        this.pnlVerticalValue.SuspendLayout();
	        this.pnlImageBase.SuspendLayout();
	        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
	        this.pnlEmptyPicture.SuspendLayout();
	        this.SuspendLayout();
	        // 
	        // cbRepeat
	        // 
	        this.cbRepeat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	        this.cbRepeat.FormattingEnabled = true;
	        this.cbRepeat.Items.AddRange(new object[] {
            "repeat\t- opakovat\r v obou směrech",
            "repeat-x\t- opakovat v ose X",
            "repeat-y\t- opakovat v ose Y",
            "no-repeat\t- neopakovat",
            "inherit\t- dědit"});
	        this.cbRepeat.Location = new System.Drawing.Point(293, 68);
	        this.cbRepeat.Name = "cbRepeat";
	        this.cbRepeat.Size = new System.Drawing.Size(188, 21);
	        this.cbRepeat.TabIndex = 6;
	        this.cbRepeat.SelectedIndexChanged += new System.EventHandler(this.cbRepeat_SelectedIndexChanged);
	        // 
	        // cbPositionX
	        // 
	        this.cbPositionX.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	        this.cbPositionX.FormattingEnabled = true;
	        this.cbPositionX.Items.AddRange(new object[] {
            "left",
            "center",
            "right",
            "custom"});
	        this.cbPositionX.Location = new System.Drawing.Point(74, 6);
	        this.cbPositionX.Name = "cbPositionX";
	        this.cbPositionX.Size = new System.Drawing.Size(88, 21);
	        this.cbPositionX.TabIndex = 9;
	        this.cbPositionX.SelectedIndexChanged += new System.EventHandler(this.cbPositionX_SelectedIndexChanged);
	        // 
	        // cbPositionY
	        // 
	        this.cbPositionY.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	        this.cbPositionY.FormattingEnabled = true;
	        this.cbPositionY.Items.AddRange(new object[] {
            "top",
            "center",
            "down",
            "custom"});
	        this.cbPositionY.Location = new System.Drawing.Point(74, 30);
	        this.cbPositionY.Name = "cbPositionY";
	        this.cbPositionY.Size = new System.Drawing.Size(88, 21);
	        this.cbPositionY.TabIndex = 11;
	        this.cbPositionY.SelectedIndexChanged += new System.EventHandler(this.cbPositionY_SelectedIndexChanged);
	        // 
	        // cbAttachment
	        // 
	        this.cbAttachment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	        this.cbAttachment.FormattingEnabled = true;
	        this.cbAttachment.Items.AddRange(new object[] {
            "scroll\t- posouvat se stránkou",
            "fixed\t- neposouvat"});
	        this.cbAttachment.Location = new System.Drawing.Point(293, 94);
	        this.cbAttachment.Name = "cbAttachment";
	        this.cbAttachment.Size = new System.Drawing.Size(188, 21);
	        this.cbAttachment.TabIndex = 6;
	        this.cbAttachment.SelectedIndexChanged += new System.EventHandler(this.cbAttachment_SelectedIndexChanged);
	        // 
	        // pnlHorizontalValue
	        // 
	        this.pnlHorizontalValue.Controls.Add(this.cbHorizontalUnits);
	        this.pnlHorizontalValue.Controls.Add(this.ceHorizontal);
	        this.pnlHorizontalValue.Location = new System.Drawing.Point(168, 6);
	        this.pnlHorizontalValue.Name = "pnlHorizontalValue";
	        this.pnlHorizontalValue.Size = new System.Drawing.Size(98, 25);
	        this.pnlHorizontalValue.TabIndex = 13;
	        // 
	        // cbHorizontalUnits
	        // 
	        this.cbHorizontalUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	        this.cbHorizontalUnits.FormattingEnabled = true;
	        this.cbHorizontalUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
	        this.cbHorizontalUnits.Location = new System.Drawing.Point(48, 1);
	        this.cbHorizontalUnits.Name = "cbHorizontalUnits";
	        this.cbHorizontalUnits.Size = new System.Drawing.Size(46, 21);
	        this.cbHorizontalUnits.TabIndex = 5;
	        this.cbHorizontalUnits.SelectedIndexChanged += new System.EventHandler(this.cbHorizontalUnits_SelectedIndexChanged);
	        // 
	        // ceHorizontal
	        // 
	        this.ceHorizontal.AutoUpdateInterval = 1500;
	        this.ceHorizontal.AutoUpdateValue = false;
	        this.ceHorizontal.CurrencyFormat = "{0}";
	        this.ceHorizontal.ForeColor = System.Drawing.SystemColors.ControlText;
	        this.ceHorizontal.IgnoreDecimalSeparator = false;
	        this.ceHorizontal.Location = new System.Drawing.Point(3, 1);
	        this.ceHorizontal.MaxLength = 20;
	        this.ceHorizontal.MinusValueEnabled = true;
	        this.ceHorizontal.Name = "ceHorizontal";
	        this.ceHorizontal.NullString = "(nezadáno)";
	        this.ceHorizontal.NumberFormat = "#,##0.00";
	        this.ceHorizontal.Size = new System.Drawing.Size(43, 20);
	        this.ceHorizontal.TabIndex = 4;
	        this.ceHorizontal.Text = "0";
	        this.ceHorizontal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
	        this.ceHorizontal.TruncateNumberFormat = "#,##0.";
	        this.ceHorizontal.Value = 0;
	        this.ceHorizontal.TextChanged += new System.EventHandler(this.ceHorizontal_TextChanged);
	        // 
	        // lblHorizontal
	        // 
	        this.lblHorizontal.AutoSize = true;
	        this.lblHorizontal.Location = new System.Drawing.Point(2, 12);
	        this.lblHorizontal.Name = "lblHorizontal";
	        this.lblHorizontal.Size = new System.Drawing.Size(66, 13);
	        this.lblHorizontal.TabIndex = 6;
	        this.lblHorizontal.Text = "Horizontalne";
	        // 
	        // pnlPosition
	        // 
	        this.pnlPosition.Controls.Add(this.cbPositionX);
	        this.pnlPosition.Controls.Add(this.cbPositionY);
	        this.pnlPosition.Controls.Add(this.pnlVerticalValue);
	        this.pnlPosition.Controls.Add(this.pnlHorizontalValue);
	        this.pnlPosition.Controls.Add(this.lblVertical);
	        this.pnlPosition.Controls.Add(this.lblHorizontal);
	        this.pnlPosition.Location = new System.Drawing.Point(219, 5);
	        this.pnlPosition.Name = "pnlPosition";
	        this.pnlPosition.Size = new System.Drawing.Size(266, 58);
	        this.pnlPosition.TabIndex = 14;
	        // 
	        // pnlVerticalValue
	        // 
	        this.pnlVerticalValue.Controls.Add(this.cbVerticalUnits);
	        this.pnlVerticalValue.Controls.Add(this.ceVertical);
	        this.pnlVerticalValue.Location = new System.Drawing.Point(168, 31);
	        this.pnlVerticalValue.Name = "pnlVerticalValue";
	        this.pnlVerticalValue.Size = new System.Drawing.Size(98, 26);
	        this.pnlVerticalValue.TabIndex = 13;
	        // 
	        // cbVerticalUnits
	        // 
	        this.cbVerticalUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	        this.cbVerticalUnits.FormattingEnabled = true;
	        this.cbVerticalUnits.Items.AddRange(new object[] {
            "px",
            "pt",
            "ex",
            "em",
            "cm",
            "mm",
            "pc",
            "in",
            "%"});
	        this.cbVerticalUnits.Location = new System.Drawing.Point(48, 1);
	        this.cbVerticalUnits.Name = "cbVerticalUnits";
	        this.cbVerticalUnits.Size = new System.Drawing.Size(46, 21);
	        this.cbVerticalUnits.TabIndex = 8;
	        this.cbVerticalUnits.SelectedIndexChanged += new System.EventHandler(this.cbVerticalUnits_SelectedIndexChanged);
	        // 
	        // ceVertical
	        // 
	        this.ceVertical.AutoUpdateInterval = 1500;
	        this.ceVertical.AutoUpdateValue = false;
	        this.ceVertical.CurrencyFormat = "{0}";
	        this.ceVertical.ForeColor = System.Drawing.SystemColors.ControlText;
	        this.ceVertical.IgnoreDecimalSeparator = false;
	        this.ceVertical.Location = new System.Drawing.Point(3, 1);
	        this.ceVertical.MaxLength = 20;
	        this.ceVertical.MinusValueEnabled = true;
	        this.ceVertical.Name = "ceVertical";
	        this.ceVertical.NullString = "(nezadáno)";
	        this.ceVertical.NumberFormat = "#,##0.00";
	        this.ceVertical.Size = new System.Drawing.Size(43, 20);
	        this.ceVertical.TabIndex = 7;
	        this.ceVertical.Text = "0";
	        this.ceVertical.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
	        this.ceVertical.TruncateNumberFormat = "#,##0.";
	        this.ceVertical.Value = 0;
	        this.ceVertical.TextChanged += new System.EventHandler(this.ceVertical_TextChanged);
	        // 
	        // lblVertical
	        // 
	        this.lblVertical.AutoSize = true;
	        this.lblVertical.Location = new System.Drawing.Point(3, 35);
	        this.lblVertical.Name = "lblVertical";
	        this.lblVertical.Size = new System.Drawing.Size(54, 13);
	        this.lblVertical.TabIndex = 9;
	        this.lblVertical.Text = "Vertikalne";
	        // 
	        // pnlImageBase
	        // 
	        this.pnlImageBase.AutoScroll = true;
	        this.pnlImageBase.Controls.Add(this.cbRepeat);
	        this.pnlImageBase.Controls.Add(this.underlineLabel2);
	        this.pnlImageBase.Controls.Add(this.pnlPosition);
	        this.pnlImageBase.Controls.Add(this.lblPosition);
	        this.pnlImageBase.Controls.Add(this.btnSmallSelectPicture);
	        this.pnlImageBase.Controls.Add(this.lblImageName);
	        this.pnlImageBase.Controls.Add(this.btnClearImage);
	        this.pnlImageBase.Controls.Add(this.cbAttachment);
	        this.pnlImageBase.Controls.Add(this.pictureBox1);
	        this.pnlImageBase.Controls.Add(this.lblRepeat);
	        this.pnlImageBase.Controls.Add(this.lblAttachment);
	        this.pnlImageBase.Controls.Add(this.pnlEmptyPicture);
	        this.pnlImageBase.Dock = System.Windows.Forms.DockStyle.Fill;
	        this.pnlImageBase.Location = new System.Drawing.Point(0, 0);
	        this.pnlImageBase.Name = "pnlImageBase";
	        this.pnlImageBase.Size = new System.Drawing.Size(532, 146);
	        this.pnlImageBase.TabIndex = 15;
	        // 
	        // underlineLabel2
	        // 
	        this.underlineLabel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
	        this.underlineLabel2.GradientEndColor = System.Drawing.Color.Transparent;
	        this.underlineLabel2.GradientHeight = 1;
	        this.underlineLabel2.GradientLength = 80;
	        this.underlineLabel2.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
	        this.underlineLabel2.LineStartLeft = 0;
	        this.underlineLabel2.LineStartTop = 1;
	        this.underlineLabel2.Location = new System.Drawing.Point(165, 61);
	        this.underlineLabel2.Name = "underlineLabel2";
	        this.underlineLabel2.Size = new System.Drawing.Size(135, 10);
	        this.underlineLabel2.TabIndex = 115;
	        // 
	        // lblPosition
	        // 
	        this.lblPosition.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
	        this.lblPosition.GradientEndColor = System.Drawing.Color.Transparent;
	        this.lblPosition.GradientHeight = 0;
	        this.lblPosition.GradientLength = 80;
	        this.lblPosition.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
	        this.lblPosition.LineStartLeft = 0;
	        this.lblPosition.LineStartTop = 16;
	        this.lblPosition.Location = new System.Drawing.Point(165, 14);
	        this.lblPosition.Name = "lblPosition";
	        this.lblPosition.Size = new System.Drawing.Size(126, 18);
	        this.lblPosition.TabIndex = 115;
	        this.lblPosition.Text = "Pozice:";
	        // 
	        // btnSmallSelectPicture
	        // 
	        this.btnSmallSelectPicture.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
	        this.btnSmallSelectPicture.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	        this.btnSmallSelectPicture.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
	        this.btnSmallSelectPicture.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources._3dots;
	        this.btnSmallSelectPicture.Location = new System.Drawing.Point(128, 1);
	        this.btnSmallSelectPicture.Margin = new System.Windows.Forms.Padding(0);
	        this.btnSmallSelectPicture.Name = "btnSmallSelectPicture";
	        this.btnSmallSelectPicture.Size = new System.Drawing.Size(18, 18);
	        this.btnSmallSelectPicture.TabIndex = 116;
	        this.btnSmallSelectPicture.UseVisualStyleBackColor = true;
	        this.btnSmallSelectPicture.Visible = false;
	        this.btnSmallSelectPicture.Click += new System.EventHandler(this.btnSmallSelectPicture_Click);
	        // 
	        // lblImageName
	        // 
	        this.lblImageName.Location = new System.Drawing.Point(3, 116);
	        this.lblImageName.Name = "lblImageName";
	        this.lblImageName.Size = new System.Drawing.Size(144, 23);
	        this.lblImageName.TabIndex = 17;
	        this.lblImageName.Text = "-";
	        this.lblImageName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
	        // 
	        // btnClearImage
	        // 
	        this.btnClearImage.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
	        this.btnClearImage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
	        this.btnClearImage.Image = global::Quaretix.InShop.Designer.Modules.Properties.Resources.close_black_8x8;
	        this.btnClearImage.Location = new System.Drawing.Point(111, 1);
	        this.btnClearImage.Name = "btnClearImage";
	        this.btnClearImage.Size = new System.Drawing.Size(18, 18);
	        this.btnClearImage.TabIndex = 12;
	        this.btnClearImage.UseVisualStyleBackColor = true;
	        this.btnClearImage.Visible = false;
	        this.btnClearImage.EnabledChanged += new System.EventHandler(this.btnClearImage_EnabledChanged);
	        this.btnClearImage.Click += new System.EventHandler(this.btnClearImage_Click);
	        // 
	        // pictureBox1
	        // 
	        this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	        this.pictureBox1.Location = new System.Drawing.Point(0, 0);
	        this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
	        this.pictureBox1.Name = "pictureBox1";
	        this.pictureBox1.Size = new System.Drawing.Size(147, 116);
	        this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
	        this.pictureBox1.TabIndex = 8;
	        this.pictureBox1.TabStop = false;
	        this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
	        this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
	        this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
	        this.pictureBox1.MouseHover += new System.EventHandler(this.pictureBox1_MouseHover);
	        // 
	        // lblRepeat
	        // 
	        this.lblRepeat.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
	        this.lblRepeat.GradientEndColor = System.Drawing.Color.Transparent;
	        this.lblRepeat.GradientHeight = 1;
	        this.lblRepeat.GradientLength = 80;
	        this.lblRepeat.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
	        this.lblRepeat.LineStartLeft = 0;
	        this.lblRepeat.LineStartTop = 18;
	        this.lblRepeat.Location = new System.Drawing.Point(165, 70);
	        this.lblRepeat.Name = "lblRepeat";
	        this.lblRepeat.Size = new System.Drawing.Size(126, 19);
	        this.lblRepeat.TabIndex = 115;
	        this.lblRepeat.Text = "Opakovani:";
	        // 
	        // lblAttachment
	        // 
	        this.lblAttachment.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
	        this.lblAttachment.GradientEndColor = System.Drawing.Color.Transparent;
	        this.lblAttachment.GradientHeight = 1;
	        this.lblAttachment.GradientLength = 80;
	        this.lblAttachment.GradientStartColor = System.Drawing.SystemColors.ControlDarkDark;
	        this.lblAttachment.LineStartLeft = 0;
	        this.lblAttachment.LineStartTop = 18;
	        this.lblAttachment.Location = new System.Drawing.Point(165, 96);
	        this.lblAttachment.Name = "lblAttachment";
	        this.lblAttachment.Size = new System.Drawing.Size(126, 20);
	        this.lblAttachment.TabIndex = 115;
	        this.lblAttachment.Text = "Skrolování:";
	        // 
	        // pnlEmptyPicture
	        // 
	        this.pnlEmptyPicture.Controls.Add(this.btnSelectPicture);
	        this.pnlEmptyPicture.Location = new System.Drawing.Point(163, 1);
	        this.pnlEmptyPicture.Name = "pnlEmptyPicture";
	        this.pnlEmptyPicture.Size = new System.Drawing.Size(335, 127);
	        this.pnlEmptyPicture.TabIndex = 18;
	        this.pnlEmptyPicture.Visible = false;
	        // 
	        // btnSelectPicture
	        // 
	        this.btnSelectPicture.Location = new System.Drawing.Point(18, 15);
	        this.btnSelectPicture.Name = "btnSelectPicture";
	        this.btnSelectPicture.Size = new System.Drawing.Size(98, 23);
	        this.btnSelectPicture.TabIndex = 0;
	        this.btnSelectPicture.Text = "Vybrat obrázek...";
	        this.btnSelectPicture.UseVisualStyleBackColor = true;
	        this.btnSelectPicture.Click += new System.EventHandler(this.btnSelectPicture_Click);
	        // 
	        // colorDialog
	        // 
	        this.colorDialog.FullOpen = true;
	        // 
	        // BackgroundImage
	        // 
	        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	        this.Controls.Add(this.pnlImageBase);
	        this.Name = "BackgroundImage";
	        this.Size = new System.Drawing.Size(532, 146);
	        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BackgroundImage_KeyDown);
	        this.pnlHorizontalValue.ResumeLayout(false);
	        this.pnlHorizontalValue.PerformLayout();
	        this.pnlPosition.ResumeLayout(false);
	        this.pnlPosition.PerformLayout();
	        this.pnlVerticalValue.ResumeLayout(false);
	        this.pnlVerticalValue.PerformLayout();
	        this.pnlImageBase.ResumeLayout(false);
	        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
	        this.pnlEmptyPicture.ResumeLayout(false);
	        this.ResumeLayout(false);
	    }
	
	    #endregion

	    private System.Windows.Forms.ComboBox cbRepeat;
	    private System.Windows.Forms.PictureBox pictureBox1;
	    private System.Windows.Forms.ComboBox cbPositionX;
	    private System.Windows.Forms.ComboBox cbPositionY;
	    private System.Windows.Forms.ComboBox cbAttachment;
	    private System.Windows.Forms.Button btnClearImage;
	    private System.Windows.Forms.ToolTip toolTip1;
	    private System.Windows.Forms.Panel pnlHorizontalValue;
	    private System.Windows.Forms.ComboBox cbHorizontalUnits;
	    private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceHorizontal;
	    private System.Windows.Forms.Label lblHorizontal;
	    private System.Windows.Forms.Panel pnlPosition;
	    private System.Windows.Forms.Label lblVertical;
	    private System.Windows.Forms.Panel pnlVerticalValue;
	    private System.Windows.Forms.ComboBox cbVerticalUnits;
	    private Quaretix.InShop.Designer.GUI.Components.CurrencyEdit ceVertical;
	    private System.Windows.Forms.Panel pnlImageBase;
	    private System.Windows.Forms.ColorDialog colorDialog;
	    private System.Windows.Forms.Label lblImageName;
	    private System.Windows.Forms.Panel pnlEmptyPicture;
	    private System.Windows.Forms.Button btnSelectPicture;
	    private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel underlineLabel2;
	    private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblPosition;
	    private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblRepeat;
	    private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel lblAttachment;
	    private System.Windows.Forms.Button btnSmallSelectPicture;
	}
}
