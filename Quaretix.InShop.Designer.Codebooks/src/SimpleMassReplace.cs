/*
 * Collects the choices for filling one grid column from a source row: a column picked from the
 * codebook's visible grid columns, a preview of that row's cell text, and a rewrite flag. The
 * copying itself happens elsewhere; the caller reads ColIndex and Rewrite. The fields codeBook,
 * colIndex and rowID are shared by the setters and the combo handler. Setting RowID refreshes the
 * preview directly. CodeBook and ColIndex refresh it through SelectColumn, whose change of combo
 * selection fires the handler that calls ShowValue.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Potvrzeni hromadneho vyplneni sloupce: hodnota sloupce z radku RowID se zkopiruje do
    /// oznacenych radku; uzivatel muze zvolit jiny sloupec a zda prepsat vyplnene hodnoty.
    /// </summary>
    public class SimpleMassReplace : Form
    {
        private const int TEXT_FILL_COLUMN = 2544;
        private const int TEXT_FILL_COLUMN_REWRITE = 2586;
        private const int TEXT_OK = 10;
        private const int TEXT_CANCEL = 13;

        private DesignerInfrastructure infrastructure;
        private BaseCodebook codeBook;
        /// <summary>
        /// Used directly as an index into the grid's Rows, not looked up by value.
        /// </summary>
        private int rowID;
        /// <summary>
        /// Holds the grid column position (DataGridViewColumn.Index), not the combo position,
        /// because the combo lists only visible columns. It is kept while nothing is selected, so
        /// SelectColumn can apply it once CodeBook fills the combo.
        /// </summary>
        private int colIndex;

        private ComboBox cbColumn;
        private Label lblValue;
        private CheckBox cbRewrite;
        private Button btnOK;
        private Button btnCancel;

        public SimpleMassReplace()
        {
            InitializeComponent();
            ThemeColorManager.ThemeForm(this);
        }

        private void InitializeComponent()
        {
            this.cbColumn = new ComboBox();
            this.lblValue = new Label();
            this.cbRewrite = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // cbColumn
            // 
            this.cbColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbColumn.Location = new Point(12, 12);
            this.cbColumn.Name = "cbColumn";
            this.cbColumn.Size = new Size(300, 21);
            this.cbColumn.SelectedIndexChanged += new EventHandler(cbColumn_SelectedIndexChanged);
            // 
            // lblValue
            // 
            this.lblValue.AutoEllipsis = true;
            this.lblValue.Location = new Point(12, 42);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new Size(300, 18);
            // 
            // cbRewrite
            // 
            this.cbRewrite.Location = new Point(12, 66);
            this.cbRewrite.Name = "cbRewrite";
            this.cbRewrite.Size = new Size(300, 20);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(156, 96);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 96);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Storno";
            // 
            // SimpleMassReplace
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 130);
            this.Controls.Add(this.cbColumn);
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.cbRewrite);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimpleMassReplace";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        public DesignerInfrastructure Infrastructure
        {
            get { return infrastructure; }
            set
            {
                infrastructure = value;
                // A null infrastructure or language manager leaves the title and check box without
                // text, and the buttons keep their OK and Storno captions.
                if (infrastructure != null && infrastructure.LanguageManager != null)
                {
                    this.Text = infrastructure.LanguageManager.GetString(TEXT_FILL_COLUMN);
                    cbRewrite.Text = infrastructure.LanguageManager.GetString(TEXT_FILL_COLUMN_REWRITE);
                    btnOK.Text = infrastructure.LanguageManager.GetString(TEXT_OK);
                    btnCancel.Text = infrastructure.LanguageManager.GetString(TEXT_CANCEL);
                }
            }
        }

        /// <summary>
        /// Codebook, jehoz sloupce se nabizeji (viditelne sloupce gridu, v poradi zobrazeni).
        /// </summary>
        public BaseCodebook CodeBook
        {
            get { return codeBook; }
            set
            {
                codeBook = value;
                cbColumn.Items.Clear();
                if (codeBook == null)
                    return;
                foreach (DataGridViewColumn column in codeBook.DataGrid.Columns)
                {
                    if (column.Visible)
                        cbColumn.Items.Add(new ColumnItem(column));
                }
                SelectColumn();
            }
        }

        /// <summary>
        /// Radek, z nehoz se hodnota kopiruje.
        /// </summary>
        public int RowID
        {
            get { return rowID; }
            set
            {
                rowID = value;
                ShowValue();
            }
        }

        /// <summary>
        /// Index sloupce gridu, jehoz hodnota se kopiruje.
        /// </summary>
        public int ColIndex
        {
            get { return colIndex; }
            set
            {
                colIndex = value;
                SelectColumn();
            }
        }

        public bool Rewrite
        {
            get { return cbRewrite.Checked; }
            set { cbRewrite.Checked = value; }
        }

        private void SelectColumn()
        {
            // Example: grid column 0 is hidden and columns 1 and 2 are visible, giving combo items
            // 0 and 1, so colIndex 2 selects item 1. With no match, the combo selection stays as
            // it was.
            for (int i = 0; i < cbColumn.Items.Count; i++)
            {
                if (((ColumnItem)cbColumn.Items[i]).Column.Index == colIndex)
                {
                    cbColumn.SelectedIndex = i;
                    return;
                }
            }
        }

        private void ShowValue()
        {
            lblValue.Text = string.Empty;
            // A missing codebook or an out-of-range row or column leaves the label empty instead
            // of throwing.
            if (codeBook == null || rowID < 0 || rowID >= codeBook.DataGrid.RowCount || colIndex < 0 || colIndex >= codeBook.DataGrid.ColumnCount)
                return;
            object value = codeBook.DataGrid.Rows[rowID].Cells[colIndex].Value;
            // A null cell shows as empty, and AutoEllipsis cuts long text at the label width.
            lblValue.Text = value == null ? string.Empty : value.ToString().Trim();
        }

        private void cbColumn_SelectedIndexChanged(object sender, EventArgs e)
        {
            ColumnItem item = cbColumn.SelectedItem as ColumnItem;
            // SelectedItem is null when nothing is selected; colIndex is then kept and only the
            // preview is refreshed.
            if (item != null)
                colIndex = item.Column.Index;
            ShowValue();
        }

        private class ColumnItem
        {
            public readonly DataGridViewColumn Column;

            public ColumnItem(DataGridViewColumn column)
            {
                Column = column;
            }

            public override string ToString()
            {
                // The combo shows each item through ToString, so the user sees header text while
                // the column object stays reachable.
                return Column.HeaderText;
            }
        }
    }
}
