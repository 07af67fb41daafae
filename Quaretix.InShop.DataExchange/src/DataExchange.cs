/*
 * Exports pictures stored as database blobs into a local folder tree, packs that tree into a zip
 * file and sends it to a remote destination through DataTransporter, reporting progress through
 * one event. ExportPicturesFromDB drives the flow: for each PictureInfo it creates a folder,
 * writes the blob through SaveFileData and SaveBlobToStream, and raises OnExporting, stopping the
 * loop when a handler sets Cancel. PackingData then zips the folder, and TransferData creates the
 * remote directories, sends the files and asks the server to unpack them. Progress callbacks from
 * the packer and the transporter are turned into ExportEventArgs, and their EnumAction tells
 * handlers which stage is running. ImageSelector separately scales an image stream into a PNG
 * thumbnail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml.XPath;
using System.Net;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.DataConnectors;
using System.Data.SqlClient;
using Quaretix.inShop.DatabaseLayer.DBEngine;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Scales an image to fit an 80 by 60 box, keeping its aspect ratio and writing the result as
    /// PNG.
    /// </summary>
    class ImageSelector
    {
        private const int THUMBNAIL_WIDTH = 80;
        private const int THUMBNAIL_HEIGHT = 60;

        /// <summary>
        /// The image is decoded before the try, so a stream that cannot be decoded raises an
        /// exception instead of returning false; later failures return false.
        /// </summary>
        public static bool CreateThumbnailFromStream(System.IO.Stream originalImage, System.IO.Stream thumbnail, out int imageWidth, out int imageHeight, out int imageSize)
        {
            imageWidth  = 0;
            imageHeight = 0;
            imageSize   = 0;

            System.Drawing.Image img = System.Drawing.Image.FromStream(originalImage);
            try
            {
                try {

                    imageWidth = img.Width;
                    imageHeight = img.Height;
                    // imageSize is the byte length of the source stream, not a pixel count.
                    imageSize = (int)originalImage.Length;

                    // The limits never exceed the image itself, so an image smaller than the box
                    // keeps its size: 50 by 40 stays 50 by 40.
                    int limitWidth = Math.Min(THUMBNAIL_WIDTH, imageWidth);
                    int limitHeight = Math.Min(THUMBNAIL_HEIGHT, imageHeight);

                    int width, height;
                    // The side that reaches its limit first is fixed to that limit and the other
                    // side is scaled by the ratio. For example, 800 by 400 gives width 80 and
                    // height 80 * 400 / 800 = 40.
                    if ((long)img.Width * limitHeight > (long)img.Height * limitWidth)
                    {
                        width = limitWidth;
                        // The result is truncated toward zero and clamped to 1, so a very wide
                        // 8000 by 50 image gives 80 * 50 / 8000 = 0.5, truncated to 0, then set to
                        // 1.
                        height = (int)(limitWidth * (double)1 / img.Width * (double)img.Height);
                        if (height == 0)
                            height = 1;
                    }
                    else
                    {
                        // Ties also land here. For 300 by 600, 300 * 60 is not greater than 600 *
                        // 80, so height is fixed at 60 and width is 60 / 600 * 300 = 30.
                        width = (int)(limitHeight * (double)1 / img.Height * (double)img.Width);
                        if (width == 0)
                            width = 1;
                        height = limitHeight;
                    }
                    // A 32 bit ARGB bitmap keeps any transparency, and the PNG format preserves
                    // it.
                    using (Image image = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
                    {
                        using (Graphics resizedImage = Graphics.FromImage(image))
                        {
                            resizedImage.CompositingQuality = CompositingQuality.HighQuality;
                            resizedImage.SmoothingMode = SmoothingMode.HighQuality;
                            resizedImage.InterpolationMode = InterpolationMode.HighQualityBicubic;

                            resizedImage.DrawImage(img, 0, 0, width, height);
                            // The PNG is written at the thumbnail stream's current position, and
                            // the stream is left open for the caller.
                            image.Save(thumbnail, System.Drawing.Imaging.ImageFormat.Png);

                            return true;
                        }
                    }
                }
                catch
                {

                    // Any exception from resizing or saving ends here. The out values may already
                    // hold the source size even though the method returns false.
                    return false;
                }

            }
            finally
            {
                // The decoded image is disposed on every path, but the source stream is not closed
                // here.
                img.Dispose();
            }


        }
    }   

    public class FileExchanger
    {
        private List<PictureInfo> _Pictures = null;
        private BusinessCore _Core = null;

        /// <summary>
        /// Forwards the packer's progress as a DATAPACKING event; counts are cast from long to int.
        /// Cancel stays false when no handler is attached.
        /// </summary>
        public void packing_OnOperation(long position, long count, string filename, out bool cancel)
        {
            cancel = false;
            if (OnExporting != null)
            {
                ExportEventArgs e = new ExportEventArgs();
                e.Position = (int)position;
                e.Name = filename;
                e.Action = EnumAction.DATAPACKING;
                e.MaxCount = (int)count;
                OnExporting(e);

                cancel = e.Cancel;

            }


        }
        /// <summary>
        /// Names the remote folder under data\in that TransferData and the unpack request both use.
        /// </summary>
        private string _ExchangerID = null;

        /// <summary>
        /// Raised once before the upload; MaxCount carries the total, and Position starts at 0.
        /// </summary>
        public void _DataTransfer_OnInitUploadFiles(long Count)
        {
            if (OnExporting != null)
            {
                ExportEventArgs e = new ExportEventArgs();
                e.Position = 0;
                e.Name = string.Empty;
                e.Action = EnumAction.UPLOADDATA;
                e.MaxCount = (int)Count;
                OnExporting(e);
            }
        }

        public void _DataTransfer_OnUploadingFiles(long Position, out bool Cancel, string Name)
        {
            Cancel = false;
            if (OnExporting != null)
            {
                ExportEventArgs e = new ExportEventArgs();
                e.Position = (int)Position;
                e.Name = Name;
                e.Action = EnumAction.UPLOADDATA;
                // MaxCount is int.MinValue here rather than a count, so handlers must take the
                // total from the earlier UPLOADDATA event raised by
                // _DataTransfer_OnInitUploadFiles.
                e.MaxCount = int.MinValue;
                OnExporting(e);
                Cancel = e.Cancel;

            }
        }

        /// <summary>
        /// No event is raised when the upload finishes.
        /// </summary>
        public void _DataTransfer_OnFinishUploadFiles()
        {


        }

        /// <summary>
        /// Creates the transporter from userdata and subscribes to its upload callbacks, so
        /// progress flows into OnExporting from this point on.
        /// </summary>
        public FileExchanger(List<PictureInfo> Pictures, BusinessCore Core, string ExchangerID, UserData userdata)
        {
            _Core = Core;
            _Pictures = Pictures;
            _DataTransfer = new DataTransporter(userdata);
            _DataTransfer.OnUploadingFiles += new DataTransporter.UploadingFiles(this._DataTransfer_OnUploadingFiles);
            _DataTransfer.OnInitUploadFiles += new DataTransporter.InitUploadFiles(_DataTransfer_OnInitUploadFiles);
            _DataTransfer.OnFinishUploadFiles += new DataTransporter.FinishUploadFiles(_DataTransfer_OnFinishUploadFiles);
            _ExchangerID = ExchangerID;
        }
        /*************** Events ***************/
        public delegate void Exporting(ExportEventArgs Args);
        /// <summary>
        /// A single event covers every stage; handlers tell the stages apart by Action and may set
        /// Cancel.
        /// </summary>
        public event Exporting OnExporting;

        private string _Password;
        public string Password
        {
            get
            {
                return this._Password;
            }
            set
            {
                this._Password = value;
            }
        }
        private string _UserID;
        public string UserID
        {
            get
            {
                return this._UserID;
            }
            set
            {
                this._UserID = value;
            }
        }

        private string NestID;
        public string _NestID
        {
            get
            {
                return this.NestID;
            }
            set
            {
                this.NestID = value;
            }
        }

        /// <summary>
        /// If the first MakeDirectory fails, the error is only stored in firsterror and the method
        /// goes on. Only failures in the later steps are thrown.
        /// </summary>
        private void TransferData(string Source, string Destination)
        {
            string firsterror = string.Empty;
            string operation = string.Empty;
            try
            {
                _DataTransfer.MakeDirectory(Destination);

            }
            catch (WebException ex)
            {
                firsterror = ex.Message;
                // For FTP responses, the server's status description replaces the generic
                // exception message.
                if (ex.Response is FtpWebResponse)
                {
                    FtpWebResponse ftpres = ex.Response as FtpWebResponse;
                    firsterror = ftpres.StatusDescription;
                }
            }
            catch (Exception ex)
            {
                firsterror = ex.Message;
            }


            operation = "creating directory";

            try
            {            
                // From here on the error message reports the extended path, for example
                // data\in\<id>\FILES.
                Destination = Destination + @"\FILES";
                _DataTransfer.MakeDirectory(Destination);
                operation = "sending files to directory";
                _DataTransfer.SendFiles(Source, Destination);
                Hashtable data2 = new Hashtable();
                data2.Add("Source", @"data\in\" + _ExchangerID + @"\FILES");
                data2.Add("Destination", "files");
                operation = "unpacking data in";
                // The unpack request points the server at the uploaded folder and names "files" as
                // the target.
                _DataTransfer.SendWWWRequest(DataTransporter.EnumWWWAction.UNPACKINGDATAEX, data2);

            }
            catch (Exception ex)
            {
                // The wrapped message names the step that failed along with the first and current
                // errors, and it keeps the original exception as the inner exception.
                throw new Exception(string.Format("Error " + operation + " \"{0}\", first error: \"{1}\", current error: \"{2}\"", Destination, firsterror, ex.Message), ex);
            }
        }


        /// <summary>
        /// The fields are public and mutable, and the code that raises the event reads Cancel back
        /// after each call.
        /// </summary>
        public class ExportEventArgs : EventArgs
        {
            public ExportEventArgs(string Name, int Postion)
            {
                this.Name = Name;
                Position = Postion;
            }

            public ExportEventArgs()
            {
            }

            public int Position;
            public string Name;
            public bool Cancel;
            public int MaxCount;
            public EnumAction Action;
        }


        /// <summary>
        /// A single Args instance is reused for every picture. For Path C:\exp, ObjectDef Item,
        /// Property Image and Path a.jpg, the file goes to C:\exp\FILES\FILES\Item\Image\a.jpg.
        /// </summary>
        public void ExportPicturesFromDB(string Path)
        {
            bool Cancel = false;
            string pscfilename;
            ExportEventArgs Args = new ExportEventArgs();

            for (int i = 0; i < _Pictures.Count; i++)
            {
                pscfilename = System.IO.Path.Combine(Path, @"FILES\FILES");
                pscfilename = System.IO.Path.Combine(pscfilename, _Pictures[i].ObjectDef);
                pscfilename = System.IO.Path.Combine(pscfilename, _Pictures[i].Property);

                // Creates all missing levels and does not fail if the folder already exists.
                DirectoryInfo di = Directory.CreateDirectory(pscfilename);

                pscfilename = System.IO.Path.Combine(pscfilename, _Pictures[i].Path);
                // An empty PictureID writes no file, but the progress event is still raised for
                // that picture.
                SaveFileData(pscfilename, _Pictures[i].PictureID);


                if (OnExporting != null)
                {
                    Args.Name = _Pictures[i].Path;
                    Args.Position = i + 1;
                    Args.Action = EnumAction.EXPORTPICTURESFROMDB;
                    Args.MaxCount = _Pictures.Count;
                    OnExporting(Args);

                    // Cancel only ends the loop; packing and transfer below still run.
                    if (Args.Cancel)
                        break;                    
                }
            }

            // Packing and sending start from Path\FILES, and PackingData zips its inner FILES
            // folder into output.zip beside it.
            string srcdir = System.IO.Path.Combine(Path, @"FILES");
            PackingData(srcdir);
            TransferData(srcdir, @"data\in\" + _ExchangerID);

        }

        public void PackingData(string fPath)
        {

            DataPacking packing = new DataPacking();
            packing.OnOperation += new DataPacking.RunOperation(packing_OnOperation);

            packing.Comprime = false;

            packing.Directory = System.IO.Path.Combine(fPath, @"FILES");
            packing.ZipFile = System.IO.Path.Combine(fPath, @"output.zip");
            packing.RecursivePack();
        }

        /// <summary>
        /// An empty guid returns at once, but a null guid still runs the query, with an empty
        /// literal. Single quotes are doubled to keep the guid inside the SQL string literal.
        /// </summary>
        private void SaveFileData(string filename, string guid)
        {
            if (guid == string.Empty)
                return;

            String SQL = @"SELECT blobData FROM [DSG_SQLFS_File] WHERE guidID = '" + (guid ?? string.Empty).Replace("'", "''") + "'";


            SqlDataReader dr = _Core.DBEngineMod.ExecuteReader(System.Data.CommandType.Text, SQL);
            try
            {
                // Only the first row is used; if there is no row, no file is created.
                if (dr.Read())
                    SaveBlobToStream(dr, 0, filename);          // Save data from column A to file on disk

            }
            finally
            {
                // The reader is closed even if writing the file throws.
                dr.Close();
            }

        }

        /// <summary>
        /// Copies the blob in 32 KB chunks. A 70000 byte blob is read as 32768, 32768 and then a
        /// 4464 byte rest. A blob of exactly 65536 bytes ends on a read of 0, so no rest is
        /// written. The null check always looks at column 0, whatever colIndex is.
        /// </summary>
        private void SaveBlobToStream(SqlDataReader dr, Int32 colIndex, string filename)
        {

            Byte[] bytes = new Byte[32768];
            Int64 startIndex = 0;
            if (dr[0] != DBNull.Value)
            {
                // Get data from BLOB
                Int64 bytesRetreived = dr.GetBytes(colIndex, startIndex, bytes, 0, bytes.Length);

                // Exit if no data

                if (bytesRetreived == 0)
                    return;

                // FileMode.Create overwrites any existing file. A null or empty blob returns
                // before this point, so no file is created for it.
                FileStream fs = new FileStream(filename, FileMode.Create);
                try
                {
                    while (bytesRetreived == bytes.Length)
                    {
                        fs.Write(bytes, 0, (Int32)bytesRetreived);
                        startIndex += bytes.Length;
                        bytesRetreived = dr.GetBytes(colIndex, startIndex, bytes, 0, bytes.Length);
                    }
                    if (bytesRetreived > 0)
                        fs.Write(bytes, 0, (Int32)bytesRetreived);    // Write rest

                }
                finally
                {
                    fs.Close();
                }


            }

        }


        /// <summary>
        /// Exposes the transporter built in the constructor, whose upload callbacks are already
        /// wired to OnExporting.
        /// </summary>
        public DataTransporter DataTransfer
        {
            get
            {
                return _DataTransfer;
            }
        }
        private DataTransporter _DataTransfer = null;
    }
}
