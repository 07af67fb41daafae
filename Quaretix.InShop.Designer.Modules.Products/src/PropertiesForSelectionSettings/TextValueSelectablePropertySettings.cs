/*
 * Edits the default text value of a string-typed selectable product property, in the language
 * selected in the codebook editor. The host sets CodebookEdit, which localizes the value label,
 * then calls ShowData to load the text or disable the inputs. On leaving the box, the trimmed text
 * is written into the matching language entry, creating missing entries, and the change is
 * reported.
 */
using System;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;

namespace Quaretix.InShop.Designer.Modules.PropertiesForSelectionSettings
{
	public class TextValueSelectablePropertySettings : UserControl, IProductSelectablePropertyInterface
	{
		private ProductsCodebookEdit codebookEdit;
		private Label lblValue;
		private Quaretix.InShop.Designer.GUI.Components.UnderlineLabel ulPropertyName;
		private TextBox tbValue;
		private System.ComponentModel.IContainer components = null;

		public TextValueSelectablePropertySettings()
		{
			InitializeComponent();
		}

		#region IProductSelectablePropertyInterface Members

		private void UpdateGUI()
		{
			lblValue.Text = this.codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Value);
		}

		public ProductsCodebookEdit CodebookEdit 
		{
			get { return this.codebookEdit; }
			// Expects a non-null editor, because UpdateGUI reads its Infrastructure immediately to
			// translate the value label.
			set
			{
				this.codebookEdit = value;
				this.UpdateGUI();
			}
		}

		public EnumPropertyType PropertyType
		{
			// Always STRING, so this control serves only text properties.
			get { return EnumPropertyType.STRING; }
		}

		public void ShowData()
		{
			this.ulPropertyName.Text = this.codebookEdit.Infrastructure.LanguageManager.GetString(MultiLanguageString.id_Property_Name);

			// Without an active selectable property, the label and box are disabled and the box
			// keeps its previous text.
			if (this.codebookEdit.ActualObjectSelectableProperty != null)
			{
				lblValue.Enabled = tbValue.Enabled = true;

				// With no refinement on the selectable property, the text comes from the
				// underlying property's own default value; otherwise it comes from the selectable
				// property's default value.
				if (this.codebookEdit.ActualObjectSelectableProperty.DefaultProductPropertyTextValueRefinement == null)
				{
					// The loop does not stop at a match, so if several entries share the selected
					// language, the last one wins; with no match, the box is cleared.
					bool found = false;
					if (this.codebookEdit.ActualObjectSelectableProperty.Property.DefaultPropertyTextValue != null)
						for (int i = 0; i <= this.codebookEdit.ActualObjectSelectableProperty.Property.DefaultPropertyTextValue.PropertyTextValueLangAttrss.Count - 1; i++)
							if (this.codebookEdit.ActualObjectSelectableProperty.Property.DefaultPropertyTextValue.PropertyTextValueLangAttrss[i].Language.IDLanguage == this.codebookEdit.GetSelectedLanguageID())
							{
								found = true;
								this.tbValue.Text = this.codebookEdit.ActualObjectSelectableProperty.Property.DefaultPropertyTextValue.PropertyTextValueLangAttrss[i].Value;
							}

					if (!found)
						this.tbValue.Text = string.Empty;
				}
				else
				{
					bool found = false;
					for (int i = 0; i <= this.codebookEdit.ActualObjectSelectableProperty.DefaultPropertyTextValue.PropertyTextValueLangAttrss.Count - 1; i++)
						if (this.codebookEdit.ActualObjectSelectableProperty.DefaultPropertyTextValue.PropertyTextValueLangAttrss[i].Language.IDLanguage == this.codebookEdit.GetSelectedLanguageID())
						{
							found = true;
							this.tbValue.Text = this.codebookEdit.ActualObjectSelectableProperty.DefaultPropertyTextValue.PropertyTextValueLangAttrss[i].Value;
						}

					if (!found)
						this.tbValue.Text = string.Empty;
				}
			}
			else
				lblValue.Enabled = tbValue.Enabled = false;
		}

		#endregion

		#region events

		public event EventHandler OnDataChanged;

		private void tbValue_Leave(object sender, EventArgs e)
		{
			try
			{
				// Trimming happens before the comparison below, so only trimmed text is ever
				// stored.
				this.tbValue.Text = this.tbValue.Text.Trim();

				PropertyTextValueLangAttrs actual = null;
				if (this.codebookEdit == null || this.codebookEdit.ActualObjectSelectableProperty == null)
				{
					return;
				}

				if (this.codebookEdit.ActualObjectSelectableProperty.DefaultPropertyTextValue == null)
				{
					// When no default value exists yet, one is created along with an entry for the
					// selected language, and the search loop is skipped.
					ProductPropertyTextValueRefinement val = this.codebookEdit.ActualObjectSelectableProperty.AddNewDefaultTextValue();
					actual = val.PropertyTextValue.AddNewLangTextValue(this.codebookEdit.Infrastructure.BusinessCore.GetLanguage(this.codebookEdit.GetSelectedLanguageID()));
				}
				else
				{
					// Unlike the loops in ShowData, this takes the first entry whose language
					// matches.
					for (int i = 0; i <= this.codebookEdit.ActualObjectSelectableProperty.DefaultPropertyTextValue.PropertyTextValueLangAttrss.Count - 1; i++)
						if (this.codebookEdit.ActualObjectSelectableProperty.DefaultPropertyTextValue.PropertyTextValueLangAttrss[i].IDLanguage == this.codebookEdit.GetSelectedLanguageID())
						{
							actual = this.codebookEdit.ActualObjectSelectableProperty.DefaultPropertyTextValue.PropertyTextValueLangAttrss[i];
							break;
						}
				}

				//Jestlize neexistuje value v defaultnim jazyce => vytvorime ji
				if (actual == null)
					actual = this.codebookEdit.ActualObjectSelectableProperty.DefaultPropertyTextValue.AddNewLangTextValue(this.codebookEdit.Infrastructure.BusinessCore.GetLanguage(this.codebookEdit.GetSelectedLanguageID()));

				if (actual != null)
				{
					// Nothing is raised when the text is unchanged. Otherwise listeners are
					// notified before the editor is marked changed, and ShowData reloads the
					// stored value into the box.
					if (actual.Value != this.tbValue.Text)
					{
						actual.Value = this.tbValue.Text;
						if (this.OnDataChanged != null)
							this.OnDataChanged(this, EventArgs.Empty);
						this.codebookEdit.DataChanged();
						this.ShowData();
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure is logged and swallowed, so leaving the box never throws an
				// exception to the form.
				ProtocolSender.Instance.LogException(ex, InstanceInfo.Infrastructure);
			}
		}


		private void tbValue_TextChanged(object sender, EventArgs e)
		{
			// Every keystroke marks the editor changed, although the value itself is stored only
			// on Leave.
			this.codebookEdit.DataChanged();
		}

		#endregion

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Besides layout, this wires up the box's Leave and TextChanged handlers, which carry
		/// edits back to the editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblValue = new System.Windows.Forms.Label();
			this.ulPropertyName = new Quaretix.InShop.Designer.GUI.Components.UnderlineLabel();
			this.tbValue = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// lblValue
			// 
			this.lblValue.AutoSize = true;
			this.lblValue.Location = new System.Drawing.Point(18, 36);
			this.lblValue.Name = "lblValue";
			this.lblValue.Size = new System.Drawing.Size(91, 13);
			this.lblValue.TabIndex = 24;
			this.lblValue.Text = "Implicitni hodnota";
			// 
			// ulPropertyName
			// 
			this.ulPropertyName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.ulPropertyName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.ulPropertyName.GradientEndColor = System.Drawing.Color.Transparent;
			this.ulPropertyName.GradientHeight = 1;
			this.ulPropertyName.GradientLength = 80;
			this.ulPropertyName.GradientStartColor = System.Drawing.SystemColors.ControlDark;
			this.ulPropertyName.LineStartLeft = 0;
			this.ulPropertyName.LineStartTop = 14;
			this.ulPropertyName.Location = new System.Drawing.Point(9, 9);
			this.ulPropertyName.Name = "ulPropertyName";
			this.ulPropertyName.Size = new System.Drawing.Size(396, 15);
			this.ulPropertyName.TabIndex = 23;
			this.ulPropertyName.Text = "Property name";
			// 
			// tbValue
			// 
			this.tbValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.tbValue.Location = new System.Drawing.Point(21, 51);
			this.tbValue.Name = "tbValue";
			this.tbValue.Size = new System.Drawing.Size(375, 21);
			this.tbValue.TabIndex = 25;
			this.tbValue.Leave += new System.EventHandler(this.tbValue_Leave);
			this.tbValue.TextChanged += new System.EventHandler(this.tbValue_TextChanged);
			// 
			// TextValueSelectablePropertySettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tbValue);
			this.Controls.Add(this.lblValue);
			this.Controls.Add(this.ulPropertyName);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.Name = "TextValueSelectablePropertySettings";
			this.Size = new System.Drawing.Size(418, 241);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
