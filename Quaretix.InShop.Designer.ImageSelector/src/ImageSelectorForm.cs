/*
 * Lets the user choose an image as a local file, a web address (http: or https:) or, optionally, a
 * skin image, showing one matching child control at a time inside a panel. The constructors only
 * record which entries to offer. The child controls, localized texts and combo entries are built
 * when Infrastructure is set, so OriginalFileName must be assigned before that to be preselected.
 * Changing the combo selection swaps the visible control. Every child DataChanged event reruns one
 * check that enables OK only when the active source has usable input. Window placement is loaded
 * during setup and saved on close, keyed by the session account.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.GUI.Components;

namespace Quaretix.InShop.Designer.ImageSelector
{
	public partial class ImageSelectorForm : Form
	{
		private bool showSkinImageControl = false;
		private bool showRemoteUrl = false;
		/// <summary>
		/// Zero keeps the file control's own filter ID. A positive value overrides it each time the
		/// file source is shown.
		/// </summary>
		private int FilterTextID = 0;

		public ImageSelectorForm( bool showSkinImageControl )
		{
			InitializeComponent();
			this.showSkinImageControl = showSkinImageControl;
		}

		public ImageSelectorForm(bool showSkinImageControl, bool showRemoteUrl)
			: this(showSkinImageControl)
		{
			this.showRemoteUrl = showRemoteUrl;
		}

		public ImageSelectorForm(bool showSkinImageControl, bool showRemoteUrl, int FilterTextID)
			: this(showSkinImageControl, showRemoteUrl)
		{
			this.FilterTextID = FilterTextID;
		}


		private DesignerInfrastructure infrastructure;

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			set
			{
				infrastructure = value;
				if (infrastructure != null)
					UpdateGUI();
			}
		}

		private void UpdateGUI()
		{
			fileControl = new ImageFileControl();
			// A value starting with http: or https: preloads the URL control; anything else
			// preloads the file control. FileName is set under the control's event lock, so
			// preloading does not start its timer.
			if (!isUrl(OriginalFileName)) fileControl.FileName = OriginalFileName;
			fileControl.Infrastructure = infrastructure;

			urlControl = new ImageURLControl();
			urlControl.Infrastructure = infrastructure;
			if (isUrl(OriginalFileName)) urlControl.URL = OriginalFileName;


			if (showSkinImageControl)
			{
				skinImageControl = new SkinImageControl();
				skinImageControl.Infrastructure = infrastructure;

				pnlClientArea.Controls.Add(skinImageControl);
				skinImageControl.Visible = false;
				skinImageControl.Dock = DockStyle.Fill;

				skinImageControl.DataChanged += ClientDataChanged;
			}
		
			pnlClientArea.Controls.Add(fileControl);
			pnlClientArea.Controls.Add(urlControl);

			fileControl.Visible = false;
			urlControl.Visible = false;

			fileControl.Dock = DockStyle.Fill;
			urlControl.Dock = DockStyle.Fill;

			fileControl.DataChanged += ClientDataChanged;
			fileControl.FileSelected += fileControl_FileSelected;
			urlControl.DataChanged += ClientDataChanged;

			Text = infrastructure.LanguageManager.GetString(540);
			avThinPanel1.Text = infrastructure.LanguageManager.GetString(541);
			avThickPanel1.Text = infrastructure.LanguageManager.GetString(542);
			lblInfo.Text = infrastructure.LanguageManager.GetString(542);

			// The designer's items are replaced. The new order is file, then URL if showRemoteUrl,
			// then skin if showSkinImageControl, which is the layout SelectedSource maps back to
			// sources.
			cbImageType.Items.Clear();
			cbImageType.Items.Add(infrastructure.LanguageManager.GetString(543));
			
			if (showRemoteUrl)	cbImageType.Items.Add(infrastructure.LanguageManager.GetString(544));
			if (showSkinImageControl) cbImageType.Items.Add(infrastructure.LanguageManager.GetString(1434));

			// After Clear the index is -1, so this assignment raises SelectedIndexChanged, which
			// shows the control and sets OK. A value beginning https: with showRemoteUrl false
			// falls back to index 0.
			if (string.IsNullOrEmpty(OriginalFileName))
				cbImageType.SelectedIndex = 0;
			else
			{	
				if (showRemoteUrl && isUrl(OriginalFileName))
					cbImageType.SelectedIndex = 1;
				else
					cbImageType.SelectedIndex = 0;
			}

			btnOK.Text = infrastructure.LanguageManager.GetString(10);
			btnCancel.Text = infrastructure.LanguageManager.GetString(13);

			// Placement is loaded last, once every control exists.
			ThemeColorManager.ThemeForm(this);
			infrastructure.FormPlacementManager.LoadFormPlacement(this, infrastructure.BusinessCore.UserSession.IDAccount);
		}

		private bool isUrl(string fileName)
		{
			if (string.IsNullOrEmpty(fileName)) return false;
			if (fileName.ToLower().StartsWith("http:") || fileName.ToLower().StartsWith("https:")) return true;
			return false;
		}

		void fileControl_FileSelected(object sender, EventArgs e)
		{
			// If OK is already enabled, a dialog pick accepts the form at once; otherwise the pick
			// only enables OK.
			if (btnOK.Enabled)
				DialogResult = DialogResult.OK;
			else
				btnOK.Enabled = true;
		}

		private void ClientDataChanged(object sender, EventArgs e)
		{
			// Each source has its own test: the file must exist on disk, the URL must be
			// non-blank, and the skin image must have an ID other than int.MinValue.
			if (SelectedSource() == 0)
			{
				btnOK.Enabled = System.IO.File.Exists(fileControl.FileName);
			}
			else if (SelectedSource() == 1)
			{
				btnOK.Enabled = urlControl.URL.Trim() != string.Empty;
			}
			else
			{
				btnOK.Enabled = skinImageControl.ImageID != int.MinValue;
			}
		}

		/// <summary>
		/// The source of the chosen entry: 0 a local file, 1 a web address, 2 a skin image. Without
		/// the web address entry the skin entry sits at index 1.
		/// </summary>
		internal int SelectedSource()
		{
			int index = cbImageType.SelectedIndex;
			// Without the URL entry, the items are [file, skin], so index 1 maps to source 2.
			if (!showRemoteUrl && index >= 1) return index + 1;
			return index;
		}

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowClientComponent();
		}

		private void ShowClientComponent()
		{
			switch (SelectedSource())
			{
				// Covers source 0 (file) and the -1 of an empty selection.
				default:
					if (FilterTextID > 0) fileControl.FilterTextID = FilterTextID;
					fileControl.Visible = true;
					urlControl.Visible = false;
					if (skinImageControl != null) skinImageControl.Visible = false;
					break;
				case 1:
					fileControl.Visible = false;
					urlControl.Visible = true;
					if (skinImageControl != null) skinImageControl.Visible = false;
					break;
				case 2:
					fileControl.Visible = false;
					urlControl.Visible = false;
					if (skinImageControl != null) skinImageControl.Visible = true;
					break;
			}

			// Rechecks OK for the newly shown source, whose input may differ from the previous
			// one's.
			ClientDataChanged(this, null);
		}

		public ImageFileControl ImageFileControl
		{
			get { return fileControl; }
		}

		public ImageURLControl ImageURLControl
		{
			get { return urlControl; }
		}

		public SkinImageControl SkinImageControl
		{
			get { return skinImageControl; }
		}

		public ComboBox ImageTypeCombo
		{
			get { return cbImageType; }
		}

		private void ImageSelectorForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Saves under the same account ID used when loading the placement.
			infrastructure.FormPlacementManager.SaveFormPlacement(this, infrastructure.BusinessCore.UserSession.IDAccount);
		}

		public string OriginalFileName { get; set; }
	}
}
