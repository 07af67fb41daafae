/*
 * Hosts a codebook in a modal window, either to pick items with OK and Cancel or only to browse
 * with a single Close button. The caller puts the codebook into ClientArea and shows the dialog.
 * After an OK result it reads SelectedItems, which maps the grid's selected rows back to business
 * objects through the codebook. In selection mode the dialog registers itself on the codebook
 * while open. It unregisters when closed, after the codebook has been finalized.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Modalni okno s codebookem: vyber polozek (OK / Storno; dvojklik v gridu potvrdi vyber,
    /// viz BaseCodebook.ProcessMouseDownClick), nebo jen prohlizeni (tlacitko Zavrit).
    /// </summary>
    public class MasterModalDialog : Form
    {
        private const int TEXT_OK = 10;
        private const int TEXT_CANCEL = 13;
        private const int TEXT_CLOSE = 74;

        private BaseCodebook codebook;
        private DesignerInfrastructure infrastructure;
        private bool selection;

        private Panel pnlClient;
        private Panel pnlButtons;
        private Button btnOK;
        private Button btnCancel;

        public MasterModalDialog(BaseCodebook codebook, DesignerInfrastructure infrastructure, bool selection)
        {
            this.codebook = codebook;
            this.infrastructure = infrastructure;
            this.selection = selection;

            InitializeComponent();
            ThemeColorManager.ThemeForm(this);

            btnOK.Visible = selection;
            // Without a language manager the buttons keep their designer texts, OK and Storno,
            // even in a browsing dialog.
            if (infrastructure != null && infrastructure.LanguageManager != null)
            {
                btnOK.Text = infrastructure.LanguageManager.GetString(TEXT_OK);
                btnCancel.Text = infrastructure.LanguageManager.GetString(selection ? TEXT_CANCEL : TEXT_CLOSE);
            }
            // Only a selection dialog takes the grid's double click as its confirmation; a browsing
            // dialog leaves it to open the item's editor.
            if (selection)
                codebook.MasterModalDialog = this;
        }

        private void InitializeComponent()
        {
            this.pnlClient = new Panel();
            this.pnlButtons = new Panel();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlClient
            // 
            this.pnlClient.Dock = DockStyle.Fill;
            this.pnlClient.Name = "pnlClient";
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnOK);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Size = new Size(716, 36);
            this.pnlButtons.Name = "pnlButtons";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(552, 7);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(633, 7);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Storno";
            // 
            // MasterModalDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(716, 480);
            this.Controls.Add(this.pnlClient);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "MasterModalDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Plocha, do ktere se codebook vklada (CodebookHelper.InstantiateCodebook).
        /// </summary>
        public Control ClientArea
        {
            get { return pnlClient; }
        }

        public BaseCodebook Codebook
        {
            get { return codebook; }
        }

        /// <summary>
        /// Polozky oznacene v gridu codebooku, v poradi radku.
        /// </summary>
        public List<BaseBusinessObject> SelectedItems
        {
            get
            {
                List<BaseBusinessObject> result = new List<BaseBusinessObject>();
                List<int> rows = new List<int>();
                // Selected rows are collected as indexes and sorted, so items come out in grid
                // order whatever order SelectedRows yields them in. Rows with no item behind them
                // are dropped, so the list can be shorter than the selection.
                foreach (DataGridViewRow row in codebook.DataGrid.SelectedRows)
                    rows.Add(row.Index);
                rows.Sort();
                foreach (int row in rows)
                {
                    BaseBusinessObject item = codebook.GetItemFromCollection(row);
                    if (item != null)
                        result.Add(item);
                }
                return result;
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Caption and grid focus are applied only once the form is on screen, when the grid is
            // visible and can take focus.
            Text = codebook.ModalWindowCaption;
            codebook.FocusGrid();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A confirmed selection needs at least one selected row.
            if (selection && DialogResult == DialogResult.OK && codebook.DataGrid.SelectedRows.Count == 0)
                DialogResult = DialogResult.Cancel;
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Finalization errors are logged and swallowed, so the codebook is still unregistered
            // and the base close handling still runs.
            try
            {
                codebook.FinalizeCodebook();
            }
            catch (Exception ex)
            {
                ProtocolSender.Instance.LogException(ex, infrastructure);
            }
            codebook.MasterModalDialog = null;
            base.OnFormClosed(e);
        }
    }
}
