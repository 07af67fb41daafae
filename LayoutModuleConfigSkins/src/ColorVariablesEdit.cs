/*
 * A WinForms control that edits a list of colour variables. Each grid row's Tag holds one colour
 * object. Entering a row calls showColor, which loads the combo and the four numeric fields while
 * events are locked. After that, edits in the combo or the numeric fields write back into the
 * selected colour and repaint its row and the preview. Both the swatch cells and the preview panel
 * are painted by hand from the colour's computed Value. Colors must be set before rows can be
 * selected, because getPrevPredefinedColors reads _colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Editor for a list of colour variables: a grid of name, swatch and derivation code on the
	/// left, and a detail panel for the selected row on the right.
	/// </summary>
	public class ColorVariablesEdit : UserControl
	{
		#region [.fields.]
		private System.Windows.Forms.DataGridView colorGrid;
		private System.Windows.Forms.Panel pnlDetail;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblBaseColor;
		private Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.ColorCombo cbColors;
		private System.Windows.Forms.Panel pnlModifications;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numHue;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numSaturate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblLighten;
		private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numLighten;
		private System.Windows.Forms.Panel pnlPreview;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown numShiftTransparency;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.DataGridViewTextBoxColumn colColorName;
		private System.Windows.Forms.DataGridViewTextBoxColumn colColorValue;
		private System.Windows.Forms.DataGridViewTextBoxColumn colColorCode;
		private System.Windows.Forms.DataGridViewButtonColumn colBtn;
		/// <summary>
		/// The caller's list, kept by reference; row i of the grid holds _colors[i] in its Tag.
		/// </summary>
		private List<DerivedNamedColor> _colors;
		/// <summary>
		/// Written only by showColor; it is null when the row entered has no colour, and the detail
		/// panel is then hidden.
		/// </summary>
		private DerivedNamedColor _selectedColor;
		#endregion [.fields.]
		
		#region [.public.]
		public ColorVariablesEdit()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
		}
		
		/// <summary>
		/// Setting rebuilds every row of the grid; getting returns the same list instance that was
		/// set.
		/// </summary>
		public List<DerivedNamedColor> Colors
		{
			get { return _colors;}
			set { setColors(value);}
		}
		
		/// <summary>
		/// Read-only; it reflects the colour last passed to showColor, not a lookup on the grid.
		/// </summary>
		public DerivedNamedColor SelectedColor
		{
			get { return getSelectedColor();}
		}
		#endregion [.public.]
		
		#region [.private.]
		/// <summary>
		/// Each colour's OnChange is subscribed here with no unsubscribe, so setting the same
		/// colours again adds a second handler.
		/// </summary>
		private void setColors(List<DerivedNamedColor> value)
		{
			_colors = value;
			if(_colors != null){
				// Rows are created unbound by count and their cells are filled by hand below.
				colorGrid.RowCount = _colors.Count;
				for(int i=0;i<_colors.Count;i++){
					var color = _colors[i];
					// getColor reads this Tag back, so painting, row lookup and the click handler
					// all depend on it.
					colorGrid.Rows[i].Tag = color;
					color.OnChange += color_OnChange;
					colorGrid.Rows[i].Cells[0].Value = color.CustomName;
					// The swatch cell carries no text; colorGrid_CellPainting draws its content.
					colorGrid.Rows[i].Cells[1].Value = string.Empty;
					colorGrid.Rows[i].Cells[2].Value = color.getDerivedCssSource();
				}
				// Moves to the first cell and fills the detail panel for that row; RowEnter is not
				// raised when that cell is already current.
				if(_colors.Count > 0){
					colorGrid.CurrentCell = colorGrid.Rows[0].Cells[0];
					showColor(getColor(0));
				}
			}
			else
				colorGrid.RowCount = 0;
		}

		/// <summary>
		/// Only the row's paint is invalidated, so the swatch redraws from the new Value; the code
		/// text in cell 2 is not recomputed here.
		/// </summary>
		void color_OnChange(object sender, EventArgs e)
		{
			int row = getRowOfColor(sender as DerivedNamedColor);
			if(row != -1)
				colorGrid.InvalidateRow(row);
		}
		
		/// <summary>
		/// Linear scan over the grid rows; returns -1 when no row matches.
		/// </summary>
		private int getRowOfColor(DerivedNamedColor derivedNamedColor)
		{
			for(int i=0;i<colorGrid.Rows.Count;i++){
				DerivedNamedColor iturColor = getColor(i);
				// Matches by reference first, then by UID, so an equal copy of a colour also finds
				// its row.
				if(iturColor == derivedNamedColor || iturColor.UID == derivedNamedColor.UID)
					return i;
			}
			return -1;
		}
		
		/// <summary>
		/// Only button-column clicks act; column 0 holds the name and is skipped.
		/// </summary>
		void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if(e.ColumnIndex > 0){
				if(colorGrid.Columns[e.ColumnIndex] is DataGridViewButtonColumn){
					editColor(getColor(e.RowIndex));
				}
			}
		}
		
		private DerivedNamedColor getColor(int rowIndex)
		{
			if(rowIndex < 0)
				return null;
			return colorGrid.Rows[rowIndex].Tag as DerivedNamedColor;
		}
		
		/// <summary>
		/// Only repaints the grid; the passed colour is not read.
		/// </summary>
		private void editColor(DerivedNamedColor value)
		{
			colorGrid.Invalidate();
		}
		
		/// <summary>
		/// Draws the swatch column itself with the row's computed colour, inset 2 px; Handled stops
		/// the default text painting.
		/// </summary>
		void colorGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			// The column is found by its name, and RowIndex -1 (the header row) is skipped, so
			// headers keep their default painting.
			if(colorGrid.Columns["colColorValue"].Index == e.ColumnIndex && e.RowIndex >= 0){
				Rectangle rect = new Rectangle(e.CellBounds.X,e.CellBounds.Y,e.CellBounds.Width,e.CellBounds.Height);
				// Shrinks by 2 px on every side, e.g. a 60×22 cell at (0,0) becomes a 56×18 swatch
				// at (2,2).
				rect.Inflate(-2,-2);
				DerivedNamedColor color = getColor(e.RowIndex);
				// With no colour in the Tag, Handled stays false and the grid paints the cell
				// normally.
				if(color != null)
				{
					Color value = color.Value;
					using (SolidBrush brush = new SolidBrush(value))
					{
						e.Graphics.FillRectangle(brush, rect);
						e.Graphics.DrawRectangle(SystemPens.Control, rect);
					}
					e.Handled = true;
				}
			}
		}
		
		private void colorGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
		}
		
		/// <summary>
		/// Also raised while showColor fills the combo; the model is then left alone and only the
		/// panel state and preview refresh.
		/// </summary>
		void cbColors_OnColorSelected(object sender, EventArgs e)
		{
			// With nothing selected there is no colour to write into and the panel has nothing to
			// show.
			if(SelectedColor == null)
				return;
			if(!eventsLocked()){
				// Another variable picked in the combo becomes the source; a plain Color becomes
				// the base; an item of any other type leaves the model unchanged.
				if(cbColors.SelectedIsDerived)
					SelectedColor.SourceColor = cbColors.SelectedItem as DerivedNamedColor;
				else{
					if(cbColors.SelectedItem is Color)
						SelectedColor.BaseColor = (Color)cbColors.SelectedItem;
				}
				// Refreshes only the code cell of the current row, which is assumed to hold the
				// selected colour.
				colorGrid.CurrentRow.Cells[2].Value = SelectedColor.getDerivedCssSource();
			}
			// The derivation fields are usable only while the combo has a selection.
			pnlModifications.Enabled = (cbColors.SelectedItem != null);
			showPreview();
		}

		#region "derivations"
		///<summary>Promítne vypočítané derivace do uživatelského rozhraní</summary>
		private void showDerivations(ColorDerivations derivations)
		{
			// Resetting the numeric fields raises ValueChanged; the lock stops those handlers from
			// replacing the colour's derivations with a half-built set.
			lockEvents();
			try{
				// Every field is zeroed first, so a mode missing from the derivations shows as 0
				// and a null list leaves all four at 0.
				numLighten.Value = 0;
				numHue.Value = 0;
				numSaturate.Value = 0;
				numShiftTransparency.Value = 0;
				if(derivations == null)
					return;
				
				// If a mode appears more than once, its last entry is the one shown.
				foreach(ColorDerivation snippet in derivations){
					switch(snippet.Mode){
						case EnumColorDerivation.lighten:
							// The allowed ranges come from InitializeComponent: minimum -100 for
							// lighten and saturate, and -180 to 180 for hue and transparency.
							numLighten.Value = snippet.Amount;
							break;
						case EnumColorDerivation.saturate:
							numSaturate.Value = snippet.Amount;
							break;
						case EnumColorDerivation.shifthue:
							numHue.Value = snippet.Amount;
							break;
						case EnumColorDerivation.shiftTransparency:
							numShiftTransparency.Value = snippet.Amount;
							break;
					}
				}
			}
			finally{
				unlockEvents();
			}
		}
		
		/// <summary>Zpracuje data uživatelského rozhraní na derivační definici </summary>
		private ColorDerivations acceptDerivations()
		{
			// Only non-zero fields become entries, so all zeros give an empty list. Values are
			// rounded to whole numbers, e.g. 12.6 becomes 13.
			ColorDerivations ret = new ColorDerivations();
			// Entries are always in the order lighten, saturate, hue, transparency, whatever order
			// the colour held before. Math.Round on decimal rounds halves to even, so 12.5 becomes
			// 12 and 13.5 becomes 14.
			if(numLighten.Value != 0){
				ColorDerivation one = new ColorDerivation();
				one.Mode = EnumColorDerivation.lighten;
				one.Amount = (int)Math.Round(numLighten.Value);
				ret.Add(one);
			}
			if(numSaturate.Value != 0){
				ColorDerivation one = new ColorDerivation();
				one.Mode = EnumColorDerivation.saturate;
				one.Amount = (int)Math.Round(numSaturate.Value);
				ret.Add(one);
			}
			if(numHue.Value != 0){
				ColorDerivation one = new ColorDerivation();
				one.Mode = EnumColorDerivation.shifthue;
				one.Amount = (int)Math.Round(numHue.Value);
				ret.Add(one);
			}
			if(numShiftTransparency.Value != 0){
				ColorDerivation one = new ColorDerivation();
				one.Mode = EnumColorDerivation.shiftTransparency;
				one.Amount = (int)Math.Round(numShiftTransparency.Value);
				ret.Add(one);
			}
			return ret;
		}
		#endregion "derivations"
		/// <summary>Vrací vybranou barvu, jinak null</summary>
		private DerivedNamedColor getSelectedColor()
		{
			return _selectedColor;
		}
		
		/// <summary>
		/// Shared ValueChanged handler for all four numeric fields; it rebuilds the whole
		/// derivation list from the current field values.
		/// </summary>
		void numLighten_ValueChanged(object sender, EventArgs e)
		{
			// Any one field change replaces the whole derivation list. While locked, the model is
			// untouched but the preview still repaints.
			if(!eventsLocked() && SelectedColor != null)
				SelectedColor.ColorDerivations = acceptDerivations();
			showPreview();
		}
		#region eventsLocking
		/// <summary>
		/// Counter rather than a flag so nested lock/unlock pairs work; changes to value controls
		/// made while it is above zero are not written back to the selected colour.
		/// </summary>
		int _eventsLock = 0;
		
		private void lockEvents()
		{
			_eventsLock++;
		}
		
		private void unlockEvents()
		{
			// Extra unlocks are ignored, so the counter never goes below zero.
			if(_eventsLock > 0)
				_eventsLock--;
		}
		
		private bool eventsLocked()
		{
			return _eventsLock > 0;
		}
		#endregion eventsLocking
		#region .Designer generated.
		/// <summary>
		/// The grid's columns are, in order, name, swatch, code and button, and the Cells[0] and
		/// Cells[2] accesses above depend on that order. All four numeric fields share
		/// numLighten_ValueChanged.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.colorGrid = new System.Windows.Forms.DataGridView();
			this.pnlDetail = new System.Windows.Forms.Panel();
			this.pnlModifications = new System.Windows.Forms.Panel();
			this.pnlPreview = new System.Windows.Forms.Panel();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lblLighten = new System.Windows.Forms.Label();
			this.lblBaseColor = new System.Windows.Forms.Label();
			this.cbColors = new Quaretix.InShop.Designer.Modules.CssSettingsClientComponents.ColorCombo();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.numHue = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
			this.numSaturate = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
			this.numLighten = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
			this.label6 = new System.Windows.Forms.Label();
			this.numShiftTransparency = new Quaretix.InShop.Designer.GUI.Components.PKNumericUpDown(this.components);
			this.label7 = new System.Windows.Forms.Label();
			this.colColorName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colColorValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colColorCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colBtn = new System.Windows.Forms.DataGridViewButtonColumn();
			((System.ComponentModel.ISupportInitialize)(this.colorGrid)).BeginInit();
			this.pnlDetail.SuspendLayout();
			this.pnlModifications.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numSaturate)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numLighten)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numShiftTransparency)).BeginInit();
			this.SuspendLayout();
			// 
			// colorGrid
			// 
			this.colorGrid.AllowUserToAddRows = false;
			this.colorGrid.AllowUserToDeleteRows = false;
			this.colorGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.colorGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
									this.colColorName,
									this.colColorValue,
									this.colColorCode,
									this.colBtn});
			this.colorGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.colorGrid.Location = new System.Drawing.Point(0, 0);
			this.colorGrid.Name = "colorGrid";
			this.colorGrid.Size = new System.Drawing.Size(481, 277);
			this.colorGrid.TabIndex = 0;
			this.colorGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.colorGrid_CellPainting);
			this.colorGrid.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.colorGrid_CellEnter);
			this.colorGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.colorGrid_CellFormatting);
			this.colorGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
			this.colorGrid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.colorGrid_RowEnter);
			// 
			// pnlDetail
			// 
			this.pnlDetail.Controls.Add(this.pnlModifications);
			this.pnlDetail.Controls.Add(this.lblBaseColor);
			this.pnlDetail.Controls.Add(this.cbColors);
			this.pnlDetail.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlDetail.Location = new System.Drawing.Point(481, 0);
			this.pnlDetail.Name = "pnlDetail";
			this.pnlDetail.Size = new System.Drawing.Size(200, 277);
			this.pnlDetail.TabIndex = 1;
			// 
			// pnlModifications
			// 
			this.pnlModifications.Controls.Add(this.label7);
			this.pnlModifications.Controls.Add(this.label6);
			this.pnlModifications.Controls.Add(this.numShiftTransparency);
			this.pnlModifications.Controls.Add(this.pnlPreview);
			this.pnlModifications.Controls.Add(this.label4);
			this.pnlModifications.Controls.Add(this.label5);
			this.pnlModifications.Controls.Add(this.numHue);
			this.pnlModifications.Controls.Add(this.label2);
			this.pnlModifications.Controls.Add(this.label3);
			this.pnlModifications.Controls.Add(this.numSaturate);
			this.pnlModifications.Controls.Add(this.label1);
			this.pnlModifications.Controls.Add(this.lblLighten);
			this.pnlModifications.Controls.Add(this.numLighten);
			this.pnlModifications.Location = new System.Drawing.Point(11, 72);
			this.pnlModifications.Name = "pnlModifications";
			this.pnlModifications.Size = new System.Drawing.Size(188, 204);
			this.pnlModifications.TabIndex = 11;
			// 
			// pnlPreview
			// 
			this.pnlPreview.Location = new System.Drawing.Point(19, 139);
			this.pnlPreview.Name = "pnlPreview";
			this.pnlPreview.Size = new System.Drawing.Size(149, 50);
			this.pnlPreview.TabIndex = 20;
			this.pnlPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlPreview_Paint);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(161, 79);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(11, 13);
			this.label4.TabIndex = 19;
			this.label4.Text = "°";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(14, 77);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(82, 13);
			this.label5.TabIndex = 18;
			this.label5.Text = "Změna odstínu:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(161, 47);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(15, 13);
			this.label2.TabIndex = 16;
			this.label2.Text = "%";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 45);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 13);
			this.label3.TabIndex = 15;
			this.label3.Text = "Saturovat:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(161, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(15, 13);
			this.label1.TabIndex = 13;
			this.label1.Text = "%";
			// 
			// lblLighten
			// 
			this.lblLighten.AutoSize = true;
			this.lblLighten.Location = new System.Drawing.Point(12, 13);
			this.lblLighten.Name = "lblLighten";
			this.lblLighten.Size = new System.Drawing.Size(88, 13);
			this.lblLighten.TabIndex = 12;
			this.lblLighten.Text = "Zesvětlit/ztmavit:";
			// 
			// lblBaseColor
			// 
			this.lblBaseColor.AutoSize = true;
			this.lblBaseColor.Location = new System.Drawing.Point(21, 28);
			this.lblBaseColor.Name = "lblBaseColor";
			this.lblBaseColor.Size = new System.Drawing.Size(38, 13);
			this.lblBaseColor.TabIndex = 1;
			this.lblBaseColor.Text = "Barva:";
			// 
			// cbColors
			// 
			this.cbColors.ColorCodeBox = null;
			this.cbColors.CssValue = "#000";
			this.cbColors.CustomColors = null;
			this.cbColors.DeleteColorButton = null;
			this.cbColors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbColors.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbColors.FormattingEnabled = true;
			this.cbColors.Items.AddRange(new object[] {
									Color.Black,
									Color.DimGray,
									Color.Gray,
									Color.DarkGray,
									Color.Silver,
									Color.LightGray,
									Color.Gainsboro,
									Color.WhiteSmoke,
									Color.White,
									Color.RosyBrown,
									Color.IndianRed,
									Color.Brown,
									Color.Firebrick,
									Color.LightCoral,
									Color.Maroon,
									Color.DarkRed,
									Color.Red,
									Color.Snow,
									Color.MistyRose,
									Color.Salmon,
									Color.Tomato,
									Color.DarkSalmon,
									Color.Coral,
									Color.OrangeRed,
									Color.LightSalmon,
									Color.Sienna,
									Color.SeaShell,
									Color.Chocolate,
									Color.SaddleBrown,
									Color.SandyBrown,
									Color.PeachPuff,
									Color.Peru,
									Color.Linen,
									Color.Bisque,
									Color.DarkOrange,
									Color.BurlyWood,
									Color.Tan,
									Color.AntiqueWhite,
									Color.NavajoWhite,
									Color.BlanchedAlmond,
									Color.PapayaWhip,
									Color.Moccasin,
									Color.Orange,
									Color.Wheat,
									Color.OldLace,
									Color.FloralWhite,
									Color.DarkGoldenrod,
									Color.Goldenrod,
									Color.Cornsilk,
									Color.Gold,
									Color.Khaki,
									Color.LemonChiffon,
									Color.PaleGoldenrod,
									Color.DarkKhaki,
									Color.Beige,
									Color.LightGoldenrodYellow,
									Color.Olive,
									Color.Yellow,
									Color.LightYellow,
									Color.Ivory,
									Color.OliveDrab,
									Color.YellowGreen,
									Color.DarkOliveGreen,
									Color.GreenYellow,
									Color.Chartreuse,
									Color.LawnGreen,
									Color.DarkSeaGreen,
									Color.ForestGreen,
									Color.LimeGreen,
									Color.LightGreen,
									Color.PaleGreen,
									Color.DarkGreen,
									Color.Green,
									Color.Lime,
									Color.Honeydew,
									Color.SeaGreen,
									Color.MediumSeaGreen,
									Color.SpringGreen,
									Color.MintCream,
									Color.MediumSpringGreen,
									Color.MediumAquamarine,
									Color.Aquamarine,
									Color.Turquoise,
									Color.LightSeaGreen,
									Color.MediumTurquoise,
									Color.DarkSlateGray,
									Color.PaleTurquoise,
									Color.Teal,
									Color.DarkCyan,
									Color.Cyan,
									Color.Aqua,
									Color.LightCyan,
									Color.Azure,
									Color.DarkTurquoise,
									Color.CadetBlue,
									Color.PowderBlue,
									Color.LightBlue,
									Color.DeepSkyBlue,
									Color.SkyBlue,
									Color.LightSkyBlue,
									Color.SteelBlue,
									Color.AliceBlue,
									Color.SlateGray,
									Color.LightSlateGray,
									Color.DodgerBlue,
									Color.LightSteelBlue,
									Color.CornflowerBlue,
									Color.RoyalBlue,
									Color.MidnightBlue,
									Color.Lavender,
									Color.Navy,
									Color.DarkBlue,
									Color.MediumBlue,
									Color.Blue,
									Color.GhostWhite,
									Color.DarkSlateBlue,
									Color.SlateBlue,
									Color.MediumSlateBlue,
									Color.MediumPurple,
									Color.BlueViolet,
									Color.Indigo,
									Color.DarkOrchid,
									Color.DarkViolet,
									Color.MediumOrchid,
									Color.Thistle,
									Color.Plum,
									Color.Violet,
									Color.Purple,
									Color.DarkMagenta,
									Color.Fuchsia,
									Color.Magenta,
									Color.Orchid,
									Color.MediumVioletRed,
									Color.DeepPink,
									Color.HotPink,
									Color.PaleVioletRed,
									Color.LavenderBlush,
									Color.Crimson,
									Color.Pink,
									Color.LightPink});
			this.cbColors.Location = new System.Drawing.Point(22, 45);
			this.cbColors.Name = "cbColors";
			this.cbColors.NewColorButton = null;
			this.cbColors.numTransparency = null;
			this.cbColors.PredefinedColors = null;
			this.cbColors.Size = new System.Drawing.Size(158, 21);
			this.cbColors.TabIndex = 0;
			this.cbColors.TransparentEnabled = false;
			this.cbColors.TransparentName = "(průhledná)";
			this.cbColors.UnknownColorName = "Vlastní";
			this.cbColors.OnColorSelected += new System.EventHandler(this.cbColors_OnColorSelected);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.HeaderText = "Název barvy";
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			this.dataGridViewTextBoxColumn1.Width = 200;
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.HeaderText = "Barva";
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			this.dataGridViewTextBoxColumn2.Width = 60;
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn3.HeaderText = "Kód";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			// 
			// numHue
			// 
			this.numHue.Location = new System.Drawing.Point(108, 75);
			this.numHue.Maximum = new decimal(new int[] {
			180,
			0,
			0,
			0});
			this.numHue.Minimum = new decimal(new int[] {
			180,
			0,
			0,
			-2147483648});
			this.numHue.Name = "numHue";
			this.numHue.Size = new System.Drawing.Size(51, 20);
			this.numHue.TabIndex = 17;
			this.numHue.ValueChanged += new System.EventHandler(this.numLighten_ValueChanged);
			// 
			// numSaturate
			// 
			this.numSaturate.Location = new System.Drawing.Point(106, 43);
			this.numSaturate.Minimum = new decimal(new int[] {
			100,
			0,
			0,
			-2147483648});
			this.numSaturate.Name = "numSaturate";
			this.numSaturate.Size = new System.Drawing.Size(51, 20);
			this.numSaturate.TabIndex = 14;
			this.numSaturate.ValueChanged += new System.EventHandler(this.numLighten_ValueChanged);
			// 
			// numLighten
			// 
			this.numLighten.Location = new System.Drawing.Point(106, 11);
			this.numLighten.Minimum = new decimal(new int[] {
			100,
			0,
			0,
			-2147483648});
			this.numLighten.Name = "numLighten";
			this.numLighten.Size = new System.Drawing.Size(51, 20);
			this.numLighten.TabIndex = 11;
			this.numLighten.ValueChanged += new System.EventHandler(this.numLighten_ValueChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(15, 109);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(66, 13);
			this.label6.TabIndex = 22;
			this.label6.Text = "Průhlednost:";
			// 
			// numShiftTransparency
			// 
			this.numShiftTransparency.Location = new System.Drawing.Point(109, 107);
			this.numShiftTransparency.Maximum = new decimal(new int[] {
			180,
			0,
			0,
			0});
			this.numShiftTransparency.Minimum = new decimal(new int[] {
			180,
			0,
			0,
			-2147483648});
			this.numShiftTransparency.Name = "numShiftTransparency";
			this.numShiftTransparency.Size = new System.Drawing.Size(51, 20);
			this.numShiftTransparency.TabIndex = 21;
			this.numShiftTransparency.ValueChanged += new System.EventHandler(this.numLighten_ValueChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(163, 109);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(15, 13);
			this.label7.TabIndex = 23;
			this.label7.Text = "%";
			// 
			// colColorName
			// 
			this.colColorName.HeaderText = "Název barvy";
			this.colColorName.Name = "colColorName";
			this.colColorName.Width = 200;
			// 
			// colColorValue
			// 
			this.colColorValue.HeaderText = "Barva";
			this.colColorValue.Name = "colColorValue";
			this.colColorValue.Width = 60;
			// 
			// colColorCode
			// 
			this.colColorCode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.colColorCode.HeaderText = "Kód/odvození";
			this.colColorCode.Name = "colColorCode";
			// 
			// colBtn
			// 
			this.colBtn.HeaderText = "Změnit";
			this.colBtn.Name = "colBtn";
			this.colBtn.Text = "...";
			this.colBtn.Width = 24;
			// 
			// ColorVariablesEdit
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.colorGrid);
			this.Controls.Add(this.pnlDetail);
			this.Name = "ColorVariablesEdit";
			this.Size = new System.Drawing.Size(681, 277);
			((System.ComponentModel.ISupportInitialize)(this.colorGrid)).EndInit();
			this.pnlDetail.ResumeLayout(false);
			this.pnlDetail.PerformLayout();
			this.pnlModifications.ResumeLayout(false);
			this.pnlModifications.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numHue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numSaturate)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numLighten)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numShiftTransparency)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion .Designer generated.
		
		void colorGrid_RowEnter(object sender, DataGridViewCellEventArgs e)
		{
			// A negative RowIndex gives null, which hides the detail panel.
			var color = getColor(e.RowIndex);
			showColor(color);
		}
		
		private void showColor(DerivedNamedColor aColor)
		{
			// Stored first, so handlers raised while the panel fills already see the new
			// selection.
			_selectedColor = aColor;
			if(aColor == null){
				pnlDetail.Visible = false;
			}
			else{
				// Only variables above this one in the list are offered as a source, so a variable
				// can be based on an earlier one but never on itself or a later one.
				cbColors.PredefinedColors = getPrevPredefinedColors(aColor);
				// Filling the combo raises OnColorSelected; the lock keeps that from writing the
				// shown value back into the colour.
				lockEvents();
				try{
					// A source that is another variable is selected by its UID through CssValue
					// rather than as a combo item.
					if(aColor.SourceColor != null && aColor.SourceColor is DerivedNamedColor)
						cbColors.CssValue = (aColor.SourceColor as DerivedNamedColor).UID;
					else{
						// A source that is not a DerivedNamedColor is selected directly as a combo
						// item.
						if(aColor.SourceColor != null)
							cbColors.SelectedItem = aColor.SourceColor;
						else{
							cbColors.SelectedItem = aColor.BaseColor;
							// A base colour that is not among the combo's items leaves the
							// selection empty, so it is shown through its CSS value.
							if(cbColors.SelectedItem == null){
								//pokud ani po nastavení není nastavena barva, je to běžná nová vlastní barva
								cbColors.CssValue = new DesignerUtilities.ColorCssValue(aColor.BaseColor).RawValue;
							}
						}
					}
					// Runs inside the same lock, so zeroing the fields cannot overwrite the
					// colour's derivations.
					showDerivations(aColor.ColorDerivations);
				}
				finally{
					unlockEvents();
				}
				// Called after unlocking, so the preview shows the loaded state.
				showPreview();
				pnlDetail.Visible = true;
			}
		}
		
		private List<DerivedNamedColor> getPrevPredefinedColors(DerivedNamedColor forColor)
		{
			List<DerivedNamedColor> ret = new List<DerivedNamedColor>();
			// Stops at the first match by reference or UID. When the colour is not in the list,
			// every variable is returned.
			for(int i=0;i<_colors.Count;i++){
				// The check also matches a different instance with the same UID, so a copy of a
				// colour cuts the list at the original's position.
				DerivedNamedColor next = _colors[i];
				if(next == forColor || next.UID == forColor.UID){
					break;
				}
				ret.Add(next);
			}
			return ret;
		}
		
		private void showPreview()
		{
			// Repaints the current row's swatch, which is assumed to show the selected colour.
			if(colorGrid.CurrentRow != null)
				colorGrid.InvalidateRow(colorGrid.CurrentRow.Index);
			pnlPreview.Invalidate();
		}
		
		void pnlPreview_Paint(object sender, PaintEventArgs e)
		{
			// White is painted when no colour is selected.
			Color previewColor = Color.White;
			if(SelectedColor != null)
				previewColor = SelectedColor.Value;
			// The border uses the full display rectangle, while the fills use only the clip
			// rectangle, so a partial repaint refills just the invalidated area.
			Rectangle rect = pnlPreview.DisplayRectangle;
			// Any alpha below 255 gets a checkerboard underneath so the transparency can be seen
			// through the fill.
			if(previewColor.A != 255){//u průhledné barvy vykreslíme šachovnicové pozadí
				fillTransparentBackground(e.Graphics, e.ClipRectangle);
			}
			using (SolidBrush brush = new SolidBrush(previewColor))
			{
				e.Graphics.FillRectangle(brush, e.ClipRectangle);
			}
			e.Graphics.DrawRectangle(SystemPens.Control, rect);
		}
		
		/// <summary>
		/// Checkerboard of 10 px squares. Each row draws pairs 20 px wide and then swaps the two
		/// brushes, so the next row starts with the other shade.
		/// </summary>
		private void fillTransparentBackground(Graphics graphics, Rectangle rect)
		{
			// For a full repaint of the 149×50 preview, rows start at y = 0, 10, 20, 30 and 40,
			// and pairs start at x = 0, 20, …, 140. The last pair's second square at x = 150 is
			// cut off by the clip.
			int pixelSize = 10;
			Brush firstBrush = SystemBrushes.ControlLight;
			Brush secondBrush = SystemBrushes.ControlDark;
			// The caller's clip is restored after the loop so later drawing is not limited to this
			// rectangle.
			Region orClip = graphics.Clip;
			using (var newClip = new Region(rect))
			{
				// The clip trims squares that cross the right or bottom edge of rect.
				graphics.Clip = newClip;
				for(int li=rect.Top; li<rect.Bottom; li += pixelSize) {
					for(int lj=rect.Left; lj<rect.Right; lj += pixelSize * 2) {
						Rectangle ljRect = new Rectangle(lj, li, pixelSize, pixelSize);
						graphics.FillRectangle(firstBrush, ljRect);
						Rectangle ljRect2 = new Rectangle(lj + pixelSize, li, pixelSize, pixelSize);
						graphics.FillRectangle(secondBrush, ljRect2);
					}
					Brush swap = firstBrush;
					firstBrush = secondBrush;
					secondBrush = swap;
				}
				graphics.Clip = orClip;
			}
		}
		
		private void colorGrid_CellEnter(object sender, DataGridViewCellEventArgs e)
		{
			
		}
		#endregion [.private.]
	}
}
