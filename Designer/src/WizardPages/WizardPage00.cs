/*
 * First page of the wizard. The user chooses between creating a new data store and connecting to
 * an existing one, and the page routes the wizard to match. Infrastructure and Wizard must be set
 * before PageShow or UpdateGUI is called, because both use them. UpdateGUI replaces the designer's
 * fixed texts with strings from the language manager. GetNextPageIndex turns the radio choice into
 * a page index and a "Connect" flag in the wizard's shared parameters.
 */
namespace Quaretix.InShop.Designer.WizardPages
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;
	using Quaretix.InShop.Designer.Codebooks;

	public class WizardPage00 : System.Windows.Forms.UserControl, IWizardPage
	{
		private Quaretix.InShop.Designer.Modules.DesignerInfrastructure infrastructure = null;
		private Wizard wizard = null;
        private System.Windows.Forms.Label lblWelcomeInfo;
        private Label lblTitle;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private RadioButton rbNewWarehouse;
        private RadioButton rbAddWarehouse;
        private Label lblDataStoreDescription;

		public WizardPage00()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#region Step Page methods
		public void PageShow(bool firstShow)
		{
			try
			{
				// Only the first show forces the new-store option, which overrides the designer
				// default that checks rbAddWarehouse; later visits keep the user's last choice.
				if (firstShow) rbNewWarehouse.Checked = true;
				wizard.UpdateWizardButtons(true, false, true);
			}
			catch (Exception err)
			{
				// Failures are logged and swallowed here, so the caller never sees them.
				ProtocolSender.Instance.LogException(err, infrastructure);
			}
		}

		public void UpdateGUI()
		{
			try
			{
                lblTitle.Text = infrastructure.LanguageManager.GetString(1662);
                lblWelcomeInfo.Text = infrastructure.LanguageManager.GetString(1663);
                lblDataStoreDescription.Text = infrastructure.LanguageManager.GetString(3780);
                rbNewWarehouse.Text = infrastructure.LanguageManager.GetString(2274);
                rbAddWarehouse.Text = infrastructure.LanguageManager.GetString(2275);
			}
			catch (Exception err)
			{
				ProtocolSender.Instance.LogException(err, infrastructure);
			}
		}

		public int GetNextPageIndex(bool nextBottonPressed)
		{
			// Removing the flag first means "Connect" is present only when the latest call chose
			// the existing-store option, and the Add below never meets a leftover key.
			if (wizard.InternalParameters.ContainsKey("Connect")) wizard.InternalParameters.Remove("Connect");
			if(rbNewWarehouse.Checked)
			{
				// A new store leads to page 2 and leaves no "Connect" flag behind.
				return 2;
			}
			else
			{
				wizard.InternalParameters.Add("Connect", true);
				return 9;
			}
		}
		#endregion


		public Quaretix.InShop.Designer.Modules.DesignerInfrastructure Infrastructure 
		{
			get 
			{
				return infrastructure;
			}
			set 
			{
				infrastructure = value;
			}
		}

		public Wizard Wizard
		{
			get 
			{
				return this.wizard;
			}
			set 
			{
				this.wizard = value;
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardPage00));
            this.lblWelcomeInfo = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.rbNewWarehouse = new System.Windows.Forms.RadioButton();
            this.rbAddWarehouse = new System.Windows.Forms.RadioButton();
            this.lblDataStoreDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblWelcomeInfo
            // 
            this.lblWelcomeInfo.BackColor = System.Drawing.Color.Transparent;
            this.lblWelcomeInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblWelcomeInfo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblWelcomeInfo.Location = new System.Drawing.Point(0, 24);
            this.lblWelcomeInfo.Name = "lblWelcomeInfo";
            this.lblWelcomeInfo.Padding = new System.Windows.Forms.Padding(0, 10, 0, 0);
            this.lblWelcomeInfo.Size = new System.Drawing.Size(353, 92);
            this.lblWelcomeInfo.TabIndex = 9;
            this.lblWelcomeInfo.Text = resources.GetString("lblWelcomeInfo.Text");
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(353, 24);
            this.lblTitle.TabIndex = 8;
            this.lblTitle.Text = "Vítá vás Quaretix InShop Manager";
            // 
            // rbNewWarehouse
            // 
            this.rbNewWarehouse.BackColor = System.Drawing.Color.Transparent;
            this.rbNewWarehouse.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbNewWarehouse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbNewWarehouse.Location = new System.Drawing.Point(0, 116);
            this.rbNewWarehouse.Name = "rbNewWarehouse";
            this.rbNewWarehouse.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.rbNewWarehouse.Size = new System.Drawing.Size(353, 32);
            this.rbNewWarehouse.TabIndex = 11;
            this.rbNewWarehouse.Text = "Chci vytvořit nový datový sklad (doporučeno)";
            this.rbNewWarehouse.UseVisualStyleBackColor = false;
            // 
            // rbAddWarehouse
            // 
            this.rbAddWarehouse.BackColor = System.Drawing.Color.Transparent;
            this.rbAddWarehouse.Checked = true;
            this.rbAddWarehouse.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbAddWarehouse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbAddWarehouse.Location = new System.Drawing.Point(0, 148);
            this.rbAddWarehouse.Name = "rbAddWarehouse";
            this.rbAddWarehouse.Padding = new System.Windows.Forms.Padding(20, 10, 0, 0);
            this.rbAddWarehouse.Size = new System.Drawing.Size(353, 40);
            this.rbAddWarehouse.TabIndex = 12;
            this.rbAddWarehouse.TabStop = true;
            this.rbAddWarehouse.Text = "Chci se připojit již k existujícímu datovému skladu (již jsem Quaretix inShop Manager" +
    " používal)";
            this.rbAddWarehouse.UseVisualStyleBackColor = false;
            this.rbAddWarehouse.CheckedChanged += new System.EventHandler(this.rbServerExists_CheckedChanged);
            // 
            // lblDataStoreDescription
            // 
            this.lblDataStoreDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDataStoreDescription.BackColor = System.Drawing.SystemColors.Info;
            this.lblDataStoreDescription.Location = new System.Drawing.Point(0, 216);
            this.lblDataStoreDescription.Name = "lblDataStoreDescription";
            this.lblDataStoreDescription.Size = new System.Drawing.Size(350, 75);
            this.lblDataStoreDescription.TabIndex = 53;
            this.lblDataStoreDescription.Text = "Popis datového skladu";
            // 
            // WizardPage00
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblDataStoreDescription);
            this.Controls.Add(this.rbAddWarehouse);
            this.Controls.Add(this.rbNewWarehouse);
            this.Controls.Add(this.lblWelcomeInfo);
            this.Controls.Add(this.lblTitle);
            this.Name = "WizardPage00";
            this.Size = new System.Drawing.Size(353, 325);
            this.ResumeLayout(false);

        }
        #endregion

        private void rbServerExists_CheckedChanged(object sender, EventArgs e)
        {
            
        }
        #endregion
	}
}
