/*
 * Moves shop data between the client and a web shop server, either as files over FTP or as named
 * actions through a web service client. One UserData object configures both an FtpClient and a
 * WWWClient, and this class subscribes to their per-file callbacks to re-raise them as its own
 * per-file events and as batch-wide events. The batch events use a running byte base,
 * sendfilesize, so progress covers the whole batch. A shared Cancel flag lets any progress handler
 * stop a batch after the current file. Web actions run through one dispatcher, which also logs in
 * again and retries once when the session has expired or a keep-alive connection fails.
 */
using System;
using DataTransfer.testinshop20;
using System.Collections;
using System.IO;
using System.Xml;
using System.Data;

namespace Quaretix.InShop.DataTransfer
{
    /// <summary>
    /// Provides methods for uploading data to or retrieving data from the HTTP server
    /// </summary>
    public class DataTransporter
    {
        #region Enums

        /// <summary>
        /// Each value selects one branch in TrySendWWWRequest; values with no case there give a
        /// null result.
        /// </summary>
        public enum EnumWWWAction
        {
            /// <summary>
            /// Logs user by webservice
            /// </summary>
            SHOPLOGIN,

            /// <summary>
            /// Starts WebService data importing. Creates new folder.
            /// </summary>
            INITIMPORT,

            /// <summary>
            /// WebService unpacking uploaded "exchange.xml" packing file
            /// </summary>
            UNPACKINGDATA,

            /// <summary>
            /// WebService Importing data specified by XML config
            /// </summary>
            IMPORTDATA,

            /// <summary>
            /// Gets import status from the webservice
            /// </summary>
            GETIMPORTDTATUS,

            /// <summary>
            /// If set AllDataCompleteImported client tells service that all data are imported - and service will be  cleaning unecessared stuff
            /// </summary>
            FINISHUPLOAD,

            /// <summary>
            /// TrySendWWWRequest reads Config, ISObjectType and ExportFilesDisabled from the
            /// request parameters for this action.
            /// </summary>
            EXPORTDATA,

            PACKINGDATA,

            /// <summary>
            /// The only action whose answer is returned through OutData, taken from the
            /// LastDownload of the result.
            /// </summary>
            GETLASTSUCCESSEXPORT,

            FINISHEXPORTFROMSERVER,

            /// <summary>
            /// Takes Source and Destination from the request parameters and also sends the user's
            /// server credentials and NestID.
            /// </summary>
            UNPACKINGDATAEX,

            /// <summary>
            /// Login with the user's server credentials and NestID only; a not-logged-in error on
            /// this action never triggers the automatic re-login.
            /// </summary>
            SIMPLELOGIN,

            PACKINGADDINGFILES,

            TESTWEBSERVICE,

            /// <summary>
            /// Sent to the web client with no parameters.
            /// </summary>
            GENERATEINLEVELS,

            ORDERINGBYPRICE,

            /// <summary>
            /// Mapped to WWWClient.ClearCache.
            /// </summary>
            CLARCACHE,

            PRECOMPILETEMPLATE,

            /// <summary>
            /// Sends every entry of UserData.ActionParams whose key starts with "orderstate_",
            /// compared in lower case.
            /// </summary>
            SENDMAILABOUTORDERSTATECHANGE,

            GENERATEFRIENDLYURL,

            /// <summary>
            /// Runs SimpleLogin first and only sends when that login succeeds.
            /// </summary>
            SENDMAILING,

            /// <summary>
            /// Like SENDMAILING, this logs in first and calls CompleteMailing only after a
            /// successful login.
            /// </summary>
            COMPLETEMAILING,

            /// <summary>
            /// Packs folder
            /// </summary>
            PACKFOLDER
        }


        #endregion

        #region Fields

        /// <summary>
        /// User configuration data
        /// </summary>
        private UserData _UserData;


        /// <summary>
        /// Userd for doing WWW requests and recieving data from the ws
        /// </summary>
        private WWWClient _WWWClient;


        /// <summary>
        /// User for sending via FTP
        /// </summary>
        private FtpClient _FtpClient;


        /// <summary>
        /// Backing delegates for the public events of this class; each stays null until a handler
        /// subscribes, so every raise checks for null first.
        /// </summary>
        private DataTransporter.InitUploadFile InitUploadFileEvent;

        private DataTransporter.UploadingFile UploadingFileEvent;

        private DataTransporter.FinishUploadFiles FinishUploadFileEvent;

        private DataTransporter.InitUploadFiles InitUploadFilesEvent;

        private DataTransporter.UploadingFiles UploadingFilesEvent;

        /// <summary>
        /// Holds the handlers for the batch-end event, raised once at the end of SendFilesByFtp,
        /// even when the batch was cancelled.
        /// </summary>
        private DataTransporter.FinishUploadFiles FinishUploadFilesEvent;

        private DataTransporter.InitDownloadFiles InitDownloadFilesEvent;

        private DataTransporter.DownloadingFiles DownloadingFilesEvent;

        private DataTransporter.FinishDownloadFiles FinishDownloadFilesEvent;

        private DataTransporter.InitDownloadFile InitDownloadFileEvent;

        private DataTransporter.DownloadingFile DownloadingFileEvent;

        private DataTransporter.FinishDownloadFile FinishDownloadFileEvent;

        private DataTransporter.InitWWWRequest InitWWWRequestEvent;

        private DataTransporter.FinishWWWRequest FinishWWWRequestEvent;

        private DataTransporter.ProcessingWWWRequest ProcessingWWWRequestEvent;

        /// <summary>
        /// Shared stop request: the progress callbacks write it, SendFiles and DownloadFiles reset
        /// it, and the batch loops read it after each file.
        /// </summary>
        private bool Cancel = false;

        /// <summary>
        /// These three fields copy the credentials used by the last successful SHOPLOGIN, so an
        /// expired session can be restored without reading UserData again.
        /// </summary>
        private string CurrentServerUser = null;

        private string CurrentServerPassword = null;

        private string CurrentNestID = null;

        /// <summary>
        /// Becomes true only after a successful SHOPLOGIN and is never reset here; it gates the
        /// automatic re-login in SendWWWRequest.
        /// </summary>
        private bool CurrentDataAreValid = false;

        /// <summary>
        /// Created on first read of OtherParams, so it is null until that property is used.
        /// </summary>
        private Hashtable _OtherParams = null;

        #endregion





        #region Create

        /// <summary>
        /// Both clients read the same UserData, and proxy and passive-mode settings are copied once
        /// here, so later changes to ConfigTable do not reach the clients. The FTP callbacks are
        /// wired before any transfer can start, so the first file's events already reach this
        /// class.
        /// </summary>
        public DataTransporter(UserData userData)
        {
            this._UserData = userData;

            this._FtpClient = new FtpClient(this._UserData);
            this._WWWClient = new WWWClient(this._UserData);
            this._WWWClient.ProxySettings = this._UserData.ConfigTable.ProxySettings;

            // Each FtpClient callback is routed to a private handler that raises this class's
            // per-file event and feeds the batch progress.
            this._FtpClient.OnFinishUploadFile += new FtpClient.FinishUploadFile(this.FinishUploadFtpFile);
            this._FtpClient.OnInitUploadFile += new FtpClient.InitUploadFile(this.InitUploadFtpFile);
            this._FtpClient.OnUploadingFile += new FtpClient.UploadingFile(this.UploadingFtpFile);
            this._FtpClient.Passive = this._UserData.ConfigTable.PassiveMode;
            this._FtpClient.ProxySettings = this._UserData.ConfigTable.ProxySettings;

            this._FtpClient.OnFinishDownloadFile += new FtpClient.FinishDownloadFile(this.FinishDownloadFtpFile);
            this._FtpClient.OnInitDownloadFile += new FtpClient.InitDownloadFile(this.InitDownloadFtpFile);
            this._FtpClient.OnDownloadingFile += new FtpClient.DownloadingFile(this.DownloadingFtpFile);

            // Processing notices from the web client go to WWWClient_RequestProcessing, which
            // re-raises them as OnProcessingWWWRequest.
            this._WWWClient.OnRequestProcessing += new WWWClient.RequestProcessing(this.WWWClient_RequestProcessing);
        }

        #endregion


        /// <summary>
        /// Returns the same UserData instance passed to the constructor, not a copy.
        /// </summary>
        public UserData UsData
        {
            get { return this._UserData; }
        }

        /// <summary>
        /// Created on first access, so callers always get a non-null table, and repeated reads
        /// return the same instance.
        /// </summary>
        public Hashtable OtherParams
        {
            get
            {
                if (this._OtherParams == null)
                    this._OtherParams = new Hashtable();

                return this._OtherParams;
            }
        }

        #region FTP Methods


        /// <summary>
        /// Sends all files in directory. Throws ApplicationException if FTP is not enabled
        /// </summary>
        /// <param name="Directory">Directory with files</param>
        /// <param name="Destination">Destination direcory at the FTP server</param>
        public void SendFiles(string Directory, string Destination)
        {
            // Cleared first so that a cancel left over from an earlier transfer does not stop this
            // batch after its first file.
            this.Cancel = false;

            // Only the FTP path exists; with FTP disabled in the config this throws
            // ApplicationException before any file is touched.
            if (this._UserData.ConfigTable.FtpEnabled)
            {
                this.SendFilesByFtp(Directory, Destination);
            }
            else
                throw new System.ApplicationException("Http method not supported now!");
        }


        /// <summary>
        /// Creates the folder through the FTP client directly; no events are raised and the Cancel
        /// flag is not involved.
        /// </summary>
        public void MakeDirectory(string Destination)
        {
            this._FtpClient.MakeDirectory(Destination);
        }



        /// <summary>
        /// Downloads files from the directory to the destination path
        /// </summary>
        public void DownloadFiles(string Dictionary, string Destination)
        {
            // Resets Cancel for the same reason as SendFiles, then downloads only when FTP is
            // enabled in the config and throws ApplicationException otherwise.
            this.Cancel = false;

            if (this._UserData.ConfigTable.FtpEnabled)
                this.DownloadFilesByFtp(Dictionary, Destination);
            else
                throw new System.ApplicationException("Http method not supported now!");
        }


        /// <summary>
        /// Sends all files in directory.
        /// </summary>
        /// <param name="Dictionary">Directory with files</param>
        /// <param name="Destination">Destination direcory at the FTP server</param>
        private void SendFilesByFtp(string Dictionary, string Destination)
        {
            // Only the files directly in the folder are taken, not those in subfolders.
            string[] files = Directory.GetFiles(Dictionary);
            int SIZE = 0;
            FileInfo info;
            string FullFileName;

            // First pass totals the local file sizes, so the batch handler knows the full byte
            // count before any upload starts. For example, files of 1000 and 500 bytes give SIZE
            // 1500.
            foreach (string FullFileName_ in files)
            {
                FullFileName = FullFileName_;

                info = new System.IO.FileInfo(FullFileName);
                SIZE += (int)info.Length;
            }

            if (this.InitUploadFilesEvent != null)
                this.InitUploadFilesEvent(SIZE);

            // Byte base for batch progress: it holds the bytes of files already sent, and the
            // upload callbacks add the current file's position to it.
            this.sendfilesize = 0;

            for (int i = 0; i < files.Length; i++)
            {
                FullFileName = files[i];

                // With KeepAlive off, the connection is not kept open after this transfer, which
                // happens once a cancel is pending.
                if (Cancel)
                    _FtpClient.KeepAlive = false;

                // The last file also turns KeepAlive off, so the connection is not held open after
                // the batch.
                if (i == files.Length - 1)
                    _FtpClient.KeepAlive = false;

                // The remote name is the destination folder, a forward slash and the bare file
                // name, so the local folder layout is not kept.
                _FtpClient.TryUploadFile(FullFileName, Destination + "/" + System.IO.Path.GetFileName(FullFileName), 3);

                // The base grows only after a file is done. With a first file of 1000 bytes, a
                // position of 200 in the second file is reported as 1200.
                this.sendfilesize += (int)(new System.IO.FileInfo(FullFileName).Length);

                // Turned back on for the next file; the two checks above turn it off again where
                // needed.
                _FtpClient.KeepAlive = true;

                // Cancel is checked after the upload call returns, so the file in progress ends
                // before the loop stops and later files are skipped.
                if (Cancel)
                    break;
            }

            // Raised even after a cancel, so handlers see the end of every batch.
            if (FinishUploadFilesEvent != null)
                FinishUploadFilesEvent();
        }



        /// <summary>
        /// Name from the latest Init*FtpFile callback, passed to the batch progress handlers
        /// together with the running position.
        /// </summary>
        private string currentfilename = string.Empty;

        /// <summary>
        /// The remote listing drives the whole batch, and each name is joined to the remote folder
        /// with a slash and to the local folder with a backslash.
        /// </summary>
        private void DownloadFilesByFtp(string Directory, string Destination)
        {
            // A slash is added to the folder for the listing call only.
            string[] files = _FtpClient.ListDirectory(Directory + "/");

            int[] fileSizes = null;
            // Reset before sizing, so batch positions start at zero for this download.
            this.sendfilesize = 0;

            // Every remote size is asked for before the first transfer, so InitDownloadFiles gets
            // the full total up front.
            int SIZE = GetSizeOfFiles(Directory, files, out fileSizes);

            if (this.InitDownloadFilesEvent != null)
                this.InitDownloadFilesEvent(SIZE);

            for (int i = 0; i < files.Length; i++)
            {
                if (Cancel)
                    _FtpClient.KeepAlive = false;

                // As in the upload loop, the last file or a pending cancel turns KeepAlive off for
                // that transfer.
                if (i == files.Length - 1)
                    _FtpClient.KeepAlive = false;

                // Blank names in the listing are skipped, but the loop still runs for them.
                if (files[i].Trim() != string.Empty)
                  _FtpClient.TryDownloadFile(Directory + "/" + files[i], Destination + @"\" + files[i], true, 3);

                // For a skipped blank entry fileSizes holds 0, so the base stays equal to the
                // bytes of the files actually fetched.
                this.sendfilesize += fileSizes[i];

                _FtpClient.KeepAlive = true;

                if (Cancel)
                    break;
            }

            // Raised after the loop, whether it finished or stopped on Cancel.
            if (this.FinishDownloadFilesEvent != null)
                this.FinishDownloadFilesEvent();
        }


        /// <summary>
        /// Single-file download; it does not reset Cancel or sendfilesize, so batch handlers see
        /// positions added to whatever base the last batch left.
        /// </summary>
        public void DownloadFile(string Source, string Destination)
        {
            _FtpClient.TryDownloadFile(Source, Destination, true, 3);
        }


        /// <summary>
        /// Asks the server for each file's size and returns the sum; fileSizes is index-aligned
        /// with files. For example, ["a.xml", "", "b.xml"] with sizes 300 and 200 gives [300, 0,
        /// 200] and returns 500.
        /// </summary>
        public int GetSizeOfFiles(string Directory, string[] files, out int[] fileSizes)
        {
            fileSizes = new int[files.Length];
            int SIZE = 0;
            string FullFileName;

            for (int i = 0; i < files.Length; i++)
            {
                // Blank entries keep the default 0 in fileSizes and add nothing to the total.
                if (!(files[i].Trim() != string.Empty))
                    continue;

                // The remote path for the size query is joined with a backslash.
                FullFileName = Directory + @"\" + files[i];
                fileSizes[i] = this._FtpClient.GetFileSize(FullFileName);
                SIZE += fileSizes[i];
            }

            return SIZE;
        }


        /// <summary>
        /// Returns the FTP client's listing as it is; entries can be blank, which the download loop
        /// and GetSizeOfFiles skip.
        /// </summary>
        public string[] ListDirectory(string Directory)
        {
            return this._FtpClient.ListDirectory(Directory);
        }


        #region Нативные методы для FTP Client'а

        /// <summary>
        /// Add and remove use a compare-and-swap loop: take the current delegate, build the
        /// combined one, and store it only if the field still holds the snapshot, otherwise retry.
        /// Two threads subscribing at once therefore cannot overwrite each other. The same pattern
        /// is used in every event below.
        /// </summary>
        public event InitUploadFile OnInitUploadFile
        {
            add
            {
                InitUploadFile _InitUploadFileEvent;
                InitUploadFile initUploadFileEvent = this.InitUploadFileEvent;
                do
                {
                    _InitUploadFileEvent = initUploadFileEvent;
                    InitUploadFile initUploadFile = (InitUploadFile)Delegate.Combine(_InitUploadFileEvent, value);
                    // CompareExchange returns the value the field held; if that differs from the
                    // snapshot, another thread changed it and the loop runs again with the new
                    // value.
                    initUploadFileEvent = System.Threading.Interlocked.CompareExchange<InitUploadFile>(ref this.InitUploadFileEvent, initUploadFile, _InitUploadFileEvent);
                }
                while (initUploadFileEvent != _InitUploadFileEvent);
            }
            remove
            {
                InitUploadFile _InitUploadFileEvent;
                InitUploadFile initUploadFileEvent = this.InitUploadFileEvent;
                do
                {
                    _InitUploadFileEvent = initUploadFileEvent;
                    // Delegate.Remove leaves the field unchanged when the handler was never added,
                    // and the swap then just writes the same value back.
                    InitUploadFile initUploadFile = (InitUploadFile)Delegate.Remove(_InitUploadFileEvent, value);
                    initUploadFileEvent = System.Threading.Interlocked.CompareExchange<InitUploadFile>(ref this.InitUploadFileEvent, initUploadFile, _InitUploadFileEvent);
                }
                while (initUploadFileEvent != _InitUploadFileEvent);
            }
        }
        /// <summary>
        /// Raised from UploadingFtpFile with the position inside the current file; a handler that
        /// sets Cancel stops the batch after this file.
        /// </summary>
        public event UploadingFile OnUploadingFile
        {
            add
            {
                UploadingFile _UploadingFileEvent;
                UploadingFile uploadingFileEvent = this.UploadingFileEvent;
                do
                {
                    _UploadingFileEvent = uploadingFileEvent;
                    UploadingFile uploadingFile = (UploadingFile)Delegate.Combine(_UploadingFileEvent, value);
                    uploadingFileEvent = System.Threading.Interlocked.CompareExchange<UploadingFile>(ref this.UploadingFileEvent, uploadingFile, _UploadingFileEvent);
                }
                while (uploadingFileEvent != _UploadingFileEvent);
            }
            remove
            {
                UploadingFile _UploadingFileEvent;
                UploadingFile uploadingFileEvent = this.UploadingFileEvent;
                do
                {
                    _UploadingFileEvent = uploadingFileEvent;
                    UploadingFile uploadingFile = (UploadingFile)Delegate.Remove(_UploadingFileEvent, value);
                    uploadingFileEvent = System.Threading.Interlocked.CompareExchange<UploadingFile>(ref this.UploadingFileEvent, uploadingFile, _UploadingFileEvent);
                }
                while (uploadingFileEvent != _UploadingFileEvent);
            }
        }
        /// <summary>
        /// Raised once per finished file from FinishUploadFtpFile; its delegate type is the
        /// parameterless FinishUploadFiles.
        /// </summary>
        public event FinishUploadFiles OnFinishUploadFile
        {
            add
            {
                FinishUploadFiles _FinishUploadFileEvent;
                FinishUploadFiles finishUploadFileEvent = this.FinishUploadFileEvent;
                do
                {
                    _FinishUploadFileEvent = finishUploadFileEvent;
                    FinishUploadFiles finishUploadFiles = (FinishUploadFiles)Delegate.Combine(_FinishUploadFileEvent, value);
                    finishUploadFileEvent = System.Threading.Interlocked.CompareExchange<FinishUploadFiles>(ref this.FinishUploadFileEvent, finishUploadFiles, _FinishUploadFileEvent);
                }
                while (finishUploadFileEvent != _FinishUploadFileEvent);
            }
            remove
            {
                FinishUploadFiles _FinishUploadFileEvent;
                FinishUploadFiles finishUploadFileEvent = this.FinishUploadFileEvent;
                do
                {
                    _FinishUploadFileEvent = finishUploadFileEvent;
                    FinishUploadFiles finishUploadFiles = (FinishUploadFiles)Delegate.Remove(_FinishUploadFileEvent, value);
                    finishUploadFileEvent = System.Threading.Interlocked.CompareExchange<FinishUploadFiles>(ref this.FinishUploadFileEvent, finishUploadFiles, _FinishUploadFileEvent);
                }
                while (finishUploadFileEvent != _FinishUploadFileEvent);
            }
        }
        /// <summary>
        /// Raised once per SendFilesByFtp with the total byte count. Having a subscriber here also
        /// switches on batch progress in the upload callbacks.
        /// </summary>
        public event InitUploadFiles OnInitUploadFiles
        {
            add
            {
                InitUploadFiles _InitUploadFilesEvent;
                InitUploadFiles initUploadFilesEvent = this.InitUploadFilesEvent;
                do
                {
                    _InitUploadFilesEvent = initUploadFilesEvent;
                    InitUploadFiles initUploadFiles = (InitUploadFiles)Delegate.Combine(_InitUploadFilesEvent, value);
                    initUploadFilesEvent = System.Threading.Interlocked.CompareExchange<InitUploadFiles>(ref this.InitUploadFilesEvent, initUploadFiles, _InitUploadFilesEvent);
                }
                while (initUploadFilesEvent != _InitUploadFilesEvent);
            }
            remove
            {
                InitUploadFiles _InitUploadFilesEvent;
                InitUploadFiles initUploadFilesEvent = this.InitUploadFilesEvent;
                do
                {
                    _InitUploadFilesEvent = initUploadFilesEvent;
                    InitUploadFiles initUploadFiles = (InitUploadFiles)Delegate.Remove(_InitUploadFilesEvent, value);
                    initUploadFilesEvent = System.Threading.Interlocked.CompareExchange<InitUploadFiles>(ref this.InitUploadFilesEvent, initUploadFiles, _InitUploadFilesEvent);
                }
                while (initUploadFilesEvent != _InitUploadFilesEvent);
            }
        }
        /// <summary>
        /// Receives the batch position (base plus position in the file) and the current file name;
        /// its Cancel answer is ORed with the per-file one.
        /// </summary>
        public event UploadingFiles OnUploadingFiles
        {
            add
            {
                UploadingFiles _UploadingFilesEvent;
                UploadingFiles uploadingFilesEvent = this.UploadingFilesEvent;
                do
                {
                    _UploadingFilesEvent = uploadingFilesEvent;
                    UploadingFiles uploadingFiles = (UploadingFiles)Delegate.Combine(_UploadingFilesEvent, value);
                    uploadingFilesEvent = System.Threading.Interlocked.CompareExchange<UploadingFiles>(ref this.UploadingFilesEvent, uploadingFiles, _UploadingFilesEvent);
                }
                while (uploadingFilesEvent != _UploadingFilesEvent);
            }
            remove
            {
                UploadingFiles _UploadingFilesEvent;
                UploadingFiles uploadingFilesEvent = this.UploadingFilesEvent;
                do
                {
                    _UploadingFilesEvent = uploadingFilesEvent;
                    UploadingFiles uploadingFiles = (UploadingFiles)Delegate.Remove(_UploadingFilesEvent, value);
                    uploadingFilesEvent = System.Threading.Interlocked.CompareExchange<UploadingFiles>(ref this.UploadingFilesEvent, uploadingFiles, _UploadingFilesEvent);
                }
                while (uploadingFilesEvent != _UploadingFilesEvent);
            }
        }
        /// <summary>
        /// Raised once when an upload batch ends, including after a cancel.
        /// </summary>
        public event FinishUploadFiles OnFinishUploadFiles
        {
            add
            {
                FinishUploadFiles _FinishUploadFilesEvent;
                FinishUploadFiles finishUploadFilesEvent = this.FinishUploadFilesEvent;
                do
                {
                    _FinishUploadFilesEvent = finishUploadFilesEvent;
                    FinishUploadFiles finishUploadFiles = (FinishUploadFiles)Delegate.Combine(_FinishUploadFilesEvent, value);
                    finishUploadFilesEvent = System.Threading.Interlocked.CompareExchange<FinishUploadFiles>(ref this.FinishUploadFilesEvent, finishUploadFiles, _FinishUploadFilesEvent);
                }
                while (finishUploadFilesEvent != _FinishUploadFilesEvent);
            }
            remove
            {
                FinishUploadFiles _FinishUploadFilesEvent;
                FinishUploadFiles finishUploadFilesEvent = this.FinishUploadFilesEvent;
                do
                {
                    _FinishUploadFilesEvent = finishUploadFilesEvent;
                    FinishUploadFiles finishUploadFiles = (FinishUploadFiles)Delegate.Remove(_FinishUploadFilesEvent, value);
                    finishUploadFilesEvent = System.Threading.Interlocked.CompareExchange<FinishUploadFiles>(ref this.FinishUploadFilesEvent, finishUploadFiles, _FinishUploadFilesEvent);
                }
                while (finishUploadFilesEvent != _FinishUploadFilesEvent);
            }
        }
        /// <summary>
        /// Raised by DownloadFilesByFtp with the sum from GetSizeOfFiles before any file is
        /// fetched.
        /// </summary>
        public event InitDownloadFiles OnInitDownloadFiles
        {
            add
            {
                InitDownloadFiles _InitDownloadFilesEvent;
                InitDownloadFiles initDownloadFilesEvent = this.InitDownloadFilesEvent;
                do
                {
                    _InitDownloadFilesEvent = initDownloadFilesEvent;
                    InitDownloadFiles initDownloadFiles = (InitDownloadFiles)Delegate.Combine(_InitDownloadFilesEvent, value);
                    initDownloadFilesEvent = System.Threading.Interlocked.CompareExchange<InitDownloadFiles>(ref this.InitDownloadFilesEvent, initDownloadFiles, _InitDownloadFilesEvent);
                }
                while (initDownloadFilesEvent != _InitDownloadFilesEvent);
            }
            remove
            {
                InitDownloadFiles _InitDownloadFilesEvent;
                InitDownloadFiles initDownloadFilesEvent = this.InitDownloadFilesEvent;
                do
                {
                    _InitDownloadFilesEvent = initDownloadFilesEvent;
                    InitDownloadFiles initDownloadFiles = (InitDownloadFiles)Delegate.Remove(_InitDownloadFilesEvent, value);
                    initDownloadFilesEvent = System.Threading.Interlocked.CompareExchange<InitDownloadFiles>(ref this.InitDownloadFilesEvent, initDownloadFiles, _InitDownloadFilesEvent);
                }
                while (initDownloadFilesEvent != _InitDownloadFilesEvent);
            }
        }
        /// <summary>
        /// Batch download progress. Unlike upload, it is raised without checking whether an
        /// Init*Files handler exists.
        /// </summary>
        public event DownloadingFiles OnDownloadingFiles
        {
            add
            {
                DownloadingFiles _DownloadingFilesEvent;
                DownloadingFiles downloadingFilesEvent = this.DownloadingFilesEvent;
                do
                {
                    _DownloadingFilesEvent = downloadingFilesEvent;
                    DownloadingFiles downloadingFiles = (DownloadingFiles)Delegate.Combine(_DownloadingFilesEvent, value);
                    downloadingFilesEvent = System.Threading.Interlocked.CompareExchange<DownloadingFiles>(ref this.DownloadingFilesEvent, downloadingFiles, _DownloadingFilesEvent);
                }
                while (downloadingFilesEvent != _DownloadingFilesEvent);
            }
            remove
            {
                DownloadingFiles _DownloadingFilesEvent;
                DownloadingFiles downloadingFilesEvent = this.DownloadingFilesEvent;
                do
                {
                    _DownloadingFilesEvent = downloadingFilesEvent;
                    DownloadingFiles downloadingFiles = (DownloadingFiles)Delegate.Remove(_DownloadingFilesEvent, value);
                    downloadingFilesEvent = System.Threading.Interlocked.CompareExchange<DownloadingFiles>(ref this.DownloadingFilesEvent, downloadingFiles, _DownloadingFilesEvent);
                }
                while (downloadingFilesEvent != _DownloadingFilesEvent);
            }
        }
        /// <summary>
        /// Raised once after a download batch, including a cancelled one.
        /// </summary>
        public event FinishDownloadFiles OnFinishDownloadFiles
        {
            add
            {
                FinishDownloadFiles _FinishDownloadFilesEvent;
                FinishDownloadFiles finishDownloadFilesEvent = this.FinishDownloadFilesEvent;
                do
                {
                    _FinishDownloadFilesEvent = finishDownloadFilesEvent;
                    FinishDownloadFiles finishDownloadFiles = (FinishDownloadFiles)Delegate.Combine(_FinishDownloadFilesEvent, value);
                    finishDownloadFilesEvent = System.Threading.Interlocked.CompareExchange<FinishDownloadFiles>(ref this.FinishDownloadFilesEvent, finishDownloadFiles, _FinishDownloadFilesEvent);
                }
                while (finishDownloadFilesEvent != _FinishDownloadFilesEvent);
            }
            remove
            {
                FinishDownloadFiles _FinishDownloadFilesEvent;
                FinishDownloadFiles finishDownloadFilesEvent = this.FinishDownloadFilesEvent;
                do
                {
                    _FinishDownloadFilesEvent = finishDownloadFilesEvent;
                    FinishDownloadFiles finishDownloadFiles = (FinishDownloadFiles)Delegate.Remove(_FinishDownloadFilesEvent, value);
                    finishDownloadFilesEvent = System.Threading.Interlocked.CompareExchange<FinishDownloadFiles>(ref this.FinishDownloadFilesEvent, finishDownloadFiles, _FinishDownloadFilesEvent);
                }
                while (finishDownloadFilesEvent != _FinishDownloadFilesEvent);
            }
        }
        /// <summary>
        /// Called by FtpClient when a file upload starts. It forwards the file's size and name,
        /// then reports the batch position at the start of the file.
        /// </summary>
        private void InitUploadFtpFile(long Count, string Name)
        {
            if (this.InitUploadFileEvent != null)
                this.InitUploadFileEvent(Count, Name);

            // Batch reporting and the currentfilename update happen only while someone listens to
            // OnInitUploadFiles.
            if (this.InitUploadFilesEvent != null)
            {
                // The cancel answer from this start-of-file report stays in a local and is not
                // copied to the Cancel field.
                bool Cancel;
                if (this.UploadingFilesEvent != null)
                    this.UploadingFilesEvent(sendfilesize, out Cancel, Name);

                this.currentfilename = Name;
            }
        }

        /// <summary>
        /// Called by FtpClient during a file upload. It merges the per-file and batch cancel
        /// answers and hands the result back to FtpClient through the out parameter.
        /// </summary>
        private void UploadingFtpFile(long Position, out bool Cancel)
        {
            Cancel = false;

            if (this.UploadingFileEvent != null)
                this.UploadingFileEvent(Position, out Cancel);

            // The per-file answer replaces the shared flag here, and only the batch answer below
            // can add to it.
            this.Cancel = Cancel;

            if (this.InitUploadFilesEvent != null)
            {
                // Batch position is the completed-files base plus the position in the current
                // file, cast to int.
                int pos = sendfilesize + (int)Position;

                if (this.UploadingFilesEvent != null)
                {
                    this.UploadingFilesEvent(pos, out Cancel, currentfilename);
                    // Either handler asking to stop is enough. For example, per-file false and
                    // batch true gives true both in the field and back to FtpClient.
                    this.Cancel = this.Cancel || Cancel;
                    Cancel = this.Cancel;
                }
            }
        }


        /// <summary>
        /// Forwarded for each file; the batch-end event is raised by SendFilesByFtp, not here.
        /// </summary>
        private void FinishUploadFtpFile()
        {
            if (this.FinishUploadFileEvent != null)
                this.FinishUploadFileEvent();
        }


        #region Download

        /// <summary>
        /// Raised from InitDownloadFtpFile with the size and name FtpClient reports at the start of
        /// each download.
        /// </summary>
        public event InitDownloadFile OnInitDownloadFile
        {
            add
            {
                InitDownloadFile _InitDownloadFileEvent;
                InitDownloadFile initDownloadFileEvent = this.InitDownloadFileEvent;
                do
                {
                    _InitDownloadFileEvent = initDownloadFileEvent;
                    InitDownloadFile initDownloadFile = (InitDownloadFile)Delegate.Combine(_InitDownloadFileEvent, value);
                    initDownloadFileEvent = System.Threading.Interlocked.CompareExchange<InitDownloadFile>(ref this.InitDownloadFileEvent, initDownloadFile, _InitDownloadFileEvent);
                }
                while (initDownloadFileEvent != _InitDownloadFileEvent);
            }
            remove
            {
                InitDownloadFile _InitDownloadFileEvent;
                InitDownloadFile initDownloadFileEvent = this.InitDownloadFileEvent;
                do
                {
                    _InitDownloadFileEvent = initDownloadFileEvent;
                    InitDownloadFile initDownloadFile = (InitDownloadFile)Delegate.Remove(_InitDownloadFileEvent, value);
                    initDownloadFileEvent = System.Threading.Interlocked.CompareExchange<InitDownloadFile>(ref this.InitDownloadFileEvent, initDownloadFile, _InitDownloadFileEvent);
                }
                while (initDownloadFileEvent != _InitDownloadFileEvent);
            }
        }
        /// <summary>
        /// Per-file download progress; a Cancel set here is copied into the shared flag and ends
        /// the batch after the current file.
        /// </summary>
        public event DownloadingFile OnDownloadingFile
        {
            add
            {
                DownloadingFile _DownloadingFileEvent;
                DownloadingFile downloadingFileEvent = this.DownloadingFileEvent;
                do
                {
                    _DownloadingFileEvent = downloadingFileEvent;
                    DownloadingFile downloadingFile = (DownloadingFile)Delegate.Combine(_DownloadingFileEvent, value);
                    downloadingFileEvent = System.Threading.Interlocked.CompareExchange<DownloadingFile>(ref this.DownloadingFileEvent, downloadingFile, _DownloadingFileEvent);
                }
                while (downloadingFileEvent != _DownloadingFileEvent);
            }
            remove
            {
                DownloadingFile _DownloadingFileEvent;
                DownloadingFile downloadingFileEvent = this.DownloadingFileEvent;
                do
                {
                    _DownloadingFileEvent = downloadingFileEvent;
                    DownloadingFile downloadingFile = (DownloadingFile)Delegate.Remove(_DownloadingFileEvent, value);
                    downloadingFileEvent = System.Threading.Interlocked.CompareExchange<DownloadingFile>(ref this.DownloadingFileEvent, downloadingFile, _DownloadingFileEvent);
                }
                while (downloadingFileEvent != _DownloadingFileEvent);
            }
        }
        /// <summary>
        /// Raised each time FtpClient finishes downloading a file.
        /// </summary>
        public event FinishDownloadFile OnFinishDownloadFile
        {
            add
            {
                FinishDownloadFile _FinishDownloadFileEvent;
                FinishDownloadFile finishDownloadFileEvent = this.FinishDownloadFileEvent;
                do
                {
                    _FinishDownloadFileEvent = finishDownloadFileEvent;
                    FinishDownloadFile finishDownloadFile = (FinishDownloadFile)Delegate.Combine(_FinishDownloadFileEvent, value);
                    finishDownloadFileEvent = System.Threading.Interlocked.CompareExchange<FinishDownloadFile>(ref this.FinishDownloadFileEvent, finishDownloadFile, _FinishDownloadFileEvent);
                }
                while (finishDownloadFileEvent != _FinishDownloadFileEvent);
            }
            remove
            {
                FinishDownloadFile _FinishDownloadFileEvent;
                FinishDownloadFile finishDownloadFileEvent = this.FinishDownloadFileEvent;
                do
                {
                    _FinishDownloadFileEvent = finishDownloadFileEvent;
                    FinishDownloadFile finishDownloadFile = (FinishDownloadFile)Delegate.Remove(_FinishDownloadFileEvent, value);
                    finishDownloadFileEvent = System.Threading.Interlocked.CompareExchange<FinishDownloadFile>(ref this.FinishDownloadFileEvent, finishDownloadFile, _FinishDownloadFileEvent);
                }
                while (finishDownloadFileEvent != _FinishDownloadFileEvent);
            }
        }
        /// <summary>
        /// Start-of-download handler. Unlike the upload version, it reports to the batch handler
        /// without checking an Init*Files subscriber.
        /// </summary>
        private void InitDownloadFtpFile(long Count, string Name)
        {
            if (this.InitDownloadFileEvent != null)
                this.InitDownloadFileEvent(Count, Name);

            // The out argument here is the Cancel field itself, so the batch handler's answer
            // replaces the shared flag at the start of each file.
            if (this.DownloadingFilesEvent != null)
                this.DownloadingFilesEvent(sendfilesize, out Cancel, Name);

            // Kept for the following progress callbacks, which pass it to the batch handler.
            this.currentfilename = Name;

        }


        /// <summary>
        /// Same merge as UploadingFtpFile: the per-file answer sets the flag, the batch answer can
        /// only add a stop, and the result goes back to FtpClient.
        /// </summary>
        private void DownloadingFtpFile(long Position, out bool Cancel)
        {
            Cancel = false;
            if (this.DownloadingFileEvent != null)
                this.DownloadingFileEvent(Position, out Cancel);

            this.Cancel = Cancel;

            // Base of the files already downloaded plus the position in this file; for example 300
            // plus 50 gives 350.
            int pos = sendfilesize + (int)Position;

            if (this.DownloadingFilesEvent != null)
            {
                this.DownloadingFilesEvent(pos,  out Cancel, currentfilename);
                this.Cancel = this.Cancel || Cancel;
                Cancel = this.Cancel;
            }

           
        }

        /// <summary>
        /// Per-file completion only; DownloadFilesByFtp raises the batch-end event.
        /// </summary>
        private void FinishDownloadFtpFile()
        {
            if (this.FinishDownloadFileEvent != null)
                this.FinishDownloadFileEvent();
        }

        #endregion

        #endregion

        #endregion


        #region HTTP Methods


        /// <summary>
        /// For callers that don't need a returned value; the OutData is dropped.
        /// </summary>
        public void SendWWWRequest(EnumWWWAction action, Hashtable requestParams)
        {
            object OutData = null;
            this.SendWWWRequest(action, requestParams, out OutData);
        }

        /// <summary>
        /// Shared by upload and download batches; each batch method sets it to 0 before its loop.
        /// </summary>
        private int sendfilesize = 0;

        /// <summary>
        /// Runs one action with at most one automatic retry and throws EWebRequest when the final
        /// result is a failure. OnInitWWWRequest is raised before every attempt cycle;
        /// OnFinishWWWRequest is raised only on success.
        /// </summary>
        public void SendWWWRequest(EnumWWWAction action, Hashtable requestParams, out object OutData)
        {
            RequestResult rResult = null;

            OutData = null;

            if (this.InitWWWRequestEvent != null)
                this.InitWWWRequestEvent(action);

            #region

            // TrySendWWWRequest fills this for import and export actions; this method does not
            // read it.
            string ISObjectType;
            try
            {
                // The first attempt; only a keep-alive WebException is caught and turned into a
                // result, so the retry logic below can handle it.
                rResult = TrySendWWWRequest(action, requestParams, out OutData, out ISObjectType);
            }
            catch (System.Net.WebException ex)
            {
                // Any other WebException is thrown again, so neither the retry nor
                // OnFinishWWWRequest runs.
                if (ex.Status == System.Net.WebExceptionStatus.KeepAliveFailure)
                {
                    rResult = new RequestResult();
                    rResult.Result = false;
                    rResult.Error = "KeepAliveFailure";
                }
                else
                    throw ex;
            }


            // Recovery is tried only for failures that carry an error text; a failure without one
            // goes straight to the exception below.
            if (!rResult.Result && (rResult.Error != null))
            {
                // Neni lognuty, zkus znovu se prihlasit i s aktualnimi udaji
                if (rResult.Error.Contains("Quaretix.InShop.Misc.Exceptions.EUserNotLogin"))
                {
                    // Login actions are excluded, so a failed login cannot start a re-login.
                    if ((action != EnumWWWAction.SHOPLOGIN) && (action != EnumWWWAction.SIMPLELOGIN))
                    {
                        // Needs credentials from an earlier successful SHOPLOGIN; without one the
                        // not-logged-in failure is thrown.
                        if (this.CurrentDataAreValid)
                        {
                            // Uses the saved credentials rather than the current UserData, so
                            // changes made to UserData after SHOPLOGIN are not used here.
                            RequestResult LoginResult =
                                this._WWWClient.SimpleLogin(CurrentServerUser, CurrentServerPassword, CurrentNestID);

                            // If the re-login fails, rResult still holds the original
                            // not-logged-in failure, and that error is thrown.
                            if (LoginResult.Result)
                            {
                                // The action is repeated exactly once; its result, success or
                                // failure, becomes final.
                                rResult = TrySendWWWRequest(action, requestParams, out OutData, out ISObjectType);
                            }
                        }
                    }
                }
                else if (rResult.Error == "KeepAliveFailure")
                {
                    // Keep-alive stays off on this web client for all later requests, not just the
                    // retry.
                    _WWWClient.KeepAliveEnabled = false;
                    // A WebException thrown by this retry is not caught here.
                    rResult = TrySendWWWRequest(action, requestParams, out OutData, out ISObjectType);
                }
            }

            #endregion


            // Result.Error becomes the exception message, so callers can read the server's error
            // text.
            if (!rResult.Result)
                throw new EWebRequest(rResult.Error);

            // Not reached when an exception was thrown, so handlers can pair it with a successful
            // request only.
            if (this.FinishWWWRequestEvent != null)
                this.FinishWWWRequestEvent(action);
        }

        /// <summary>
        /// Maps each action to one WWWClient call, taking arguments from UserData or requestParams.
        /// It returns the client's result without throwing on failure; SendWWWRequest decides what
        /// a failure means.
        /// </summary>
        private RequestResult TrySendWWWRequest(EnumWWWAction action, Hashtable requestParams, out object OutData, out string ISObjectType)
        {
            ISObjectType = null;
            OutData = null;
            RequestResult rResult;

            switch (action)
            {
                case EnumWWWAction.SHOPLOGIN:
                    // Sends the full session description from UserData, with ExchangeMode passed
                    // as an int.
                    rResult = _WWWClient.ShopLogin(
                        _UserData.ServerUser,
                        _UserData.ServerPassword,
                        _UserData.ConfigTable.NestID,
                        (int)_UserData.ExchangeMode,
                        _UserData.ExchangeDirect,
                        _UserData.ExportType,
                        _UserData.ExchangerID,
                        _UserData.ClientComputerName,
                        _UserData.ClientUserName,
                        _UserData.ManagerVersion);

                    // Only a successful shop login saves the credentials and enables the re-login
                    // in SendWWWRequest.
                    if (rResult.Result)
                    {
                        this.CurrentServerUser = _UserData.ServerUser;
                        this.CurrentServerPassword = _UserData.ServerPassword;
                        this.CurrentNestID = _UserData.ConfigTable.NestID;
                        this.CurrentDataAreValid = true;
                    }
                    break;

                case EnumWWWAction.INITIMPORT:
                    rResult = _WWWClient.InitImport(_UserData.ExchangerID);
                    break;

                case EnumWWWAction.UNPACKINGDATA:
                    rResult = _WWWClient.UnPackingData(_UserData.ExchangerID);
                    break;

                case EnumWWWAction.IMPORTDATA:
                    // requestParams must hold DataFile, ISObjectType, ActionName and Config with
                    // these types; a missing key reads as null, and a wrong type fails the cast.
                    string FileName = (string)requestParams["DataFile"];
                    ISObjectType = (string)requestParams["ISObjectType"];
                    string ActionName = (string)requestParams["ActionName"];
                    XmlNode Config = (XmlNode)requestParams["Config"];

                    rResult = _WWWClient.ImportRequest(FileName, Config, _UserData.ExchangerID, ISObjectType, ActionName);

                    break;

                case EnumWWWAction.GETIMPORTDTATUS:
                    // Cleared first, so a failed status request leaves ImportStatus null rather
                    // than showing an older status.
                    this._ImportStatus = null;
                    rResult = _WWWClient.GetImportStatus(_UserData.ExchangerID);
                    if (rResult.Result)
                        this._ImportStatus = (rResult as ImportStateResult).Data;
                    break;

                case EnumWWWAction.FINISHUPLOAD:
                    // ExchangeStatus must be a boxed int; a missing key yields null, and unboxing
                    // null throws.
                    int ExchangeStatus = (int)requestParams["ExchangeStatus"];
                    rResult = _WWWClient.FinishUpload(_UserData.ExchangerID, ExchangeStatus);
                    break;

                case EnumWWWAction.EXPORTDATA:
                    XmlNode ConfigXML = (XmlNode)requestParams["Config"];
                    ISObjectType = (string)requestParams["ISObjectType"];
                    // ExportFilesDisabled must be present as a bool, since unboxing a missing key
                    // throws.
                    bool ExportFilesDisabled = (bool)requestParams["ExportFilesDisabled"];

                    // Files are requested only when UserData.WithPictures is set and the caller
                    // did not disable them. For example, WithPictures true with
                    // ExportFilesDisabled true sends false.
                    rResult = _WWWClient.ExportData((int)this._UserData.ExchangeMode,
                                                    this._UserData.ExchangerID,
                                                    ConfigXML,
                                                    this._UserData.From,
                                                    ISObjectType,
                                                    this._UserData.WithPictures && !ExportFilesDisabled);

                    break;

                case EnumWWWAction.PACKINGDATA:
                    rResult = _WWWClient.PackingData(_UserData.ExchangerID);
                    break;

                case EnumWWWAction.GETLASTSUCCESSEXPORT:
                    rResult = _WWWClient.GetLastExport(this._UserData.ExportType);
                    // The result is read as LastDownloadRequest, and its LastDownload value is
                    // returned to the caller as OutData.
                    OutData = (rResult as LastDownloadRequest).LastDownload;
                    break;

                case EnumWWWAction.FINISHEXPORTFROMSERVER:
                    // Same rule as FINISHUPLOAD: ExchangeStatus must be a boxed int in
                    // requestParams.
                    int ExchangeStatus2 = (int)requestParams["ExchangeStatus"];
                    rResult = _WWWClient.FinishExportFromServer(_UserData.ExchangerID, ExchangeStatus2);
                    break;

                case EnumWWWAction.UNPACKINGDATAEX:
                    // Both values are cast to string, so a missing key passes null to the web
                    // client.
                    string sourceFile = (string)requestParams["Source"];
                    string destFolder = (string)requestParams["Destination"];

                    rResult = this._WWWClient.UnPackingDataEx(this._UserData.ExchangerID, sourceFile, destFolder, this._UserData.ServerUser, this._UserData.ServerPassword, this._UserData.ConfigTable.NestID);
                    break;

                case EnumWWWAction.SIMPLELOGIN:
                    rResult = this._WWWClient.SimpleLogin(this._UserData.ServerUser, this._UserData.ServerPassword, this._UserData.ConfigTable.NestID);
                    break;

                case EnumWWWAction.PACKFOLDER:
                    // The folder comes from UserData.ActionParams under "packfolder", not from
                    // requestParams.
                    rResult = this._WWWClient.PackFolder(this._UserData.ExchangerID, (string)this._UserData.ActionParams["packfolder"]);
                    break;

                case EnumWWWAction.PACKINGADDINGFILES:
                    rResult = this._WWWClient.PackingAddingFiles(_UserData.ExchangerID);
                    break;

                case EnumWWWAction.TESTWEBSERVICE:
                    // Uses the same credentials and NestID as SIMPLELOGIN but does not update the
                    // saved login data.
                    rResult = this._WWWClient.TestWebService(this._UserData.ServerUser, this._UserData.ServerPassword, this._UserData.ConfigTable.NestID);
                    break;

                case EnumWWWAction.ORDERINGBYPRICE:
                    rResult = this._WWWClient.GenerateOrderingQByPrice();
                    break;

                case EnumWWWAction.GENERATEINLEVELS:
                    rResult = this._WWWClient.GenerateInLevels();
                    break;

                case EnumWWWAction.CLARCACHE:
                    rResult = this._WWWClient.ClearCache();
                    break;

                case EnumWWWAction.GENERATEFRIENDLYURL:
                    rResult = this._WWWClient.GenerateFriendlyUrl();
                    break;

                case EnumWWWAction.PRECOMPILETEMPLATE:
                    rResult = this._WWWClient.PrecompileTemplates(_UserData.ExchangerID);
                    break;

                case EnumWWWAction.SENDMAILABOUTORDERSTATECHANGE:
                    // Collects matching ActionParams entries into the web service's own
                    // DictionaryEntry type, keeping the original key and value.
                    System.Collections.Generic.List<global::DataTransfer.testinshop20.DictionaryEntry> ll = new System.Collections.Generic.List<global::DataTransfer.testinshop20.DictionaryEntry>();

                    foreach (object key in _UserData.ActionParams.Keys)
                    {
                        // The prefix test uses the lower-cased key, but the original key is sent.
                        // For example, keys "OrderState_5" and "mailto" send only the first, as
                        // "OrderState_5".
                        if (key.ToString().ToLower().StartsWith("orderstate_"))
                        {
                            global::DataTransfer.testinshop20.DictionaryEntry de = new global::DataTransfer.testinshop20.DictionaryEntry();
                            de.Key = key;
                            de.Value = _UserData.ActionParams[key];
                            ll.Add(de);
                        }
                    }

                    rResult = this._WWWClient.SendMailAboutChangeOrderState(_UserData.ExchangerID, ll.ToArray());
                    break;

                case EnumWWWAction.SENDMAILING:
                    // The login result is returned if it fails, so SendMailing runs only with a
                    // fresh session.
                    rResult = this._WWWClient.SimpleLogin(this._UserData.ServerUser, this._UserData.ServerPassword, this._UserData.ConfigTable.NestID);
                    if (rResult.Result)
                        rResult = this._WWWClient.SendMailing();
                    break;

                case EnumWWWAction.COMPLETEMAILING:
                    // Same two-step order as SENDMAILING: a failed login is returned and
                    // CompleteMailing is skipped.
                    rResult = this._WWWClient.SimpleLogin(this._UserData.ServerUser, this._UserData.ServerPassword, this._UserData.ConfigTable.NestID);
                    if (rResult.Result)
                        rResult = this._WWWClient.CompleteMailing();
                    break;


                // Actions without a case here return null instead of a RequestResult.
                default:
                    rResult = null;
                    break;
            }

            return rResult;
        }


        #region Delegate

        /// <summary>
        /// Receives the action that SendWWWRequest is about to run.
        /// </summary>
        public delegate void InitWWWRequest(EnumWWWAction action);
        public delegate void FinishWWWRequest(EnumWWWAction action);
        /// <summary>
        /// Carries the XML node that WWWClient passes with its RequestProcessing callback.
        /// </summary>
        public delegate void ProcessingWWWRequest(XmlNode UserData);

        public delegate void InitUploadFile(long Count, string Name);
        /// <summary>
        /// Per-file progress; setting Cancel to true stops the batch after the current file.
        /// </summary>
        public delegate void UploadingFile(long Position, out bool Cancel);
        public delegate void FinishUploadFile();
        /// <summary>
        /// Receives the total byte count of the batch, summed as int before it is passed.
        /// </summary>
        public delegate void InitUploadFiles(long Count);
        /// <summary>
        /// Batch progress: Position is the batch base plus the position in the current file, and
        /// Name is the current file.
        /// </summary>
        public delegate void UploadingFiles(long Position, out bool Cancel, string Name);
        public delegate void FinishUploadFiles();
        public delegate void InitDownloadFile(long Count, string Name);
        public delegate void DownloadingFile(long Position, out bool Cancel);
        public delegate void FinishDownloadFile();
        public delegate void InitDownloadFiles(long Count);
        /// <summary>
        /// Same shape as UploadingFiles; the start-of-file call writes Cancel straight into the
        /// shared flag.
        /// </summary>
        public delegate void DownloadingFiles(long Position, out bool Cancel, string Name);
        public delegate void FinishDownloadFiles();

        /// <summary>
        /// Raised at the start of every SendWWWRequest call, including calls that later throw.
        /// </summary>
        public event InitWWWRequest OnInitWWWRequest
        {
            add
            {
                InitWWWRequest _InitWWWRequestEvent;
                InitWWWRequest initWWWRequestEvent = this.InitWWWRequestEvent;
                do
                {
                    _InitWWWRequestEvent = initWWWRequestEvent;
                    InitWWWRequest initWWWRequest = (InitWWWRequest)Delegate.Combine(_InitWWWRequestEvent, value);
                    initWWWRequestEvent = System.Threading.Interlocked.CompareExchange<InitWWWRequest>(ref this.InitWWWRequestEvent, initWWWRequest, _InitWWWRequestEvent);
                }
                while (initWWWRequestEvent != _InitWWWRequestEvent);
            }
            remove
            {
                InitWWWRequest _InitWWWRequestEvent;
                InitWWWRequest initWWWRequestEvent = this.InitWWWRequestEvent;
                do
                {
                    _InitWWWRequestEvent = initWWWRequestEvent;
                    InitWWWRequest initWWWRequest = (InitWWWRequest)Delegate.Remove(_InitWWWRequestEvent, value);
                    initWWWRequestEvent = System.Threading.Interlocked.CompareExchange<InitWWWRequest>(ref this.InitWWWRequestEvent, initWWWRequest, _InitWWWRequestEvent);
                }
                while (initWWWRequestEvent != _InitWWWRequestEvent);
            }
        }


        /// <summary>
        /// Raised only after the final attempt succeeds.
        /// </summary>
        public event FinishWWWRequest OnFinishWWWRequest
        {
            add
            {
                FinishWWWRequest _FinishWWWRequestEvent;
                FinishWWWRequest finishWWWRequestEvent = this.FinishWWWRequestEvent;
                do
                {
                    _FinishWWWRequestEvent = finishWWWRequestEvent;
                    FinishWWWRequest finishWWWRequest = (FinishWWWRequest)Delegate.Combine(_FinishWWWRequestEvent, value);
                    finishWWWRequestEvent = System.Threading.Interlocked.CompareExchange<FinishWWWRequest>(ref this.FinishWWWRequestEvent, finishWWWRequest, _FinishWWWRequestEvent);
                }
                while (finishWWWRequestEvent != _FinishWWWRequestEvent);
            }
            remove
            {
                FinishWWWRequest _FinishWWWRequestEvent;
                FinishWWWRequest finishWWWRequestEvent = this.FinishWWWRequestEvent;
                do
                {
                    _FinishWWWRequestEvent = finishWWWRequestEvent;
                    FinishWWWRequest finishWWWRequest = (FinishWWWRequest)Delegate.Remove(_FinishWWWRequestEvent, value);
                    finishWWWRequestEvent = System.Threading.Interlocked.CompareExchange<FinishWWWRequest>(ref this.FinishWWWRequestEvent, finishWWWRequest, _FinishWWWRequestEvent);
                }
                while (finishWWWRequestEvent != _FinishWWWRequestEvent);
            }
        }

        /// <summary>
        /// Re-raises the web client's RequestProcessing notices, wired in the constructor.
        /// </summary>
        public event ProcessingWWWRequest OnProcessingWWWRequest
        {
            add
            {
                ProcessingWWWRequest _ProcessingWWWRequestEvent;
                ProcessingWWWRequest processingWWWRequestEvent = this.ProcessingWWWRequestEvent;
                do
                {
                    _ProcessingWWWRequestEvent = processingWWWRequestEvent;
                    ProcessingWWWRequest processingWWWRequest = (ProcessingWWWRequest)Delegate.Combine(_ProcessingWWWRequestEvent, value);
                    processingWWWRequestEvent = System.Threading.Interlocked.CompareExchange<ProcessingWWWRequest>(ref this.ProcessingWWWRequestEvent, processingWWWRequest, _ProcessingWWWRequestEvent);
                }
                while (processingWWWRequestEvent != _ProcessingWWWRequestEvent);
            }
            remove
            {
                ProcessingWWWRequest _ProcessingWWWRequestEvent;
                ProcessingWWWRequest processingWWWRequestEvent = this.ProcessingWWWRequestEvent;
                do
                {
                    _ProcessingWWWRequestEvent = processingWWWRequestEvent;
                    ProcessingWWWRequest processingWWWRequest = (ProcessingWWWRequest)Delegate.Remove(_ProcessingWWWRequestEvent, value);
                    processingWWWRequestEvent = System.Threading.Interlocked.CompareExchange<ProcessingWWWRequest>(ref this.ProcessingWWWRequestEvent, processingWWWRequest, _ProcessingWWWRequestEvent);
                }
                while (processingWWWRequestEvent != _ProcessingWWWRequestEvent);
            }
        }

        
        /// <summary>
        /// Public so it can be subscribed to WWWClient; it only forwards the node to
        /// OnProcessingWWWRequest subscribers.
        /// </summary>
        public void WWWClient_RequestProcessing(XmlNode UserData)
        {
            if (this.ProcessingWWWRequestEvent != null)
                this.ProcessingWWWRequestEvent(UserData);
        }

        #endregion


        #endregion


        #region ResultImport param

        /// <summary>
        /// Filled only by a successful GETIMPORTDTATUS and cleared at the start of each such
        /// request.
        /// </summary>
        private System.Data.DataSet _ImportStatus = null;

        /// <summary>
        /// Reads the status kept from the last GETIMPORTDTATUS call; null before the first call or
        /// after a failed one.
        /// </summary>
        public System.Data.DataSet ImportStatus
        {
            get { return this._ImportStatus; }
        }

        #endregion


    }
}
