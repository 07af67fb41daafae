/*
 * Builds product image thumbnails at a size the user chooses. ThumbnailTool holds one source image
 * and regenerates its preview through MKThumbnailTool.GenerateThumbnail whenever the width or
 * height changes. ThumbForm wraps that tool in an OK/Cancel dialog, and its caller reads
 * Tool.Thumbnail and the sizes. ThumbFormAll instead processes every selected grid row of a
 * ProductsCodebook: it loads each product's picture from the SQL file system, replaces the old
 * thumbnail file and saves the product. MSHelper turns stored font strings back into Font objects.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.Codebooks;
using Quaretix.InShop.Designer.GUI.Components;
using Quaretix.InShop.Designer.SQLFS;

namespace Quaretix.InShop.Designer.Modules
{
	/// <summary>
	/// Nahled obrazku a rozmer nahledu (miniatury).
	/// </summary>
	public class ThumbnailTool : UserControl
	{
		private PictureBox pbPreview = new PictureBox();
		private NumericUpDown nudWidth = new NumericUpDown();
		private NumericUpDown nudHeight = new NumericUpDown();
		private Image image;

		public ThumbnailTool()
		{
			FlowLayoutPanel top = new FlowLayoutPanel();
			top.Dock = DockStyle.Top;
			top.Height = 30;
			// A range of 1 to 2000 keeps the sizes passed to GenerateThumbnail positive; both
			// start at 150 x 150.
			nudWidth.Maximum = nudHeight.Maximum = 2000;
			nudWidth.Minimum = nudHeight.Minimum = 1;
			nudWidth.Value = nudHeight.Value = 150;
			top.Controls.Add(new Label { Text = "Šířka", AutoSize = true });
			top.Controls.Add(nudWidth);
			top.Controls.Add(new Label { Text = "Výška", AutoSize = true });
			top.Controls.Add(nudHeight);
			// Any change in either box regenerates the preview at once.
			nudWidth.ValueChanged += delegate { ShowPreview(); };
			nudHeight.ValueChanged += delegate { ShowPreview(); };
			pbPreview.Dock = DockStyle.Fill;
			// CenterImage draws the thumbnail unscaled, so the preview shows its real pixel size.
			pbPreview.SizeMode = PictureBoxSizeMode.CenterImage;
			Controls.Add(pbPreview);
			Controls.Add(top);
		}

		public void UpdateGuiData(Image img)
		{
			image = img;
			// Passing null clears the preview, because Thumbnail returns null without a source
			// image.
			ShowPreview();
		}

		private void ShowPreview()
		{
			pbPreview.Image = Thumbnail;
		}

		/// <summary>
		/// Nahled v zadanem rozmeru (zachovava pomer stran)
		/// </summary>
		public Image Thumbnail
		{
			// Each read generates a new image, so ShowPreview and a caller that reads the property
			// get separate objects.
			get { return image == null ? null : MKThumbnailTool.GenerateThumbnail(image, (int)nudWidth.Value, (int)nudHeight.Value); }
		}

		public int ThumbWidth { get { return (int)nudWidth.Value; } }
		public int ThumbHeight { get { return (int)nudHeight.Value; } }
	}

	/// <summary>
	/// Vytvoreni nahledu jednoho obrazku.
	/// </summary>
	public class ThumbForm : Form
	{
		private ThumbnailTool tool = new ThumbnailTool();

		public ThumbForm()
		{
			Text = "Náhled obrázku";
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(420, 360);
			tool.Dock = DockStyle.Fill;
			// Buttons that carry a DialogResult close a modal form with that result without a
			// handler, so ShowDialog returns OK or Cancel.
			Button btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button btnCancel = new Button { Text = "Storno", DialogResult = DialogResult.Cancel };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			// With right-to-left flow, Cancel, which is added first, sits at the right edge and OK
			// sits to its left.
			buttons.Controls.Add(btnCancel);
			buttons.Controls.Add(btnOK);
			Controls.Add(tool);
			Controls.Add(buttons);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		public ThumbnailTool Tool
		{
			get { return tool; }
		}
	}

	/// <summary>
	/// Vytvoreni nahledu z obrazku vsech oznacenych produktu katalogu.
	/// </summary>
	public class ThumbFormAll : Form
	{
		private NumericUpDown nudWidth = new NumericUpDown();
		private NumericUpDown nudHeight = new NumericUpDown();

		/// <summary>
		/// Both properties must be set before OK is clicked, because the click handler uses both.
		/// </summary>
		public DesignerInfrastructure Infrastructure { get; set; }
		public ProductsCodebook CodeBook { get; set; }

		public ThumbFormAll()
		{
			Text = "Náhledy obrázků";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 110);
			nudWidth.Maximum = nudHeight.Maximum = 2000;
			nudWidth.Minimum = nudHeight.Minimum = 1;
			nudWidth.Value = nudHeight.Value = 150;
			FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 40 };
			top.Controls.Add(new Label { Text = "Šířka", AutoSize = true });
			top.Controls.Add(nudWidth);
			top.Controls.Add(new Label { Text = "Výška", AutoSize = true });
			top.Controls.Add(nudHeight);
			// OK has no DialogResult, so the form stays open while the handler runs. The handler
			// sets OK only after all rows succeed.
			Button btnOK = new Button { Text = "OK" };
			Button btnCancel = new Button { Text = "Storno", DialogResult = DialogResult.Cancel };
			btnOK.Click += new EventHandler(btnOK_Click);
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
			buttons.Controls.Add(btnCancel);
			buttons.Controls.Add(btnOK);
			Controls.Add(top);
			Controls.Add(buttons);
			AcceptButton = btnOK;
			CancelButton = btnCancel;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				foreach (DataGridViewRow row in CodeBook.DataGrid.SelectedRows)
				{
					// row.Index is used directly as an index into DataCollection, so grid rows
					// must be in the same order as the collection.
					Product product = CodeBook.DataCollection[row.Index] as Product;
					// Rows without a product or without a picture are skipped, as are pictures
					// that cannot be found or loaded below.
					if (product == null || string.IsNullOrEmpty(product.IDPicture)) continue;

					// Each product gets its own SQLFileSystem, loaded with only that product's
					// files at the Products level.
					SQLFileSystem sfs = new SQLFileSystem(Infrastructure);
					sfs.LoadFilesFromLevel(SQLLevels.Products, product.IDProduct);
					SQLFile picture = sfs.GetFileByID(product.IDPicture);
					if (picture == null) continue;
					Image img = picture.GetImageAsImage();
					if (img == null) continue;

					// The product's previous thumbnail file is deleted before a new one is created
					// for it.
					if (!string.IsNullOrEmpty(product.IDThumbnail))
						sfs.DeleteFile(product.IDThumbnail);

					// Every product reuses the same temporary file, which is overwritten on each
					// pass.
					string fullPath = Path.Combine(Infrastructure.DesignerPaths.Temp, "~thumb.jpg");
					MKThumbnailTool.GenerateThumbnail(img, (int)nudWidth.Value, (int)nudHeight.Value).Save(fullPath, System.Drawing.Imaging.ImageFormat.Jpeg);

					SQLFile file = sfs.CreateFile(SQLLevels.Products, product.IDProduct);
					// The name comes from the picture name: for a picture "chair.png", Thumbnail
					// becomes "chair_thumb.jpg" and OriginalFileName becomes "chair_thumb".
					product.Thumbnail = Path.GetFileNameWithoutExtension(product.Picture) + "_thumb.jpg";
					product.IDThumbnail = file.ID.ToString();
					file.OriginalFileName = Path.GetFileNameWithoutExtension(product.Thumbnail);
					file.OriginalExtension = ".jpg";
					file.OriginalPath = Path.GetDirectoryName(fullPath);
					sfs.SetFileDescription(file, file.OriginalExtension);
					file.DataAssigned = true;
					file.AssignDataFromFile(fullPath);
					file.ImageType = 0;
					// File changes are applied before product.Save stores the new IDThumbnail and
					// Thumbnail name.
					sfs.ApplyChanges();
					product.Save();
				}
				DialogResult = DialogResult.OK;
			}
			catch (Exception ex)
			{
				// An exception stops the remaining rows; products already processed stay saved,
				// and the dialog stays open because DialogResult was not set.
				ProtocolSender.Instance.LogException(ex, Infrastructure);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
	}

	/// <summary>
	/// Katalog produktu otevreny pro vyber (vazby produktu).
	/// </summary>
	[BaseClassType(typeof(ProductsCodebook))]
	public class ProductsCodebookForSelection : ProductsCodebook
	{
	}

	/// <summary>
	/// Prevod ulozenych hodnot nastaveni (pismo sloupce katalogu).
	/// </summary>
	public class MSHelper
	{
		/// <summary>
		/// One shared instance, created when the type is first used.
		/// </summary>
		private static readonly MSHelper instance = new MSHelper();

		public static MSHelper Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Pismo ze zapisu FontConverteru (invariantni jazyk); prazdna hodnota vraci null.
		/// </summary>
		public Font ValueToFont(string value)
		{
			if (string.IsNullOrEmpty(value)) return null;
			// Parsing uses the invariant culture, so the stored format does not depend on the
			// user's locale settings.
			return (Font)new FontConverter().ConvertFromInvariantString(value);
		}
	}
}
