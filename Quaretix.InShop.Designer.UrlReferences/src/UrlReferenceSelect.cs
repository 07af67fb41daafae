/*
 * A modal dialog that edits one reference: a description, a local file or a web address, an
 * optional icon and one of three window positions. The caller sets Infrastructure and EditMode,
 * calls UpdateGui to translate the texts, and calls LoadUrlReference when editing. After the
 * dialog closes it reads IsLocal, Url, IconFile, Description and Position. The radio buttons and
 * the address box drive updateEnabled, which decides whether Browse and OK are usable. The form
 * owns the image in pbIcon: a replaced image is disposed here, and the last one is disposed in
 * Dispose.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.SQLFS;

namespace Quaretix.InShop.Designer.UrlReferences {
    /// <summary>
    /// Dialog for one further reference of an object: description, a local file or a web address,
    /// an optional icon file and the window the shop opens it in. In edit mode an unchanged local
    /// file and icon come back as the stored names (the caller then keeps what is stored).
    /// </summary>
    public partial class UrlReferenceSelect : Form {
        private DesignerInfrastructure infrastructure;
        private bool editMode = false;

        public UrlReferenceSelect() {
            InitializeComponent();
            // The first entry is preselected, so Position returns 1 until something else is chosen
            // or loaded.
            cbPosition.SelectedIndex = 0;
            // rbLocal starts unchecked, so this fires rbLocal_CheckedChanged. That enables Browse
            // and, with an empty address, disables OK.
            rbLocal.Checked = true;
        }

        public DesignerInfrastructure Infrastructure {
            get { return infrastructure; }
            set { infrastructure = value; }
        }

        public bool EditMode {
            get { return editMode; }
            set { editMode = value; }
        }

        /// <summary>
        /// Set EditMode before calling this, because it picks the title. Without infrastructure
        /// every text keeps its designer value. The local-file, icon and position labels are never
        /// replaced.
        /// </summary>
        public void UpdateGui() {
            if (infrastructure == null)
                return;
            this.Text = infrastructure.LanguageManager.GetString(editMode ? 2424 : 2423);
            this.lblDescription.Text = infrastructure.LanguageManager.GetString(2434) + ":";
            this.rbWeb.Text = infrastructure.LanguageManager.GetString(2432) + ":";
            this.btnOK.Text = infrastructure.LanguageManager.GetString(10);
            this.btnCancel.Text = infrastructure.LanguageManager.GetString(13);
        }

        /// <summary>
        /// Fills the dialog from a reference. Its icon is loaded into the given file store (where
        /// the caller replaces or deletes it) and shown.
        /// </summary>
        public void LoadUrlReference(URLReference reference, SQLFileSystem sqlFileSystem) {
            txtDescription.Text = reference.Description;
            // Every ReferenceType other than 8 is loaded as a local file.
            if (reference.ReferenceType == 8)
                rbWeb.Checked = true;
            else
                rbLocal.Checked = true;
            // This raises TextChanged, so OK becomes enabled when the stored address is not blank.
            txtUrl.Text = reference.URLAddress;
            txtIcon.Text = reference.Icon;
            // The Position setter turns a value outside 1 to the number of entries into the first
            // entry.
            Position = reference.WindowType;
            if (sqlFileSystem != null && !string.IsNullOrEmpty(reference.IconGuid)) {
                // Loads the icon level keyed by the hash code of the reference Guid, then looks
                // the icon up by IconGuid. If the icon is not found, the picture stays empty.
                sqlFileSystem.LoadFilesFromLevel(SQLLevels.UrlReferenceIcon, reference.Guid.GetHashCode());
                SQLFile icon = sqlFileSystem.GetFileByID(reference.IconGuid);
                if (icon != null)
                    pbIcon.Image = icon.GetImageAsImage();
            }
        }

        public bool IsLocal {
            get { return rbLocal.Checked; }
        }

        public string Url {
            // Trimmed, like IconFile; Description is returned untrimmed.
            get { return txtUrl.Text.Trim(); }
        }

        public string IconFile {
            get { return txtIcon.Text.Trim(); }
        }

        public string Description {
            get { return txtDescription.Text; }
        }

        /// <summary>
        /// Window of the link (URLReference.EnumUrlWindowPosition, 1 to 3).
        /// </summary>
        public short Position {
            // Maps combo index 0 to 2 onto values 1 to 3. In the setter, 2 selects index 1, while
            // 0 or 4 selects index 0.
            get { return (short)(cbPosition.SelectedIndex + 1); }
            set { cbPosition.SelectedIndex = value >= 1 && value <= cbPosition.Items.Count ? value - 1 : 0; }
        }

        private void updateEnabled() {
            btnBrowse.Enabled = rbLocal.Checked;
            // An address of only spaces, such as "   ", keeps OK disabled.
            btnOK.Enabled = txtUrl.Text.Trim() != string.Empty;
        }

        /// <summary>
        /// This also handles rbWeb: checking rbWeb unchecks rbLocal, which raises this event, and
        /// rbWeb has no handler of its own.
        /// </summary>
        private void rbLocal_CheckedChanged(object sender, EventArgs e) {
            updateEnabled();
        }

        private void txtUrl_TextChanged(object sender, EventArgs e) {
            updateEnabled();
        }

        private void btnBrowse_Click(object sender, EventArgs e) {
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Filter = "*.*|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    txtUrl.Text = dialog.FileName;
                    // Only an empty description is filled in, so a typed one is kept. For example,
                    // "C:\docs\manual.pdf" gives "manual".
                    if (txtDescription.Text == string.Empty)
                        txtDescription.Text = Path.GetFileNameWithoutExtension(dialog.FileName);
                }
            }
        }

        private void btnIcon_Click(object sender, EventArgs e) {
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Filter = "*.png;*.gif;*.jpg;*.jpeg;*.ico;*.bmp|*.png;*.gif;*.jpg;*.jpeg;*.ico;*.bmp|*.*|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK) {
                    txtIcon.Text = dialog.FileName;
                    Image old = pbIcon.Image;
                    try {
                        // The image is copied into a new Bitmap and the loaded one is disposed at
                        // once, because Image.FromFile keeps the file open until its image is
                        // disposed.
                        using (Image img = Image.FromFile(dialog.FileName))
                            pbIcon.Image = new Bitmap(img);
                    } catch (Exception) {
                        // If the file cannot be read as an image, the picture is cleared but
                        // txtIcon still holds the chosen path.
                        pbIcon.Image = null;
                    }
                    // The old image is disposed only after pbIcon shows the new one, so the
                    // control never shows a disposed image.
                    if (old != null)
                        old.Dispose();
                }
            }
        }

        private void btnClearIcon_Click(object sender, EventArgs e) {
            // Clears the path and the picture together, so IconFile returns an empty string.
            txtIcon.Text = string.Empty;
            if (pbIcon.Image != null) {
                pbIcon.Image.Dispose();
                pbIcon.Image = null;
            }
        }
    }
}
