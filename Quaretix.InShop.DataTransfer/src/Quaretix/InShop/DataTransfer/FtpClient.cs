/*
 * Transfers files to and from an FTP server whose address and login come from the supplied
 * UserData configuration. Each operation builds its URI with CreatePath from the configured
 * address and a relative path, gets a configured request from GetRequest, and runs a single
 * FtpWebRequest. UploadFile and DownloadFile copy data in 64 KB blocks and raise init, progress
 * and finish events. A progress handler can stop the copy through its out Cancel flag.
 * TryUploadFile and TryDownloadFile wrap those methods in a retry loop with pauses and gather
 * every failure into one exception, while each transfer's outcome switches keep-alive on or off
 * for the next request.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Collections.Generic;

namespace Quaretix.InShop.DataTransfer
{
    #region FtpClient

    public class FtpClient
    {
        /// <summary>
        /// Upload events: init gets the local file length and its file name, progress gets the
        /// bytes sent so far and can set Cancel to stop after the current block, and finish follows
        /// the attempt.
        /// </summary>
        public delegate void InitUploadFile(long Count, string Name);
        public delegate void UploadingFile(long Position, out Boolean Cancel);
        public delegate void FinishUploadFile();
        public event InitUploadFile OnInitUploadFile;
        public event UploadingFile OnUploadingFile;
        public event FinishUploadFile OnFinishUploadFile;
        /// <summary>
        /// Download events mirror the upload ones, but init gets the size from GetFileSize and the
        /// full FTP URI, and finish fires only after a copy that ended without exception.
        /// </summary>
        public delegate void InitDownloadFile(long Count, string Name);
        public delegate void DownloadingFile(long Position, out Boolean Cancel);
        public delegate void FinishDownloadFile();
        public event InitDownloadFile OnInitDownloadFile;
        public event DownloadingFile OnDownloadingFile;
        public event FinishDownloadFile OnFinishDownloadFile;


        private UserData _UserData;
        private Boolean _Passive;
        /// <summary>
        /// _KeepAliveAllowed is set by each transfer's outcome and vetoes _KeepAlive, so KeepAlive
        /// reports true only while both are true.
        /// </summary>
        private Boolean _KeepAliveAllowed = true;
        private Boolean _KeepAlive = true;
        private ProxySettings _ProxySettings;

        public FtpClient(UserData UserData)
        {
            _UserData = UserData;
        }

        public Boolean Passive
        {
            get { return _Passive; }
            set { _Passive = value; }
        }

        public ProxySettings ProxySettings
        {
            get { return _ProxySettings; }
            set { _ProxySettings = value; }
        }

        /// <summary>
        /// Credentials and address are read through UserData's ConfigTable on each access, not
        /// stored in this class.
        /// </summary>
        public String UserID
        {
			get { return _UserData.ConfigTable.FtpUID; }
        }

        public String Password
        {
			get { return _UserData.ConfigTable.FtpPassword;	}
        }

        public Boolean KeepAlive
        {
            get { return _KeepAlive && _KeepAliveAllowed; }
            set { _KeepAlive = value; }
        }

		public string FtpAddress { get { return _UserData.ConfigTable.FtpAddress; } }

        /// <summary>
        /// Create proper formated ftp file path: path1 + (optional '/') + path2
        /// example: "ftp://ftp.example/" + "/" + "/inshop/feeds/16/feed-16.xml2" = "ftp://ftp.example/inshop/feeds/16/feed-16.xml2"
        /// </summary>
        private string CreatePath(string path1, string path2)
        {
            // A null path2 throws here. An empty one yields path1 followed by a single '/'.
            string sp = path2.StartsWith("/") ? path2 : "/" + path2;
            return path1 + sp;
        }

        /// <summary>
        /// Try upload local file to ftp server.
        /// Retry if an exception occurs.
        /// </summary>
        /// <param name="MaxRetryCount">How many times can we retry operation</param>
        public void TryUploadFile(string Source, string Destination, int MaxRetryCount)
        {
            Boolean uploaded = false;
            Int32 actualRetryCount = 0;

            List<Exception> allCaughtExceptions = new List<Exception>();
            // The body runs at least once, so a MaxRetryCount of zero or less still makes one
            // attempt. With MaxRetryCount 3 and every attempt failing, the pauses are 5, 30 and 30
            // seconds, the last one coming before the loop ends, so the method throws after about
            // 65 seconds plus the attempt times.
            do
            {
                try
                {
                    UploadFile(Source, Destination);
                    uploaded = true;
                }
                catch (Exception ex)
                {
                    uploaded = false;
                    // Each failure is stamped with the local time of its catch, so the aggregated
                    // exception shows when each attempt failed.
                    ex.Data["Time"] = DateTime.Now.ToString();
                    allCaughtExceptions.Add(ex);
                    ++actualRetryCount;
                    // Pockame 5 sekund na prvni pokus a 30 sekund na cekani u ostatnich opakovani
                    if (actualRetryCount == 1)
                        System.Threading.Thread.Sleep(5 * 1000);
                    else
                        System.Threading.Thread.Sleep(30 * 1000);
                }
            } while (!uploaded && actualRetryCount < MaxRetryCount);

            if (!uploaded)
            {
                // The caught exceptions go into Data under UploadFileError-0, -1 and so on, in
                // attempt order, along with the source and destination, because the thrown
                // Exception has no InnerException.
                Exception genericException = new Exception("UploadFile failed " + MaxRetryCount + " times.");

                for (int i = 0; i < allCaughtExceptions.Count; i++)
                {
                    genericException.Data.Add("UploadFileError-" + i, allCaughtExceptions[i]);
                }

                genericException.Data["TryUploadFile-Source"] = Source;
                genericException.Data["TryUploadFile-Destination"] = Destination;

                throw genericException;
            }
        }

        public void UploadFile(String Source, String Destination)
        {
            FtpWebRequest request = null;
            try
            {
                FileInfo fInfo = new FileInfo(Source);

                string ftpTargetPath = CreatePath(FtpAddress, Destination);
                request = GetRequest(ftpTargetPath);

                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.Credentials = new NetworkCredential(UserID, Password);
                request.UseBinary = true;

                // Timeouts are in milliseconds: 15 s for getting the stream and for each read or
                // write. MaxIdleTime is set on the ServicePoint, so it applies to every request
                // sharing that service point.
                request.ReadWriteTimeout = 15000;
                request.ServicePoint.MaxIdleTime = 700000;
                request.Timeout = 15000;

                Int32 i;
                Int32 pos = 0;
                Byte[] data = new Byte[65536];

                using (FileStream fs = fInfo.OpenRead())
                {
                    try
                    {
                        Boolean cancel = false;
                        // Fires before the request stream is opened, so a handler sees the size
                        // even when connecting fails.
                        if (OnInitUploadFile != null)
                            OnInitUploadFile(fs.Length, Path.GetFileName(Source));

                        using (Stream ftpstream = request.GetRequestStream())
                        {
                            try
                            {
                                // The loop stops on the first short read, which marks end of file.
                                // A length that is a multiple of 65536 takes one more read that
                                // returns 0 and writes an empty block. Example: 150000 bytes gives
                                // reads of 65536, 65536 and 18928, with pos reported as 65536,
                                // 131072 and 150000.
                                do
                                {
                                    i = fs.Read(data, 0, data.Length);
                                    pos += i;
                                    ftpstream.Write(data, 0, i);

                                    if (OnUploadingFile != null)
                                        OnUploadingFile(pos, out cancel);

                                    // Cancelling only leaves the loop. The stream is still closed
                                    // and no exception is raised.
                                    if (cancel) break;
                                } while (i == data.Length);
                                
                                ftpstream.Close();
                                _KeepAliveAllowed = true; // mame uspesnou komunikaci, muzeme pouzit keepalive pri pristi komunikaci
                            }
                            catch (System.Net.WebException ex)
                            {
                                _KeepAliveAllowed = false;   // pri odpojeni WebException nakazuje pouzit pri pristi komunikaci keepalive false
                                throw ex;
                            }
                            finally
                            {
                                // Errors from this second close are swallowed so they cannot
                                // replace an exception already in flight.
                                try { ftpstream.Close(); } catch (Exception) { }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        try { fs.Close(); } catch (Exception) { }
                        // Being in finally, finish is raised after success, cancel and failure
                        // alike, once the local file has been opened.
                        if (OnFinishUploadFile != null)
                            OnFinishUploadFile();
                    }
                }
            }
            finally
            {
                request = null;
            }
        }


        /// <summary>
        /// Runs the request and reads the whole body as text with StreamReader's default encoding.
        /// Exceptions from GetResponse or the read propagate, and only WebExceptions from the
        /// explicit closes are ignored.
        /// </summary>
        private String GetStringResponse(FtpWebRequest request)
        {
            String res = String.Empty; // will hold the catalog for us baby
            using (FtpWebResponse response = request.GetResponse() as FtpWebResponse)
            {
                long size = response.ContentLength;

                try
                {
                    using (Stream datastream = response.GetResponseStream())
                    using (StreamReader sr = new StreamReader(datastream))
                    {
                        res = sr.ReadToEnd();
                        try { sr.Close(); }
                        catch (WebException) { }

                        try { datastream.Close(); }
                        catch (WebException) { }
                    }
                }
                finally
                {
                    try { response.Close(); }
                    catch (WebException) { }
                }
            }

            return res;
        }


        /// <summary>
        /// Every request gets passive mode, credentials, the optional FTP proxy and the current
        /// KeepAlive value here, so callers set only Method and the transfer options.
        /// </summary>
        private FtpWebRequest GetRequest(String URI)
        {
            FtpWebRequest result = WebRequest.Create(URI) as FtpWebRequest;
            result.UsePassive = _Passive;
            result.Credentials = new NetworkCredential(UserID, Password);
            if (_ProxySettings != null) result.Proxy = _ProxySettings.FTPProxy;
            result.KeepAlive = KeepAlive;
            return result;
        }

        // Retrieve the list of files or subdirectories within a directory
        public String[] ListDirectory(string Directory)
        {
            string sFtpPath = CreatePath(FtpAddress, Directory);
            FtpWebRequest request = GetRequest(sFtpPath);
            request.Method = WebRequestMethods.Ftp.ListDirectory;
            String catalog = GetStringResponse(request); // will hold the catalog for us baby

            // Normalizing CRLF to LF lets one split handle both line endings. Empty entries are
            // kept, so a listing of a and b, each ending in CRLF, returns a, b and an empty
            // string.
            catalog = catalog.Replace("\r\n", "\n");

            // everything within gets wrapped into catalogcontent
            String[] catalogcontents = catalog.Split(new String[] { "\n" }, StringSplitOptions.None);
            return catalogcontents;
        }

        // Create a new subdirectory within a directory
        public void MakeDirectory(String Path)
        {
            string sFtpPath = CreatePath(FtpAddress, Path);
            FtpWebRequest request = GetRequest(sFtpPath);
            request.Method = WebRequestMethods.Ftp.MakeDirectory;
            // The response is only disposed. A server refusal surfaces as the WebException that
            // GetResponse throws.
            using (FtpWebResponse response = request.GetResponse() as FtpWebResponse)
            {
                response.Close();
            }
        }

        public Int32 GetFileSize(String File)
        {
            Int32 result = -1;
            string sFtpPath = CreatePath(FtpAddress, File);
            FtpWebRequest request = GetRequest(sFtpPath);
            request.Method = WebRequestMethods.Ftp.GetFileSize;
            try
            {
                using (FtpWebResponse response = request.GetResponse() as FtpWebResponse)
                {
                    // ContentLength is narrowed to Int32. The -1 start value survives only if the
                    // response reports -1, and in that case DownloadFile skips the transfer.
                    result = (Int32)response.ContentLength;
                }
            }
            catch (Exception e)
            { throw e; }
            return result;
        }

        /// <summary>
        /// Try download file from ftp server to local disk.
        /// Retry if an exception occurs.
        /// </summary>
        /// <param name="MaxRetryCount">How many times can we retry operation</param>
        public void TryDownloadFile(string Source, string Destination, bool Overwrite, int MaxRetryCount)
        {
            bool downloaded = false;
            int actualRetryCount = 0;

            List<Exception> allCaughtExceptions = new List<Exception>();
            do
            {
                try
                {
                    DownloadFile(Source, Destination, Overwrite);
                    downloaded = true;
                }
                catch (Exception ex)
                {
                    downloaded = false;
                    ex.Data["Time"] = DateTime.Now.ToString();
                    allCaughtExceptions.Add(ex);
                    ++actualRetryCount;
                    // Pockame 5 sekund na prvni pokus a 30 sekund na cekani u ostatnich opakovani
                    if (actualRetryCount == 1)
                        System.Threading.Thread.Sleep(5 * 1000);
                    else
                        System.Threading.Thread.Sleep(30 * 1000);
                }
            } while (!downloaded && actualRetryCount < MaxRetryCount);

            if (!downloaded)
            {
                Exception genericException = new Exception("DownloadFile failed " + MaxRetryCount + " times.");

                for (int i = 0; i < allCaughtExceptions.Count; i++)
                {
                    genericException.Data.Add("DownloadFileError-" + i, allCaughtExceptions[i]);
                }

                genericException.Data["TryUploadFile-Source"] = Source;
                genericException.Data["TryUploadFile-Destination"] = Destination;
                genericException.Data["TryUploadFile-Overwrite"] = Overwrite;

                throw genericException;
            }
        }

        public void DownloadFile(String Source, String Destination, Boolean Overwrite)
        {
            // The size is fetched by a separate request made first. A missing remote file makes it
            // throw, and its value only feeds OnInitDownloadFile.
            int fileSize = GetFileSize(Source);
            if (fileSize > -1)
            {
                // With Overwrite an existing file is truncated before writing. Without it an
                // existing file makes the open fail and the file is left untouched.
                FileInfo fInfo = new FileInfo(Destination);
                string sFtpPath = CreatePath(FtpAddress, Source);
                FtpWebRequest request = GetRequest(sFtpPath);

                request.Method = WebRequestMethods.Ftp.DownloadFile;
                request.UseBinary = true;
                request.ReadWriteTimeout = 15000;
                request.ServicePoint.MaxIdleTime = 700000;
                request.Timeout = 15000;

				using (FtpWebResponse response = request.GetResponse() as FtpWebResponse)
				{
					Boolean cancelled = false;
                    Exception error = null;

                    using (Stream resstream = response.GetResponseStream())
                    {
                        using (FileStream fs = new FileStream(Destination, Overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write))
                        {
                            // Only exceptions inside this try are caught. A failure getting the
                            // response or opening the local file propagates directly and skips the
                            // cleanup below.
                            try
                            {
                                Boolean cancel = false;
                                Int32 pos = 0;
                                if (OnInitDownloadFile != null)
                                    OnInitDownloadFile(fileSize, sFtpPath);

                                Byte[] data = new Byte[65536];
                                Int32 i = 0;
                                // Reading continues until Read returns 0, so a short block does
                                // not end the download, and the last pass writes zero bytes. A
                                // cancel from the progress handler stops early without error and
                                // keeps the bytes already written.
                                do
                                {
                                    i = resstream.Read(data, 0, data.Length);
                                    fs.Write(data, 0, i);

                                    pos += i;
                                    if (OnDownloadingFile != null)
                                        OnDownloadingFile(pos, out cancel);
                
                                    if (cancel) break;
                                }
								while (i > 0);
                                    
                                resstream.Close();
                                fs.Flush();

                                if (OnFinishDownloadFile != null)
                                    OnFinishDownloadFile();

                                _KeepAliveAllowed = true;   // mame uspesnou komunikaci, muzeme pouzit keepalive pri pristi komunikaci
							}
                            catch (Exception ex)
							{
                                // The error is held until both streams are disposed, so the
                                // partial destination can be deleted before it is rethrown.
                                cancelled = true;
                                error = ex;

                                _KeepAliveAllowed = false;   // pri odpojeni WebException nakazuje pouzit pri pristi komunikaci keepalive false
                            }
                        }
                    }

                    if (cancelled)
                    {
                        if (fInfo.Exists) fInfo.Delete();

                        throw error;
                    }
				}
            }
        }
	}

	#endregion

}
