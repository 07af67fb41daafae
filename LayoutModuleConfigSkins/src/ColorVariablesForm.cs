/*
 * Shows the color-variable editor in a dialog whose OK and Storno buttons set the dialog result.
 * Variables passes the list straight through to the editor in both directions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Dialog s editorem barevnych promennych schematu (ColorVariablesEdit) a tlacitky OK / Storno.
	/// </summary>
	public class ColorVariablesForm : Form
	{
		private ColorVariablesEdit colorVariablesEdit;
		private Panel pnlButtons;
		private Button btnOK;
		private Button btnCancel;

		public ColorVariablesForm()
		{
			colorVariablesEdit = new ColorVariablesEdit();
			pnlButtons = new Panel();
			btnOK = new Button();
			btnCancel = new Button();
			SuspendLayout();
			colorVariablesEdit.Dock = DockStyle.Fill;
			btnOK.Text = "OK";
			btnOK.DialogResult = DialogResult.OK;
			btnOK.Dock = DockStyle.Right;
			btnCancel.Text = "Storno";
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Dock = DockStyle.Right;
			pnlButtons.Dock = DockStyle.Bottom;
			pnlButtons.Height = 30;
			pnlButtons.Padding = new Padding(4);
			// Both buttons dock right, and the one added later is docked first, so Storno sits at
			// the right edge with OK to its left.
			pnlButtons.Controls.Add(btnOK);
			pnlButtons.Controls.Add(btnCancel);
			Controls.Add(colorVariablesEdit);
			// Adding the bottom panel after the fill editor makes the panel dock first, so the
			// editor fills only the space above the buttons.
			Controls.Add(pnlButtons);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			StartPosition = FormStartPosition.CenterParent;
			Size = new System.Drawing.Size(640, 480);
			ResumeLayout(false);
		}

		/// <summary>
		/// Barevne promenne schematu.
		/// </summary>
		public List<DerivedNamedColor> Variables
		{
			get { return colorVariablesEdit.Colors; }
			set { colorVariablesEdit.Colors = value; }
		}
	}
}
