/*
 * Shows progress while the installer carries out the chosen service action, then moves the wizard
 * on. On its first display PageShow picks the status text from the settings' action flags and
 * leaves only Cancel enabled. It also sizes the progress bar from the service timeout and creates
 * a DoAction, passing EndAction as its callback. EndAction copies the action's result code and
 * error text into the wizard and triggers Next, whose target is always the End page.
 */
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;


namespace Quaretix.InShop.Modules.Scheduler.Installer.Designer.WizardPages
{
	/// <summary>
	/// Stranka wizardu provadejici zvolenou akci se sluzbou.
	/// </summary>
	public class WizardPageDoAction : System.Windows.Forms.UserControl, IWizardPage
	{
		#region Designer code
		private UnderlineLabel ulLabel;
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

		private void InitializeComponent()
		{
            this.lblErrDescription = new System.Windows.Forms.Label();
            this.lblErr = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.lblAction = new System.Windows.Forms.Label();
            this.ulLabel = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
            this.SuspendLayout();
            // 
            // lblErrDescription
            // 
            this.lblErrDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblErrDescription.BackColor = System.Drawing.SystemColors.Info;
            this.lblErrDescription.Location = new System.Drawing.Point(21, 175);
            this.lblErrDescription.Name = "lblErrDescription";
            this.lblErrDescription.Size = new System.Drawing.Size(329, 33);
            this.lblErrDescription.TabIndex = 60;
            // 
            // lblErr
            // 
            this.lblErr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblErr.BackColor = System.Drawing.SystemColors.Info;
            this.lblErr.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblErr.Location = new System.Drawing.Point(21, 155);
            this.lblErr.Name = "lblErr";
            this.lblErr.Size = new System.Drawing.Size(329, 20);
            this.lblErr.TabIndex = 64;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(47, 136);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(279, 16);
            this.progressBar.Step = 100;
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar.TabIndex = 65;
            this.progressBar.Value = 10;
            // 
            // lblAction
            // 
            this.lblAction.Location = new System.Drawing.Point(47, 116);
            this.lblAction.Name = "lblAction";
            this.lblAction.Size = new System.Drawing.Size(253, 20);
            this.lblAction.TabIndex = 66;
            this.lblAction.Text = "Instalace služby. Cekejte prosim....";
            this.lblAction.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ulLabel
            // 
            this.ulLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.ulLabel.GradientEndColor = System.Drawing.Color.Transparent;
            this.ulLabel.GradientHeight = 1;
            this.ulLabel.GradientLength = 80;
            this.ulLabel.GradientStartColor = System.Drawing.SystemColors.ControlDark;
            this.ulLabel.LineStartLeft = 0;
            this.ulLabel.LineStartTop = 14;
            this.ulLabel.Location = new System.Drawing.Point(14, 16);
            this.ulLabel.Name = "ulLabel";
            this.ulLabel.Size = new System.Drawing.Size(312, 15);
            this.ulLabel.TabIndex = 6;
            this.ulLabel.Text = "Probíhá akce:";
            // 
            // WizardPageDoAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.lblAction);
            this.Controls.Add(this.lblErr);
            this.Controls.Add(this.lblErrDescription);
            this.Controls.Add(this.ulLabel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPageDoAction";
            this.Size = new System.Drawing.Size(353, 222);
            this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components = null;
		
		#region Construct
		public WizardPageDoAction()
        {
	        InitializeComponent();
		}
		#endregion

		#region Promenne
		private bool _eventsEnabled = true;

		private bool _firstShow = true;

		private System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
		#endregion
		
		#region IWizardPage Members

		public string PageName
		{
			get
			{
				return "DoAction";
			}
		}

		public PageType[] PageTypes
		{
			get
			{
				PageType[] pageTypes = new PageType[1];
				pageTypes[0] = PageType.DoAction;
				return pageTypes;
			}
		}

		private WizardPageInfrastructure _infrastructure;
		public WizardPageInfrastructure Infrastructure
		{
			get
			{
				return _infrastructure;
			}
			set
			{
				_infrastructure = value;
			}
		}

		private Wizard _wizard;
		public Wizard Wizard
		{
			get
			{
				return _wizard;
			}
			set
			{
				_wizard = value;
			}
		}

		private Settings _installerSettings;
		public Settings InstallerSettings
		{
			get
			{
				return _installerSettings;
			}
			set
			{
				_installerSettings = value;
			}
		}
        
        private DoAction _doAction;

		public void PageShow()
		{
			_eventsEnabled = false;
    
			// The error labels appear only when the description label has text.
			if (string.IsNullOrEmpty(lblErrDescription.Text))
			{
				lblErr.Visible = false;
				lblErrDescription.Visible = false;
			}
			else
			{
				lblErr.Visible = true;
				lblErrDescription.Visible = true;
			}

			// Guarded so the DoAction is created only once. On later shows the button state that
			// the wizard set, with Next enabled, is left in place.
			if (_firstShow)
			{
				// Each set flag overwrites the text, so if several flags are set the last check,
				// uninstall, wins.
				if (_installerSettings.ActionInstall) 
					lblAction.Text = _infrastructure.LanguageManager.GetString(4621);
				if (_installerSettings.ActionStart) 
					lblAction.Text = _infrastructure.LanguageManager.GetString(4622);
				if (_installerSettings.ActionStop) 
					lblAction.Text = _infrastructure.LanguageManager.GetString(4623);
				if (_installerSettings.ActionUnInstall) 
					lblAction.Text = _infrastructure.LanguageManager.GetString(4624);
                lblAction.Text += ". " + _infrastructure.LanguageManager.GetString(4631);
				
				_wizard.UpdateWizardButtons(true, false, false);
				
                // The timeout is in milliseconds and uses integer division, so 30000 gives a
                // maximum of 40 and 1500 gives 11. The bar always starts at 10.
                progressBar.Maximum = (_installerSettings.ServiceTimeout / 1000) + 10;
                progressBar.Value = 10;
                _doAction = new DoAction(_installerSettings, EndAction);
			}
			_firstShow = false;
			_eventsEnabled = true;
		}

		/// <summary>
		/// Called by the wizard after Infrastructure has been assigned, and depends on that order.
		/// </summary>
		public void UpdateGUI()
		{
			ulLabel.Text = _infrastructure.LanguageManager.GetString(4620);
	        lblErr.Text = _infrastructure.LanguageManager.GetString(4615);
		}

		public string GetNextPageName()
		{
			return "End";
		}

		private void EndAction(object sender, RunWorkerCompletedEventArgs e)
		{
		    // The later btnNext_Click with null arguments records this page in the history and
		    // goes to End. If no End page was included, ShowPage falls back to the start page or
		    // closes the wizard, depending on CloseAtNonexistentPage.
		    _wizard.ReturnNumber = _doAction.ReturnNumber;
            _wizard.ReturnNumberErrText = _doAction.ReturnErr;
			_timer.Stop();
            _wizard.btnNext_Click(null, null);
		}

		#endregion

        private Label lblErrDescription;
        private Label lblErr;
        private ProgressBar progressBar;
        private Label lblAction;

    }
}
