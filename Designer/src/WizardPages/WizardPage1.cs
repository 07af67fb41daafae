/*
 * A wizard page asks how SQL Server should be provided: use a supported instance on this machine,
 * install a new one, or pick one from the network. Infrastructure and Wizard must be set before
 * PageShow, UpdateGUI or GetNextPageIndex, because each of them dereferences those fields.
 * PageShow picks the initial option, and GetNextPageIndex turns the checked option into the index
 * of the next page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.WizardPages
{
    public class WizardPage1 : UserControl, IWizardPage
    {
        private System.Windows.Forms.RadioButton rbNotInstall;
        private System.Windows.Forms.RadioButton rbInstall;
        private System.Windows.Forms.Label lblSelectType;
        private System.Windows.Forms.RadioButton rbServerExists;
        private System.Windows.Forms.Label lblSqlServerDescription;
        private DesignerInfrastructure infrastructure;
        private Wizard wizard;

        public WizardPage1()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.rbNotInstall = new System.Windows.Forms.RadioButton();
            this.rbInstall = new System.Windows.Forms.RadioButton();
            this.lblSelectType = new System.Windows.Forms.Label();
            this.rbServerExists = new System.Windows.Forms.RadioButton();
            this.lblSqlServerDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rbNotInstall
            // 
            this.rbNotInstall.BackColor = System.Drawing.Color.Transparent;
            this.rbNotInstall.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbNotInstall.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbNotInstall.Location = new System.Drawing.Point(0, 114);
            this.rbNotInstall.Name = "rbNotInstall";
            this.rbNotInstall.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.rbNotInstall.Size = new System.Drawing.Size(353, 32);
            this.rbNotInstall.TabIndex = 9;
            this.rbNotInstall.Text = "Nechci instalovat SQL Server. Instanci vyberu ze seznamu serverů na síti.";
            this.rbNotInstall.UseVisualStyleBackColor = false;
            // 
            // rbInstall
            // 
            this.rbInstall.BackColor = System.Drawing.Color.Transparent;
            this.rbInstall.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbInstall.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbInstall.Location = new System.Drawing.Point(0, 82);
            this.rbInstall.Name = "rbInstall";
            this.rbInstall.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.rbInstall.Size = new System.Drawing.Size(353, 32);
            this.rbInstall.TabIndex = 8;
            this.rbInstall.Text = "Chci nainstalovat novou instanci SQL Server 2005 Express Edition";
            this.rbInstall.UseVisualStyleBackColor = false;
            // 
            // lblSelectType
            // 
            this.lblSelectType.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectType.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSelectType.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblSelectType.Location = new System.Drawing.Point(0, 0);
            this.lblSelectType.Name = "lblSelectType";
            this.lblSelectType.Size = new System.Drawing.Size(353, 42);
            this.lblSelectType.TabIndex = 7;
            this.lblSelectType.Text = "Instalační program našel na vašem PC podporavnou instanci SQL serveru. Zvolte pros" +
                "ím typ instalace:";
            // 
            // rbServerExists
            // 
            this.rbServerExists.BackColor = System.Drawing.Color.Transparent;
            this.rbServerExists.Checked = true;
            this.rbServerExists.Dock = System.Windows.Forms.DockStyle.Top;
            this.rbServerExists.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.rbServerExists.Location = new System.Drawing.Point(0, 42);
            this.rbServerExists.Name = "rbServerExists";
            this.rbServerExists.Padding = new System.Windows.Forms.Padding(20, 10, 0, 0);
            this.rbServerExists.Size = new System.Drawing.Size(353, 40);
            this.rbServerExists.TabIndex = 10;
            this.rbServerExists.TabStop = true;
            this.rbServerExists.Text = "Chci použít podporovanou verzi na tomto počítači\r\n(doporučeno)";
            this.rbServerExists.UseVisualStyleBackColor = false;
            // 
            // lblSqlServerDescription
            // 
            this.lblSqlServerDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSqlServerDescription.BackColor = System.Drawing.SystemColors.Info;
            this.lblSqlServerDescription.Location = new System.Drawing.Point(3, 172);
            this.lblSqlServerDescription.Name = "lblSqlServerDescription";
            this.lblSqlServerDescription.Size = new System.Drawing.Size(347, 75);
            this.lblSqlServerDescription.TabIndex = 54;
            this.lblSqlServerDescription.Text = "Popis SQL Serveru";
            // 
            // WizardPage1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblSqlServerDescription);
            this.Controls.Add(this.rbNotInstall);
            this.Controls.Add(this.rbInstall);
            this.Controls.Add(this.rbServerExists);
            this.Controls.Add(this.lblSelectType);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "WizardPage1";
            this.Size = new System.Drawing.Size(353, 325);
            this.ResumeLayout(false);

        }

        #endregion

        #region IWizardPage Members

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        public Wizard Wizard
        {
            get { return wizard; }
            set { wizard = value; }
        }

        /// <summary>
        /// The wizard buttons are refreshed on every show, but the option is chosen only on the
        /// first show, so a user who comes back keeps their choice. With no supported local
        /// instance, the "existing server" option is disabled and install is preselected, with
        /// different heading text.
        /// </summary>
        public void PageShow(bool firstShow)
        {
            wizard.UpdateWizardButtons(true, true, true);
            if (!firstShow) return;
            if (wizard.GetSupportedSQLServerInstanceOnLocalMachine() != null)
            {
                lblSelectType.Text = infrastructure.LanguageManager.GetString(1664);
                rbServerExists.Enabled = true;
                rbServerExists.Checked = true;
            }
            else
            {
                lblSelectType.Text = infrastructure.LanguageManager.GetString(1675);
                rbInstall.Checked = true;
                rbServerExists.Enabled = false;
            }
        }

        /// <summary>
        /// The heading is always set to the same string PageShow uses when a local instance exists.
        /// </summary>
        public void UpdateGUI()
        {
            lblSqlServerDescription.Text = infrastructure.LanguageManager.GetString(3781);
            lblSelectType.Text = infrastructure.LanguageManager.GetString(1664);
            rbInstall.Text = infrastructure.LanguageManager.GetString(1665);
            rbNotInstall.Text = infrastructure.LanguageManager.GetString(1666);
            rbServerExists.Text = infrastructure.LanguageManager.GetString(1674);
        }

        /// <summary>
        /// "Connect" is first reset to false when it is present, so only the fall-through path
        /// leaves it true. With Next pressed, existing server gives 3, install gives 4 and network
        /// list gives 5. With none checked, "Connect" becomes true and the result is 6. Back always
        /// gives 1.
        /// </summary>
        public int GetNextPageIndex(bool nextBottonPressed)
        {
            if (wizard.InternalParameters.ContainsKey("Connect")) wizard.InternalParameters["Connect"] = false;

            if (nextBottonPressed)
            {
                if (rbServerExists.Checked) return 3;
                if (rbInstall.Checked) return 4;
                if (rbNotInstall.Checked) return 5;
                
                if (wizard.InternalParameters.ContainsKey("Connect")) wizard.InternalParameters["Connect"] = true;
                else wizard.InternalParameters.Add("Connect", true);
                
                return 6;
            }
            else
                return 1;
        }

        #endregion

        private void lblWelcomeInfo_Click(object sender, EventArgs e)
        {

        }        
    }
}
