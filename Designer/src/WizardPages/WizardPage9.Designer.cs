namespace Quaretix.InShop.Designer.WizardPages {
    partial class WizardPage9 {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tbStoreName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.avLabeledEdit1 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.avLabeledEdit2 = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
            this.SuspendLayout();
            // 
            // tbStoreName
            // 
            this.tbStoreName.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tbStoreName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.tbStoreName.LabelSpacing = 3;
            this.tbStoreName.LabelText = "Zadejte název datového skladu";
            this.tbStoreName.Location = new System.Drawing.Point(15, 35);
            this.tbStoreName.Name = "tbStoreName";
            this.tbStoreName.Size = new System.Drawing.Size(221, 20);
            this.tbStoreName.TabIndex = 0;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(15, 91);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(194, 17);
            this.checkBox1.TabIndex = 2;
            this.checkBox1.Text = "Zamčít přístup do datového skladu";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 123);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 26);
            this.label1.TabIndex = 3;
            this.label1.Text = "Quaretix inShop Manager bude možné spustit jen \r\npo zadání přihlašovacích údajů";
            // 
            // avLabeledEdit1
            // 
            this.avLabeledEdit1.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avLabeledEdit1.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.avLabeledEdit1.LabelSpacing = 3;
            this.avLabeledEdit1.LabelText = "AVLabeledEdit";
            this.avLabeledEdit1.Location = new System.Drawing.Point(72, 176);
            this.avLabeledEdit1.Name = "avLabeledEdit1";
            this.avLabeledEdit1.Size = new System.Drawing.Size(100, 20);
            this.avLabeledEdit1.TabIndex = 4;
            // 
            // avLabeledEdit2
            // 
            this.avLabeledEdit2.LabelFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.avLabeledEdit2.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
            this.avLabeledEdit2.LabelSpacing = 3;
            this.avLabeledEdit2.LabelText = "AVLabeledEdit";
            this.avLabeledEdit2.Location = new System.Drawing.Point(72, 243);
            this.avLabeledEdit2.Name = "avLabeledEdit2";
            this.avLabeledEdit2.Size = new System.Drawing.Size(100, 20);
            this.avLabeledEdit2.TabIndex = 6;
            // 
            // WizardPage9
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.avLabeledEdit2);
            this.Controls.Add(this.avLabeledEdit1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.tbStoreName);
            this.Name = "WizardPage9";
            this.Size = new System.Drawing.Size(301, 315);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private GUI.Components.AVLabeledEdit tbStoreName;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.Label label1;
        private GUI.Components.AVLabeledEdit avLabeledEdit1;
        private GUI.Components.AVLabeledEdit avLabeledEdit2;
    }
}
