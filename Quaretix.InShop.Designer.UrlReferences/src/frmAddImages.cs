using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;

namespace Quaretix.InShop.Designer.UrlReferences {
    /// <summary>
    /// Dialog adding several files as references at once: the file list (filled by the file
    /// dialog that opens with the window, unless HideOpenFileDialog, or by AddFiles), the window
    /// the shop opens them in, and whether an icon (a thumbnail of fixed width or fixed height)
    /// is made for each picture.
    /// </summary>
    public partial class frmAddImages : Form {
        private DesignerInfrastructure infrastructure;
        private bool hideOpenFileDialog = false;

        public frmAddImages() {
            InitializeComponent();
            cbPosition.SelectedIndex = 0;
            updateEnabled();
        }

        public void UpdateGui(DesignerInfrastructure infrastructure) {
            this.infrastructure = infrastructure;
            this.btnAdd.Text = infrastructure.LanguageManager.GetString(2423);
            this.btnRemove.Text = infrastructure.LanguageManager.GetString(2425);
            this.btnOK.Text = infrastructure.LanguageManager.GetString(10);
            this.btnCancel.Text = infrastructure.LanguageManager.GetString(13);
        }

        /// <summary>
        /// The window does not open the file dialog by itself (the files are given by AddFiles).
        /// </summary>
        public bool HideOpenFileDialog {
            get { return hideOpenFileDialog; }
            set { hideOpenFileDialog = value; }
        }

        /// <summary>
        /// Adds files to the list; folders and files already listed are skipped.
        /// </summary>
        public void AddFiles(string[] files) {
            if (files == null)
                return;
            foreach (string file in files) {
                if (File.Exists(file) && !lbFiles.Items.Contains(file))
                    lbFiles.Items.Add(file);
            }
            updateEnabled();
        }

        public string[] FileNames {
            get {
                List<string> list = new List<string>();
                foreach (object item in lbFiles.Items)
                    list.Add((string)item);
                return list.ToArray();
            }
        }

        /// <summary>
        /// Window of the links (URLReference.EnumUrlWindowPosition, 1 to 3).
        /// </summary>
        public short Position {
            get { return (short)(cbPosition.SelectedIndex + 1); }
        }

        public bool GenerateIcon {
            get { return chkGenerateIcon.Checked; }
        }

        /// <summary>
        /// The icon has the fixed ThumbnailWidth; otherwise the fixed ThumbnailHeight.
        /// </summary>
        public bool SolidThumbnailWidth {
            get { return rbWidth.Checked; }
        }

        public int ThumbnailWidth {
            get { return (int)numWidth.Value; }
        }

        public int ThumbnailHeight {
            get { return (int)numHeight.Value; }
        }

        private void updateEnabled() {
            btnRemove.Enabled = lbFiles.SelectedItems.Count > 0;
            btnOK.Enabled = lbFiles.Items.Count > 0;
            rbWidth.Enabled = rbHeight.Enabled = chkGenerateIcon.Checked;
            numWidth.Enabled = chkGenerateIcon.Checked && rbWidth.Checked;
            numHeight.Enabled = chkGenerateIcon.Checked && rbHeight.Checked;
        }

        protected override void OnShown(EventArgs e) {
            base.OnShown(e);
            if (!hideOpenFileDialog && lbFiles.Items.Count == 0)
                btnAdd_Click(this, EventArgs.Empty);
        }

        private void btnAdd_Click(object sender, EventArgs e) {
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Multiselect = true;
                dialog.Filter = "*.png;*.gif;*.jpg;*.jpeg;*.bmp|*.png;*.gif;*.jpg;*.jpeg;*.bmp|*.*|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    AddFiles(dialog.FileNames);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e) {
            for (int i = lbFiles.SelectedIndices.Count - 1; i >= 0; i--)
                lbFiles.Items.RemoveAt(lbFiles.SelectedIndices[i]);
            updateEnabled();
        }

        private void control_Changed(object sender, EventArgs e) {
            updateEnabled();
        }
    }
}
