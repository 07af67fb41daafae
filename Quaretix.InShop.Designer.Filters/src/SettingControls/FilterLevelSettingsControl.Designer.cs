namespace Quaretix.InShop.Designer.SettingControls
{
    partial class FilterLevelSettingsControl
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
            this.lblConstraintName = new System.Windows.Forms.Label();
            this.cbOperator = new Quaretix.InShop.Designer.GUI.Components.ImageComboBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblConstraintName
            // 
            this.lblConstraintName.AutoSize = true;
            this.lblConstraintName.Location = new System.Drawing.Point(5, 3);
            this.lblConstraintName.Name = "lblConstraintName";
            this.lblConstraintName.Size = new System.Drawing.Size(87, 13);
            this.lblConstraintName.TabIndex = 0;
            this.lblConstraintName.Text = "Logický operátor";
            // 
            // cbOperator
            // 
            this.cbOperator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbOperator.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOperator.FormattingEnabled = true;
            this.cbOperator.Location = new System.Drawing.Point(98, 0);
            this.cbOperator.Name = "cbOperator";
            this.cbOperator.Size = new System.Drawing.Size(363, 22);
            this.cbOperator.TabIndex = 1;
            this.cbOperator.NeedBitmap += new Quaretix.InShop.Designer.GUI.Components.ImageComboBox.OnNeedBitmap(this.cbOperator_NeedBitmap);
            this.cbOperator.SelectedIndexChanged += new System.EventHandler(this.cbOperator_SelectedIndexChanged);
            this.cbOperator.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbOperator_Format);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.BackColor = System.Drawing.SystemColors.Control;
            this.btnDelete.Location = new System.Drawing.Point(465, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(125, 21);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Odstranit operator";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // FilterLevelSettingsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.cbOperator);
            this.Controls.Add(this.lblConstraintName);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "FilterLevelSettingsControl";
            this.Size = new System.Drawing.Size(592, 45);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblConstraintName;
        private GUI.Components.ImageComboBox cbOperator;
        private System.Windows.Forms.Button btnDelete;
    }
}
