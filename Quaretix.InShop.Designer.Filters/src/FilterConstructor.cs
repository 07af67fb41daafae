/*
 * A user control for building a nested filter by hand. The filter is made of logical-operator
 * levels that hold field conditions, and the user builds it by dragging operators and fields from
 * two owner-drawn list boxes onto a block diagram. The Filter passed in is changed in place. After
 * each structural change, CreateFilterSchema rebuilds the whole nested block tree from the model
 * and stores each model object in its block's Tag. Drop, click and delete handlers read a block's
 * Tag and its parent block's Tag to find what to change. The shared draggedObject field tells drag
 * handlers what is moving. The selected block's Selected flag decides which of three settings
 * editors the bottom panel shows, and those editors write back into the model.
 */
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Properties;
using Quaretix.InShop.Designer.SettingControls;
using System;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace Quaretix.InShop.Designer {

	public partial class FilterConstructor : UserControl, IFilterConstructor {
		#region Fields

		/// <summary>
		/// Host services. They supply the localized strings, and they are handed to FilterManager
		/// and to each settings editor.
		/// </summary>
		private DesignerInfrastructure infrastructure;

		/// <summary>
		/// Module whose constraints ShowConstraints loads into the fields list box.
		/// </summary>
		private Guid moduleID;

		private FilterManager filterManager;

		/// <summary>
		/// The filter being edited. Handlers add and remove its levels and conditions directly, and
		/// the Filter property returns this same reference.
		/// </summary>
		private Filter filter;

		/// <summary>
		/// What is being dragged. It is either a boxed EnumLogicalOperator or a Constraint taken
		/// from a list box, or a schema block that raised BeginDrag. Drop and drag-over handlers
		/// branch on its runtime type, not on the drag data.
		/// </summary>
		private object draggedObject;

		/// <summary>
		/// The three editors are created by ShowSelectedSettings the first time each is needed and
		/// reused afterwards. At most one of them is visible at a time.
		/// </summary>
		private FilterSettingsControl filterSettingsControl;

		private FilterLevelSettingsControl filterLevelSettingsControl;

		private ConditionSettingsControl conditionSettingsControl;

		#endregion
		#region Properties

		/// <summary>
		/// Lets the host embed this control through IFilterConstructor.
		/// </summary>
		public UserControl Control {
			get { return this; }
		}

		public Filter Filter {
			get { return filter; }
		}

		/// <summary>
		/// Seven background colours, handed out in turn by GetNextSchemaColor as blocks are built,
		/// so that a nested block differs in colour from the block around it.
		/// </summary>
		private Color[] filterSchemaColors = new Color[] {
			Color.FromArgb(255, 230, 230),
			Color.FromArgb(255, 242, 230),
			Color.FromArgb(255, 255, 230),
			Color.FromArgb(230, 255, 230),
			Color.FromArgb(230, 255, 255),
			Color.FromArgb(230, 240, 255),
			Color.FromArgb(255, 230, 255)
		};

		/// <summary>
		/// Starts at -1 so the first GetNextSchemaColor call returns index 0.
		/// </summary>
		private int lastAccessedColor = -1;

		/// <summary>
		/// Counter behind GetNextID. It only ever decreases.
		/// </summary>
		private int lastAccessedID = 0;

		/// <summary>
		/// Set while a list-box drag is running, so a further MouseDown does not start a second
		/// DoDragDrop. It is cleared by the list box's MouseUp and by every drop handler.
		/// </summary>
		private bool operatorsListBoxDragging = false;

		private bool fieldsListBoxDragging = false;

		#endregion
		#region Constructor

		public FilterConstructor(DesignerInfrastructure infrastructure, Guid moduleID, Filter filter) {
			InitializeComponent();

			this.infrastructure = infrastructure;
			this.moduleID = moduleID;
			this.filter = filter;

			filterManager = new FilterManager(infrastructure);

			// The order matters. The lists are filled and the schema is built before filter_Click
			// runs, because filter_Click is handed pnlFilterSchema.Controls[0], which exists only
			// after CreateFilterSchema.
			UpdateGUI();

			ShowConstraints();

			// CreateFilterSchema reads filter.Name and filter.Levels, so the filter passed to the
			// constructor must not be null.
			CreateFilterSchema(null);

			// Selecting the root block at start-up makes the filter-name editor appear in the
			// bottom panel.
			filter_Click(pnlFilterSchema.Controls[0], EventArgs.Empty);
		}

		#endregion
		#region Filter

		private void ShowConstraints() {
			
			List<Constraint> constraints = filterManager.GetConstraints(moduleID);

			// BeginUpdate stops a repaint for every added item. The finally block makes EndUpdate
			// run even if AddRange throws, so the list box is not left frozen.
			lbFields.BeginUpdate();
			try {
				lbFields.Items.Clear();
				lbFields.Items.AddRange(constraints.ToArray());
			}
			finally {
				lbFields.EndUpdate();
			}
		}

		#endregion
		#region GUI

		private void UpdateGUI() {
			infrastructure.LanguageManager.LocalizeControl(this);
			
			// The leading space matches the texts set in the designer and keeps the header text
			// off the header's left edge.
			tpFilterSchema.Text = " " + infrastructure.LanguageManager.GetString("FilterConstructor.FilterSchema");
			tpOperator.Text = " " + infrastructure.LanguageManager.GetString("FilterConstructor.Operators");
			tpFields.Text = " " + infrastructure.LanguageManager.GetString("FilterConstructor.Fields");
			tpConstraint.Text = " " + infrastructure.LanguageManager.GetString("FilterConstructor.Constraint");

			// The four operators are added as boxed enum values in this order.
			// lbOperators_DrawItem casts each item back to EnumLogicalOperator, and
			// lbOperators_MouseDown drags the item itself.
			lbOperators.BeginUpdate();
			try {
				lbOperators.Items.Clear();
				lbOperators.Items.Add(EnumLogicalOperator.AND);
				lbOperators.Items.Add(EnumLogicalOperator.NAND);
				lbOperators.Items.Add(EnumLogicalOperator.OR);
				lbOperators.Items.Add(EnumLogicalOperator.NOR);
			}
			finally {
				lbOperators.EndUpdate();
			}

			ThemeColorManager.ThemeForm(this);
		}

		/// <summary>
		/// Maps a search operator to its localized label, which a condition block shows as its
		/// operator symbol. ISEQUAL, and any value not listed here, fall to the default branch and
		/// get the Equal text.
		/// </summary>
		public string GetSearchOperatorFriendlyName(EnumSearchOperator actualOperator) {
			switch (actualOperator) {
				case EnumSearchOperator.HIGHER:
					return infrastructure.LanguageManager.GetString("FilterConstructor.SearchOperator.Higher");
				case EnumSearchOperator.HIGHEREQUAL:
					return infrastructure.LanguageManager.GetString("FilterConstructor.SearchOperator.HigherEqual");
				case EnumSearchOperator.LESS:
					return infrastructure.LanguageManager.GetString("FilterConstructor.SearchOperator.Less");
				case EnumSearchOperator.LESSEQUAL:
					return infrastructure.LanguageManager.GetString("FilterConstructor.SearchOperator.LessEqual");
				case EnumSearchOperator.LIKE:
					return infrastructure.LanguageManager.GetString("FilterConstructor.SearchOperator.Like");
				case EnumSearchOperator.STARTSWITH:
					return infrastructure.LanguageManager.GetString("Normal", "FilterConstructor.SearchOperator.StartsWith");
				case EnumSearchOperator.NONEQUAL:
					return infrastructure.LanguageManager.GetString("FilterConstructor.SearchOperator.NonEqual");
				case EnumSearchOperator.OLDER:
					return infrastructure.LanguageManager.GetString("FilterConstructor.SearchOperator.Older");
				case EnumSearchOperator.YOUNGER:
					return infrastructure.LanguageManager.GetString("FilterConstructor.SearchOperator.Younger");
				default:
					return infrastructure.LanguageManager.GetString("FilterConstructor.SearchOperator.Equal");
			}
		}

		/// <summary>
		/// Short localized name, used as a level block's OperatorSymbol and as the bold title in
		/// the operators list. Any value not listed, AND included, gets the AND text.
		/// </summary>
		public string GetLogicalOperatorFriendlyName(EnumLogicalOperator actualOperator) {
			switch (actualOperator) {
				case EnumLogicalOperator.NAND:
					return infrastructure.LanguageManager.GetString("FilterConstructor.LogicalOperator.NAND");
				case EnumLogicalOperator.NOR:
					return infrastructure.LanguageManager.GetString("FilterConstructor.LogicalOperator.NOR");
				case EnumLogicalOperator.OR:
					return infrastructure.LanguageManager.GetString("FilterConstructor.LogicalOperator.OR");
				default:
					return infrastructure.LanguageManager.GetString("FilterConstructor.LogicalOperator.AND");

			}
		}

		/// <summary>
		/// Longer localized text, used as the second line in the operators list and as a level
		/// block's FriendlyName.
		/// </summary>
		public string GetLogicalOperatorDescription(EnumLogicalOperator actualOperator) {
			switch (actualOperator) {
				case EnumLogicalOperator.NAND:
					return infrastructure.LanguageManager.GetString("FilterConstructor.LogicalOperator.NANDDescription");
				case EnumLogicalOperator.NOR:
					return infrastructure.LanguageManager.GetString("FilterConstructor.LogicalOperator.NORDescription");
				case EnumLogicalOperator.OR:
					return infrastructure.LanguageManager.GetString("FilterConstructor.LogicalOperator.ORDescription");
				default:
					return infrastructure.LanguageManager.GetString("FilterConstructor.LogicalOperator.ANDDescription");
			}
		}

		/// <summary>
		/// Picks the 32×32 icon drawn beside each operator in the list box.
		/// </summary>
		public Image GetLogicalOperatorImage(EnumLogicalOperator actualOperator) {
			switch (actualOperator) {
				case EnumLogicalOperator.NAND:
					return Designer.Properties.Resources.btn_nand;
				case EnumLogicalOperator.NOR:
					return Designer.Properties.Resources.btn_nor;
				case EnumLogicalOperator.OR:
					return Designer.Properties.Resources.btn_or;
				default:
					return Designer.Properties.Resources.btn_and;
			}
		}

		/// <summary>
		/// Owner-draws one 40-pixel item (ItemHeight is set in the designer). The icon is drawn at
		/// (4,4), the bold title in a 16-pixel band bottom-aligned against y+20, and the
		/// description from y+20 down, top-aligned. Width minus 48 leaves 40 pixels for the icon on
		/// the left and 8 on the right, so a 188-pixel item gets 140 pixels of text.
		/// </summary>
		private void lbOperators_DrawItem(object sender, DrawItemEventArgs e) {
			// The background is painted before the index check, so even a call with no item to
			// draw (index -1) clears its area.
			e.DrawBackground();

			if (e.Index == -1) return;

			EnumLogicalOperator itemValue = (EnumLogicalOperator)lbOperators.Items[e.Index];
			string line1 = GetLogicalOperatorFriendlyName(itemValue);
			string line2 = GetLogicalOperatorDescription(itemValue);

			e.Graphics.DrawImage(GetLogicalOperatorImage(itemValue), e.Bounds.X + 4, e.Bounds.Y + 4, 32, 32);

			Rectangle titleRectangle = new Rectangle(e.Bounds.X + 40, e.Bounds.Y + 4, e.Bounds.Width - 48, 16);
			Rectangle descriptionRectangle = new Rectangle(e.Bounds.X + 40, e.Bounds.Y + 20, e.Bounds.Width - 48, e.Bounds.Height - 20);
			Brush textBrush;
			
			// Selected items use the highlight text colour so the text stays readable on the
			// highlight background that DrawBackground painted.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				textBrush = SystemBrushes.HighlightText;
			else
				textBrush = SystemBrushes.ControlText;

			// The bold font is created for each draw and disposed by using. One StringFormat
			// serves both lines; only its LineAlignment changes between them.
			using (Font sFont = new Font(Font, FontStyle.Bold)) {
				using (StringFormat sf = new StringFormat()) {
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Far;
					// With NoWrap and ellipsis trimming, long text is cut short with an ellipsis
					// instead of wrapping into the other line's band.
					sf.FormatFlags = StringFormatFlags.NoWrap;
					sf.Trimming = StringTrimming.EllipsisCharacter;

					e.Graphics.DrawString(line1, sFont, textBrush, titleRectangle, sf);

					sf.LineAlignment = StringAlignment.Near;
					e.Graphics.DrawString(line2, Font, textBrush, descriptionRectangle, sf);
				}
			}
			
			e.DrawFocusRectangle();
		}

		/// <summary>
		/// Same layout as lbOperators_DrawItem. The title is the constraint's description and the
		/// second line is a localized type name.
		/// </summary>
		private void lbFields_DrawItem(object sender, DrawItemEventArgs e) {
			e.DrawBackground();

			if (e.Index == -1) return;

			Constraint itemValue = (Constraint)lbFields.Items[e.Index];
			// Fallback for types the branches below do not map: the full type name from
			// Type.ToString, for example "System.Decimal".
			string line2 = itemValue.DataType.ToString();
			// A string constraint that has possible values is labelled as an enumeration; one with
			// none is labelled as free text.
			if (itemValue.DataType == typeof(string)) {
				if (itemValue.PossibleValues.Count == 0)
					line2 = infrastructure.LanguageManager.GetString("FilterConstructor.ConstraintType.String");
				else
					line2 = infrastructure.LanguageManager.GetString("FilterConstructor.ConstraintType.Enum");
			}
			else if ((itemValue.DataType == typeof(short))
				|| (itemValue.DataType == typeof(int))
				|| (itemValue.DataType == typeof(long)))
				line2 = infrastructure.LanguageManager.GetString("FilterConstructor.ConstraintType.Int");
			else if ((itemValue.DataType == typeof(float))
				|| (itemValue.DataType == typeof(double)))
				line2 = infrastructure.LanguageManager.GetString("FilterConstructor.ConstraintType.Float");
			else if (itemValue.DataType == typeof(bool))
				line2 = infrastructure.LanguageManager.GetString("FilterConstructor.ConstraintType.Bool");
			else if (itemValue.DataType == typeof(DateTime))
				line2 = infrastructure.LanguageManager.GetString("FilterConstructor.ConstraintType.DateTime");

			e.Graphics.DrawImage(Designer.Properties.Resources.btn_constraint, e.Bounds.X + 4, e.Bounds.Y + 4, 32, 32);

			Rectangle titleRectangle = new Rectangle(e.Bounds.X + 40, e.Bounds.Y + 4, e.Bounds.Width - 48, 16);
			Rectangle descriptionRectangle = new Rectangle(e.Bounds.X + 40, e.Bounds.Y + 20, e.Bounds.Width - 48, e.Bounds.Height - 20);
			Brush textBrush;

			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
				textBrush = SystemBrushes.HighlightText;
			else
				textBrush = SystemBrushes.ControlText;

			using (Font sFont = new Font(Font, FontStyle.Bold)) {
				using (StringFormat sf = new StringFormat()) {
					sf.Alignment = StringAlignment.Near;
					sf.LineAlignment = StringAlignment.Far;
					sf.FormatFlags = StringFormatFlags.NoWrap;
					sf.Trimming = StringTrimming.EllipsisCharacter;

					e.Graphics.DrawString(itemValue.ConstraintDescription, sFont, textBrush, titleRectangle, sf);

					sf.LineAlignment = StringAlignment.Near;
					e.Graphics.DrawString(line2, Font, textBrush, descriptionRectangle, sf);
				}
			}

			e.DrawFocusRectangle();
		}

		#endregion
		#region Schema

		/// <summary>
		/// Steps through the seven colours and wraps. The index goes -1→0…6 and then back to 0, so
		/// the eighth call returns the first colour again.
		/// </summary>
		private Color GetNextSchemaColor() {
			lastAccessedColor++;

			if (lastAccessedColor > filterSchemaColors.Length - 1)
				lastAccessedColor = 0;

			return filterSchemaColors[lastAccessedColor];
		}

		/// <summary>
		/// Throws away the block tree and builds a new one from the filter model. selectObject is
		/// the FilterLevel or SelectCondition whose block should come out selected; null leaves
		/// nothing selected.
		/// </summary>
		private void CreateFilterSchema(object selectObject) {
			// Resetting here makes the root block always get the first colour, and gives the same
			// tree shape the same colours on every rebuild.
			lastAccessedColor = -1;

			// The root block stands for the whole filter. Its Tag holds the Filter, it has no
			// delete button, and filter_DragOver lets it accept only list-box items.
			FilterVisualiserSelectConditionNode filterControl = new FilterVisualiserSelectConditionNode();
			filterControl.OperatorSymbol = filter.Name;
			filterControl.Tag = filter;
			filterControl.ButtonVisible = false;
			filterControl.ImageList = ilImages;
			filterControl.ImageIndex = 0;
			filterControl.BackgroundColor = GetNextSchemaColor();
			filterControl.Click += new EventHandler(filter_Click);
			filterControl.DragDrop += new DragEventHandler(filter_DragDrop);
			filterControl.DragOver += new DragEventHandler(filter_DragOver);
			filterControl.BeginDrag += new EventHandler(filter_BeginDrag);

			CreateLevelsAndConditions(filter.Levels, filterControl, selectObject);

			filterControl.Dock = DockStyle.Fill;
			// The old blocks are removed only after the new tree is complete.
			pnlFilterSchema.Controls.Clear();
			pnlFilterSchema.Controls.Add(filterControl);

			// Runs after the new tree is attached to pnlFilterSchema, so GetSelectedControl can
			// find the block selected during the build. If nothing was selected, the settings
			// container is hidden.
			ShowSelectedSettings();
		}

		/// <summary>
		/// Builds the blocks recursively. Each level becomes a block with image 1 and a delete
		/// button inside parentNode. Its conditions become blocks inside it, and its child levels
		/// recurse with that block as their parent. Every handler relies on this pairing: a block's
		/// Tag holds its own model object, and its parent block's Tag holds the owning level, or
		/// the Filter for top-level levels.
		/// </summary>
		private void CreateLevelsAndConditions(BindingList<FilterLevel> levels, FilterVisualiserSelectConditionNode parentNode, object selectObject) {
			for (int i = 0; i < levels.Count; i++) {
				FilterLevel actualLevel = levels[i];

				FilterVisualiserSelectConditionNode rootNode = new FilterVisualiserSelectConditionNode();
				rootNode.FriendlyName = GetLogicalOperatorDescription(actualLevel.LogicalOperator);
				rootNode.OperatorSymbol = GetLogicalOperatorFriendlyName(actualLevel.LogicalOperator);
				rootNode.Tag = actualLevel;
				rootNode.ButtonVisible = true;
				rootNode.ImageList = ilImages;
				rootNode.ImageIndex = 1;
				rootNode.BackgroundColor = GetNextSchemaColor();
				rootNode.ButtonClick += new EventHandler(rootNode_ButtonClick);
				rootNode.Click += new EventHandler(rootNode_Click);
				rootNode.DragDrop += new DragEventHandler(rootNode_DragDrop);
				rootNode.DragOver += new DragEventHandler(rootNode_DragOver);
				rootNode.BeginDrag += new EventHandler(rootNode_BeginDrag);
				parentNode.Controls.Add(rootNode);

				// Compared by reference, so only the very object passed to CreateFilterSchema is
				// selected.
				if (actualLevel == selectObject) {
					rootNode.Selected = true;
					OnSelectObjectInSchema(rootNode);
				}

				// WinForms docks controls from the back of the z-order to the front. BringToFront
				// puts each new level in front, so earlier levels stack downward in list order,
				// and the last level, docked Fill, takes the rest of the space. With three levels,
				// the first two dock Top and the third fills.
				if (i == levels.Count - 1)
					rootNode.Dock = DockStyle.Fill;
				else
					rootNode.Dock = DockStyle.Top;

				rootNode.BringToFront();

				if (actualLevel.SelectConditions.Count > 0) {
					// Conditions are added last to first. Controls.Add places each later one
					// further back in the z-order, where Top docking is applied first, so
					// condition 0 ends up topmost.
					for (int j = actualLevel.SelectConditions.Count - 1; j >= 0; j--) {
						SelectCondition actConditon = actualLevel.SelectConditions[j];
						FilterVisualiserSelectCondition conditionControl = new FilterVisualiserSelectCondition();
						conditionControl.Tag = actConditon;
						conditionControl.ImageList = ilImages;
						conditionControl.ImageIndex = 2;
						conditionControl.FriendlyName = actConditon.Constraint.ConstraintDescription;
						// When the value is a string or an int and the constraint lists possible
						// values, the label shown is the description at the value's index in
						// PossibleValues.
						if ((actConditon.Value != null) && ((actConditon.Value.GetType() == typeof(string) || actConditon.Value.GetType() == typeof(int))) && (actConditon.Constraint.PossibleValues.Count > 0))
							conditionControl.OperatorValue = actConditon.Constraint.PossibleValuesDescription[actConditon.Constraint.PossibleValues.IndexOf(actConditon.Value)];
						else {
							// A bool is shown as the localized True or False text, a null value as
							// empty text, and anything else through ToString.
							if ((actConditon.Value != null) && (actConditon.Value.GetType() == typeof(bool)))
								conditionControl.OperatorValue = (bool)actConditon.Value ? infrastructure.LanguageManager.GetString("FilterConstructor.ConditionValue.True"): infrastructure.LanguageManager.GetString("FilterConstructor.ConditionValue.False");
							else
								conditionControl.OperatorValue = actConditon.Value == null ? string.Empty: actConditon.Value.ToString();
						}
						conditionControl.OperatorSymbol = GetSearchOperatorFriendlyName(actConditon.SearchOperator);
						rootNode.Controls.Add(conditionControl);
						conditionControl.Dock = DockStyle.Top;
						conditionControl.ButtonClick += new EventHandler(conditionControl_ButtonClick);
						conditionControl.Click += new EventHandler(conditionControl_Click);
						conditionControl.DragDrop += new DragEventHandler(conditionControl_DragDrop);
						conditionControl.BeginDrag += new EventHandler(conditionControl_BeginDrag);
						conditionControl.DragOver += new DragEventHandler(conditionControl_DragOver);

						if (actConditon == selectObject) {
							conditionControl.Selected = true;
							OnSelectObjectInSchema(conditionControl);
						}
					}
				}

				// Recursion goes exactly as deep as the levels are nested.
				if (actualLevel.ChildLevels.Count > 0) {
					CreateLevelsAndConditions(actualLevel.ChildLevels, rootNode, selectObject);
				}
			}
		}

		#endregion
		#region Schema Events

		#region DragDrop

		/// <summary>
		/// Remembering the block here tells the later DragOver and DragDrop handlers which block is
		/// being moved.
		/// </summary>
		private void conditionControl_BeginDrag(object sender, EventArgs e) {
			draggedObject = sender;
		}

		private void rootNode_BeginDrag(object sender, EventArgs e) {
			draggedObject = sender;
		}

		private void filter_BeginDrag(object sender, EventArgs e) {
			draggedObject = sender;
		}

		/// <summary>
		/// A drop onto a condition acts on the level holding that condition, as
		/// conditionControl_DragDrop shows. List items and other blocks are allowed unless the
		/// checks below reject them.
		/// </summary>
		private void conditionControl_DragOver(object sender, DragEventArgs e) {
			// A level may not be dropped onto a condition that lies inside that level.
			if (IsInsideDraggedObject(sender) || (sender == draggedObject)
				|| ((pnlFilterSchema.Controls.Count > 0) && (sender == pnlFilterSchema.Controls[0])))
				e.Effect = DragDropEffects.None;
			else
				e.Effect = DragDropEffects.Move;
		}

		/// <summary>
		/// Walking up the parents from the target finds the dragged block when the target is one
		/// of its descendants, a move that would make the level its own ancestor.
		/// </summary>
		private bool IsInsideDraggedObject(object target) {
			// The walk starts at the target's parent, so the target itself is not compared;
			// callers compare sender with draggedObject on their own. When a list item is being
			// dragged, draggedObject is never a control, so the walk always returns false.
			Control currentControl = ((Control)target).Parent;
			while (currentControl != null) {
				if (currentControl == draggedObject)
					return true;
				currentControl = currentControl.Parent;
			}
			return false;
		}

		/// <summary>
		/// A level block always accepts operators and fields. It accepts another level block only
		/// if that block is not the target itself, not the root, and not an ancestor of the target.
		/// </summary>
		private void rootNode_DragOver(object sender, DragEventArgs e) {
			if ((draggedObject is EnumLogicalOperator) || (draggedObject is Constraint))
				e.Effect = DragDropEffects.Move;
			else if (draggedObject is FilterVisualiserSelectConditionNode) {
				bool wrongItem = false;
				if ((sender == draggedObject)
					|| ((pnlFilterSchema.Controls.Count > 0) && ((pnlFilterSchema.Controls[0] == sender))))
					wrongItem = true;
				else
					// A level may not be dropped into itself or into any block nested inside it.
					wrongItem = IsInsideDraggedObject(sender);

				if (wrongItem)
					e.Effect = DragDropEffects.None;
				else
					e.Effect = DragDropEffects.Move;
			}
		}

		/// <summary>
		/// The root block accepts only list-box items, so no block can be moved onto it.
		/// </summary>
		private void filter_DragOver(object sender, DragEventArgs e) {
			if ((draggedObject is EnumLogicalOperator) || (draggedObject is Constraint))
				e.Effect = DragDropEffects.Move;
			else
				e.Effect = DragDropEffects.None;
		}

		/// <summary>
		/// Both flags are reset here because the mouse is released over the schema, so the list box
		/// may never get its MouseUp.
		/// </summary>
		private void filter_DragDrop(object sender, DragEventArgs e) {
			operatorsListBoxDragging = false;
			fieldsListBoxDragging = false;

			object selectObject = null;

			if (draggedObject is EnumLogicalOperator) {
				FilterLevel newLevel = new FilterLevel();
				newLevel.ID = GetNextID();
				newLevel.LogicalOperator = (EnumLogicalOperator)draggedObject;
				selectObject = newLevel;
				// With no levels yet, the dropped operator becomes the top level. Otherwise it is
				// nested under the first top-level level, so a drop on the root never adds a
				// second top-level level.
				if (filter.Levels.Count == 0)
					filter.Levels.Add(newLevel);
				else {
					filter.Levels[0].ChildLevels.Add(newLevel);
				}
			}
			else if (draggedObject is Constraint) {
				// A field dropped onto an empty filter gets a new AND level to hold it. Otherwise
				// the condition joins the first top-level level.
				if (filter.Levels.Count == 0) {
					FilterLevel newLevel = new FilterLevel();
					newLevel.ID = GetNextID();
					newLevel.LogicalOperator = EnumLogicalOperator.AND;
					filter.Levels.Add(newLevel);
					
					SelectCondition selectCondition = new SelectCondition();
					selectCondition.ID = GetNextID();
					selectCondition.SearchOperator = EnumSearchOperator.ISEQUAL;
					selectCondition.Constraint = (Constraint)draggedObject;
					// String fields start with LIKE; fields of every other type keep ISEQUAL.
					if (selectCondition.Constraint.DataType == typeof(string))
						selectCondition.SearchOperator = EnumSearchOperator.LIKE;
					selectCondition.Value = FilterManager.GetConditionDefaultValue(selectCondition.Constraint);
					newLevel.SelectConditions.Add(selectCondition);

					selectObject = selectCondition;
				}
				else {
					FilterLevel firstLevel = filter.Levels[0];
					SelectCondition selectCondition = new SelectCondition();
					selectCondition.ID = GetNextID();
					selectCondition.SearchOperator = EnumSearchOperator.ISEQUAL;
					selectCondition.Constraint = (Constraint)draggedObject;
					if (selectCondition.Constraint.DataType == typeof(string))
						selectCondition.SearchOperator = EnumSearchOperator.LIKE;
					selectCondition.Value = FilterManager.GetConditionDefaultValue(selectCondition.Constraint);
					firstLevel.SelectConditions.Add(selectCondition);
					
					selectObject = selectCondition;
				}
			}

			// Rebuilds the diagram and selects the new item, so its editor appears at once.
			CreateFilterSchema(selectObject);
		}

		/// <summary>
		/// A drop on a condition block. sender.Parent.Tag is the level that holds that condition,
		/// so new items and moved blocks go into that level.
		/// </summary>
		private void conditionControl_DragDrop(object sender, DragEventArgs e) {
			operatorsListBoxDragging = false;
			fieldsListBoxDragging = false;

			object selectObject = null;
			
			if (draggedObject is EnumLogicalOperator) {
				FilterLevel newLevel = new FilterLevel();
				newLevel.ID = GetNextID();
				newLevel.LogicalOperator = (EnumLogicalOperator)draggedObject;
				FilterLevel parentLevel = (FilterLevel)((Control)sender).Parent.Tag;
				parentLevel.ChildLevels.Add(newLevel);
				selectObject = newLevel;
			}
			else if (draggedObject is Constraint) {
				SelectCondition selectCondition = new SelectCondition();
				selectCondition.ID = GetNextID();
				selectCondition.SearchOperator = EnumSearchOperator.ISEQUAL;
				selectCondition.Constraint = (Constraint)draggedObject;
				selectObject = selectCondition;
				if (selectCondition.Constraint.DataType == typeof(string)) {
					selectCondition.SearchOperator = EnumSearchOperator.LIKE;
				}
				FilterLevel parentLevel = (FilterLevel)((Control)sender).Parent.Tag;
				parentLevel.SelectConditions.Add(selectCondition);
			}
			else if ((draggedObject is FilterVisualiserSelectConditionNode) && (((Control)draggedObject).Parent.Tag is FilterLevel)) {
				FilterLevel newParentLevel = (FilterLevel)((Control)sender).Parent.Tag;
				FilterLevel oldParentLevel = (FilterLevel)((Control)draggedObject).Parent.Tag;

				oldParentLevel.ChildLevels.Remove((FilterLevel)((Control)draggedObject).Tag);
				newParentLevel.ChildLevels.Add((FilterLevel)((Control)draggedObject).Tag);
			}
			else if (draggedObject is FilterVisualiserSelectCondition) {
				FilterLevel newParentLevel = (FilterLevel)((Control)sender).Parent.Tag;
				FilterLevel oldParentLevel = (FilterLevel)((Control)draggedObject).Parent.Tag;

				oldParentLevel.SelectConditions.Remove((SelectCondition)((Control)draggedObject).Tag);
				newParentLevel.SelectConditions.Add((SelectCondition)((Control)draggedObject).Tag);
			}

			CreateFilterSchema(selectObject);
		}

		/// <summary>
		/// A drop on a level block. Unlike conditionControl_DragDrop, the target level here is the
		/// sender's own Tag.
		/// </summary>
		private void rootNode_DragDrop(object sender, DragEventArgs e) {
			operatorsListBoxDragging = false;
			fieldsListBoxDragging = false;

			object selectObject = null;

			if (draggedObject is EnumLogicalOperator) {
				FilterLevel newLevel = new FilterLevel();
				newLevel.ID = GetNextID();
				newLevel.LogicalOperator = (EnumLogicalOperator)draggedObject;
				FilterLevel parentLevel = (FilterLevel)((Control)sender).Tag;
				parentLevel.ChildLevels.Add(newLevel);
				selectObject = newLevel;
			}
			else if (draggedObject is Constraint) {
				SelectCondition selectCondition = new SelectCondition();
				selectCondition.ID = GetNextID();
				selectCondition.SearchOperator = EnumSearchOperator.ISEQUAL;
				selectCondition.Constraint = (Constraint)draggedObject;
				if (selectCondition.Constraint.DataType == typeof(string)) {
					selectCondition.SearchOperator = EnumSearchOperator.LIKE;
				}
				FilterLevel parentLevel = (FilterLevel)((Control)sender).Tag;
				parentLevel.SelectConditions.Add(selectCondition);
				selectCondition.Value = FilterManager.GetConditionDefaultValue(selectCondition.Constraint);
				selectObject = selectCondition;
			}
			else if ((draggedObject is FilterVisualiserSelectConditionNode) && (((Control)draggedObject).Parent.Tag is FilterLevel)) {
				FilterLevel newParentLevel = (FilterLevel)((Control)sender).Tag;
				FilterLevel oldParentLevel = (FilterLevel)((Control)draggedObject).Parent.Tag;

				oldParentLevel.ChildLevels.Remove((FilterLevel)((Control)draggedObject).Tag);
				newParentLevel.ChildLevels.Add((FilterLevel)((Control)draggedObject).Tag);
			}
			else if (draggedObject is FilterVisualiserSelectCondition) {
				FilterLevel newParentLevel = (FilterLevel)((Control)sender).Tag;
				FilterLevel oldParentLevel = (FilterLevel)((Control)draggedObject).Parent.Tag;

				oldParentLevel.SelectConditions.Remove((SelectCondition)((Control)draggedObject).Tag);
				newParentLevel.SelectConditions.Add((SelectCondition)((Control)draggedObject).Tag);
			}

			CreateFilterSchema(selectObject);
		}

		#endregion DragDrop
		#region ButtonClicks

		/// <summary>
		/// The delete button of a level block. The parent block's Tag shows whether the level is
		/// top-level (filter.Levels) or nested (the parent's ChildLevels). Conditions and child
		/// levels go with it, since they belong to the removed FilterLevel.
		/// </summary>
		private void rootNode_ButtonClick(object sender, EventArgs e) {
			// The wait cursor covers the rebuild, and finally restores it even if the removal or
			// the rebuild throws.
			Cursor.Current = Cursors.WaitCursor;
			try {
				FilterLevel actualLevel = (FilterLevel)((FilterVisualiserSelectConditionNode)sender).Tag;
				BindingList<FilterLevel> levelCollection;
				if (((FilterVisualiserSelectConditionNode)sender).Parent.Tag is Filter)
					levelCollection = filter.Levels;
				else
					levelCollection = ((FilterLevel)((FilterVisualiserSelectConditionNode)sender).Parent.Tag).ChildLevels;

				for (int i = levelCollection.Count - 1; i >= 0; i--) {
					// The level is matched by ID and at most one entry is removed, scanning from
					// the end. If no ID matches, nothing is removed but the schema is still
					// rebuilt.
					if (levelCollection[i].ID == actualLevel.ID) {
						levelCollection.RemoveAt(i);
						break;
					}
				}

				CreateFilterSchema(null);
			}
			finally {
				Cursor.Current = Cursors.Default;
			}
		}

		private void conditionControl_ButtonClick(object sender, EventArgs e) {
			Cursor.Current = Cursors.WaitCursor;
			try {
				// The condition's owning level comes from the parent block's Tag, and the
				// condition is matched by ID, the same way as for levels.
				FilterLevel parentLevel = (FilterLevel)((FilterVisualiserSelectCondition)sender).Parent.Tag;
				int ID = ((SelectCondition)((FilterVisualiserSelectCondition)sender).Tag).ID;

				for (int i = parentLevel.SelectConditions.Count - 1; i >= 0; i--) {
					if (parentLevel.SelectConditions[i].ID == ID) {
						parentLevel.SelectConditions.RemoveAt(i);
						break;
					}
				}

				CreateFilterSchema(null);
			}
			finally {
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion ButtonClicks
		#region Click

		/// <summary>
		/// The argument is not used. ShowSelectedSettings finds the selection itself by searching
		/// for a block whose Selected flag is set, so callers set Selected before calling this.
		/// </summary>
		public void OnSelectObjectInSchema(object selectedObject) {
			ShowSelectedSettings();
		}

		/// <summary>
		/// All three click handlers first clear every Selected flag and then set the sender's, so
		/// one click leaves exactly one block selected.
		/// </summary>
		private void filter_Click(object sender, EventArgs e) {
			ClearSelectionInSchema();

			if (sender is FilterVisualiserSelectCondition) {
				((FilterVisualiserSelectCondition)sender).Selected = true;
				OnSelectObjectInSchema(sender);
			}
			else if (sender is FilterVisualiserSelectConditionNode) {
				((FilterVisualiserSelectConditionNode)sender).Selected = true;
				OnSelectObjectInSchema(sender);
			}
		}

		private void rootNode_Click(object sender, EventArgs e) {
			ClearSelectionInSchema();
			if (sender is FilterVisualiserSelectCondition) {
				((FilterVisualiserSelectCondition)sender).Selected = true;
				OnSelectObjectInSchema(sender);
			}
			else if (sender is FilterVisualiserSelectConditionNode) {
				((FilterVisualiserSelectConditionNode)sender).Selected = true;
				OnSelectObjectInSchema(sender);
			}
		}

		private void conditionControl_Click(object sender, EventArgs e) {
			ClearSelectionInSchema();
			if (sender is FilterVisualiserSelectCondition) {
				((FilterVisualiserSelectCondition)sender).Selected = true;
				OnSelectObjectInSchema(sender);
			}
			else if (sender is FilterVisualiserSelectConditionNode) {
				((FilterVisualiserSelectConditionNode)sender).Selected = true;
				OnSelectObjectInSchema(sender);
			}
		}

		private void ClearSelectionInSchema() {
			ClearCollection(pnlFilterSchema.Controls);
		}

		/// <summary>
		/// Depth-first over every nested control. It also descends into controls that are not
		/// blocks, because a block's children may sit inside them.
		/// </summary>
		private void ClearCollection(Control.ControlCollection collection) {
			for (int i = 0; i <= collection.Count - 1; i++) {
				if (collection[i] is FilterVisualiserSelectCondition)
					((FilterVisualiserSelectCondition)collection[i]).Selected = false;
				else if (collection[i] is FilterVisualiserSelectConditionNode)
					((FilterVisualiserSelectConditionNode)collection[i]).Selected = false;

				if (collection[i].Controls.Count > 0)
					ClearCollection(collection[i].Controls);
			}
		}

		#endregion Click

		#endregion Schema Events
		#region Operators List Box Events

		/// <summary>
		/// Dragging starts on press, using the item that is currently selected; with no selected
		/// item, no drag starts. DoDragDrop does not return until the drop or cancel, and the flag
		/// stops a second drag from starting meanwhile.
		/// </summary>
		private void lbOperators_MouseDown(object sender, MouseEventArgs e) {
			if (lbOperators.SelectedItem == null)
				return;

			if (!operatorsListBoxDragging) {
				operatorsListBoxDragging = true;
				draggedObject = lbOperators.SelectedItem;
				lbOperators.DoDragDrop(draggedObject, DragDropEffects.Move);
			}
		}

		private void lbOperators_MouseUp(object sender, MouseEventArgs e) {
			operatorsListBoxDragging = false;
		}

		#endregion Operators List Box Events
		#region Fields List Box events

		/// <summary>
		/// Returns -1, -2, -3 and so on. Each new level or condition gets a distinct value for the
		/// lifetime of this control, and the delete-button handlers match on these IDs.
		/// </summary>
		private int GetNextID() {
			lastAccessedID--;
			return lastAccessedID;
		}

		/// <summary>
		/// Same scheme as lbOperators_MouseDown, with a Constraint as the dragged item.
		/// </summary>
		private void lbFields_MouseDown(object sender, MouseEventArgs e) {
			if (lbFields.SelectedItem == null)
				return;

			if (!fieldsListBoxDragging) {
				fieldsListBoxDragging = true;
				draggedObject = lbFields.SelectedItem;
				lbFields.DoDragDrop(draggedObject, DragDropEffects.Move);
			}
		}

		private void lbFields_MouseUp(object sender, MouseEventArgs e) {
			fieldsListBoxDragging = false;
		}

		#endregion Fields List Box Events
		#region Filter Settings Panel Events

		/// <summary>
		/// Shows the editor that fits the selected block. The root block gets filter settings
		/// loaded with its name, a level block gets level settings with its operator, and a
		/// condition block gets condition settings bound to its SelectCondition. Each editor is
		/// created, wired and added to the container only once, and the other editors are hidden.
		/// </summary>
		private void ShowSelectedSettings() {
			Control selectedControl = null;

			selectedControl = GetSelectedControl();

			// With nothing selected, the whole container is hidden.
			if ((selectedControl == null)
				|| ((!(selectedControl is FilterVisualiserSelectCondition))
					&& (!(selectedControl is FilterVisualiserSelectConditionNode)))) {
				pnlSettingsContainer.Visible = false;
				return;
			}

			if (selectedControl is FilterVisualiserSelectConditionNode) {
				if (selectedControl.Tag is Filter) {
					if (filterSettingsControl == null) {
						filterSettingsControl = new FilterSettingsControl(infrastructure);
						filterSettingsControl.Dock = DockStyle.Fill;
						filterSettingsControl.OnFilterNameChanged += new EventHandler(filterSettingsControl_OnFilterNameChanged);
						filterSettingsControl.OnClearFilter += new EventHandler(filterSettingsControl_OnClearFilter);
						pnlSettingsContainer.Controls.Add(filterSettingsControl);
					}

					filterSettingsControl.FilterName = ((Filter)selectedControl.Tag).Name;

					if (filterLevelSettingsControl != null)
						filterLevelSettingsControl.Visible = false;
					if (conditionSettingsControl != null)
						conditionSettingsControl.Visible = false;
					filterSettingsControl.Visible = true;
				}
				else if (selectedControl.Tag is FilterLevel) {
					if (filterLevelSettingsControl == null) {
						filterLevelSettingsControl = new FilterLevelSettingsControl(infrastructure);
						filterLevelSettingsControl.Dock = DockStyle.Fill;
						filterLevelSettingsControl.OnOperatorChanged += new EventHandler(filterLevelSettingsControl_OnOperatorChanged);
						filterLevelSettingsControl.OnDeleteOperator += new EventHandler(filterLevelSettingsControl_OnDeleteOperator);
						pnlSettingsContainer.Controls.Add(filterLevelSettingsControl);
					}

					filterLevelSettingsControl.SelectedOperator = ((FilterLevel)selectedControl.Tag).LogicalOperator;

					if (filterSettingsControl != null)
						filterSettingsControl.Visible = false;
					if (conditionSettingsControl != null)
						conditionSettingsControl.Visible = false;
					filterLevelSettingsControl.Visible = true;
				}
			}
			else {
				if (conditionSettingsControl == null) {
					conditionSettingsControl = new ConditionSettingsControl(infrastructure);
					conditionSettingsControl.Dock = DockStyle.Fill;
					conditionSettingsControl.OnDataChanged += new EventHandler(conditionSettingsControl_OnDataChanged);
					conditionSettingsControl.OnConditionDelete += new EventHandler(conditionSettingsControl_OnConditionDelete);
					pnlSettingsContainer.Controls.Add(conditionSettingsControl);
				}

				conditionSettingsControl.SelectCondition = (SelectCondition)selectedControl.Tag;
				
				if (filterSettingsControl != null)
					filterSettingsControl.Visible = false;
				if (filterLevelSettingsControl != null)
					filterLevelSettingsControl.Visible = false;
				conditionSettingsControl.Visible = true;
			} 
			
			pnlSettingsContainer.Visible = true;
		}

		/// <summary>
		/// Removes the selected condition from its parent level by reference, then rebuilds with
		/// nothing selected, which hides the editor.
		/// </summary>
		private void conditionSettingsControl_OnConditionDelete(object sender, EventArgs e) {
			Control selectedControl = GetSelectedControl();

			if ((selectedControl == null)
				|| ((!(selectedControl is FilterVisualiserSelectCondition))
					&& (!(selectedControl is FilterVisualiserSelectConditionNode))))
				return;


			if ((selectedControl is FilterVisualiserSelectCondition) && (selectedControl.Tag is SelectCondition)) {
				FilterLevel parentLevel = (FilterLevel)selectedControl.Parent.Tag;
				parentLevel.SelectConditions.Remove((SelectCondition)selectedControl.Tag);
				CreateFilterSchema(null);
			}
		}

		/// <summary>
		/// Relabels the selected condition block in place without a rebuild, so the selection and
		/// the editor stay put. When the value is null, the value label is left unchanged. Here the
		/// possible-values lookup applies only to string values.
		/// </summary>
		private void conditionSettingsControl_OnDataChanged(object sender, EventArgs e) {
			Control selectedControl = GetSelectedControl();

			if ((selectedControl == null)
				|| ((!(selectedControl is FilterVisualiserSelectCondition))
					&& (!(selectedControl is FilterVisualiserSelectConditionNode))))
				return;

			if ((selectedControl is FilterVisualiserSelectCondition) && (selectedControl.Tag is SelectCondition)) {
				((FilterVisualiserSelectCondition)selectedControl).FriendlyName = conditionSettingsControl.SelectCondition.Constraint.ConstraintDescription;
				SelectCondition actConditon = (SelectCondition)selectedControl.Tag;
				if (conditionSettingsControl.SelectCondition.Value != null) {
					if ((actConditon.Value != null) && ((actConditon.Value.GetType() == typeof(string))) && (actConditon.Constraint.PossibleValues.Count > 0))
						((FilterVisualiserSelectCondition)selectedControl).OperatorValue = actConditon.Constraint.PossibleValuesDescription[actConditon.Constraint.PossibleValues.IndexOf(actConditon.Value)];
					else {
						if (conditionSettingsControl.SelectCondition.Value.GetType() == typeof(bool))
							((FilterVisualiserSelectCondition)selectedControl).OperatorValue = (bool)conditionSettingsControl.SelectCondition.Value ? infrastructure.LanguageManager.GetString("FilterConstructor.ConditionValue.True"): infrastructure.LanguageManager.GetString("FilterConstructor.ConditionValue.False");
						else
							((FilterVisualiserSelectCondition)selectedControl).OperatorValue = conditionSettingsControl.SelectCondition.Value.ToString();
					}
				}

				((FilterVisualiserSelectCondition)selectedControl).OperatorSymbol = GetSearchOperatorFriendlyName(conditionSettingsControl.SelectCondition.SearchOperator);
			}
		}

		/// <summary>
		/// A nested level is removed from its parent's ChildLevels. For a top-level level, whose
		/// parent block holds the Filter, every top-level level of the filter is cleared.
		/// </summary>
		private void filterLevelSettingsControl_OnDeleteOperator(object sender, EventArgs e) {
			Control selectedControl = GetSelectedControl();

			if ((selectedControl == null)
				|| ((!(selectedControl is FilterVisualiserSelectCondition))
					&& (!(selectedControl is FilterVisualiserSelectConditionNode))))
				return;


			if ((selectedControl is FilterVisualiserSelectConditionNode) && (selectedControl.Tag is FilterLevel)) {
				if (selectedControl.Parent.Tag is FilterLevel) {
					FilterLevel actualLevel = (FilterLevel)selectedControl.Tag;
					((FilterLevel)((FilterVisualiserSelectConditionNode)selectedControl).Parent.Tag).ChildLevels.Remove(actualLevel);
				}
				else
					((Filter)selectedControl.Parent.Tag).Levels.Clear();

				CreateFilterSchema(null);
			}
		}

		/// <summary>
		/// Acts only when the root block is selected. Clearing Levels removes every level and, with
		/// them, every condition.
		/// </summary>
		private void filterSettingsControl_OnClearFilter(object sender, EventArgs e) {
			Control selectedControl = GetSelectedControl();

			if ((selectedControl == null)
				|| ((!(selectedControl is FilterVisualiserSelectCondition))
					&& (!(selectedControl is FilterVisualiserSelectConditionNode))))
				return;

			if ((selectedControl is FilterVisualiserSelectConditionNode) && (selectedControl.Tag is Filter)) {
				((Filter)selectedControl.Tag).Levels.Clear();
				CreateFilterSchema(null);
			}
		}

		/// <summary>
		/// Writes the chosen operator back into the level and relabels its block in place, without
		/// a rebuild.
		/// </summary>
		private void filterLevelSettingsControl_OnOperatorChanged(object sender, EventArgs e) {
			Control selectedControl = GetSelectedControl();

			if ((selectedControl == null)
				|| ((!(selectedControl is FilterVisualiserSelectCondition))
					&& (!(selectedControl is FilterVisualiserSelectConditionNode))))
				return;

			if ((selectedControl is FilterVisualiserSelectConditionNode) && (selectedControl.Tag is FilterLevel)) {
				((FilterLevel)selectedControl.Tag).LogicalOperator = filterLevelSettingsControl.SelectedOperator;
				((FilterVisualiserSelectConditionNode)selectedControl).FriendlyName = GetLogicalOperatorDescription(((FilterLevel)selectedControl.Tag).LogicalOperator);
				((FilterVisualiserSelectConditionNode)selectedControl).OperatorSymbol = GetLogicalOperatorFriendlyName(((FilterLevel)selectedControl.Tag).LogicalOperator);
			}
		}

		/// <summary>
		/// Keeps the filter's name and the root block's label in step. If nothing is selected, the
		/// container is hidden instead.
		/// </summary>
		private void filterSettingsControl_OnFilterNameChanged(object sender, EventArgs e) {
			Control selectedControl = GetSelectedControl();

			if ((selectedControl == null)
				|| ((!(selectedControl is FilterVisualiserSelectCondition))
					&& (!(selectedControl is FilterVisualiserSelectConditionNode)))) {
				pnlSettingsContainer.Visible = false;
				return;
			}

			if ((selectedControl is FilterVisualiserSelectConditionNode) && (selectedControl.Tag is Filter)) {
				((Filter)selectedControl.Tag).Name = filterSettingsControl.FilterName;
				((FilterVisualiserSelectConditionNode)selectedControl).OperatorSymbol = filterSettingsControl.FilterName;
			}
		}

		#endregion Filter Settings Panel Events
		#region Common Methods

		private Control GetSelectedControl() {
			return GetSelectedControlInCollection(pnlFilterSchema.Controls);
		}

		/// <summary>
		/// Searches pre-order and depth-first: a block is tested before its children, and the first
		/// selected block found is returned. Returns null when no block is selected.
		/// </summary>
		private Control GetSelectedControlInCollection(Control.ControlCollection collection) {
			foreach (Control actualControl in collection) {
				if (actualControl is FilterVisualiserSelectCondition) {
					if (((FilterVisualiserSelectCondition)actualControl).Selected)
						return actualControl;
				}
				if (actualControl is FilterVisualiserSelectConditionNode) {
					if (((FilterVisualiserSelectConditionNode)actualControl).Selected)
						return actualControl;
				}

				if (actualControl.Controls.Count > 0) {
					Control retVal = GetSelectedControlInCollection(actualControl.Controls);
					if (retVal != null)
						return retVal;
				}
			}

			return null;
		}
		#endregion Common Methods
		#region Settings Panel painting

		private void pnlSettings_Paint(object sender, PaintEventArgs e) {
			// Angle 90 fills from ControlLightLight at the top to ControlLight at the bottom, the
			// same colours and angle the header panels use.
			using (LinearGradientBrush brush = new LinearGradientBrush(pnlSettings.ClientRectangle, SystemColors.ControlLightLight, SystemColors.ControlLight, 90f)) {
				e.Graphics.FillRectangle(brush, pnlSettings.ClientRectangle);
			}
		}

		/// <summary>
		/// The gradient is computed over the whole client area. Without invalidating everything, a
		/// resize would repaint only the newly exposed strips, and those would no longer match the
		/// rest.
		/// </summary>
		private void pnlSettings_Resize(object sender, EventArgs e) {
			pnlSettings.Invalidate();
		}

		#endregion Settings Panel painting
	}
}
