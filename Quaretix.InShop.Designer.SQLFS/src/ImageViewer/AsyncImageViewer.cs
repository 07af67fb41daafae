/*
 * The window is built and shown first, then a BackgroundWorker reads the full picture off the UI
 * thread, and its completion handler, back on the UI thread, swaps it in. The form, picture box
 * and label are instance fields shared by ShowImage and the three handlers, so one instance serves
 * one window at a time. Each image shown is disposed when it is replaced or when the window
 * closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Quaretix.InShop.Designer.Modules;
using Quaretix.InShop.Designer.SQLFS;

namespace Quaretix.InShop.Designer.ImageViewer
{
    /// <summary>
    /// Shows a stored picture in its own window. The window opens at once with a wait text; the
    /// picture is read in the background (the file's data from the database, or the address of a
    /// web image, ImageType 1) and shown when it arrives. Without a picture the window keeps the
    /// thumbnail, or a text when there is none.
    /// </summary>
    public class AsyncImageViewer
    {
        private const string LOADING_TEXT = "Načítám obrázek...";
        private const string NO_IMAGE_TEXT = "Obrázek není k dispozici.";

        private Form form;
        private PictureBox pictureBox;
        private Label infoLabel;

        public void ShowImage(SQLFile file, DesignerInfrastructure infrastructure)
        {
            if (file == null)
                return;

            form = new Form();
            // A web image keeps its address in OriginalFileName, so no extension is appended for
            // it.
            form.Text = file.ImageType == (int)SQLFileImageType.Url ? file.OriginalFileName : file.OriginalFileName + file.OriginalExtension;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ShowInTaskbar = false;
            form.ClientSize = new Size(320, 240);
            form.KeyPreview = true;
            form.KeyDown += new KeyEventHandler(form_KeyDown);
            form.FormClosed += new FormClosedEventHandler(form_FormClosed);

            pictureBox = new PictureBox();
            pictureBox.Dock = DockStyle.Fill;
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox.BackColor = SystemColors.Window;
            form.Controls.Add(pictureBox);

            infoLabel = new Label();
            infoLabel.Dock = DockStyle.Fill;
            infoLabel.TextAlign = ContentAlignment.MiddleCenter;
            infoLabel.Text = LOADING_TEXT;
            form.Controls.Add(infoLabel);
            // The label and the picture box both fill the form; bringing the label to the front
            // makes it cover the picture box while the wait text shows.
            infoLabel.BringToFront();

            // The thumbnail stands in until the picture is loaded.
            Image thumbnail = file.GetThumbnailAsImage();
            if (thumbnail != null)
            {
                pictureBox.Image = thumbnail;
                // CenterImage shows the small thumbnail at its own size rather than zooming it up.
                pictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
                infoLabel.Visible = false;
            }
            form.Show();

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
            worker.RunWorkerAsync(file);
        }

        /// <summary>
        /// Runs on a pool thread, so it reads only its argument and touches no control.
        /// </summary>
        private static void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            SQLFile file = (SQLFile)e.Argument;
            if (file.ImageType == (int)SQLFileImageType.Url)
            {
                using (WebClient client = new WebClient())
                {
                    byte[] data = client.DownloadData(file.OriginalFileName);
                    using (MemoryStream ms = new MemoryStream(data))
                    using (Image img = Image.FromStream(ms))
                        e.Result = new Bitmap(img);
                }
            }
            else
                e.Result = file.GetImageAsImage();
        }

        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ((BackgroundWorker)sender).Dispose();
            // An exception from the worker arrives in e.Error and is treated like a missing
            // picture.
            Image image = e.Error == null ? e.Result as Image : null;
            // The window was closed before the load finished; nothing else owns the loaded
            // picture, so it is disposed here.
            if (form.IsDisposed)
            {
                if (image != null)
                    image.Dispose();
                return;
            }
            if (image == null)
            {
                // A failed load keeps the thumbnail when there is one.
                if (pictureBox.Image == null)
                    infoLabel.Text = NO_IMAGE_TEXT;
                return;
            }

            Image old = pictureBox.Image;
            pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox.Image = image;
            if (old != null)
                old.Dispose();
            infoLabel.Visible = false;

            // The window grows to the picture, up to the working area of its screen.
            Rectangle area = Screen.FromControl(form).WorkingArea;
            Size chrome = form.Size - form.ClientSize;
            // Each side is at least 160 by 120 and at most what fits the work area. A 100 by 80
            // picture gives 160 by 120; 3000 wide in a 1920 area with 16 of border gives 1904.
            int width = Math.Min(Math.Max(image.Width, 160), area.Width - chrome.Width);
            int height = Math.Min(Math.Max(image.Height, 120), area.Height - chrome.Height);
            form.ClientSize = new Size(width, height);
            // area.X and area.Y keep the window centred on its own screen, not on the primary one.
            form.Location = new Point(area.X + (area.Width - form.Width) / 2, area.Y + (area.Height - form.Height) / 2);
        }

        private void form_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                form.Close();
        }

        private void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The picture box does not dispose its image itself, so it is disposed here before the
            // form.
            if (pictureBox.Image != null)
            {
                pictureBox.Image.Dispose();
                pictureBox.Image = null;
            }
            form.Dispose();
        }
    }
}
