/*
 * Dialog that sets one points price on a list of products. The constructor loads localized
 * captions through the shared infrastructure. Commit parses the text box and saves the value on
 * each product in turn, while Cancel just closes the dialog.
 */
namespace Quaretix.InShop.Designer.Modules.PropertiesSettings
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using Quaretix.InShop.BusinessLayer;
    using System.Collections.Generic;

    public class PriceInPoints : Form
    {
        private Button btnCancel;
        private Button btnCommit;
        private IContainer components = null;
        private Label lblPriceInPoints;
        private List<Product> _Products;
        private  TextBox textBox1;

        public PriceInPoints(List<Product> products)
        {
            this.InitializeComponent();
            this._Products = products;
             // InstanceInfo.Infrastructure must be set before construction; these strings replace
             // the captions assigned in InitializeComponent.
             this.lblPriceInPoints.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3078);
             this.btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3075);
             this.btnCommit.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3076);
             this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3083);
             
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                double val = System.Convert.ToDouble(this.textBox1.Text);
                foreach (Product p in _Products)
                {
                    p.PriceInPoints = val;
                    p.Save();
                }
                this.Close();
            }
            catch
            {
                // Any failure, whether in parsing or in a Save, shows the same message and keeps
                // the dialog open; products saved before the failure stay saved.
                MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3069));
            }
            
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.lblPriceInPoints = new System.Windows.Forms.Label();
            this.btnCommit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(116, 25);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 20);
            this.textBox1.TabIndex = 0;
            // 
            // lblPriceInPoints
            // 
            this.lblPriceInPoints.AutoSize = true;
            this.lblPriceInPoints.Location = new System.Drawing.Point(27, 28);
            this.lblPriceInPoints.Name = "lblPriceInPoints";
            this.lblPriceInPoints.Size = new System.Drawing.Size(83, 13);
            this.lblPriceInPoints.TabIndex = 1;
            this.lblPriceInPoints.Text = "Cena v bodech:";
            // 
            // btnCommit
            // 
            this.btnCommit.Location = new System.Drawing.Point(141, 65);
            this.btnCommit.Name = "btnCommit";
            this.btnCommit.Size = new System.Drawing.Size(75, 23);
            this.btnCommit.TabIndex = 2;
            this.btnCommit.Text = "Potvrdit";
            this.btnCommit.UseVisualStyleBackColor = true;
            this.btnCommit.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(35, 65);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Zrušit";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // PriceInPoints
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(250, 112);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCommit);
            this.Controls.Add(this.lblPriceInPoints);
            this.Controls.Add(this.textBox1);
            this.Name = "PriceInPoints";
            this.Text = "PriceInPoints";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
