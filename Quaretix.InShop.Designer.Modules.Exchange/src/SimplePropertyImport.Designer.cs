namespace Quaretix.InShop.Designer.Modules.Exchange
{
    partial class SimplePropertyImport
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
            this.txProperty1 = new System.Windows.Forms.TextBox();
            this.btnProperty1 = new System.Windows.Forms.Button();
            this.lProp1 = new System.Windows.Forms.Label();
            this.txProperty2 = new System.Windows.Forms.TextBox();
            this.btnProperty2 = new System.Windows.Forms.Button();
            this.lProp2 = new System.Windows.Forms.Label();
            this.txProperty4 = new System.Windows.Forms.TextBox();
            this.btnProperty4 = new System.Windows.Forms.Button();
            this.lProp4 = new System.Windows.Forms.Label();
            this.txProperty3 = new System.Windows.Forms.TextBox();
            this.btnProperty3 = new System.Windows.Forms.Button();
            this.lProp3 = new System.Windows.Forms.Label();
            this.txProperty0 = new System.Windows.Forms.TextBox();
            this.btnProperty0 = new System.Windows.Forms.Button();
            this.lProp0 = new System.Windows.Forms.Label();
            this.lTitle = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txProperty1
            // 
            this.txProperty1.Location = new System.Drawing.Point(17, 94);
            this.txProperty1.Name = "txProperty1";
            this.txProperty1.ReadOnly = true;
            this.txProperty1.Size = new System.Drawing.Size(262, 20);
            this.txProperty1.TabIndex = 29;
            // 
            // btnProperty1
            // 
            this.btnProperty1.Location = new System.Drawing.Point(285, 92);
            this.btnProperty1.Name = "btnProperty1";
            this.btnProperty1.Size = new System.Drawing.Size(48, 23);
            this.btnProperty1.TabIndex = 28;
            this.btnProperty1.Text = "...";
            this.btnProperty1.UseVisualStyleBackColor = true;
            this.btnProperty1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lProp1
            // 
            this.lProp1.AutoSize = true;
            this.lProp1.Location = new System.Drawing.Point(14, 78);
            this.lProp1.Name = "lProp1";
            this.lProp1.Size = new System.Drawing.Size(59, 13);
            this.lProp1.TabIndex = 27;
            this.lProp1.Text = "Vlastnost 2";
            // 
            // txProperty2
            // 
            this.txProperty2.Location = new System.Drawing.Point(17, 148);
            this.txProperty2.Name = "txProperty2";
            this.txProperty2.ReadOnly = true;
            this.txProperty2.Size = new System.Drawing.Size(262, 20);
            this.txProperty2.TabIndex = 26;
            // 
            // btnProperty2
            // 
            this.btnProperty2.Location = new System.Drawing.Point(285, 146);
            this.btnProperty2.Name = "btnProperty2";
            this.btnProperty2.Size = new System.Drawing.Size(48, 23);
            this.btnProperty2.TabIndex = 25;
            this.btnProperty2.Text = "...";
            this.btnProperty2.UseVisualStyleBackColor = true;
            this.btnProperty2.Click += new System.EventHandler(this.button1_Click);
            // 
            // lProp2
            // 
            this.lProp2.AutoSize = true;
            this.lProp2.Location = new System.Drawing.Point(14, 123);
            this.lProp2.Name = "lProp2";
            this.lProp2.Size = new System.Drawing.Size(59, 13);
            this.lProp2.TabIndex = 24;
            this.lProp2.Text = "Vlastnost 3";
            // 
            // txProperty4
            // 
            this.txProperty4.Location = new System.Drawing.Point(17, 242);
            this.txProperty4.Name = "txProperty4";
            this.txProperty4.ReadOnly = true;
            this.txProperty4.Size = new System.Drawing.Size(262, 20);
            this.txProperty4.TabIndex = 23;
            // 
            // btnProperty4
            // 
            this.btnProperty4.Location = new System.Drawing.Point(285, 242);
            this.btnProperty4.Name = "btnProperty4";
            this.btnProperty4.Size = new System.Drawing.Size(48, 23);
            this.btnProperty4.TabIndex = 22;
            this.btnProperty4.Text = "...";
            this.btnProperty4.UseVisualStyleBackColor = true;
            this.btnProperty4.Click += new System.EventHandler(this.button1_Click);
            // 
            // lProp4
            // 
            this.lProp4.AutoSize = true;
            this.lProp4.Location = new System.Drawing.Point(14, 226);
            this.lProp4.Name = "lProp4";
            this.lProp4.Size = new System.Drawing.Size(59, 13);
            this.lProp4.TabIndex = 21;
            this.lProp4.Text = "Vlastnost 5";
            // 
            // txProperty3
            // 
            this.txProperty3.Location = new System.Drawing.Point(17, 191);
            this.txProperty3.Name = "txProperty3";
            this.txProperty3.ReadOnly = true;
            this.txProperty3.Size = new System.Drawing.Size(262, 20);
            this.txProperty3.TabIndex = 20;
            // 
            // btnProperty3
            // 
            this.btnProperty3.Location = new System.Drawing.Point(285, 189);
            this.btnProperty3.Name = "btnProperty3";
            this.btnProperty3.Size = new System.Drawing.Size(48, 23);
            this.btnProperty3.TabIndex = 19;
            this.btnProperty3.Text = "...";
            this.btnProperty3.UseVisualStyleBackColor = true;
            this.btnProperty3.Click += new System.EventHandler(this.button1_Click);
            // 
            // lProp3
            // 
            this.lProp3.AutoSize = true;
            this.lProp3.Location = new System.Drawing.Point(14, 175);
            this.lProp3.Name = "lProp3";
            this.lProp3.Size = new System.Drawing.Size(59, 13);
            this.lProp3.TabIndex = 18;
            this.lProp3.Text = "Vlastnost 4";
            // 
            // txProperty0
            // 
            this.txProperty0.Location = new System.Drawing.Point(17, 49);
            this.txProperty0.Name = "txProperty0";
            this.txProperty0.ReadOnly = true;
            this.txProperty0.Size = new System.Drawing.Size(262, 20);
            this.txProperty0.TabIndex = 17;
            // 
            // btnProperty0
            // 
            this.btnProperty0.Location = new System.Drawing.Point(285, 46);
            this.btnProperty0.Name = "btnProperty0";
            this.btnProperty0.Size = new System.Drawing.Size(48, 23);
            this.btnProperty0.TabIndex = 16;
            this.btnProperty0.Text = "...";
            this.btnProperty0.UseVisualStyleBackColor = true;
            this.btnProperty0.Click += new System.EventHandler(this.button1_Click);
            // 
            // lProp0
            // 
            this.lProp0.AutoSize = true;
            this.lProp0.Location = new System.Drawing.Point(14, 33);
            this.lProp0.Name = "lProp0";
            this.lProp0.Size = new System.Drawing.Size(59, 13);
            this.lProp0.TabIndex = 15;
            this.lProp0.Text = "Vlastnost 1";
            // 
            // lTitle
            // 
            this.lTitle.AutoSize = true;
            this.lTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lTitle.Location = new System.Drawing.Point(15, 4);
            this.lTitle.Name = "lTitle";
            this.lTitle.Size = new System.Drawing.Size(376, 13);
            this.lTitle.TabIndex = 30;
            this.lTitle.Text = "Nyní namapujte csv parametry na konkrétní parametry v inShopu";
            // 
            // SimplePropertyImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lTitle);
            this.Controls.Add(this.txProperty1);
            this.Controls.Add(this.btnProperty1);
            this.Controls.Add(this.lProp1);
            this.Controls.Add(this.txProperty2);
            this.Controls.Add(this.btnProperty2);
            this.Controls.Add(this.lProp2);
            this.Controls.Add(this.txProperty4);
            this.Controls.Add(this.btnProperty4);
            this.Controls.Add(this.lProp4);
            this.Controls.Add(this.txProperty3);
            this.Controls.Add(this.btnProperty3);
            this.Controls.Add(this.lProp3);
            this.Controls.Add(this.txProperty0);
            this.Controls.Add(this.btnProperty0);
            this.Controls.Add(this.lProp0);
            this.Name = "SimplePropertyImport";
            this.Size = new System.Drawing.Size(409, 284);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txProperty1;
        private System.Windows.Forms.Button btnProperty1;
        private System.Windows.Forms.Label lProp1;
        private System.Windows.Forms.TextBox txProperty2;
        private System.Windows.Forms.Button btnProperty2;
        private System.Windows.Forms.Label lProp2;
        private System.Windows.Forms.TextBox txProperty4;
        private System.Windows.Forms.Button btnProperty4;
        private System.Windows.Forms.Label lProp4;
        private System.Windows.Forms.TextBox txProperty3;
        private System.Windows.Forms.Button btnProperty3;
        private System.Windows.Forms.Label lProp3;
        private System.Windows.Forms.TextBox txProperty0;
        private System.Windows.Forms.Button btnProperty0;
        private System.Windows.Forms.Label lProp0;
        private System.Windows.Forms.Label lTitle;
    }
}
