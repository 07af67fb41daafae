namespace Quaretix.InShop.Designer.Modules.CssSettingsClientComponents
{
    partial class VerticalAlign
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.gbItems = new System.Windows.Forms.GroupBox();
            this.pnlClient = new System.Windows.Forms.Panel();
            this.rbInherit = new System.Windows.Forms.RadioButton();
            this.rbTextBottom = new System.Windows.Forms.RadioButton();
            this.rbBottom = new System.Windows.Forms.RadioButton();
            this.rbMiddle = new System.Windows.Forms.RadioButton();
            this.rbTextTop = new System.Windows.Forms.RadioButton();
            this.rbTop = new System.Windows.Forms.RadioButton();
            this.rbSuper = new System.Windows.Forms.RadioButton();
            this.rbSub = new System.Windows.Forms.RadioButton();
            this.rbBaseline = new System.Windows.Forms.RadioButton();
            this.gbItems.SuspendLayout();
            this.pnlClient.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbItems
            // 
            this.gbItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.gbItems.AutoSize = true;
            this.gbItems.Controls.Add(this.pnlClient);
            this.gbItems.Location = new System.Drawing.Point(12, 6);
            this.gbItems.Name = "gbItems";
            this.gbItems.Padding = new System.Windows.Forms.Padding(10, 3, 10, 10);
            this.gbItems.Size = new System.Drawing.Size(354, 331);
            this.gbItems.TabIndex = 9;
            this.gbItems.TabStop = false;
            this.gbItems.Text = "groupBox1";
            // 
            // pnlClient
            // 
            this.pnlClient.AutoScroll = true;
            this.pnlClient.Controls.Add(this.rbInherit);
            this.pnlClient.Controls.Add(this.rbTextBottom);
            this.pnlClient.Controls.Add(this.rbBottom);
            this.pnlClient.Controls.Add(this.rbMiddle);
            this.pnlClient.Controls.Add(this.rbTextTop);
            this.pnlClient.Controls.Add(this.rbTop);
            this.pnlClient.Controls.Add(this.rbSuper);
            this.pnlClient.Controls.Add(this.rbSub);
            this.pnlClient.Controls.Add(this.rbBaseline);
            this.pnlClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlClient.Location = new System.Drawing.Point(10, 17);
            this.pnlClient.Name = "pnlClient";
            this.pnlClient.Size = new System.Drawing.Size(334, 304);
            this.pnlClient.TabIndex = 0;
            // 
            // rbInherit
            // 
            this.rbInherit.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbInherit.Location = new System.Drawing.Point(0, 262);
            this.rbInherit.Name = "rbInherit";
            this.rbInherit.Size = new System.Drawing.Size(334, 33);
            this.rbInherit.TabIndex = 17;
            this.rbInherit.TabStop = true;
            this.rbInherit.Text = "Hodnota se zdědí po rodičovském prvku - inherit";
            this.rbInherit.UseVisualStyleBackColor = true;
            this.rbInherit.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // rbTextBottom
            // 
            this.rbTextBottom.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbTextBottom.Location = new System.Drawing.Point(0, 229);
            this.rbTextBottom.Name = "rbTextBottom";
            this.rbTextBottom.Size = new System.Drawing.Size(334, 33);
            this.rbTextBottom.TabIndex = 16;
            this.rbTextBottom.TabStop = true;
            this.rbTextBottom.Text = "Zarovná na dolní hranu rámce se spodkem písma rodičovského prvku - text-bottom";
            this.rbTextBottom.UseVisualStyleBackColor = true;
            this.rbTextBottom.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // rbBottom
            // 
            this.rbBottom.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbBottom.Location = new System.Drawing.Point(0, 196);
            this.rbBottom.Name = "rbBottom";
            this.rbBottom.Size = new System.Drawing.Size(334, 33);
            this.rbBottom.TabIndex = 15;
            this.rbBottom.TabStop = true;
            this.rbBottom.Text = "Zarovná na dolní hranu rámce - bottom";
            this.rbBottom.UseVisualStyleBackColor = true;
            this.rbBottom.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // rbMiddle
            // 
            this.rbMiddle.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbMiddle.Location = new System.Drawing.Point(0, 163);
            this.rbMiddle.Name = "rbMiddle";
            this.rbMiddle.Size = new System.Drawing.Size(334, 33);
            this.rbMiddle.TabIndex = 14;
            this.rbMiddle.TabStop = true;
            this.rbMiddle.Text = "Zarovná na střed - middle";
            this.rbMiddle.UseVisualStyleBackColor = true;
            this.rbMiddle.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // rbTextTop
            // 
            this.rbTextTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbTextTop.Location = new System.Drawing.Point(0, 130);
            this.rbTextTop.Name = "rbTextTop";
            this.rbTextTop.Size = new System.Drawing.Size(334, 33);
            this.rbTextTop.TabIndex = 13;
            this.rbTextTop.TabStop = true;
            this.rbTextTop.Text = "Zarovná horní hranu rámce s vrškem písma rodičovského prvku - text-top";
            this.rbTextTop.UseVisualStyleBackColor = true;
            this.rbTextTop.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // rbTop
            // 
            this.rbTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbTop.Location = new System.Drawing.Point(0, 97);
            this.rbTop.Name = "rbTop";
            this.rbTop.Size = new System.Drawing.Size(334, 33);
            this.rbTop.TabIndex = 12;
            this.rbTop.TabStop = true;
            this.rbTop.Text = "Zarovná horní hranu rámce - top";
            this.rbTop.UseVisualStyleBackColor = true;
            this.rbTop.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // rbSuper
            // 
            this.rbSuper.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbSuper.Location = new System.Drawing.Point(0, 66);
            this.rbSuper.Name = "rbSuper";
            this.rbSuper.Size = new System.Drawing.Size(334, 31);
            this.rbSuper.TabIndex = 11;
            this.rbSuper.TabStop = true;
            this.rbSuper.Text = "Pozvedne účaří rámce prvku na pozici odpovídající hornímu indexu rodičovského rámce - super";
            this.rbSuper.UseVisualStyleBackColor = true;
            this.rbSuper.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // rbSub
            // 
            this.rbSub.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbSub.Location = new System.Drawing.Point(0, 33);
            this.rbSub.Name = "rbSub";
            this.rbSub.Size = new System.Drawing.Size(334, 33);
            this.rbSub.TabIndex = 10;
            this.rbSub.TabStop = true;
            this.rbSub.Text = "Sníží účaří rámce prvku na pozici odpovídající dolnímu indexu rodičovského rámce - sub";
            this.rbSub.UseVisualStyleBackColor = true;
            this.rbSub.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // rbBaseline
            // 
            this.rbBaseline.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbBaseline.Location = new System.Drawing.Point(0, 0);
            this.rbBaseline.Name = "rbBaseline";
            this.rbBaseline.Size = new System.Drawing.Size(334, 33);
            this.rbBaseline.TabIndex = 9;
            this.rbBaseline.TabStop = true;
            this.rbBaseline.Text = "Zarovná účaří rámce s účařím rodičovského rámce - baseline";
            this.rbBaseline.UseVisualStyleBackColor = true;
            this.rbBaseline.CheckedChanged += new System.EventHandler(this.RadioButtonCheckedChanged);
            // 
            // VerticalAlign
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbItems);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "VerticalAlign";
            this.Size = new System.Drawing.Size(380, 415);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.VerticalAlign_KeyDown);
            this.gbItems.ResumeLayout(false);
            this.pnlClient.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbItems;
        private System.Windows.Forms.Panel pnlClient;
        private System.Windows.Forms.RadioButton rbInherit;
        private System.Windows.Forms.RadioButton rbTextBottom;
        private System.Windows.Forms.RadioButton rbBottom;
        private System.Windows.Forms.RadioButton rbMiddle;
        private System.Windows.Forms.RadioButton rbTextTop;
        private System.Windows.Forms.RadioButton rbTop;
        private System.Windows.Forms.RadioButton rbSuper;
        private System.Windows.Forms.RadioButton rbSub;
        private System.Windows.Forms.RadioButton rbBaseline;
    }
}
