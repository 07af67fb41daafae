/*
 * Editable grid of an order's optional fields, with names read only and values editable. Assigning
 * Order refills the grid in collection order, so grid row i matches field i; an edited value is
 * written to that field and OnChanged is raised. The loading flag keeps the refill from being
 * taken for user edits.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;

namespace Quaretix.InShop.Designer.Modules.Frames
{
    /// <summary>
    /// Editace hodnot volitelných polí objednávky; změna hodnoty se zapíše do pole objednávky
    /// (uloží se s objednávkou) a ohlásí se událostí OnChanged.
    /// </summary>
    public class OptionalFields : UserControl
    {
        private DataGridView dgvFields;
        private Order order;
        /// <summary>
        /// True only inside the Order setter, so any CellValueChanged raised while rows are added
        /// is ignored.
        /// </summary>
        private bool loading;

        public event EventHandler OnChanged;

        public OptionalFields(DesignerInfrastructure infrastructure)
        {
            dgvFields = new DataGridView();
            dgvFields.Name = "dgvFields";
            dgvFields.Dock = DockStyle.Fill;
            dgvFields.AllowUserToAddRows = false;
            dgvFields.AllowUserToDeleteRows = false;
            dgvFields.RowHeadersVisible = false;
            dgvFields.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvFields.Columns.Add("colName", infrastructure.LanguageManager.GetString(742));
            dgvFields.Columns.Add("colValue", infrastructure.LanguageManager.GetString(1145));
            dgvFields.Columns[0].ReadOnly = true;
            dgvFields.CellValueChanged += new DataGridViewCellEventHandler(dgvFields_CellValueChanged);
            Controls.Add(dgvFields);
        }

        /// <summary>
        /// Objednávka, jejíž pole se editují
        /// </summary>
        public Order Order
        {
            get { return order; }
            set
            {
                order = value;
                loading = true;
                // The finally block clears the flag even after the early return for a null order
                // or after an exception.
                try
                {
                    dgvFields.Rows.Clear();
                    if (order == null)
                        return;
                    OrderOptionalFieldCollection fields = order.OrderOptionalFields;
                    for (int i = 0; i < fields.Count; i++)
                        dgvFields.Rows.Add(fields[i].Name, fields[i].Value);
                }
                finally
                {
                    loading = false;
                }
            }
        }

        private void dgvFields_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Skips header cells, whose RowIndex is -1, and edits outside column 1, the value
            // column.
            if (loading || order == null || e.RowIndex < 0 || e.ColumnIndex != 1)
                return;
            object value = dgvFields.Rows[e.RowIndex].Cells[1].Value;
            // The row index is used directly as the field index. A null cell, such as a cleared
            // value, is stored as an empty string.
            order.OrderOptionalFields[e.RowIndex].Value = value == null ? string.Empty : value.ToString();
            if (OnChanged != null)
                OnChanged(this, EventArgs.Empty);
        }
    }
}
