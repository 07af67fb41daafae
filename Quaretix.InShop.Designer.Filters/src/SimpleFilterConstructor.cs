/*
 * Edits a filter's name and the logical operator of its first level, and hands that level's
 * conditions to a grid. The constructor gives an empty filter an AND level, localizes the texts
 * and fills the operator list, then loads the name and operator and finally initializes the grid
 * with the module's constraints. Changes are written straight into the passed Filter, each only
 * when the value differs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.Properties;
using Quaretix.InShop.Designer.SettingControls;

namespace Quaretix.InShop.Designer {
	/// <summary>
	/// Jednoduchy konstruktor filtru: jedna uroven podminek (Levels[0]) v tabulce, jeji logicky
	/// operator a nazev filtru. Slozitejsi filtry (s vnorenymi urovnemi) edituje FilterConstructor.
	/// </summary>
	public partial class SimpleFilterConstructor : UserControl, IFilterConstructor {
		#region Fields

		private DesignerInfrastructure infrastructure;

		private Guid moduleID;

		private Filter filter;

		private FilterManager filterManager;

		#endregion
		#region Properties

		public UserControl Control {
			get { return this; }
		}

		public Filter Filter {
			get { return filter; }
		}

		/// <summary>
		/// Jedina uroven, kterou jednoduchy konstruktor edituje
		/// </summary>
		public FilterLevel RootLevel {
			// Throws if Levels is empty; the constructor adds a level first, so this holds unless
			// the level is removed later.
			get { return filter.Levels[0]; }
		}

		#endregion
		#region Constructor

		public SimpleFilterConstructor(DesignerInfrastructure infrastructure, Guid moduleID, Filter filter) {
			InitializeComponent();

			this.infrastructure = infrastructure;
			this.moduleID = moduleID;
			this.filter = filter;

			filterManager = new FilterManager(infrastructure);

			// prazdny filtr dostane korenovou uroven AND, do ktere se pridavaji podminky
			if (filter.Levels.Count == 0) {
				FilterLevel level = new FilterLevel();
				level.LogicalOperator = EnumLogicalOperator.AND;
				filter.Levels.Add(level);
			}

			// Must come before the selection below, because it fills the operator list; selecting
			// in an empty list selects nothing.
			UpdateGUI();

			// Setting these raises TextChanged and SelectedIndexChanged, but the values already
			// match the filter, so the handlers write nothing back.
			txName.Text = filter.Name;
			cbRootLevel.SelectedItem = RootLevel.LogicalOperator;

			// The grid receives RootLevel itself together with the constraints returned for this
			// module.
			fcgConditions.InititalizeConditions(RootLevel, infrastructure, filterManager.GetConstraints(moduleID));
		}

		#endregion
		#region GUI

		private void UpdateGUI() {
			// LocalizeControl runs first, and the explicit texts below overwrite what it set for
			// the same controls.
			infrastructure.LanguageManager.LocalizeControl(this);

			tpFilterSchema.Text = " " + infrastructure.LanguageManager.GetString("SimpleFilterConstructor.tpFilterSchema");
			lblRootLevel.Text = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.lblRootLevel");
			lblProperty.Text = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.lblProperty");
			lblOperator.Text = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.lblOperator");
			lblValue.Text = infrastructure.LanguageManager.GetString("SimpleFilterConstructor.lblValue");
			mkToolTip1.SetToolTip(txName, infrastructure.LanguageManager.GetString("SimpleFilterConstructor.txName.ToolTip"));
			mkToolTip1.SetToolTip(cbRootLevel, infrastructure.LanguageManager.GetString("SimpleFilterConstructor.cbRootLevel.ToolTip"));

			// Poradi AND, NAND, OR, NOR odpovida obrazkum v cbRootLevel_NeedBitmap
			cbRootLevel.BeginUpdate();
			try {
				// Cleared first, so calling this again does not duplicate the operators.
				cbRootLevel.Items.Clear();
				cbRootLevel.Items.Add(EnumLogicalOperator.AND);
				cbRootLevel.Items.Add(EnumLogicalOperator.NAND);
				cbRootLevel.Items.Add(EnumLogicalOperator.OR);
				cbRootLevel.Items.Add(EnumLogicalOperator.NOR);
			}
			finally {
				cbRootLevel.EndUpdate();
			}

			ThemeColorManager.ThemeForm(this);
		}

		private void cbRootLevel_Format(object sender, ListControlConvertEventArgs e) {
			// Assumes every item is an EnumLogicalOperator, which UpdateGUI guarantees.
			e.Value = FilterManager.GetLogicalOperatorFriendlyName((EnumLogicalOperator)e.ListItem, infrastructure);
		}

		private void cbRootLevel_NeedBitmap(object sender, int index, object listItem, ref Image image) {
			// Chosen by value, not by index; AND and any unlisted operator get the AND icon.
			switch ((EnumLogicalOperator)listItem) {
				case EnumLogicalOperator.NAND:
					image = Resources.btn_nand_16;
					break;
				case EnumLogicalOperator.OR:
					image = Resources.btn_or_16;
					break;
				case EnumLogicalOperator.NOR:
					image = Resources.btn_nor_16;
					break;
				default:
					image = Resources.btn_and_16;
					break;
			}
		}

		private void cbRootLevel_SelectedIndexChanged(object sender, EventArgs e) {
			// An empty selection leaves the operator unchanged.
			if (cbRootLevel.SelectedItem != null && RootLevel.LogicalOperator != (EnumLogicalOperator)cbRootLevel.SelectedItem)
				RootLevel.LogicalOperator = (EnumLogicalOperator)cbRootLevel.SelectedItem;
		}

		private void txName_TextChanged(object sender, EventArgs e) {
			// The designer limits typed names to 95 characters.
			if (filter.Name != txName.Text)
				filter.Name = txName.Text;
		}

		#endregion
	}
}
