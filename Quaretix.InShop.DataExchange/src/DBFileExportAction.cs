/*
 * Exports picture files stored in a SQL table to a local folder, packs them into a zip, uploads
 * the result over FTP and asks the remote shop to unpack it. ProcessAction drives a fixed
 * sequence: write each picture via SaveFile and SaveFileData, pack with PackingData, create remote
 * folders with MakeDirectories, send the files, log in, then request unpacking. Progress steps are
 * started by Next or RunNext and closed by RunFinishSubAction. Two of the steps, packing and
 * uploading, are started from event handlers raised by DataPacking and DataTransporter. _Cancel is
 * shared by all handlers and is checked between steps so a cancel stops the sequence early.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Net;
using Quaretix.InShop.DataTransfer;
using Quaretix.InShop.BusinessLayer;
using System.Security.Cryptography;

using _IO = System.IO.Win32;

namespace Quaretix.InShop.DataExchange
{
    /// <summary>
    /// Per-file export errors are logged and the loop continues, while any other error aborts the
    /// whole action.
    /// </summary>
    public class DBFileExportAction : BaseExchangeAction
    {
        /// <summary>
        /// ProcessAction starts four steps itself (export, remote directories, login, unpack), and
        /// the packing and upload handlers start two more, giving six in total.
        /// </summary>
        private const int MAX_STEPS = 6;

        protected UserData _UserData;
        protected BusinessCore _Core;

        protected DataTransporter _Transfer;

        /// <summary>
        /// Both transfer handlers are subscribed here, so upload progress and cancellation reach
        /// this action whenever SendFiles runs.
        /// </summary>
        public DBFileExportAction(UserData userData, BusinessCore Core)
        {
            _UserData = userData;
            _Core = Core;
            _Transfer = new DataTransporter(_UserData);
            _Transfer.OnInitUploadFiles += new Quaretix.InShop.DataTransfer.DataTransporter.InitUploadFiles(_Transfer_OnInitUploadFiles);
            _Transfer.OnUploadingFiles += new Quaretix.InShop.DataTransfer.DataTransporter.UploadingFiles(_Transfer_OnUploadingFiles);
        }

        /// <summary>
        /// Raised once the transporter knows how many files it will send; it opens the UPLOADDATA
        /// progress step with that count.
        /// </summary>
        public void _Transfer_OnInitUploadFiles(long Count)
        {
            RunNext(EnumAction.UPLOADDATA.ToString(), Count, out _Cancel, EnumFinishState.SUCCESS);
        }

        /// <summary>
        /// Forwards each upload position to Progress and passes the resulting cancel flag back, so
        /// a user cancel can stop the transporter mid-upload.
        /// </summary>
        public void _Transfer_OnUploadingFiles(long Position, out bool Cancel, string Name)
        {
            Progress(Position, Name, out _Cancel);
            Cancel = _Cancel;
        }

        /// <summary>
        /// Sets the step total before the base class loads, so the progress display expects
        /// MAX_STEPS steps.
        /// </summary>
        protected override void Load()
        {
            _Count = MAX_STEPS;
            base.Load();
        }

        /// <summary>
        /// Lets a subclass run the base loading without the MAX_STEPS assignment done by the
        /// override above.
        /// </summary>
        protected void BaseLoad()
        {
            base.Load();
        }

        #region Exceptions

        /// <summary>
        /// Base type for per-file failures; ProcessAction catches exactly this type to log the file
        /// and keep exporting the rest.
        /// </summary>
        public class FileExportException : Exception
        {
            public FileExportException(string Message)
                : base(Message)
            {
            }

            public FileExportException(string Message, Exception InnerException)
                : base(Message, InnerException)
            {
            }
        }

        /// <summary>
        /// The message is a format string whose {0} is replaced by the GUID, and the GUID is also
        /// kept for callers.
        /// </summary>
        public class SQLFSException : FileExportException
        {
            public readonly string GUID;

            public SQLFSException(string GUID, string Message)
                : base(String.Format(Message, GUID))
            {
                this.GUID = GUID;
            }
        }

        public class FileNotFoundInSQLFSException : SQLFSException
        {
            public FileNotFoundInSQLFSException(string GUID)
                : base(GUID, "Soubor {0} nebyl v databázi nalezen!")
            {
            }
        }

        public class FileContentNullInSQLFSException : SQLFSException
        {
            public FileContentNullInSQLFSException(string GUID)
                : base(GUID, "Nepodařilo se přečíst obsah souboru {0}, hodnota je NULL!")
            {
            }
        }

        public class FileSizeNullInSQLFSException : SQLFSException
        {
            public FileSizeNullInSQLFSException(string GUID)
                : base(GUID, "Nepodařilo se přečíst velikost souboru {0}, hodnota je NULL!")
            {
            }
        }

        /// <summary>
        /// The size is concatenated before formatting, so for GUID "ab" and size -5 the {0} becomes
        /// "ab" and the text ends with "-5 B!".
        /// </summary>
        public class InvalidFileSizeInSQLFSException : SQLFSException
        {
            public readonly int FileSize;

            public InvalidFileSizeInSQLFSException(string GUID, int FileSize)
                : base(GUID, "Soubor {0} hlásí neplatnou velikost souboru " + FileSize + " B!")
            {
                this.FileSize = FileSize;
            }
        }

        /// <summary>
        /// Thrown by SaveFile when the combined target path fails the Windows path check; the
        /// check's own error becomes the inner exception.
        /// </summary>
        public class InvalidPathException : FileExportException
        {
            public readonly String Path;

            public InvalidPathException(String Path, Exception InnerException)
                : base("Invalid Path: " + Path, InnerException)
            {
                this.Path = Path;
            }
        }

        #endregion

        // Quaretix.InShop.BusinessLayer.PictureInfo hold in "_UserData.DBFileInfos"

        protected Exception PrepareException(List<PictureInfo> Files, int i, Exception ex)
        {
            // Wraps the error and attaches the failing file's fields to Data so the log shows
            // which picture failed; i must be a valid index into Files.
            return new Exception
            (
                "Export picture failed.",
                ex
            )
            {
                Data =
                {
                    { "_Files.Count", Files.Count.ToString() },
                    { "i", i.ToString() },
                    { "File.ExternalID", Files[i].ExternalID },
                    { "File.ObjectDef", Files[i].ObjectDef },
                    { "File.Path", Files[i].Path },
                    { "File.PictureID", Files[i].PictureID },
                    { "File.Property", Files[i].Property },
                    { "File.PropertyInPath", Files[i].PropertyInPath.ToString() },
                    { "File.ThubsEnabled", Files[i].ThubsEnabled.ToString() }
                }
            };
        }

        protected override EnumFinishState ProcessAction()
        {
            // DBFileInfos must hold a List<PictureInfo>; otherwise the as-cast yields null and the
            // Count access throws.
            List<PictureInfo> _Files = _UserData.DBFileInfos as List<PictureInfo>;
            Next(EnumAction.EXPORTPICTURESFROMDB.ToString(), _Files.Count, out _Cancel, EnumFinishState.UNDEFINED);

            if (Cancel) return EnumFinishState.CANCELLED;

            // při převodu z forever do aukro se mohou objevit obrázky, ke kterým neexistuje soubor
            bool withErrors = false;
            for (int i = 0; i < _Files.Count; i++)
            {
                try
                {
                    // A cancel requested through Progress inside SaveFile ends the action right
                    // after the current file.
                    SaveFile(_Files, i);
                    if (Cancel) return EnumFinishState.CANCELLED;
                }
                catch (FileExportException ex)
                {
                    // When no protocol is set, the failed file is only recorded through withErrors
                    // and nothing is logged.
                    if (Protocol != null)
                    {
                        Exception detailed = PrepareException(_Files, i, ex);
                        Protocol.WriteException(detailed);
                    }
                    withErrors = true;
                }
                catch (Exception ex)
                {
                    // Any error other than FileExportException stops the export, carrying the same
                    // file details.
                    throw PrepareException(_Files, i, ex);
                }
            }
            GC.Collect(); // musí zde být uvolněny připojení do databáze !!
            if (withErrors)
                RunFinishSubAction(EnumFinishState.WITHERRORS);
            else
                RunFinishSubAction(EnumFinishState.SUCCESS);

            #region Packing File Data

            // SaveFile writes under OutputDir\FILES\FILES, and PackingData packs that inner FILES
            // folder into output.zip inside this fPath.
            string fPath = Path.Combine(_UserData.OutputDir, @"FILES");

            if (Cancel) return EnumFinishState.CANCELLED;
            PackingData(fPath);
            RunFinishSubAction(EnumFinishState.SUCCESS);

            #endregion Packing File Data

            #region Create Directories

            // MakeDirectories returns RemoteInDir plus "\FILES", which becomes the upload target
            // for the local fPath.
            Next(EnumAction.REMOTEMAKEDIRECTORY.ToString(), _Files.Count, out _Cancel, EnumFinishState.SUCCESS);
            string rPath = MakeDirectories();
            RunFinishSubAction(EnumFinishState.SUCCESS);

            #endregion Create Directories

            #region Transfering

            if (Cancel) return EnumFinishState.CANCELLED;
            _Transfer.SendFiles(fPath, rPath);
			RunFinishSubAction(EnumFinishState.SUCCESS);
			
            #endregion Transfering

            #region Unpacking Data


            // The shop login request runs before the unpack request, which is sent as its own step
            // just after it.
            Next(EnumAction.LOGIN.ToString(), _Files.Count, out _Cancel, EnumFinishState.SUCCESS);
            if (Cancel) return EnumFinishState.CANCELLED;
            _Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.SHOPLOGIN, null);
            RunFinishSubAction(EnumFinishState.SUCCESS);

            Hashtable ht = new Hashtable();
            // The unpack source matches the remote folder created by MakeDirectories.
            ht.Add("Source", _UserData.RemoteInDir + "\\FILES");
            ht.Add("Destination", string.Empty);

            Next(EnumAction.UNPACKING.ToString(), _Files.Count, out _Cancel, EnumFinishState.SUCCESS);
            if (Cancel) return EnumFinishState.CANCELLED;
            _Transfer.SendWWWRequest(DataTransporter.EnumWWWAction.UNPACKINGDATAEX, ht);
            RunFinishSubAction(EnumFinishState.SUCCESS);
			
            #endregion Unpacking Data

            return EnumFinishState.SUCCESS;
        }

        #region ProcessAction

        /// <summary>
        /// Returns the written local path, an empty string for pictures skipped in CHANGES mode, or
        /// the picture's own Path for web references, which are not written.
        /// </summary>
        protected virtual string SaveFile(List<PictureInfo> _Files, int i)
        {
            string filenameExport;
            PictureInfo picInfo = _Files[i];
            Exception ex;

            //pokud je to obrazek na webu, nepotrebuje uklad do ulozistete obrazku v CMSku
            if (!picInfo.IsWebRef)
            {
                //Pokud neni split, vyvarujeme se tomu, aby se opet nezkopirovaly uz jednou exportovane obrazky
                if (_UserData.ExchangeMode == EnumExchangeMode.CHANGES
                                && picInfo.ObjectServerUpdating > DateTime.MinValue
                                    && picInfo.ChangedOn < picInfo.ObjectServerUpdating && !(this is DBFileExportToDir))
                {
                    // The picture was changed before the object's last server update, so it was
                    // exported already; DBFileExportToDir exports it anyway.
                    return string.Empty;
                }

                // For example, OutputDir "C:\out", ObjectDef "Product", PropertyInPath true,
                // Property "Img" gives "C:\out\FILES\FILES\Product\Img"; with PropertyInPath false
                // the empty part leaves the path at "...\Product".
                filenameExport 
                        = Path.Combine(
                                Path.Combine(
                                Path.Combine(_UserData.OutputDir, "FILES\\FILES"),
                                    picInfo.ObjectDef),
                                        (picInfo.PropertyInPath ? picInfo.Property : string.Empty));

                //Vytvoreni cilove slozky, v pripade, ze jeste neexistuje. 
                _IO.DirectoryFunctions.CreateDirectory(filenameExport, _UserData.AllowLongPathNames);

                //Doplneni o nazev souboru
                filenameExport = Path.Combine(filenameExport, _Files[i].Path);

                //Overeni platnosti jmena zdrojoveho souboru pro operacni system WINDOWS
                if(_IO.FileFunctions.IsValidPath(filenameExport, _UserData.AllowLongPathNames, out ex))
                {
                    // Progress is reported only for files actually written, using the list index
                    // as the position.
                    SaveFileData(filenameExport, _Files[i].PictureID);
                    Progress(i, _Files[i].Path, out _Cancel);

                    return filenameExport;
                }
                else
                    throw new InvalidPathException(filenameExport, ex);
            }

            return _Files[i].Path;
        }

        /// <summary>
        /// Creates RemoteInDir first and swallows its error into lastError, then creates the FILES
        /// subfolder. A failure on FILES throws with both error texts.
        /// </summary>
        public string MakeDirectories()
        {
            string lastError = string.Empty;

            #region Create inDir base directory (with MAC address)
            try
            {
                _Transfer.MakeDirectory(_UserData.RemoteInDir);
            }
            catch (WebException exWeb)
            {
                lastError = exWeb.Message;
                // FTP failures replace the generic message with the server status, and the
                // response is closed once it has been read.
                if (exWeb.Response is FtpWebResponse)
                {
                    FtpWebResponse ftpResponse = exWeb.Response as FtpWebResponse;
                    lastError = "WebException: " + ftpResponse.StatusDescription + ", status code: " + ftpResponse.StatusCode;

                    ftpResponse.Close();
                }
            }
            catch (Exception ex)
            {
                lastError = ex.Message;
            }

            #region FtpEC2.01
            // A first error containing "System error" gets one more attempt, and its error text
            // replaces lastError.
            if (lastError!=null && lastError.Contains("System error"))
            {
                try
                {
                    _Transfer.MakeDirectory(_UserData.RemoteInDir);
                }
                catch (WebException exWeb)
                {
                    lastError = exWeb.Message;
                    if (exWeb.Response is FtpWebResponse)
                    {
                        FtpWebResponse ftpResponse = exWeb.Response as FtpWebResponse;
                        lastError = "WebException2: " + ftpResponse.StatusDescription + ", status code: " + ftpResponse.StatusCode;

                        ftpResponse.Close();
                    }
                }
                catch (Exception ex)
                {
                    lastError = "2.pokus: " + ex.Message;
                }
            }
            #endregion FtpEC2.01
            #endregion 

            #region Create FILES direcotry

            string destinationPath = _UserData.RemoteInDir;

            string error = string.Empty;

            // create directory in path

            destinationPath = _UserData.RemoteInDir + @"\FILES";

            try
            {
                _Transfer.MakeDirectory(destinationPath);
            }
            catch (WebException exWeb)
            {
                error = exWeb.Message;
                if (exWeb.Response is FtpWebResponse)
                {
                    FtpWebResponse ftpResponse = exWeb.Response as FtpWebResponse;
                    error = ftpResponse.StatusDescription;

                    ftpResponse.Close();
                }
                // Only the FILES subfolder is required; a failure here aborts the action and
                // reports the earlier RemoteInDir error as context.
                throw new Exception(String.Format("Error creating directory \"{0}\", first error: \"{1}\", current error: \"{2}\"", destinationPath, lastError, error), exWeb);
            }
            catch (Exception ex)
            {
                throw new Exception(String.Format("Error creating directory \"{0}\", first error: \"{1}\", current error: \"{2}\"", destinationPath, lastError, ex.Message), ex);
            }
            #endregion
            return destinationPath;
        }

        private bool isInitializePacking = false;
        /// <summary>
        /// Resets the flag so that the first callback from this packing run opens the DATAPACKING
        /// step rather than reporting progress.
        /// </summary>
        public void PackingData(string fPath)
        {
            isInitializePacking = false;
            DataPacking dPack = new DataPacking();
            dPack.AllowLongPathNames = _UserData.AllowLongPathNames;
            dPack.OnOperation += new DataTransfer.DataPacking.RunOperation(packing_OnOperation);
            dPack.Comprime = false;

            //vytvorim slozku, v pripade, ze ta nema nejake obrazky.
            dPack.Directory = Path.Combine(fPath, @"FILES");
            // The folder is created even when no picture was written, so packing always has a
            // source folder.
            _IO.DirectoryFunctions.CreateDirectory(dPack.Directory, _UserData.AllowLongPathNames);

            dPack.MaxSize = _UserData.ConfigTable.ZipMaxSize;
            
            dPack.ZipFile = Path.Combine(fPath, @"output.zip");
            // Packs the folder into fPath\output.zip uncompressed, with a size limit taken from
            // ZipMaxSize.
            dPack.RecursivePack();
        }

        private void TransferData(string Source, string Destination)
        {
            Hashtable ht = new Hashtable();
            ht.Add("Source", "data\\in\\" + _UserData.ExchangerID + @"\FILES");
            ht.Add("Destination", "files");
        }

        /// <summary>
        /// The first callback only starts the step with the total count and ignores its position;
        /// later callbacks report position and file name, and every callback returns the current
        /// cancel flag.
        /// </summary>
        public void packing_OnOperation(long position, long count, string filename, out bool cancel)
        {
            if(!isInitializePacking)
            {
                RunNext(EnumAction.DATAPACKING.ToString(), count, out _Cancel, EnumFinishState.SUCCESS);
                isInitializePacking = true;
            }
            else
            {
                Progress(position, filename, out _Cancel);
            }
            cancel = _Cancel;
        }

        /// <summary>
        /// Streams one blob from DSG_SQLFS_File to filename and returns the number of bytes
        /// written; an empty guid writes nothing and returns 0.
        /// </summary>
        protected long SaveFileData(string filename, string guid)
        {
            if (guid != string.Empty)
            {
                try
                {
                    // Single quotes in the guid are doubled so the value stays inside the SQL
                    // string literal.
                    string sql = "SELECT intSize, blobData FROM [DSG_SQLFS_File] WHERE guidID = '" + (guid ?? string.Empty).Replace("'", "''") + "'";
                    // With SequentialAccess the columns must be read in order, so intSize (0) is
                    // checked before blobData (1) is streamed.
                    using (SqlDataReader rs = _Core.DBEngineMod.ExecuteReader(CommandType.Text,
                        sql, CommandBehavior.SingleRow | CommandBehavior.SequentialAccess))
                    {
                        if (!rs.Read()) throw new FileNotFoundInSQLFSException(guid);
                        if (rs.IsDBNull(0)) throw new FileSizeNullInSQLFSException(guid);
                        int bytes = rs.GetInt32(0);
                        if (bytes < 0) throw new InvalidFileSizeInSQLFSException(guid, bytes);
                        if (rs.IsDBNull(1)) throw new FileContentNullInSQLFSException(guid);

                        // optimální velikost 256 - 1048576
                        int bufferSize = Math.Max(256, Math.Min(bytes, 1048576));

                        using (FileStream fs = _IO.FileFunctions.Create(filename, bufferSize, _UserData.AllowLongPathNames))
                        {
                            Byte[] bytesBuffer = new Byte[bufferSize];
                            long bytesRead = 0;
                            long size = 0;
                            // GetBytes returns 0 at the end of the blob, so the loop follows the
                            // stored data rather than intSize, and the returned size may differ
                            // from it.
                            while ((bytesRead = rs.GetBytes(1, size, bytesBuffer, 0, bufferSize)) > 0)
                            {
                                fs.Write(bytesBuffer, 0, (int)bytesRead);
                                size += bytesRead;
                            }

                            return size;
                        }
                    }
                }
                catch
                {
                    // On any failure a partly written file is removed, errors from the removal are
                    // ignored, and the original exception is rethrown unchanged.
                    try
                    {
                        if (File.Exists(filename))
                            File.Delete(filename);
                    }
                    catch
                    { }
                    throw;
                }
            }

            return 0;
        }

        #endregion ProcessAction
    }
}
