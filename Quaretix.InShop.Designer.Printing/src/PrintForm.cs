/*
 * A fixed-size progress window for a print job that shows its message in the title bar, a progress
 * bar that starts as a marquee, and a Cancel button. Cancel only sets a flag and raises
 * OnCancelled. The user cannot close the window, so the caller has to dispose it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;


namespace Quaretix.InShop.Designer.Printing
{
	public class PrintForm : Form
	{
		private ProgressBar pbProgress;
		private Button btnCancel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Set by the Cancel button and by every close attempt, then read through Cancelled; it is
        /// never reset.
        /// </summary>
        bool cancelled = false;
        DesignerInfrastructure infrastructure;

        public event EventHandler OnCancelled;

		public PrintForm(DesignerInfrastructure infrastructure)
		{
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            this.infrastructure = infrastructure;
            // Replaces the designer's "Cancel" caption with localized text from the language
            // manager.
            btnCancel.Text = infrastructure.LanguageManager.GetString(13);

            ThemeColorManager.ThemeForm(this);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            cancelled = true;
            // Disabling the button stops a second click from raising OnCancelled again.
            this.btnCancel.Enabled = false;
            if (OnCancelled != null)
                OnCancelled(this, e);
        }

        public bool Cancelled
        {
            get { return cancelled; }
        }

        public string Message
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        private void PrintForm_FormClosing(object sender, FormClosingEventArgs e)
        {//nedovol zavrit
            // Closes reported as UserClosing, such as the title-bar button, are refused; closes
            // for other reasons still go through.
            if (e.CloseReason == CloseReason.UserClosing)
                e.Cancel = true;
            // A refused close still counts as a cancel, but it does not raise OnCancelled.
            cancelled = true;
        }

        public int Progress
        {
            get
            {
                 return this.pbProgress.Value;
            }
            set
            {
                // The bar starts in Marquee style, and the first value set switches it to Blocks
                // so the value becomes visible.
                if (this.pbProgress.Style != ProgressBarStyle.Blocks)
                    this.pbProgress.Style = ProgressBarStyle.Blocks;
                this.pbProgress.Value = value;
            }
        }

        public int MaxProgress
        {
            get
            {
                return this.pbProgress.Maximum;
            }
            set
            {
                if (this.pbProgress.Style != ProgressBarStyle.Blocks)
                    this.pbProgress.Style = ProgressBarStyle.Blocks;

                this.pbProgress.Maximum = value;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pbProgress
            // 
            this.pbProgress.Location = new System.Drawing.Point(12, 12);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(266, 21);
            this.pbProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbProgress.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(284, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 21);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // PrintForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(368, 45);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.pbProgress);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrintForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrintForm_FormClosing);
            this.ResumeLayout(false);

		}
		#endregion
    }
}
