/*
 * A modal dialog that asks for the location of Pohoda.exe, either typed or picked through a file
 * browser, and closes with OK only when a file exists at that path. The constructor builds and
 * places every control in code and wires the two button handlers. The caller sets
 * IsAutoFinderMode, and optionally AppPath, before showing the form. Load then fills the label and
 * the localized captions. After an OK result the caller reads AppPath. Cancel closes through the
 * button's DialogResult and the CancelButton mapping, with no check.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Quaretix.InShop.Designer.Modules.PohodaConnectorModule
{
	/// <summary>
	/// Vyber umisteni aplikace Pohoda (Pohoda.exe).
	/// </summary>
	public class PohodaFinderForm : Form
	{
		private Label lblInfo;
		private TextBox txbAppPath;
		private Button btnBrowse;
		private Button btnOK;
		private Button btnCancel;

		public PohodaFinderForm()
		{
			lblInfo = new Label() { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(460, 30), Name = "lblInfo" };
			txbAppPath = new TextBox() { Location = new System.Drawing.Point(12, 48), Size = new System.Drawing.Size(370, 20), Name = "txbAppPath" };
			btnBrowse = new Button() { Location = new System.Drawing.Point(388, 46), Size = new System.Drawing.Size(84, 23), Name = "btnBrowse", Text = "..." };
			// btnOK has no DialogResult of its own, so pressing it or Enter closes the form only
			// through btnOK_Click.
			btnOK = new Button() { Location = new System.Drawing.Point(306, 84), Size = new System.Drawing.Size(80, 23), Name = "btnOK", Text = "OK" };
			// Giving btnCancel DialogResult.Cancel lets it close the modal form without a handler;
			// its caption is filled in only at Load.
			btnCancel = new Button() { Location = new System.Drawing.Point(392, 84), Size = new System.Drawing.Size(80, 23), Name = "btnCancel", DialogResult = DialogResult.Cancel };
			btnBrowse.Click += new EventHandler(btnBrowse_Click);
			btnOK.Click += new EventHandler(btnOK_Click);
			Controls.AddRange(new Control[] { lblInfo, txbAppPath, btnBrowse, btnOK, btnCancel });
			AcceptButton = btnOK;
			CancelButton = btnCancel;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(484, 119);
			Name = "PohodaFinderForm";
			Text = "Pohoda";
			// Captions and the label text are set once at Load, so IsAutoFinderMode must be set
			// before the form is shown; changing it later does not update the label.
			Load += new EventHandler(PohodaFinderForm_Load);
		}

		/// <summary>
		/// Formular se otevrel sam, protoze aplikace nebyla nalezena na vychozim miste.
		/// </summary>
		public bool IsAutoFinderMode { get; set; }

		/// <summary>
		/// Cesta k Pohoda.exe
		/// </summary>
		public string AppPath
		{
			// Returns the raw text box content, so before OK is accepted it may hold any unchecked
			// text.
			get { return txbAppPath.Text; }
			set { txbAppPath.Text = value; }
		}

		private void PohodaFinderForm_Load(object sender, EventArgs e)
		{
			btnCancel.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3628);
			btnBrowse.Text = InstanceInfo.Infrastructure.LanguageManager.GetString(3950);
			lblInfo.Text = IsAutoFinderMode
				? "Aplikace Pohoda nebyla nalezena na výchozím místě. Zadejte umístění souboru Pohoda.exe."
				: "Zadejte umístění souboru Pohoda.exe.";
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "Pohoda.exe|*.exe";
			// Opens the browser in the folder of the current path only when that folder exists;
			// for "C:\Pohoda\Pohoda.exe" it starts in "C:\Pohoda", and an empty path leaves the
			// dialog's default folder.
			if (!String.IsNullOrEmpty(AppPath) && Directory.Exists(Path.GetDirectoryName(AppPath)))
				ofd.InitialDirectory = Path.GetDirectoryName(AppPath);
			if (ofd.ShowDialog(this) == DialogResult.OK)
				AppPath = ofd.FileName;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// The only test is that a file exists at the typed path. On failure the box turns
			// LightSalmon and the form stays open; nothing resets the colour when the text
			// changes.
			if (File.Exists(AppPath))
			{
				DialogResult = DialogResult.OK;
				Close();
			}
			else
				txbAppPath.BackColor = System.Drawing.Color.LightSalmon;
		}
	}
}
