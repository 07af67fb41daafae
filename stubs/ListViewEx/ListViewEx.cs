// Stand-in for ListViewEmbeddedControls.ListViewEx, outside code that no package registry serves:
// a details ListView that shows a control inside a cell (column, row), as the exchange protocol
// viewers (Quaretix.InShop.Designer.GUI) use it. Only AddEmbeddedControl is called.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ListViewEmbeddedControls
{
	public class ListViewEx : ListView
	{
		private const int WM_PAINT = 0x000F;

		private class EmbeddedControl
		{
			public Control Control;
			public int Column;
			public ListViewItem Item;
			public DockStyle Dock;
		}

		private readonly List<EmbeddedControl> _embeddedControls = new List<EmbeddedControl>();

		/// <summary>
		/// Places control in the cell of column col and row row, docked inside the cell as dock
		/// says. The control follows its row; when the row leaves the list the control is removed.
		/// </summary>
		public void AddEmbeddedControl(Control control, int col, int row, DockStyle dock)
		{
			if (control == null) throw new ArgumentNullException("control");
			if (col < 0 || col >= Columns.Count) throw new ArgumentOutOfRangeException("col");
			if (row < 0 || row >= Items.Count) throw new ArgumentOutOfRangeException("row");

			EmbeddedControl ec = new EmbeddedControl();
			ec.Control = control;
			ec.Column = col;
			ec.Item = Items[row];
			ec.Dock = dock;
			_embeddedControls.Add(ec);

			// A click on the control selects its row.
			control.Click += new EventHandler(embeddedControl_Click);
			Controls.Add(control);
			placeControl(ec);
		}

		private void embeddedControl_Click(object sender, EventArgs e)
		{
			foreach (EmbeddedControl ec in _embeddedControls)
			{
				if (ec.Control == sender)
				{
					SelectedItems.Clear();
					ec.Item.Selected = true;
					break;
				}
			}
		}

		/// <summary>
		/// Cell rectangle: the row's bounds, from the left edge of the column (in display order)
		/// for the column's width.
		/// </summary>
		private Rectangle getCellBounds(ListViewItem item, int col)
		{
			Rectangle row = item.Bounds;
			int left = row.Left;
			int displayIndex = Columns[col].DisplayIndex;
			foreach (ColumnHeader header in Columns)
			{
				if (header.DisplayIndex < displayIndex) left += header.Width;
			}
			return new Rectangle(left, row.Top, Columns[col].Width, row.Height);
		}

		private void placeControl(EmbeddedControl ec)
		{
			Rectangle cell = getCellBounds(ec.Item, ec.Column);
			Control c = ec.Control;
			switch (ec.Dock)
			{
				case DockStyle.Fill:
					c.Bounds = cell;
					break;
				case DockStyle.Left:
					c.Bounds = new Rectangle(cell.Left, cell.Top, Math.Min(c.Width, cell.Width), cell.Height);
					break;
				case DockStyle.Right:
					c.Bounds = new Rectangle(cell.Right - Math.Min(c.Width, cell.Width), cell.Top, Math.Min(c.Width, cell.Width), cell.Height);
					break;
				case DockStyle.Top:
					c.Bounds = new Rectangle(cell.Left, cell.Top, cell.Width, Math.Min(c.Height, cell.Height));
					break;
				case DockStyle.Bottom:
					c.Bounds = new Rectangle(cell.Left, cell.Bottom - Math.Min(c.Height, cell.Height), cell.Width, Math.Min(c.Height, cell.Height));
					break;
				default:
					c.Location = cell.Location;
					break;
			}
		}

		/// <summary>
		/// Drops the controls whose rows were removed and moves the others to their cells.
		/// </summary>
		private void placeControls()
		{
			for (int i = _embeddedControls.Count - 1; i >= 0; i--)
			{
				EmbeddedControl ec = _embeddedControls[i];
				if (ec.Item.ListView != this)
				{
					_embeddedControls.RemoveAt(i);
					ec.Control.Click -= new EventHandler(embeddedControl_Click);
					Controls.Remove(ec.Control);
					continue;
				}
				if (View == View.Details) placeControl(ec);
			}
		}

		protected override void WndProc(ref Message m)
		{
			if (m.Msg == WM_PAINT) placeControls();
			base.WndProc(ref m);
		}

		protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
		{
			base.OnColumnWidthChanged(e);
			placeControls();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			placeControls();
		}
	}
}
