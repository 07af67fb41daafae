/*
 * Shows a form for entering a point value, a remark and a checkbox, then applies them to a fixed
 * set of account IDs with one setValues call on the connector. The commit handler takes the same
 * path as makeDeposits: it parses the value, asks Yes/No/Cancel and calls the connector. It then
 * shows each failed result's error and shows a summary only if none failed. The accounts and
 * connector are fixed in the constructor, and the checkbox state is read only at commit time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Loyalty;

namespace Quaretix.InShop.Designer.Modules.PropertiesSettings
{
    /// <summary>
    /// Dialog that sets the point balance of the given accounts in one connector call, optionally
    /// cancelling unconfirmed points.
    /// </summary>
    public class setValues : Form
    {
        private TextBox textBox1;
        private Label lblAddPoints;
        private Button btnCommit;
        private Button btnCancel;
        private TextBox txtRemark;
        private Label lblRemark;
        private CheckBox chbWaiting;

        /// <summary>
        /// Set once in the constructor and read only in button1_Click, so the form never changes
        /// which accounts it acts on.
        /// </summary>
        String[] _AccountIDs;
        LoyaltyConnector _Connector;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.lblAddPoints = new System.Windows.Forms.Label();
            this.btnCommit = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.lblRemark = new System.Windows.Forms.Label();
            this.chbWaiting = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(100, 10);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(77, 20);
            this.textBox1.TabIndex = 0;
            // 
            // lblAddPoints
            // 
            this.lblAddPoints.AutoSize = true;
            this.lblAddPoints.Location = new System.Drawing.Point(24, 13);
            this.lblAddPoints.Name = "lblAddPoints";
            this.lblAddPoints.Size = new System.Drawing.Size(76, 13);
            this.lblAddPoints.TabIndex = 1;
            this.lblAddPoints.Text = "Nastavit bodů:";
            // 
            // btnCommit
            // 
            this.btnCommit.Location = new System.Drawing.Point(261, 81);
            this.btnCommit.Name = "btnCommit";
            this.btnCommit.Size = new System.Drawing.Size(75, 23);
            this.btnCommit.TabIndex = 2;
            this.btnCommit.Text = "Potvrdit";
            this.btnCommit.UseVisualStyleBackColor = true;
            this.btnCommit.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(162, 81);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Zrušit";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // txtRemark
            // 
            this.txtRemark.Location = new System.Drawing.Point(27, 58);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(309, 20);
            this.txtRemark.TabIndex = 4;
            this.txtRemark.TextChanged += new System.EventHandler(this.textBox2_TextChanged);
            // 
            // lblRemark
            // 
            this.lblRemark.AutoSize = true;
            this.lblRemark.Location = new System.Drawing.Point(24, 39);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.Size = new System.Drawing.Size(60, 13);
            this.lblRemark.TabIndex = 5;
            this.lblRemark.Text = "Poznámka:";
            this.lblRemark.Click += new System.EventHandler(this.label2_Click);
            // 
            // chbWaiting
            // 
            this.chbWaiting.AutoSize = true;
            this.chbWaiting.Location = new System.Drawing.Point(199, 13);
            this.chbWaiting.Name = "chbWaiting";
            this.chbWaiting.Size = new System.Drawing.Size(140, 17);
            this.chbWaiting.TabIndex = 6;
            this.chbWaiting.Text = "Zrušit nepotvrzené body";
            this.chbWaiting.UseVisualStyleBackColor = true;
            // 
            // setValues
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(349, 113);
            this.Controls.Add(this.chbWaiting);
            this.Controls.Add(this.lblRemark);
            this.Controls.Add(this.txtRemark);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCommit);
            this.Controls.Add(this.lblAddPoints);
            this.Controls.Add(this.textBox1);
            this.Name = "setValues";
            this.Text = "PriceInPoints";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Controls must exist before their texts are localised, so InitializeComponent comes
        /// first. Every designer text set below is overwritten here, the window title included.
        /// </summary>
        public setValues(String[] accountIDs, LoyaltyConnector connector)
        {
            InitializeComponent();

            _AccountIDs = accountIDs;
            _Connector = connector;

            lblAddPoints.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3073);
            lblRemark.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3074);
            btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3075);
            btnCommit.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3076);
            chbWaiting.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3077);
            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3085);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // Parsed with the current culture. Text that is not a number throws here, and the
                // catch below reports it.
                Double resultValue = Convert.ToDouble(textBox1.Text);

                // Yes applies the change. No closes without changing anything. Cancel leaves the
                // dialog open for editing.
                switch (MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3067) + resultValue + " " + InstanceInfo.Infrastructure.LanguageManager.GetString(3065) + "?", InstanceInfo.Infrastructure.LanguageManager.GetString(3068), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        // The checkbox state goes in as the third argument and the remark as the
                        // fourth. Both are read when Yes is chosen, not when the form opened.
                        Loyalty.LoyaltyService.LoyaltyRequestResult[] results = _Connector.setValues(_AccountIDs, resultValue, chbWaiting.Checked, txtRemark.Text);
                        int totalErr = 0;
                        // Each failed result shows its own message box, so N failures mean N
                        // boxes.
                        foreach (Loyalty.LoyaltyService.LoyaltyRequestResult project in results)
                        {
                            // Result false marks a failed account, and Error holds the text shown
                            // for it.
                            if (!project.Result)
                            {
                                MessageBox.Show(project.Error);
                                totalErr++;
                            }
                        }

                        // The summary appears only when no account failed. The dialog closes
                        // either way.
                        if (totalErr == 0)
                            MessageBox.Show(results.Count() + InstanceInfo.Infrastructure.LanguageManager.GetString(3066) + resultValue + " " + InstanceInfo.Infrastructure.LanguageManager.GetString(3065) + "");

                        Close();
                        break;
                    // No closes the form just as the cancel button does. Only the message box's
                    // Cancel, or closing that box, keeps this form open.
                    case DialogResult.No:
                        Close();
                        break;
                }
            }
            catch
            {
                // This also catches exceptions from the connector call, and the dialog stays open.
                MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3069));
            }
        }

        /// <summary>
        /// Closes without touching any account.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void textBox2_TextChanged(object sender, EventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }


    }
}
