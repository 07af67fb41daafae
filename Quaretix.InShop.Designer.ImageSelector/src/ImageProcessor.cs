/*
 * Builds scaled PNG thumbnails and loads images from local files or web addresses, and keeps the
 * UI responsive while the work runs. Each public entry point fills a BackgroundWorkerArgument and
 * starts a MyBackgroundWorker whose Tag carries the wait form. It then pumps Windows messages
 * until the worker finishes. The worker handler calls a private helper, which checks the address
 * with CheckURL, downloads the bytes and hands them to CreateThumbnailFromStream. Results, the
 * original dimensions and the byte size come back through the shared argument object, which is
 * read only after IsBusy turns false. Status codes differ by path: the URL thumbnail helpers use 0
 * for success, while the file and image paths use 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quaretix.InShop.Designer.WaitForm;
using Quaretix.InShop.Designer.Modules;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using System.Threading;

namespace Quaretix.InShop.Designer.ImageSelector
{
	public static class ImageProcessor
	{
		/// <summary>
		/// Bounds of the thumbnail box before scaling; scaleFactor multiplies both, so 1.5 gives a
		/// 120x90 box.
		/// </summary>
		private const Int32 THUMBNAIL_WIDTH = 80;
		private const Int32 THUMBNAIL_HEIGHT = 60;
		/// <summary>
		/// Set the JPEG quality level.
		/// </summary>
		private const Int64 THUMBNAIL_JPEG_QUALITY = 40;

		/// <summary>
		/// Returns the image codec with the given mime type
		/// </summary>
		private static ImageCodecInfo GetEncoderInfo(String sMimeType)
		{
			// Get image codecs for all image formats
			ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders();

			// Find the correct image codec
			for (int iCounter = 0; iCounter < codecs.Length; iCounter += 1)
				if (codecs[iCounter].MimeType == sMimeType)
					return codecs[iCounter];
			// Null means no installed encoder reports that MIME type; the match is an exact,
			// case-sensitive string comparison.
			return null;
		}

		/// <summary>
		/// Scale 1 gives a thumbnail no larger than 80x60.
		/// </summary>
		public static Boolean CreateThumbnailFromStream(Stream originalImage, Stream thumbnail,
			out Int32 imageWidth, out Int32 imageHeight, out Int32 imageSize)
		{
			return CreateThumbnailFromStream(originalImage, thumbnail, 1F, out imageWidth, out imageHeight, out imageSize);
		}

		/// <summary>
		/// Decodes the source, fits it into the scaled box while keeping its aspect ratio, and
		/// writes a PNG to thumbnail. The out values describe the source, not the thumbnail.
		/// imageSize is the stream's Length, so the stream must support Length and its size must
		/// fit in Int32.
		/// </summary>
		public static Boolean CreateThumbnailFromStream(Stream originalImage, Stream thumbnail, float scaleFactor,
			out Int32 imageWidth, out Int32 imageHeight, out Int32 imageSize)
		{
			// Pre-set so the outs are assigned on the false path from the catch.
			imageWidth = 0;
			imageHeight = 0;
			imageSize = 0;
			// Decoding happens before the try, so a stream that is not an image throws to the
			// caller instead of returning false; the URL helpers turn that into code 3.
			using (Image Image_Decoded = Image.FromStream(originalImage))
			{
				try
				{
					imageWidth = Image_Decoded.Width;
					imageHeight = Image_Decoded.Height;
					imageSize = (Int32) originalImage.Length;
					Int32 thumbnailWidth;
					Int32 thumbnailHeight;

					// The box is also capped at the source size, so small images are never
					// enlarged: a 30x20 source at scale 1 gets a 30x20 box and comes out 30x20.
					Int32 thumbnailMaxWidth = (Int32) Math.Min(Math.Round(ImageProcessor.THUMBNAIL_WIDTH * scaleFactor), imageWidth);
					// The comparison below cross-multiplies in 64 bits, so aspect ratios are
					// compared without division and large sizes cannot overflow Int32.
					Int32 thumbnailMaxHeight = (Int32) Math.Min(Math.Round(ImageProcessor.THUMBNAIL_HEIGHT * scaleFactor), imageHeight);
					// A source wider than the box's proportions is bounded by the width: a 400x200
					// source gives 80x40. Others are bounded by the height: 100x90 gives 66x60.
					if ((long)Image_Decoded.Width * thumbnailMaxHeight > (long)Image_Decoded.Height * thumbnailMaxWidth)
					{
						thumbnailWidth = thumbnailMaxWidth;
						// The cast truncates: a 300x199 source in an 80x60 box gives 80/300*199 =
						// 53.07, so the height is 53.
						thumbnailHeight = (Int32) ((thumbnailMaxWidth * 1.0 / Image_Decoded.Width) * Image_Decoded.Height);
					}
					else
					{
						// A very tall source can truncate to 0 here. For example, 1x1000 gives a
						// 1x60 box and 60/1000*1 = 0.06, so the width is 0; new Bitmap then throws
						// and the catch returns false.
						thumbnailWidth = (Int32)((thumbnailMaxHeight * 1.0 / Image_Decoded.Height) * Image_Decoded.Width);
						thumbnailHeight = thumbnailMaxHeight;
					}
					// 32-bit ARGB keeps the source's transparency, and the PNG output preserves
					// it.
					using (Bitmap result = new Bitmap(thumbnailWidth, thumbnailHeight, PixelFormat.Format32bppArgb))
					{
						using (Graphics graphics = Graphics.FromImage(result))
						{
							graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
							graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
							graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
							graphics.DrawImage(Image_Decoded, 0, 0, thumbnailWidth, thumbnailHeight);
							// The PNG is written at thumbnail's current position; the caller owns
							// the stream and its position.
							result.Save(thumbnail, ImageFormat.Png);
							return true;
						}
					}
				}
				catch
				{
					// Any drawing or save failure reports false, while the out values keep the
					// source dimensions that were read before the failure.
					return false;
				}
			}
		}

		/// <summary>
		/// Scale-1 form of the file helper below.
		/// </summary>
		private static Boolean CreateThumbnailFromFileEx(String fileName, Stream thumbnail, DesignerInfrastructure infrastructure,
			out Int32 imageWidth, out Int32 imageHeight, out Int32 imageSize)
		{
			return CreateThumbnailFromFileEx(fileName, thumbnail, infrastructure, 1F, out imageWidth, out imageHeight, out imageSize);
		}

		/// <summary>
		/// Opens the file read-only and delegates to CreateThumbnailFromStream. A missing or locked
		/// file throws out of this method instead of returning false.
		/// </summary>
		private static Boolean CreateThumbnailFromFileEx(String fileName, Stream thumbnail, DesignerInfrastructure infrastructure, float scaleFactor,
			out Int32 imageWidth, out Int32 imageHeight, out Int32 imageSize)
		{
			using (WaitFormHelper wf = new WaitFormHelper(infrastructure, true))
			{
				wf.SetInfoLabel(infrastructure.LanguageManager.GetString(571));
				wf.Show();

				using (FileStream OriginalImageFile = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				{
					return ImageProcessor.CreateThumbnailFromStream(OriginalImageFile, thumbnail, scaleFactor, out imageWidth, out imageHeight, out imageSize);
				}
			}
		}

		/// <summary>
		/// Scale-1 URL helper. It returns 0 on success, 1 when CheckURL fails, 2 when the
		/// downloaded bytes cannot be thumbnailed and 3 on any exception. Progress texts go through
		/// bw.ReportProgress, so bw needs WorkerReportsProgress enabled; otherwise the first report
		/// throws and ends in the general catch as 3.
		/// </summary>
		private static Int16 CreateThumbnailFromURLEx(MyBackgroundWorker bw, String url, Stream thumbnail, DesignerInfrastructure infrastructure,
			out Int32 imageWidth, out Int32 imageHeight, out Int32 imageSize)
		{
			Int16 result = 0;
			imageHeight = 0;
			imageWidth = 0;
			imageSize = 0;

			using (WebClient webClient = new WebClient())
			{
				try
				{
					bw.ReportProgress(0, infrastructure.LanguageManager.GetString(573));
					// CheckURL asks for only two bytes, so an unreachable address fails before the
					// full download starts.
					if (!CheckURL(url, infrastructure))
					{
						result = 1; //nelze kontaktovat URL
						return result;
					}
					bw.ReportProgress(0, infrastructure.LanguageManager.GetString(572));
					Byte[] im = webClient.DownloadData(url);
					bw.ReportProgress(0, infrastructure.LanguageManager.GetString(571));
					if (!ImageProcessor.CreateThumbnailFromStream(new MemoryStream(im), thumbnail, out imageWidth, out imageHeight, out imageSize))
						result = 2; //nelze nacist obrazek
				}
				catch (WebException ex)
				{
					// A timeout shows a dialog and then gives code 3; other web errors give 3
					// silently. A timeout during CheckURL shows its own dialog and yields 1
					// instead.
					if (ex.Status == WebExceptionStatus.Timeout)
					{
						GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(LanguageIndex.Basic_Title),
							infrastructure.LanguageManager.GetString(LanguageIndex.ImageSelectorGeneral_WebTimeout), System.Windows.Forms.MessageBoxButtons.OK);
					}
					result = 3; //obecna chyba
				}
				catch (Exception)
				{
					result = 3;//obecna chyba
				}
			}
			return result;
		}

		/// <summary>
		/// Same flow and codes as the overload above, but passes the scale through and returns the
		/// downloaded bytes in originalImage. originalImage is null when the check fails or the
		/// download throws. It holds the bytes whenever the download completed, even when the
		/// result is 2 or 3.
		/// </summary>
		private static Int16 CreateThumbnailFromURLEx(MyBackgroundWorker bw, String url, Stream thumbnail, DesignerInfrastructure infrastructure, float scaleFactor,
			out Int32 imageWidth, out Int32 imageHeight, out Int32 imageSize, out byte[] originalImage)
		{
			originalImage = null;
			Int16 result = 0;
			imageHeight = 0;
			imageWidth = 0;
			imageSize = 0;

			using (WebClient webClient = new WebClient())
			{
				try
				{
					bw.ReportProgress(0, infrastructure.LanguageManager.GetString(573));
					if (!CheckURL(url, infrastructure))
					{
						result = 1; //nelze kontaktovat URL
						return result;
					}
					bw.ReportProgress(0, infrastructure.LanguageManager.GetString(572));
					originalImage = webClient.DownloadData(url);
					bw.ReportProgress(0, infrastructure.LanguageManager.GetString(571));
					if (!ImageProcessor.CreateThumbnailFromStream(new MemoryStream(originalImage), thumbnail, scaleFactor, out imageWidth, out imageHeight, out imageSize))
						result = 2; //nelze nacist obrazek
				}
				catch (WebException ex)
				{
					if (ex.Status == WebExceptionStatus.Timeout)
					{
						GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(LanguageIndex.Basic_Title),
							infrastructure.LanguageManager.GetString(LanguageIndex.ImageSelectorGeneral_WebTimeout), System.Windows.Forms.MessageBoxButtons.OK);
					}
					result = 3; //obecna chyba
				}
				catch (Exception)
				{
					result = 3;//obecna chyba
				}
			}
			return result;
		}

		/// <summary>
		/// Downloads and decodes a whole image. Returns 1 on success, -1 when CheckURL fails and 3
		/// on any exception; unlike the thumbnail helpers it reports no progress.
		/// </summary>
		private static Int16 GetImageFromURLEx(MyBackgroundWorker bw, String url, DesignerInfrastructure infrastructure, out Image image)
		{
			image = null;
			Int16 result = 0;
			using (WebClient webClient = new WebClient())
			{
				try
				{
					if (!CheckURL(url, infrastructure))
					{
						result = -1; //nelze kontaktovat URL
						return result;
					}
					Byte[] im = webClient.DownloadData(url);
					// The MemoryStream is left open because GDI+ reads from the source stream for
					// as long as the Image lives; the caller owns the returned image.
					image = Image.FromStream(new MemoryStream(im));
					result = 1;
				}
				catch (WebException ex)
				{
					if (ex.Status == WebExceptionStatus.Timeout)
					{
						GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(LanguageIndex.Basic_Title),
							infrastructure.LanguageManager.GetString(LanguageIndex.ImageSelectorGeneral_WebTimeout), System.Windows.Forms.MessageBoxButtons.OK);
					}
					result = 3; //obecna chyba
				}
				catch (Exception)
				{
					result = 3;//obecna chyba
				}
			}
			return result;
		}

		/// <summary>
		/// Same as the overload above, but also returns the downloaded bytes, which stay set if
		/// decoding throws and the result is 3.
		/// </summary>
		private static short GetImageFromURLEx(MyBackgroundWorker bw, string url,
			DesignerInfrastructure infrastructure, out Image image, out byte[] originalImage)
		{
			image = null;
			originalImage = null;
			short result = 0;
			using (WebClient webClient = new WebClient())
			{
				try
				{
					if (!CheckURL(url, infrastructure))
					{
						result = -1; //nelze kontaktovat URL
						return result;
					}
					originalImage = webClient.DownloadData(url);
					image = Image.FromStream(new MemoryStream(originalImage));
					result = 1;
				}
				catch (WebException ex)
				{
					if (ex.Status == WebExceptionStatus.Timeout)
					{
						GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(LanguageIndex.Basic_Title),
							infrastructure.LanguageManager.GetString(LanguageIndex.ImageSelectorGeneral_WebTimeout), System.Windows.Forms.MessageBoxButtons.OK);
					}
					result = 3; //obecna chyba
				}
				catch (Exception)
				{
					result = 3;//obecna chyba
				}
			}
			return result;
		}
		#region File & URL

		/// <summary>
		/// Creates thumbnail from image on specified file.
		/// </summary>
		/// <param name="fileName">File name of original image.</param>
		/// <param name="thumbnail">Stream in which will be thumbnail saved.</param>
		/// <param name="imageWidth">Width of original image.</param>
		/// <param name="imageHeight">Height of original image.</param>
		/// <param name="imageSize">File size of original image.</param>
		/// <returns>True if thumbnail has been created.</returns>
		public static Boolean CreateThumbnailFromFile(String fileName, Stream thumbnail, DesignerInfrastructure infrastructure,
		out Int32 imageWidth, out Int32 imageHeight, out Int32 imageSize)
		{
			// Scale 1 gives a thumbnail no larger than 80x60.
			return CreateThumbnailFromFile(fileName, thumbnail, infrastructure, 1F, out imageWidth, out imageHeight, out imageSize);
		}

		/// <summary>
		/// Creates thumbnail from image on specified file.
		/// </summary>
		/// <param name="fileName">File name of original image.</param>
		/// <param name="thumbnail">Stream in which will be thumbnail saved.</param>
		/// <param name="imageWidth">Width of original image.</param>
		/// <param name="imageHeight">Height of original image.</param>
		/// <param name="imageSize">File size of original image.</param>
		/// <returns>True if thumbnail has been created.</returns>
		public static Boolean CreateThumbnailFromFile(String fileName, Stream thumbnail, DesignerInfrastructure infrastructure, float scaleFactor,
		out Int32 imageWidth, out Int32 imageHeight, out Int32 imageSize)
		{
			// Result starts at 2, so if the worker throws before assigning it the method returns
			// false; the worker itself writes 1 or 0.
			BackgroundWorkerArgument bwa = new BackgroundWorkerArgument();
			bwa.Result = 2;
			using (WaitFormHelper wf = new WaitFormHelper(infrastructure, true))
			{
				wf.SetInfoLabel(infrastructure.LanguageManager.GetString(571));
				wf.Show();

				using (MyBackgroundWorker bw = new MyBackgroundWorker())
				{
					// No progress handler is attached, and WorkerReportsProgress stays false,
					// because the file path reports no progress.
					bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWorkThumbnailFromFile);
					// Url carries the file path here; every path shares the same argument type.
					bwa.Url = fileName;
					bwa.Thumbnail = thumbnail;
					bwa.Infrastructure = infrastructure;
					bwa.ScaleFactor = scaleFactor;
					// Tag is how bw_ProgressChanged and the handlers reach the wait form.
					bw.Tag = wf;
					bw.RunWorkerAsync(bwa);

					// Polling with DoEvents keeps the UI thread painting the wait form and
					// dispatching worker events, while the method stays synchronous for its
					// caller; the 50 ms sleep limits how often the loop spins.
					while (bw.IsBusy)
					{
						System.Windows.Forms.Application.DoEvents();
						System.Threading.Thread.Sleep(50);
					}
					// The worker has finished at this point, so these reads see its final writes.
					imageWidth = bwa.ImageWidth;
					imageHeight = bwa.ImageHeight;
					imageSize = bwa.ImageSize;
				}
			}
			return (bwa.Result == 1);
		}

		/// <summary>
		/// Gets image from url.
		/// </summary>
		/// <param name="Url">URL address</param>
		/// <param name="image">Image</param>
		/// <returns>True if image has been obtained.</returns>
		public static Boolean GetImageFromUrl(String Url, DesignerInfrastructure infrastructure, out Image image)
		{
			BackgroundWorkerArgument bwa = new BackgroundWorkerArgument();
			// Only 1 counts as success, so -1, 3 and this preset 2 (left when the worker throws)
			// all give false.
			bwa.Result = 2;
			using (WaitFormHelper wf = new WaitFormHelper(infrastructure, true))
			{
				wf.SetInfoLabel(infrastructure.LanguageManager.GetString(572));
				wf.Show();
				using (MyBackgroundWorker bw = new MyBackgroundWorker())
				{
					bwa.Url = Url;
					bwa.Infrastructure = infrastructure;
					bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWorkImageFromURL);
					bw.Tag = wf;
					bw.RunWorkerAsync(bwa);

					while (bw.IsBusy)
					{
						System.Windows.Forms.Application.DoEvents();
						System.Threading.Thread.Sleep(50);
					}
					// Null unless the download and decode both succeeded.
					image = bwa.Image;
				}
			}
			return (bwa.Result == 1);
		}

		/// <summary>
		/// Creates thumbnail from image avaliable by specified URL and returns its information.
		/// </summary>
		/// <param name="url">URL of original image.</param>
		/// <param name="thumbnail">Stream in which will be thumbnail saved.</param>
		/// <param name="imageWidth">Width of original image.</param>
		/// <param name="imageHeight">Height of original image.</param>
		/// <param name="imageSize">File size of original image.</param>
		/// <returns>Result of operation.</returns>
		public static Int16 CreateThumbnailFromURL(String url, Stream thumbnail, DesignerInfrastructure infrastructure,
		out Int32 imageWidth, out Int32 imageHeight, out Int32 imageSize)
		{
			return CreateThumbnailFromURL(url, thumbnail, infrastructure, 1F, out imageWidth, out imageHeight, out imageSize);
		}

		/// <summary>
		/// Creates thumbnail from image avaliable by specified URL and returns its information.
		/// </summary>
		/// <param name="url">URL of original image.</param>
		/// <param name="thumbnail">Stream in which will be thumbnail saved.</param>
		/// <param name="imageWidth">Width of original image.</param>
		/// <param name="imageHeight">Height of original image.</param>
		/// <param name="imageSize">File size of original image.</param>
		/// <returns>Result of operation.</returns>
		public static Int16 CreateThumbnailFromURL(String url, Stream thumbnail, DesignerInfrastructure infrastructure, float scaleFactor,
		out Int32 imageWidth, out Int32 imageHeight, out Int32 imageSize)
		{
			BackgroundWorkerArgument bwa = new BackgroundWorkerArgument();
			// The preset 2 is returned unchanged if the worker throws, and then reads the same as
			// an undecodable image.
			bwa.Result = 2;
			using (WaitFormHelper wf = new WaitFormHelper(infrastructure, true))
			{
				wf.SetInfoLabel(infrastructure.LanguageManager.GetString(572));
				wf.Show();

				using (MyBackgroundWorker bw = new MyBackgroundWorker())
				{
					bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWorkThumbnailFromURL);
					bwa.Url = url;
					bwa.Thumbnail = thumbnail;
					bwa.Infrastructure = infrastructure;
					// bw_DoWorkThumbnailFromURL also maps any value <= 0 to 1, so negative factors end up as 1
					// too.
					if (scaleFactor == 0)
					{
						bwa.ScaleFactor = 1F;
					}
					else
					{
						bwa.ScaleFactor = scaleFactor;
					}

					// Required because the URL helper calls ReportProgress. bw_ProgressChanged
					// then runs on the UI thread during the DoEvents loop and relabels the wait
					// form.
					bw.WorkerReportsProgress = true;
					bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(bw_ProgressChanged);
					bw.Tag = wf;
					bw.RunWorkerAsync(bwa);

					while (bw.IsBusy)
					{
						System.Windows.Forms.Application.DoEvents();
						System.Threading.Thread.Sleep(50);
					}
					imageWidth = bwa.ImageWidth;
					imageHeight = bwa.ImageHeight;
					imageSize = bwa.ImageSize;
				}
			}
			// Returns the URL helper's code: 0 success, 1 address check failed, 2 not a usable
			// image, 3 error.
			return bwa.Result;
		}

		/// <summary>
		/// Creates thumbnail from image avaliable by specified URL and returns its information.
		/// </summary>
		/// <param name="url">URL of original image.</param>
		/// <param name="thumbnail">Stream in which will be thumbnail saved.</param>
		/// <param name="imageWidth">Width of original image.</param>
		/// <param name="imageHeight">Height of original image.</param>
		/// <param name="imageSize">File size of original image.</param>
		/// <returns>Result of operation.</returns>
		public static Int16 CreateThumbnailFromURL(
			String url, Stream thumbnail, DesignerInfrastructure infrastructure,
			out Int32 imageWidth, out Int32 imageHeight, out Int32 imageSize, out byte[] originalImage)
		{
			// ScaleFactor is left at its default 0, which bw_DoWorkThumbnailFromURL turns into 1.
			originalImage = null;
			BackgroundWorkerArgument bwa = new BackgroundWorkerArgument();
			bwa.Result = 2;
			using (WaitFormHelper wf = new WaitFormHelper(infrastructure, true))
			{
				wf.SetInfoLabel(infrastructure.LanguageManager.GetString(572));
				wf.Show();

				using (MyBackgroundWorker bw = new MyBackgroundWorker())
				{
					bw.DoWork += new System.ComponentModel.DoWorkEventHandler(bw_DoWorkThumbnailFromURL);
					bwa.Url = url;
					bwa.Thumbnail = thumbnail;
					bwa.Infrastructure = infrastructure;
					bw.WorkerReportsProgress = true;
					bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(bw_ProgressChanged);
					bw.Tag = wf;
					bw.RunWorkerAsync(bwa);
					
					while (bw.IsBusy)
					{
						System.Windows.Forms.Application.DoEvents();
						System.Threading.Thread.Sleep(50);
					}
					imageWidth = bwa.ImageWidth;
					imageHeight = bwa.ImageHeight;
					imageSize = bwa.ImageSize;
					// Null unless the download itself completed.
					originalImage = bwa.OriginalImage;
				}
			}
			return bwa.Result;
		}

		/// <summary>
		/// Runs on the thread that started the worker; UserState carries the localized text that
		/// was passed to ReportProgress.
		/// </summary>
		private static void bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
		{
			(((MyBackgroundWorker)sender).Tag as WaitFormHelper).SetInfoLabel((String)e.UserState);
		}

		private static void bw_DoWorkThumbnailFromURL(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			BackgroundWorkerArgument bwa = (BackgroundWorkerArgument)e.Argument;
			if (bwa.ScaleFactor <= 0) bwa.ScaleFactor = 1F;
			Int32 width;
			Int32 height;
			Int32 size;
			byte[] orginalImage;
			// Result is assigned only after the helper returns, so an exception escaping the
			// helper leaves the caller's preset 2 in place. The outs are then copied into the
			// shared object for the UI thread.
			bwa.Result = ImageProcessor.CreateThumbnailFromURLEx(sender as MyBackgroundWorker, bwa.Url, bwa.Thumbnail,
				bwa.Infrastructure, bwa.ScaleFactor,
				out width, out height, out size, out orginalImage);
			bwa.ImageSize = size;
			bwa.ImageWidth = width;
			bwa.ImageHeight = height;
			bwa.OriginalImage = orginalImage;
		}

		/// <summary>
		/// Maps the file helper's bool to 1 or 0. An exception from opening the file skips these
		/// assignments and leaves Result at the caller's preset.
		/// </summary>
		private static void bw_DoWorkThumbnailFromFile(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			BackgroundWorkerArgument bwa = (BackgroundWorkerArgument)e.Argument;
			Int32 width;
			Int32 height;
			Int32 size;
			bwa.Result = ImageProcessor.CreateThumbnailFromFileEx(bwa.Url, bwa.Thumbnail,
				bwa.Infrastructure, bwa.ScaleFactor,
				out width, out height, out size) ? (Int16)1 : (Int16)0;
			bwa.ImageSize = size;
			bwa.ImageWidth = width;
			bwa.ImageHeight = height;
		}

		/// <summary>
		/// Involves no scale or thumbnail; only Result and Image are written back.
		/// </summary>
		private static void bw_DoWorkImageFromURL(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			BackgroundWorkerArgument bwa = (BackgroundWorkerArgument)e.Argument;
			System.Drawing.Image image;
			bwa.Result = ImageProcessor.GetImageFromURLEx(sender as MyBackgroundWorker, bwa.Url, bwa.Infrastructure, out image);
			bwa.Image = image;
		}
		/// <summary>
		/// Returns true only for a 200 or 206 reply. GetResponse throws WebException for error
		/// statuses and network failures, so those return false, with a dialog only on timeout.
		/// </summary>
		public static Boolean CheckURL(String url, DesignerInfrastructure infrastructure)
		{
			// Create a HttpWebrequest object to the desired URL.
			HttpWebRequest myHttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(url);
			// Asking for bytes 0–1 keeps the probe small: a server that honours the range replies
			// 206, one that ignores it replies 200, and both pass. Create and AddRange run outside
			// the try, so a malformed or non-HTTP address throws to the caller, and the URL
			// helpers map that to 3.
			myHttpWebRequest.AddRange(0, 1);

			HttpStatusCode result = 0;
			HttpWebResponse myHttpWebResponse = null;

			try
			{
				// Create a HttpWebResponse object to the desired URL.
				myHttpWebResponse = (HttpWebResponse)myHttpWebRequest.GetResponse();
				result = myHttpWebResponse.StatusCode;
				return (result == HttpStatusCode.OK || result == HttpStatusCode.PartialContent);
			}
			catch (WebException ex)
			{
				if (ex.Status == WebExceptionStatus.Timeout)
				{
					GUI.Dialogs.StandardHTMLDialog.Show(infrastructure.LanguageManager.GetString(LanguageIndex.Basic_Title),
							infrastructure.LanguageManager.GetString(LanguageIndex.ImageSelectorGeneral_WebTimeout), System.Windows.Forms.MessageBoxButtons.OK);
				}
				return false;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				// Closing the response releases its connection, so repeated checks do not hold
				// connections open.
				if (myHttpWebResponse != null) myHttpWebResponse.Close();
			}
		}
		#endregion
	}

	/// <summary>
	/// Mutable carrier between a public entry point and its DoWork handler. Inputs are set before
	/// RunWorkerAsync, and outputs are written by the worker and read after IsBusy is false.
	/// </summary>
	public class BackgroundWorkerArgument
	{
		String url;
		Stream thumbnail;
		DesignerInfrastructure infrastructure;
		Int32 imageWidth;
		Int32 imageHeight;
		Int32 imageSize;
		/// <summary>
		/// Meaning depends on the path: codes 0–3 for URL thumbnails, 1/0 for files and -1/1/3 for
		/// images, with 2 as the caller's preset.
		/// </summary>
		Int16 result;
		byte[] originalImage;
		Image _Image;
		/// <summary>
		/// Left at 0 unless set; the URL worker treats values of 0 or less as 1, while the file
		/// path passes the value through unchanged.
		/// </summary>
		Single scaleFactor;

		public System.Drawing.Image Image
		{
			get { return _Image; }
			set { _Image = value; }
		}

		public String Url
		{
			get { return url; }
			set { url = value; }
		}

		public Stream Thumbnail
		{
			get { return thumbnail; }
			set { thumbnail = value; }
		}

		public DesignerInfrastructure Infrastructure
		{
			get { return infrastructure; }
			set { infrastructure = value; }
		}

		public float ScaleFactor { get => scaleFactor; set => scaleFactor = value; }

		public Int32 ImageSize
		{
			get { return imageSize; }
			set { imageSize = value; }
		}

		public Int32 ImageWidth
		{
			get { return imageWidth; }
			set { imageWidth = value; }
		}

		public Int32 ImageHeight
		{
			get { return imageHeight; }
			set { imageHeight = value; }
		}

		public Int16 Result
		{
			get { return result; }
			set { result = value; }
		}

		public byte[] OriginalImage
		{
			get { return originalImage; }
			set { originalImage = value; }
		}
	}
	/// <summary>
	/// Adds a Tag so event handlers can reach the WaitFormHelper that the starting method owns.
	/// </summary>
	public class MyBackgroundWorker : System.ComponentModel.BackgroundWorker
	{
		Object tag;

		public Object Tag
		{
			get { return tag; }
			set { tag = value; }
		}
	}
}
