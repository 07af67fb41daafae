/*
 * Shows and saves the watermark settings as a modal dialog. The constructor builds an
 * SQLFileSystem and loads the logo files stored for the settings section. It hands that file
 * system and the infrastructure to the embedded AllWatermarkSettingsControl, localizes the form,
 * and only then reads the section and fills the control. On OK, pending file changes are written
 * before the settings are saved into that same section object. Cancel closes the form without
 * applying either.
 */
namespace Quaretix.InShop.Designer.Modules.Watermarking
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Quaretix.InShop.BusinessLayer;
    using Quaretix.InShop.Designer.GUI.Components;
    using Quaretix.InShop.Designer.SQLFS;

    /// <summary>
    /// Window of the watermark settings: loads the section WATERMARKING, saves it on OK. The logos are
    /// kept in the SQL file store under the section's level.
    /// </summary>
    public partial class FormWatermarkSettings : Form
    {
        /// <summary>
        /// The same instance is read in the constructor and written back by SaveSettings on OK.
        /// </summary>
        private GlobalSettSection _section;
        private SQLFileSystem _sqlFileSystem;

        public FormWatermarkSettings()
        {
            InitializeComponent();

            DesignerInfrastructure infrastructure = InstanceInfo.Infrastructure;
            _sqlFileSystem = new SQLFileSystem(infrastructure);
            // The level key is the hash code of the same SECTION constant used to fetch the
            // section below, so files and settings stay paired. The files are loaded before Init
            // hands the file system to the control.
            _sqlFileSystem.LoadFilesFromLevel(SQLLevels.GlobalSettSection, AllWatermarkSettingsControl.SECTION.GetHashCode());
            allSettings.Init(infrastructure, _sqlFileSystem);
            infrastructure.LanguageManager.LocalizeControl(this);
            // InfoPanel hides Control.Text, which LocalizeControl cannot tell apart
            infoPanel1.Text = infrastructure.LanguageManager.GetString("FormWatermarkSettings.infoPanel1.Text");

            _section = infrastructure.BusinessCore.GetGlobalSettSection(AllWatermarkSettingsControl.SECTION);
            // LoadSettings runs last, after Init, so the control already has its infrastructure
            // and file system when it fills its fields.
            allSettings.LoadSettings(_section);
        }

        /// <summary>
        /// Exposes the settings control so the caller can read the edited values after the dialog
        /// returns.
        /// </summary>
        public AllWatermarkSettingsControl Settings
        {
            get { return allSettings; }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // the logos first, so that the saved settings point at stored files
                _sqlFileSystem.ApplyChanges();
                allSettings.SaveSettings(_section);
                // Setting DialogResult closes the modal dialog. If ApplyChanges or SaveSettings
                // throws, it stays unset and the form stays open, while the finally block still
                // restores the cursor.
                DialogResult = DialogResult.OK;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }

    #region Designer
    partial class FormWatermarkSettings
    {
        private System.ComponentModel.IContainer components = null;
        private InfoPanel infoPanel1;
        private AllWatermarkSettingsControl allSettings;
        private Panel pnlButtons;
        private Button btnOK;
        private Button btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added fill first, then bottom, then top. WinForms docks the last-added
        /// control first, so the info panel and button row claim their space before allSettings
        /// fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.infoPanel1 = new InfoPanel();
            this.allSettings = new AllWatermarkSettingsControl();
            this.pnlButtons = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // infoPanel1
            // 
            this.infoPanel1.DefaultParagraphBottomMargin = 10F;
            this.infoPanel1.Dock = DockStyle.Top;
            this.infoPanel1.Name = "infoPanel1";
            this.infoPanel1.Size = new Size(756, 70);
            // 
            // allSettings
            // 
            this.allSettings.Dock = DockStyle.Fill;
            this.allSettings.Name = "allSettings";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(756, 40);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnOK.Location = new Point(588, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(669, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Storno";
            // 
            // FormWatermarkSettings
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(756, 730);
            this.Controls.Add(this.allSettings);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.infoPanel1);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "FormWatermarkSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Nastavení vodoznaku na obrázcích katalogu";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
    #endregion
}
