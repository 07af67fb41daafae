/*
 * Packs files from Directory into zip archives and unpacks zip archives into Directory, reporting
 * byte progress through OnOperation, whose handler can cancel. Archives are written as numbered
 * parts: ZipFile followed by 0, 1, 2 and so on. Before each file the current part's length is
 * compared with MaxSize, and a new part is begun when it is over. Packing first totals the bytes
 * to write, then for each file sets size and CRC, writes the data and advances a running position
 * that the recursive walk shares by ref. Unpacking reads entries in order, refuses names that
 * leave the target folder, replaces existing files and retries opens that fail with access errors.
 * AllowLongPathNames picks between the Win32 helpers and plain System.IO for most file and path
 * calls.
 */
using System;
using System.IO;
using System.IO.Win32;
using ICSharpCode.SharpZipLib.Zip;
using System.Threading;
using ICSharpCode.SharpZipLib.Checksum;

namespace Quaretix.InShop.DataTransfer
{
    public class DataPacking
    {
        /// <summary>
        /// Root whose files are packed, and the folder under which unpacked entries are recreated.
        /// </summary>
        private string _Directory;
        /// <summary>
        /// Base path of the archive; parts are written as this path with a counter appended, so
        /// data.zip yields data.zip0, data.zip1 and so on.
        /// </summary>
        private string _ZipFile;

        public string Directory
        {
            get { return _Directory; }
            set { _Directory = value; }
        }

        /// <summary>
        /// Values from 0 to int.MaxValue are kept; negative and larger values become int.MaxValue,
        /// so setting 5000000000 stores 2147483647.
        /// </summary>
        private int _MaxSize = int.MaxValue;
        public long MaxSize
        {
            get
            {
                return _MaxSize;
            }
            set
            {
                if (!(value < 0 || value > int.MaxValue)) 
                    _MaxSize = (int)value;
                else 
                    _MaxSize = int.MaxValue;
            }
        }

        /// <summary>
        /// Splitting is on whenever MaxSize is positive, which includes the default int.MaxValue;
        /// only 0 turns it off.
        /// </summary>
        protected bool MaxSizeEnabled
        {
            get { return MaxSize > 0; }
        }

        /// <summary>
        /// Passed along with every FileFunctions, DirectoryFunctions and PathFunctions call to
        /// choose their Win32 variants over System.IO.
        /// </summary>
        private bool _AllowLongPathNames = false;
        public bool AllowLongPathNames
        {
            get
            {
                return _AllowLongPathNames;
            }
            set
            {
                _AllowLongPathNames = value;
            }
        }

        public string ZipFile
        {
            get { return _ZipFile; }
            set { _ZipFile = value; }
        }

        /// <summary>
        /// true writes entries Deflated, false writes them Stored without compression.
        /// </summary>
        private bool _Comprime = true;
        public bool Comprime
        {
            get { return _Comprime; }
            set { _Comprime = value; }
        }

        /// <summary>
        /// position is the bytes done so far and count is the expected total. filename is the
        /// current entry name, or empty for the start-up call. Setting cancel to true stops the
        /// loop that raised the event.
        /// </summary>
        public delegate void RunOperation(long position, long count, string filename, out bool cancel);
        public event RunOperation OnOperation;

        /// <summary>
        /// Sums the uncompressed sizes listed in the archive's entry table, as an int; unpacking
        /// uses it as the progress total.
        /// </summary>
        private int GetTotalBytesInZip(string name)
        {
            int result = 0;
            ZipFile zip = new ZipFile(FileFunctions.OpenRead(name, _AllowLongPathNames));
            try
            {
                for (int i = 0; i < zip.Size; i++)
                {
                    ZipEntry Entry = zip[i];
                    result = result + (int)Entry.Size;
                }
            }
            finally
            { zip.Close(); }
            return result;
        }

        /// <summary>
        /// Adds up the lengths of the given paths that exist; missing paths add 0. A failing lookup
        /// gets the path, its index and the list length put into Data before being rethrown.
        /// </summary>
        private int GetTotalBytesInDir(string[] files)
        {
            int result = 0;
            if (_AllowLongPathNames)
            {
                WIN32_FILE_ATTRIBUTE_DATA attr;
                for (int i = 0; i < files.Length; i++)
                {
                    string filename = files[i];
                    try
                    {
                        // Win32File.Exists fills attr, whose FileSize gives the length without
                        // FileInfo.
                        if (System.IO.Win32.Win32File.Exists(filename, out attr)) 
                            result = result + (int)attr.FileSize;
                    }
                    catch(System.Exception e)
                    {
                        e.Data["filename"] = filename;
                        e.Data["i"] = i;
                        e.Data["files-Length"] = files.Length;
                        throw;
                    }
                }
            }
            else
                for (int i = 0; i < files.Length; i++)
                {
                    string filename = files[i];
                    try
                    {
                        FileInfo FInfo = new FileInfo(filename);
                        if (FInfo.Exists) result = result + (int)(FInfo.Length);
                    }
                    catch(System.Exception e)
                    {
                        e.Data["filename"] = filename;
                        e.Data["i"] = i;
                        e.Data["files-Length"] = files.Length;
                        throw;
                    }
                }

            return result;
        }

        /// <summary>
        /// Unpacks every file in ZipFile's folder whose name starts with ZipFile's file name, which
        /// matches the numbered parts; each part reports progress against its own total.
        /// </summary>
        public void UnPack()
        {
            string[] Files = DirectoryFunctions.GetFiles(PathFunctions.GetDirectoryName(_ZipFile, _AllowLongPathNames), Path.GetFileName(ZipFile) + "*", _AllowLongPathNames);
            foreach (string filename in Files) UnPackFile(filename);
        }

        /// <summary>
        /// Unpacks every file in the given folder as an archive, with one progress total summed
        /// over all of them first. Entries still go under the Directory property, since the
        /// parameter only names where the archives are.
        /// </summary>
        public void UnPack(string Directory)
        {
            string[] Files = DirectoryFunctions.GetFiles(Directory, _AllowLongPathNames);
            int totalcount = 0;
            foreach (string filename in Files) totalcount = totalcount + GetTotalBytesInZip(filename);

            bool Cancel = false;
            if (OnOperation != null) OnOperation(0, totalcount, "", out Cancel);
            int read = 0;
            foreach (string filename in Files)
            {
                UnPackFile(filename, totalcount, read);
                // read, the offset for the next archive's progress reports, grows by this archive
                // file's length on disk.
                read = read + (int)(new FileInfo(filename)).Length;
            }
        }

        public void UnPackFile(string FileName)
        {
            UnPackFile(FileName, 0, 0);
        }

        private void UnPackFile(string FileName, int totalcount, int read)
        {
            int count;
            // count is the shared total when UnPack(string) supplied one, otherwise this archive's
            // own total from GetTotalBytesInZip.
            if (totalcount > 0)
                count = totalcount;
            else
                count = GetTotalBytesInZip(FileName);
            ZipInputStream IZipStream;
            IZipStream = new ZipInputStream(FileFunctions.OpenRead(FileName, _AllowLongPathNames));
            // Counts bytes extracted from this archive across all its entries; every report adds
            // it to read.
            int position = 0;
            try
            {
                bool Cancel = false;
                ZipEntry entry;
                int EntryCounter = 0;
                while ((entry = IZipStream.GetNextEntry()) != null)
                {
                    EntryCounter++;
                    // Names that are rooted, start with a slash or contain a '..' segment are
                    // refused before any path is built from them.
                    if (!IsRelativeEntryName(entry.Name))
                    {
                        EUnPackData ex = new EUnPackData("Zip entry name points outside the target directory.");
                        ex.Data.Add("entry.Name", entry.Name);
                        ex.Data.Add("_Directory", _Directory);
                        ex.Data.Add("FileName", FileName);
                        throw ex;
                    }
                    string EntryFileName = PathFunctions.Combine(_Directory, entry.Name, _AllowLongPathNames);
                    string EntryDirectory = PathFunctions.GetDirectoryName(EntryFileName, _AllowLongPathNames);
                    // The parent folder is created even for directory entries. For a name ending
                    // in a separator, that parent is the directory itself, which is how directory
                    // entries get created before the continue below skips writing.
                    DirectoryFunctions.CreateDirectory(EntryDirectory, _AllowLongPathNames);
                    FileStream IFileStream = null;
                    bool FileExisted = false;
                    bool FileDeleted = false;
                    bool FileExists = false;
                    try
                    {
                        if (entry.IsDirectory) continue;
                        // An existing file is deleted before opening, and the flags record how far
                        // that got for the error wrapper below.
                        if (FileFunctions.Exists(EntryFileName, _AllowLongPathNames)) 
                        {
                            FileExisted = true;
                            FileFunctions.Delete(EntryFileName, _AllowLongPathNames);
                            FileDeleted = true;
                        }

                        // The open is retried with a growing delay while it fails with
                        // UnauthorizedAccessException.
                        int attemptcounter = 0;
                        int waitMSec = 500;
                        bool passCondition = false;
                        DateTime firstAttempt = DateTime.MinValue;
                        do
                        {
                            try
                            {
                                try
                                {
                                    IFileStream = FileFunctions.OpenWrite(EntryFileName, _AllowLongPathNames);
                                    passCondition = true;
                                }
                                catch (Exception e)
                                {
                                    Exception current = e;
                                    do
                                    {
                                        // A Win32Exception with ErrorCode 5 anywhere in the
                                        // InnerException chain is turned into
                                        // UnauthorizedAccessException so the retry handler catches
                                        // it; other errors are rethrown unchanged and leave the
                                        // loop.
                                        Win32Exception we = current as Win32Exception;
                                        if (we != null && we.ErrorCode == 5) 
                                            throw new UnauthorizedAccessException("UnauthorizedAccessException", e);
                                        current = current.InnerException;
                                    } while (current != null);
                                    throw;
                                }
                            }
                            catch (UnauthorizedAccessException)
                            {
                                // Keeps the time of the first failure for the retry-limit report;
                                // MinValue means not yet set.
                                if (firstAttempt == DateTime.MinValue) 
                                    firstAttempt = DateTime.Now;
                                attemptcounter++;
                                // Six failed opens in a row end the retries. The sleeps after
                                // failures one to five are 500, 1000, 2000, 4000 and 8000 ms,
                                // because the delay doubles only while under 5000; that is 15.5 s
                                // in all, and the sixth failure throws.
                                if (attemptcounter > 5)
                                {
                                    Exception retryError = new Exception("Handling of UnauthorizedAccessException exceeded maximum retry count during file unpacking.");
                                    retryError.Data.Add("EntryFileName", EntryFileName);
                                    retryError.Data.Add("_AllowLongPathNames", this._AllowLongPathNames);
                                    retryError.Data.Add("RetryCounter", attemptcounter);
                                    retryError.Data.Add("MaxRetryCount", 5);
                                    retryError.Data.Add("FirstAttemptTime", firstAttempt.ToString());
                                    throw retryError;
                                }

                                Thread.Sleep(waitMSec);
                                if (waitMSec < 5000) waitMSec *= 2;
                                passCondition = false;
                            }
                        } while (!passCondition);
                    }
                    catch(System.Exception e)
                    {
                        // Any failure of the delete or open, including the retry-limit exception
                        // above, is wrapped here with the entry's paths and counters, and with
                        // whether the file existed, was deleted and exists now.
                        FileExists =FileFunctions.Exists(EntryFileName, _AllowLongPathNames);
                        Exception wrapped = new Exception("OpenWrite failed.", e);
                        wrapped.Data.Add("EntryFileName", EntryFileName);
                        wrapped.Data.Add("_Directory", _Directory);
                        wrapped.Data.Add("entry.Name", entry.Name);
                        wrapped.Data.Add("_AllowLongPathNames", _AllowLongPathNames.ToString());
                        wrapped.Data.Add("EntryCounter", EntryCounter.ToString());
                        wrapped.Data.Add("FileName", FileName);
                        wrapped.Data.Add("totalcount", totalcount);
                        wrapped.Data.Add("read", read);
                        wrapped.Data.Add("FileExisted", FileExisted.ToString());
                        wrapped.Data.Add("FileDeleted", FileDeleted.ToString());
                        wrapped.Data.Add("FileExists", FileExists.ToString());
                        throw wrapped;
                    }

                    try
                    {
                        IFileStream.Position = 0;
                        // Entries with CompressedSize 0 leave an empty file. Others are copied in
                        // 64 KB chunks until Read returns 0, with read + position reported after
                        // each chunk.
                        if (entry.CompressedSize != 0)
                        {
                            int bytesRead;
                            do
                            {
                                byte[] buffer = new byte[1024*64];

                                bytesRead = IZipStream.Read(buffer, 0, buffer.Length);
                                if (bytesRead > 0) IFileStream.Write(buffer, 0, bytesRead);
                                position = position + bytesRead;
                                if (OnOperation != null) OnOperation(read + position, count, entry.Name, out Cancel);
                                // A cancel leaves the current file partly written; the finally
                                // below still closes the entry and the file, and the check after
                                // it stops the whole archive.
                                if (Cancel) break;
                            } while (bytesRead != 0);
                        }
                    }
                    finally
                    {
                        IZipStream.CloseEntry();
                        IFileStream.Close();
                        IFileStream.Dispose();
                    }
                    if (Cancel) break;
                }
            }
            finally
            {
                IZipStream.Close();
                IZipStream.Dispose();
            }
        }

        /// <summary>
        /// Packs the whole tree under Directory into ZipFile0, created fresh, and any further
        /// parts; the total from GetDirectorySize is computed before any data is written.
        /// </summary>
        public void RecursivePack()
        {
            int counter = 0;
            ZipOutputStream zipstream = new ZipOutputStream(FileFunctions.Open(ZipFile + counter, FileMode.Create, FileAccess.ReadWrite, _AllowLongPathNames));

            try
            {
                long count = GetDirectorySize();
                long position = 0;

                string relpath = "";
                // counter, zipstream and position go by ref, so a split deep in the tree renumbers
                // parts and replaces the stream held here, and progress keeps growing across
                // folders.
                RecursivePack(_Directory, ref counter, ref zipstream, count, ref position, relpath);
            }
            finally
            {
                // Finishes whichever part is current after all splits, writing its central
                // directory.
                zipstream.Finish();
                zipstream.Close();
                zipstream.Dispose();
            }
        }

        public long GetDirectorySize()
        {
            return GetDirectorySize(_Directory);
        }

        /// <summary>
        /// Recursively sums the file lengths of this folder and every subfolder, as a long.
        /// </summary>
        public long GetDirectorySize(string Directory)
        {
            long count = 0;
            count = count + GetTotalBytesInDir(DirectoryFunctions.GetFiles(Directory, _AllowLongPathNames));

            string[] subdirectories = DirectoryFunctions.GetDirectories(Directory, _AllowLongPathNames);
            foreach (string directory in subdirectories) count = count + GetDirectorySize(directory);
            return count;
        }

        public void RecursivePack(string Directory, ref int index, ref ZipOutputStream zipstream, long count, ref long position, string relpath)
        {
            Pack(Directory, ref zipstream, ref index, count, ref position, relpath);

            string[] subdirectories = DirectoryFunctions.GetDirectories(Directory, _AllowLongPathNames);
            string directoryDir;
            foreach (string directory in subdirectories)
            {
                // relpath builds entry names with backslashes, so Directory\a\b\x.txt becomes the
                // entry a\b\x.txt.
                directoryDir = relpath + Path.GetFileName(directory) + @"\";
                RecursivePack(directory, ref index, ref zipstream, count, ref position, directoryDir);
            }
        }

        /// <summary>
        /// Packs only the files directly in Directory, with entries named by bare file name.
        /// </summary>
        public void Pack()
        {
            Pack(_Directory);
        }

        /// <summary>
        /// Writes the files directly in one folder into the current part, naming each entry relpath
        /// plus file name. zipstream is ref because a split swaps in a new part that the caller
        /// must continue with and finish.
        /// </summary>
        private void Pack(string Directory, ref ZipOutputStream zipstream, ref int index, long count, ref long position, string relpath)
        {
            string[] files = DirectoryFunctions.GetFiles(Directory, _AllowLongPathNames);
            bool Cancel = false;
            // Each folder's pass fires its own progress call at the running position. A cancel
            // here or in the loop ends only this folder, and RecursivePack still goes on to the
            // remaining subfolders.
            if (OnOperation != null) OnOperation(position, count, "", out Cancel);
            if (Cancel) return;
            zipstream.SetLevel(6);
            string file = "";
            try
            {
                foreach (string filename in files)
                {
                    file = filename;

                    string FName = PathFunctions.Combine(relpath, PathFunctions.GetFileName(filename, _AllowLongPathNames), _AllowLongPathNames);
                    ZipEntry Entry = new ZipEntry(FName);

                    // Size and CRC come from a first full read of the file before the entry header
                    // is written; WriteFileToStream then reads the file again for the data.
                    Entry.Size = FileFunctions.FileSize(file, _AllowLongPathNames);
                    Entry.Crc = ComputeCRC(file, _AllowLongPathNames);
                    Entry.IsCrypted = true;
                    Entry.DateTime = DateTime.Now;
                    if (Comprime)
                        Entry.CompressionMethod = CompressionMethod.Deflated;
                    else
                        Entry.CompressionMethod = CompressionMethod.Stored;
                    // With MaxSize 1000000, a part already at 1000500 bytes makes this file start
                    // the next part. Splits happen only between files, so a part can exceed
                    // MaxSize by the last file written into it.
                    if (MaxSizeEnabled && zipstream.Length > MaxSize && zipstream.Length > 0)
                    {
                        zipstream.CloseEntry();
                        zipstream.Close();
                        // index is ref, so the new part number carries on into later folders and
                        // into RecursivePack.
                        index++;
                        zipstream = new ZipOutputStream(FileFunctions.Create(ZipFile + index, AllowLongPathNames));
                        zipstream.SetLevel(6);
                        zipstream.PutNextEntry(Entry);

                        position = position + WriteFileToStream(zipstream, file, _AllowLongPathNames);
                        if (OnOperation != null) OnOperation(position, count, Entry.Name, out Cancel);
                    }
                    else
                    {
                        zipstream.PutNextEntry(Entry);
                        position = position + WriteFileToStream(zipstream, file, _AllowLongPathNames);
                        if (OnOperation != null) OnOperation(position, count, Entry.Name, out Cancel);
                    }
                    if (Cancel) break;
                }
            }
            catch (Exception e)
            {
                e.Data.Add("Directory", Directory);
                e.Data.Add("file", file);
                e.Data.Add("_AllowLongPathNames", _AllowLongPathNames);
                e.Data.Add("relpath", relpath);
                throw e;
            }
        }

        /// <summary>
        /// Packs the listed paths, taken relative to Directory, into ZipFile0 and further parts;
        /// each entry is named by the string exactly as passed in.
        /// </summary>
        public void Pack(string[] PackFiles)
        {
            int counter = 0;
            string[] files = new string[PackFiles.Length];
            // System.IO Path.Combine is used even in long-path mode; a rooted item in PackFiles
            // replaces Directory entirely.
            for (int i = 0; i < files.Length; i++) files[i] = Path.Combine(_Directory, PackFiles[i]);
            int count = GetTotalBytesInDir(files);
            int position = 0;
            bool Cancel = false;
            if (OnOperation != null) OnOperation(0, count, "", out Cancel);
            if (Cancel) return;
            Crc32 crc = new Crc32();
            ZipOutputStream zipstream = new ZipOutputStream(FileFunctions.Create(ZipFile + counter, AllowLongPathNames));
            zipstream.SetLevel(6);
            for (int i = 0; i < files.Length; i++)
            {
                string filename = files[i];
                // Missing files are skipped with no entry; they also counted 0 in the total.
                if (FileFunctions.Exists(filename, _AllowLongPathNames))
                {
                    FileStream FS = FileFunctions.OpenRead(filename, _AllowLongPathNames);
                    // The whole file is read into one buffer, so the CRC and the written data come
                    // from the same bytes.
                    byte[] bytes = new byte[FS.Length];
                    FS.Read(bytes, 0, bytes.Length);
                    ZipEntry Entry = new ZipEntry(PackFiles[i]);
                    Entry.DateTime = DateTime.Now;
                    Entry.Size = FS.Length;
                    if (Comprime)
                        Entry.CompressionMethod = CompressionMethod.Deflated;
                    else
                        Entry.CompressionMethod = CompressionMethod.Stored;
                    crc.Reset();
                    crc.Update(bytes);
                    FS.Close();
                    FS.Dispose();
                    Entry.Crc = crc.Value;
                    Entry.IsCrypted = true;
                    if (MaxSizeEnabled && zipstream.Length > MaxSize && zipstream.Length > 0)
                    {
                        zipstream.CloseEntry();
                        zipstream.Close();
                        zipstream.Dispose();
                        counter++;
                        zipstream = new ZipOutputStream(FileFunctions.Create(ZipFile + counter, AllowLongPathNames));
                        zipstream.SetLevel(6);
                        zipstream.PutNextEntry(Entry);
                        zipstream.Write(bytes, 0, bytes.Length);
                        position = position + bytes.Length;
                        if (OnOperation != null) OnOperation(position, count, Entry.Name, out Cancel);
                    }
                    else
                    {
                        zipstream.PutNextEntry(Entry);
                        zipstream.Write(bytes, 0, bytes.Length);
                        position = position + bytes.Length;
                        if (OnOperation != null) OnOperation(position, count, Entry.Name, out Cancel);
                    }
                }
                if (Cancel) break;
            }
            zipstream.Finish();
            zipstream.Close();
            zipstream.Dispose();
        }

        /// <summary>
        /// Packs only the files directly in the folder, naming entries by bare file name;
        /// subfolders are not visited.
        /// </summary>
        private void Pack(string Directory)
        {
            int counter = 0;
            string[] files = DirectoryFunctions.GetFiles(Directory, _AllowLongPathNames);
            int count = GetTotalBytesInDir(files);
            int position = 0;
            bool Cancel = false;
            if (OnOperation != null) OnOperation(0, count, "", out Cancel);
            if (Cancel) return;

            ZipOutputStream zipstream = new ZipOutputStream(FileFunctions.Create(ZipFile + counter, AllowLongPathNames));
            zipstream.SetLevel(6);
            foreach (string filename in files)
            {
                try
                {
                    ZipEntry Entry = new ZipEntry(Path.GetFileName(filename));
                    FileInfo FInfo = new FileInfo(filename);

                    Entry.Size = FInfo.Length;
                    Entry.Crc = ComputeCRC(filename, _AllowLongPathNames);
                    Entry.IsCrypted = true;
                    Entry.DateTime = DateTime.Now;
                    if (Comprime)
                        Entry.CompressionMethod = CompressionMethod.Deflated;
                    else
                        Entry.CompressionMethod = CompressionMethod.Stored;
                    if (MaxSizeEnabled && zipstream.Length > MaxSize && zipstream.Length > 0)
                    {
                        zipstream.CloseEntry();
                        zipstream.Close();
                        zipstream.Dispose();
                        counter++;
                        zipstream = new ZipOutputStream(FileFunctions.Create(ZipFile + counter, AllowLongPathNames));
                        zipstream.SetLevel(6);
                        zipstream.PutNextEntry(Entry);
                        position = position + WriteFileToStream(zipstream, filename, _AllowLongPathNames);
                        if (OnOperation != null) OnOperation(position, count, Entry.Name, out Cancel);
                    }
                    else
                    {
                        zipstream.PutNextEntry(Entry);
                        position = position + WriteFileToStream(zipstream, filename, _AllowLongPathNames);
                        if (OnOperation != null) OnOperation(position, count, Entry.Name, out Cancel);
                    }
                }
                catch(System.Exception e)
                {
                    // Adds the folder and file to the exception's Data and rethrows it.
                    e.Data.Add("Directory", Directory);
                    e.Data.Add("file", filename);
                    e.Data.Add("_AllowLongPathNames", _AllowLongPathNames);                    
                    throw;
                }
                if (Cancel) break;
            }
            zipstream.Finish();
            zipstream.Close();
            zipstream.Dispose();
        }

        /// <summary>
        /// Empty names pass. Names starting with / or \ fail, as do rooted ones such as C:\x and
        /// any segment that is .. after trimming: a/../../x fails, while a/..b/x passes.
        /// </summary>
        private bool IsRelativeEntryName(string name)
        {
            if (string.IsNullOrEmpty(name)) return true;
            if (name[0] == '/' || name[0] == '\\') return false;
            if (PathFunctions.IsPathRooted(name, _AllowLongPathNames)) return false;
            foreach (string part in name.Split('/', '\\'))
            {
                if (part.Trim() == "..") return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the file in 64 KB chunks, feeding only the bytes actually read into the CRC-32,
        /// and returns the checksum; on failure it records how far it got and rethrows.
        /// </summary>
        private long ComputeCRC(string FileName, bool AllowLongPathNames)
        {
            int totalBytesRead = 0;
            long result = 0;
            Crc32 crc = new Crc32();
            crc.Reset();
            using (FileStream fs = FileFunctions.OpenRead(FileName, AllowLongPathNames))
            {
                int bytesRead = 0;
                byte[] buffer = new byte[1024*64];
                try
                {
                    bytesRead = fs.Read(buffer, 0, 1024 * 64);
                    totalBytesRead += bytesRead;

                    while (bytesRead > 0)
                    {
                        crc.Update(new ArraySegment<byte>(buffer, 0, bytesRead));
                        bytesRead = fs.Read(buffer, 0, 1024 * 64);
                        totalBytesRead += bytesRead;
                    }
                }
                catch(System.Exception e)
                {
                    e.Data.Add("FileName", FileName);
                    e.Data.Add("AllowLongPathNames", AllowLongPathNames);
                    e.Data.Add("TotalBytesRead", totalBytesRead);
                    e.Data.Add("BytesRead", bytesRead);
                    if (fs!= null && fs.CanSeek) 
                        e.Data.Add("fs.Length", fs.Length);
                    throw;
                }
                result = crc.Value;
            }
            return result;
        }

        /// <summary>
        /// Copies the file into OutputStream in 64 KB chunks and returns the byte count, which the
        /// packers add to their progress position.
        /// </summary>
        private int WriteFileToStream(
            Stream OutputStream,
            string FileName,
            bool AllowLongPathNames)
        {
            int totalBytesRead = 0;
            using (FileStream fs = FileFunctions.OpenRead(FileName, AllowLongPathNames))
            {
                int bytesRead = 0;
                byte[] buffer = new byte[1024*64];
                try
                {
                    bytesRead = fs.Read(buffer, 0, 1024 * 64);
                    totalBytesRead += bytesRead;
                    while (bytesRead > 0)
                    {
                        OutputStream.Write(buffer, 0, bytesRead);
                        bytesRead = fs.Read(buffer, 0, 1024 * 64);
                        totalBytesRead += bytesRead;
                    }
                }
                catch (System.Exception e)
                {
                    e.Data.Add("FileName", FileName);
                    e.Data.Add("AllowLongPathNames", AllowLongPathNames);
                    e.Data.Add("TotalBytesRead", totalBytesRead);
                    e.Data.Add("BytesRead", bytesRead);
                    if (fs != null && fs.CanSeek)
                        e.Data.Add("fs.Length", fs.Length);
                    throw;
                }
            }
            return totalBytesRead;
        }
    }
}
