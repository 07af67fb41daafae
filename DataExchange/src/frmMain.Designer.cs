namespace Quaretix.InShop.DataExchange
{
	partial class frmMain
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
			this.pnlMessage = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.pnlButtonsActions = new System.Windows.Forms.Panel();
			this.pbTotalProgress = new System.Windows.Forms.ProgressBar();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tbManualParams = new System.Windows.Forms.TextBox();
			this.cbAutoClose = new System.Windows.Forms.CheckBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnRun = new System.Windows.Forms.Button();
			this.lbActions = new System.Windows.Forms.ListBox();
			this.pnlExchangeClient = new System.Windows.Forms.Panel();
			this.pnlMessage.SuspendLayout();
			this.pnlButtonsActions.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMessage
			// 
			this.pnlMessage.BackColor = System.Drawing.SystemColors.Info;
			this.pnlMessage.Controls.Add(this.label1);
			this.pnlMessage.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.pnlMessage.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlMessage.Location = new System.Drawing.Point(0, 0);
			this.pnlMessage.Name = "pnlMessage";
			this.pnlMessage.Size = new System.Drawing.Size(647, 28);
			this.pnlMessage.TabIndex = 12;
			this.pnlMessage.UseWaitCursor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.label1.Location = new System.Drawing.Point(3, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(328, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Čekejte, provádí se datová výměna se Quaretix inShop 4 Managerem.";
			this.label1.UseWaitCursor = true;
			// 
			// pnlButtonsActions
			// 
			this.pnlButtonsActions.Controls.Add(this.pbTotalProgress);
			this.pnlButtonsActions.Controls.Add(this.pnlButtons);
			this.pnlButtonsActions.Controls.Add(this.lbActions);
			this.pnlButtonsActions.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtonsActions.Location = new System.Drawing.Point(0, 480);
			this.pnlButtonsActions.Margin = new System.Windows.Forms.Padding(5);
			this.pnlButtonsActions.Name = "pnlButtonsActions";
			this.pnlButtonsActions.Size = new System.Drawing.Size(647, 128);
			this.pnlButtonsActions.TabIndex = 8;
			// 
			// pbTotalProgress
			// 
			this.pbTotalProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pbTotalProgress.Location = new System.Drawing.Point(3, 68);
			this.pbTotalProgress.Name = "pbTotalProgress";
			this.pbTotalProgress.Size = new System.Drawing.Size(641, 28);
			this.pbTotalProgress.Step = 1;
			this.pbTotalProgress.TabIndex = 25;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Controls.Add(this.tbManualParams);
			this.pnlButtons.Controls.Add(this.cbAutoClose);
			this.pnlButtons.Controls.Add(this.btnClose);
			this.pnlButtons.Controls.Add(this.btnRun);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 99);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(647, 29);
			this.pnlButtons.TabIndex = 24;
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.Enabled = false;
			this.btnCancel.Location = new System.Drawing.Point(486, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 23;
			this.btnCancel.Text = "Zrušit";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tbManualParams
			// 
			this.tbManualParams.Location = new System.Drawing.Point(3, 3);
			this.tbManualParams.Name = "tbManualParams";
			this.tbManualParams.Size = new System.Drawing.Size(107, 20);
			this.tbManualParams.TabIndex = 22;
			this.tbManualParams.Text = "  ";
			this.tbManualParams.Visible = false;
			// 
			// cbAutoClose
			// 
			this.cbAutoClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.cbAutoClose.AutoSize = true;
			this.cbAutoClose.Location = new System.Drawing.Point(355, 6);
			this.cbAutoClose.Name = "cbAutoClose";
			this.cbAutoClose.Size = new System.Drawing.Size(125, 17);
			this.cbAutoClose.TabIndex = 21;
			this.cbAutoClose.Text = "Po dokončení zavřít";
			this.cbAutoClose.UseVisualStyleBackColor = true;
			this.cbAutoClose.Visible = false;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.Location = new System.Drawing.Point(567, 3);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(77, 23);
			this.btnClose.TabIndex = 20;
			this.btnClose.Text = "Zavřít";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnRun
			// 
			this.btnRun.Location = new System.Drawing.Point(116, 3);
			this.btnRun.Name = "btnRun";
			this.btnRun.Size = new System.Drawing.Size(75, 23);
			this.btnRun.TabIndex = 19;
			this.btnRun.Text = "Spustit";
			this.btnRun.UseVisualStyleBackColor = true;
			this.btnRun.Visible = false;
			this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
			// 
			// lbActions
			// 
			this.lbActions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.lbActions.FormattingEnabled = true;
			this.lbActions.Location = new System.Drawing.Point(3, 6);
			this.lbActions.Name = "lbActions";
			this.lbActions.Size = new System.Drawing.Size(641, 56);
			this.lbActions.TabIndex = 23;
			this.lbActions.SelectedIndexChanged += new System.EventHandler(this.lbActions_SelectedIndexChanged);
			// 
			// pnlExchangeClient
			// 
			this.pnlExchangeClient.Cursor = System.Windows.Forms.Cursors.Default;
			this.pnlExchangeClient.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlExchangeClient.Location = new System.Drawing.Point(0, 28);
			this.pnlExchangeClient.Margin = new System.Windows.Forms.Padding(5);
			this.pnlExchangeClient.Name = "pnlExchangeClient";
			this.pnlExchangeClient.Size = new System.Drawing.Size(647, 452);
			this.pnlExchangeClient.TabIndex = 14;
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(647, 608);
			this.Controls.Add(this.pnlExchangeClient);
			this.Controls.Add(this.pnlButtonsActions);
			this.Controls.Add(this.pnlMessage);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Name = "frmMain";
			this.Text = "Quaretix inShop 4 - Datová výměna";
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.pnlMessage.ResumeLayout(false);
			this.pnlMessage.PerformLayout();
			this.pnlButtonsActions.ResumeLayout(false);
			this.pnlButtons.ResumeLayout(false);
			this.pnlButtons.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel pnlMessage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel pnlButtonsActions;
		private System.Windows.Forms.Panel pnlExchangeClient;
		private System.Windows.Forms.ListBox lbActions;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox tbManualParams;
		private System.Windows.Forms.CheckBox cbAutoClose;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnRun;
		private System.Windows.Forms.ProgressBar pbTotalProgress;
	}
}
