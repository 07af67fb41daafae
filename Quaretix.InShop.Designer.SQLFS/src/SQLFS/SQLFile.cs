/*
 * Holds one stored file in memory: metadata, data bytes and a separate thumbnail, with a changed
 * flag that most setters and assign methods raise on a real change. Data loads on demand: reading
 * Data calls PrepareData, which fires RawDataNeeded for a record with a non-empty ID, while
 * disableChangeState keeps that load from counting as a change. Assigning data recomputes a
 * content hash with evalHashCode and moves ChangedOn only when size or hash differ. Attach the
 * RawDataNeeded handler before the first read of Data, or that read returns only what is already
 * held.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;

namespace Quaretix.InShop.Designer.SQLFS
{
    public class SQLFile
    {
        /// <summary>
        /// A new record gets a fresh Guid, so only an ID explicitly set to Guid.Empty turns lazy
        /// loading off in PrepareData.
        /// </summary>
        private Guid   id = Guid.NewGuid();
        private SQLLevels level;
        private int    subLevelID = 0;
    	private string originalFileName; 
        private string originalExtension; 
        private string originalPath; 
        private int    size;
        /// <summary>
        /// int.MinValue marks an unknown dimension; ImageListBox prints dimensions only when both
        /// are positive.
        /// </summary>
        private int    dataWidth=int.MinValue;
        private int    dataHeight=int.MinValue;
        private byte[] originalImage=null;
        private byte[] data = null;
        private byte[] thumbnail;
        /// <summary>
        /// Set by the assign methods and AssignFromSqlFile; reading it, unlike IsDataAssigned,
        /// never triggers a load.
        /// </summary>
        private bool   dataAssigned = false;
        private bool   isNew = true;
        /// <summary>
        /// Becomes true after a RawDataNeeded handler returns, or at once for an empty ID, so a
        /// successful load happens only once per record.
        /// </summary>
        private bool dataRetrieved= false;
        private bool   changed = false;
        /// <summary>
        /// True only while a RawDataNeeded handler runs; the assign methods then skip PrepareData,
        /// the changed flag, ChangedOn and the hash, so loading stored bytes neither recurses nor
        /// marks the record modified.
        /// </summary>
        private bool disableChangeState = false;
        private int imageType;
        private string fileDescription;
        /// <summary>
        /// Stays DateTime.MinValue until an assignment changes the data size or hash.
        /// </summary>
        private DateTime changedOn = DateTime.MinValue;
        /// <summary>
        /// Starts at long.MinValue, the value evalHashCode returns for null or empty data, so
        /// assigning empty data to a fresh record leaves ChangedOn alone.
        /// </summary>
        private Int64 dataHashCode = Int64.MinValue;

        public bool DataAssigned
        {
            get
            {
                return dataAssigned;
            }
            set
            {
                dataAssigned = value;
            }
        }

        public bool IsNew
        {
            get
            {
                return isNew;
            }
            set
            {
                isNew = value;
            }
        }

        public Guid ID  
        {
            get
            {
                return id;
            }
            set
            {
                // Like the other guarded setters, assigning the value already held leaves changed
                // untouched.
                if (id != value)
                {
                    id = value;
                    changed = true;
                }
            }
        }

        public int DataWidth
        {
            get
            {
                return dataWidth;
            }
            set
            {
                if (dataWidth != value)
                {
                    dataWidth = value;
                    changed = true;
                }
            }
        }

        public int DataHeight
        {
            get
            {
                return dataHeight;
            }
            set
            {
                if (dataHeight != value)
                {
                    dataHeight = value;
                    changed = true;
                }
            }
        }


        public string FileDescription
        {
            get
            {
                return fileDescription;
            }
            set
            {
                // Unlike the metadata setters, FileDescription, ImageType and Size do not mark the
                // record changed.
                fileDescription = value;
            }
        }

        /// <summary>
        /// Asks the Windows shell for the display type name of an extension; the '*' pattern with
        /// SHGFI_USEFILEATTRIBUTES lets the lookup work without a real file. For example '.txt' is
        /// queried as '*.txt', and any exception returns an empty string.
        /// </summary>
        public static string GetFileDescription(string Extension)
        {
            try
            {
                SHFILEINFO shFileInfo = new SHFILEINFO();
                SHFileInfo.SHGetFileInfo("*" + Extension, 0, ref shFileInfo,
                                         (uint)Marshal.SizeOf(shFileInfo),
                                         SHFileInfo.SHGFI_TYPENAME | SHFileInfo.SHGFI_USEFILEATTRIBUTES);
                return shFileInfo.szTypeName;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }


        public SQLLevels Level
        {
            get
            {
                return level;
            }
            set
            {
                if (level != value)
                {
                    level = value;
                    changed = true;
                }
            }
        }

        public int SubLevelID
        {
            get
            {
                return subLevelID;
            }
            set
            {
                if (subLevelID != value)
                {
                    subLevelID = value;
                    changed = true;
                }
            }
        }

        public int ImageType
        {
            get
            {
                return imageType;
            }
            set
            {
                imageType = value;
            }
        }

        public string OriginalFileName
        {
            get
            {
                return originalFileName;
            }
            set
            {
                if (originalFileName != value)
                {
                    originalFileName = value;
                    changed = true;
                }
            }
        }

        public string OriginalExtension
        {
            get
            {
                return originalExtension;
            }
            set
            {
                if (originalExtension != value)
                {
                    originalExtension = value;
                    changed = true;
                }
            }
        }

        public string OriginalPath
        {
            get
            {
                return originalPath;
            }
            set
            {
                if (originalPath != value)
                {
                    originalPath = value;
                    changed = true;
                }
            }
        }

        public int Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }

        public DateTime ChangedOn
        {
            get
            {
                return changedOn;
            }
            set
            {
                changedOn = value;
            }
        }

        public Int64 DataHashCode
        {
            get
            {
                return dataHashCode;
            }
            set
            {
                dataHashCode = value;
            }
        }

        /// <summary>
        /// Rewinds the stream and reads its full Length, so the stream must be seekable; during a
        /// RawDataNeeded load the record is not marked changed.
        /// </summary>
        public void AssignThumbnailFromStream(Stream stream)
        {
            thumbnail = new byte[stream.Length];
            stream.Position = 0;
            stream.Read(thumbnail, 0, thumbnail.Length);
            if (!disableChangeState)
                changed = true;
        }

        public void ClearThumbnail()
        {
            // Marks the record changed even while disableChangeState is set.
            thumbnail = null;
            changed = true;
        }
        
        public void AssignDataFromStream(Stream stream)
        {
            // Loading the stored bytes first sets dataRetrieved, so a later read of Data does not
            // fire RawDataNeeded and let its handler replace the bytes assigned here. It also
            // makes the size and hash checks below compare against the stored version.
            if (!disableChangeState)
                PrepareData();
            data = new byte[stream.Length];
            stream.Position = 0;
            stream.Read(data, 0, data.Length);
            // ChangedOn moves when the length differs; with equal lengths the hash check in
            // recalcDataHash decides.
            if ((size != data.Length) && !disableChangeState)
            {
                changedOn = DateTime.Now;    
            }
            size = data.Length;
            if (!disableChangeState)
            {
                changed = true;
                recalcDataHash();
            }
            // dataAssigned is set in every case, including assignments made during a RawDataNeeded
            // load.
            dataAssigned = true;
        }

        /// <summary>
        /// Stores the new hash and stamps ChangedOn only when the content hashes differently, so
        /// reassigning identical bytes keeps the old timestamp.
        /// </summary>
        private void recalcDataHash()
        {
            long newHashCode = evalHashCode(data);
            if (newHashCode != dataHashCode)
            {
                changedOn = DateTime.Now;
                dataHashCode = newHashCode;
            }
        }

        /// <summary>
        /// Folds the digest into a long; an MD5 digest is 16 bytes, so the result is its first 8
        /// bytes XOR the next 8, read in the machine's byte order by BitConverter.
        /// </summary>
        private static long getMD5Hash(byte[] arr)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] byteRet = md5.ComputeHash(arr);
            if(byteRet.Length < 4)
                return 0;
            if (byteRet.Length < 8)
            {
                Int32 intRet = BitConverter.ToInt32(byteRet, 0); 
                return (long)intRet;
            }
            long firstPart = BitConverter.ToInt64(byteRet, 0);
            if(byteRet.Length < 16)
                return firstPart;
            long secondPart = BitConverter.ToInt64(byteRet, 8);
            long retResult = firstPart ^ secondPart;
            if(byteRet.Length >= 24)
            {
                long thirdPart = BitConverter.ToInt64(byteRet, 16);
                retResult = retResult ^ thirdPart;
            }
            return retResult;
        }

        /// <summary>
        /// Same folding as the overload above, applied to the digest of count bytes starting at
        /// startIndex.
        /// </summary>
        private static long getMD5Hash(byte[] arr, int startIndex, int count)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] byteRet = md5.ComputeHash(arr, startIndex, count);
            if(byteRet.Length < 4)
                return 0;
            if (byteRet.Length < 8)
            {
                Int32 intRet = BitConverter.ToInt32(byteRet, 0); 
                return (long)intRet;
            }
            long firstPart = BitConverter.ToInt64(byteRet, 0);
            if(byteRet.Length < 16)
                return firstPart;
            long secondPart = BitConverter.ToInt64(byteRet, 8);
            long retResult = firstPart ^ secondPart;
            if(byteRet.Length >= 24)
            {
                long thirdPart = BitConverter.ToInt64(byteRet, 16);
                retResult = retResult ^ thirdPart;
            }
            return retResult;
        }

        /// <summary>
        /// Content fingerprint stored as DataHashCode. Null or empty input gives long.MinValue, and
        /// up to 100000 bytes the whole array is hashed. Longer arrays XOR the hash of the first
        /// 100000 bytes with the hash of the last 1024, so for 250000 bytes the tail starts at
        /// 248976 and the bytes in between do not affect the result.
        /// </summary>
        public static long evalHashCode(byte[] aData)
        {
            if ((aData == null) || (aData.Length == 0))
                return long.MinValue;
            if (aData.Length <= 100000)
                return getMD5Hash(aData);
            long headHash = getMD5Hash(aData, 0, 100000); 
            long tailHash = getMD5Hash(aData, aData.Length - (1024), 1024);
            return headHash ^ tailHash;
        }

        /// <summary>
        /// Same steps as AssignDataFromStream; arr is copied, so later changes to the caller's
        /// array do not reach this record.
        /// </summary>
        public void AssignDataFromArray(byte[] arr)
        {
            if (!disableChangeState)
                PrepareData();
            data = new byte[arr.Length];
            Array.Copy(arr, data, arr.Length);
            if ((size != data.Length) && !disableChangeState)
            {
                changedOn = DateTime.Now;    
            }
            size = data.Length;
            if (!disableChangeState)
            {
                changed = true;
                recalcDataHash();
            }
            dataAssigned = true;
        }

        /// <summary>
        /// Copies content and metadata from another record but keeps this record's ID, level and
        /// sub-level. Reading file.Data may fire the source's RawDataNeeded, and data is copied
        /// only when the source has DataAssigned, yet DataAssigned is set true here either way. The
        /// result is always marked changed, with ChangedOn set to now.
        /// </summary>
        public void AssignFromSqlFile(SQLFile file)
        {
          
            if (file.Data != null && file.DataAssigned)
                data = (byte[])file.Data.Clone();

            if (file.Thumbnail != null)
                thumbnail = (byte[])file.Thumbnail.Clone();

            DataAssigned = true;
            DataHeight = file.DataHeight;
            dataRetrieved = file.dataRetrieved;
            DataWidth = file.DataWidth;
            FileDescription = file.FileDescription;
            imageType = file.imageType;
            OriginalExtension = file.OriginalExtension;
            originalFileName = file.originalFileName;
            OriginalPath = file.OriginalPath;
            Size = file.Size;
            changedOn = DateTime.Now;
            dataHashCode = file.DataHashCode;
            changed = true;
        }

        public string GetFileSizeString()
        {
            string ret = String.Empty;

            // Examples: 500 gives '500 b', 1536 gives '1.5 kB' and 2621440 gives '2.5 MB', with
            // separators from the current culture.
            if (size < 1024)
                ret = size.ToString() + " b";
            else if (size < 1024 * 1024)
                ret = ((double)size / 1024).ToString("#,##0.##") + " kB";
            else
                ret = ((double)size / 1024.0 / 1024.0).ToString("#,##0.##") + " MB";

            return ret;

        }

        public void ClearData()
        {
            // Size drops to 0 so GetFileSizeString reports '0 b', while DataHashCode and ChangedOn
            // keep their values.
            data = null;
            size = 0;
            changed = true;
        }


        
        public void AssignDataFromFile(String fileName)
        {
            // A missing file is ignored silently and leaves the record unchanged.
            if (!System.IO.File.Exists(fileName))
                return;

            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                AssignDataFromStream(fs);
            }
        }

        public void AssignThumnailFromFile(String fileName)
        {
            // There is no existence check here, so a missing file makes the FileStream constructor
            // throw.
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                AssignThumbnailFromStream(fs);
            }
        }

        /// <summary>
        /// Decodes the thumbnail bytes, returning null when there is no thumbnail or the bytes are
        /// not a readable image; the caller owns and disposes the result.
        /// </summary>
        public Image GetThumbnailAsImage()
        {
            Image ret = null;
            if (thumbnail == null) return null;
            using (MemoryStream ms = new MemoryStream(thumbnail))
            {
                try
                {
                    ret = Image.FromStream(ms);
                }
                catch (Exception)
                {
                    ret = null;
                }
            }
            return ret;
        }

        /// <summary>
        /// Decodes Data, which may trigger a RawDataNeeded load. A Bitmap is redrawn into a new
        /// Bitmap so it no longer depends on the MemoryStream closed at the end of this block,
        /// which GDI+ needs open for images read by Image.FromStream. Indexed formats become 32bpp
        /// ARGB because Graphics.FromImage cannot draw onto an indexed bitmap.
        /// </summary>
        public Image GetImageAsImage()
        {
            Image ret = null;
            if (Data == null) return null;
            using (MemoryStream ms = new MemoryStream(Data))
            {
                try
                {
                    Image img = Image.FromStream(ms);
                    if (img != null)
                    {
                        if (img is Bitmap)
                        {
                            PixelFormat newFormat = (img.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format32bppArgb : img.PixelFormat;
                            Bitmap newImg = new Bitmap(img.Width, img.Height, newFormat);
                            if (img.VerticalResolution > 0 && img.HorizontalResolution > 0)
                                (newImg as Bitmap).SetResolution(img.VerticalResolution, img.HorizontalResolution);
                            using (Graphics gr = Graphics.FromImage(newImg))
                                gr.DrawImageUnscaled(img, 0, 0);
                            img.Dispose();
                            return newImg;

                        }
                        else
                        {
                            return img;
                        }
                    }
                }
                catch (Exception)
                {
                    ret = null;
                }
            }
            return ret;
        }

        public void WriteThumnailToStream(Stream stream)
        {
            // Writes the raw thumbnail bytes at the stream's current position.
            stream.Write(Thumbnail, 0, Thumbnail.Length);
        }

        public void WriteDataToStream(Stream stream)
        {
            // Goes through Data, so it can load the stored bytes before writing.
            stream.Write(Data, 0, Data.Length);
        }

        public bool IsThumbnailAssigned()
        {
            return thumbnail != null ? true : false;
        }

        public bool IsDataAssigned()
        {
            // Reads through Data and can therefore fire RawDataNeeded, unlike DataAssigned and
            // IsThumbnailAssigned.
            return Data != null ? true : false;
        }

        public bool Changed
        {
            get
            {
                return changed;
            }

            set
            {
                changed = value;
            }
        }

        /// <summary>
        /// Lazy loader behind Data and the assign methods. With an empty ID or a finished earlier
        /// load it returns at once. With no RawDataNeeded handler it does nothing and leaves
        /// dataRetrieved false, so a later call with a handler still loads. If the handler throws,
        /// finally still clears disableChangeState and dataRetrieved stays false.
        /// </summary>
        private void PrepareData()
        {
            if (id == Guid.Empty)
                dataRetrieved = true;
            if (dataRetrieved)
                return;

            if (RawDataNeeded != null)
            {
                disableChangeState = true;
                try
                {
                    RawDataNeeded(this, new EventArgs());
                    dataRetrieved = true;
                }
                finally
                {
                    disableChangeState = false;
                }
            }
        }

        public byte[] Data 
        {
            get
            {
                PrepareData();
                return data; 
            }
        }

        /// <summary>
        /// Raised by PrepareData for a record with a non-empty ID until a handler has returned;
        /// assignments made through AssignDataFromStream or AssignDataFromArray inside the handler
        /// skip change tracking.
        /// </summary>
        public event EventHandler RawDataNeeded;

        public byte[] OriginalImage
        {
            get
            {
                return originalImage;
            }
            set
            {
                originalImage = value;
            }
        }
        
        /// <summary>
        /// Returns the stored thumbnail array itself, not a copy; AssignFromSqlFile clones it when
        /// copying.
        /// </summary>
        public byte[] Thumbnail
        {
            get
            {
                return thumbnail; 
            }
        }

    }
}
