/*
 * Keeps an in-memory list of file records stored in SQL Server, grouped by level and sub-level,
 * and writes pending changes back to the database. Loading a level fills the list from a stored
 * procedure and reads thumbnails at once. It also hooks each record's RawDataNeeded event, so the
 * data blob is fetched only when the record asks for it. DeleteFile and CreateFile change only the
 * in-memory lists, while the DeleteFileImmediately overloads go straight to the database.
 * ApplyChanges first runs the queued deletes, then inserts or updates each changed record. The
 * Windows shell supplies a type description from the file extension alone.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using GD1 = System.Drawing.Design;
using System.Runtime.InteropServices;
using System.IO;
using DesignerInfrastructure = Quaretix.InShop.Designer.Modules.DesignerInfrastructure;

namespace Quaretix.InShop.Designer.SQLFS
{
    /// <summary>
    /// The numeric values are what is stored in intLevelID and cast back when loading, so existing
    /// numbers must not change.
    /// </summary>
    public enum SQLLevels
    {
        Categories = 1,
        Products = 2,
        SkinImages = 3,
        CascadingStyleSheets = 4,
        UrlReferencesLanguageIndependent = 5,
        UrlReferences = 6,
        UrlReferenceIcon = 7,
        Language = 9,
        GlobalSettSection = 10,
        Manufacturers = 11
    }

    /// <summary>
    /// Sequential layout and fixed string lengths mirror the native SHFILEINFO structure that
    /// SHGetFileInfo fills in.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)] public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)] public string szTypeName; 
    }

    public class SHFileInfo
    {
        /// <summary>
        /// SHGFI_TYPENAME asks the shell to fill szTypeName, and SHGFI_USEFILEATTRIBUTES lets the
        /// path be a pattern such as "*.png" that need not exist on disk.
        /// </summary>
        public const uint SHGFI_TYPENAME = 0x000000400;
        public const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;

        [DllImport("Shell32.dll", EntryPoint= "SHGetFileInfo")]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

    }

    public class SQLFileSystem
    {
        /// <summary>
        /// Gives access to DbEngine, through which every stored procedure here is run.
        /// </summary>
        private DesignerInfrastructure infrastructure;

        /// <summary>
        /// Working set of records that the loads, CreateFile and the deletes act on.
        /// </summary>
        private List<SQLFile> files;
        /// <summary>
        /// Records removed from files whose rows exist in the database, waiting for ApplyChanges to
        /// delete them.
        /// </summary>
        private List<SQLFile> deletedFiles;

        public SQLFileSystem(DesignerInfrastructure infrastructure)
        {
            this.infrastructure = infrastructure;

            files = new List<SQLFile>();
            deletedFiles = new List<SQLFile>();
        }

        /// <summary>
        /// Linear search for the first record whose Guid string equals fileID, returning null if
        /// none matches. Guid.ToString gives lowercase hyphenated text, so an uppercase ID will not
        /// match.
        /// </summary>
        public SQLFile GetFileByID(string fileID)
        {
            SQLFile retSQLF = null;
            foreach (SQLFile _f in files)
            {
                if (_f.ID.ToString().CompareTo(fileID) == 0)
                {
                    retSQLF = _f;
                    break;
                }
            }
            return retSQLF;
        }

        /// <summary>
        /// Matches on SubLevelID alone, so with several levels loaded it returns the first record
        /// of any level with that number.
        /// </summary>
        public SQLFile GetFileBySubLevel(int fileID)
        {
            SQLFile retSQLF = null;
            foreach (SQLFile _f in files)
            {
                if (_f.SubLevelID.CompareTo(fileID) == 0)
                {
                    retSQLF = _f;
                    break;
                }
            }
            return retSQLF;
        }

        public void LoadFilesFromLevel(SQLLevels level, int subLevelID)
        {
            LoadFilesFromLevel(level, subLevelID, true);
        }

        /// <summary>
        /// With ClearOld, matching records are dropped from files without being queued for
        /// deletion, so unsaved edits are lost and database rows stay untouched. A subLevelID of -1
        /// clears the whole level and is also passed on to the procedure.
        /// </summary>
        public void LoadFilesFromLevel(SQLLevels level, int subLevelID, bool ClearOld)
        {
            if (ClearOld)
            {
                //all delete
                if (subLevelID == -1) InternalDeleteFiles(level);
                //level,sublevel delete
                else InternalDeleteFiles(level, subLevelID);
            }

            using (SqlDataReader dr = infrastructure.DbEngine.ExecuteReader("DSG_SQLFS_Files_Get", level, subLevelID))
            {
                while (dr.Read())
                {
                    SQLFile file = new SQLFile();

                    file.IsNew = false;
                    file.ID = new Guid(Convert.ToString(dr["guidID"]));
                    file.Level = (SQLLevels)Convert.ToInt32(dr["intLevelID"]);
                    file.SubLevelID = Convert.ToInt32(dr["intSubLevelID"]);
                    file.OriginalFileName = Convert.ToString(dr["strOriginalFileName"]);
                    file.OriginalExtension = Convert.ToString(dr["strOriginalExtension"]);
                    file.OriginalPath = Convert.ToString(dr["strOriginalPath"]);
                    file.Size = Convert.ToInt32(dr["intSize"]);
                    // A NULL width or height becomes Int32.MinValue, and ApplyChanges writes that
                    // value back as it is.
                    file.DataWidth = dr["intDataWidth"] == DBNull.Value ? Int32.MinValue : Convert.ToInt32(dr["intDataWidth"]);
                    file.DataHeight= dr["intDataHeight"] == DBNull.Value ? Int32.MinValue : Convert.ToInt32(dr["intDataHeight"]);
                    file.ImageType = Convert.ToInt32(dr["intType"]);

                    SHFILEINFO shinfo = new SHFILEINFO();
                    SHFileInfo.SHGetFileInfo("*" + file.OriginalExtension, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), SHFileInfo.SHGFI_USEFILEATTRIBUTES | SHFileInfo.SHGFI_TYPENAME);
                    file.FileDescription = shinfo.szTypeName;

                    // The record is marked as having data although the blob is not read here;
                    // file_RawDataNeeded supplies it later.
                    file.DataAssigned = true;
                    if (dr["blobThumbnail"] != DBNull.Value)
                    {
                        using (MemoryStream str = new MemoryStream())
                        {
                            // Reads by ordinal 10, so blobThumbnail must stay the eleventh column
                            // of the procedure's result.
                            SaveBlobToStream(dr, 10, str);
                            file.AssignThumbnailFromStream(str);
                        }
                    }
                    // Cleared after all the setters so that a freshly loaded record is not written
                    // back by ApplyChanges.
                    file.Changed = false;

                    file.RawDataNeeded += new EventHandler(file_RawDataNeeded);
                    files.Add(file);

                    // Runs after the record is already in the list, and any failure is swallowed,
                    // so a bad or missing date or hash column leaves those two fields at what they
                    // held before.
                    try
                    {
                        file.ChangedOn = Convert.ToDateTime(dr["datChangedOn"]);
                        // Reverses the clamp in ApplyChanges, where dates below the SQL datetime
                        // minimum are stored as that minimum.
                        if ((SqlDateTime)file.ChangedOn == SqlDateTime.MinValue) file.ChangedOn = DateTime.MinValue;
                        
                        file.DataHashCode = dr["intDataHashCode"] == DBNull.Value ? Int64.MinValue : Convert.ToInt64(dr["intDataHashCode"]);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Deletes rows in the database at once, without touching files or deletedFiles.
        /// </summary>
        public void DeleteFileImmediately(SQLLevels level, int subLevelID)
        {
            infrastructure.DbEngine.ExecuteNonQuery("DSG_SQLFS_File_Delete_Ex", (int)level, subLevelID);
        }

        public void DeleteFileImmediately(Guid id)
        {
            infrastructure.DbEngine.ExecuteNonQuery("DSG_SQLFS_File_Delete", id);
        }

        /// <summary>
        /// Copies a blob in 32 KB chunks and keeps reading while a full buffer comes back. For
        /// 70,000 bytes, two reads of 32,768 fill the buffer and the third returns 4,464, which is
        /// written after the loop. An empty blob writes nothing.
        /// </summary>
        private void SaveBlobToStream(SqlDataReader dr, int colIndex, Stream str)
        {
            byte[] buffer = new byte[32 * 1024];
            long dataIndex = 0, readed;
            readed = dr.GetBytes(colIndex, dataIndex, buffer, 0, buffer.Length);
            while (readed == buffer.Length)
            {
                str.Write(buffer, 0, (int)readed);
                dataIndex += buffer.Length;
                readed = dr.GetBytes(colIndex, dataIndex, buffer, 0, buffer.Length);
            }
            if (readed > 0) str.Write(buffer, 0, (int)readed);
        }
        /// <summary>
        /// Raised by a record that needs its data. If the procedure returns no row or a NULL blob,
        /// nothing is assigned.
        /// </summary>
        private void file_RawDataNeeded(object sender, EventArgs e)
        {
            SQLFile file = (SQLFile)sender;
            using (SqlDataReader dr = infrastructure.DbEngine.ExecuteReader("DSG_SQLFS_File_GetRawData", file.ID))
            {
                if (dr.Read())
                {
                    if (dr[0] != DBNull.Value)
                    {
                        using (MemoryStream str = new MemoryStream())
                        {
                            SaveBlobToStream(dr, 0, str);
                            file.AssignDataFromStream(str);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Also drops queued deletes, so those rows are never removed from the database.
        /// </summary>
        public void Clear()
        {
            files.Clear();
            deletedFiles.Clear();
        }

        public List<SQLFile> Files { get { return files; } }

        /// <summary>
        /// A record with an empty ID or one still marked new has no database row, so it is only
        /// dropped and not queued.
        /// </summary>
        public void DeleteFile(string fileID)
        {
            SQLFile file = GetFileByID(fileID);

            if (file != null)
            {
                files.Remove(file);

                if (file.ID != Guid.Empty && !file.IsNew) deletedFiles.Add(file);
            }
        }

        /// <summary>
        /// Walks backwards because DeleteFile removes the current entry, which shifts only later
        /// indexes.
        /// </summary>
        public void DeleteFiles(SQLLevels level)
        {
            for (int i = files.Count - 1; i >= 0; i--)
            {
                if (files[i].Level == level) DeleteFile(files[i].ID.ToString());
            }
        }

        public void DeleteFiles(SQLLevels level, int subLevelID)
        {
            for (int i = files.Count - 1; i >= 0; i--)
            {
                if (files[i].Level == level && files[i].SubLevelID == subLevelID) DeleteFile(files[i].ID.ToString());
            }
        }

        /// <summary>
        /// Removes from the list without queuing, unlike DeleteFiles.
        /// </summary>
        private void InternalDeleteFiles(SQLLevels level)
        {
            for (int i = files.Count - 1; i >= 0; i--)
            {
                if (files[i].Level == level) files.RemoveAt(i);
            }
        }

        /// <summary>
        /// Unlike DeleteFile, this queues every record, whether or not it has been saved.
        /// </summary>
        public void DeleteFiles()
        {
            for (int i = files.Count - 1; i >= 0; i--)
            {
                deletedFiles.Add(files[i]);
                files.RemoveAt(i);
            }
        }

        private void InternalDeleteFiles(SQLLevels level, int subLevelID)
        {
            for (int i = files.Count - 1; i >= 0; i--)
            {
                if (files[i].Level == level && files[i].SubLevelID == subLevelID) files.RemoveAt(i);
            }
        }

        /// <summary>
        /// Empties the list without queuing any deletes.
        /// </summary>
        public void InternalDeleteFiles()
        {
            files.Clear();
        }

        /// <summary>
        /// tahle funkce pouze na pridani noveho souboru s platne projektu
        /// </summary>
        public SQLFile CreateFile(SQLLevels level, int subLevelID)
        {
            // Sets no name, extension or shell description. The caller fills those in, for example
            // with SetFileDescription.
            SQLFile file = new SQLFile();
            file.Level = level;
            file.SubLevelID = subLevelID;
            file.RawDataNeeded += new EventHandler(file_RawDataNeeded);
            files.Add(file);

            file.ChangedOn = DateTime.Now;
            return file;
        }
        /// <summary>
        /// add File
        /// </summary>
        public SQLFile CreateFile(string fileName, string fileExt, string filePath, SQLLevels level, int subLevelID)
        {
            SQLFile file = new SQLFile();
            file.OriginalFileName = fileName;
            file.OriginalExtension = fileExt;
            file.OriginalPath = filePath;
            file.Level = level;
            file.SubLevelID = subLevelID;
            file.ChangedOn = DateTime.Now;

            SHFILEINFO shinfo = new SHFILEINFO();
            SHFileInfo.SHGetFileInfo("*" + fileExt, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), SHFileInfo.SHGFI_USEFILEATTRIBUTES|SHFileInfo.SHGFI_TYPENAME);
            file.FileDescription = shinfo.szTypeName;

            file.RawDataNeeded += new EventHandler(file_RawDataNeeded);
            files.Add(file);
            return file;
        }

        /// <summary>
        /// Looks up the shell's type name for the extension, such as ".txt", and stores it on the
        /// record.
        /// </summary>
        public void SetFileDescription(SQLFile file, string fileExt)
        {
            SHFILEINFO shinfo = new SHFILEINFO();
            SHFileInfo.SHGetFileInfo("*" + fileExt, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), SHFileInfo.SHGFI_USEFILEATTRIBUTES | SHFileInfo.SHGFI_TYPENAME);
            file.FileDescription = shinfo.szTypeName;
        }

        /// <summary>
        /// Deletes are sent before any insert or update, and the queue is emptied only after all of
        /// them have run.
        /// </summary>
        public void ApplyChanges()
        {
            foreach (SQLFile file in deletedFiles)
            {
                infrastructure.DbEngine.ExecuteNonQuery("DSG_SQLFS_File_Delete", file.ID);
            }
            deletedFiles.Clear();

            foreach (SQLFile file in files)
            {
                // A record must be both changed and have data assigned to be written. Others are
                // skipped and keep their Changed flag.
                if (file.Changed && file.DataAssigned)
                {
                    SqlParameter levelParam = new SqlParameter("@intLevelID", (int)file.Level);
                    SqlParameter subLevelParam = new SqlParameter("@intSubLevelID", file.SubLevelID);
                    SqlParameter originalFileNameParam = new SqlParameter("@strOriginalFileName", file.OriginalFileName);
                    SqlParameter originalExtensionParam = new SqlParameter("@strOriginalExtension", file.OriginalExtension);
                    SqlParameter originalPathParam = new SqlParameter("@strOriginalPath", file.OriginalPath);
                    SqlParameter sizeParam = new SqlParameter("@intSize", file.Size);
                    SqlParameter dataWidthParam = new SqlParameter("@intDataWidth", file.DataWidth);
                    SqlParameter dataHeightParam = new SqlParameter("@intDataHeight", file.DataHeight);

                    SqlParameter imageTypeParam = new SqlParameter("@intType", file.ImageType);
      

                    DateTime dTime = file.ChangedOn;
                    // SQL datetime cannot hold values before SqlDateTime.MinValue, so
                    // DateTime.MinValue and other early dates are stored as that minimum.
                    if (file.ChangedOn <= (DateTime)SqlDateTime.MinValue) dTime = (DateTime)SqlDateTime.MinValue;
                    SqlParameter changedOnParam = new SqlParameter("@datChangedOn", dTime);
                    SqlParameter dataHashCodeParam = new SqlParameter("@intDataHashCode", file.DataHashCode);


                    SqlParameter thumbnailParam = new SqlParameter("@blobThumbnail", System.Data.SqlDbType.Image);
                    // The thumbnail is serialized through a stream. A record without one sends
                    // NULL.
                    if (file.IsThumbnailAssigned())
                    {
                        using (MemoryStream s = new MemoryStream())
                        {
                            file.WriteThumnailToStream(s);
                            s.Position = 0;
                            thumbnailParam.Value = s.GetBuffer();
                            s.Close();
                        }
                    }
                    else thumbnailParam.Value = DBNull.Value;

                    SqlParameter dataParam = new SqlParameter("@blobData", System.Data.SqlDbType.Image);
                    if (file.IsDataAssigned())
                    {
                        dataParam.Value = file.Data;
                    }
                    else dataParam.Value = DBNull.Value;

                    // An empty ID sends NULL so the insert procedure supplies the key, while a new
                    // record with a preset ID sends that ID. In both cases the returned scalar is
                    // cast to Guid and becomes the record's ID.
                    if (file.ID == Guid.Empty || file.IsNew)
                    {
                        SqlParameter idParam;
                        if (file.ID == Guid.Empty) idParam = new SqlParameter("@guidID", DBNull.Value);
                        else idParam = new SqlParameter("@guidID", file.ID);
                        file.ID = (Guid)infrastructure.DbEngine.ExecuteScalar(System.Data.CommandType.StoredProcedure, "DSG_SQLFS_File_Insert",
                          idParam, levelParam, subLevelParam,
                          originalFileNameParam, originalExtensionParam, originalPathParam, sizeParam, dataWidthParam, dataHeightParam,
                          imageTypeParam, thumbnailParam, dataParam, changedOnParam, dataHashCodeParam);
                    }
                    else
                    {
                        SqlParameter idParam = new SqlParameter("@guidID", file.ID);
                        // The update's scalar result is ignored, and the ID stays as it was.
                        infrastructure.DbEngine.ExecuteScalar(System.Data.CommandType.StoredProcedure, "DSG_SQLFS_File_Update",
                          idParam, levelParam, subLevelParam,
                          originalFileNameParam, originalExtensionParam, originalPathParam, sizeParam, dataWidthParam, dataHeightParam,
                          imageTypeParam, thumbnailParam, dataParam, changedOnParam, dataHashCodeParam);
                    }
                    // Clearing both flags makes the next ApplyChanges skip the record and lets a
                    // later DeleteFile queue it.
                    file.Changed = false;
                    file.IsNew = false;
                }
            }
        }
    }
}
