namespace Quaretix.InShop.Designer.Modules.ExtraPay
{
  partial class ExtraPayCodeBookEdit
  {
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
      this.leDescription = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.ceProcentValue = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
      this.ceWithVat = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
      this.ceWithoutVat = new Quaretix.InShop.Designer.GUI.Components.LabeledCurrencyEdit();
      this.rbAbsolute = new System.Windows.Forms.RadioButton();
      this.rbProcent = new System.Windows.Forms.RadioButton();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // leDescription
      // 
      this.leDescription.AcceptsReturn = true;
      this.leDescription.AcceptsTab = true;
      this.leDescription.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.leDescription.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
      this.leDescription.LabelSpacing = 8;
      this.leDescription.LabelText = "Označení příplatku";
      this.leDescription.Location = new System.Drawing.Point(18, 34);
      this.leDescription.Name = "leDescription";
      this.leDescription.Size = new System.Drawing.Size(253, 20);
      this.leDescription.TabIndex = 0;
      this.leDescription.TextChanged += new System.EventHandler(this.leDescription_TextChanged);
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.ceProcentValue);
      this.groupBox1.Controls.Add(this.ceWithVat);
      this.groupBox1.Controls.Add(this.ceWithoutVat);
      this.groupBox1.Controls.Add(this.rbAbsolute);
      this.groupBox1.Controls.Add(this.rbProcent);
      this.groupBox1.Location = new System.Drawing.Point(18, 71);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(253, 156);
      this.groupBox1.TabIndex = 2;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Hodnoty příplatků";
      // 
      // ceProcentValue
      // 
      this.ceProcentValue.CurrencyFormat = "{0} %";
      this.ceProcentValue.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ceProcentValue.IgnoreDecimalSeparator = false;
      this.ceProcentValue.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.ceProcentValue.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
      this.ceProcentValue.LabelSpacing = 8;
      this.ceProcentValue.LabelText = "Velikost příplatku (%)";
      this.ceProcentValue.Location = new System.Drawing.Point(154, 129);
      this.ceProcentValue.MaxLength = 20;
      this.ceProcentValue.MinusValueEnabled = false;
      this.ceProcentValue.Name = "ceProcentValue";
      this.ceProcentValue.NullString = "(nezadáno)";
      this.ceProcentValue.NumberFormat = "#,##0.00";
      this.ceProcentValue.Size = new System.Drawing.Size(77, 20);
      this.ceProcentValue.TabIndex = 18;
      this.ceProcentValue.Text = "(nezadáno)   ";
      this.ceProcentValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ceProcentValue.TruncateNumberFormat = "#,##0.";
      this.ceProcentValue.Value = -2147483648;
      this.ceProcentValue.TextChanged += new System.EventHandler(this.ceProcentValue_TextChanged);
      // 
      // ceWithVat
      // 
      this.ceWithVat.CurrencyFormat = "{0} Kč";
      this.ceWithVat.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ceWithVat.IgnoreDecimalSeparator = false;
      this.ceWithVat.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.ceWithVat.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
      this.ceWithVat.LabelSpacing = 8;
      this.ceWithVat.LabelText = "s DPH";
      this.ceWithVat.Location = new System.Drawing.Point(154, 77);
      this.ceWithVat.MaxLength = 20;
      this.ceWithVat.MinusValueEnabled = false;
      this.ceWithVat.Name = "ceWithVat";
      this.ceWithVat.NullString = "(nezadáno)";
      this.ceWithVat.NumberFormat = "#,##0.00";
      this.ceWithVat.Size = new System.Drawing.Size(77, 20);
      this.ceWithVat.TabIndex = 17;
      this.ceWithVat.Text = "(nezadáno)   ";
      this.ceWithVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ceWithVat.TruncateNumberFormat = "#,##0.";
      this.ceWithVat.Value = -2147483648;
      this.ceWithVat.TextChanged += new System.EventHandler(this.ceProcentValue_TextChanged);
      // 
      // ceWithoutVat
      // 
      this.ceWithoutVat.CurrencyFormat = "{0} Kč";
      this.ceWithoutVat.ForeColor = System.Drawing.SystemColors.GrayText;
      this.ceWithoutVat.IgnoreDecimalSeparator = false;
      this.ceWithoutVat.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.ceWithoutVat.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Left;
      this.ceWithoutVat.LabelSpacing = 8;
      this.ceWithoutVat.LabelText = "bez DPH";
      this.ceWithoutVat.Location = new System.Drawing.Point(154, 51);
      this.ceWithoutVat.MaxLength = 20;
      this.ceWithoutVat.MinusValueEnabled = false;
      this.ceWithoutVat.Name = "ceWithoutVat";
      this.ceWithoutVat.NullString = "(nezadáno)";
      this.ceWithoutVat.NumberFormat = "#,##0.00";
      this.ceWithoutVat.Size = new System.Drawing.Size(77, 20);
      this.ceWithoutVat.TabIndex = 16;
      this.ceWithoutVat.Text = "(nezadáno)   ";
      this.ceWithoutVat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.ceWithoutVat.TruncateNumberFormat = "#,##0.";
      this.ceWithoutVat.Value = -2147483648;
      this.ceWithoutVat.TextChanged += new System.EventHandler(this.ceProcentValue_TextChanged);
      // 
      // rbAbsolute
      // 
      this.rbAbsolute.AutoSize = true;
      this.rbAbsolute.Location = new System.Drawing.Point(6, 28);
      this.rbAbsolute.Name = "rbAbsolute";
      this.rbAbsolute.Size = new System.Drawing.Size(168, 17);
      this.rbAbsolute.TabIndex = 15;
      this.rbAbsolute.TabStop = true;
      this.rbAbsolute.Text = "Příplatek definován absolutně";
      this.rbAbsolute.UseVisualStyleBackColor = true;
      this.rbAbsolute.CheckedChanged += new System.EventHandler(this.rbProcent_CheckedChanged);
      // 
      // rbProcent
      // 
      this.rbProcent.AutoSize = true;
      this.rbProcent.Location = new System.Drawing.Point(6, 106);
      this.rbProcent.Name = "rbProcent";
      this.rbProcent.Size = new System.Drawing.Size(184, 17);
      this.rbProcent.TabIndex = 14;
      this.rbProcent.TabStop = true;
      this.rbProcent.Text = "Příplatek definován procentuálně";
      this.rbProcent.UseVisualStyleBackColor = true;
      this.rbProcent.CheckedChanged += new System.EventHandler(this.rbProcent_CheckedChanged);
      // 
      // ExtraPayCodeBookEdit
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.leDescription);
      this.Name = "ExtraPayCodeBookEdit";
      this.Size = new System.Drawing.Size(286, 243);
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private GUI.Components.AVLabeledEdit leDescription;
    private System.Windows.Forms.GroupBox groupBox1;
    private GUI.Components.LabeledCurrencyEdit ceProcentValue;
    private GUI.Components.LabeledCurrencyEdit ceWithVat;
    private GUI.Components.LabeledCurrencyEdit ceWithoutVat;
    private System.Windows.Forms.RadioButton rbAbsolute;
    private System.Windows.Forms.RadioButton rbProcent;




  }
}
