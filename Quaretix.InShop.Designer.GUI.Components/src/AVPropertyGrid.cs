/*
 * Builds a scrollable editor of named values in which each row pairs a caption label with an
 * editing control, plus an optional button in a narrow third column, all placed in a
 * double-buffered TableLayoutPanel docked to the top of the panel. Callers add rows one at a time
 * through the Add methods. Each Add method appends an IPropertyItem to the items list and then
 * places its controls at row items.Count - 1, so the list index, the table row and every control's
 * Tag share one number. When a control's value changes, its handler copies the new value into the
 * matching item and raises ValueChanged with that row index. Button clicks and combo formatting
 * are forwarded the same way. DeleteItems tears every row down and resets the table to zero
 * height.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;


namespace Quaretix.InShop.Designer.GUI.Components {
	/// <summary>
	/// The outer panel hosts the table. Its AutoScroll lets the table scroll once the table's
	/// height, set to itemHeight times the row count, exceeds the panel.
	/// </summary>
	public class AVPropertyGrid : System.Windows.Forms.Panel {
		#region Fields + constructor
		/// <summary>
		/// The kind of editor a row holds. Each item class reports one fixed value from ColumnType;
		/// header rows from AddHeader use StringPropertyItem and so report String.
		/// </summary>
		public enum AVPropertyGridColumnType {
			String = 1,

			Integer = 2,
			Float = 3,
			Date = 4,
			Time = 5,
			DateTime = 6,
			Boolean = 7,

			ComboBox = 8
		}

		/// <summary>
		/// Shared view of one row: its key, its caption, its last stored value and the controls
		/// placed in the table. The item classes' Value setters also push the value into Component
		/// once a component is attached, so setting Value updates the display as well.
		/// </summary>
		public interface IPropertyItem {
			string ID { get; set; }
			string FriendlyName { get; set; }
			object Value { get; set; }
			AVPropertyGridColumnType ColumnType { get; }
			Control Component { get; set; }
			Button Button { get; set; }
			Label Label { get; set; }
		}

		/// <summary>
		/// A row backed by a TextBox. The Component setter casts, so assigning any other control
		/// type throws InvalidCastException.
		/// </summary>
		private class StringPropertyItem : IPropertyItem {
			#region IPropertyItem Members

			private string id;
			private string friendlyName;
			private object value;
			private AVPropertyGridColumnType columnType = AVPropertyGridColumnType.String;
			private TextBox component;
			private Button button;
			private Label label;

			public Label Label {
				get { return label; }
				set { label = value; }
			}

			public string ID {
				get { return id; }
				set { id = value; }
			}

			public string FriendlyName {
				get { return friendlyName; }
				set { friendlyName = value; }
			}

			public object Value {
				get { return value; }
				// The value is stored first and then mirrored into the TextBox. The Add methods
				// set Value before Component exists, so at that point only the field changes. A
				// non-string value throws on the cast once a box is attached.
				set {
					this.value = value;
					if (component != null)
						component.Text = (string)value;
				}
			}

			public AVPropertyGrid.AVPropertyGridColumnType ColumnType {
				get { return columnType; }
			}

			public Control Component {
				get { return component; }
				set { component = (TextBox)value; }
			}

			public Button Button {
				get { return button; }
				set { button = value; }
			}

			#endregion
		}

		/// <summary>
		/// A row backed by a DateTimePicker. The Date, Time and DateTime items differ only in the
		/// ColumnType they report; the picker Format chosen by the Add method decides what the user
		/// sees.
		/// </summary>
		private class DatePropertyItem : IPropertyItem {
			#region IPropertyItem Members

			private string id;
			private string friendlyName;
			private object value;
			private AVPropertyGridColumnType columnType = AVPropertyGridColumnType.Date;
			private DateTimePicker component;
			private Label label;
			private Button button;
			#endregion

			public Label Label {
				get { return label; }
				set { label = value; }
			}

			public Button Button {
				get { return button; }
				set { button = value; }
			}

			public string ID {
				get { return id; }
				set { id = value; }
			}

			public string FriendlyName {
				get { return friendlyName; }
				set { friendlyName = value; }
			}

			public object Value {
				get { return value; }
				// A value that is not a DateTime throws on the unboxing cast once a picker is
				// attached. DateTimePicker also rejects values outside its MinDate..MaxDate range.
				set {
					this.value = value;
					if (component != null)
						component.Value = (DateTime)value;
				}
			}

			public AVPropertyGrid.AVPropertyGridColumnType ColumnType {
				get { return columnType; }
			}

			public Control Component {
				get { return component; }
				set { component = (DateTimePicker)value; }
			}
		}

		/// <summary>
		/// Time-only variant. The stored Value is still a full DateTime, with its date part kept.
		/// </summary>
		private class TimePropertyItem : IPropertyItem {
			#region IPropertyItem Members

			private string id;
			private string friendlyName;
			private object value;
			private AVPropertyGridColumnType columnType = AVPropertyGridColumnType.Time;
			private DateTimePicker component;
			private Button button;
			private Label label;

			public Label Label {
				get { return label; }
				set { label = value; }
			}

			public Button Button {
				get { return button; }
				set { button = value; }
			}

			public string ID {
				get { return id; }
				set { id = value; }
			}

			public string FriendlyName {
				get { return friendlyName; }
				set { friendlyName = value; }
			}

			public object Value {
				get { return value; }
				set {
					this.value = value;
					if (component != null)
						component.Value = (DateTime)value;
				}
			}

			public AVPropertyGrid.AVPropertyGridColumnType ColumnType {
				get { return columnType; }
			}

			public Control Component {
				get { return component; }
				set { component = (DateTimePicker)value; }
			}
			#endregion
		}

		/// <summary>
		/// Date-and-time variant, shown through a custom picker format.
		/// </summary>
		private class DateTimePropertyItem : IPropertyItem {
			#region IPropertyItem Members

			private string id;
			private string friendlyName;
			private object value;
			private AVPropertyGridColumnType columnType = AVPropertyGridColumnType.DateTime;
			private DateTimePicker component;
			private Button button;
			private Label label;

			public Label Label {
				get { return label; }
				set { label = value; }
			}

			public Button Button {
				get { return button; }
				set { button = value; }
			}

			public string ID {
				get { return id; }
				set { id = value; }
			}

			public string FriendlyName {
				get { return friendlyName; }
				set { friendlyName = value; }
			}

			public object Value {
				get { return value; }
				set {
					this.value = value;
					if (component != null)
						component.Value = (DateTime)value;
				}
			}

			public AVPropertyGrid.AVPropertyGridColumnType ColumnType {
				get { return columnType; }
			}

			public Control Component {
				get { return component; }
				set { component = (DateTimePicker)value; }
			}
			#endregion
		}

		/// <summary>
		/// A row backed by a CheckBox. Value must be a boxed bool, because the setter unboxes it
		/// into Checked.
		/// </summary>
		private class BooleanPropertyItem : IPropertyItem {
			#region IPropertyItem Members

			private string id;
			private string friendlyName;
			private object value;
			private AVPropertyGridColumnType columnType = AVPropertyGridColumnType.Boolean;
			private CheckBox component;
			private Button button;
			private Label label;

			public Label Label {
				get { return label; }
				set { label = value; }
			}

			public Button Button {
				get { return button; }
				set { button = value; }
			}

			public string ID {
				get { return id; }
				set { id = value; }
			}

			public string FriendlyName {
				get { return friendlyName; }
				set { friendlyName = value; }
			}

			public object Value {
				get { return value; }
				set {
					this.value = value;
					if (component != null)
						component.Checked = (bool)value;
				}
			}

			public AVPropertyGrid.AVPropertyGridColumnType ColumnType {
				get { return columnType; }
			}

			public Control Component {
				get { return component; }
				set { component = (CheckBox)value; }
			}
			#endregion
		}

		/// <summary>
		/// A row backed by a ComboBox. The value and component fields are protected so the editable
		/// subclass can override Value. Value holds either a selected index (int) or text (string),
		/// depending on how the row was built and which handler last wrote it.
		/// </summary>
		private class ComboBoxPropertyItem : IPropertyItem {
			#region IPropertyItem Members

			private string id;
			private string friendlyName;
			protected object value;
			private AVPropertyGridColumnType columnType = AVPropertyGridColumnType.ComboBox;
			protected ComboBox component;
			private Button button;
			private Label label;

			public Label Label {
				get { return label; }
				set { label = value; }
			}

			public Button Button {
				get { return button; }
				set { button = value; }
			}

			public string ID {
				get { return id; }
				set { id = value; }
			}

			public string FriendlyName {
				get { return friendlyName; }
				set { friendlyName = value; }
			}

			public virtual object Value {
				get { return value; }
				// Only an Int32 reaches the control, as SelectedIndex. A string is stored without
				// touching the combo, so text a handler has just read from the control is not
				// written back. An index outside 0..Items.Count - 1, other than -1, makes
				// SelectedIndex throw.
				set {
					this.value = value;
					if (component != null)
						if (value is Int32)
							component.SelectedIndex = (Int32)value;
				}
			}

			public AVPropertyGrid.AVPropertyGridColumnType ColumnType {
				get { return columnType; }
			}

			public Control Component {
				get { return component; }
				set { component = (ComboBox)value; }
			}
			#endregion
		}

		/// <summary>
		/// Variant whose Value setter always writes the value into the combo's Text. It has no null
		/// check, so it expects a string value and an attached Component.
		/// </summary>
		private class ComboBoxPropertyEditableItem : ComboBoxPropertyItem {
			public override object Value {
				get { return value; }
				set {
					this.value = value;
					component.Text = (string)value;
				}
			}

		}

		/// <summary>
		/// A row backed by CurrencyEdit. Value must be a boxed double, because the setter unboxes
		/// with (double); a boxed int or decimal throws here.
		/// </summary>
		private class FloatPropertyItem : IPropertyItem {
			#region IPropertyItem Members

			private string id;
			private string friendlyName;
			private object value;
			private AVPropertyGridColumnType columnType = AVPropertyGridColumnType.Float;
			private CurrencyEdit component;
			private Button button;
			private Label label;

			public Label Label {
				get { return label; }
				set { label = value; }
			}

			public Button Button {
				get { return button; }
				set { button = value; }
			}

			public string ID {
				get { return id; }
				set { id = value; }
			}

			public string FriendlyName {
				get { return friendlyName; }
				set { friendlyName = value; }
			}

			public object Value {
				get { return value; }
				set {
					this.value = value;
					if (component != null)
						component.Value = (double)value;
				}
			}

			public AVPropertyGrid.AVPropertyGridColumnType ColumnType {
				get { return columnType; }
			}

			public Control Component {
				get { return component; }
				set { component = (CurrencyEdit)value; }
			}
			#endregion
		}

		private class IntegerPropertyItem : IPropertyItem {
			#region IPropertyItem Members

			private string id;
			private string friendlyName;
			private object value;
			private AVPropertyGridColumnType columnType = AVPropertyGridColumnType.Integer;
			private CurrencyEdit component;
			private Button button;
			private Label label;

			public Label Label {
				get { return label; }
				set { label = value; }
			}

			public Button Button {
				get { return button; }
				set { button = value; }
			}

			public string ID {
				get { return id; }
				set { id = value; }
			}

			public string FriendlyName {
				get { return friendlyName; }
				set { friendlyName = value; }
			}

			public object Value {
				get { return value; }
				set {
					this.value = value;
					if (component != null)
						component.Value = Convert.ToDouble(value);
				}
			}

			public AVPropertyGrid.AVPropertyGridColumnType ColumnType {
				get { return columnType; }
			}

			public Control Component {
				get { return component; }
				set { component = (CurrencyEdit)value; }
			}

			#endregion
		}

		/// <summary>
		/// A TableLayoutPanel with DoubleBuffered switched on. That property is protected on
		/// Control, so a subclass is needed to set it. It lets the per-cell painting in
		/// tableLayoutPanel_CellPaint draw off-screen.
		/// </summary>
		public class DBTableLayoutPanel : TableLayoutPanel {
			public DBTableLayoutPanel()
				: base() {
				DoubleBuffered = true;
			}
		}

		/// <summary>
		/// The single table holding every row: column 0 for captions, column 1 for editors, column
		/// 2 for buttons.
		/// </summary>
		private DBTableLayoutPanel tableLayoutPanel;

		/// <summary>
		/// Row models in table-row order. An item's index here equals the Tag on its controls and
		/// the rowIndex passed to events.
		/// </summary>
		private List<IPropertyItem> items;
		#endregion

		#region Events, delegates
		/// <summary>
		/// Raised after a handler has copied a control's new value into items[rowIndex].Value, so
		/// subscribers can read it back through Items.
		/// </summary>
		public delegate void OnValueChanged(object sender, int rowIndex);
		public event OnValueChanged ValueChanged;

		/// <summary>
		/// Forwards each ComboBox Format event with the row index, so the owner can set e.Value to
		/// the display text of a list entry.
		/// </summary>
		public delegate void OnComboBoxFormat(object sender, int rowIndex, ListControlConvertEventArgs e);
		public event OnComboBoxFormat ComboBoxFormat;

		/// <summary>
		/// Raised when a row's ellipsis button is clicked. The grid does nothing else on the click.
		/// </summary>
		public delegate void OnButtonClick(object sender, int rowIndex);
		public event OnButtonClick ButtonClick;

		#endregion

		#region Private members
		/// <summary>
		/// Pixel height given to every row style and used to size the table. Changing it through
		/// ItemHeight re-applies it to all existing rows.
		/// </summary>
		private int itemHeight = 24;
		private Color oddBackColor = SystemColors.ControlLight;
		/// <summary>
		/// Even rows start from a lighter tint of ControlLight than odd rows, so the caption column
		/// alternates in shade.
		/// </summary>
		private Color evenBackColor = ControlPaint.LightLight(SystemColors.ControlLight);
		private Color gridColor = SystemColors.ControlDarkDark;
		private Color focusedColor = SystemColors.Info;
		#endregion

		public AVPropertyGrid() : base() {
			this.AutoScroll = true;
			this.BackColor = SystemColors.Window;
			// These styles apply to the host panel only; the table has its own double buffering.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);

			tableLayoutPanel = new DBTableLayoutPanel();
			tableLayoutPanel.Dock = DockStyle.Top;
			// The two equal percentage columns share the width left after the fixed 22-pixel
			// button column.
			tableLayoutPanel.ColumnCount = 3;
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
			tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 22f));
			// All cell backgrounds and grid lines come from this handler, not from built-in cell
			// borders.
			tableLayoutPanel.CellPaint += new TableLayoutCellPaintEventHandler(tableLayoutPanel_CellPaint);
			this.Controls.Add(tableLayoutPanel);
			items = new List<IPropertyItem>();
		}

		/// <summary>
		/// Paints every cell on each repaint. The caption column gets a gradient from the row tint
		/// to Window and the other columns plain Window; grid lines are then drawn on top.
		/// </summary>
		private void tableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e) {
			// Rows 0, 2, 4 and so on use evenBackColor. Angle 0 runs the gradient left to right,
			// so the tint fades toward the editor column.
			if ((e.Row % 2) == 0) {
				if (e.Column == 0)
					using (LinearGradientBrush brush = new LinearGradientBrush(e.CellBounds, evenBackColor, SystemColors.Window, 0f)) {
						e.Graphics.FillRectangle(brush, e.CellBounds);
					}
				else
					using (SolidBrush brush = new SolidBrush(SystemColors.Window))
						e.Graphics.FillRectangle(brush, e.CellBounds);
			} else {
				if (e.Column == 0)
					using (LinearGradientBrush brush = new LinearGradientBrush(e.CellBounds, oddBackColor, SystemColors.Window, 0f)) {
						e.Graphics.FillRectangle(brush, e.CellBounds);
					}
				else
					using (SolidBrush brush = new SolidBrush(SystemColors.Window))
						e.Graphics.FillRectangle(brush, e.CellBounds);
			}

			// The caption cell draws its left and top edges. The other cells draw only their top
			// edge, plus the right edge for column 2, so neighbouring cells do not draw the same
			// line twice.
			if (e.Column == 0) {
				using (Pen p = new Pen(gridColor)) {
					e.Graphics.DrawLine(p, e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height, e.CellBounds.X, e.CellBounds.Y);
					e.Graphics.DrawLine(p, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.X + e.CellBounds.Width, e.CellBounds.Y);
					// Only the last row draws a bottom edge, placed at Height - 1 so it falls
					// inside the cell. For example, with 5 items that is row 4. Every other row
					// relies on the next row's top line.
					if (e.Row == items.Count - 1)
						e.Graphics.DrawLine(p, e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height - 1, e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height - 1);
				}
			} else {
				using (Pen p = new Pen(gridColor)) {
					e.Graphics.DrawLine(p, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.X + e.CellBounds.Width, e.CellBounds.Y);
					// The right edge is drawn at X + Width - 1 so it stays inside the cell bounds.
					if (e.Column == 2)
						e.Graphics.DrawLine(p, e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Y, e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height);
					if (e.Row == items.Count - 1)
						e.Graphics.DrawLine(p, e.CellBounds.X + e.CellBounds.Width - 1, e.CellBounds.Y + e.CellBounds.Height - 1, e.CellBounds.X, e.CellBounds.Y + e.CellBounds.Height - 1);
				}
			}
		}

		#region Property-set
		/// <summary>
		/// Список всех ячеек в панели
		/// </summary>
		public List<IPropertyItem> Items {
			// Returns the live list, not a copy. Adding or removing entries here leaves the table
			// unchanged, and the match between list index and table row is then lost.
			get {
				return items;
			}
		}

		/// <summary>
		/// Высота строки
		/// </summary>
		public int ItemHeight {
			get { return itemHeight; }
			set {
				// UpdateRowStyles re-applies the new height to every existing row and resizes the
				// table.
				itemHeight = value;
				UpdateRowStyles();
			}
		}

		/// <summary>
		/// Цвет заливки чётных строк первой колонки
		/// </summary>
		public Color OddBackColor {
			get { return oddBackColor; }
			set {
				// The guard skips the repaint request when the colour is unchanged.
				// tableLayoutPanel_CellPaint reads the field whenever cells are next painted.
				if (oddBackColor != value) {
					oddBackColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Цвет заливки нечётных строк первой колонки
		/// </summary>
		public Color EvenBackColor {
			get { return evenBackColor; }
			set {
				if (evenBackColor != value) {
					evenBackColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Цвет сетки
		/// </summary>
		public Color GridColor {
			get { return gridColor; }
			set {
				if (gridColor != value) {
					gridColor = value;
					Invalidate();
				}
			}
		}

		/// <summary>
		/// Цвет фокусированного элемента
		/// </summary>
		public Color FocusedColor {
			get { return focusedColor; }
			set {
				// focusedColor is applied in Component_Enter, so a change only affects editors
				// entered afterwards.
				if (focusedColor != value) {
					focusedColor = value;
					Invalidate();
				}
			}
		}
		#endregion

		#region Updating primitives
		/// <summary>
		/// Brings the table in line with items: one row per item, each with an absolute itemHeight,
		/// and a table height equal to their sum. For example, 10 items at 24 pixels make a
		/// 240-pixel table, which the host panel scrolls once it is taller than the panel.
		/// </summary>
		private void UpdateRowStyles() {
			// Layout of the host panel is suspended around the changes and resumed in finally, so
			// an exception still resumes it.
			SuspendLayout();
			try {
				tableLayoutPanel.RowCount = items.Count;
				tableLayoutPanel.Height = itemHeight * items.Count;
				// Only styles already in RowStyles are touched. Each Add method adds one style for
				// its row before calling this.
				foreach (RowStyle rs in tableLayoutPanel.RowStyles) {
					rs.SizeType = SizeType.Absolute;
					rs.Height = itemHeight;
				}
			} finally {
				ResumeLayout();
			}
		}


		/// <summary>
		/// Удаление всех элементов
		/// </summary>
		public void DeleteItems() {
			// Bold fonts created by AddHeader and AddStringPropertyItemReadOnly differ from
			// this.Font and belong to their labels. They are collected before the labels are
			// disposed and freed afterwards. Labels showing a font equal to the grid's are left
			// out.
			List<Font> fonts = new List<Font>();
			foreach (IPropertyItem it in items)
				if (it.Label != null && !it.Label.Font.Equals(this.Font))
					fonts.Add(it.Label.Font);
			// Items are cleared before the controls go. Any value handler that fires during
			// teardown then sees a Tag above items.Count - 1 and returns without touching the
			// list.
			items.Clear();
			// Disposing a control removes it from its parent's Controls, so index 0 is always the
			// next remaining control and the loop ends with the table empty. Caption panels take
			// their nested labels with them.
			while (tableLayoutPanel.Controls.Count > 0)
				tableLayoutPanel.Controls[0].Dispose();
			tableLayoutPanel.Controls.Clear();
			foreach (Font f in fonts)
				f.Dispose();
			tableLayoutPanel.RowCount = 0;
			tableLayoutPanel.Height = 0;
		}


		/// <summary>
		/// Creates the ellipsis button for the row just appended. It must run after items.Add,
		/// because both its Tag and its table row are items.Count - 1.
		/// </summary>
		private Button CreateButton() {
			Button res = new Button();
			res.Text = "…";
			res.Dock = DockStyle.Fill;
			res.Margin = new Padding(1, 4, 2, 3);
			res.BackColor = SystemColors.ButtonFace;
			res.Click += new EventHandler(btn_Click);
			res.Tag = items.Count - 1;
			tableLayoutPanel.Controls.Add(res, 2, items.Count - 1);
			return res;
		}

		private Label CreateLabel(string caption) {
			return CreateLabel(caption, 0);
		}

		/// <summary>
		/// Places the caption in column 0 of the newest row. With a positive leftShift, the label
		/// sits inside a transparent panel that fills the cell, starting leftShift pixels from its
		/// left edge and anchored on all sides so it keeps that indent as the cell resizes. With
		/// zero or less, the label fills the cell directly.
		/// </summary>
		private Label CreateLabel(string caption, int leftShift) {
			Label res = new Label();
			if (leftShift > 0) {
				Panel pan = new Panel();
				// The panel takes the new label's default height before the table resizes it.
				pan.Height = res.Height;
				pan.Dock = DockStyle.Fill;
				pan.BackColor = Color.Transparent;
				tableLayoutPanel.Controls.Add(pan, 0, items.Count - 1);
				pan.Controls.Add(res);
				res.Left = leftShift;
				res.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			} else {
				tableLayoutPanel.Controls.Add(res, 0, items.Count - 1);
				res.Dock = DockStyle.Fill;
			}
			res.BackColor = Color.Transparent;
			res.TextAlign = ContentAlignment.MiddleLeft;
			res.AutoSize = false;
			// The Tag holds the row index that lbl_Click uses to find the editor to focus.
			res.Tag = items.Count - 1;
			// Each tab becomes three spaces; a caption with a leading tab, for example, is shown
			// indented by three spaces.
			res.Text = caption.Replace("\t", "   ");
			// With AutoSize off, AutoEllipsis cuts captions that are too long for the cell and
			// shows an ellipsis.
			res.AutoEllipsis = true;
			res.Click += new EventHandler(lbl_Click);
			return res;
		}

		/// <summary>
		/// Clicking a caption moves focus to that row's editor, which can then raise the Enter
		/// highlight.
		/// </summary>
		private void lbl_Click(object sender, EventArgs e) {
			if (items[(int)((Label)sender).Tag].Component != null)
				items[(int)((Label)sender).Tag].Component.Focus();
		}

		/// <summary>
		/// The Tag was set to the row index when the button was created.
		/// </summary>
		private void btn_Click(object sender, EventArgs e) {
			if (ButtonClick != null)
				ButtonClick(this, (int)((Button)sender).Tag);
		}
		#endregion

		#region Creating InitPrimitives
		/// <summary>
		/// Добавление строчной ячейки для редактирования
		/// </summary>
		/// <param name="id">Идентификатор ячейки</param>
		/// <param name="friendlyName">Подпись ячейки</param>
		/// <param name="value">Значение ячейки</param>
		public void AddStringPropertyItem(string id, string friendlyName, string value, bool withButton) {
			// The model is filled and appended first, so that items.Count - 1 is this row's index
			// for the label, editor, button and Tag set below.
			IPropertyItem p = new StringPropertyItem();
			p.ID = id;
			p.FriendlyName = friendlyName;
			// Component does not exist yet, so only the stored field changes. The text box gets
			// its text explicitly further down.
			p.Value = value;
			items.Add(p);

			p.Label = CreateLabel(friendlyName);

			p.Component = new TextBox();
			// Enter and Leave switch the editor background between focusedColor and Window.
			p.Component.Enter += new EventHandler(Component_Enter);
			p.Component.Leave += new EventHandler(Component_Leave);

			// The text box commits its value on Leave, through AVPropertyGrid_TextChanged hooked
			// below. ValueChanged therefore fires when focus moves away, not on each keystroke,
			// and only after Component_Leave has reset the colour.
			tableLayoutPanel.Controls.Add(p.Component, 1, items.Count - 1);

			if (withButton)
				p.Button = CreateButton();

			((TextBox)p.Component).Dock = DockStyle.Fill;
			((TextBox)p.Component).Text = value;
			((TextBox)p.Component).Margin = new Padding(5, 5, 5, 2);
			((TextBox)p.Component).BorderStyle = BorderStyle.None;
			((TextBox)p.Component).Leave += new EventHandler(AVPropertyGrid_TextChanged);
			((TextBox)p.Component).Tag = items.Count - 1;

			// Each Add method adds exactly one RowStyle, so RowStyles keeps pace with the rows
			// that UpdateRowStyles resizes.
			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));

			UpdateRowStyles();
		}

		/// <summary>
		/// Добавление строчной ячейки только для чтения
		/// </summary>
		/// <param name="id">Идентификатор ячейки</param>
		/// <param name="friendlyName">Подпись ячейки</param>
		public void AddStringPropertyItemReadOnly(string id, string friendlyName, string value, bool withButton) {
			// Same as the full overload, with normal weight and no indent.
			AddStringPropertyItemReadOnly(id, friendlyName, value, withButton, false, 0);
		}

		/// <summary>
		/// Добавление строчной ячейки-заголовка
		/// </summary>
		/// <param name="id">Идентификатор ячейки-заголовка</param>
		/// <param name="friendlyName">Подпись ячейки-заголовка</param>
		public void AddHeader(string id, string friendlyName, bool bold, int leftShift) {
			// A header row: one caption spanning all three columns on a light gray background,
			// with no editor placed in the table. A TextBox is still assigned to Component, so
			// code that reads Component, such as lbl_Click and GetComponentState, finds an object.
			IPropertyItem p = new StringPropertyItem();
			p.ID = id;
			p.FriendlyName = friendlyName;
			// An empty string keeps Value a string, like other StringPropertyItem rows.
			p.Value = String.Empty;
			items.Add(p);

			p.Label = CreateLabel(friendlyName, leftShift);
			tableLayoutPanel.SetColumnSpan(p.Label, 3);
			if (bold) {
				// The bold font is a new object that the label keeps until DeleteItems disposes
				// it.
				p.Label.Font = new Font(p.Label.Font, FontStyle.Bold);
			}
			p.Label.BackColor = Color.LightGray;

			p.Component = new TextBox();

			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));

			UpdateRowStyles();
		}

		/// <summary>
		/// Добавление строчной ячейки только для чтения
		/// </summary>
		/// <param name="id">Идентификатор ячейки</param>
		/// <param name="friendlyName">Подпись ячейки</param>
		public void AddStringPropertyItemReadOnly(string id, string friendlyName, string value, bool withButton, bool bold, int leftShift) {
			// Like AddStringPropertyItem, but the caption can be bold and indented, and the box
			// cannot be typed in.
			IPropertyItem p = new StringPropertyItem();
			p.ID = id;
			p.FriendlyName = friendlyName;
			p.Value = value;
			items.Add(p);

			p.Label = CreateLabel(friendlyName, leftShift);
			if (bold) {
				p.Label.Font = new Font(p.Label.Font, FontStyle.Bold);
			}


			// No Enter/Leave highlight handlers are attached here. The box becomes read-only below
			// and takes the panel's background, so it reads as plain text, although the Leave
			// commit still trims and stores its text.
			p.Component = new TextBox();
			tableLayoutPanel.Controls.Add(p.Component, 1, items.Count - 1);

			if (withButton)
				p.Button = CreateButton();

			((TextBox)p.Component).Dock = DockStyle.Fill;
			((TextBox)p.Component).Text = value;
			((TextBox)p.Component).Margin = new Padding(5, 5, 5, 2);
			((TextBox)p.Component).BorderStyle = BorderStyle.None;
			((TextBox)p.Component).Leave += new EventHandler(AVPropertyGrid_TextChanged);
			((TextBox)p.Component).Tag = items.Count - 1;
			((TextBox)p.Component).ReadOnly = true;
			((TextBox)p.Component).BackColor = this.BackColor;
			((TextBox)p.Component).ForeColor = SystemColors.ControlText;

			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));

			UpdateRowStyles();
		}

		/// <summary>
		/// Добавление вещественной ячейки для редактирования
		/// </summary>
		/// <param name="id">Идентификатор ячейки</param>
		/// <param name="friendlyName">Подпись ячейки</param>
		/// <param name="value">Значение ячейки</param>
		public void AddFloatPropertyItem(string id, string friendlyName, double value, bool withButton) {
			// Float editor row. Captions here are never indented.
			IPropertyItem p = new FloatPropertyItem();
			p.ID = id;
			p.FriendlyName = friendlyName;
			// Value is boxed as a double, which FloatPropertyItem's setter requires.
			p.Value = value;
			items.Add(p);

			p.Label = CreateLabel(friendlyName);
			p.Component = new CurrencyEdit();
			p.Component.Enter += new EventHandler(Component_Enter);
			p.Component.Leave += new EventHandler(Component_Leave);

			// The initial Value is set before OnValueChanged is hooked, so building the row raises
			// no ValueChanged. The date, time, check box and combo rows follow the same order.
			tableLayoutPanel.Controls.Add(p.Component, 1, items.Count - 1);

			if (withButton)
				p.Button = CreateButton();

			((CurrencyEdit)p.Component).Dock = DockStyle.Fill;
			((CurrencyEdit)p.Component).NullString = String.Empty;
			((CurrencyEdit)p.Component).CurrencyFormat = "{0}";
			((CurrencyEdit)p.Component).NumberFormat = "#,##0.######";
			((CurrencyEdit)p.Component).Value = value;
			((CurrencyEdit)p.Component).Margin = new Padding(5, 5, 5, 2);
			((CurrencyEdit)p.Component).BorderStyle = BorderStyle.None;
			((CurrencyEdit)p.Component).OnValueChanged += new EventHandler(AVPropertyGrid_OnValueChanged);
			((CurrencyEdit)p.Component).Tag = items.Count - 1;

			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));

			UpdateRowStyles();
		}

		/// <summary>
		/// Добавление целочисленной ячейки для редактирования
		/// </summary>
		/// <param name="id">Идентификатор ячейки</param>
		/// <param name="friendlyName">Подпись ячейки</param>
		/// <param name="value">Значение ячейки</param>
		public void AddIntegerPropertyItem(string id, string friendlyName, int value, bool withButton) {
			// Same as the full overload with no caption indent.
			AddIntegerPropertyItem(id, friendlyName, value, withButton, 0);
		}

		/// <summary>
		/// Добавление целочисленной ячейки для редактирования
		/// </summary>
		/// <param name="id">Идентификатор ячейки</param>
		/// <param name="friendlyName">Подпись ячейки</param>
		/// <param name="value">Значение ячейки</param>
		public void AddIntegerPropertyItem(string id, string friendlyName, int value, bool withButton, int labelShift) {
			// Integer editor row. labelShift indents the caption as in CreateLabel.
			IPropertyItem p = new IntegerPropertyItem();
			p.ID = id;
			p.FriendlyName = friendlyName;
			// Stored as a boxed int. The first edit replaces it with a double from
			// AVPropertyGrid_OnValueChanged.
			p.Value = value;
			items.Add(p);

			p.Label = CreateLabel(friendlyName, labelShift);
			p.Component = new CurrencyEdit();
			p.Component.Enter += new EventHandler(Component_Enter);
			p.Component.Leave += new EventHandler(Component_Leave);

			tableLayoutPanel.Controls.Add(p.Component, 1, items.Count - 1);

			if (withButton)
				p.Button = CreateButton();

			((CurrencyEdit)p.Component).Dock = DockStyle.Fill;
			((CurrencyEdit)p.Component).NullString = String.Empty;
			((CurrencyEdit)p.Component).CurrencyFormat = "{0}";
			((CurrencyEdit)p.Component).NumberFormat = ((CurrencyEdit)p.Component).TruncateNumberFormat;
			((CurrencyEdit)p.Component).Value = value;
			((CurrencyEdit)p.Component).Margin = new Padding(5, 5, 5, 2);
			((CurrencyEdit)p.Component).BorderStyle = BorderStyle.None;
			((CurrencyEdit)p.Component).OnValueChanged += new EventHandler(AVPropertyGrid_OnValueChanged);
			((CurrencyEdit)p.Component).Tag = items.Count - 1;

			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));

			UpdateRowStyles();
		}

		/// <summary>
		/// Shared by float and integer rows. The Tag guard drops events from controls whose row no
		/// longer exists, for example after DeleteItems has cleared the list.
		/// </summary>
		private void AVPropertyGrid_OnValueChanged(object sender, EventArgs e) {
			if ((int)((CurrencyEdit)sender).Tag > items.Count - 1)
				return;

			// The number is stored as a double. The item's setter then writes the same number back
			// into the control.
			items[(int)((CurrencyEdit)sender).Tag].Value = (double)((CurrencyEdit)sender).Value;
			if (ValueChanged != null)
				ValueChanged(this, (int)((CurrencyEdit)sender).Tag);
		}



		/// <summary>
		/// Leave handler for text rows. It trims the text in the box and then stores it; for
		/// example, "  abc " becomes "abc" in both the box and Value. It runs on every Leave, even
		/// when nothing was edited, so ValueChanged fires each time.
		/// </summary>
		private void AVPropertyGrid_TextChanged(object sender, EventArgs e) {
			if ((int)((TextBox)sender).Tag > items.Count - 1)
				return;

			((TextBox)sender).Text = ((TextBox)sender).Text.Trim();
			items[(int)((TextBox)sender).Tag].Value = ((TextBox)sender).Text;
			if (ValueChanged != null)
				ValueChanged(this, (int)((TextBox)sender).Tag);
		}

		/// <summary>
		/// Runs on every TextChanged of an editable combo, so each keystroke can store trimmed text
		/// and raise ValueChanged.
		/// </summary>
		private void AVPropertyGrid_ComboTextTextChanged(object sender, EventArgs e) {
			if ((int)((ComboBox)sender).Tag > items.Count - 1)
				return;
			// The text of the entry just picked leaves the stored index alone; any other text is
			// typed and stored.
			if (((ComboBox)sender).SelectedIndex >= 0 && items[(int)((ComboBox)sender).Tag].Value is Int32
				&& ((ComboBox)sender).Text == ((ComboBox)sender).GetItemText(((ComboBox)sender).SelectedItem))
				return;

			((ComboBox)sender).Text = ((ComboBox)sender).Text.Trim();
			// For rows from AddComboBoxPropertyItem, this replaces the stored int index with a
			// string. A later pick through AVPropertyGrid_SelectedIndexChanged switches it back to
			// an int.
			items[(int)((ComboBox)sender).Tag].Value = ((ComboBox)sender).Text;
			if (ValueChanged != null)
				ValueChanged(this, (int)((ComboBox)sender).Tag);
		}

		/// <summary>
		/// Добавление ячейки выбора даты для редактирования
		/// </summary>
		/// <param name="id">Идентификатор ячейки</param>
		/// <param name="friendlyName">Подпись ячейки</param>
		/// <param name="value">Значение ячейки</param>
		public void AddDatePropertyItem(string id, string friendlyName, DateTime value, bool withButton) {
			// Date editor row. The picker's Long format shows the date only.
			IPropertyItem p = new DatePropertyItem();
			p.ID = id;
			p.FriendlyName = friendlyName;
			// A boxed DateTime is stored before the picker exists.
			p.Value = value;
			items.Add(p);

			p.Label = CreateLabel(friendlyName);
			// The AVDateTimePicker is handled below through DateTimePicker casts, and
			// DatePropertyItem's setter casts it the same way.
			p.Component = new AVDateTimePicker();
			p.Component.Enter += new EventHandler(Component_Enter);
			p.Component.Leave += new EventHandler(Component_Leave);

			tableLayoutPanel.Controls.Add(p.Component, 1, items.Count - 1);

			if (withButton)
				p.Button = CreateButton();

			((DateTimePicker)p.Component).Format = DateTimePickerFormat.Long;
			((DateTimePicker)p.Component).Margin = new Padding(2);
			((DateTimePicker)p.Component).Dock = DockStyle.Fill;
			((DateTimePicker)p.Component).Value = value;
			((DateTimePicker)p.Component).ValueChanged += new EventHandler(AVPropertyGrid_ValueChanged);
			((DateTimePicker)p.Component).Tag = items.Count - 1;

			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));

			UpdateRowStyles();
		}

		/// <summary>
		/// Restores the background when focus leaves: Window for enabled editors, Control for
		/// disabled ones. These are the same colours SetComponentState uses.
		/// </summary>
		private void Component_Leave(object sender, EventArgs e) {
			if ((sender as Control).Enabled) {
				if ((sender is AVDateTimePicker))
					((AVDateTimePicker)sender).BackColor = SystemColors.Window;
				else
					(sender as Control).BackColor = SystemColors.Window;
			} else
				(sender as Control).BackColor = SystemColors.Control;
		}

		/// <summary>
		/// Highlights the entered editor with focusedColor, read at the moment of entry; disabled
		/// editors keep Control.
		/// </summary>
		private void Component_Enter(object sender, EventArgs e) {
			if ((sender as Control).Enabled) {
				if ((sender is AVDateTimePicker))
					((AVDateTimePicker)sender).BackColor = focusedColor;
				else
					(sender as Control).BackColor = focusedColor;
			} else
				(sender as Control).BackColor = SystemColors.Control;
		}

		/// <summary>
		/// Добавление ячейки выбора времени для редактирования
		/// </summary>
		/// <param name="id">Идентификатор ячейки</param>
		/// <param name="friendlyName">Подпись ячейки</param>
		/// <param name="value">Значение ячейки</param>
		public void AddTimePropertyItem(string id, string friendlyName, DateTime value, bool withButton) {
			// Time editor row. It has the same wiring as the date row; only the picker format
			// differs.
			IPropertyItem p = new TimePropertyItem();
			p.ID = id;
			p.FriendlyName = friendlyName;
			// Value keeps the full DateTime, date part included, even though the picker shows only
			// the time.
			p.Value = value;
			items.Add(p);

			p.Label = CreateLabel(friendlyName);
			p.Component = new AVDateTimePicker();
			p.Component.Enter += new EventHandler(Component_Enter);
			p.Component.Leave += new EventHandler(Component_Leave);

			tableLayoutPanel.Controls.Add(p.Component, 1, items.Count - 1);

			if (withButton)
				p.Button = CreateButton();

			((DateTimePicker)p.Component).Format = DateTimePickerFormat.Time;
			((DateTimePicker)p.Component).Margin = new Padding(2);
			((DateTimePicker)p.Component).Dock = DockStyle.Fill;
			((DateTimePicker)p.Component).Value = value;
			((DateTimePicker)p.Component).ValueChanged += new EventHandler(AVPropertyGrid_ValueChanged);
			((DateTimePicker)p.Component).Tag = items.Count - 1;

			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));

			UpdateRowStyles();
		}

		/// <summary>
		/// Добавление ячейки выбора даты и врамени для редактирования
		/// </summary>
		/// <param name="id">Идентификатор ячейки</param>
		/// <param name="friendlyName">Подпись ячейки</param>
		/// <param name="value">Значение ячейки</param>
		public void AddDateTimePropertyItem(string id, string friendlyName, DateTime value, bool withButton) {
			// Date-and-time editor row. Its custom format shows the day without a leading zero,
			// the full month name, a four-digit year, then 24-hour time with seconds.
			IPropertyItem p = new DateTimePropertyItem();
			p.ID = id;
			p.FriendlyName = friendlyName;
			p.Value = value;
			items.Add(p);

			p.Label = CreateLabel(friendlyName);
			p.Component = new AVDateTimePicker();
			p.Component.Enter += new EventHandler(Component_Enter);
			p.Component.Leave += new EventHandler(Component_Leave);

			tableLayoutPanel.Controls.Add(p.Component, 1, items.Count - 1);

			if (withButton)
				p.Button = CreateButton();

			((DateTimePicker)p.Component).Format = DateTimePickerFormat.Custom;
			((DateTimePicker)p.Component).CustomFormat = "d. MMMM yyyy, HH:mm:ss";
			((DateTimePicker)p.Component).Margin = new Padding(2);
			((DateTimePicker)p.Component).Dock = DockStyle.Fill;
			((DateTimePicker)p.Component).Value = value;
			((DateTimePicker)p.Component).ValueChanged += new EventHandler(AVPropertyGrid_ValueChanged);
			((DateTimePicker)p.Component).Tag = items.Count - 1;

			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));

			UpdateRowStyles();
		}

		/// <summary>
		/// Добавление ячейки с флагом для редактирования
		/// </summary>
		/// <param name="id">Идентификатор ячейки</param>
		/// <param name="friendlyName">Подпись ячейки</param>
		/// <param name="value">Значение ячейки</param>
		public void AddBooleanPropertyItem(string id, string friendlyName, Boolean value, bool withButton) {
			// Check box row. The box is left-aligned in the editor column.
			IPropertyItem p = new BooleanPropertyItem();
			p.ID = id;
			p.FriendlyName = friendlyName;
			// Stored as a boxed bool, which BooleanPropertyItem's setter unboxes.
			p.Value = value;
			items.Add(p);

			p.Label = CreateLabel(friendlyName);
			p.Component = new CheckBox();
			p.Component.Enter += new EventHandler(Component_Enter);
			p.Component.Leave += new EventHandler(Component_Leave);

			tableLayoutPanel.Controls.Add(p.Component, 1, items.Count - 1);

			if (withButton)
				p.Button = CreateButton();

			((CheckBox)p.Component).CheckAlign = ContentAlignment.MiddleLeft;
			((CheckBox)p.Component).Checked = value;
			((CheckBox)p.Component).Dock = DockStyle.Fill;
			((CheckBox)p.Component).Margin = new Padding(5, 4, 5, 2);
			((CheckBox)p.Component).CheckedChanged += new EventHandler(AVPropertyGrid_CheckedChanged);
			((CheckBox)p.Component).Tag = items.Count - 1;

			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));

			UpdateRowStyles();
		}


		/// <summary>
		/// Добавление ячейки с комбо-бухом для выбора строки одним способом
		/// </summary>
		/// <param name="id">Идентификатор ячейки</param>
		/// <param name="friendlyName">Подпись ячейки</param>
		/// <param name="value">Значение ячейки</param>
		/// <param name="values">Массив всяких значений</param>
		public void AddStringComboBoxPropertyItem(string id, string friendlyName, string value, object[] values, bool withButton, bool editPossible) {
			// Combo row whose Value is always text. Only the editPossible flag decides whether
			// typing is allowed.
			IPropertyItem p = new ComboBoxPropertyItem();
			p.ID = id;
			p.FriendlyName = friendlyName;
			// A string Value is never pushed into the combo by ComboBoxPropertyItem's setter, so
			// the text is assigned to the control explicitly further down.
			p.Value = value;
			items.Add(p);

			p.Label = CreateLabel(friendlyName);
			p.Component = new AVComboBox();
			((AVComboBox)p.Component).Enter += new EventHandler(Component_Enter);
			((AVComboBox)p.Component).Leave += new EventHandler(Component_Leave);

			tableLayoutPanel.Controls.Add(p.Component, 1, items.Count - 1);

			if (withButton)
				p.Button = CreateButton();

			// DropDown lets the user type any text; DropDownList limits the choice to the listed
			// entries.
			if (editPossible)
				((ComboBox)p.Component).DropDownStyle = ComboBoxStyle.DropDown;
			else
				((ComboBox)p.Component).DropDownStyle = ComboBoxStyle.DropDownList;

			((ComboBox)p.Component).Items.AddRange(values);

			((ComboBox)p.Component).Text = (string)p.Value;
			((ComboBox)p.Component).Dock = DockStyle.Fill;
			// Editable rows record typed text on TextChanged. Fixed-list rows record the chosen
			// entry's text through AVPropertyGrid1_SelectedIndexChanged. In both cases Value stays
			// a string.
			if (editPossible)
				((ComboBox)p.Component).TextChanged += new EventHandler(AVPropertyGrid_ComboTextTextChanged);
			else
				((ComboBox)p.Component).SelectedIndexChanged += new System.EventHandler(AVPropertyGrid1_SelectedIndexChanged);
			((ComboBox)p.Component).Tag = items.Count - 1;
			((ComboBox)p.Component).Margin = new Padding(2);
			((AVComboBox)p.Component).Format += new ListControlConvertEventHandler(AVPropertyGrid_Format);

			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));

			UpdateRowStyles();
		}


		/// <summary>
		/// Добавление ячейки с комбо-бухом для выбора строки двумя способами
		/// </summary>
		/// <param name="id">Идентификатор ячейки</param>
		/// <param name="friendlyName">Подпись ячейки</param>
		/// <param name="values">Массив всяких значений</param>
		public void AddComboBoxPropertyItem(string id, string friendlyName, int selectedIndex, object[] values, bool withButton, bool editPossible) {
			// Combo row whose Value is the selected index, with typing allowed when editPossible
			// is set.
			IPropertyItem p = new ComboBoxPropertyItem();
			p.ID = id;
			p.FriendlyName = friendlyName;
			// Stored as an int, so later int values written to Value move SelectedIndex in the
			// control.
			p.Value = selectedIndex;
			items.Add(p);

			p.Label = CreateLabel(friendlyName);
			p.Component = new AVComboBox();
			((AVComboBox)p.Component).Enter += new EventHandler(Component_Enter);
			((AVComboBox)p.Component).Leave += new EventHandler(Component_Leave);

			tableLayoutPanel.Controls.Add(p.Component, 1, items.Count - 1);

			if (withButton)
				p.Button = CreateButton();

			if (editPossible)
				((ComboBox)p.Component).DropDownStyle = ComboBoxStyle.DropDown;
			else
				((ComboBox)p.Component).DropDownStyle = ComboBoxStyle.DropDownList;

			((ComboBox)p.Component).Items.AddRange(values);
			((ComboBox)p.Component).SelectedIndex = selectedIndex;
			((ComboBox)p.Component).Dock = DockStyle.Fill;
			((ComboBox)p.Component).SelectedIndexChanged += new System.EventHandler(AVPropertyGrid_SelectedIndexChanged);
			// Editable rows get both handlers. Picking an entry stores its index, and typing
			// stores the text instead.
			if (editPossible)
				((ComboBox)p.Component).TextChanged += new EventHandler(AVPropertyGrid_ComboTextTextChanged);
			((ComboBox)p.Component).Tag = items.Count - 1;
			((ComboBox)p.Component).Margin = new Padding(2);
			((AVComboBox)p.Component).Format += new ListControlConvertEventHandler(AVPropertyGrid_Format);

			tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, itemHeight));

			UpdateRowStyles();
		}

		/// <summary>
		/// Passes the event args through unchanged, so a subscriber that sets e.Value changes how
		/// that entry is displayed.
		/// </summary>
		private void AVPropertyGrid_Format(object sender, ListControlConvertEventArgs e) {
			if (ComboBoxFormat != null)
				ComboBoxFormat(this, (int)((ComboBox)sender).Tag, e);
		}

		/// <summary>
		/// For index rows. It stores SelectedIndex, which is -1 when nothing is selected, and the
		/// item's setter writes the index back to the same combo.
		/// </summary>
		void AVPropertyGrid_SelectedIndexChanged(object sender, EventArgs e) {
			if ((int)((ComboBox)sender).Tag > items.Count - 1)
				return;

			items[(int)((ComboBox)sender).Tag].Value = ((ComboBox)sender).SelectedIndex;
			if (ValueChanged != null)
				ValueChanged(this, (int)((ComboBox)sender).Tag);
		}

		/// <summary>
		/// For fixed-list string rows. It stores the selected entry's text, so Value stays a
		/// string.
		/// </summary>
		void AVPropertyGrid1_SelectedIndexChanged(object sender, EventArgs e) {
			if ((int)((ComboBox)sender).Tag > items.Count - 1)
				return;

			items[(int)((ComboBox)sender).Tag].Value = ((ComboBox)sender).Text;
			if (ValueChanged != null)
				ValueChanged(this, (int)((ComboBox)sender).Tag);
		}

		/// <summary>
		/// Stores the new Checked state. The item's setter writes the same state back to the check
		/// box.
		/// </summary>
		private void AVPropertyGrid_CheckedChanged(object sender, EventArgs e) {
			if ((int)((CheckBox)sender).Tag > items.Count - 1)
				return;

			items[(int)((CheckBox)sender).Tag].Value = ((CheckBox)sender).Checked;
			if (ValueChanged != null)
				ValueChanged(this, (int)((CheckBox)sender).Tag);
		}

		/// <summary>
		/// Shared by date, time and date-time rows. It stores the picker's full DateTime whatever
		/// format is displayed.
		/// </summary>
		void AVPropertyGrid_ValueChanged(object sender, EventArgs e) {
			if ((int)((DateTimePicker)sender).Tag > items.Count - 1)
				return;

			items[(int)((DateTimePicker)sender).Tag].Value = ((DateTimePicker)sender).Value;
			if (ValueChanged != null)
				ValueChanged(this, (int)((DateTimePicker)sender).Tag);
		}
		#endregion

		#region GetterSetter
		/// <summary>
		/// List indexing throws ArgumentOutOfRangeException for a rowIndex outside 0..Items.Count -
		/// 1.
		/// </summary>
		public bool GetComponentState(int rowIndex) {
			return items[rowIndex].Component.Enabled;
		}

		/// <summary>
		/// Enables or disables a row's caption and editor together and sets the editor background
		/// to match. The row's button is switched separately, through SetButtonState.
		/// </summary>
		public void SetComponentState(int rowIndex, bool state) {
			items[rowIndex].Label.Enabled = state;
			items[rowIndex].Component.Enabled = state;
			// When state is true, both branches set Window, so a focused editor also loses its
			// focusedColor highlight until it is entered again. A disabled editor gets Control.
			if (state && items[rowIndex].Component.Focused)
				items[rowIndex].Component.BackColor = SystemColors.Window;
			else
				items[rowIndex].Component.BackColor = state ? SystemColors.Window : SystemColors.Control;
			
		}

		/// <summary>
		/// Only rows added with withButton set have a Button. For every other row, including
		/// headers, Button is null.
		/// </summary>
		public bool GetButtonState(int rowIndex) {
			return items[rowIndex].Button.Enabled;
		}

		/// <summary>
		/// Like GetButtonState, this expects a row created with a button.
		/// </summary>
		public void SetButtonState(int rowIndex, bool state) {
			items[rowIndex].Button.Enabled = state;
		}
		#endregion

	}
}
