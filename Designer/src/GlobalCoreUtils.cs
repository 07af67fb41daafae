/*
 * Builds a modal column-layout dialog in code for an AVDataGrid. A working list of the grid's
 * columns, sorted by DisplayIndex, is kept in step with the CheckedListBox: moveItem moves an
 * entry in both at the same index, so list position i always refers to columns[i]. Only on OK are
 * the new order and the check states written back to the columns, after which the definition is
 * saved and the grid reloads its structure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Core services the modules ask for through the core's method invoker.
    /// </summary>
    public static class GlobalCoreUtils
    {
        /// <summary>
        /// Lets the user choose the shown columns of a grid and their order; the layout is saved for the user
        /// (GridDefinition.SaveDefinition) and applied to the grid.
        /// </summary>
        public static void EditGridLayout(AVDataGrid grid)
        {
            // A grid without a definition or without columns has nothing to edit, so no dialog is
            // shown.
            if (grid == null || grid.GridDefinition == null || grid.GridDefinition.Columns.Count == 0)
                return;

            // A copy is sorted, so the order of the definition's own Columns collection stays as
            // it is; only DisplayIndex and Visible of the same GridColumn objects change later.
            List<GridColumn> columns = new List<GridColumn>(grid.GridDefinition.Columns);
            columns.Sort(delegate(GridColumn x, GridColumn y) { return x.DisplayIndex.CompareTo(y.DisplayIndex); });

            using (Form form = new Form())
            {
                CheckedListBox clbColumns = new CheckedListBox();
                Button btnUp = new Button();
                Button btnDown = new Button();
                Button btnOK = new Button();
                Button btnCancel = new Button();

                clbColumns.Name = "clbColumns";
                clbColumns.CheckOnClick = true;
                clbColumns.Location = new Point(12, 12);
                clbColumns.Size = new Size(220, 240);
                foreach (GridColumn column in columns)
                    clbColumns.Items.Add(column.Name, column.Visible);

                btnUp.Name = "btnUp";
                btnUp.Text = "Nahoru";
                btnUp.Location = new Point(240, 12);
                btnUp.Click += delegate { moveItem(clbColumns, columns, -1); };

                btnDown.Name = "btnDown";
                btnDown.Text = "Dolů";
                btnDown.Location = new Point(240, 41);
                btnDown.Click += delegate { moveItem(clbColumns, columns, 1); };

                btnOK.Name = "btnOK";
                btnOK.Text = "OK";
                btnOK.DialogResult = DialogResult.OK;
                btnOK.Location = new Point(240, 200);

                btnCancel.Name = "btnCancel";
                btnCancel.Text = "Storno";
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.Location = new Point(240, 229);

                form.Text = "Rozložení tabulky";
                form.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterParent;
                form.ClientSize = new Size(327, 264);
                form.AcceptButton = btnOK;
                form.CancelButton = btnCancel;
                form.Controls.AddRange(new Control[] { clbColumns, btnUp, btnDown, btnOK, btnCancel });

                // Cancel or closing the window returns here, before any column is changed or
                // anything is saved.
                if (form.ShowDialog(grid.FindForm()) != DialogResult.OK)
                    return;

                for (int i = 0; i < columns.Count; i++)
                {
                    // DisplayIndex becomes the list position. For example, in A, B, C, D, moving D
                    // up twice gives A, D, B, C, so D gets 1, B gets 2 and C gets 3.
                    columns[i].DisplayIndex = i;
                    columns[i].Visible = clbColumns.GetItemChecked(i);
                }
            }

            grid.GridDefinition.SaveDefinition();
            grid.LoadStructureFromGridDefinition();
        }

        private static void moveItem(CheckedListBox list, List<GridColumn> columns, int step)
        {
            int index = list.SelectedIndex;
            int target = index + step;

            // With no selection (-1), or a move past either end, nothing happens; for example, Up
            // on index 0 gives a target of -1.
            if (index < 0 || target < 0 || target >= list.Items.Count)
                return;

            object item = list.Items[index];
            // The check state is read before removal because RemoveAt drops it and Insert adds the
            // item unchecked; SetItemChecked below restores it.
            bool isChecked = list.GetItemChecked(index);
            GridColumn column = columns[index];

            list.Items.RemoveAt(index);
            columns.RemoveAt(index);

            list.Items.Insert(target, item);
            list.SetItemChecked(target, isChecked);
            columns.Insert(target, column);

            // Reselecting the moved item lets repeated clicks keep moving the same column.
            list.SelectedIndex = target;
        }
    }
}
