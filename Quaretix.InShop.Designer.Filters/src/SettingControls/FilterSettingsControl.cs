/*
 * A filter-settings strip for the designer, with a text box for the filter's name and a button
 * that asks to remove the filter. It does not act on either itself: name edits and button clicks
 * are passed on through its two events, and the owner reads the name back through FilterName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.SettingControls {
	public class FilterSettingsControl : UserControl {
		#region Designer
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

	    /// <summary>
	    /// The 70-pixel left padding leaves room to the left of the name box. The anchors let the
	    /// box stretch with the control's width and keep the delete button on the right edge.
	    /// </summary>
	    private void InitializeComponent() {
			this.leName = new Quaretix.InShop.Designer.GUI.Components.AVLabeledEdit();
			this.btnDelete = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// leName
			// 
			this.leName.AcceptsReturn = true;
			this.leName.AcceptsTab = true;
			this.leName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.leName.LabelFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.leName.LabelPosition = Quaretix.InShop.Designer.GUI.Components.LabelPosition.Above;
			this.leName.LabelSpacing = 8;
			this.leName.LabelText = "Nazev filtru";
			this.leName.Location = new System.Drawing.Point(70, 0);
			this.leName.MaxLength = 95;
			this.leName.Name = "leName";
			this.leName.Size = new System.Drawing.Size(471, 21);
			this.leName.TabIndex = 0;
			this.leName.TextChanged += new System.EventHandler(this.leName_TextChanged);
			this.leName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.leName_KeyPress);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDelete.BackColor = System.Drawing.SystemColors.Control;
			this.btnDelete.Location = new System.Drawing.Point(547, -1);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(125, 21);
			this.btnDelete.TabIndex = 3;
			this.btnDelete.Text = "Odstranit operator";
			this.btnDelete.UseVisualStyleBackColor = false;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// FilterSettingsControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.leName);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.Name = "FilterSettingsControl";
			this.Padding = new System.Windows.Forms.Padding(70, 0, 0, 0);
			this.Size = new System.Drawing.Size(673, 50);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Events
		public event EventHandler OnFilterNameChanged;
		/// <summary>
		/// Only reports the click to subscribers. The control does not remove itself, so deleting
		/// the filter is up to them.
		/// </summary>
		public event EventHandler OnClearFilter;
		#endregion

		private IContainer components = null;
		private GUI.Components.AVLabeledEdit leName;
		private Button btnDelete;

		DesignerInfrastructure infrastructure;

		/// <summary>
		/// infrastructure must not be null; its LanguageManager is used immediately.
		/// </summary>
		public FilterSettingsControl(DesignerInfrastructure infrastructure) {
			InitializeComponent();
			this.infrastructure = infrastructure;
			// These replace the texts set in InitializeComponent.
			leName.LabelText = infrastructure.LanguageManager.GetString(1758);
			btnDelete.Text = infrastructure.LanguageManager.GetString(1761); 
		}


		public string FilterName {
			get {
				// Trimmed on read but stored as given, so setting " A " reads back as "A".
				return leName.Text.Trim();
            }
            set {
                leName.Text = value;
            }
		}

		private void leName_TextChanged(object sender, EventArgs e) {
			// Forwards the inner edit box as sender, not this control.
			if (OnFilterNameChanged != null)
				OnFilterNameChanged(sender, e);
		}

		private void btnDelete_Click(object sender, EventArgs e) {
			// The null check skips raising the event when nothing is subscribed. In that case the
			// click has no effect.
			if (OnClearFilter != null)
				OnClearFilter(sender, e);
		}

		private void leName_KeyPress(object sender, KeyPressEventArgs e) {
			// Setting Handled discards the typed character. Text set through FilterName is not
			// checked here.
			if (e.KeyChar == '<' || e.KeyChar == '>' || e.KeyChar == '|') {
                e.Handled = true;
            }
        }
	}
}
