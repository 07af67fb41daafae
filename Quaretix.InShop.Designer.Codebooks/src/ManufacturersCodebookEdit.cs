/*
 * Edits one manufacturer: its name, a link and a logo kept as a file path. LoadData and both logo
 * buttons go through ShowLogo. ShowLogo records the path in the logo field, shows the image when
 * the file exists, and enables removal only when a path is set. StoreData then copies that field
 * to the manufacturer, so the object changes only when the editor stores its data. CheckData
 * refuses an empty name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.GUI.Dialogs;

namespace Quaretix.InShop.Designer.Codebooks
{
    /// <summary>
    /// Editace vyrobce: nazev, odkaz na jeho stranky a logo (cesta k obrazku).
    /// </summary>
    public class ManufacturersCodebookEdit : CodebookEditControl
    {
        private const int TEXT_NAME = 742;

        private AVLabeledEdit leName;
        private AVLabeledEdit leLink;
        private Label lblLogo;
        private PictureBox pbLogo;
        private Button btnSelectLogo;
        private Button btnDeleteLogo;
        /// <summary>
        /// Logo path as currently shown. Null means no logo; it is never an empty string, because
        /// ShowLogo turns empty input into null.
        /// </summary>
        private string logo;

        public ManufacturersCodebookEdit()
        {
            leName = AddTextField("leName", 0, 300);
            leLink = AddTextField("leLink", 1, 300);

            lblLogo = new Label();
            lblLogo.AutoSize = true;
            // The logo label and picture sit below the two text rows (rows 0 and 1), with the
            // picture 16 pixels below the label.
            lblLogo.Location = new Point(FIELD_LEFT, 2 + 2 * ROW_HEIGHT);
            pbLogo = new PictureBox();
            pbLogo.BorderStyle = BorderStyle.FixedSingle;
            pbLogo.Location = new Point(FIELD_LEFT, 18 + 2 * ROW_HEIGHT);
            pbLogo.Name = "pbLogo";
            pbLogo.Size = new Size(120, 80);
            pbLogo.SizeMode = PictureBoxSizeMode.Zoom;
            btnSelectLogo = new Button();
            btnSelectLogo.Location = new Point(pbLogo.Right + 8, pbLogo.Top);
            btnSelectLogo.Name = "btnSelectLogo";
            btnSelectLogo.Size = new Size(130, 23);
            btnSelectLogo.Click += new EventHandler(btnSelectLogo_Click);
            btnDeleteLogo = new Button();
            btnDeleteLogo.Location = new Point(pbLogo.Right + 8, pbLogo.Top + 29);
            btnDeleteLogo.Name = "btnDeleteLogo";
            btnDeleteLogo.Size = new Size(130, 23);
            btnDeleteLogo.Click += new EventHandler(btnDeleteLogo_Click);
            this.Controls.Add(lblLogo);
            this.Controls.Add(pbLogo);
            this.Controls.Add(btnSelectLogo);
            this.Controls.Add(btnDeleteLogo);
            this.Size = new Size(330, 210);
        }

        public Manufacturer ActualManufacturer
        {
            get { return ActualItem as Manufacturer; }
        }

        public override void UpdateGUI()
        {
            leName.LabelText = GetText(TEXT_NAME);
            // The link, logo and button texts are looked up by control name for this control,
            // while the name label uses a text id through GetText.
            leLink.LabelText = Infrastructure.LanguageManager.GetString(this, "lblLink");
            lblLogo.Text = Infrastructure.LanguageManager.GetString(this, "lblLogo");
            btnSelectLogo.Text = Infrastructure.LanguageManager.GetString(this, "btnSelectLogo");
            btnDeleteLogo.Text = Infrastructure.LanguageManager.GetString(this, "btnDeleteLogo");
        }

        public override BaseBusinessObject CreateNewItem()
        {
            return Infrastructure.BusinessCore.CreateManufacturer();
        }

        protected override void LoadData()
        {
            leName.Text = ActualManufacturer.Name;
            leLink.Text = ActualManufacturer.Link;
            ShowLogo(ActualManufacturer.Logo);
        }

        protected override bool CheckData(bool showMessage)
        {
            if (leName.Text.Trim().Length == 0)
                return RefuseEmpty(showMessage, leName, TEXT_NAME);
            return true;
        }

        protected override void StoreData()
        {
            ActualManufacturer.Name = leName.Text.Trim();
            ActualManufacturer.Link = leLink.Text.Trim();
            // Writes the path held by ShowLogo, or null when the logo was removed.
            ActualManufacturer.Logo = logo;
        }

        public override string CurrentWindowText
        {
            get { return ActualManufacturer != null && ActualManufacturer.PrimaryKey > 0 ? ActualManufacturer.Name : string.Empty; }
        }

        private void ShowLogo(string fileName)
        {
            // Empty input becomes null, so StoreData writes null rather than an empty string.
            logo = string.IsNullOrEmpty(fileName) ? null : fileName;
            pbLogo.Image = null;
            // A path whose file no longer exists is still kept and stored, and the delete button
            // stays enabled, but no image is shown.
            if (logo != null && File.Exists(logo))
            {
                // The image is copied into a new Bitmap and the loaded one disposed, so the file
                // is not held open by the picture box.
                using (Image image = Image.FromFile(logo))
                    pbLogo.Image = new Bitmap(image);
            }
            btnDeleteLogo.Enabled = logo != null;
        }

        private void btnSelectLogo_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    // The description and the pattern are the same extension list, so the dialog
                    // shows the patterns themselves as the filter name.
                    dialog.Filter = "*.png;*.jpg;*.jpeg;*.gif;*.bmp|*.png;*.jpg;*.jpeg;*.gif;*.bmp";
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        ShowLogo(dialog.FileName);
                        // Reported only after the dialog is accepted. Cancelling leaves the logo
                        // and the change state untouched.
                        DataChanged();
                    }
                }
            }
            catch (Exception ex)
            {
                // If ShowLogo throws while loading the image, the path is already recorded in the
                // logo field, DataChanged is skipped, and the exception is logged.
                ProtocolSender.Instance.LogException(ex, Infrastructure);
            }
        }

        private void btnDeleteLogo_Click(object sender, EventArgs e)
        {
            // Removal needs confirmation. Any answer other than Yes leaves the logo as it is.
            if (StandardHTMLDialog.Show(Infrastructure.LanguageManager.GetString(this, "captionRemoveLogo"), Infrastructure.LanguageManager.GetString(this, "queryRemoveLogo"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                ShowLogo(null);
                DataChanged();
            }
        }
    }
}
