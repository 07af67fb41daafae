/*
 * Checks the picture selector's thumbnails and the wait window. PictureFile writes a solid-colour
 * PNG of a given size to the temp folder. The Create methods write a thumbnail into a memory
 * stream and report the source's width, height and byte size, and ThumbnailSize decodes the result
 * to read its size. The file-based thumbnail and the wait window both take the shared
 * DesignerSetup's infrastructure.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Quaretix.InShop.Designer.ImageSelector;
using Quaretix.InShop.Designer.WaitForm;
using Xunit;

namespace InShop.Tests.DesignerUtilities
{
	/// <summary>
	/// Thumbnails of the picture selector (made behind the wait window, on a worker thread) and the
	/// wait window's progress.
	/// </summary>
	[Collection(DesignerSetup.Collection)]
	public class ImageTests
	{
		readonly DesignerSetup setup;

		public ImageTests(DesignerSetup setup)
		{
			this.setup = setup;
		}

		static string PictureFile(int width, int height)
		{
			// The file name depends only on the size, so a repeated size overwrites the earlier
			// file at the same path.
			string path = Path.Combine(Path.GetTempPath(), "InShopThumb" + width + "x" + height + ".png");
			using (Bitmap bitmap = new Bitmap(width, height))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
					g.Clear(Color.Orange);
				bitmap.Save(path, ImageFormat.Png);
			}
			return path;
		}

		static Size ThumbnailSize(MemoryStream thumbnail)
		{
			// Writing leaves the stream at its end, so it is rewound before the thumbnail is
			// decoded.
			thumbnail.Position = 0;
			using (Image image = Image.FromStream(thumbnail))
				return image.Size;
		}

		[Fact]
		public void ThumbnailsFitTheBoxAndKeepTheShape()
		{
			string wide = PictureFile(400, 200);
			using (MemoryStream thumbnail = new MemoryStream())
			{
				int width, height, size;
				// The out values describe the source, not the thumbnail: its width, its height and
				// the file's length in bytes.
				Assert.True(ImageProcessor.CreateThumbnailFromFile(wide, thumbnail, setup.Infrastructure, out width, out height, out size));
				Assert.Equal(400, width);
				Assert.Equal(200, height);
				Assert.Equal(new FileInfo(wide).Length, size);
				// Taken together, the cases show a box 80 wide and 60 high, scaled by min(80/w,
				// 60/h) and never enlarged. For 400x200 that is min(0.2, 0.3) = 0.2, giving 80x40.
				Assert.Equal(new Size(80, 40), ThumbnailSize(thumbnail));
			}
			// The wait windows are gone afterwards.
			Assert.Empty(Application.OpenForms.Cast<Form>().Where(f => f.Visible));

			// Each row holds the source width and height, then the expected thumbnail width and
			// height. For 100x90 the factor is 60/90, so the width becomes 66.7 and is cut to 66.
			// For 50x30 the factor would exceed 1, so the size stays 50x30.
			foreach (int[] c in new int[][] { new int[] { 300, 600, 30, 60 }, new int[] { 100, 90, 66, 60 }, new int[] { 50, 30, 50, 30 } })
				using (MemoryStream thumbnail = new MemoryStream())
				using (FileStream source = File.OpenRead(PictureFile(c[0], c[1])))
				{
					int width, height, size;
					Assert.True(ImageProcessor.CreateThumbnailFromStream(source, thumbnail, out width, out height, out size));
					Assert.Equal(new Size(c[2], c[3]), ThumbnailSize(thumbnail));
				}
			using (MemoryStream thumbnail = new MemoryStream())
			using (FileStream source = File.OpenRead(PictureFile(400, 200)))
			{
				int width, height, size;
				// The factor 1.5 enlarges the box to 120x90, so 400x200 scales by min(0.3, 0.45) =
				// 0.3 to 120x60.
				Assert.True(ImageProcessor.CreateThumbnailFromStream(source, thumbnail, 1.5F, out width, out height, out size));
				Assert.Equal(new Size(120, 60), ThumbnailSize(thumbnail));
			}
		}

		[Fact]
		public void WaitWindowShowsProgressWithinItsRange()
		{
			using (WaitFormHelper wait = new WaitFormHelper(setup.Infrastructure, false))
			{
				wait.SetInfoLabel("Mažu položky...");
				wait.SetProgressBarMaxValue(3);
				wait.Show();
				// Five steps against a maximum of 3 leave the value at 3, so the bar clamps rather
				// than throwing.
				for (int i = 0; i < 5; i++)
					wait.IncreaseProgressBarValue(1);
				Assert.Equal(3, wait.progressBar.Value);
				// A negative value is clamped to 0.
				wait.SetProgressBarValue(-1);
				Assert.Equal(0, wait.progressBar.Value);
				wait.SetProgressBarMaxValue(100);
				wait.SetProgressBarValue(40);
				Assert.Equal(40, wait.progressBar.Value);
				// FindForm returns the window that hosts the bar, so its visibility and label can
				// be checked.
				Form window = wait.progressBar.FindForm();
				Assert.True(window.Visible);
				Assert.Equal("Mažu položky...", window.Controls.OfType<Label>().Single().Text);
				wait.Hide();
				Assert.False(window.Visible);
			}

			// With its own thread the window works for a caller that never pumps messages.
			Exception failure = null;
			// A failure on the worker thread would not reach xUnit, so it is caught into failure
			// and asserted after Join.
			Thread worker = new Thread(delegate()
			{
				try
				{
					using (WaitFormHelper wait = new WaitFormHelper(setup.Infrastructure, true))
					{
						wait.SetProgressBarMaxValue(2);
						wait.Show();
						wait.IncreaseProgressBarValue(1);
						wait.SetInfoLabel("Stahuji...");
						// The pause keeps the window up for a while before Dispose takes it down.
						Thread.Sleep(200);
					}
				}
				catch (Exception ex)
				{
					failure = ex;
				}
			});
			worker.Start();
			// The 20-second Join limit makes a hung wait window fail the test instead of blocking
			// the run.
			Assert.True(worker.Join(20000));
			Assert.Null(failure);
		}
	}
}
