/*
 * Imports picture files from a local folder into the database and links them to shop objects.
 * ProcessAction runs the import only when the exchange configuration has child nodes.
 * UploadFilesToDB reads an index with the same FILE layout that CreatePicureInfoList writes and
 * looks up each object by type and external ID. It then inserts a new file record and stores its
 * guid on the object, or updates the record the object already references. InsertData and
 * UpdateData share the same steps: resolve the path, read the bytes, build a thumbnail, hash, and
 * call a stored procedure. Failures of single entries are collected in InValidData, and an
 * optional last step runs the procedure for unreferenced files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO.Win32;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Quaretix.InShop.BusinessLayer;
using Quaretix.InShop.Designer.SQLFS;
using Quaretix.InShop.DataExchange.Properties;

namespace Quaretix.InShop.DataExchange
{
    class UploadDBFilesAction : BaseExchangeAction
    {

        /// <summary>
        /// Describes one entry that failed during upload: its identity in the index and the
        /// exception it raised.
        /// </summary>
        public class ErrorData
        {
            public string ExternalID;
            public string Property;
            public Exception Error;
            public string Path;
            public Int32 IDISObjectType;

        }

        private const Int32 MAX_STEPS = 1;

        private ExchangeConfig _ExchCfg = null;

        /// <summary>
        /// Filled by UploadFilesToDB for callers to read after the run; nothing in this class
        /// clears it, so a second run on the same instance appends to it.
        /// </summary>
        private List<ErrorData> _InValidData = new List<ErrorData>();
        public List<ErrorData> InValidData
        {
            get { return _InValidData; }
        }

        // true je defaultni chovani importu dat v souboru fileinfos.xml typu CT_TABLEDATA
        public Boolean DeleteUnreferencedFiles = true;

        private Quaretix.InShop.DataTransfer.UserData _UserData;
        private Quaretix.InShop.BusinessLayer.BusinessCore _Core;

        /// <summary>
        /// Constructor
        /// </summary>
        public UploadDBFilesAction(Quaretix.InShop.DataTransfer.UserData userData, Quaretix.InShop.BusinessLayer.BusinessCore core, ExchangeConfig ExchCfg)
            : base()
        {
            this._ExchCfg = ExchCfg;
            this._Core = core;
            this._UserData = userData;
        }

        protected override void Load()
        {
            _Count = 1;
            base.Load();
        }

        protected override EnumFinishState ProcessAction()
        {
            // An empty configuration element means there is nothing to upload, so the run succeeds
            // without reading any index.
            if (this._ExchCfg.Configuration.ChildNodes.Count > 0)
            {
                return UploadFilesToDB();
            }
            else
                return EnumFinishState.SUCCESS;
        }
        
        /// <summary>
        /// update the file in DB
        /// </summary>
        /// <param name="OriginalFile">full path for the original (larger) image</param>
        /// <param name="guid">guid of te file in DB</param>
        private void UpdateData(string OriginalFile, string guid, Boolean ThumbIsDisabled)
        {
            // This function updates the data.

            // Open an existing file.
            OriginalFile = PathFunctions.Combine(this._UserData.LocalFilesInDir, OriginalFile, this._UserData.AllowLongPathNames);
            // A missing file is skipped silently: no error is recorded and the database record is
            // left unchanged.
            if (FileFunctions.Exists(OriginalFile, this._UserData.AllowLongPathNames) == false) return;

            // Eight slots are filled out of order; the size in slot 4 is set only after the file
            // has been read, when its length is known.
            SqlParameter[] @params = new SqlParameter[8];

            @params[0] = new SqlParameter("@guidID", System.Data.SqlDbType.UniqueIdentifier);
            // new Guid throws FormatException for a malformed string; in UploadFilesToDB that
            // exception lands in the catch and is recorded in InValidData.
            @params[0].Value = new Guid(guid);

            @params[1] = new SqlParameter("@strOriginalFileName", PathFunctions.GetFileNameWithoutExtension(OriginalFile, this._UserData.AllowLongPathNames));
            @params[2] = new SqlParameter("@strOriginalExtension", PathFunctions.GetExtension(OriginalFile, this._UserData.AllowLongPathNames));
            @params[3] = new SqlParameter("@strOriginalPath", OriginalFile);

            
            
            FileStream file = FileFunctions.OpenRead(OriginalFile, this._UserData.AllowLongPathNames);

            MemoryStream memStream = new MemoryStream();
            int thumbHeight = 0;
            int thumbWidth = 0;
            int thumbSize = 0;

            // With thumbnails disabled, memStream stays empty and ThumbData is sent as DBNull; if
            // thumbnail creation throws, the none48 resource image is stored as a PNG instead.
            if (!ThumbIsDisabled)
            {
                try
                {
                    ImageSelector.CreateThumbnailFromStream(file, memStream, out thumbSize, out thumbHeight, out thumbWidth);
                }
                catch
                {
                    Resources.none48.Save(memStream, ImageFormat.Png);
                }
            }

            try
            {
                // Thumbnail creation has read from the stream, so it is rewound before the
                // original bytes are read.
                file.Position = 0;

                @params[5] = new SqlParameter("@blobData", SqlDbType.Binary);
                Byte[] data = new Byte[file.Length];
                file.Read(data, 0, data.Length);                        // read file
                @params[5].Value = data;

                @params[4] = new SqlParameter("@intSize", data.Length);          // Original file size

                @params[6] = new SqlParameter("@ThumbData", SqlDbType.Binary);
                if (memStream.Length > 0)
                {
                    memStream.Position = 0;
                    data = new Byte[memStream.Length];
                    memStream.Read(data, 0, (int)memStream.Length);			    // read file
                    @params[6].Value = data;
                }
                else
                    @params[6].Value = System.DBNull.Value;

                @params[7] = new SqlParameter("@intDataHashCode", System.Data.SqlDbType.BigInt);
                // The hash covers the original file bytes held in the blob parameter.
                @params[7].Value = SQLFile.evalHashCode((Byte[])@params[5].Value);
            }
            finally
            {
                // The finally block closes both streams even when reading fails, so the stored
                // procedure is called only after they are closed.
                file.Close();
                memStream.Close();
            }

            // Overwrites the existing record identified by the guid, so the object keeps its
            // current reference.
            this._Core.DBEngineMod.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "EXCH_SQLFS_File_Update", @params);
        }

        /// <summary>
        /// Insert file into DB, with filename, blob data, thumb data, size, height and width.
        /// </summary>
        /// <param name="OriginalFile">full path for the original (larger) image</param>
        /// <returns>Guid of the inserted file as a string</returns>
        private string InsertData(string OriginalFile, int Level, int SubLevel, int PictType, Boolean ThumbIsDisabled)
        {
            // This function inserts the data, first it opens a file
            // and reads its contents to a byte array, then it
            // send the contents to a stored procedure in the database
            Guid guid = Guid.NewGuid();

            OriginalFile = PathFunctions.Combine(this._UserData.LocalFilesInDir, OriginalFile, this._UserData.AllowLongPathNames);

            // An empty string tells UploadFilesToDB that nothing was inserted, and the object is
            // then left unchanged.
            if (FileFunctions.Exists(OriginalFile, this._UserData.AllowLongPathNames) == false) return string.Empty;

            // Uses the update parameters plus level, sub-level, type, height and width, for
            // thirteen slots in all.
            SqlParameter[] @params = new SqlParameter[13];

            @params[0] = new SqlParameter("@guidID", System.Data.SqlDbType.UniqueIdentifier);
            @params[0].Value = guid;


            @params[1] = new SqlParameter("@strOriginalFileName", PathFunctions.GetFileNameWithoutExtension(OriginalFile, this._UserData.AllowLongPathNames));
            @params[2] = new SqlParameter("@strOriginalExtension", PathFunctions.GetExtension(OriginalFile, this._UserData.AllowLongPathNames));
            @params[3] = new SqlParameter("@strOriginalPath", OriginalFile);

            // Level, sub-level and type come from the object's settings for this picture property,
            // read in UploadFilesToDB.
            @params[6] = new SqlParameter("@intLevelID", Level);
            @params[7] = new SqlParameter("@intSubLevelID", SubLevel);
            @params[8] = new SqlParameter("@intType", PictType);



            FileStream file = FileFunctions.OpenRead(OriginalFile, this._UserData.AllowLongPathNames);

            MemoryStream memStream = new MemoryStream();
            int thumbSize = 0;
            int thumbHeight = 0;
            int thumbWidth = 0;

            if (!ThumbIsDisabled)
            {
                try
                {
                    ImageSelector.CreateThumbnailFromStream(file, memStream, out thumbWidth, out thumbHeight, out thumbSize);
                }
                catch
                {
                    Resources.none48.Save(memStream, ImageFormat.Png);
                }
            }

            try
            {
                file.Position = 0;

                @params[5] = new SqlParameter("@blobData", SqlDbType.Binary);
                Byte[] data = new Byte[file.Length];
                file.Read(data, 0, (int)file.Length);                        // read file
                @params[5].Value = data;

                // The stored size is the length of the original file bytes.
                @params[4] = new SqlParameter("@intSize", data.Length);          // Original file size
                // Height and width come from the thumbnail step and stay 0 when thumbnails are
                // disabled.
                @params[9] = new SqlParameter("@intHeight", thumbHeight);
                @params[10] = new SqlParameter("@intWidth", thumbWidth);

                @params[11] = new SqlParameter("@ThumbData", SqlDbType.Binary);
                if (memStream.Length > 0)
                {
                    memStream.Position = 0;
                    data = new Byte[memStream.Length];
                    memStream.Read(data, 0, (int)memStream.Length);			    // read file
                    @params[11].Value = data;
                }
                else
                    @params[11].Value = System.DBNull.Value;
                // As in UpdateData, the hash covers the original file bytes held in the blob
                // parameter.
                long hashCode = SQLFile.evalHashCode((Byte[])@params[5].Value);
                @params[12] = new SqlParameter("@intDataHashCode", hashCode);
            }
            finally
            {
                file.Close();
                memStream.Close();
            }

            // The new guid is returned only after the insert succeeds; an exception from the call
            // propagates to the caller's per-entry catch.
            _Core.DBEngineMod.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "EXCH_SQLFS_File_Insert", @params);

            return guid.ToString();
        }

        private EnumFinishState UploadFilesToDB()
        {
            
            EnumFinishState es = EnumFinishState.UNDEFINED;
            // Clears any cancel flag left from an earlier run before the progress steps begin.
            Cancel = false;

            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;

            // An explicit ImportFileInfoPath takes precedence; otherwise fileinfos.xml is read
            // from LocalFilesInDir.
            if (_UserData.ImportFileInfoPath != string.Empty)
                xml.Load(_UserData.ImportFileInfoPath);
            else
                xml.Load(Path.Combine(this._UserData.LocalFilesInDir, "fileinfos.xml")); //soubor se vsemi atributy objektu k obrazkum


            // The file root is switched only after the index is loaded, so the index and the files
            // can live in different folders. This overwrites LocalFilesInDir on the shared
            // UserData.
            if (_UserData.ImportFileRootDir != string.Empty)
                _UserData.LocalFilesInDir = _UserData.ImportFileRootDir;

            // Both arrays are sized by every child node, including comments or whitespace. Slots
            // beyond the element count stay null and are skipped by the later loop.
            PictureInfo[] objInfos = new PictureInfo[xml.DocumentElement.ChildNodes.Count];
            String[] Paths = new string[xml.DocumentElement.ChildNodes.Count];

            // The announced step count is Paths.Length, so skipped null slots still count as
            // steps.
            Next(EnumAction.UPLOADFILESTODB.ToString(), Paths.Length, out this._Cancel, EnumFinishState.UNDEFINED);

            Int32 t = 0;
            XmlNode ftitle;
            foreach (XmlNode node in xml.DocumentElement.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                {
                    // These reads sit outside the per-entry try, so an element lacking Path,
                    // ExternalID, ISObjectType or Property, or holding a non-numeric ISObjectType,
                    // ends the whole run with an exception.
                    ftitle = node.SelectSingleNode("Path");
                    Paths[t] = PathFunctions.Combine(this._UserData.LocalFilesInDir, ftitle.InnerText, this._UserData.AllowLongPathNames);
                    objInfos[t] = new PictureInfo();
                    objInfos[t].ExternalID = node.SelectSingleNode("ExternalID").InnerText;
                    objInfos[t].IDISObjectType = Convert.ToInt32(node.SelectSingleNode("ISObjectType").InnerText);
                    objInfos[t].Property = node.SelectSingleNode("Property").InnerText;
                    t++;
                }
            }

            for (Int32 i = 0; i < Paths.Length; i++)
            {                
                // _Cancel is set by the Progress call at the end of the previous iteration, so
                // cancelling takes effect before the next entry starts.
                if (this._Cancel)
                    return EnumFinishState.CANCELLED;
                
                try
                {
                    if (objInfos[i] == null)
                        continue;

                    ISObjectBase obj = this._Core.GetISObjectByExternalID(this._Core.GetISObjectType(objInfos[i].IDISObjectType), objInfos[i].ExternalID);

                    // Objects whose total save state is INVALID are skipped without recording an
                    // error.
                    if (obj.GetTotalSaveState() != EnumSaveState.INVALID)
                    { 
                        String guid = obj.GetPictureGuid(objInfos[i].Property);

                        // An empty guid means the property has no stored file yet, so a record is
                        // inserted; otherwise the existing record is updated under its current
                        // guid.
                        if (guid == string.Empty)
                        { 
                            Int32 SubLevel = obj.GetPictureSubLevel(objInfos[i].Property);
                            Int32 Type = obj.GetPictureType(objInfos[i].Property);
                            Int32 Level = obj.GetPictureLevel(objInfos[i].Property);
                            guid = InsertData(Paths[i], Level, SubLevel, Type, obj.ThumbIsDisabled(objInfos[i].Property));
                            if (guid != string.Empty)
                            {
                                obj.SetPictureGuid(objInfos[i].Property, guid);
                                Int32 lclVersionID = obj.ISObject.VersionID;
                                // Saving stores the new guid on the object. If Save throws, the
                                // inserted record stays in the database without that reference,
                                // and the entry is recorded as failed.
                                obj.Save();
                            }
                        }
                        else
                        {
                            UpdateData(Paths[i], guid, obj.ThumbIsDisabled(objInfos[i].Property));
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure is recorded and the loop moves on; es becomes WITHERRORS for the
                    // final result.
                    ErrorData edata = new ErrorData();
                    
                    edata.Path = objInfos[i].Path;
                    edata.IDISObjectType = objInfos[i].IDISObjectType;
                    edata.Property = objInfos[i].Property;
                    edata.Error = ex;
                    edata.ExternalID = objInfos[i].ExternalID;

                    this._InValidData.Add(edata);
                    es = EnumFinishState.WITHERRORS;
                }

                Progress(i, Paths[i], out this._Cancel);
                // Lets queued Windows Forms messages be handled between entries, which keeps the
                // progress display updated and lets a cancel request arrive.
                Application.DoEvents();
            }

            // If es is still UNDEFINED after the loop, no entry failed, and the upload step is
            // finished as SUCCESS.
            RunFinishSubAction(es == EnumFinishState.UNDEFINED ? EnumFinishState.SUCCESS : es);


            // Runs even when entries failed, as a separate progress step counted as one unit;
            // cancelling here returns CANCELLED although the upload itself has already finished.
            if (DeleteUnreferencedFiles)
            {
                this.Next(EnumAction.DELETEUNREFERENCEDFILES.ToString(), 1, out this._Cancel, EnumFinishState.UNDEFINED);
                if (this._Cancel)
                    return EnumFinishState.CANCELLED;

                this._Core.DBEngineMod.ExecuteNonQuery("sp_delete_unreferenced_files");
                this.Progress(1, "", out this._Cancel);

                RunFinishSubAction(EnumFinishState.SUCCESS);
            }

            // The cleanup step does not change es, so the result reflects only the per-entry
            // outcome of the upload.
            if (es == EnumFinishState.UNDEFINED)
                es = EnumFinishState.SUCCESS;
            
            return es;
        }
    }

}
