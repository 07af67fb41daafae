/*
 * Shows a small form where the user enters a point amount and a remark for a fixed set of account
 * IDs that the caller hands in. On commit, the amount is parsed and the user is asked once more. A
 * single makeTransactions call on the connector then applies the amount to every account. Each
 * failed account's error is shown on its own, and a summary appears only when none failed. The
 * account IDs and connector are set once in the constructor and read only in the commit handler.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules.Loyalty;

namespace Quaretix.InShop.Designer.Modules.PropertiesSettings
{
    /// <summary>
    /// Dialog that credits (or with a negative value takes) points to the given accounts in one
    /// connector call, with a remark stored at each transaction.
    /// </summary>
    public class makeDeposits : Form
    {
        private TextBox textBox1;
        private Label lblAddPoints;
        private Button btnCommit;
        private Button btnCancel;
        private TextBox txtRemark;
        private Label lblRemark;

        /// <summary>
        /// Both come from the constructor and go unchanged into the one connector call in
        /// btnCommit_Click.
        /// </summary>
        String[] _AccountIDs;
        LoyaltyConnector _Connector;

        private System.ComponentModel.IContainer components = null;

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
            this.lblAddPoints.Size = new System.Drawing.Size(70, 13);
            this.lblAddPoints.TabIndex = 1;
            this.lblAddPoints.Text = "Připsat body:";
            // 
            // btnCommit
            // 
            this.btnCommit.Location = new System.Drawing.Point(261, 81);
            this.btnCommit.Name = "btnCommit";
            this.btnCommit.Size = new System.Drawing.Size(75, 23);
            this.btnCommit.TabIndex = 2;
            this.btnCommit.Text = "Potvrdit";
            this.btnCommit.UseVisualStyleBackColor = true;
            this.btnCommit.Click += new System.EventHandler(this.btnCommit_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(162, 81);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Zrušit";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // txtRemark
            // 
            this.txtRemark.Location = new System.Drawing.Point(27, 58);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(309, 20);
            this.txtRemark.TabIndex = 4;
            // 
            // lblRemark
            // 
            this.lblRemark.AutoSize = true;
            this.lblRemark.Location = new System.Drawing.Point(24, 39);
            this.lblRemark.Name = "lblRemark";
            this.lblRemark.Size = new System.Drawing.Size(60, 13);
            this.lblRemark.TabIndex = 5;
            this.lblRemark.Text = "Poznámka:";
            // 
            // makeDeposits
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(349, 113);
            this.Controls.Add(this.lblRemark);
            this.Controls.Add(this.txtRemark);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnCommit);
            this.Controls.Add(this.lblAddPoints);
            this.Controls.Add(this.textBox1);
            this.Name = "makeDeposits";
            this.Text = "makeDeposits";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public makeDeposits(String[] accountIDs, LoyaltyConnector connector)
        {
            // InitializeComponent must run first because it creates the labels and buttons whose
            // texts are replaced below with localised strings.
            InitializeComponent();

            _AccountIDs = accountIDs;
            _Connector = connector;

            lblAddPoints.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3073);
            lblRemark.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3074);
            btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3075);
            btnCommit.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3076);
            this.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3085);
        }

        private void btnCommit_Click(object sender, EventArgs e)
        {
            try
            {
                Double resultValue = Convert.ToDouble(textBox1.Text);

                // Yes credits the points, No closes without a change, Cancel returns to the dialog.
                switch (MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3067) + resultValue + " " + InstanceInfo.Infrastructure.LanguageManager.GetString(3065) + "?", InstanceInfo.Infrastructure.LanguageManager.GetString(3068), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case DialogResult.Yes:
                        Loyalty.LoyaltyService.LoyaltyRequestResult[] results = _Connector.makeTransactions(_AccountIDs, resultValue, txtRemark.Text);
                        int totalErr = 0;
                        // Example: three results with one Result false show one error box, skip
                        // the summary and still close the dialog.
                        foreach (Loyalty.LoyaltyService.LoyaltyRequestResult result in results)
                        {
                            if (!result.Result)
                            {
                                MessageBox.Show(result.Error);
                                totalErr++;
                            }
                        }

                        if (totalErr == 0)
                            MessageBox.Show(results.Count() + InstanceInfo.Infrastructure.LanguageManager.GetString(3066) + resultValue + " " + InstanceInfo.Infrastructure.LanguageManager.GetString(3065));

                        Close();
                        break;
                    case DialogResult.No:
                        Close();
                        break;
                }
            }
            catch
            {
                // Parse errors and any exception from the connector call end up here, and the form
                // stays open so the amount can be corrected.
                MessageBox.Show(InstanceInfo.Infrastructure.LanguageManager.GetString(3069));
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
