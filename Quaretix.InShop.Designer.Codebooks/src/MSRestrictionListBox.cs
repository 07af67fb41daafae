/*
 * Shows a dialog that lists each licence restriction of the shop with its current and enabled
 * values. Violated restrictions are drawn in red, and a warning appears above the list when any
 * are violated. Everything is loaded once in the constructor. The restriction singleton gets this
 * infrastructure if it has none, its data is loaded, and RestrictionChecker evaluates all
 * restrictions against the database engine.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Global;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Prehled licencnich omezeni obchodu: pouzita a povolena hodnota kazdeho omezeni, porusena
    /// omezeni cervene.
    /// </summary>
    public class MSRestrictionListBox : Form
    {
        private const int TEXT_CAPTION = 3816;
        private const int TEXT_BROKEN = 3842;
        private const int TEXT_CLOSE = 74;

        private DesignerInfrastructure infrastructure;
        private Label lblInfo;
        private ListView lvRestrictions;
        private Button btnClose;

        public MSRestrictionListBox(DesignerInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;
            InitializeComponent();
            ThemeColorManager.ThemeForm(this);
            // Set only when missing, so an infrastructure already assigned to the singleton is
            // kept.
            if (MSRestrictions.Instance.Infrastructure == null)
                MSRestrictions.Instance.Infrastructure = infrastructure;
            LoadRestrictions();
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.lvRestrictions = new ListView();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = DockStyle.Top;
            this.lblInfo.Height = 34;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Padding = new Padding(6);
            // 
            // lvRestrictions
            // 
            this.lvRestrictions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lvRestrictions.Columns.Add("", 220);
            this.lvRestrictions.Columns.Add("", 100);
            this.lvRestrictions.Columns.Add("", 100);
            this.lvRestrictions.FullRowSelect = true;
            this.lvRestrictions.HeaderStyle = ColumnHeaderStyle.None;
            this.lvRestrictions.Location = new Point(6, 40);
            this.lvRestrictions.Name = "lvRestrictions";
            this.lvRestrictions.Size = new Size(440, 240);
            this.lvRestrictions.View = View.Details;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(371, 288);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            // 
            // MSRestrictionListBox
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(452, 318);
            this.Controls.Add(this.lvRestrictions);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MSRestrictionListBox";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        private void LoadRestrictions()
        {
            try
            {
                if (infrastructure.LanguageManager != null)
                {
                    this.Text = infrastructure.LanguageManager.GetString(TEXT_CAPTION);
                    btnClose.Text = infrastructure.LanguageManager.GetString(TEXT_CLOSE);
                }

                MSRestrictions.Instance.TryLoadData();
                RestrictionsInfo info = RestrictionChecker.CheckRestrictions(infrastructure.DbEngine);
                // The warning label stays empty when nothing is violated or when no language
                // manager is available.
                if (info.InvalidRestrictions.Count > 0 && infrastructure.LanguageManager != null)
                    lblInfo.Text = infrastructure.LanguageManager.GetString(TEXT_BROKEN);

                foreach (RestrictionChecker.RestrictionValidityInfo rvi in info.AllRestrictions)
                {
                    ListViewItem item = new ListViewItem(MSRestrictions.Instance.GetRestrictionName(rvi.Key));
                    // A null current or enabled value shows as an empty cell.
                    item.SubItems.Add(rvi.CurrentValue == null ? string.Empty : rvi.CurrentValue.ToString());
                    item.SubItems.Add(rvi.EnabledValue == null ? string.Empty : rvi.EnabledValue.ToString());
                    // A row turns red only when its entry is also contained in
                    // InvalidRestrictions.
                    if (info.InvalidRestrictions.Contains(rvi))
                        item.ForeColor = Color.Red;
                    lvRestrictions.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the dialog still opens with whatever rows were added
                // before the failure.
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
        }
    }
}
