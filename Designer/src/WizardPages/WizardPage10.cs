/*
 * Final step when connecting to an existing data store. It reads the server, database, credentials
 * and store name that earlier pages left in the wizard's parameters, checks them, and either
 * records the warehouse or sends the user back to page 9. All the work happens in PageShow on the
 * UI thread, with the buttons disabled until a store is saved. IWizardPage is implemented
 * explicitly, so these members can be reached only through an IWizardPage reference.
 */
namespace Quaretix.InShop.Designer.WizardPages
{
	using System.Windows.Forms;
	using Codebooks = Quaretix.InShop.Designer.Codebooks;
	using Quaretix.InShop.Designer.GUI.Dialogs;
	using Quaretix.InShop.Designer.Modules;
	using System.Data.SqlClient;
	using System.Data;

	public class WizardPage10 : System.Windows.Forms.UserControl, IWizardPage
	{
		private System.Windows.Forms.ProgressBar pbProgress;
		private Label lblInstalling;
		private Quaretix.InShop.Designer.Modules.DesignerInfrastructure infrastructure = null;
		private Wizard wizard = null;
		private System.ComponentModel.IContainer components = null;
        
        public WizardPage10()
		{
			InitializeComponent();
		}

		#region IWizardPage implementation

		void IWizardPage.PageShow(bool firstShow)
		{
			wizard.UpdateWizardButtons(false, false, false);
			lblInstalling.Text = infrastructure.LanguageManager.GetString(2285);
			// Lets the label repaint before the blocking database checks below run on the UI
			// thread.
			Application.DoEvents();
			string serverName = wizard.GetInternalParameter("ServerName").ToString();
			string dbName = wizard.GetInternalParameter("StoreDB").ToString();
			bool wa = (bool)wizard.GetInternalParameter("WA");
			string uid = wizard.GetInternalParameter("UID").ToString();
			string pwd = wizard.GetInternalParameter("PWD").ToString();
			string storeName = wizard.GetInternalParameter("StoreName").ToString();
						
			Wizard.EnumDuplicateWareHouseReason reason;
			// A store already registered under this name, database and server sends the user
			// straight back to page 9 with no message; reason is not examined.
			if(wizard.IsExistWareHouse(storeName, dbName, serverName, true, out reason))
			{
				wizard.ShowPage(9);
			}
			else
			{
				if (wizard.DatabaseExists(dbName, serverName, wa, pwd, uid))
				{
					// Only an existing database that also passes DBIsInshopStore is saved; each of
					// the other two outcomes shows an error and returns to page 9.
					if (wizard.DBIsInshopStore(dbName, serverName, wa, pwd, uid))
					{
                        wizard.SaveWarehouse(serverName, dbName, storeName, wa, uid, pwd);
						wizard.UpdateWizardButtons(true, false, false);
						wizard.DialogResult = DialogResult.OK;
					}
					else
					{
						MessageBox.Show(infrastructure.LanguageManager.GetString(2283), infrastructure.LanguageManager.GetString(2284), MessageBoxButtons.OK, MessageBoxIcon.Error);
						wizard.ShowPage(9);	
					}
				}
				else
				{
					MessageBox.Show(infrastructure.LanguageManager.GetString(2286), infrastructure.LanguageManager.GetString(2287), MessageBoxButtons.OK, MessageBoxIcon.Error);
					wizard.ShowPage(9);
				}
			}
		}

		void IWizardPage.UpdateGUI()
		{
			lblInstalling.Text = infrastructure.LanguageManager.GetString(2285);
		}

		int IWizardPage.GetNextPageIndex(bool nextBottonPressed)
		{
			// The wizard never moves on from this page through GetNextPageIndex; PageShow picks
			// the next page itself.
			return -1;
		}

		Modules.DesignerInfrastructure IWizardPage.Infrastructure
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

		Wizard IWizardPage.Wizard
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
		#endregion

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
            this.pbProgress = new System.Windows.Forms.ProgressBar();
            this.lblInstalling = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbProgress
            // 
            this.pbProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.pbProgress.Location = new System.Drawing.Point(50, 140);
            this.pbProgress.Name = "pbProgress";
            this.pbProgress.Size = new System.Drawing.Size(277, 16);
            this.pbProgress.TabIndex = 6;
            // 
            // lblInstalling
            // 
            this.lblInstalling.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstalling.Location = new System.Drawing.Point(50, 120);
            this.lblInstalling.Name = "lblInstalling";
            this.lblInstalling.Size = new System.Drawing.Size(277, 20);
            this.lblInstalling.TabIndex = 7;
            this.lblInstalling.Text = "Instaluje se sqlserver...";
            this.lblInstalling.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // WizardPage10
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pbProgress);
            this.Controls.Add(this.lblInstalling);
            this.Name = "WizardPage10";
            this.Padding = new System.Windows.Forms.Padding(50, 120, 50, 50);
            this.Size = new System.Drawing.Size(377, 368);
            this.ResumeLayout(false);

        }
        #endregion
		#endregion
	}
}
