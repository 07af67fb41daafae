namespace Quaretix.InShop.Designer.SettingControls
{
  /// <summary>
  /// Контрол условия выбора
  /// </summary>
  partial class ConditionSettingsControl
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
      this.lblConditionName = new System.Windows.Forms.Label();
      this.cbOperator = new Quaretix.InShop.Designer.GUI.Components.ImageComboBox();
      this.pnlValueContainer = new System.Windows.Forms.Panel();
      this.btnDelete = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // lblConditionName
      // 
      this.lblConditionName.AutoSize = true;
      this.lblConditionName.Dock = System.Windows.Forms.DockStyle.Left;
      this.lblConditionName.Location = new System.Drawing.Point(0, 0);
      this.lblConditionName.Name = "lblConditionName";
      this.lblConditionName.Padding = new System.Windows.Forms.Padding(0, 3, 10, 0);
      this.lblConditionName.Size = new System.Drawing.Size(116, 16);
      this.lblConditionName.TabIndex = 0;
      this.lblConditionName.Text = "Nazev zbozi -- gdgdf";
      // 
      // cbOperator
      // 
      this.cbOperator.Dock = System.Windows.Forms.DockStyle.Left;
      this.cbOperator.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbOperator.FormattingEnabled = true;
      this.cbOperator.Location = new System.Drawing.Point(116, 0);
      this.cbOperator.Name = "cbOperator";
      this.cbOperator.Size = new System.Drawing.Size(197, 22);
      this.cbOperator.TabIndex = 2;
      this.cbOperator.NeedBitmap += new Quaretix.InShop.Designer.GUI.Components.ImageComboBox.OnNeedBitmap(this.cbOperator_NeedBitmap);
      this.cbOperator.SelectedIndexChanged += new System.EventHandler(this.cbOperator_SelectedIndexChanged);
      this.cbOperator.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbOperator_Format);
      // 
      // pnlValueContainer
      // 
      this.pnlValueContainer.BackColor = System.Drawing.Color.Transparent;
      this.pnlValueContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlValueContainer.Location = new System.Drawing.Point(313, 0);
      this.pnlValueContainer.Name = "pnlValueContainer";
      this.pnlValueContainer.Padding = new System.Windows.Forms.Padding(8, 0, 10, 0);
      this.pnlValueContainer.Size = new System.Drawing.Size(49, 26);
      this.pnlValueContainer.TabIndex = 3;
      // 
      // btnDelete
      // 
      this.btnDelete.Dock = System.Windows.Forms.DockStyle.Right;
      this.btnDelete.Location = new System.Drawing.Point(362, 0);
      this.btnDelete.MaximumSize = new System.Drawing.Size(200, 21);
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new System.Drawing.Size(124, 21);
      this.btnDelete.TabIndex = 4;
      this.btnDelete.Text = "Odstranit podminku";
      this.btnDelete.UseVisualStyleBackColor = true;
      this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
      // 
      // ConditionSettingsControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.pnlValueContainer);
      this.Controls.Add(this.btnDelete);
      this.Controls.Add(this.cbOperator);
      this.Controls.Add(this.lblConditionName);
      this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "ConditionSettingsControl";
      this.Size = new System.Drawing.Size(486, 26);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion
    /// <summary>
    /// Надпись с именем поля, по которому выполняется ограничение
    /// </summary>
    private System.Windows.Forms.Label lblConditionName;

    /// <summary>
    /// Комбо-бокс с выбором арифметичекого сравнения
    /// </summary>
    private GUI.Components.ImageComboBox cbOperator;

    /// <summary>
    /// Коллекция доступных элементов для ввода
    /// </summary>
    private System.Collections.Hashtable valueControls = new System.Collections.Hashtable();

    /// <summary>
    /// Тип данных активного элемента ввода
    /// </summary>
    private System.Type actualDataType = null;

    /// <summary>
    /// Текущий элемент управления для ввода данных
    /// </summary>
    private System.Windows.Forms.UserControl actualControl;

    /// <summary>
    /// Активное поле
    /// </summary>
    private System.Windows.Forms.Panel pnlValueContainer;

    /// <summary>
    /// Кнопка удаления условия
    /// </summary>
    private System.Windows.Forms.Button btnDelete;
  }
}
