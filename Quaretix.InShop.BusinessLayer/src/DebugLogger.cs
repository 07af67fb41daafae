/*
 * Appends lines with a timestamp to a single log file and removes old files from that file's
 * folder. Each Write opens the file, appends one line and closes it again, so no handle stays open
 * between calls.
 */
namespace Quaretix.InShop.BusinessLayer
{
    using System;
    using System.IO;

    using Quaretix.InShop.Misc.Exceptions;
    using Quaretix.InShop.Misc.General;

    /// <summary>
    /// Simple logger
    /// </summary>
    public class DebugLogger
    {
        string GUID = Guid.NewGuid().ToString();

        private String _fileName;
        private String _dir;

        public DebugLogger(String fileName)
        {
            _fileName = fileName;
            _dir = Path.GetDirectoryName(_fileName);
        }

        /// <summary>
        /// Deletes a file when its last write time is more than daysOld days ago. With daysOld 7, a
        /// file last written 8 days ago is removed. Subfolders are cleaned first and then deleted.
        /// Any exception ends the rest of the pass without a message.
        /// </summary>
        public static void DeleteOldFiles(String dir, Int32 daysOld)
        {
            try
            {
                string[] files = Directory.GetFiles(dir);
                foreach (string file in files)
                {
                    DateTime creationDate = File.GetLastWriteTime(file);
                    if (creationDate.AddDays(daysOld) < DateTime.Now)
                        File.Delete(file);
                }
                string[] directories = Directory.GetDirectories(dir);
                foreach (string directory in directories)
                {
                    DeleteOldFiles(directory, daysOld);
                    Directory.Delete(directory);
                }
            }
            catch
            {
            }
        }

        public void DeleteOldFiles(Int32 daysOld)
        {
            // Uses the log file's own folder, so the log file and the files beside it are all
            // candidates for deletion.
            DeleteOldFiles(_dir, daysOld);
        }

        public void Write(String line)
        {
            using (TextWriter writer = new StreamWriter(_fileName, true))
            {
                // Each line starts with a timestamp such as "14:05:09 31.01.2024", then " - ",
                // then the text.
                writer.WriteLine(DateTime.Now.ToString("HH:mm:ss dd.MM.yyyy") + " - " + line);
            }
        }

        public void LogError(String line, Exception e)
        {
            string text = line;
            // The exception's text is added directly after the message, with no separator between
            // them.
            text += StaticFunctions.ExceptionsToString(e, false, false, true);
            Write(text);
        }
    }
}
