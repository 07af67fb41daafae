/*
 * Builds a fixed dialog with product, version and licence labels over a three-column list of
 * licence restrictions, and fills it once from the constructor. UpdateGui takes its texts from the
 * language manager and the version from the entry assembly. It takes the licence and the
 * restriction rows from the shared MSRestrictions instance, which it first wires to the
 * infrastructure if that instance has none. Theming runs after InitializeComponent, so it applies
 * to the finished controls.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Modules.AboutBox
{
    /// <summary>
    /// O aplikaci: verze programu, licence obchodu a její omezení (MSRestrictions, načtená z databáze).
    /// </summary>
    public class AboutBoxForm : Form
    {
        /// <summary>
        /// Supplies the language manager, the infrastructure handed to MSRestrictions, and the
        /// context passed to the exception logger.
        /// </summary>
        private DesignerInfrastructure infrastructure;
        private Label lblProduct;
        private Label lblVersion;
        private Label lblLicence;
        private ListView lvRestrictions;
        private Button btnClose;

        public AboutBoxForm(DesignerInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;
            InitializeComponent();
            ThemeColorManager.ThemeForm(this);
            UpdateGui();
        }

        private void InitializeComponent()
        {
            this.lblProduct = new Label();
            this.lblVersion = new Label();
            this.lblLicence = new Label();
            this.lvRestrictions = new ListView();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblProduct
            // 
            this.lblProduct.Font = new Font(this.Font.FontFamily, 12f, FontStyle.Bold);
            this.lblProduct.Location = new Point(12, 12);
            this.lblProduct.Name = "lblProduct";
            this.lblProduct.Size = new Size(428, 24);
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new Point(12, 42);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(428, 18);
            // 
            // lblLicence
            // 
            this.lblLicence.Location = new Point(12, 64);
            this.lblLicence.Name = "lblLicence";
            this.lblLicence.Size = new Size(428, 18);
            // 
            // lvRestrictions
            // 
            this.lvRestrictions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvRestrictions.Columns.Add("", 240);
            this.lvRestrictions.Columns.Add("", 80);
            this.lvRestrictions.Columns.Add("", 100);
            this.lvRestrictions.FullRowSelect = true;
            this.lvRestrictions.Location = new Point(12, 88);
            this.lvRestrictions.Name = "lvRestrictions";
            this.lvRestrictions.Size = new Size(428, 200);
            this.lvRestrictions.View = View.Details;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(365, 296);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            // 
            // AboutBoxForm
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(452, 328);
            this.Controls.Add(this.lblProduct);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblLicence);
            this.Controls.Add(this.lvRestrictions);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBoxForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        private void UpdateGui()
        {
            this.Text = infrastructure.LanguageManager.GetString(50);
            btnClose.Text = infrastructure.LanguageManager.GetString(74);
            lblProduct.Text = infrastructure.LanguageManager.GetString(2658);

            // verze programu, jak ji posila kontrola nove verze
            Version version = Assembly.GetEntryAssembly().GetName().Version;
            lblVersion.Text = string.Format("{0}: {1}.{2}.{3}.{4}", infrastructure.LanguageManager.GetString(2783), version.Major, version.Minor, version.Build, version.Revision);

            try
            {
                // Only the first caller sets the infrastructure; one that is already set is kept.
                if (MSRestrictions.Instance.Infrastructure == null)
                    MSRestrictions.Instance.Infrastructure = infrastructure;
                MSRestrictions.Instance.TryLoadData();
                lblLicence.Text = string.Format("{0}: {1}", infrastructure.LanguageManager.GetString(3787), MSRestrictions.Instance.Licence);

                // omezeni licence: nazev, povolena hodnota, licence
                lvRestrictions.Columns[0].Text = infrastructure.LanguageManager.GetString(3816);
                // Clearing first keeps the list to exactly the rows of the data just loaded.
                lvRestrictions.Items.Clear();
                if (MSRestrictions.Instance.RestrictionProxyList != null)
                {
                    foreach (MSRestrictionProxy restriction in MSRestrictions.Instance.RestrictionProxyList)
                    {
                        ListViewItem item = new ListViewItem(MSRestrictions.Instance.GetRestrictionName(restriction.Key));
                        // A null value shows as an empty cell instead of throwing on ToString.
                        item.SubItems.Add(restriction.Value == null ? string.Empty : restriction.Value.ToString());
                        item.SubItems.Add(restriction.Licence);
                        lvRestrictions.Items.Add(item);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading or filling is logged, and the dialog still opens with
                // whatever texts were set before the failure.
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }
    }
}
