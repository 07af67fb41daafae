/*
 * Shows a property's text values as a checked list in which checked items are the refinements of
 * the selectable property being edited, and it writes each check change back to that property.
 * CodebookEdit must be set first, since its setter localizes the captions and every handler reads
 * through it. ShowData rebuilds the list from the model with handlers muted. After that, checking
 * or unchecking adds or removes refinements, raises OnDataChanged and calls
 * codebookEdit.DataChanged. The default button toggles the selected value as default, and the add
 * button or Insert key creates a new value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Modules.PropertiesForSelectionSettings {
	public partial class ValueListSelectablePropertySettings : UserControl, IProductSelectablePropertyInterface {
		/// <summary>
		/// While true, lbValues_ItemCheck returns at once, so ShowData can check items without
		/// adding duplicate refinements.
		/// </summary>
		bool disableEvents = false;


		public ValueListSelectablePropertySettings() {
			InitializeComponent();
		}


		public event EventHandler OnDataChanged;


		private void UpdateGUI() {
			lblValue.Text = codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Value);
			lbValues.CheckOnClick = false;
			btnSetDefault.Text = codebookEdit.Infrastructure.LanguageManager.GetString(2346);
			cbSelectDeselect.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3590);
			cbInvert.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3589);
			toolTip.SetToolTip(cbSelectDeselect, InstanceInfo.Infrastructure.LanguageManager.GetString(3592));
			toolTip.SetToolTip(cbInvert, InstanceInfo.Infrastructure.LanguageManager.GetString(3591));
			InstanceInfo.Infrastructure.LanguageManager.LocalizeControl(this);
		}


		/// <summary>
		/// Setting this reruns UpdateGUI.
		/// </summary>
		ProductsCodebookEdit codebookEdit;
		public ProductsCodebookEdit CodebookEdit {
			get { return codebookEdit; }
			set {
				codebookEdit = value;
				UpdateGUI();
			}
		}

		public EnumPropertyType PropertyType {
			get { return EnumPropertyType.VALUELIST; }
		}

		public void ShowData() {
			disableEvents = true;
			ulPropertyName.Text = codebookEdit.Infrastructure.LanguageManager.GetString(812);

			lbValues.BeginUpdate();
			try {
				lbValues.Items.Clear();
				// Items are the PropertyTextValue objects themselves; lbValues_Format supplies
				// their display text.
				if (codebookEdit.ActualObjectSelectableProperty != null) for (int i = 0; i <= codebookEdit.ActualObjectSelectableProperty.Property.PropertyTextValues.Count - 1; i++) lbValues.Items.Add(codebookEdit.ActualObjectSelectableProperty.Property.PropertyTextValues[i]);

				if (codebookEdit.ActualObjectSelectableProperty != null) {
					lbValues.Enabled = lblValue.Enabled = true;
					for (int i = 0; i <= lbValues.Items.Count - 1; i++) {
						// An item is checked when any refinement's value has the same PrimaryKey.
						for (int j = 0; j <= codebookEdit.ActualObjectSelectableProperty.ProductPropertyTextValueRefinements.Count - 1; j++) {
							if (codebookEdit.ActualObjectSelectableProperty.ProductPropertyTextValueRefinements[j].PropertyTextValue.PrimaryKey == ((PropertyTextValue)(lbValues.Items[i])).PrimaryKey) {
								lbValues.SetItemChecked(i, true);
								break;
							}
						}
					}
				}
			} finally {
				lbValues.EndUpdate();
			}
			disableEvents = false;
		}

		/// <summary>
		/// Shows the value's text in the selected language, or string 73 when that language has
		/// none. A checked item that matches Default_PropertyTextValue is wrapped with format
		/// string 2345.
		/// </summary>
		private void lbValues_Format(object sender, ListControlConvertEventArgs e) {
			PropertyTextValue PropertyTextValue = (PropertyTextValue)e.ListItem;
			int LanguageID = codebookEdit.GetSelectedLanguageID();
			e.Value = codebookEdit.Infrastructure.LanguageManager.GetString(73);
			for (int i = 0; i <= PropertyTextValue.PropertyTextValueLangAttrss.Count - 1; i++) {
				if (PropertyTextValue.PropertyTextValueLangAttrss[i].IDLanguage == LanguageID) {
					e.Value = PropertyTextValue.PropertyTextValueLangAttrss[i].Value;
					break;
				}
			}
			for (int i = 0; i <= lbValues.Items.Count - 1; i++) {
				if (codebookEdit.ActualObjectSelectableProperty.Default_PropertyTextValue != null) {
					// Only the item with this value's key matters, and the default mark is applied
					// only if it is checked.
					if (PropertyTextValue.PrimaryKey == ((PropertyTextValue)(lbValues.Items[i])).PrimaryKey && lbValues.GetItemChecked(i)) {
						if (PropertyTextValue.Compare(codebookEdit.ActualObjectSelectableProperty.Default_PropertyTextValue)) e.Value = string.Format(codebookEdit.Infrastructure.LanguageManager.GetString(2345), e.Value);
						return;
					}
				}
			}
		}

		private void UpdateButtons() {
			// String 2347 is shown when the selected item is checked and is the default, otherwise
			// 2346.
			if (lbValues.SelectedItem != null && lbValues.GetItemChecked(lbValues.SelectedIndex) && codebookEdit.ActualObjectSelectableProperty.Default_PropertyTextValue != null && (lbValues.SelectedItem as PropertyTextValue).Compare(codebookEdit.ActualObjectSelectableProperty.Default_PropertyTextValue)) {
				btnSetDefault.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2347);
			} else {
				btnSetDefault.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(2346);
			}
		}

		/// <summary>
		/// Vrací index vybrané hodnoty v lbValues odpovídající indexu Refinement při selekci itemIndex
		/// </summary>
		private int getIndexOfSelectedValue(int itemIndex) {
			// ItemCheck fires before the new state is applied, so this counts only the checked
			// items above itemIndex, which gives the new refinement's position. Example: with
			// items 1 and 3 checked, checking item 4 counts indexes 0 to 3 and returns 2.
			int result = 0;
			for (int i = 0; i < Math.Min(lbValues.Items.Count, itemIndex); i++) {
				if (lbValues.GetItemChecked(i))
					result++;
			}
			return result;
		}

		private void lbValues_ItemCheck(object sender, ItemCheckEventArgs e) {
			if (disableEvents) return;

			if (e.NewValue == CheckState.Checked) {
				int RefinementID = getIndexOfSelectedValue(e.Index);
				codebookEdit.ActualObjectSelectableProperty.AddProductPropertyTextValueRefinement((PropertyTextValue)lbValues.Items[e.Index], RefinementID);
			} else {
				// Removes only the first refinement whose value key matches the unchecked item.
				for (int i = 0; i <= codebookEdit.ActualObjectSelectableProperty.ProductPropertyTextValueRefinements.Count - 1; i++) {
					if (codebookEdit.ActualObjectSelectableProperty.ProductPropertyTextValueRefinements[i].PropertyTextValue.PrimaryKey == ((PropertyTextValue)(lbValues.Items[e.Index])).PrimaryKey) {
						codebookEdit.ActualObjectSelectableProperty.ProductPropertyTextValueRefinements.Remove(i);
						break;
					}
				}
			}
			if (OnDataChanged != null) OnDataChanged(this, EventArgs.Empty);
			codebookEdit.DataChanged();
		}

		private void btnSetDefault_Click(object sender, EventArgs e) {
			if (lbValues.SelectedItem != null) {
				PropertyTextValue V = lbValues.SelectedItem as PropertyTextValue;
				// Clicking on the current default clears it, and any other selection becomes the
				// default.
				if (codebookEdit.ActualObjectSelectableProperty.DefaultPropertyTextValue != null && codebookEdit.ActualObjectSelectableProperty.DefaultPropertyTextValue.Compare(V)) {
					codebookEdit.ActualObjectSelectableProperty.DefaultPropertyTextValue = null;
				} else {
					codebookEdit.ActualObjectSelectableProperty.DefaultPropertyTextValue = V;
				}
				// Rebuilding reruns Format, so the default mark moves to the new item.
				ShowData();
			}
			codebookEdit.DataChanged();
		}

		private void lbValues_SelectedIndexChanged(object sender, EventArgs e) {
			UpdateButtons();
		}

		private void cbSelectDeselect_CheckedChanged(object sender, EventArgs e) {
			try {
				for (int i = 0; i < lbValues.Items.Count; i++) {
					// Each SetItemChecked raises lbValues_ItemCheck, so refinements are added or
					// removed item by item. Exceptions are logged with the checkbox caption
					// instead of propagating.
					lbValues.SetItemChecked(i, cbSelectDeselect.Checked);
				}
			} catch(Exception exc) {
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure, cbSelectDeselect.Text);
			}
		}

		private void cbInvert_CheckedChanged(object sender, EventArgs e) {
			try {
				for (int i = 0; i < lbValues.Items.Count; i++) {
					// Flips every item on each toggle whatever cbInvert's own state is, and each
					// flip goes through lbValues_ItemCheck.
					lbValues.SetItemChecked(i, !lbValues.GetItemChecked(i));
				}
			} catch (Exception exc) {
				ProtocolSender.Instance.LogException(exc, InstanceInfo.Infrastructure, cbInvert.Text);
			}
		}

		private void btnAddValue_Click(object sender, EventArgs e) {
			addPropertyValue();
		}

		private void addPropertyValue() {
			string InputQueryWindowCaption = codebookEdit.Infrastructure.LanguageManager.GetString("ValueListSelectablePropertySettings.AddNewValueQuery.WindowCaption");
			string InputQueryPanelCaption = codebookEdit.Infrastructure.LanguageManager.GetString("ValueListSelectablePropertySettings.AddNewValueQuery.PanelCaption");
			string InputQueryEditCaption = codebookEdit.Infrastructure.LanguageManager.GetString("ValueListSelectablePropertySettings.AddNewValueQuery.EditCaption");
			string InputQueryOKButtonCaption = codebookEdit.Infrastructure.LanguageManager.GetString(844);
			string ResultText;
			Quaretix.InShop.BusinessLayer.Property Prop = codebookEdit.ActualObjectSelectableProperty.Property;

			// Both captions are format strings that take the property name.
			InputQueryPanelCaption = string.Format(InputQueryPanelCaption, Prop.Name);
			InputQueryEditCaption = string.Format(InputQueryEditCaption, Prop.Name);
			// InputQuery returns true and fills ResultText only when the user confirms.
			if(InputQuery.Show(InputQueryWindowCaption, InputQueryPanelCaption, InputQueryPanelCaption, 
				InputQueryEditCaption, InputQueryOKButtonCaption, codebookEdit.Infrastructure, out ResultText)) {
				PropertyTextValue PTV = Prop.AddNewPropertyTextValueToProperty();
				// The new value's text is stored only in the currently selected language.
				PropertyTextValueLangAttrs PTVL = PTV.AddNewLangTextValue(codebookEdit.Infrastructure.BusinessCore.GetLanguage(codebookEdit.GetSelectedLanguageID()));
				PTVL.Value = ResultText;
				// The property is saved before the list changes.
				Prop.Save();
				int newIndex = lbValues.Items.Add(PTV);
				// Checking the new item raises lbValues_ItemCheck, which adds it as a refinement
				// and reports the change.
				lbValues.SetItemChecked(newIndex, true);
			}
		}

		private void lbValues_KeyDown(object sender, KeyEventArgs e) {
			if(e.KeyCode == Keys.Insert) {
				addPropertyValue();
			}
		}
	}
}
